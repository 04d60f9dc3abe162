/*
 * Drives the main menu. Awake registers the component with the Client singleton and derives screen
 * offsets. Start looks up the children of MainPanel, chooses which motorcycle to preview, wires
 * the buttons through m_WindEvent and restores a pending tutorial step. The index
 * m_nCurrentMotoIndex is shared by the arrow handlers, m_ShowMoto, the buy handlers and the start
 * handler. It is written back to the player data when a moto is shown as owned, bought or
 * launched. Purchases, gift pop-ups, sound settings and redeem codes all go through the Client's
 * player data, public window and SDK wrapper.
 */
using System.Text.RegularExpressions;
using UnityEngine;
//主界面
public class MainWin : MonoBehaviour {

	/// <summary>
	/// Cached Client singleton; Awake also registers this component in it as m_MainWin.
	/// </summary>
	public Client m_Client;
	public GameObject m_Win;  
	/// <summary>
	/// Left screen edge in UI units: half the screen width, negated and scaled by the Client ratio.
	/// For a 1280-wide screen and ratio 1 this is -640.
	/// </summary>
	public float m_nLeft;
	/// <summary>
	/// Offset of 28% of the screen height above the centre, scaled by the same ratio. For height
	/// 720 and ratio 1 it is 360 - 158.4 = 201.6.
	/// </summary>
	public float m_nTop;
	public GameObject m_MotoNodeObj;     //摩托车模型节点
	/// <summary>
	/// Start seeds this from the saved index, and the arrow handlers wrap it around the list.
	/// </summary>
	public int m_nCurrentMotoIndex;      //当前摩托车索引
	public GameObject m_StarBtn;
	public GameObject m_LockBtn;
    public GameObject m_SetWin;
    public GameObject m_AboutWin;
    public GameObject m_HelpWin;
    public GameObject m_ExchangeWin;
    public GameObject m_GiftObj;
    /// <summary>
    /// Gift last chosen by m_IsShowGiftBtn; it is shown when the gift button is clicked.
    /// </summary>
    public GiftTemplate m_nGiftTemplate;
    public int m_nGiftType;
    public int m_nNewGiftID = 5;
    public int m_nHappyGiftID = 6;

    public GameObject m_MoreGameObj;
    public GameObject m_ExchangeObj;
    public UILabel m_MotoDes;  //摩托车描述
    public GameObject m_PorpertyObj;
    public GameObject m_WeaponObj;
    void Awake () 
	{
		m_Client =  Client.m_GetInstance();
		m_Client.m_MainWin=this;
		m_nLeft = -Screen.width*0.5f*Client.m_GetInstance().m_nRatio;
        m_nTop = (Screen.height * 0.5f - Screen.height * 0.22f) * Client.m_GetInstance().m_nRatio;
	}
	
	void Start () {

		// GameObject.Find only returns active objects, so MainPanel must be active when Start
		// runs. The child lookups below use Transform.Find, which also reaches inactive children.
		m_Win = GameObject.Find("MainPanel");
		m_StarBtn = m_Win.transform.Find("start").gameObject;
        m_SetWin = m_Win.transform.Find("SetPanel").gameObject;
        m_GiftObj = m_Win.transform.Find("gift").gameObject;
        m_AboutWin = m_Win.transform.Find("AboutPanel").gameObject;
        m_ExchangeWin = m_Win.transform.Find("ExchangePanel").gameObject;
        m_MoreGameObj = m_Win.transform.Find("more").gameObject;
        m_ExchangeObj = m_Win.transform.Find("exchange").gameObject;
        m_PorpertyObj = m_Win.transform.Find("Property").gameObject;
        m_WeaponObj = m_Win.transform.Find("Weapon").gameObject;
        m_HelpWin = m_Win.transform.Find("HelpPanel").gameObject;
        m_MotoDes = m_Win.transform.Find("MotoDes").GetComponent<UILabel>();
		m_LockBtn = m_Win.transform.Find("lock").gameObject;
		m_Client.m_PublicWin.m_ShowReturnBtn();


        m_MotoNodeObj = m_Win.transform.Find("moto").gameObject;
		// Starts from the saved moto; the tutorial branch below may replace it.
		m_nCurrentMotoIndex = m_Client.m_nPlayerBase.m_nCurrentMotoIndex;

        // In tutorial mode with the SDK's next-moto flag set, the preview is chosen by checking
        // which of the first four items are owned (non-zero state), from index 3 down. When only
        // item 0 is owned, the tutorial-update flag picks between index 0 and index 1.
        if (m_Client.m_nPlayerBase.m_IsTutorial == 1 && m_Client.m_RunSdk.GetShowNextMoto()>0)
        {

            if (m_Client.m_nPlayerBase.m_lMotaItmes[3].m_nState != 0)
            {
                m_nCurrentMotoIndex = 3;
            }
            else if (m_Client.m_nPlayerBase.m_lMotaItmes[2].m_nState != 0)
            {
                m_nCurrentMotoIndex = 3;
            }
            else if (m_Client.m_nPlayerBase.m_lMotaItmes[1].m_nState != 0)
            {
                m_nCurrentMotoIndex = 2;
            }
            else if (m_Client.m_nPlayerBase.m_lMotaItmes[0].m_nState != 0)
            {

                if (m_Client.m_nPlayerBase.m_IsTutorialUpdate == 0)
                {
                    m_nCurrentMotoIndex = 0;
                }
                else
                {

                    m_nCurrentMotoIndex = 1;
                }

            }

            else
            {
                m_nCurrentMotoIndex = 0;
            }


        }

		// The index must lie inside the moto list here. If the moto is owned, m_ShowMoto also
		// marks it as the selected one.
		m_ShowMoto(m_Client.m_nPlayerBase.m_lMotaItmes[m_nCurrentMotoIndex]);


        // The more-games and redeem buttons appear only when the SDK returns a positive value.
        if (m_Client.m_RunSdk.GetMoreGame() > 0)
        {
            m_MoreGameObj.SetActive(true);
        }
        else
        {
            m_MoreGameObj.SetActive(false);
        }

        if (m_Client.m_RunSdk.GetExchange() > 0)
        {
            m_ExchangeObj.SetActive(true);
        }
        else
        {
            m_ExchangeObj.SetActive(false);
        }


        // m_WindEvent reads m_MoreGameObj, m_ExchangeObj and the other fields found above, so it
        // has to run after those lookups.
        m_WindEvent();
        m_ShowAboutInfo();
		 
        m_SetWin.SetActive(false);
        m_AboutWin.SetActive(false);
        m_ExchangeWin.SetActive(false);
        m_HelpWin.SetActive(false);

        



        m_GiftObj.SetActive(false);

       


        // Tutorial wiring runs only while the upgrade tutorial flag is 0. The saved step count
        // decides which button the tutorial points at and listens on.
        if (Client.m_GetInstance().m_nPlayerBase.m_IsTutorialUpdate == 0)
        {
            m_PorpertyObj.transform.Find("hand").gameObject.SetActive(false);


            if (Client.m_GetInstance().m_Tutorial.m_StepCount != UITutorial.TUTORIAL_BUYMOTO_EVENT)
            {


                if (Client.m_GetInstance().m_Tutorial.m_StepCount == UITutorial.TUTORIAL_ENDGAMING_EVENT)
                {

                    // Stores the end-of-game step and position 8 in PlayerPrefs. It then moves the
                    // in-memory step on to the go-to-upgrade prompt on the property button.
                    PlayerPrefs.SetInt("moto_tutroial", UITutorial.TUTORIAL_ENDGAMING_EVENT);
                    PlayerPrefs.SetInt("moto_tutroial_pos", 8);
                    Client.m_GetInstance().m_Tutorial.m_InitMain();

                    Client.m_GetInstance().m_Tutorial.m_StepCount = UITutorial.TUTORIAL_GOTOUPDATE_EVENT;
                    Client.m_GetInstance().m_Tutorial.m_RegistListen(UITutorial.TUTORIAL_GOTOUPDATE_EVENT, m_PorpertyObj);  //保存点击事件

                    Client.m_GetInstance().m_Tutorial.BtnBgObj.GetComponent<UIGameEvent>().onClick = null;

                    Client.m_GetInstance().m_Tutorial.m_SetMainTutorial(UITutorial.TUTORIAL_GOTOUPDATE_EVENT);
                   

                }
                else if (Client.m_GetInstance().m_Tutorial.m_StepCount == UITutorial.TUTORIAL_GOTOWEAPON_EVENT)
                {
                    Client.m_GetInstance().m_Tutorial.m_InitMain();
                    Client.m_GetInstance().m_Tutorial.m_RegistListen(UITutorial.TUTORIAL_GOTOWEAPON_EVENT, m_WeaponObj);  //保存点击事件

                    Client.m_GetInstance().m_Tutorial.m_RegistListen(UITutorial.TUTORIAL_BACKMAIN_EVENT, m_Client.m_PublicWin.m_ReturnBtn);  //保存点击事件

                    Client.m_GetInstance().m_Tutorial.m_SetMainTutorial(UITutorial.TUTORIAL_GOTOWEAPON_EVENT);
                }
                else if (Client.m_GetInstance().m_Tutorial.m_StepCount == UITutorial.TUTORIAL_GOTOGAME_EVENT)
                {

                    Client.m_GetInstance().m_Tutorial.m_InitMain();
                    Client.m_GetInstance().m_Tutorial.m_RegistListen(UITutorial.TUTORIAL_GOTOGAME_EVENT, m_StarBtn);  //保存点击事件

                    Client.m_GetInstance().m_Tutorial.m_SetMainTutorial(UITutorial.TUTORIAL_GOTOGAME_EVENT);
                }
            }
            else
            {
                // At the buy-moto step, listeners for the lock, weapon and return buttons are
                // registered together, without calling m_SetMainTutorial.
                Client.m_GetInstance().m_Tutorial.m_InitMain();
                Client.m_GetInstance().m_Tutorial.m_RegistListen(UITutorial.TUTORIAL_BUYMOTO_EVENT, m_LockBtn);  //保存点击事件
                Client.m_GetInstance().m_Tutorial.m_RegistListen(UITutorial.TUTORIAL_GOTOWEAPON_EVENT, m_WeaponObj);  //保存点击事件
                Client.m_GetInstance().m_Tutorial.m_RegistListen(UITutorial.TUTORIAL_BACKMAIN_EVENT, m_Client.m_PublicWin.m_ReturnBtn);  //保存点击事件
            }
        }
	}

    void m_WindEvent()
	{
        m_Win.transform.Find("start").GetComponent<UIGameEvent>().onClick = m_Main_StartBt_Event;
        m_Win.transform.Find("lock").GetComponent<UIGameEvent>().onClick = m_Main_BuyBt_Event;
        m_Win.transform.Find("set").GetComponent<UIGameEvent>().onClick = m_Main_SetBt_Event;
        m_Win.transform.Find("shop").GetComponent<UIGameEvent>().onClick = m_Main_ShoBt_Event;
        m_MoreGameObj.GetComponent<UIGameEvent>().onClick = m_Main_MoreBt_Event;
        m_ExchangeObj.GetComponent<UIGameEvent>().onClick = m_ShowExchangeWin_Event;
        m_Win.transform.Find("back").GetComponent<UIGameEvent>().onClick = m_Main_BackBt_Event;
		m_Win.transform.Find("font").GetComponent<UIGameEvent>().onClick = m_Main_FrontBt_Event;
        m_PorpertyObj.GetComponent<UIGameEvent>().onClick = m_Main_Porperty_Event;
        m_WeaponObj.GetComponent<UIGameEvent>().onClick = m_Main_Weapon_Event;
        m_AboutWin.transform.Find("about").Find("Close").GetComponent<UIGameEvent>().onClick = m_About_CloseBt_Event;
        m_ExchangeWin.transform.Find("exchange").Find("Close").GetComponent<UIGameEvent>().onClick = m_Exchange_CloseBt_Event;
        m_ExchangeWin.transform.Find("exchange").Find("exchangeBtn").GetComponent<UIGameEvent>().onClick = m_Exchange_Event;

        // Music and Sound share one handler and are told apart by m_nIndex: 0 for music, 1 for
        // sound.
        UIGameEvent uiGame = m_SetWin.transform.Find("set").Find("Music").GetComponent<UIGameEvent>();
        uiGame.onClick = m_SetPanel_SetBt_Event;
        uiGame.m_nIndex = 0;
        uiGame = m_SetWin.transform.Find("set").Find("Sound").GetComponent<UIGameEvent>();
        uiGame.onClick = m_SetPanel_SetBt_Event;
        uiGame.m_nIndex = 1;

        m_GiftObj.GetComponent<UIGameEvent>().onClick = m_Main_ShowGiftBt_Event;

        m_HelpWin.transform.Find("help").Find("Close").GetComponent<UIGameEvent>().onClick = m_Help_CloseBt_Event;
    }

	/// <summary>
	/// Rebuilds the preview for motoItem. It replaces the model at 0.7 scale under the moto node,
	/// updates the name, toggles start versus unlock, and writes the stats text.
	/// </summary>
	void m_ShowMoto(MotoItem motoItem)
	{
		m_ClearMotoModle();   
		m_LoadUIModel(motoItem.m_nTemplate.m_strUimesh,m_MotoNodeObj,Vector3.zero,Vector3.zero,new Vector3(0.7f,0.7f,0.7f));
		m_Client.m_PublicWin.m_ShowMotoName(motoItem);
 
		// Non-zero state means owned; 2 marks the selected moto and 1 an owned but unselected one.
		// The old selection is reset to 1 before the saved index moves. Showing the same moto
		// again therefore goes 2 → 1 → 2 and ends selected.
		if(motoItem.m_nState!=0)
		{
			m_Client.m_nPlayerBase.m_lMotaItmes[m_Client.m_nPlayerBase.m_nCurrentMotoIndex].m_nState=1;   
			m_Client.m_nPlayerBase.m_nCurrentMotoIndex = m_nCurrentMotoIndex;  
			motoItem.m_nState = 2; 
			m_StarBtn.SetActive(true);
			m_LockBtn.SetActive(false);
		}
		else
		{
			m_StarBtn.SetActive(false);
			m_LockBtn.SetActive(true);
			// Index 3 has no gold price. Its button gets a fixed label, a shifted text position
			// and no currency sprite; the others show the diamond price followed by the unlock
			// text.
			if(m_nCurrentMotoIndex==3)
			{
				m_LockBtn.GetComponentInChildren<UILabel>().text="解锁哈雷蓝鸟";

                m_LockBtn.GetComponentInChildren<UILabel>().transform.localPosition = new Vector3(-69,4,0);

                m_LockBtn.transform.Find("Sprite").gameObject.SetActive(false);
			}
			else
			{
				m_LockBtn.GetComponentInChildren<UILabel>().text=motoItem.m_nTemplate.m_nDiamond_Price+"解锁";

                m_LockBtn.GetComponentInChildren<UILabel>().transform.localPosition = new Vector3(-44, 4,0);

                m_LockBtn.transform.Find("Sprite").gameObject.SetActive(true);
			}
		}

		// The level is 1-based and indexes the per-level speed and HP arrays at nLevel-1. It must
		// therefore be at least 1 and within those arrays.
		int nLevel = motoItem.m_nLevel;

		string strDes = motoItem.m_nTemplate.m_strDes+"\n";

		// Shown speed is twice the table speed plus 8 per level above the first. At level 3 with a
		// table value of 50 this is 50*2 + 2*8 = 116. The bracketed hex codes are label colour
		// tags.
		strDes = strDes+"[0ecbcb]速度: [ffffff]"+(motoItem.m_nTemplate.m_nSpeed[nLevel-1]*2+(nLevel-1)*8)+"千米/小时    ";
		strDes = strDes+"[0ecbcb]加速度: [ffffff]"+motoItem.m_nTemplate.m_nAdd_Speed+"米/秒    ";
		strDes = strDes+"[0ecbcb]生命: [ffffff]"+motoItem.m_nTemplate.m_nHp[nLevel-1];

		m_MotoDes.text=strDes;

	    GameObject playerObj = GameObject.Find("TurnNode/Player");
	 
		
		        playerObj.gameObject.SetActive(false);
  
	}
 


	/// <summary>
	/// Saves the chosen moto, then opens the tutorial battle (tutorial flag 0) or the map window,
	/// and afterwards may pop up a gift offer.
	/// </summary>
	public void m_Main_StartBt_Event(GameObject obj,int index)
	{
        SoundManger.m_playOneShot(Comm.SOUND_BTN, .5f);
 
		m_Client.m_nPlayerBase.m_nCurrentMotoIndex = m_nCurrentMotoIndex;
		m_Client.m_nPlayerBase.SaveMotoItem();
        if (Client.m_GetInstance().m_nPlayerBase.m_IsTutorial == 0)
        {
            m_Client.SetLoadingWindow(2, "新手教程", 4);
            m_Client.ShowBattleWindow();
            m_Client.m_PublicWin.m_ShowPublic(false);
        }
        else
        {
			m_Client.ShowMapWindow();
        }

        // No gift pop-up when the SDK's popup order is 0 or the upgrade tutorial flag is still 0.
        if (m_Client.m_RunSdk.GetPopupOrder() == 0 || Client.m_GetInstance().m_nPlayerBase.m_IsTutorialUpdate == 0)
        {
            return;
        }

        int gift = 0;

        // Date type 1 draws from the 10-RMB list and any other value from the 20-RMB list.
        // Random.Range with int bounds excludes the upper bound, so any array index can come up.
        if(m_Client.m_PublicWin.m_GetDateType()==1)
        {
            gift = m_Client.m_PublicWin.m_n10RMBGift[Random.Range(0, m_Client.m_PublicWin.m_n10RMBGift.Length)];
        }
        else
        {
            gift = m_Client.m_PublicWin.m_n20RMBGift[Random.Range(0, m_Client.m_PublicWin.m_n20RMBGift.Length)];
        }
 
        m_Client.m_PublicWin.m_nGiftTemplate = m_Client.m_GiftEemplateManger.GetTemplate(gift);
        m_Client.m_PublicWin.m_ShowGiftInfo();

	}

    /// <summary>
    /// Indices 0–2 are bought with gold; index 3 only opens gift template 15.
    /// </summary>
    public void m_Main_BuyBt_Event(GameObject obj, int index)
	{

        SoundManger.m_playOneShot(Comm.SOUND_BTN, .5f);
		MotoItem motoItem = m_Client.m_nPlayerBase.m_lMotaItmes[m_nCurrentMotoIndex];

		if(m_nCurrentMotoIndex==0||m_nCurrentMotoIndex==1||m_nCurrentMotoIndex==2)
		{
            // With enough gold, the next tutorial step is written to PlayerPrefs before the
            // purchase is applied.
            if (m_Client.m_nPlayerBase.m_nGold >= motoItem.m_nTemplate.m_nDiamond_Price)
            {

                PlayerPrefs.SetInt("moto_tutroial", UITutorial.TUTORIAL_GOTOWEAPON_EVENT);
                PlayerPrefs.SetInt("moto_tutroial_pos", 1); 

                m_BuyMotoUpdate();
            }
            else
            {
                int tips = 19;


                m_Client.m_PublicWin.m_nGiftType = tips;
                // The shortfall picks the offer: up to 3000 gives template 12, up to 30000 gives
                // 11, up to 80000 gives 10, and more gives 14. A price of 5000 with 1000 gold
                // leaves a shortfall of 4000, so template 11 is offered.
                int need_tips = motoItem.m_nTemplate.m_nDiamond_Price - m_Client.m_nPlayerBase.m_nGold;
                int gift = 0;

                if (need_tips <= 3000)
                {
                    gift = 12;
                }
                else if (need_tips > 3000 && need_tips <= 30000)
                {
                    gift = 11;
                }
                else if (need_tips > 30000 && need_tips <= 80000)
                {
                    gift = 10;
                }
                else
                {
                    gift = 14;
                }

                m_Client.m_PublicWin.m_nGiftTemplate = m_Client.m_GiftEemplateManger.GetTemplate(gift);
                m_Client.m_PublicWin.m_ShowGiftInfo();
            }
		}
		else if(m_nCurrentMotoIndex==3)
		{
         
			m_Client.m_PublicWin.m_nGiftTemplate = m_Client.m_GiftEemplateManger.GetTemplate(15);
			m_Client.m_PublicWin.m_ShowGiftInfo();
		}

	}

	/// <summary>
	/// Marks the current moto owned and selected with the same 1/2 state scheme as m_ShowMoto. Gold
	/// is deducted only for indices 1 and 2, then currency and motos are saved and the currency
	/// display is refreshed.
	/// </summary>
	public void m_BuyMotoUpdate()
	{
        m_LockBtn.SetActive(false);
        m_StarBtn.SetActive(true);

		 
		// The old selection must be reset to 1 before the saved index is replaced, or that moto
		// would keep state 2.
		m_Client.m_nPlayerBase.m_lMotaItmes[m_Client.m_nPlayerBase.m_nCurrentMotoIndex].m_nState=1;   
		m_Client.m_nPlayerBase.m_nCurrentMotoIndex = m_nCurrentMotoIndex;

		m_Client.m_nPlayerBase.m_lMotaItmes[m_nCurrentMotoIndex].m_nState=2;

		if(m_nCurrentMotoIndex==1||m_nCurrentMotoIndex==2)
		{
		MotoItem motoItem = m_Client.m_nPlayerBase.m_lMotaItmes[m_nCurrentMotoIndex];
		m_Client.m_nPlayerBase.m_UseGold(-motoItem.m_nTemplate.m_nDiamond_Price);
		}
		
		m_Client.m_nPlayerBase.SaveCurrency();
		m_Client.m_nPlayerBase.SaveMotoItem();


        m_Client.m_PublicWin.m_ShowCurrency();
	}



	public void m_Main_SetBt_Event(GameObject ojb,int index)
	{

        SoundManger.m_playOneShot(Comm.SOUND_BTN, .5f);

        // Toggles the settings panel; m_ShowSetPanel then syncs its sprites with the sound flags.
        m_SetWin.SetActive(!m_SetWin.activeSelf);

        m_ShowSetPanel();
	}

    public void m_Main_ShoBt_Event(GameObject obj, int index)
    {
        // Opens the shop by calling the public window's gift-tab handler with the GoldList/gift
        // object, as if that tab were clicked.
        m_Client.m_PublicWin.m_ShopPanel_GiftBt_Event(m_Client.m_PublicWin.m_ShopWin.transform.Find("GoldList").Find("gift").gameObject, 0);
    }

	void m_Main_FrontBt_Event(GameObject obj,int index)
	{
        SoundManger.m_playOneShot(Comm.SOUND_BTN, .5f);
		// Steps left and wraps: with four motos, index 0 becomes -1 and then 3.
		m_nCurrentMotoIndex--;
		if(m_nCurrentMotoIndex==-1)
		{
			m_nCurrentMotoIndex=m_Client.m_nPlayerBase.m_lMotaItmes.Count-1;
		}
		m_ShowMoto(m_Client.m_nPlayerBase.m_lMotaItmes[m_nCurrentMotoIndex]);


	}
	void m_Main_BackBt_Event(GameObject obj,int index)
	{

        SoundManger.m_playOneShot(Comm.SOUND_BTN, .5f);
		// Steps right and wraps: with four motos, index 3 becomes 4 and then 0.
		m_nCurrentMotoIndex++;
		if(m_nCurrentMotoIndex==m_Client.m_nPlayerBase.m_lMotaItmes.Count)
		{
			m_nCurrentMotoIndex=0;
		}

		m_ShowMoto(m_Client.m_nPlayerBase.m_lMotaItmes[m_nCurrentMotoIndex]);
	}



	public void m_ClearMotoModle()
	{
		// Destroy is deferred to the end of the frame, so childCount stays fixed during the loop
		// and each child is destroyed. The old models still exist alongside the newly loaded one
		// until then.
		for(int i=0;i<m_MotoNodeObj.transform.childCount;++i)
		{
			GameObject.Destroy(m_MotoNodeObj.transform.GetChild(i).gameObject);
		}
	}



	#region UI模型加载
	/// <summary>
	/// Instantiates the prefab at Perfabs/&lt;name&gt; under Resources and names the copy after it;
	/// a null name returns null without loading. Local position, rotation and scale are set after
	/// parenting, so they are relative to father.
	/// </summary>
	public static GameObject m_LoadUIModel(string name,GameObject father,Vector3 pos,Vector3 euler,Vector3 scale)
	{
		 
		if(name==null) return null;
		string sName="Perfabs/"+name;
		GameObject asset = Resources.Load(sName) as GameObject;
		GameObject go = Object.Instantiate(asset) as GameObject;    
		go.name=name;
		go.transform.parent=father.transform;
		go.transform.localPosition=pos;
		go.transform.localEulerAngles=euler;
		go.transform.localScale=scale;

		return go;
	}
	#endregion	



    #region 按钮事件
    /// <summary>
    /// Makes the Music and Sound sprites match the SoundManger flags and resumes or pauses music to
    /// match. It also plays the click sound, both when the panel opens and after each toggle.
    /// </summary>
    public void m_ShowSetPanel()
    {
        UISprite uiSprite = m_SetWin.transform.Find("set").Find("Music").GetComponent<UISprite>();


        if (SoundManger.isMusicEnabled)
        {
            uiSprite.spriteName = "public_musicbtn1";

            SoundManger.m_resumeMusic();
        }
        else
        {
            uiSprite.spriteName = "public_musicbtn2";

            SoundManger.m_pauseMusic();
        }

        uiSprite = m_SetWin.transform.Find("set").Find("Sound").GetComponent<UISprite>();
        if (SoundManger.isButtonSound)
        {
            uiSprite.spriteName = "public_musicbtn1";

        }
        else
        {
            uiSprite.spriteName = "public_musicbtn2";
        }
        SoundManger.m_playOneShot(Comm.SOUND_BTN, .5f);
    }

    public void m_SetPanel_SetBt_Event(GameObject obj, int index)
    {

        // Index 0 flips the music flag and any other index flips button sound. The flags are saved
        // before the panel is redrawn.
        if (index == 0)
        {
            SoundManger.isMusicEnabled = !SoundManger.isMusicEnabled;
        }
        else
        {
            SoundManger.isButtonSound = !SoundManger.isButtonSound;
        }
        SoundManger.m_SaveEnble();

        m_ShowSetPanel();
    }

    public void m_Main_ShowGiftBt_Event(GameObject obj, int index)
    {
        SoundManger.m_playOneShot(Comm.SOUND_BTN, .5f);

        m_Client.m_PublicWin.m_nGiftTemplate = m_nGiftTemplate;
        m_Client.m_PublicWin.m_ShowGiftInfo();
    }

    /// <summary>
    /// Picks a random gift from the 20-RMB list, keeps it for the gift button and shows its name on
    /// the button label.
    /// </summary>
    public void m_IsShowGiftBtn()
    {

        int gift = m_Client.m_PublicWin.m_n20RMBGift[Random.Range(0, m_Client.m_PublicWin.m_n20RMBGift.Length)];

        m_nGiftTemplate = m_Client.m_GiftEemplateManger.GetTemplate(gift);
        UILabel uiLabel = m_GiftObj.GetComponentInChildren<UILabel>();
        uiLabel.text = m_nGiftTemplate.m_strName;

    }

    void m_About_CloseBt_Event(GameObject obj, int index)
    {
        SoundManger.m_playOneShot(Comm.SOUND_BTN, .5f);
        m_AboutWin.SetActive(false);
    }

    void m_Exchange_CloseBt_Event(GameObject obj, int index)
    {
        SoundManger.m_playOneShot(Comm.SOUND_BTN, .5f);
        m_ExchangeWin.SetActive(false);
    }

    private void m_ShowAboutInfo()
    {
        string info = m_Client.m_RunSdk.GetCompanyDesc();

        m_AboutWin.transform.Find("about").Find("info").GetComponent<UILabel>().text = info;
    }



    void m_Main_MoreBt_Event(GameObject obj, int index)
    {
        SoundManger.m_playOneShot(Comm.SOUND_BTN, .5f);

        m_Client.m_RunSdk.MoreGame();
    }
    /// <summary>
    /// Opens the redeem panel with the input and message labels cleared.
    /// </summary>
    void m_ShowExchangeWin_Event(GameObject obj, int index)
    {
        m_ExchangeWin.SetActive(true);

        m_ExchangeWin.transform.Find("exchange").Find("Input").Find("Label").GetComponent<UILabel>().text = string.Empty;
        m_ExchangeWin.transform.Find("exchange").Find("tips").GetComponent<UILabel>().text = string.Empty;
    }

    void m_Exchange_Event(GameObject obj, int index)
    {
        SoundManger.m_playOneShot(Comm.SOUND_BTN, .5f);
        string key = m_ExchangeWin.transform.Find("exchange").Find("Input").Find("Label").GetComponent<UILabel>().text;

        // A code must be exactly 9 characters, all ASCII letters or digits. Only then is it passed
        // to the SDK's Exchange.
        if (key.Length != 9)
        {
            m_ExchangeWin.transform.Find("exchange").Find("tips").GetComponent<UILabel>().text = "长度不符，请输入9位字母或数字";
        }
        else if(m_IsNumAndEnCh(key))
        {
            m_Client.m_RunSdk.Exchange(key);
        }
        else
        {
            m_ExchangeWin.transform.Find("exchange").Find("tips").GetComponent<UILabel>().text = "含有非字母或数字字符";
        }
    }

    bool m_IsNumAndEnCh(string input)
    {
        // The pattern is anchored and needs at least one character, and each character must be
        // A–Z, a–z or 0–9. "ABC12345!" fails on its last character.
        string pattern = @"^[A-Za-z0-9]+$";
        Regex regex = new Regex(pattern);
        return regex.IsMatch(input);
    }


    /// <summary>
    /// Ids above 900 are errors: 990–993 each get a message, and other error ids only clear the
    /// input. Ids 201–210 are gifts passed to ShowExchangeGift before the panel closes. Anything
    /// else is reported as the event not being open.
    /// </summary>
    public void m_ExchangeBack(int id)
    {
        //错误
        if (id > 900)
        {
            m_ExchangeWin.transform.Find("exchange").Find("Input").Find("Label").GetComponent<UILabel>().text = string.Empty;

            if (id == 990)
            {
                m_ExchangeWin.transform.Find("exchange").Find("tips").GetComponent<UILabel>().text = "该兑换码已被使用";
            }
            else if (id == 991)
            {
                m_ExchangeWin.transform.Find("exchange").Find("tips").GetComponent<UILabel>().text = "该兑换码已兑换过";
            }
            else if (id == 992)
            {
                m_ExchangeWin.transform.Find("exchange").Find("tips").GetComponent<UILabel>().text = "该兑换码无效";
            }
            else if (id == 993)
            {
                m_ExchangeWin.transform.Find("exchange").Find("tips").GetComponent<UILabel>().text = "兑换活动未开放";
            }
        }
        //礼包
        else if (id >= 201 && id <= 210)
        {
            Client.m_GetInstance().m_PublicWin.ShowExchangeGift(id);

            m_ExchangeWin.SetActive(false);
        }
        else
        {
            m_ExchangeWin.transform.Find("exchange").Find("Input").Find("Label").GetComponent<UILabel>().text = string.Empty;
            m_ExchangeWin.transform.Find("exchange").Find("tips").GetComponent<UILabel>().text = "兑换活动未开放";
        }
    }


    void m_Help_CloseBt_Event(GameObject obj, int index)
    {
        SoundManger.m_playOneShot(Comm.SOUND_BTN, .5f);
        m_HelpWin.SetActive(false);
    }



    void m_Main_Porperty_Event(GameObject obj, int index)
    {
        SoundManger.m_playOneShot(Comm.SOUND_BTN, .5f);
        m_Client.ShowPorpertyWindow();
    }

    void m_Main_Weapon_Event(GameObject obj, int index)
    {
        SoundManger.m_playOneShot(Comm.SOUND_BTN, .5f);
        m_Client.ShowWeaponWindow();
    }

    #endregion
}
