/*
 * Drives the shared top-bar and shop overlay of the game's menu screens: gold and stamina
 * readouts, a stamina refill countdown, tabbed shop lists for gold, stamina and gift packs, gift
 * detail popups, an item tip, an exit prompt and the return/help/about buttons. Start looks up
 * every child by path, wires clicks, fills the three shop lists from gift templates, then hides
 * the popups. Show methods store the chosen template in m_nGiftTemplate and a context code in
 * m_nGiftType. Buy handlers either grant a free gift at once or place an SDK order; m_BuyItemBack
 * then grants by SDK id and refreshes the screen named by m_nGiftType.
 */
using UnityEngine;

public class UIPublicWin : MonoBehaviour {
    Client m_Client;
    GameObject m_Win;

	public UILabel m_GoldLabel;
	public UILabel m_DiamondLabel;
	public UILabel m_PhysiclLabel;
	public UILabel m_PhysiclTimeLabel;
	public GameObject m_ReturnBtn;
    public GameObject m_HelpBtn;
    public GameObject m_AboutBtn;

	/// <summary>
	/// Gift template ids for the gold tab, in slot order: Item0 shows id 14, Item1 id 10 and so on;
	/// Buy buttons carry the slot index, which the buy handler maps back through this array.
	/// </summary>
	public int[] m_nGoldID = { 14, 10, 11, 12 };
    public int[] m_nPhysicalID = { 7,8 };
    /// <summary>
    /// Gift template ids for the gift tab, one per m_nGiftObjList slot; m_ShowGiftPanel loops over
    /// m_nGiftObjList.Length and indexes this array, so both must keep the same length (8 here).
    /// </summary>
    public int[] m_nGiftID =new int[]{20,19,15,18,17,16,13,5};


	/// <summary>
	/// Pools that a random gift id is drawn from: m_UIPublic_ReturnBt_Event picks from the shorter
	/// one when m_GetDateType returns 1, otherwise from this one; the main gift button always draws
	/// from this one.
	/// </summary>
	public int[] m_n20RMBGift = { 18, 19, 20 };
	public int[] m_n10RMBGift = { 18, 19 };
	public int m_nFreeGiftID = 1;
	/// <summary>
	/// Three parallel arrays indexed by a gift content item id minus 1, so item id 1 reads entry 0
	/// and item id 10 reads entry 9; entry 8 is empty in all three.
	/// </summary>
	public string[] m_strItemName = {"导弹", "技巧手套", "开局冲刺", "氮气", "爆发增速", "润滑套件", "金币", "体力", string.Empty, "哈雷蓝鸟"};
	public string[] m_strItemDes = { "击退敌人,摧毁汽车", "增加道具拾取成功率", "开局快速冲刺一段时间", "使用后加速一段时间", "增加摩托能达到的最大速度", "增加摩托的加速能力", "游戏货币,可购买道具", "进入关卡的能量", string.Empty, "哈雷蓝鸟摩托车"};
    public string[] m_strItemIcon = { "daodan", "jiqiao", "chongci", "danqitubiao2", "addspeed1", "addspeed2", "jinbitubiao1", "tilitubiao", string.Empty, "Moto4" };
	/// <summary>
	/// Transforms named Item0 to Item7 under the gift tab list, filled in Start; slot 2 and slot 7
	/// can be hidden later and slots 3 to 7 moved.
	/// </summary>
	public Transform[] m_nGiftObjList=new Transform[8];
    
    
    /// <summary>
    /// Real time of the last stamina timer refresh, used by Update to refresh only once per second.
    /// </summary>
    private float m_nLastTime;
	/// <summary>
	/// Caption for every Buy button, chosen in Start from GetOneClickBuy (0, 1 or anything else)
	/// and reassigned again by the gift popup methods.
	/// </summary>
	public string m_nBtnName;

	public GameObject m_ShopWin;
	public GameObject m_BuyGoldWin;
	public GameObject m_PhysicalWin;
	public GameObject m_GilfWin;
	public GameObject m_BuyGoldBtn;
	public GameObject m_PhysicalBtn;
	public GameObject m_GilfBtn;
	/// <summary>
	/// Which shop tab was opened last: 1 stamina, 2 gold, 3 gifts; 0 until a tab button is pressed.
	/// </summary>
	public int m_nWinIndex;

	GameObject m_GiftInfoWin1;
	GameObject m_GiftInfoWin2;
	GameObject m_GiftInfoWin3;
	GameObject m_GiftInfoWin4;
	GameObject m_GiftInfoWin5;
	GameObject m_GiftInfoWin6;
	GameObject m_GiftInfoWin7;
	/// <summary>
	/// Gift currently shown or being bought; shared by the show methods, the Buy and Close handlers
	/// and m_BuyItemBack, which compares its SDK id with the one reported back.
	/// </summary>
	public GiftTemplate m_nGiftTemplate;
	/// <summary>
	/// Context of the current gift: 1 for the free gift offered at launch, 4 for a level gift, 20
	/// for an exchange gift, and 10 to 21 pick which screen m_BuyItemBack refreshes; reset to 0
	/// when a popup is closed or a purchase completes.
	/// </summary>
	public int m_nGiftType;

	public GameObject m_GoldGiftWin;
	public GameObject m_PhysicalGiftWin;
	public UILabel m_MotoNameLabel;

	public GameObject m_BackObj;
	public GameObject m_BaseInfoObj;

	public GameObject m_ExitWin;


	public GameObject m_TipWind;
	public UILabel m_TipNameLabel;
	public UILabel m_TipDesLabel;

	public GameObject m_GiftObj;
    /// <summary>
    /// Gift template id that the main gift button shows next; redrawn at random after each use.
    /// </summary>
    int m_nGiftId;
	// Use this for initialization

	void Awake()
	{
		// Registering on the Client singleton in Awake makes this window reachable as m_PublicWin
		// before any Start runs.
		m_Client = Client.m_GetInstance ();
		m_Client.m_PublicWin = this;
	}
	/// <summary>
	/// Order matters here: child lookups must come before event wiring and list filling, and
	/// m_IsShowFreeGift runs after all popups are hidden so the free gift window it may open stays
	/// visible.
	/// </summary>
	void Start () {

        if (m_Client.m_RunSdk.GetOneClickBuy() == 0)
        {
            m_nBtnName = "立即获取";
        }
        else if (m_Client.m_RunSdk.GetOneClickBuy() == 1)
        {
            m_nBtnName = "一键购买";
        }
        else
        {
            m_nBtnName = "立即选购";
        }
        SoundManger.m_playMusic(Comm.SOUND_BG, true, 0.5f);
		m_nLastTime = 0;
		m_nWinIndex = 0;



		m_Win = GameObject.Find ("UIPublicPanel");
		// Every Find below follows the fixed child hierarchy under UIPublicPanel; renaming a child
		// in the scene makes the chain return null and the following GetComponent call throw.
		m_GoldLabel = m_Win.transform.Find ("Info").Find ("gold").GetComponentInChildren<UILabel> ();
		m_PhysiclLabel = m_Win.transform.Find ("Info").Find ("Physical").Find ("count").GetComponent<UILabel> ();
		m_PhysiclTimeLabel = m_Win.transform.Find ("Info").Find ("Physical").Find ("time").GetComponent<UILabel> ();
		m_ReturnBtn = m_Win.transform.Find ("Info").Find ("Return").gameObject;
        m_HelpBtn = m_Win.transform.Find("Info").Find("help").gameObject;
        m_AboutBtn = m_Win.transform.Find("Info").Find("about").gameObject;
		m_MotoNameLabel = m_Win.transform.Find ("Info").Find ("name").GetComponent<UILabel> ();

		m_ShopWin = m_Win.transform.Find ("ShopPanel").gameObject;
		m_BuyGoldWin = m_ShopWin.transform.Find ("GoldList").Find ("List").Find ("goldWin").gameObject;
		m_PhysicalWin = m_ShopWin.transform.Find ("GoldList").Find ("List").Find ("physicalWin").gameObject;
		m_GilfWin = m_ShopWin.transform.Find ("GoldList").Find ("List").Find ("giftWin").gameObject;
		m_BuyGoldBtn = m_ShopWin.transform.Find ("GoldList").Find ("Gold").gameObject;
		m_PhysicalBtn = m_ShopWin.transform.Find ("GoldList").Find ("physical").gameObject;
		m_GilfBtn = m_ShopWin.transform.Find ("GoldList").Find ("gift").gameObject;

		// The stamina tab starts in its selected sprite (suffix 2) and the other two tabs
		// unselected (suffix 1), matching the tab handlers.
		m_PhysicalBtn.transform.GetComponent<UISprite> ().spriteName = "shop_buyphysicalbtn2";
		m_BuyGoldBtn.transform.GetComponent<UISprite> ().spriteName = "shop_buygoldbtn1";
		m_GilfBtn.transform.GetComponent<UISprite> ().spriteName = "shop_buygiftbtn1";

		m_GiftInfoWin1 = m_Win.transform.Find ("GiftInfo1").gameObject;
		m_GiftInfoWin2 = m_Win.transform.Find ("GiftInfo2").gameObject;
		m_GiftInfoWin3 = m_Win.transform.Find ("GiftInfo3").gameObject;
		m_GiftInfoWin4 = m_Win.transform.Find ("GiftInfo4").gameObject;
		m_GiftInfoWin5 = m_Win.transform.Find ("GiftInfo5").gameObject;
		m_GiftInfoWin6 = m_Win.transform.Find ("GiftInfo6").gameObject;
	  	m_GiftInfoWin7 = m_Win.transform.Find ("GiftInfo7").gameObject;

		m_GoldGiftWin = m_Win.transform.Find ("GoldGift").gameObject;
		m_PhysicalGiftWin = m_Win.transform.Find ("PhysicalGift").gameObject;
		m_BackObj = m_Win.transform.Find ("bk").gameObject;
		m_BaseInfoObj = m_Win.transform.Find ("Info").gameObject;

		m_ExitWin = m_Win.transform.Find ("Exit").gameObject;

		m_TipWind = m_Win.transform.Find ("TipWind").gameObject;
		m_TipNameLabel = m_TipWind.transform.Find ("name").GetComponent<UILabel> ();
		m_TipDesLabel = m_TipWind.transform.Find ("des").GetComponent<UILabel> ();

		m_GiftObj = m_Win.transform.Find ("Info").Find ("gift").gameObject;
        // Slots are looked up by name Item0 to Item7, so the list length sets how many slots must
        // exist in the scene.
        for (int i = 0; i < m_nGiftObjList.Length; i++)
        {
            m_nGiftObjList[i] = m_GilfWin.transform.Find("Item" + i);
        }
		m_ShowCurrency ();
		m_WinEvent ();
		m_ShowBuyGoldPanel ();
		m_ShowPhysicalPanel ();
		m_ShowGiftPanel ();

		m_BuyGoldWin.SetActive (false);
		m_ShopWin.SetActive (false);
		m_GilfWin.SetActive (false);
		m_PhysicalWin.SetActive (false);
		m_GiftInfoWin1.SetActive (false);
		m_GiftInfoWin2.SetActive (false);
		m_GiftInfoWin3.SetActive (false);
		m_GiftInfoWin4.SetActive (false);
		m_GiftInfoWin5.SetActive (false);
		m_GiftInfoWin6.SetActive (false);
		m_GiftInfoWin7.SetActive (false);

		m_GoldGiftWin.SetActive (false);
		m_PhysicalGiftWin.SetActive (false);

		m_ExitWin.SetActive (false);
		m_TipWind.SetActive (false);

		m_IsShowFreeGift ();
		m_IsShowGiftBtn ();
	}
	
	// Update is called once per frame
	void Update () {
		// Time.realtimeSinceStartup ignores Time.timeScale, so the stamina countdown keeps ticking
		// while the game is paused.
		if (Time.realtimeSinceStartup - m_nLastTime >= 1)
		{
			m_nLastTime = Time.realtimeSinceStartup;
			m_ShowPhysiclTime ();
		}
	}

    /// <summary>
    /// Shows gold and stamina as current/max, e.g. 7 of 10 stamina reads "7/10"; called after any
    /// grant and by the stamina timer.
    /// </summary>
    public void m_ShowCurrency()
    {
        m_GoldLabel.text = "" + m_Client.m_nPlayerBase.m_nGold;
        m_PhysiclLabel.text = "" + m_Client.m_nPlayerBase.m_nPhysical + "/" + m_Client.m_nPlayerBase.m_nMaxPhyscil;
    }

	/// <summary>
	/// Writes the template name of the given moto item into the name label.
	/// </summary>
	public void m_ShowMotoName(MotoItem motoItem)
	{
		m_MotoNameLabel.text = motoItem.m_nTemplate.m_strName;
	}
	/// <summary>
	/// Every gift popup shares the same Buy and Close handlers; which gift is bought depends on
	/// m_nGiftTemplate at click time, not on which popup was clicked.
	/// </summary>
	void m_WinEvent()
	{
		m_Win.transform.Find ("Info").Find ("Return").GetComponent<UIGameEvent> ().onClick = m_UIPublic_ReturnBt_Event;
		m_Win.transform.Find("Info").Find("gold").Find("add").GetComponent<UIGameEvent>().onClick = m_UIPublic_GoldBt_Event;
		m_Win.transform.Find("Info").Find("Physical").Find("add").GetComponent<UIGameEvent>().onClick = m_UIPublic_PhysicalBt_Event;
        
		m_ShopWin.transform.Find("GoldList").Find("Close").GetComponent<UIGameEvent>().onClick = m_BuyGold_CloseBt_Event;
		m_PhysicalBtn.transform.GetComponent<UIGameEvent> ().onClick = m_ShopPanel_PhysicalBt_Event;
		m_GilfBtn.transform.GetComponent<UIGameEvent> ().onClick = m_ShopPanel_GiftBt_Event;
		m_BuyGoldBtn.transform.GetComponent<UIGameEvent> ().onClick = m_ShopPanel_GoldBt_Event;


		m_GiftInfoWin1.transform.Find ("Info").Find ("Buy").GetComponent<UIGameEvent> ().onClick = m_GiftWin_BuyBt_Event;
		m_GiftInfoWin1.transform.Find ("Info").Find ("Close").GetComponent<UIGameEvent> ().onClick = m_GiftWin_CloseBt_Event;

		m_GiftInfoWin2.transform.Find ("Info").Find ("Buy").GetComponent<UIGameEvent> ().onClick = m_GiftWin_BuyBt_Event;
		m_GiftInfoWin2.transform.Find ("Info").Find ("Close").GetComponent<UIGameEvent> ().onClick = m_GiftWin_CloseBt_Event;

		m_GiftInfoWin3.transform.Find ("Info").Find ("Buy").GetComponent<UIGameEvent> ().onClick = m_GiftWin_BuyBt_Event;
		m_GiftInfoWin3.transform.Find ("Info").Find ("Close").GetComponent<UIGameEvent> ().onClick = m_GiftWin_CloseBt_Event;

		m_GiftInfoWin4.transform.Find ("Info").Find ("Buy").GetComponent<UIGameEvent> ().onClick = m_GiftWin_BuyBt_Event;
		m_GiftInfoWin4.transform.Find ("Info").Find ("Close").GetComponent<UIGameEvent> ().onClick = m_GiftWin_CloseBt_Event;

		m_GiftInfoWin5.transform.Find ("Info").Find ("Buy").GetComponent<UIGameEvent> ().onClick = m_GiftWin_BuyBt_Event;
		m_GiftInfoWin5.transform.Find ("Info").Find ("Close").GetComponent<UIGameEvent> ().onClick = m_GiftWin_CloseBt_Event;

		m_GiftInfoWin6.transform.Find ("Info").Find ("Buy").GetComponent<UIGameEvent> ().onClick = m_GiftWin_BuyBt_Event;
		m_GiftInfoWin6.transform.Find ("Info").Find ("Close").GetComponent<UIGameEvent> ().onClick = m_GiftWin_CloseBt_Event;

	  	m_GiftInfoWin7.transform.Find ("Info").Find ("Buy").GetComponent<UIGameEvent> ().onClick = m_GiftWin_BuyBt_Event;
		m_GiftInfoWin7.transform.Find ("Info").Find ("Close").GetComponent<UIGameEvent> ().onClick = m_GiftWin_CloseBt_Event;


		m_GoldGiftWin.transform.Find ("Info").Find ("Buy").GetComponent<UIGameEvent> ().onClick = m_GoldGift_BuyBt_Event;
		m_GoldGiftWin.transform.Find ("Info").Find ("Close").GetComponent<UIGameEvent> ().onClick = m_GoldGift_ClostBt_Event;

		m_PhysicalGiftWin.transform.Find ("Info").Find ("Buy").GetComponent<UIGameEvent> ().onClick = m_PhysicalGift_BuyBt_Event;
		m_PhysicalGiftWin.transform.Find ("Info").Find ("Close").GetComponent<UIGameEvent> ().onClick = m_PhysicalGift_ClostBt_Event;


		m_ExitWin.transform.Find ("ExitWinPart").Find ("ExitOk").GetComponent<UIGameEvent> ().onClick = m_Exit_OkBt_Event;
		m_ExitWin.transform.Find ("ExitWinPart").Find ("ExitCancel").GetComponent<UIGameEvent> ().onClick = m_Exit_CancleBt_Event;

		m_TipWind.transform.Find ("bk").GetComponent<UIGameEvent> ().onClick = m_Tip_CloseBt_Event;
        m_GiftObj.GetComponent<UIGameEvent>().onClick = m_Main_ShowGiftBt_Event;
        m_Win.transform.Find("Info").Find("about").GetComponent<UIGameEvent>().onClick = m_Main_AboutBt_Event;
        m_Win.transform.Find("Info").Find("help").GetComponent<UIGameEvent>().onClick = m_Main_HelpBt_Event;

	}
	/// <summary>
	/// Opens the exit prompt only when it is not already open and pauses the scene window if one
	/// exists; cancel clears that pause again.
	/// </summary>
	public void m_ShowExitWin()
   {
		if (m_ExitWin.activeSelf == false) {
				m_ExitWin.SetActive (true);
				if (m_Client.m_SceneWin != null) {
						m_Client.m_SceneWin.m_bIsPase = true;
				}
		}
   }
	public void m_Exit_OkBt_Event(GameObject obj, int index)
	{
		Application.Quit ();
    }
	public void m_Exit_CancleBt_Event(GameObject obj, int index)
	{
	  	SoundManger.m_playOneShot(Comm.SOUND_BTN,0.5f);
		m_ExitWin.SetActive (false);
		if (m_Client.m_SceneWin != null) {
			m_Client.m_SceneWin.m_bIsPase = false;
		}
    }
	/// <summary>
	/// Return behaviour depends on the current screen name: map, property and weapon screens go to
	/// the main window; the item-buy screen goes to the map and, unless popup order is 0 or the
	/// tutorial flag is 0, opens a random gift chosen by time of day.
	/// </summary>
	void m_UIPublic_ReturnBt_Event(GameObject obj, int index)
	{
		SoundManger.m_playOneShot(Comm.SOUND_BTN,0.5f);
		if (m_Client.m_strCurrentScriptName == "UiMapWin" || m_Client.m_strCurrentScriptName == "UIProperty" || m_Client.m_strCurrentScriptName == "UIWeapon")
		{
			m_Client.ShowMainWindow ();
            if (m_Client.m_RunSdk.GetPopupOrder() == 0 || Client.m_GetInstance().m_nPlayerBase.m_IsTutorialUpdate == 0)
            {
                return;
            }
		}
		else if (m_Client.m_strCurrentScriptName == "UiBuyItemWin")
		{
			m_Client.ShowMapWindow ();
			if (m_Client.m_RunSdk.GetPopupOrder () == 0 || Client.m_GetInstance().m_nPlayerBase.m_IsTutorialUpdate == 0)
			{
				return;
			}
			int rand;
			// At 10:00 m_GetDateType returns 1, so the id comes from m_n10RMBGift (18 or 19); at
			// 20:00 it returns 2 and one of 18, 19 or 20 is picked.
			if (m_Client.m_PublicWin.m_GetDateType() == 1) {
				rand = m_Client.m_PublicWin.m_n10RMBGift[Random.Range(0, m_Client.m_PublicWin.m_n10RMBGift.Length)];
			} else {
				rand = m_Client.m_PublicWin.m_n20RMBGift[Random.Range(0, m_Client.m_PublicWin.m_n20RMBGift.Length)];
			}
			m_Client.m_PublicWin.m_nGiftTemplate = m_Client.m_GiftEemplateManger.GetTemplate (rand);
			m_Client.m_PublicWin.m_ShowGiftInfo ();
		}       
	}
	/// <summary>
	/// The gold plus button always opens template 14 in the gold popup.
	/// </summary>
	public void m_UIPublic_GoldBt_Event(GameObject obj, int index)
	{
		SoundManger.m_playOneShot(Comm.SOUND_BTN,0.5f);
		m_nGiftTemplate = m_Client.m_GiftEemplateManger.GetTemplate (14);
		m_ShowGoldGiftWin (m_nGiftTemplate);
	}
	/// <summary>
	/// The stamina plus button always opens template 7 in the stamina popup.
	/// </summary>
	public void m_UIPublic_PhysicalBt_Event(GameObject obj, int index)
	{
		SoundManger.m_playOneShot(Comm.SOUND_BTN,0.5f);
		m_nGiftTemplate = m_Client.m_GiftEemplateManger.GetTemplate (7);
		m_ShowPhysicalGiftWin (m_nGiftTemplate);
	}
	/// <summary>
	/// On the main window the return button is hidden and help/about are shown; on any other screen
	/// this is reversed and the gift button moves to a second fixed position.
	/// </summary>
	public void m_ShowReturnBtn()
	{
		if (m_Client.m_strCurrentScriptName == "MainWin") {
			m_ReturnBtn.SetActive (false);
		    m_HelpBtn.SetActive(true);
		    m_AboutBtn.SetActive(true);
            m_GiftObj.transform.localPosition = new Vector3(388, -50, 0);
		} else {			
            m_GiftObj.transform.localPosition = new Vector3(354, 145, 0);
            m_ReturnBtn.SetActive(true);
            m_HelpBtn.SetActive(false);
            m_AboutBtn.SetActive(false);
		}
	}
    /// <summary>
    /// Hiding leaves m_Win itself active and only turns off the info bar and background; showing
    /// also redraws the gift button's random id.
    /// </summary>
    public void m_ShowPublic(bool flag)
    {
        if (flag)
        {
            m_Win.SetActive(true);
            m_BaseInfoObj.SetActive(true);
            m_BackObj.SetActive(true);
            m_IsShowGiftBtn();

        }
        else
        {
            m_BaseInfoObj.SetActive(false);
            m_BackObj.SetActive(false);
        }
    }

	public void m_BuyGold_CloseBt_Event(GameObject obj, int index)
	{
			SoundManger.m_playOneShot(Comm.SOUND_BTN,0.5f);
		m_ShopWin.SetActive (false);
		m_BuyGoldWin.SetActive (false);
	}
	/// <summary>
	/// Fills the gold tab: each slot gets name, price, description, corner flag, icon and a Buy
	/// button whose m_nIndex is the slot number.
	/// </summary>
	public void m_ShowBuyGoldPanel()
	{
		Transform child=null;
		UILabel label=null;
		UISprite sprite=null;
		UIGameEvent ugevent = null;
		// Price column chosen from the phone type: types below 1 use column 0, otherwise type % 4
		// - 1, so type 1 gives 0, type 2 gives 1 and type 3 gives 2.
		int index = m_Client.m_RunSdk.GetPhoneType () < 1 ? 0 : m_Client.m_RunSdk.GetPhoneType () % 4 - 1;
		GiftTemplate giftTemplate = null;
		for (int i = 0; i < m_nGoldID.Length; i++) {
			giftTemplate = m_Client.m_GiftEemplateManger.GetTemplate (m_nGoldID [i]);
			child = m_BuyGoldWin.transform.Find ("Item" + i);

			label = child.Find ("name").GetComponent<UILabel> ();
			label.text = giftTemplate.m_strName;
			label = child.Find ("price").GetComponent<UILabel> ();

            // The leading bracket code is NGUI colour markup: grey text when GetOneClickBuy is 1,
            // red otherwise.
            if (m_Client.m_RunSdk.GetOneClickBuy() == 1)
            {
                label.text = "[b8b8b8]现仅需" + giftTemplate.m_nPrice[index] + "元";
            }
            else
            {
                label.text = "[ff0000]现仅需" + giftTemplate.m_nPrice[index] + "元";
            }

			label = child.Find ("Count").GetComponent<UILabel> ();
			label.text = giftTemplate.m_strDes;
			sprite = child.Find ("Flag").GetComponent<UISprite> ();
			sprite.spriteName = giftTemplate.m_strLogo;
            // A GetIsShowShopFlag of 0 hides the corner flag on every slot; the sprite name is
            // still assigned first.
            if (m_Client.m_RunSdk.GetIsShowShopFlag() == 0)
            {
                child.Find("Flag").gameObject.SetActive(false);
            }
			sprite = child.Find ("Sprite").GetComponent<UISprite> ();
			sprite.spriteName = giftTemplate.m_strIcon_Shop;

			ugevent = child.Find ("Buy").GetComponent<UIGameEvent> ();
			ugevent.onClick = m_BuyGold_BuyBt_Event;
			ugevent.m_nIndex = i;
			ugevent.GetComponentInChildren<UILabel> ().text = m_nBtnName;
		}
	}
	/// <summary>
	/// Same filling steps as m_ShowBuyGoldPanel, for the stamina tab slots and m_nPhysicalID.
	/// </summary>
	public void m_ShowPhysicalPanel()
	{
		Transform child=null;
		UILabel label=null;
		UISprite sprite=null;
		UIGameEvent ugevent = null;
		GiftTemplate giftTemplate = null;
		int index = m_Client.m_RunSdk.GetPhoneType () < 1 ? 0 : m_Client.m_RunSdk.GetPhoneType () % 4 - 1;
		for (int i = 0; i < m_nPhysicalID.Length; i++) {
			giftTemplate = m_Client.m_GiftEemplateManger.GetTemplate (m_nPhysicalID [i]);
			child = m_PhysicalWin.transform.Find ("Item" + i);

			label = child.Find ("name").GetComponent<UILabel> ();
			label.text = giftTemplate.m_strName;
			label = child.Find ("price").GetComponent<UILabel> ();
            if (m_Client.m_RunSdk.GetOneClickBuy() == 1)
            {
                label.text = "[b8b8b8]现仅需" + giftTemplate.m_nPrice[index] + "元";
            }
            else
            {
                label.text = "[ff0000]现仅需" + giftTemplate.m_nPrice[index] + "元";
            }
			label = child.Find ("Count").GetComponent<UILabel> ();
			label.text = giftTemplate.m_strDes;
			sprite = child.Find ("Flag").GetComponent<UISprite> ();
			sprite.spriteName = giftTemplate.m_strLogo;
            if (m_Client.m_RunSdk.GetIsShowShopFlag() == 0)
            {
                child.Find("Flag").gameObject.SetActive(false);
            }
			sprite = child.Find ("Sprite").GetComponent<UISprite> ();
			sprite.spriteName = giftTemplate.m_strIcon_Shop;

			ugevent = child.Find ("Buy").GetComponent<UIGameEvent> ();
			ugevent.onClick = m_BuyPhysical_BuyBt_Event;
			ugevent.m_nIndex = i;
			ugevent.GetComponentInChildren<UILabel> ().text = m_nBtnName;
		}
	}
	/// <summary>
	/// Same filling steps for the gift tab, using the slot transforms cached in m_nGiftObjList;
	/// ends by hiding the new-player slot if it was already bought.
	/// </summary>
	public void m_ShowGiftPanel()
	{
				Transform child = null;
		UILabel label = null;
		UISprite sprite = null;
		UIGameEvent ugevent = null;
		int index = m_Client.m_RunSdk.GetPhoneType () < 1 ? 0 : m_Client.m_RunSdk.GetPhoneType () % 4 - 1;
		GiftTemplate giftTemplate = null;
		for (int i = 0; i < m_nGiftObjList.Length; i++) {
			giftTemplate = m_Client.m_GiftEemplateManger.GetTemplate (m_nGiftID [i]);
			child = m_nGiftObjList [i];

			label = child.Find ("Count").GetComponent<UILabel> ();
			label.text = giftTemplate.m_strDes;
			label = child.Find ("name").GetComponent<UILabel> ();
			label.text = giftTemplate.m_strName;

			sprite = child.Find ("Flag").GetComponent<UISprite> ();
			sprite.spriteName = giftTemplate.m_strLogo;
            if (m_Client.m_RunSdk.GetIsShowShopFlag() == 0)
            {
                child.Find("Flag").gameObject.SetActive(false);
            }
			sprite = child.Find ("Sprite").GetComponent<UISprite> ();
			sprite.spriteName = giftTemplate.m_strIcon_Shop;

			ugevent = child.Find ("Buy").GetComponent<UIGameEvent> ();
			ugevent.onClick = m_ButGift_Buty_Event;
			ugevent.m_nIndex = i;
			ugevent.GetComponentInChildren<UILabel> ().text = m_nBtnName;

			label = child.Find ("price").GetComponent<UILabel> ();
            if (m_Client.m_RunSdk.GetOneClickBuy() == 1)
            {
                label.text = "[b8b8b8]现仅需" + giftTemplate.m_nPrice[index] + "元";
            }
            else
            {
                label.text = "[ff0000]现仅需" + giftTemplate.m_nPrice[index] + "元";
            }
		}
		m_IsShowNewPlayerGift ();
    }

	/// <summary>
	/// Maps the slot index back to its gold template, stores it as m_nGiftTemplate and places an
	/// SDK order; the items are granted later in m_BuyItemBack.
	/// </summary>
	public void m_BuyGold_BuyBt_Event(GameObject obj, int index)
	{
			SoundManger.m_playOneShot(Comm.SOUND_BTN,0.5f);
		m_nGiftTemplate = m_Client.m_GiftEemplateManger.GetTemplate (m_nGoldID[index]);
        if (m_Client.m_RunSdk != null)
        {
            m_Client.m_RunSdk.Order(m_nGiftTemplate.m_nSdk_Id);
        }
		Debug.Log (index);
    }
    
	/// <summary>
	/// Like the gold handler, but maps the index through m_nPhysicalID.
	/// </summary>
	public void m_BuyPhysical_BuyBt_Event(GameObject obj, int index)
	{
			SoundManger.m_playOneShot(Comm.SOUND_BTN,0.5f);
		m_nGiftTemplate = m_Client.m_GiftEemplateManger.GetTemplate (m_nPhysicalID[index]);
        if (m_Client.m_RunSdk != null)
        {
            m_Client.m_RunSdk.Order(m_nGiftTemplate.m_nSdk_Id);
        }
        Debug.Log(index);
    }

	/// <summary>
	/// Like the gold handler, but maps the index through m_nGiftID, so index 0 orders template 20.
	/// </summary>
	public void m_ButGift_Buty_Event(GameObject obj, int index)
	{
			SoundManger.m_playOneShot(Comm.SOUND_BTN,0.5f);
			Debug.Log (index);
		m_nGiftTemplate = m_Client.m_GiftEemplateManger.GetTemplate (m_nGiftID[index]);
        if (m_Client.m_RunSdk != null)
        {
            m_Client.m_RunSdk.Order(m_nGiftTemplate.m_nSdk_Id);
        }
	}

	/// <summary>
	/// At full stamina the timer label is cleared; otherwise UpDateEnergy gives the elapsed refill
	/// time and the label shows the remainder, e.g. a refill period of 300 s with 175 s elapsed
	/// shows "02:05".
	/// </summary>
	public void m_ShowPhysiclTime()
	{
		if (m_Client.m_nPlayerBase.m_nPhysical >= m_Client.m_nPlayerBase.m_nMaxPhyscil) {
			m_PhysiclTimeLabel.text = string.Empty;
		} else {
			System.TimeSpan time = m_Client.m_nPlayerBase.UpDateEnergy (); 
			// m_ShowCurrency follows because UpDateEnergy may have changed the stamina count.
			m_PhysiclTimeLabel.text = m_GetFlotString (Comm.PHYSICL_ADD_TIME - (int)time.TotalSeconds);
			m_ShowCurrency ();
		}
	}

	/// <summary>
	/// Formats seconds as two-digit minutes and seconds: 125 gives minutes 2 and seconds 5, each
	/// padded below 10, producing "02:05"; 754 gives "12:34".
	/// </summary>
	public string m_GetFlotString(int seconds)
	{
				string flot = string.Empty;
				int date = seconds / 60;

				if (date < 10) {
						flot = flot + "0" + date + ":";
				} else {
						flot = flot + date + ":";
				}

				date = seconds % 60;
				if (date < 10) {
						flot = flot + "0" + date;
				} else {
						flot = flot + date;
				}

				return flot;
	}

	/// <summary>
	/// Each tab handler resets the list scroll, records m_nWinIndex, shows the shop with only its
	/// own list active and sets its tab sprite to the selected variant.
	/// </summary>
	public void m_ShopPanel_PhysicalBt_Event(GameObject obj, int index)
	{
			SoundManger.m_playOneShot(Comm.SOUND_BTN,0.5f);
		m_ShopBtnChange (obj);
		m_nWinIndex = 1;
		m_ShopWin.SetActive (true);

		m_BuyGoldWin.SetActive (false);
		m_GilfWin.SetActive (false);
		m_PhysicalWin.SetActive (true);

		m_PhysicalBtn.transform.GetComponent<UISprite> ().spriteName = "shop_buyphysicalbtn2";
		m_BuyGoldBtn.transform.GetComponent<UISprite> ().spriteName = "shop_buygoldbtn1";
		m_GilfBtn.transform.GetComponent<UISprite> ().spriteName = "shop_buygiftbtn1";
    }
	/// <summary>
	/// Opening the gift tab also re-applies the layout that hides slot 2 once moto 3 is owned.
	/// </summary>
	public void m_ShopPanel_GiftBt_Event(GameObject obj, int index)
	{
			SoundManger.m_playOneShot(Comm.SOUND_BTN,0.5f);
		m_ShopBtnChange (obj);
		m_nWinIndex = 3;
		m_ShopWin.SetActive (true);

		m_BuyGoldWin.SetActive (false);
		m_GilfWin.SetActive (true);
		m_PhysicalWin.SetActive (false);

		m_PhysicalBtn.transform.GetComponent<UISprite> ().spriteName = "shop_buyphysicalbtn1";
		m_BuyGoldBtn.transform.GetComponent<UISprite> ().spriteName = "shop_buygoldbtn1";
		m_GilfBtn.transform.GetComponent<UISprite> ().spriteName = "shop_buygiftbtn2";
      		m_IsShowMoto4Gift();
      
    }

	public void m_ShopPanel_GoldBt_Event(GameObject obj, int index)
	{
			SoundManger.m_playOneShot(Comm.SOUND_BTN,0.5f);
		m_ShopBtnChange (obj);
		m_nWinIndex = 2;
		m_ShopWin.SetActive (true);

		m_BuyGoldWin.SetActive (true);
		m_GilfWin.SetActive (false);
		m_PhysicalWin.SetActive (false);

		m_PhysicalBtn.transform.GetComponent<UISprite> ().spriteName = "shop_buyphysicalbtn1";
		m_BuyGoldBtn.transform.GetComponent<UISprite> ().spriteName = "shop_buygoldbtn2";
		m_GilfBtn.transform.GetComponent<UISprite> ().spriteName = "shop_buygiftbtn1";
	}

	/// <summary>
	/// Resets all three scroll list parents to the same start position and clip offset, so a newly
	/// chosen tab starts at its first item.
	/// </summary>
	void m_ShopBtnChange(GameObject current)
	{
		m_BuyGoldWin.transform.parent.localPosition = new Vector3 (-55, -26, 0);
		m_BuyGoldWin.transform.parent.GetComponent<UIPanel> ().clipOffset = new Vector2 (0, 0);
		m_PhysicalWin.transform.parent.localPosition = new Vector3 (-55, -26, 0);
		m_PhysicalWin.transform.parent.GetComponent<UIPanel> ().clipOffset = new Vector2 (0, 0);
		m_GilfWin.transform.parent.localPosition = new Vector3 (-55, -26, 0);
		m_GilfWin.transform.parent.GetComponent<UIPanel> ().clipOffset = new Vector2 (0, 0);
	}
		
	/// <summary>
	/// Buy handler shared by all seven gift popups. A price of 0 in the phone's price column grants
	/// the gift at once and closes every gift popup; any other price places an SDK order and leaves
	/// the popup open for m_BuyItemBack.
	/// </summary>
	public void m_GiftWin_BuyBt_Event(GameObject obj, int index)
	{
			SoundManger.m_playOneShot(Comm.SOUND_BTN,0.5f);
		int type = m_Client.m_RunSdk.GetPhoneType () < 1 ? 0 : m_Client.m_RunSdk.GetPhoneType () % 4 - 1;

		if (m_nGiftTemplate.m_nPrice[type] == 0) {
			m_GetGift (m_nGiftTemplate);

			// Type 1 marks the launch free gift as taken and saves it; if the tutorial is still at
			// step 30 it is advanced through m_SetMainTutorial(30).
			if (m_nGiftType == 1) {
                
                m_Client.m_nPlayerBase.m_nGetFreeGift = 1;
                m_Client.m_nPlayerBase.SaveGiftInfo();
                if (Client.m_GetInstance().m_nPlayerBase.m_IsTutorialUpdate == 0
                    && Client.m_GetInstance().m_Tutorial.m_StepCount == 30)
                {
                    Client.m_GetInstance().m_Tutorial.m_SetMainTutorial(30);
                }
           
           
			} else if (m_nGiftType == 4) {
				m_Client.m_nPlayerBase.m_nGetGiftLevel [0] = 1;
				m_Client.m_nPlayerBase.SaveGiftLevelInfo ();
			}
			m_GoldGiftWin.SetActive (false);
			m_PhysicalGiftWin.SetActive (false);
			m_GiftInfoWin1.SetActive (false);
			m_GiftInfoWin2.SetActive (false);
			m_GiftInfoWin3.SetActive (false);
			m_GiftInfoWin4.SetActive (false);
			m_GiftInfoWin5.SetActive (false);
			m_GiftInfoWin6.SetActive (false);
			m_GiftInfoWin7.SetActive (false);
			m_nGiftType = 0;
			// Unpauses the scene window if one exists, since an in-game popup may have paused it.
			if (m_Client.m_SceneWin != null) {
					m_Client.m_SceneWin.m_bIsPase = false;

			}
		} else {
			if (m_Client.m_RunSdk != null) {
				m_Client.m_RunSdk.Order (m_nGiftTemplate.m_nSdk_Id);
			}
		}
	}
	/// <summary>
	/// Closes all seven gift popups, clears the gift context and unpauses the scene window if
	/// present.
	/// </summary>
	public void m_GiftWin_CloseBt_Event(GameObject obj, int index)
	{
			SoundManger.m_playOneShot(Comm.SOUND_BTN,0.5f);
		m_GiftInfoWin1.SetActive (false);
		m_GiftInfoWin2.SetActive (false);
		m_GiftInfoWin3.SetActive (false);
		m_GiftInfoWin4.SetActive (false);
		m_GiftInfoWin5.SetActive (false);
		m_GiftInfoWin6.SetActive (false);
		m_GiftInfoWin7.SetActive (false);
		m_nGiftType = 0;
		if (m_Client.m_SceneWin != null) {
				m_Client.m_SceneWin.m_bIsPase = false;

		}
	}

	/// <summary>
	/// Picks the popup from the template's frame: 1 gold popup, 2 stamina popup, 3 to 9 the gift
	/// popup with frame - 2 item slots, e.g. frame 5 opens GiftInfo3 with three slots; any other
	/// frame shows nothing.
	/// </summary>
	public void m_ShowGiftInfo()
	{
		switch (m_nGiftTemplate.m_nFrame) {
		case 1:
			m_ShowGoldGiftWin (m_nGiftTemplate);
				break;
		case 2:
				m_ShowPhysicalGiftWin (m_nGiftTemplate);
				break;
		case 3:
				m_ShowGiftWin (1, m_nGiftTemplate);
				break;
		case 4:
				m_ShowGiftWin (2, m_nGiftTemplate);
				break;
		case 5:
				m_ShowGiftWin (3, m_nGiftTemplate);
				break;
		case 6:
				m_ShowGiftWin (4, m_nGiftTemplate);
				break;
		case 7:
				m_ShowGiftWin (5, m_nGiftTemplate);
				break;
		case 8:
				m_ShowGiftWin (6, m_nGiftTemplate);
				break;
  		case 9:
				m_ShowGiftWin (7, m_nGiftTemplate);
				break;
		}
	}

	/// <summary>
	/// Shows gift popup number count (1 to 7) with that many item slots; out-of-range counts or a
	/// null template return without showing anything.
	/// </summary>
	void m_ShowGiftWin(int count,GiftTemplate giftTemplate)
	{
		if (count < 1 || count > 7 || giftTemplate == null) {
			return;
		}


		GameObject giftInfoWin = null;
		switch (count) {
		case 1:
			giftInfoWin = m_GiftInfoWin1;
			break;
		case 2:
			giftInfoWin = m_GiftInfoWin2;
			break;
		case 3:
			giftInfoWin = m_GiftInfoWin3;
			break;
		case 4:
			giftInfoWin = m_GiftInfoWin4;
			break;
		case 5:
			giftInfoWin = m_GiftInfoWin5;
			break;
		case 6:
			giftInfoWin = m_GiftInfoWin6;
			break;
			//增加新礼包窗口
  		case 7:
  			giftInfoWin=m_GiftInfoWin7;
				break;
		}

		// The labels below read the m_nGiftTemplate field, so callers set that field before
		// calling, as m_ShowGiftInfo does.
		giftInfoWin.SetActive (true);
		UILabel label=giftInfoWin.transform.Find("Info").Find("name").GetComponent<UILabel>();
		label.text = m_nGiftTemplate.m_strName;

		// Only the one-slot popup has a describe label; it shows the description of the first
		// content item, e.g. item id 4 reads m_strItemDes[3].
		if(count==1)
		{
			label=giftInfoWin.transform.Find("Info").Find("describe").GetComponent<UILabel>();
			label.text=m_strItemDes[m_nGiftTemplate.m_nContent[0][0]-1];
		}


		label = giftInfoWin.transform.Find ("Info").Find ("prompt").GetComponent<UILabel> ();
		// Same price column rule as the shop lists; a price of 0 leaves the prompt empty.
		int index = m_Client.m_RunSdk.GetPhoneType () < 1 ? 0 : m_Client.m_RunSdk.GetPhoneType () % 4 - 1;
		if (m_nGiftTemplate.m_nPrice[index] == 0) {
			label.text = "";
		} else {
			label.text = "现仅需" + m_nGiftTemplate.m_nPrice[index] + "元";
		}


		Transform itemCenter=null;
		// Slots are children named "0" up to count - 1; a template with fewer content entries than
		// slots hides the extra ones, e.g. two entries in a three-slot popup hide slot "2".
		for(int i=0;i<count;i++)
		{
		itemCenter=giftInfoWin.transform.Find("Info").Find(""+i);


			if(m_nGiftTemplate.m_nContent.Length>i)
			{
			itemCenter.gameObject.SetActive(true);
		    label = itemCenter.transform.Find ("count").GetComponent<UILabel> ();
			label.text = ""+m_nGiftTemplate.m_nContent [i] [1];


			// Only popups with at most three slots show item names; larger ones show just icon and
			// count.
			if(count<=3)
			{
			label = itemCenter.transform.Find ("name").GetComponent<UILabel> ();
			label.text = m_strItemName[m_nGiftTemplate.m_nContent [i] [0 ] -1];
			}
			

			itemCenter.transform.Find ("icon").GetComponent<UISprite> ().spriteName = m_strItemIcon[m_nGiftTemplate.m_nContent [i] [0] - 1];
			itemCenter.GetComponent<UIGameEvent>().onClick = m_Gilf_TipBt_Event;
				// The slot's event index holds the content item id so a click can open the
				// matching tip.
				itemCenter.GetComponent<UIGameEvent> ().m_nIndex = m_nGiftTemplate.m_nContent [i] [0];
			}
			else
			{
				itemCenter.gameObject.SetActive(false);
			}

		}

		UISprite sprite = giftInfoWin.transform.Find ("Info").Find ("Flag").GetComponent<UISprite> ();
		sprite.spriteName = m_nGiftTemplate.m_strDes_Flag;
		sprite.MakePixelPerfect ();
		// A free gift gets a fixed caption and no Close button, so the popup can only be left by
		// taking it.
		if (m_nGiftTemplate.m_nPrice[index] == 0) {
		  	giftInfoWin.transform.Find ("Info").Find ("Buy").GetComponentInChildren<UILabel> ().text = "免费获取";
			giftInfoWin.transform.Find ("Info").Find ("Close").gameObject.SetActive (false);
		} else {
			giftInfoWin.transform.Find ("Info").Find ("Buy").GetComponentInChildren<UILabel> ().text = m_nBtnName;
			giftInfoWin.transform.Find ("Info").Find ("Close").gameObject.SetActive (true);
            // The Buy caption is written before m_nBtnName is reassigned below, so the new value
            // applies from the next popup on. Mode 1 uses a small 140 by 54 collider; modes 0 and
            // others use 1440 by 492.
            BoxCollider collider = giftInfoWin.transform.Find("Info").Find("Buy").GetComponent<BoxCollider>();
            if (m_Client.m_RunSdk.GetOneClickBuy() == 0)
            {
                m_nBtnName = "立即获取";
                collider.center = new Vector3(0, 0, 0);
                collider.size = new Vector3(1440, 492, 0);
            }
            else if (m_Client.m_RunSdk.GetOneClickBuy() == 1)
            {
                m_nBtnName = "一键购买";
                collider.center = new Vector3(0, 0, 0);
                collider.size = new Vector3(140, 54, 0);

            }
            else
            {
                m_nBtnName = "立即选购";
                collider.center = new Vector3(0, 0, 0);
                collider.size = new Vector3(1440, 492, 0);
            }
		}
	}

	/// <summary>
	/// Shows the gold popup for the given template; the icon tier comes from the gold amount in its
	/// first content entry.
	/// </summary>
	public void m_ShowGoldGiftWin(GiftTemplate giftTemplate)
	{

		m_GoldGiftWin.SetActive (true);
		Transform child=m_GoldGiftWin.transform.Find ("Info");
		UILabel label = child.Find("name").GetComponent<UILabel> ();
		label.text = giftTemplate.m_strName;

		UISprite sprite = child.Find ("gold").GetComponent<UISprite> ();
		// Tiers: below 2000 is 1, 2000 to 49999 is 2, 50000 to 99999 is 3, and 100000 or more is
		// 4; e.g. 30000 gold uses sprite "jinbitubiao2".
		int jinbi = giftTemplate.m_nContent [0] [1];
		int leave=1;
		if(jinbi<2000)
		{
		leave=1;
		}
		else if(jinbi>=2000 && jinbi<50000)
		{
		leave=2;
		}
		else if(jinbi>=50000 && jinbi<100000)
		{
		leave=3;
		}
		else
		{
		leave=4;
		}
		// Price column, free caption and collider sizes follow the same rules as m_ShowGiftWin,
		// with 905 by 280 or 135 by 44 colliders.
		sprite.spriteName = "jinbitubiao"+leave;
		label = child.Find ("gold").GetComponentInChildren<UILabel> ();
		label.text = giftTemplate.m_strDes;
					label = child.Find ("prompt").GetComponent<UILabel> ();
		int index = m_Client.m_RunSdk.GetPhoneType () < 1 ? 0 : m_Client.m_RunSdk.GetPhoneType () % 4 - 1;

		if (giftTemplate.m_nPrice[index] == 0) {
			label.text = "";
		child.Find("Buy").GetComponentInChildren<UILabel>().text="免费获取";
			child.Find ("Close").gameObject.SetActive (false);
		} else {
			label.text = "现仅需" + giftTemplate.m_nPrice[index] + "元";
			child.Find("Buy").GetComponentInChildren<UILabel>().text=m_nBtnName;
			child.Find ("Close").gameObject.SetActive (true);
            BoxCollider collider = child.Find("Buy").GetComponent<BoxCollider>();
            if (m_Client.m_RunSdk.GetOneClickBuy() == 0)
            {
                m_nBtnName = "立即获取";
                collider.center = new Vector3(0, 0, 0);
                collider.size = new Vector3(905, 280, 0);
            }
            else if (m_Client.m_RunSdk.GetOneClickBuy() == 1)
            {
                m_nBtnName = "一键购买";
                collider.center = new Vector3(0, 0, 0);
                collider.size = new Vector3(135, 44, 0);

            }
            else
            {
                m_nBtnName = "立即选购";
                collider.center = new Vector3(0, 0, 0);
                collider.size = new Vector3(905, 280, 0);
            }
		}
	}

	/// <summary>
	/// Here a gift counts as free when its SDK id is 0, not when its price is 0; free gifts are
	/// granted and the popup closes, others are ordered through the SDK.
	/// </summary>
	public void m_GoldGift_BuyBt_Event(GameObject obj, int index)
	{
		if (m_nGiftTemplate.m_nSdk_Id == 0) {
			m_GetGift (m_nGiftTemplate);
			m_GoldGiftWin.SetActive (false);
		} else {
			m_Client.m_RunSdk.Order (m_nGiftTemplate.m_nSdk_Id);
		}
     }
	public void m_GoldGift_ClostBt_Event(GameObject obj, int index)
	{
			SoundManger.m_playOneShot(Comm.SOUND_BTN,0.5f);
		m_GoldGiftWin.SetActive (false);
    }

	/// <summary>
	/// Shows the stamina popup; its amount comes from the count of the first content entry.
	/// </summary>
	public void m_ShowPhysicalGiftWin(GiftTemplate giftTemplate)
	{
		m_PhysicalGiftWin.SetActive (true);
		Transform child=m_PhysicalGiftWin.transform.Find ("Info");
		UILabel label= child.Find("name").GetComponent<UILabel> ();
		label.text = giftTemplate.m_strName;

		label =child.Find("Physical").GetComponentInChildren<UILabel> ();
		label.text = "恢复"+giftTemplate.m_nContent[0][1]+"体力";

		label = child.Find ("prompt").GetComponent<UILabel> ();
		int index = m_Client.m_RunSdk.GetPhoneType () < 1 ? 0 : m_Client.m_RunSdk.GetPhoneType () % 4 - 1;

		if (giftTemplate.m_nPrice[index] == 0) {
			label.text = "";
			child.Find ("Buy").GetComponentInChildren<UILabel> ().text = "免费获取";
			child.Find ("Close").gameObject.SetActive (false);
		} else {
			label.text = "现仅需" + giftTemplate.m_nPrice[index] + "元";
			child.Find ("Buy").GetComponentInChildren<UILabel> ().text = m_nBtnName;
			child.Find ("Close").gameObject.SetActive (true);
            BoxCollider collider = child.Find("Buy").GetComponent<BoxCollider>();
            if (m_Client.m_RunSdk.GetOneClickBuy() == 0)
            {
                m_nBtnName = "立即获取";
                collider.center = new Vector3(0, 0, 0);
                collider.size = new Vector3(905, 280, 0);
            }
            else if (m_Client.m_RunSdk.GetOneClickBuy() == 1)
            {
                m_nBtnName = "一键购买";
                collider.center = new Vector3(0, 0, 0);
                collider.size = new Vector3(135, 44, 0);

            }
            else
            {
                m_nBtnName = "立即选购";
                collider.center = new Vector3(0, 0, 0);
                collider.size = new Vector3(905, 280, 0);
            }
		}
	}
	/// <summary>
	/// Always orders through the SDK, with no free path; the grant happens in m_BuyItemBack.
	/// </summary>
	public void m_PhysicalGift_BuyBt_Event(GameObject obj, int index)
	{
		m_Client.m_RunSdk.Order (m_nGiftTemplate.m_nSdk_Id);
    }
	public void m_PhysicalGift_ClostBt_Event(GameObject obj, int index)
	{
			SoundManger.m_playOneShot(Comm.SOUND_BTN,0.5f);
		m_PhysicalGiftWin.SetActive (false);
    }

	/// <summary>
	/// If the launch free gift has not been taken, shows template m_nFreeGiftID and tags the
	/// context as type 1 so the Buy handler records it as taken.
	/// </summary>
	public void m_IsShowFreeGift()
	{
		if (m_Client.m_nPlayerBase.m_nGetFreeGift == 0) {
			m_nGiftTemplate = m_Client.m_GiftEemplateManger.GetTemplate (m_nFreeGiftID);
			Debug.Log (m_nGiftTemplate.m_nId + "," + m_nGiftTemplate.m_nFrame);
			m_nGiftType = 1;//表面是打开游戏进入标记免费礼包
			
			this.m_ShowGiftInfo ();
           
        }
    }
    /// <summary>
    /// Shows the gift with the given id as type 20; m_BuyItemBack has no refresh branch for that
    /// type and just clears it.
    /// </summary>
    public void ShowExchangeGift(int id)
    {
            m_nGiftTemplate = m_Client.m_GiftEemplateManger.GetTemplate (id);
			m_nGiftType = 20;
			this.m_ShowGiftInfo ();
    }



	/// <summary>
	/// Applies every content entry of a gift, where [0] is the item id and [1] the amount. Ids 1 to
	/// 6 add to m_nItemsCount[id - 1], e.g. {3, 5} adds 5 to slot 2.
	/// </summary>
	public void m_GetGift(GiftTemplate giftTemplate)
	{
		for (int i=0; i<giftTemplate.m_nContent.Length; i++) {
			if (giftTemplate.m_nContent [i] [0] == 1) {
				m_Client.m_nPlayerBase.m_nItemsCount [0] = m_Client.m_nPlayerBase.m_nItemsCount [0] + giftTemplate.m_nContent [i] [1];
				
			} else if (giftTemplate.m_nContent [i] [0] == 2) {
				m_Client.m_nPlayerBase.m_nItemsCount [1] = m_Client.m_nPlayerBase.m_nItemsCount [1] + giftTemplate.m_nContent [i] [1];
				
			} else if (giftTemplate.m_nContent [i] [0] == 3) {
				m_Client.m_nPlayerBase.m_nItemsCount [2] = m_Client.m_nPlayerBase.m_nItemsCount [2] + giftTemplate.m_nContent [i] [1];
				
			} else if (giftTemplate.m_nContent [i] [0] == 4) {
				m_Client.m_nPlayerBase.m_nItemsCount [3] = m_Client.m_nPlayerBase.m_nItemsCount [3] + giftTemplate.m_nContent [i] [1];
				
			} else if (giftTemplate.m_nContent [i] [0] == 5) {
				m_Client.m_nPlayerBase.m_nItemsCount [4] = m_Client.m_nPlayerBase.m_nItemsCount [4] + giftTemplate.m_nContent [i] [1];				
			} else if (giftTemplate.m_nContent [i] [0] == 6) {
				m_Client.m_nPlayerBase.m_nItemsCount [5] = m_Client.m_nPlayerBase.m_nItemsCount [5] + giftTemplate.m_nContent [i] [1];				
			} else if (giftTemplate.m_nContent [i] [0] == 7) {
				// Id 7 amounts go to m_UseGold, except in gift contexts 15 and 17.
				if (m_nGiftType != 15 && m_nGiftType != 17) {
					m_Client.m_nPlayerBase.m_UseGold (giftTemplate.m_nContent [i] [1]);
				}
			} else if (giftTemplate.m_nContent [i] [0] == 8) {
				// Id 8 amounts go to UsePhysical with a second argument of 1.
				m_Client.m_nPlayerBase.UsePhysical (giftTemplate.m_nContent [i] [1],1);
			} else if (giftTemplate.m_nContent [i] [0] == 10) {
				// Id 10 unlocks moto index 3 only when its state is still 0, so repeated grants
				// leave an owned moto unchanged.
				if (m_Client.m_nPlayerBase.m_lMotaItmes [3].m_nState == 0) {
					m_Client.m_nPlayerBase.m_lMotaItmes [3].m_nState = 1;
				}
			} else {
				// Any other item id is logged as an error and skipped; the remaining entries are
				// still applied.
				Debug.LogError ("礼包出错");
			}
		}

		// All player data is saved after the loop, then the gold and stamina labels are redrawn.
		m_Client.m_nPlayerBase.SavePhysiclMax ();
		m_Client.m_nPlayerBase.SaveCurrency ();
		m_Client.m_nPlayerBase.SaveItemCount ();
		m_Client.m_nPlayerBase.SaveMotoItem ();
		m_ShowCurrency ();
	}
    /// <summary>
    /// Handles a purchase result. A result of 0 leaves popups open and unpauses the scene for
    /// contexts 15 to 17; otherwise every gift popup closes, the items are granted and the
    /// context's screen is refreshed.
    /// </summary>
    public void m_BuyItemBack(int isSucess, int sdkId)
	{
		if (isSucess == 0) {
				if (m_nGiftType == 15 || m_nGiftType == 16 || m_nGiftType == 17) {
						m_Client.m_SceneWin.m_bIsPase = false;
				}
				return;
		}
		m_GoldGiftWin.SetActive (false);
		m_PhysicalGiftWin.SetActive (false);
		m_GiftInfoWin1.SetActive (false);
		m_GiftInfoWin2.SetActive (false);
		m_GiftInfoWin3.SetActive (false);
		m_GiftInfoWin4.SetActive (false);
		m_GiftInfoWin5.SetActive (false);
		m_GiftInfoWin6.SetActive (false);
		m_GiftInfoWin7.SetActive (false);

		// The current template is granted when its SDK id matches; otherwise the template is
		// looked up by SDK id, and a null lookup grants nothing.
		if (m_nGiftTemplate.m_nSdk_Id == sdkId) {
			m_GetGift (m_nGiftTemplate);
		} else {
			GiftTemplate giftTemplate = m_Client.m_GiftEemplateManger.m_GetTemplateOfSdkID (sdkId);
			if (giftTemplate != null) {
				m_GetGift (giftTemplate);
			}
		}

		// SDK id 1 records the new-player gift as bought and hides its shop slot; SDK id 10
		// updates the main window's motos and re-lays the gift tab.
		if (sdkId == 1) {
			m_Client.m_nPlayerBase.m_nBuyNewGift=1;
			m_Client.m_nPlayerBase.SaveGiftInfo();
			m_IsShowNewPlayerGift();

		}
	  	else if(sdkId==10)
		{
		m_Client.m_MainWin.m_BuyMotoUpdate();
		m_IsShowMoto4Gift();
		}

		// Refresh target by context: 10 and 13 update item counts on the buy screen, 11, 12 and 21
		// update scene counters and unpause, 14 buys the selected weapon, 15 to 17 report to the
		// revive window, 18 to the map and 19 to the main window.
		if (m_nGiftType == 10) {
				m_Client.m_BuyItemWin.m_UpDateItemCount (0);
		} else if (m_nGiftType == 11) {
				m_Client.m_SceneWin.m_ShowMissileCount ();
				m_Client.m_SceneWin.m_bIsPase = false;
		} else if (m_nGiftType == 12) {
				m_Client.m_SceneWin.m_ShowNitrogenCount ();
				m_Client.m_SceneWin.m_bIsPase = false;
		} else if (m_nGiftType == 13) {
			m_Client.m_BuyItemWin.m_UpDateItemCount (3);
		} else if (m_nGiftType == 14) {
			m_Client.m_WeaponWin.m_BuyWeapon(m_Client.m_WeaponWin.m_SelectedWeaponIndex);
		} else if (m_nGiftType == 15) {
			m_Client.m_ReviveWin.m_PaymentSuccess (0,isSucess);
		} else if (m_nGiftType == 16) {
			m_Client.m_ReviveWin.m_PaymentSuccess (1,isSucess);
		} else if (m_nGiftType == 17) {
			m_Client.m_ReviveWin.m_PaymentSuccess (2,isSucess);
		} else if (m_nGiftType == 18) {
			m_Client.m_MapWin.m_PaymentSuccess ();
		} else if (m_nGiftType == 19) {
			m_Client.m_MainWin.m_BuyMotoUpdate ();
		}
	  	else if(m_nGiftType==21)
		{
				m_Client.m_SceneWin.m_ShowNitrogenCount ();
				m_Client.m_SceneWin.m_ShowMissileCount ();
				m_Client.m_SceneWin.m_bIsPase = false;
		}

		// Clearing the context stops a later purchase result from refreshing the wrong screen.
		m_nGiftType = 0;

	}
	//tip
	void m_Gilf_TipBt_Event(GameObject obj, int index)
	{
		// An index of -1 means the slot carries no item id, so no tip opens.
		if (index == -1) {
			return;
		}
		this.m_ShowTip (index);
	}

	/// <summary>
	/// Shows name and description of item id, using id - 1 into the parallel item arrays.
	/// </summary>
	void m_ShowTip(int id)
	{
		m_TipWind.SetActive (true);
		m_TipNameLabel.text = m_strItemName [id - 1];
		m_TipDesLabel.text = m_strItemDes [id - 1];
	}
	void m_Tip_CloseBt_Event(GameObject obj, int index)
	{
		m_TipWind.SetActive (false);
	}

	/// <summary>
	/// Returns 1 for local hours 8 through 17 and 2 otherwise; 17:59 gives 1, 18:00 gives 2.
	/// </summary>
	public int m_GetDateType()
	{
				System.DateTime curDateTime=System.DateTime.Now;

		if (curDateTime.Hour>=8 && curDateTime.Hour<18) {
						return 1;
				} else {
						return 2;
				}
	  
	}

	/// <summary>
	/// Opens the gift prepared in m_nGiftId, then draws the next id from m_n20RMBGift so the
	/// following click may show another gift.
	/// </summary>
	public void m_Main_ShowGiftBt_Event(GameObject obj, int index)
	{
			SoundManger.m_playOneShot(Comm.SOUND_BTN,0.5f);
			m_nGiftTemplate=m_Client.m_GiftEemplateManger.GetTemplate(m_nGiftId);
			m_ShowGiftInfo();
      		m_nGiftId= m_Client.m_PublicWin.m_n20RMBGift[Random.Range (0, m_Client.m_PublicWin.m_n20RMBGift.Length)];
    }

	/// <summary>
	/// Draws the first random gift id for the gift button and resets its caption.
	/// </summary>
	public void m_IsShowGiftBtn()
	{
		m_nGiftId= m_Client.m_PublicWin.m_n20RMBGift[Random.Range (0, m_Client.m_PublicWin.m_n20RMBGift.Length)];
		UILabel label=m_GiftObj.transform.GetComponentInChildren<UILabel>();
		label.text="点我";
    }
    /// <summary>
    /// Once moto 3 is owned, slot 2 is hidden and slots 3 to 7 shift left to x 92, 232, 372, 512
    /// and 652, keeping a 140-unit spacing.
    /// </summary>
    private void m_IsShowMoto4Gift()
    {
       if (m_Client.m_nPlayerBase.m_lMotaItmes[3].m_nState != 0)
        {
            m_nGiftObjList[2].gameObject.SetActive(false);
            m_nGiftObjList[3].localPosition = new Vector3(92, -29, 0);
            m_nGiftObjList[4].localPosition = new Vector3(232, -29, 0);
            m_nGiftObjList[5].localPosition = new Vector3(372, -29, 0);
            m_nGiftObjList[6].localPosition = new Vector3(512, -29, 0);
            m_nGiftObjList[7].localPosition = new Vector3(652, -29, 0);
        }
    }
	/// <summary>
	/// Hides gift slot 7 after the new-player gift flag has been set.
	/// </summary>
	private void m_IsShowNewPlayerGift()
	{
		if(m_Client.m_nPlayerBase.m_nBuyNewGift==1)
		{
            m_nGiftObjList[7].gameObject.SetActive(false);
		}
	}
    /// <summary>
    /// The about and help buttons open windows owned by the main window.
    /// </summary>
    private void m_Main_AboutBt_Event(GameObject obj, int index)
    {
        SoundManger.m_playOneShot(Comm.SOUND_BTN, 0.5f);
		m_Client.m_MainWin.m_AboutWin.SetActive (true);
    }
    private void m_Main_HelpBt_Event(GameObject obj, int index)
    {
        SoundManger.m_playOneShot(Comm.SOUND_BTN, 0.5f);
		m_Client.m_MainWin.m_HelpWin.SetActive (true);
    }
   
}
