/*
 * Drives the six-slot weapon shop panel. Awake registers the component with the shared Client.
 * Start caches each slot's widgets under WeaponPanel and shows Buy or Equip per slot from the
 * player's purchase flags, and the click handlers then buy or equip a weapon. Slot i always stands
 * for item ID m_weaponIDs[i], so every per-slot array, the player's m_WeaponIsBuy flags and the
 * template lookups share one index. Buying and equipping both end with exactly one selection
 * highlight and one flag visible.
 */
using System.Collections.Generic;
using UnityEngine;

public class UIWeapon : MonoBehaviour {

   private Client m_Client;
   private GameObject m_Win;
   /// <summary>
   /// Per-slot widget arrays, each indexed like m_weaponIDs; Start sizes them to six.
   /// </summary>
   private GameObject[] EquipObjs;
   private GameObject[] BuyObjs;
   private GameObject[] SelectObj;
   private GameObject[] FlagObj;
   private UILabel[] EquipInfoLabel;
   private GameObject m_Grid;
   /// <summary>
   /// Slot the player last tried to buy without enough gold; set only in m_Buy_Event.
   /// </summary>
   public int m_SelectedWeaponIndex = 0;
   /// <summary>
   /// Item template ID for each slot. Start reads six entries, one per grid slot, so this array and
   /// the per-slot arrays must stay the same length.
   /// </summary>
   private int[] m_weaponIDs = { 19, 20, 27, 28, 29, 30 };
    // Use this for initialization
    void Awake()
    {
        // Registering in Awake lets the Client reach this window as m_WeaponWin before Start runs.
        m_Client = Client.m_GetInstance();
        m_Client.m_WeaponWin = this;        
    }

   void Start () {
	   m_Win = GameObject.Find("WeaponPanel");      
       EquipObjs = new GameObject[6];
       BuyObjs = new GameObject[6];
       SelectObj = new GameObject[6];
       FlagObj = new GameObject[6]; 
       EquipInfoLabel = new UILabel[6];
       for (int i = 0; i < SelectObj.Length;i++)
       {
           SelectObj[i] = m_Win.transform.Find(string.Format("List/ItemList/Grid/{0}/SelectBg", i)).gameObject;
           // The highlight marks the slot whose item ID equals the equipped weapon index; for
           // example, an equipped ID of 27 lights slot 2.
           SelectObj[i].SetActive(m_Client.m_nPlayerBase.m_nWeaponIndex == m_weaponIDs[i]);
           FlagObj[i] = m_Win.transform.Find(string.Format("List/ItemList/Grid/{0}/flag",i)).gameObject;
           // Slot 0 never shows its flag when the panel opens, even when its weapon is equipped;
           // later buys and equips can still show it.
           if(i==0)
           {
               FlagObj[i].SetActive(false);
           }
           else
           {
               FlagObj[i].SetActive(m_Client.m_nPlayerBase.m_nWeaponIndex == m_weaponIDs[i]);
           }
       }
       for (int i = 0; i < EquipObjs.Length; i++)
       {
           EquipObjs[i] = m_Win.transform.Find(string.Format("List/ItemList/Grid/{0}/Equip", i)).gameObject;
           EquipObjs[i].SetActive(false);
       }
       UILabel[] priceLabels = new UILabel[BuyObjs.Length];
       for (int i = 0; i < BuyObjs.Length; i++)
       {
           BuyObjs[i] = m_Win.transform.Find(string.Format("List/ItemList/Grid/{0}/Buy", i)).gameObject;
           priceLabels[i] = BuyObjs[i].transform.Find("const").GetComponent<UILabel>();
           priceLabels[i].text = m_Client.m_ItemManager.m_GetTemplate(m_weaponIDs[i]).m_nPrice.ToString();
           BuyObjs[i].SetActive(false);
       }


       for (int i = 0; i < BuyObjs.Length; ++i)
       {
           // A zero flag means not bought, and only then is the Buy button wired and shown; bought
           // slots show Equip instead. Equip handlers are wired for every slot, so a later
           // purchase reveals a working button.
           if (m_Client.m_nPlayerBase.m_WeaponIsBuy[i] == 0)
           {
               BuyObjs[i].GetComponent<UIGameEvent>().onClick = new UIGameEvent.VoidDelegate(m_Buy_Event);
               BuyObjs[i].GetComponent<UIGameEvent>().m_nIndex = i;
               BuyObjs[i].SetActive(true);

           }
           else
           {
               EquipObjs[i].SetActive(true);
           }
           EquipObjs[i].GetComponent<UIGameEvent>().onClick = new UIGameEvent.VoidDelegate(m_Equip_Event);
           EquipObjs[i].GetComponent<UIGameEvent>().m_nIndex = i;
       }
       m_Grid = m_Win.transform.Find("List").Find("ItemList").Find("Grid").gameObject;
       // The grid's starting x depends on whether slot 0 is bought (-71) or not (61); m_BuyWeapon
       // repeats the -71 shift when slot 0 is bought.
       if(m_Client.m_nPlayerBase.m_WeaponIsBuy[0]==1)
       {
           m_Grid.transform.localPosition = new Vector3(-71,3,0);
       }
       else
       {
           m_Grid.transform.localPosition = new Vector3(61, 3, 0);
       }
       for(int i=0;i<EquipInfoLabel.Length;i++)
       {
           EquipInfoLabel[i] = m_Win.transform.Find(string.Format("List/ItemList/Grid/{0}/info", i)).GetComponent<UILabel>();
           // The info text combines NGUI color tags with the template's m_nHp value.
           EquipInfoLabel[i].text = "[43a0ff]攻击力[ffff00]" + m_Client.m_ItemManager.m_GetTemplate(m_weaponIDs[i]).m_nHp.ToString();
       }

       if (Client.m_GetInstance().m_nPlayerBase.m_IsTutorialUpdate == 0)
       {
           // While m_IsTutorialUpdate is 0, slot 0's Buy button is registered as the tutorial
           // target.
           Client.m_GetInstance().m_Tutorial.m_RegistListen(UITutorial.TUTORIAL_EQUINWEAPON_EVENT, BuyObjs[0]);
           Client.m_GetInstance().m_Tutorial.m_SetMainTutorial(UITutorial.TUTORIAL_EQUINWEAPON_EVENT);
       }

       m_Client.m_PublicWin.m_ShowReturnBtn();
       // The gift object stays hidden while this panel is open and is restored in OnDisable.
       m_Client.m_PublicWin.m_GiftObj.SetActive(false);
   }

   void OnDisable()
   {
       m_Client.m_PublicWin.m_GiftObj.SetActive(true);
   }

   private void m_Buy_Event(GameObject obj, int index)
   {
       SoundManger.m_playOneShot(Comm.SOUND_BTN,0.5f);
       // The gold check happens here, not in m_BuyWeapon. On success, the tutorial PlayerPrefs
       // keys are written before the purchase.
       if (m_Client.m_nPlayerBase.m_nGold >= m_Client.m_ItemManager.m_GetTemplate(m_weaponIDs[index]).m_nPrice)
       {
           PlayerPrefs.SetInt("moto_tutroial", UITutorial.TUTORIAL_GOTOGAME_EVENT);
           PlayerPrefs.SetInt("moto_tutroial_pos", 4);
           m_BuyWeapon(index);
       }
       else
       {
           Debug.LogWarning("金币不够");

           // When gold is short, the slot is remembered in m_SelectedWeaponIndex and the shared
           // gold flow opens with gift type 14.
           m_Client.m_PublicWin.m_nGiftType = 14;
           m_SelectedWeaponIndex = index;
           m_Client.m_PublicWin.m_UIPublic_GoldBt_Event(this.gameObject, 0);
       }
   }

   /// <summary>
   /// Completes a purchase without checking gold itself. It swaps Buy for Equip, marks the slot
   /// bought, equips its item ID, and moves the highlight and flag to this slot alone.
   /// </summary>
   public void m_BuyWeapon(int index)
   {
       // m_UseGold is called with the negated price, so a price of 500 is passed as -500. The new
       // total is saved and redisplayed before the slot's widgets change.
       m_Client.m_nPlayerBase.m_UseGold(-m_Client.m_ItemManager.m_GetTemplate(m_weaponIDs[index]).m_nPrice);
       m_Client.m_nPlayerBase.SaveCurrency();
       m_Client.m_PublicWin.m_ShowCurrency();
       BuyObjs[index].SetActive(false);
       EquipObjs[index].SetActive(true);
       m_Client.m_nPlayerBase.m_SetWeaponIsBuy(1, index);
       m_Client.m_nPlayerBase.m_SetWeaponEquip(m_weaponIDs[index]);
       for (int i = 0; i < SelectObj.Length; i++)
       {
           SelectObj[i].SetActive(false);
       } 
       SelectObj[index].SetActive(true);
       for (int i = 0; i < FlagObj.Length;i++ )
       {
           FlagObj[i].SetActive(false);
       }
       FlagObj[index].SetActive(true);
       if(index==0)
       {
           m_Grid.transform.localPosition = new Vector3(-71, 3, 0);
       }
   
   }

   private void m_Equip_Event(GameObject obj, int index)
   {
       SoundManger.m_playOneShot(Comm.SOUND_BTN, 0.5f);
       // Equipping only records the item ID and moves the highlight and flag; the bought flags and
       // buttons stay as they are.
       m_Client.m_nPlayerBase.m_SetWeaponEquip(m_weaponIDs[index]);
       for (int i = 0; i < SelectObj.Length; i++)
       {
           SelectObj[i].SetActive(false);
       } 
       SelectObj[index].SetActive(true);
       for (int i = 0; i < FlagObj.Length; i++)
       {
           FlagObj[i].SetActive(false);
       }
       FlagObj[index].SetActive(true);
   }

}
