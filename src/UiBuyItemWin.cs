/*
 * Runs the pre-race item panel. Start finds BuyItemPanel, fills the item grid, shows the player's
 * current moto model with its weapon attached, and wires the start button. Item buttons either
 * hand off to the shared gift purchase flow (rows 0 and 3) or spend gold on one more item, saving
 * counts and currency. The start button checks the moto's state and the player's physical points.
 * It then shows the loading window, clears the preview model, and opens the battle window after a
 * short delay.
 */
using UnityEngine;
using System.Collections;

public class UiBuyItemWin : MonoBehaviour {

   private Client m_Client;

   private GameObject m_Win;
   private GameObject m_StarBtn;

    /// <summary>
    /// Index into m_lMotaItmes of the moto being previewed; Start copies it from the player data.
    /// </summary>
    public int m_nCurrentMotoIndex = 0;

    private GameObject m_MotoNode;

    private int m_nDaoDanID = 19;
	// Use this for initialization

	 void Awake()
    {
        m_Client = Client.m_GetInstance();
        m_Client.m_BuyItemWin = this;
    }

	 void Start () {

        m_Win = GameObject.Find("BuyItemPanel");
        m_MotoNode = m_Win.transform.Find("moto").gameObject;

        m_StarBtn = m_Win.transform.Find("StarGame").gameObject;
        m_ShowItemList();
        // The index must be copied before m_ShowMoto runs, because m_ShowMoto writes
        // m_nCurrentMotoIndex back to the player when the previewed moto is in state 1.
        m_nCurrentMotoIndex = m_Client.m_nPlayerBase.m_nCurrentMotoIndex ;
        m_ShowMoto(m_Client.m_nPlayerBase.m_lMotaItmes[m_nCurrentMotoIndex]);
        m_WinEvent();
	}

    void m_WinEvent()
    {
       // The start button is found again by name; it is the same object cached in m_StarBtn.
       m_Win.transform.Find("StarGame").GetComponent<UIGameEvent>().onClick = new UIGameEvent.VoidDelegate(m_BuyItem_StarGameBt_Event);
    }

    void m_BuyItem_StarGameBt_Event( GameObject obj, int index)
    {
        SoundManger.m_playOneShot(Comm.SOUND_BTN,0.5f);
        MotoItem item = m_Client.m_nPlayerBase.m_lMotaItmes[m_nCurrentMotoIndex];
        // State 0 is the state m_ShowMoto shows with the lock sprite; for it, the click does
        // nothing.
        if ( item.m_nState == 0)
        {
           
        }
        else
        {
            // Entering a race needs at least Comm.PHYSICL_REDUCE physical points; otherwise the
            // shared physical-points flow opens instead.
            if (m_Client.m_nPlayerBase.m_nPhysical >= Comm.PHYSICL_REDUCE)
            {
                // The current map index is copied to m_nChangerMapIndex first, because the level
                // name and type for the loading window are read through it.
                m_Client.m_nPlayerBase.m_nChangerMapIndex = m_Client.m_nCurrentMapIndex;
                string name = m_Client.m_nPlayerBase.m_lLevelItems[m_Client.m_nPlayerBase.m_nChangerMapIndex].m_nTemplate.m_strName;
                int type = m_Client.m_nPlayerBase.m_lLevelItems[m_Client.m_nPlayerBase.m_nChangerMapIndex].m_nTemplate.m_nType;
                m_Client.SetLoadingWindow(2, name, type);
                m_Client.m_PublicWin.m_ShowPublic(false);
                // The preview model is destroyed before leaving, and the battle window opens from
                // a coroutine.
                m_ClearMotoModle();
                StartCoroutine(m_ChangeToGaming());
            }
            else
            {             
               m_Client.m_PublicWin.m_UIPublic_PhysicalBt_Event(this.gameObject,0);
            }
        }
    }

    IEnumerator m_ChangeToGaming()
    {
        // Waits 0.3 seconds of scaled game time before the Client shows the battle window.
        yield return new WaitForSeconds(0.3f);
        m_Client.ShowBattleWindow();
    }

    void m_ShowItemList()
    {
        Transform kItemGrid = m_Win.transform.Find("List").Find("ItemList").Find("UIGrid");
        Transform kItemTrans = null;
        UIGameEvent kBuyDelegate = null;
        // Rows are named "0", "1", and so on under UIGrid, and one must exist for every entry of
        // Comm.ITEM_PRICE. Each row shows the owned count and price, and its Buy button passes the
        // row index to m_BuyItem_BuyBt_Event.
        for (int index = 0; index < Comm.ITEM_PRICE.Length; ++index)
        {
            kItemTrans = kItemGrid.Find(index.ToString());
            UILabel kLabel = kItemTrans.Find("count").GetComponent<UILabel>();
            kLabel.text = m_Client.m_nPlayerBase.m_nItemsCount[index].ToString();

            kLabel = kItemTrans.Find("const").GetComponent<UILabel>();
            kLabel.text = Comm.ITEM_PRICE[index].ToString();

            kBuyDelegate = kItemTrans.Find("Buy").GetComponent<UIGameEvent>();
            kBuyDelegate.onClick = new UIGameEvent.VoidDelegate(m_BuyItem_BuyBt_Event);
            kBuyDelegate.m_nIndex = index;
        }
    }

    void m_ShowMoto(MotoItem motoItem)
    {
        // Any model already under the moto node is removed before the new one is loaded.
        m_ClearMotoModle();
        m_LoadMoto(motoItem.m_nTemplate.m_strUimesh, m_MotoNode);
        m_Client.m_PublicWin.m_ShowMotoName(motoItem);
        // State 0 gets the lock sprite. State 1 sets the player's previous current moto back to 1,
        // stores m_nCurrentMotoIndex as the player's current index, and raises this moto to 2. Any
        // other state just shows the start sprite.
        if (motoItem.m_nState == 0)
        {
            m_StarBtn.GetComponent<UISprite>().spriteName = "Main_lock_bt";
        }
        else if (motoItem.m_nState == 1)
        {
            m_Client.m_nPlayerBase.m_lMotaItmes[m_Client.m_nPlayerBase.m_nCurrentMotoIndex].m_nState = 1;
            m_Client.m_nPlayerBase.m_nCurrentMotoIndex = m_nCurrentMotoIndex;
            motoItem.m_nState = 2;
            m_StarBtn.GetComponent<UISprite>().spriteName = "Main_Start_Bt";
        }
        else
        {
            m_StarBtn.GetComponent<UISprite>().spriteName = "Main_Start_Bt";
        }

        // The equipped weapon ID decides the attachment. The WeaponPos3 holder under the player's
        // chest is reused if present, otherwise created, then reset to zero before m_AttachWeapon
        // places it.
        int id = m_Client.m_nPlayerBase.m_nWeaponIndex;
        // 生成武器

        GameObject m_objWeapon3 = null;
        GameObject chestObj = GameObject.Find("TurnNode/Player/Root/Waist/Chest").gameObject;
        Transform kTrans = chestObj.transform.Find("WeaponPos3");
        if (kTrans == null)
        {
            m_objWeapon3 = new GameObject();
            m_objWeapon3.transform.name = "WeaponPos3";
            m_objWeapon3.transform.parent = chestObj.transform;
        }
        else
        {
            m_objWeapon3 = kTrans.gameObject;
        }
        m_objWeapon3.transform.localPosition = Vector3.zero;
        m_objWeapon3.transform.localEulerAngles = Vector3.zero;

        // 进行武器挂载
        id = m_Client.m_nPlayerBase.m_nWeaponIndex;
        m_AttachWeapon(id, m_objWeapon3);
        // Setting the layer after attaching makes sure the newly created weapon mesh is included,
        // since NGUITools.SetLayer applies to the whole hierarchy.
        NGUITools.SetLayer(m_objWeapon3, LayerMask.NameToLayer("UI"));
    }


    /// <summary>
    /// Loads Resources/Perfabs/&lt;name&gt;, instantiates it under father with zero position and
    /// rotation and 0.8 scale, and gives it exactly the passed name.
    /// </summary>
    public static GameObject m_LoadMoto(string name, GameObject father)
    {   string path = "Perfabs/"+name;
        GameObject prefab = Resources.Load(path) as GameObject;
        GameObject obj = Instantiate(prefab) as GameObject;
        obj.name = name;
        obj.transform.parent = father.transform;
        obj.transform.localPosition = new Vector3(0.0f,0,0);
        obj.transform.localEulerAngles = new Vector3(0, 0, 0);
        obj.transform.localScale = new Vector3(0.8f, 0.8f, 0.8f);
        return obj;
    }

    public void m_UpDateItemCount(int index)
    {
        // Refreshes one row's count label from the player's item counts; index must name an
        // existing row.
        m_Win.transform.Find("List").Find("ItemList").Find("UIGrid").Find(index.ToString()).Find("count").GetComponent<UILabel>().text = m_Client.m_nPlayerBase.m_nItemsCount[index].ToString();
    }

    private void m_BuyItem_BuyBt_Event(GameObject obj, int index)
    {
        Debug.Log(index);

        // Rows 0 and 3 never spend gold here. They set a gift type and gift template, then open
        // the shared gift purchase with index -1.
        if (index == 0)
        {
            SoundManger.m_playOneShot(Comm.SOUND_BTN, 0.5f);
            m_Client.m_PublicWin.m_nGiftType = 10;
            m_Client.m_PublicWin.m_nGiftTemplate = m_Client.m_GiftEemplateManger.GetTemplate(16);
            m_Client.m_PublicWin.m_GiftWin_BuyBt_Event(null, -1);
            return;
        }
        else if (index == 3)
        {
            SoundManger.m_playOneShot(Comm.SOUND_BTN, 0.5f);
            m_Client.m_PublicWin.m_nGiftType = 13;
            m_Client.m_PublicWin.m_nGiftTemplate = m_Client.m_GiftEemplateManger.GetTemplate(9);
            m_Client.m_PublicWin.m_GiftWin_BuyBt_Event(null, -1);
            return;
        }

        // Other rows cost Comm.ITEM_PRICE[index] gold. With a price of 200 and 250 gold, the count
        // goes up by one, count and currency are both saved, and the label is refreshed. Below the
        // price, the gold flow opens.
        if (m_Client.m_nPlayerBase.m_nGold >= Comm.ITEM_PRICE[index])
        {
            SoundManger.m_playOneShot(Comm.SOUND_BTN, 0.5f);
            m_Client.m_nPlayerBase.m_nItemsCount[index]++;
            m_Client.m_nPlayerBase.SaveItemCount();
            m_Client.m_nPlayerBase.m_UseGold(-Comm.ITEM_PRICE[index]);
            m_Client.m_nPlayerBase.SaveCurrency();
            m_Client.m_PublicWin.m_ShowCurrency();
            m_UpDateItemCount(index);
        }
        else
        {
            Debug.LogWarning("金币不够");
            m_Client.m_PublicWin.m_UIPublic_GoldBt_Event(this.gameObject, 0);
        }
    }

    public void m_ClearMotoModle()
    {
        // Destroy is deferred to the end of the frame, so childCount stays the same while the loop
        // runs and every child is reached.
        for (int i = 0; i < m_MotoNode.transform.childCount; ++i)
        {
            Destroy(m_MotoNode.transform.GetChild(i).gameObject);
        }
    }

    /// <summary>
    /// Places the weapon holder by ID. IDs 19, 20 and 27 to 30 get fixed chest offsets and
    /// rotations. ID 18 keeps the holder where the caller put it and gets no mesh. Any other ID is
    /// reset to zero.
    /// </summary>
    public void m_AttachWeapon(int id, GameObject m_objWeapon3)
    {
        // 将武器位置清零
        if (id == 18)
        {
            // 铁拳
        }
        else if (id == 19)
        {  // 最低级：霰狙
            m_objWeapon3.transform.localPosition = new Vector3(-0.3597585f, -0.1585454f, -0.1196047f);
            m_objWeapon3.transform.localEulerAngles = new Vector3(4.396255f, 156.3315f, 98.33978f);
            m_objWeapon3.transform.localScale = new Vector3(1f, 1f, 1f);
        }
        else if (id == 20)
        {  // 二级：千变
            m_objWeapon3.transform.localPosition = new Vector3(-0.3639261f, -0.1742577f, -0.0983618f);
            m_objWeapon3.transform.localEulerAngles = new Vector3(4.651283f, 154.64f, 90.96233f);
            m_objWeapon3.transform.localScale = new Vector3(1f, 1f, 1f);
        }
        else if (id == 27)
        {
            // 三级：棱镜
            m_objWeapon3.transform.localPosition = new Vector3(-0.4200973f, -0.1626927f, -0.2672453f);
            m_objWeapon3.transform.localEulerAngles = new Vector3(3.554509f, 140.7421f, 93.15228f);
            m_objWeapon3.transform.localScale = new Vector3(1f, 1f, 1f);
        }
        else if (id == 28)
        {
            // 四级：狂怒之斩
            m_objWeapon3.transform.localPosition = new Vector3(-0.3f, -0.1742577f, -0.4f);
            m_objWeapon3.transform.localEulerAngles = new Vector3(4.651282f, 110.83f, 90.96233f);
            m_objWeapon3.transform.localScale = new Vector3(1f, 1f, 1f);
        }
        else if (id == 29)
        {
            // 五级：巨兽之首
            m_objWeapon3.transform.localPosition = new Vector3(-0.4339619f, -0.1742598f, -0.1981482f);
            m_objWeapon3.transform.localEulerAngles = new Vector3(90f, 56.42702f, 0f);
            m_objWeapon3.transform.localScale = new Vector3(1f, 1f, 1f);
        }
        else if (id == 30)
        {
            // 六级：惩戒之剑
            m_objWeapon3.transform.localPosition = new Vector3(-0.3538938f, -0.2437253f, -0.337401f);
            m_objWeapon3.transform.localEulerAngles = new Vector3(3.472461f, 142.2132f, 93.24244f);
            m_objWeapon3.transform.localScale = new Vector3(1f, 1f, 1f);
        }
        else
        {
            m_objWeapon3.transform.localPosition = Vector3.zero;
            m_objWeapon3.transform.localEulerAngles = Vector3.zero;
            m_objWeapon3.transform.localScale = new Vector3(1, 1, 1);
        }

        // 替换武器
        if (id != 18)   // 铁拳不需要显示武器
        {
            // Every ID except 18 instantiates the mesh named in its item template from
            // Resources/Perfabs and parents it at the holder's origin.
            GameObject meshPrefab = (GameObject)Instantiate(Resources.Load("Perfabs/"+Client.m_GetInstance().m_ItemManager.m_GetTemplate(id).m_strMesh));
            if (meshPrefab != null && m_objWeapon3 != null)
            {
                meshPrefab.transform.parent = m_objWeapon3.transform;
                // Splitting on '(' drops the "(Clone)" suffix Unity gives instantiated objects;
                // for example, "Sword(Clone)" becomes "Sword".
                string[] names = meshPrefab.transform.name.Split('(');
                meshPrefab.transform.name = names[0];
                meshPrefab.transform.localPosition = new Vector3(0, 0, 0);
                meshPrefab.transform.localEulerAngles = new Vector3(0, 0, 0);
                meshPrefab.transform.localScale = new Vector3(1, 1, 1);
                meshPrefab.transform.GetComponent<BoxCollider>().enabled = false;
            }
        }
    }

}
