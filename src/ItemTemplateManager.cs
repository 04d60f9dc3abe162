/*
 * Holds the fixed table of item templates and looks them up by id. m_Create must run first. It
 * appends thirty templates with ids 1 to 30 in ascending order, so each sits at index id - 1;
 * m_GetTemplate tries that index before falling back to a linear scan. Each template holds name,
 * type, breakable flag, mesh names, show effect, hit points, revive flag, collider size and price.
 * The item states read some of these: id 15 and id 18 get special handling, and only templates
 * with a positive m_nRelive come back after death.
 */
using UnityEngine;
using System.Collections;

public class ItemTemplateManager  {
    /// <summary>
    /// This is an untyped ArrayList of ItemTemplate, and entries are cast back on read. Any other
    /// object stored here would make lookups throw InvalidCastException.
    /// </summary>
    public ArrayList m_List = new ArrayList();
    /// <summary>
    /// The constructor does no work, so the list stays empty and every lookup returns null until
    /// m_Create runs.
    /// </summary>
    public ItemTemplateManager()
    {

    }

    /// <summary>
    /// Returns the template whose m_nId equals nId, or null. An id of 0 or less, or above the
    /// list's count, returns null at once, even if some entry carries that id. Example: after
    /// m_Create, 15 reads index 14 and matches directly; 31 fails because 30 is not below 30.
    /// </summary>
    public ItemTemplate m_GetTemplate(int nId)
    {
        if (nId > 0 && (nId - 1) < m_List.Count)
        {
            ItemTemplate tmpleData = (ItemTemplate)m_List[nId - 1];
            // This fast path holds only while the list keeps ids in order starting at 1.
            if (tmpleData.m_nId == nId)
            {
                return tmpleData;
            }
            else
            {
                // The fallback scan returns the first match, so a duplicated id resolves to the
                // earlier entry.
                for (int i = 0; i < m_List.Count; ++i)
                {
                    tmpleData = (ItemTemplate)m_List[i];
                    if (tmpleData.m_nId == nId)
                    {
                        return tmpleData;
                    }
                }
            }
        }
        return null;
    }

    /// <summary>
    /// Appends rather than replaces. A second call adds thirty more entries after the first set,
    /// and lookups keep hitting the first set through the fast path.
    /// </summary>
    public void m_Create()
    {
        ItemTemplate data = null;

        // Each entry is a new object held in the reused data variable, with all eleven fields set
        // before Add. Its id must equal its position in the list plus one.
        data = new ItemTemplate();
        data.m_nId = 1;
        data.m_strName = "金币";
        // m_nType values in this table: 1 for id 1, 3 for id 7, 4 for id 15, 2 for ids 21 to 23,
        // and 0 for all others.
        data.m_nType = 1;
        data.m_nBreach = 0;
        data.m_strMesh = "gold";
        data.m_strUimesh = "";
        data.m_strShow_Effect = "";
        data.m_nHp = 0;
        // m_nRelive is 1 only for ids 1 to 3. The Death state brings these back after 3.6 seconds;
        // every other entry stays dead.
        data.m_nRelive = 1;
        data.m_nCollider_Size = new float[3] { 1.6f,1.6f,1.6f};
        data.m_nPrice = 0;
        m_List.Add(data);


        //加入 加速
        data = new ItemTemplate();
        data.m_nId = 2;
        data.m_strName = "氮气";
        data.m_nType = 0;
        data.m_nBreach = 0;
        data.m_strMesh = "";
        data.m_strUimesh = "";
        // Ids 2 and 3 have no mesh name, only a show effect name.
        data.m_strShow_Effect = "effect_nitrogen";
        data.m_nHp = 0;
        data.m_nRelive = 1;
        data.m_nCollider_Size = new float[3] { 1.6f, 1.6f, 1.6f };
        data.m_nPrice = 0;
        m_List.Add(data);



        data = new ItemTemplate();
        data.m_nId = 3;
        data.m_strName = "磁铁";
        data.m_nType = 0;
        data.m_nBreach = 0;
        data.m_strMesh = "";
        data.m_strUimesh = "";
        data.m_strShow_Effect = "effect_magnet";
        data.m_nHp = 0;
        data.m_nRelive = 1;
        data.m_nCollider_Size = new float[3] { 1.6f, 1.2f, 1.6f };
        data.m_nPrice = 0;
        m_List.Add(data);
        //加入三种斜坡物体

        data = new ItemTemplate();
        data.m_nId = 4;
        data.m_strName = "跳台_左";
        data.m_nType = 0;
        data.m_nBreach = 0;
        data.m_strMesh = "jump_left";
        data.m_strUimesh = "";
        data.m_nHp = 0;
        data.m_nRelive = 0;
        // The left and right entries share a 3 × 1 × 3 size; the middle one is larger at 4 × 2 ×
        // 4.
        data.m_nCollider_Size = new float[3] { 3, 1, 3 };
        data.m_nPrice = 0;

        data.m_strShow_Effect = "";
        m_List.Add(data);
        data = new ItemTemplate();
        data.m_nId = 5;
        data.m_strName = "跳台_右";
        data.m_nType = 0;
        data.m_nBreach = 0;
        data.m_strMesh = "jump_right";
        data.m_strUimesh = "";
        data.m_nHp = 0;
        data.m_nRelive = 0;
        data.m_nCollider_Size = new float[3] { 3, 1, 3 };
        data.m_nPrice = 0;
        data.m_strShow_Effect = "";
        m_List.Add(data);
        data = new ItemTemplate();
        data.m_nId = 6;
        data.m_strName = "跳台_中";
        data.m_nType = 0;
        data.m_nBreach = 0;
        data.m_strMesh = "jump";
        data.m_strUimesh = "";
        data.m_nHp = 0;
        data.m_nRelive = 0;
        data.m_nCollider_Size = new float[3] { 4, 2, 4 };
        data.m_nPrice = 0;
        data.m_strShow_Effect = "";
        m_List.Add(data);

        //加速带
        data = new ItemTemplate();
        data.m_nId = 7;
        data.m_strName = "加速带";
        data.m_nType = 3;
        data.m_nBreach = 0;
        data.m_strMesh = "add_speed_area";
        data.m_strUimesh = "";
        data.m_strShow_Effect = "";
        data.m_nHp = 0;
        data.m_nRelive = 0;
        data.m_nCollider_Size = new float[3] { 2, 1.6f, 5 };
        data.m_nPrice = 0;
        m_List.Add(data);



        //拾起护盾
        data = new ItemTemplate();
        data.m_nId = 8;
        data.m_strName = "护盾";
        data.m_nType = 0;
        data.m_nBreach = 0;
        data.m_strMesh = "";
        data.m_strUimesh = "";
        data.m_strShow_Effect = "effect_shield";
        data.m_nHp = 0;
        data.m_nRelive = 0;
        // new float[3] leaves all three sizes at zero, the same as the explicit { 0, 0, 0 } on the
        // vehicle entries.
        data.m_nCollider_Size = new float[3];
        data.m_nPrice = 0;
        m_List.Add(data);

        data = new ItemTemplate();
        data.m_nId = 9;
        data.m_strName = "铁桶";
        data.m_nType = 0;
        data.m_nBreach = 0;
        data.m_strMesh = "";
        data.m_strUimesh = "";
        data.m_strShow_Effect = "";
        data.m_nHp = 10;
        data.m_nRelive = 0;
        data.m_nCollider_Size = new float[3];
        data.m_nPrice = 0;
        m_List.Add(data);

        //木桶
        data = new ItemTemplate();
        data.m_nId = 10;
        data.m_strName = "木桶";
        data.m_nType = 0;
        data.m_nBreach = 0;
        data.m_strMesh = "";
        data.m_strUimesh = "";
        data.m_strShow_Effect = "";
        data.m_nHp = 10;
        data.m_nRelive = 0;
        data.m_nCollider_Size = new float[3];
        data.m_nPrice = 0;
        m_List.Add(data);
        

        data = new ItemTemplate();
        data.m_nId = 11;
        data.m_strName = "铁马";
        data.m_nType = 0;
        data.m_nBreach = 0;
        data.m_strMesh = "";
        data.m_strUimesh = "";
        data.m_strShow_Effect = "";
        data.m_nHp = 0;
        data.m_nRelive = 0;
        data.m_nCollider_Size = new float[3];
        data.m_nPrice = 0;
        m_List.Add(data);

        data = new ItemTemplate();
        data.m_nId = 12;
        data.m_strName = "木箱";
        data.m_nType = 0;
        data.m_nBreach = 0;
        data.m_strMesh = "box";
        data.m_strUimesh = "";
        data.m_strShow_Effect = "";
        data.m_nHp = 0;
        data.m_nRelive = 0;
        data.m_nCollider_Size = new float[3];
        data.m_nPrice = 0;
        m_List.Add(data);


        data = new ItemTemplate();
        data.m_nId = 13;
        data.m_strName = "水泥隔离墩";
        data.m_nType = 0;
        data.m_nBreach = 0;
        data.m_strMesh = "block";
        data.m_strUimesh = "";
        data.m_strShow_Effect = "";
        data.m_nHp = 20;
        data.m_nRelive = 0;
        data.m_nCollider_Size = new float[3];
        data.m_nPrice = 0;
        m_List.Add(data);

        data = new ItemTemplate();
        data.m_nId = 14;
        data.m_strName = "加血";
        data.m_nType = 0;
        data.m_nBreach = 0;
        data.m_strMesh = "";
        data.m_strUimesh = "";
        data.m_strShow_Effect = "effect_addhp";
        data.m_nHp = 50;
        data.m_nRelive = 0;
        data.m_nCollider_Size = new float[3];
        data.m_nPrice = 0;
        m_List.Add(data);


        //自动追寻导弹
        data = new ItemTemplate();
        // Id 15 is the template that the Death state releases instead of reviving.
        data.m_nId = 15;
        data.m_strName = "导弹";
        data.m_nType = 4;
        data.m_nBreach = 0;
        data.m_strMesh = "missile";
        data.m_strUimesh = "";
        data.m_strShow_Effect = "";
        data.m_nHp = 0;
        data.m_nRelive = 0;
        data.m_nCollider_Size = new float[3];
        data.m_nPrice = 0;
        m_List.Add(data);

        data = new ItemTemplate();
        data.m_nId = 16;
        data.m_strName = "终点标志1";
        data.m_nType = 0;
        data.m_nBreach = 0;
        data.m_strMesh = "destination_1";
        data.m_strUimesh = "";
        data.m_strShow_Effect = "";
        data.m_nHp = 0;
        data.m_nRelive = 0;
        data.m_nCollider_Size = new float[3];
        data.m_nPrice = 0;
        m_List.Add(data);

        data = new ItemTemplate();
        data.m_nId = 17;
        data.m_strName = "终点标志2";
        data.m_nType = 0;
        data.m_nBreach = 0;
        data.m_strMesh = "destination_2";
        data.m_strUimesh = "";
        data.m_strShow_Effect = "";
        data.m_nHp = 0;
        data.m_nRelive = 0;
        data.m_nCollider_Size = new float[3];
        data.m_nPrice = 0;
        m_List.Add(data);

        //火箭炮
        data = new ItemTemplate();
        // Id 18 is the template that PickWeapons checks before calling m_SetMissileCount.
        data.m_nId = 18;
        data.m_strName = "导弹发射器";
        data.m_nType = 0;
        data.m_nBreach = 0;
        data.m_strMesh = "rocketlauncher";
        data.m_strUimesh = "";
        data.m_strShow_Effect = "effect_rocket";
        data.m_nHp = 0;
        data.m_nRelive = 0;
        data.m_nCollider_Size = new float[] { 1.8f, 1.8f, 1.8f };
        data.m_nPrice = 0;
        m_List.Add(data);



        data = new ItemTemplate();
        data.m_nId = 19;
        data.m_strName = "棒球棒";
        data.m_nType = 0;
        data.m_nBreach = 0;
        data.m_strMesh = "bat";
        // Only entries with a ui mesh name (ids 19, 20 and 27 to 30) have a nonzero price. Their
        // hit points rise with price, from 20 at 500 to 300 at 120000.
        data.m_strUimesh = "ui_bat";
        data.m_strShow_Effect = "";
        data.m_nHp = 20;
        data.m_nRelive = 0;
        data.m_nCollider_Size = new float[] { 1.8f, 1.8f, 1.8f };
        data.m_nPrice = 500;
        m_List.Add(data);

        data = new ItemTemplate();
        data.m_nId = 20;
        data.m_strName = "狗腿刀";
        data.m_nType = 0;
        data.m_nBreach = 0;
        data.m_strMesh = "knife";
        data.m_strUimesh = "ui_knife";
        data.m_strShow_Effect = "";
        data.m_nHp = 50;
        data.m_nRelive = 0;
        data.m_nCollider_Size = new float[] { 1.8f, 1.8f, 1.8f };
        data.m_nPrice =20000;
        m_List.Add(data);

        //小汽车
        data = new ItemTemplate();
        data.m_nId = 21;
        data.m_strName = "小汽车";
        data.m_nType = 2;
        // m_nBreach is 1 only for ids 21 to 23, which also share type 2 and 10 hit points.
        data.m_nBreach = 1;
        data.m_strMesh = "car_1";
        data.m_strUimesh = "";
        data.m_strShow_Effect = "";
        data.m_nHp = 10;
        data.m_nRelive = 0;
        data.m_nCollider_Size = new float[] { 0, 0, 0 };
        data.m_nPrice = 0;
        m_List.Add(data);
        data = new ItemTemplate();
        data.m_nId = 22;
        data.m_strName = "警车";
        data.m_nType = 2;
        data.m_nBreach = 1;
        data.m_strMesh = "car_2";
        data.m_strUimesh = "";
        data.m_strShow_Effect = "";
        data.m_nHp = 10;
        data.m_nRelive = 0;
        data.m_nCollider_Size = new float[] { 0, 0, 0 };
        data.m_nPrice = 0;
        m_List.Add(data);

        data = new ItemTemplate();
        data.m_nId = 23;
        data.m_strName = "大卡车";
        data.m_nType = 2;
        data.m_nBreach = 1;
        data.m_strMesh = "car_3";
        data.m_strUimesh = "";
        data.m_strShow_Effect = "";
        data.m_nHp = 10;
        data.m_nRelive = 0;
        data.m_nCollider_Size = new float[] { 0,0,0};
        data.m_nPrice = 0;
        m_List.Add(data);

        data = new ItemTemplate();
        data.m_nId = 24;
        data.m_strName = "礼包";
        data.m_nType = 0;
        data.m_nBreach = 0;
        data.m_strMesh = "";
        data.m_strUimesh = "";
        data.m_strShow_Effect = "effect_libao";
        data.m_nHp = 0;
        data.m_nRelive = 0;
        // Id 24 has the widest collider in the table, 20 along its first axis.
        data.m_nCollider_Size = new float[] { 20, 2, 1 };
        data.m_nPrice = 0;
        m_List.Add(data);

        data = new ItemTemplate();
        data.m_nId = 25;
        data.m_strName = "Start";
        data.m_nType = 0;
        data.m_nBreach = 0;
        data.m_strMesh = "start";
        data.m_strUimesh = "";
        data.m_strShow_Effect = "";
        data.m_nHp = 0;
        data.m_nRelive = 0;
        data.m_nCollider_Size = new float[3];
        data.m_nPrice = 0;
        m_List.Add(data);

        data = new ItemTemplate();
        data.m_nId = 26;
        data.m_strName = "Finish";
        data.m_nType = 0;
        data.m_nBreach = 0;
        data.m_strMesh = "finish";
        data.m_strUimesh = "";
        data.m_strShow_Effect = "";
        data.m_nHp = 0;
        data.m_nRelive = 0;
        data.m_nCollider_Size = new float[3];
        data.m_nPrice = 0;
        m_List.Add(data);

       

        data = new ItemTemplate();
        data.m_nId = 27;
        data.m_strName = "砍刀";
        data.m_nType = 0;
        data.m_nBreach = 0;
        data.m_strMesh = "bigknife";
        data.m_strUimesh = "ui_bigknife";
        data.m_strShow_Effect = "";
        data.m_nHp = 100;
        data.m_nRelive = 0;
        data.m_nCollider_Size = new float[3];
        data.m_nPrice = 40000;
        m_List.Add(data);

        data = new ItemTemplate();
        data.m_nId = 28;
        data.m_strName = "手斧";
        data.m_nType = 0;
        data.m_nBreach = 0;
        data.m_strMesh = "axe";
        data.m_strUimesh = "ui_axe";
        data.m_strShow_Effect = "";
        data.m_nHp = 150;
        data.m_nRelive = 0;
        data.m_nCollider_Size = new float[3];
        data.m_nPrice = 60000;
        m_List.Add(data);

        data = new ItemTemplate();
        data.m_nId = 29;
        data.m_strName = "工兵铲";
        data.m_nType = 0;
        data.m_nBreach = 0;
        data.m_strMesh = "shovel";
        data.m_strUimesh = "ui_shovel";
        data.m_strShow_Effect = "";
        data.m_nHp = 200;
        data.m_nRelive = 0;
        data.m_nCollider_Size = new float[3];
        data.m_nPrice = 80000;
        m_List.Add(data);

        data = new ItemTemplate();
        data.m_nId = 30;
        data.m_strName = "电锯";
        data.m_nType = 0;
        data.m_nBreach = 0;
        data.m_strMesh = "saw";
        data.m_strUimesh = "ui_saw";
        data.m_strShow_Effect = "";
        data.m_nHp = 300;
        data.m_nRelive = 0;
        data.m_nCollider_Size = new float[3];
        // This last entry brings the list to thirty items, so m_GetTemplate's range check accepts
        // exactly ids 1 to 30.
        data.m_nPrice =120000;
        m_List.Add(data);
    }

}
