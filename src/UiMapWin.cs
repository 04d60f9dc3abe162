/*
 * Drives the level selection panel from the player's level list. Start wires one button per level,
 * named Level1, Level2 and so on, to m_Level_Event, and draws each one. Tapping an open level
 * stores it as the current map and opens the item purchase window. A locked level can be unlocked
 * only when the level before it is open. This happens through enough stars on that previous level
 * or by paying the level's gold price. Otherwise a gift offer is shown. m_PaymentSuccess spends
 * the gold for the level remembered in m_nUnlockIndex.
 */
using UnityEngine;
using System.Collections.Generic;

//关卡选择窗口
public class UiMapWin : MonoBehaviour
{
    private Client m_Client;
    private GameObject m_Win;
    private int m_nUnlockIndex;  //等待解锁的关卡

    void Awake()
    {
        m_Client = Client.m_GetInstance();
        m_Client.m_MapWin = this;
    }

    void Start()
    {
        m_Win = GameObject.Find("MapPanel");
        m_Client.m_PublicWin.m_ShowReturnBtn();

        for (int i = 0; i < m_Client.m_nPlayerBase.m_lLevelItems.Count; i++)
        {
            // Button i answers with index i, so Level1 maps to list entry 0. A missing LevelN
            // child makes this line throw.
            UIGameEvent uiGame = m_Win.transform.Find("Level" + (i + 1)).GetComponent<UIGameEvent>();
            uiGame.onClick = m_Level_Event;
            uiGame.m_nIndex = i;
            m_ShowLevel(i);
        }
    }

    //显示关卡名称、图标、锁定状态和星数
    void m_ShowLevel(int index)
    {
        LevelItem level = m_Client.m_nPlayerBase.m_lLevelItems[index];
        Transform item = m_Win.transform.Find("Level" + (index + 1));
        item.Find("name").GetComponent<UILabel>().text = level.m_nTemplate.m_strName;
        item.Find("icon").GetComponent<UISprite>().spriteName = level.m_nTemplate.m_strIcon;

        bool bLock = level.m_nState == (int)LevelItem.LevelState.eLocking;
        item.Find("lock").gameObject.SetActive(bLock);
        if (bLock)
        {
            item.Find("lock").GetComponentInChildren<UILabel>().text = level.m_nTemplate.m_nUnlockgold + "解锁";
        }

        Transform star = item.Find("star");
        star.gameObject.SetActive(!bLock);
        // There are always five star sprites. With 3 stars, sprites 0 to 2 are filled and 3 and 4
        // are empty.
        for (int i = 0; i < 5; i++)
        {
            star.Find(i.ToString()).GetComponent<UISprite>().spriteName = i < level.m_GetStar() ? "battle_star_1" : "battle_star_2";
        }
    }

    void m_Level_Event(GameObject obj, int index)
    {
        SoundManger.m_playOneShot(Comm.SOUND_BTN, 0.5f);
        List<LevelItem> levels = m_Client.m_nPlayerBase.m_lLevelItems;

        if (levels[index].m_nState != (int)LevelItem.LevelState.eLocking)
        {
            m_Client.m_nCurrentMapIndex = index;
            m_Client.ShowBuyItemWindow();
            return;
        }

        //关卡按顺序开启：只有上一关已开启的关卡才能解锁
        if (index == 0 || levels[index - 1].m_nState == (int)LevelItem.LevelState.eLocking)
        {
            // The first level and any level after a locked one stop here without any action.
            return;
        }

        // Stored because m_PaymentSuccess takes no index and reads this field instead.
        m_nUnlockIndex = index;
        RoadTemplate template = levels[index].m_nTemplate;
        // The stars of the previous level decide, not this one's, and unlocking this way costs no
        // gold.
        if (levels[index - 1].m_GetStar() >= template.m_nOpen_Star)
        {
            m_OpenLevel(index);
        }
        else if (m_Client.m_nPlayerBase.m_nGold >= template.m_nUnlockgold)
        {
            m_PaymentSuccess();
        }
        else
        {
            // The gift template is chosen by the gold shortfall: up to 3000 gives 12, up to 30000
            // gives 11, up to 80000 gives 10, and more gives 14. For example, being 5000 gold
            // short picks 11.
            m_Client.m_PublicWin.m_nGiftType = 18;
            int need = template.m_nUnlockgold - m_Client.m_nPlayerBase.m_nGold;
            int gift = 14;
            if (need <= 3000)
            {
                gift = 12;
            }
            else if (need <= 30000)
            {
                gift = 11;
            }
            else if (need <= 80000)
            {
                gift = 10;
            }
            m_Client.m_PublicWin.m_nGiftTemplate = m_Client.m_GiftEemplateManger.GetTemplate(gift);
            m_Client.m_PublicWin.m_ShowGiftInfo();
        }
    }

    //用金币解锁关卡(金币不足时先购买金币礼包)
    public void m_PaymentSuccess()
    {
        // Passes the unlock price negated. It then saves the currency and refreshes its display
        // before opening the level.
        m_Client.m_nPlayerBase.m_UseGold(-m_Client.m_nPlayerBase.m_lLevelItems[m_nUnlockIndex].m_nTemplate.m_nUnlockgold);
        m_Client.m_nPlayerBase.SaveCurrency();
        m_Client.m_PublicWin.m_ShowCurrency();
        m_OpenLevel(m_nUnlockIndex);
    }

    void m_OpenLevel(int index)
    {
        // Only the state changes. Saving and redrawing then update just this button's lock and
        // stars.
        m_Client.m_nPlayerBase.m_lLevelItems[index].m_nState = (int)LevelItem.LevelState.eOpen;
        m_Client.m_nPlayerBase.SaveMapLevel();
        m_ShowLevel(index);
    }
}
