/*
 * Builds an in-memory table of motorcycle templates and finds them by numeric id. m_Create appends
 * eight hand-filled MotoTemplate objects to the shared m_List, and m_GetTemplate reads from that
 * same list, so m_Create must run first or every lookup returns null. The lookup relies on each id
 * matching its list position plus one, and falls back to a linear scan when it does not.
 */
using System;
using System.Collections;
using System.Linq;
using System.Xml.Serialization;


public class MotoTemplateManager
{
    //  摩托模版  
    //
    public ArrayList m_List = new ArrayList();

    //构造函数
    public MotoTemplateManager(){      
    }

    //  按编号获得摩托车模版
    //
    public MotoTemplate m_GetTemplate( int nId )
    {
        // Ids of zero or below, or above the list count, return null without any scan, even if
        // some entry carries that id; with eight templates, id 9 gives null.
        if( nId > 0 && nId-1 < m_List.Count )
        {
            // Fast path: after m_Create, id 3 is read from m_List[2] and returned at once.
            MotoTemplate c = (MotoTemplate)( m_List[nId-1] );
            if( c.m_nId == nId )
            {
                return c;
            }
            // Only when the entry at nId-1 holds another id does it scan every entry in order,
            // returning the first match.
            for( int i = 0; i < m_List.Count ; i++)
            {
                c = (MotoTemplate)( m_List[i] );
                if( c.m_nId == nId )
                {
                    return c;
                }
            }

        }

        return null;
    }
    //  创建摩托车模版
    //
    public void m_Create()
    {


        // Appends eight templates with ids 1 to 8 in id order, which keeps the index nId-1 path in
        // m_GetTemplate hitting; calling it again adds a second copy of each id after the first
        // set.
        MotoTemplate template = null;

        template = new MotoTemplate();

        template.m_nId = 1;
        template.m_strName = "长岭战豹";
        template.m_nType = 1;
        template.m_strUimesh = "ui_moto1";
        template.m_nDiamond_Price = 500;
        template.m_strMesh = "moto1";
        template.m_nAdd_Speed = 4;
        // For templates 1 to 4, m_nSpeed and m_nHp hold one entry more than m_nExp_Update and
        // m_nGold_Update, here 4 against 3.
        template.m_nSpeed = new float[] { 40f, 40.5f, 41f, 41.5f };
        template.m_nHp = new int[] { 100, 130, 160, 200 };
        template.m_nExp_Update = new int[] { 100, 300, 600 };
        template.m_nGold_Update = new int[] { 500, 2500, 4000 };
        template.m_strDes = "单缸低排量,速度有待考验的入门级摩托.";
        template.m_nAimoto = 0;

        m_List.Add(template);

        // A fresh object per template; reusing one would leave every list entry pointing at the
        // same template holding the last values set.
        template = new MotoTemplate();

        template.m_nId = 2;
        template.m_strName = "蓝宝龙300";
        template.m_nType = 1;
        template.m_strUimesh = "ui_moto2";
        template.m_nDiamond_Price = 60000;
        template.m_strMesh = "moto2";
        template.m_nAdd_Speed = 6;
        template.m_nSpeed = new float[] { 42f, 42.5f, 43f, 43.5f, 44f };
        template.m_nHp = new int[] { 150, 190, 230, 270, 310 };
        template.m_nExp_Update = new int[] { 100, 300, 600, 1000 };
        template.m_nGold_Update = new int[] { 4000, 9000, 15000, 25000 };
        template.m_strDes = "发动机功率大的双缸轻型的进阶型摩托.";
        template.m_nAimoto = 0;

        m_List.Add(template);

        template = new MotoTemplate();

        template.m_nId = 3;
        template.m_strName = "川崎忍者";
        template.m_nType = 1;
        template.m_strUimesh = "ui_moto3";
        template.m_nDiamond_Price = 120000;
        template.m_strMesh = "moto3";
        template.m_nAdd_Speed = 8;
        template.m_nSpeed = new float[] { 45f, 45.5f, 46f, 46.5f, 47f, 48f };
        template.m_nHp = new int[] { 200, 250, 300, 350, 400, 450 };
        template.m_nExp_Update = new int[] { 100, 300, 600, 1000, 1500 };
        template.m_nGold_Update = new int[] { 9000, 16000, 25000, 36000, 50000 };
        template.m_strDes = "敏捷的操控性与更快极速结合的进阶型摩托.";
        template.m_nAimoto = 0;

        m_List.Add(template);

        template = new MotoTemplate();

        template.m_nId = 4;
        template.m_strName = "哈雷蓝鸟";
        template.m_nType = 1;
        template.m_strUimesh = "ui_moto4";
        template.m_nDiamond_Price = 0;
        template.m_strMesh = "moto4";
        template.m_nAdd_Speed = 10;
        template.m_nSpeed = new float[] { 49f, 49.5f, 50f, 50.5f, 51f, 51.5f, 52f };
        template.m_nHp = new int[] { 300, 360, 420, 480, 540, 600, 660 };
        template.m_nExp_Update = new int[] { 100, 300, 600, 1000, 1500, 2100 };
        template.m_nGold_Update = new int[] { 16000, 25000, 36000, 48000, 62000, 80000 };
        template.m_strDes = "外形霸气动力强劲的进阶型摩托.";
        template.m_nAimoto = 0;

        m_List.Add(template);

        template = new MotoTemplate();

        // Templates 5 to 8 have m_nAimoto set to 1, zero price and empty arrays, so any indexing
        // into those arrays on them would be out of range.
        template.m_nId = 5;
        template.m_strName = "AI1";
        template.m_nType = 1;
        template.m_strUimesh = "ui_moto1";
        template.m_nDiamond_Price = 0;
        template.m_strMesh = "moto5";
        template.m_nAdd_Speed = 4;
        template.m_nSpeed = new float[] { };
        template.m_nHp = new int[] { };
        template.m_nExp_Update = new int[] { };
        template.m_nGold_Update = new int[] { };
        template.m_strDes = "这是一摩托车d";
        template.m_nAimoto = 1;

        m_List.Add(template);

        template = new MotoTemplate();

        template.m_nId = 6;
        template.m_strName = "AI2";
        template.m_nType = 1;
        template.m_strUimesh = "ui_moto2";
        template.m_nDiamond_Price = 0;
        template.m_strMesh = "moto6";
        template.m_nAdd_Speed = 6;
        template.m_nSpeed = new float[] { };
        template.m_nHp = new int[] { };
        template.m_nExp_Update = new int[] { };
        template.m_nGold_Update = new int[] { };
        template.m_strDes = "这是一摩托车e";
        template.m_nAimoto = 1;

        m_List.Add(template);

        template = new MotoTemplate();

        template.m_nId = 7;
        template.m_strName = "AI3";
        template.m_nType = 1;
        template.m_strUimesh = "ui_moto3";
        template.m_nDiamond_Price = 0;
        template.m_strMesh = "moto7";
        template.m_nAdd_Speed = 8;
        template.m_nSpeed = new float[] { };
        template.m_nHp = new int[] { };
        template.m_nExp_Update = new int[] { };
        template.m_nGold_Update = new int[] { };
        template.m_strDes = "这是一摩托车f";
        template.m_nAimoto = 1;

        m_List.Add(template);

        template = new MotoTemplate();

        template.m_nId = 8;
        template.m_strName = "AI4";
        template.m_nType = 1;
        template.m_strUimesh = "ui_moto4";
        template.m_nDiamond_Price = 0;
        // Reuses the same mesh name as template 4.
        template.m_strMesh = "moto4";
        template.m_nAdd_Speed = 10;
        template.m_nSpeed = new float[] { };
        template.m_nHp = new int[] { };
        template.m_nExp_Update = new int[] { };
        template.m_nGold_Update = new int[] { };
        template.m_strDes = "这是一摩托车g";
        template.m_nAimoto = 1;

        m_List.Add(template);
    }


}
