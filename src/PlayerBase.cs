/*
 * Holds the player's saved state (coins, diamonds, energy, item counts, gifts, weapons, tutorial
 * progress, motos and level progress) and keeps it in PlayerPrefs under fixed keys. Init must run
 * first. It reads each value, then on the first launch builds four starting motos and one level
 * item per road template. On later launches it rebuilds both lists from comma-separated strings
 * written by the items' ToString. The Use methods only change fields, and energy refills over time
 * from a stored seconds stamp. The Save methods must be called for changes to persist; MotoItem
 * and LevelItem each pair a parse method with a matching format.
 */
using UnityEngine;
using System.Collections.Generic;


public class PlayerBase
{
    public int m_nGold;  //金币
    public int m_nStar;  //钻石
    public int m_nPhysical;  //体力

    
    /// <summary>
    /// Index into m_lMotaItmes of the moto in use; GetCurrentTemplate and SetMoteLevel read it.
    /// </summary>
    public int m_nCurrentMotoIndex;

    public List<MotoItem> m_lMotaItmes = new List<MotoItem>();
    public List<LevelItem> m_lLevelItems = new List<LevelItem>();

    public int m_nChangerMapIndex;//当前台换地图

    /// <summary>
    /// One count per entry of Comm.ITEM_PRICE, sized by ReadItemCount.
    /// </summary>
    public int[] m_nItemsCount;  //每道具个数

    /// <summary>
    /// Seconds from a fixed reference time to the moment energy regeneration was last counted; 0
    /// means no stamp has been saved yet.
    /// </summary>
    public int m_nGetPhysiclTime;  //获取上次体力的时间

    public int m_nMaxPhyscil;  //体力上线

    //礼物
    public int m_nGetFreeGift;

    public int m_nBuyNewGift;//每个是否领取

    public int[] m_nGetGiftLevel;//根据等级是否领取过

    public int m_nWeaponIndex; //当前装备的武器
    public int[] m_WeaponIsBuy;//是否购买武器的标记

    public int m_IsTutorial;//是否是新手引导

    public int m_IsTutorialUpdate;//是否是新手升级引导


    public int m_TutorialIndex;//当前引导到哪一步了

    public int m_TutorialPos;//引导的序号
    
    
    public void Init()
    {
        // The readers run before the first-launch branch because that branch writes into
        // m_nItemsCount, which ReadItemCount allocates.
        m_ReadCurrency();
        ReadItemCount();
        ReadGiftInfo();
        ReadGiftLevelInfo();
        m_ReadWeaponIsBuy();


        // These defaults apply only while the key has never been saved.
        m_nWeaponIndex = PlayerPrefs.GetInt("moto_weapon_index", 19);

        m_IsTutorial = PlayerPrefs.GetInt("moto_tutroial_index", 0);
        m_IsTutorialUpdate = PlayerPrefs.GetInt("moto_tutroialupdate_index", 0);
       

        m_TutorialIndex = PlayerPrefs.GetInt("moto_tutroial", 30);

        m_TutorialPos = PlayerPrefs.GetInt("moto_tutroial_pos", 0);
        //玩家第一次登陆，初始化摩托车、玩家信息、地图信息
        if (PlayerPrefs.GetInt("moto_init",0)==0)
        {

            // The flag is set first, so every later launch takes the load branch.
            PlayerPrefs.SetInt("moto_init", 1);
            //添加摩托车，设置等级
            MotoItem first = new MotoItem();
            first.m_nID = 1;
            first.m_nState = 0;
            first.m_nLevel = 1;
            first.m_nExperience = 0;
            first.InitTemplate();

            m_lMotaItmes.Add(first);

            MotoItem second = new MotoItem();
            second.m_nID = 2;
            second.m_nState = 0;
            second.m_nLevel = 1;
            second.m_nExperience = 0;
            second.InitTemplate();
            m_lMotaItmes.Add(second);


            MotoItem third = new MotoItem();
            third.m_nID = 3;
            second.m_nState = 0;
            third.m_nLevel = 1;
            third.m_nExperience = 0;
            third.InitTemplate();
            m_lMotaItmes.Add(third);

            MotoItem four = new MotoItem();
            four.m_nID = 4;
            second.m_nState = 0;
            four.m_nLevel = 1;
            four.m_nExperience = 0;
            four.InitTemplate();
            m_lMotaItmes.Add(four);

            
            //初始化玩家信息
            m_nGold = 0;
            m_nItemsCount[0] = 0;
            SaveCurrency();

            SaveItemCount();
            //这时候是赠送第一辆摩托车了
            m_nCurrentMotoIndex = 0;

            //赠送第一条路
            RoadTemplateManager roadManager = Client.m_GetInstance().m_RoadTemplateManager;
            // Adds one level item per road template, all locked, then opens the first; this needs
            // at least one template.
            for (int i = 0; i < roadManager.m_List.Count;i++ )
            {
                LevelItem levelItem = new LevelItem();
                levelItem.m_nID = ((RoadTemplate)roadManager.m_List[i]).m_nId;
                levelItem.m_nState = (int)(LevelItem.LevelState.eLocking);
                levelItem.m_nTime = 0;
                levelItem.m_nFinishFlag = 0;
                levelItem.InitTemplate();
                m_lLevelItems.Add(levelItem);
            }
            m_lLevelItems[0].m_nState = (int)(LevelItem.LevelState.eOpen);
            SaveMotoItem();
            SaveMapLevel();
        }
        else
        {
            // Each stored string is a moto's ToString output, such as "1,0,1,0", split back into
            // its four fields.
            int itemCount = PlayerPrefs.GetInt("moto_itecount", 0);
            for (int i = 0; i < itemCount; i++)
            {
                MotoItem item = new MotoItem();
                string[] sArray = PlayerPrefs.GetString("moto_ite" + i).Split(',');
                item.Set(sArray);
                item.InitTemplate();
                m_lMotaItmes.Add(item);

                // The current moto becomes the last loaded one whose state equals the value of
                // LevelState.eLocking, 2; if none matches, the index keeps its prior value.
                if (item.m_nState == (int)LevelItem.LevelState.eLocking)
                {
                    m_nCurrentMotoIndex = i;
                }
            }

            itemCount = PlayerPrefs.GetInt("moto_levelItecount", 0);
            for (int i = 0; i < itemCount; i++)
            {
                LevelItem item = new LevelItem();
                string[] sArray = PlayerPrefs.GetString("moto_levelItem" + i).Split(',');
                item.m_Set(sArray);
                item.InitTemplate();
                m_lLevelItems.Add(item);
            }
        }

        // The maximum is read before EnergyInit because the first-launch energy gift is capped by
        // it.
        GetPhyscilMax();
        EnergyInit();
    }

    public void m_ReadCurrency()
    {
        m_nGold = PlayerPrefs.GetInt("moto_currency_gold", 0);
        m_nStar = PlayerPrefs.GetInt("moto_currency_star", 0);
        m_nPhysical = PlayerPrefs.GetInt("moto_currency_physical", 0);
    }

    public void m_ReadWeaponIsBuy()
    {
        // Six purchase flags, each stored under its own indexed key with a default of 0.
        m_WeaponIsBuy = new int[6]; 

        for (int i = 0; i < m_WeaponIsBuy.Length;i++ )
        {
            m_WeaponIsBuy[i] = PlayerPrefs.GetInt(string.Format("moto_weaponisbuy_{0}", i),0);
        }
    }

    public void m_SetWeaponEquip(int value)
    {
        m_nWeaponIndex = value;
        PlayerPrefs.SetInt("moto_weapon_index", value);
    }

    public void m_SetWeaponIsBuy(int value,int index)
    {
        m_WeaponIsBuy[index] = value;
        PlayerPrefs.SetInt(string.Format("moto_weaponisbuy_{0}",index), value);
    }
    #region 金币管理

    //使用金币
    public void m_UseGold(int gold)
    {
        // The argument is a signed change: with 50 gold, -80 leaves 0 instead of a negative
        // amount.
        if (m_nGold + gold >= 0)
        {
            m_nGold += gold;
        }
        else {
            m_nGold = 0;
        }
    }
    #endregion

    #region 钻石管理
    public void UseStar(int star)
    {

        // Unlike gold and energy, diamonds have no lower bound here.
        m_nStar += star;
    }
    #endregion

    //初始化体力的上限
    public void GetPhyscilMax()
    {
        m_nMaxPhyscil = PlayerPrefs.GetInt("moto_max_physicl", Comm.PHYSICL_MAX);
    }

    //保存体力上限
    public void SavePhysiclMax()
    {

        PlayerPrefs.SetInt("moto_max_physicl", m_nMaxPhyscil);
    }

    //性质传值type 使用和穿戴1，日常为零
    #region 体力管理
    public void UsePhysical(int physical,int type=0)
    {
        // Type 0 caps at the maximum and other types may exceed it: with 28 of 30, adding 5 gives
        // 30 for type 0 and 33 for type 1.
        if (m_nPhysical + physical >= 0)
        {
            m_nPhysical += physical;
        }
        else
        {
            m_nPhysical = 0;
        }
        if (type == 0 && m_nPhysical > m_nMaxPhyscil)
        {
            m_nPhysical = m_nMaxPhyscil;
        }
    }
    #endregion

    //保存玩家货币信息
    public void SaveCurrency()
    {
        PlayerPrefs.SetInt("moto_currency_gold", m_nGold);
        PlayerPrefs.SetInt("moto_currency_star", m_nStar);
        PlayerPrefs.SetInt("moto_currency_physical", m_nPhysical);
    }

    //检测能否开启下一关
    public void IsOpenNextLevel()
    {

        // Nothing unlocks while any level before the current map index is still locked.
        for (int i = 0; i < m_nChangerMapIndex;i++ )
        {
            if (m_lLevelItems[i].m_nState == (int)(LevelItem.LevelState.eLocking))
                return;
        }

        // Walks forward from the level after the current one. The first locked level is opened and
        // the walk stops; it also stops at the first open level not yet won, so at most one level
        // opens per call.
        for (int i = 1; i < m_lLevelItems.Count; i++)
        {
            int nIndex = m_nChangerMapIndex + i;
            if (nIndex < m_lLevelItems.Count)
            {
                if (m_lLevelItems[nIndex].m_nState == (int)(LevelItem.LevelState.eLocking))  //如果还未开启
                {
                    m_lLevelItems[nIndex].m_nState = (int)(LevelItem.LevelState.eOpen);  //则解锁
                    return;
                }

                else if (!m_lLevelItems[nIndex].m_IsWin())  //判断是否通过了
                {
                    return;
                }

            }
            else {
                return;
            }
           
        }
    }

    //保存摩托车改装状态
    public void SaveMotoItem()
    {
        // The count key tells Init how many indexed strings to read back.
        PlayerPrefs.SetInt("moto_itecount", m_lMotaItmes.Count);
        for (int i = 0; i < m_lMotaItmes.Count; i++)
        {
            PlayerPrefs.SetString("moto_ite" + i, m_lMotaItmes[i].ToString());
        }
    }

    //保存剧情状态
    public void SaveMapLevel()
    {
        PlayerPrefs.SetInt("moto_levelItecount", m_lLevelItems.Count);
        for (int i = 0; i < m_lLevelItems.Count; i++)
        {
            PlayerPrefs.SetString("moto_levelItem" + i, m_lLevelItems[i].ToString());
       
        }
    }

    //初始化道具个数
    public void ReadItemCount()
    {
        m_nItemsCount = new int[Comm.ITEM_PRICE.Length];
        for (int i = 0; i < m_nItemsCount.Length; i++)
        {
            if (i == 0)
            {
                // The key has a space before the index; SaveItemCount writes the same key, so both
                // must stay identical.
                m_nItemsCount[i] = PlayerPrefs.GetInt("moto_items_count_ " + i, 1);//第一个带换成1个，要不下次启动会没有安装气囊道具
            }
            else { m_nItemsCount[i] = PlayerPrefs.GetInt("moto_items_count_ " + i, 0); }
        }
    }

    //保存道具个数
    public void SaveItemCount()
    {
        for (int i = 0; i < m_nItemsCount.Length; i++)
        {
            PlayerPrefs.SetInt("moto_items_count_ " + i, m_nItemsCount[i]);
        }
    }

    //获取当前摩托车的模板
    public MotoTemplate GetCurrentTemplate()
    {
       return m_lMotaItmes[m_nCurrentMotoIndex].m_nTemplate;
    }

    //保存体力恢复时间
    public void SaveTime()
    {
        // Energy stamps are whole seconds from a fixed reference time, stored as an int.
        System.DateTime now = System.DateTime.Now;
        System.DateTime epoch = new System.DateTime(1970, 1, 1, 8, 0, 0);
        System.TimeSpan time = now - epoch;
        PlayerPrefs.SetInt("moto_physicl_time", (int)time.TotalSeconds);
        m_nGetPhysiclTime = (int)time.TotalSeconds;
    }

    //更新体力恢复
    public System.TimeSpan UpDateEnergy()
    {
        System.DateTime now = System.DateTime.Now;
        System.DateTime lastTime = new System.DateTime(1970, 1, 1, 8, 0, 0);

        lastTime = lastTime.AddSeconds(m_nGetPhysiclTime);
        System.TimeSpan time = now - lastTime;

        // Whole points earned since the stamp: with a refill period of 300 seconds and 750
        // elapsed, two points are added.
        int addNum = (int)(time.TotalSeconds / Comm.PHYSICL_ADD_TIME);
        if (addNum > 0)
        {
            if (m_nPhysical < m_nMaxPhyscil)
            {
                UsePhysical(addNum);
            }
            SaveTime();
            // While still below the maximum, the stamp moves back by the unfinished remainder, 150
            // seconds in the example, so the next point comes 150 seconds later rather than after
            // a full period.
            if (m_nPhysical < m_nMaxPhyscil)
            {
                //保留未满一点的恢复时间
                m_nGetPhysiclTime -= (int)time.TotalSeconds % Comm.PHYSICL_ADD_TIME;
                PlayerPrefs.SetInt("moto_physicl_time", m_nGetPhysiclTime);
            }
            SaveCurrency();
        }
        else if (addNum < 0)
        {
            // A negative count means the clock reads earlier than the stamp, so the stamp is reset
            // to now.
            SaveTime();
        }

        return time;

    }

    //初始化体力的系统
    public void EnergyInit()
    {
        m_nGetPhysiclTime = PlayerPrefs.GetInt("moto_physicl_time", 0);
        // A zero stamp marks the first launch, which grants Comm.PHYSICL_MAX energy, capped by the
        // loaded maximum.
        if (m_nGetPhysiclTime == 0)  //判断是第一次玩
        {
            UsePhysical(Comm.PHYSICL_MAX);  //赠送体力
            SaveCurrency();
            SaveTime();
        }
        else
        {
            UpDateEnergy();
        }
    }


    //初始化留存礼包
    public void ReadGiftInfo()
    {
        m_nGetFreeGift = PlayerPrefs.GetInt("moto_free_gift", 0);//0是没有送
        m_nBuyNewGift = PlayerPrefs.GetInt("moto_new_gift", 0);//0是没有送
    }

    //保存留存礼包
    public void SaveGiftInfo()
    {
        PlayerPrefs.SetInt("moto_free_gift", m_nGetFreeGift);
        PlayerPrefs.SetInt("moto_new_gift", m_nBuyNewGift);
    }

    //初始化等级的礼包
    public void ReadGiftLevelInfo()
    {
        m_nGetGiftLevel = new int[6];
        for (int i = 0; i < m_nGetGiftLevel.Length; i++)
        {
            m_nGetGiftLevel[i] = PlayerPrefs.GetInt("moto_level_gift" + i, 0);
        }
    }

    //保存等级礼包
    public void SaveGiftLevelInfo()
    {
        for (int i = 0; i < m_nGetGiftLevel.Length; i++)
        {
            PlayerPrefs.SetInt("moto_level_gift" + i, m_nGetGiftLevel[i]);
        }
    }

    //控制摩托车的升级：自身杀死敌民的奖励经验
    public void SetMoteLevel(int nExp)
    {
        int Level = m_lMotaItmes[m_nCurrentMotoIndex].m_nLevel;
        // Level L uses the threshold m_nExp_Update[L - 1]; once the level passes the last entry,
        // no more experience is added.
        if (Level - 1 >= m_lMotaItmes[m_nCurrentMotoIndex].m_nTemplate.m_nExp_Update.Length)
            return;
      
        int ExperienceNum = m_lMotaItmes[m_nCurrentMotoIndex].m_nExperience;
        int ExperienceMax = m_lMotaItmes[m_nCurrentMotoIndex].m_nTemplate.m_nExp_Update[Level - 1];
        // At most one level is gained per call, and the excess carries over: 80 of 100 plus 50
        // gives the next level with 30.
        if (ExperienceNum + nExp >= ExperienceMax)
        {
            m_lMotaItmes[m_nCurrentMotoIndex].m_nLevel++;
            m_lMotaItmes[m_nCurrentMotoIndex].m_nExperience = ExperienceNum + nExp - ExperienceMax;
        }
        else
        {
            m_lMotaItmes[m_nCurrentMotoIndex].m_nExperience = ExperienceNum + nExp;
        }

        // Only this moto's string is rewritten; the count key is left as it was.
        PlayerPrefs.SetString("moto_ite" + m_nCurrentMotoIndex,m_lMotaItmes[m_nCurrentMotoIndex].ToString());
    }
    
}




/// <summary>
/// One moto's id, state, level and experience, saved as four comma-separated fields and linked to
/// its template by id.
/// </summary>
public class MotoItem
{
    public int m_nID;
    public int m_nState;//开启关闭
    public int m_nLevel;
    public int m_nExperience;

    public MotoTemplate m_nTemplate;

    

    public void InitTemplate()
    {
        m_nTemplate = Client.m_GetInstance().m_MotoTemplateManager.m_GetTemplate(m_nID);
    }

    public override string ToString()
    {
        // The field order must match Set, which reads the same four values back.
        return string.Format("{0},{1},{2},{3}",m_nID,m_nState,m_nLevel,m_nExperience); 
    }


    public void Set(string[] data)
    {
        // Any other field count logs an error and leaves the fields unchanged; a non-numeric field
        // makes int.Parse throw.
        if (data.Length == 4)
        {
            m_nID = int.Parse(data[0]);
            m_nState = int.Parse(data[1]);
            m_nLevel = int.Parse(data[2]);
            m_nExperience = int.Parse(data[3]);
        }
        else
        {
            UnityEngine.Debug.LogError("MotoItem数据出错" + data.Length);
        }
    }
}

/// <summary>
/// One level's progress (state, finish flag, time and ranking), saved as five comma-separated
/// fields in the order m_Set reads them.
/// </summary>
public class LevelItem
{
   public int m_nID;
   public int m_nState;//开启关闭
   public int m_nFinishFlag;//是否通关
   public int m_nTime;  //花费时间
   public int m_nRanking;  //排名
   
   public RoadTemplate m_nTemplate;

   /// <summary>
   /// These numbers are what m_nState holds and what ToString writes.
   /// </summary>
   public enum LevelState
   {
       eOpen = 0,
       eLocking = 2,
   
   }


   public void InitTemplate()
   {
       m_nTemplate = Client.m_GetInstance().m_RoadTemplateManager.m_GetTemplate(m_nID);
   }

   public override string ToString()
   {
       return string.Format("{0},{1},{2},{3},{4}", m_nID, m_nState,m_nFinishFlag,m_nTime,m_nRanking);
   }

   public void m_Set(string[] data)
   {
       if (data.Length == 5)
       {
           m_nID = int.Parse(data[0]);
           m_nState = int.Parse(data[1]);
           m_nFinishFlag = int.Parse(data[2]);
           m_nTime = int.Parse(data[3]);
           m_nRanking = int.Parse(data[4]);
       }
       else
       {
           UnityEngine.Debug.LogError("LevelItem数据出错" + data.Length);
       }
   }

   public int m_GetMapId()
   {
       // The template is loaded on first use if InitTemplate was not called.
       if (m_nTemplate == null)
           InitTemplate();
       return m_nTemplate.m_nMapid;
   }

   public int m_GetLanePathId()
   {
       if (m_nTemplate == null)
           InitTemplate();
       return m_nTemplate.m_nLanepathid;
   }
   /// <summary>
   /// 根据条件确定获得星星的数量
   /// 排名为1到3时得4减排名颗星
   /// 成功通过再加2星
   /// </summary>
   /// <returns>一共获得星星数量</returns>
   public int m_GetStar()
   {
       int nStarNum = 0;
       // A ranking of 0, which new level items keep, earns no rank stars.
       if (m_nRanking <= Comm.RANK_LEVEL_THREE && m_nRanking >0)
           nStarNum += 4-m_nRanking;
       if (m_nFinishFlag == 1)//成功通过
           nStarNum += 2;
       return nStarNum;
   }

   public bool m_IsWin()
   {
       // IsOpenNextLevel stops its walk at the first open level that fails this test.
       if (m_nRanking <= Comm.RANK_LEVEL_THREE && m_nRanking !=0 && m_nFinishFlag == 1)
           return true;
       return false;
   }
}
