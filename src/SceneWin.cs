/*
 * Runs the race screen's HUD and controls. Start picks the chosen level, builds a "Map" root under
 * the client's scene root, loads the map prefab and four lane-path prefabs into it, creates the
 * Scene and hooks every button. FixedUpdate advances the Scene unless m_bIsPase is set. Update,
 * while the scene races, turns the left/right button state (m_nLeftRight) or low-pass-filtered
 * tilt into steering calls on m_Scene.m_MyMoto, and runs the timers for the reward panels, task
 * prompt and blood flash. m_ShowResultPanelInfo fills the end panel, and the exit, restart and
 * next handlers tear the map down and open other client windows.
 */
using UnityEngine;
using System.Collections;

public class SceneWin : MonoBehaviour
{
	/// <summary>
	/// Counts repeated presses of the same direction button inside the 0.2 s window kept by
	/// m_nSerialTime; it is cleared when the window lapses or the other button is pressed.
	/// </summary>
	public int m_nSerialCount = 0;
	public Client	m_Client;
	public GameObject m_Win;
	public GameObject m_MapObj;
	
	public bool m_bLeftMouseDown = false;
	public bool m_bRightMouseDown = false;
	
	/// <summary>
	/// Current steering request: 0 none, 1 left, 2 right, as read by m_ButtonDir and
	/// m_LineButtonDir.
	/// </summary>
	public int m_nLeftRight = 0;
	/// <summary>
	/// Last direction button pressed (1 left, 2 right); stays 0 until the first press.
	/// </summary>
	public int m_nLastButton = 0;
	public Transform m_LeftTransform;
	public Transform m_RightTransform;
	
	/// <summary>
	/// These three are set in Start from integer halves of the screen size; a 1280x720 screen gives
	/// m_nPos -264, m_nLeftPos -576 and m_nRightPos 576.
	/// </summary>
	public float	m_nPos;
	public float	m_nLeftPos;
	public float	m_nRightPos;
	public float	m_nTime;
	
	public Scene		m_Scene;
	
	UILabel	m_TimeLabel;
	UILabel m_GoldLabel;

	GameObject	m_RankInfo;
	UILabel	m_RankingLabel;
	GameObject m_KillInfo;
	UILabel	m_KillLabel;
	
	UILabel	m_DaoDanLabel;
	public UILabel m_NitrogenCount;
	
	UISprite m_BloodSprite;
	GameObject m_PaseWin;
	UISprite	m_ControlSprite;
	
	GameObject m_ResultWin;
	
	UILabel				m_LabelPrompt;
	
	GameObject m_HpBar;
	GameObject m_AiHpBar1;
	GameObject m_AiHpBar2;
	
	public LevelItem m_nLevelItem;
	public UISprite		m_AimSprte;
	/// <summary>
	/// While true, FixedUpdate skips m_Scene.Update, so the race is frozen; it is set by the pause
	/// button and by the out-of-stock gift offers.
	/// </summary>
	public bool m_bIsPase;
	
	void Awake()
	{
		// Awake registers this instance on the client before any Start runs; Start itself later
		// reads m_nLevelItem back through Client.m_GetInstance().m_SceneWin.
		m_Client = Client.m_GetInstance();
		m_Client.m_SceneWin = this;
	}
	// Use this for initialization
	void Start () 
	{		
		// The level is looked up by m_nChangerMapIndex, which must be a valid index into
		// m_lLevelItems.
		m_nLevelItem = m_Client.m_nPlayerBase.m_lLevelItems[m_Client.m_nPlayerBase.m_nChangerMapIndex];
		m_Client.m_Camera.transform.parent.gameObject.SetActive(true);
		m_Win = GameObject.Find("SceneWin");
		m_Client.m_MapObj = new GameObject();
		m_Client.m_MapObj.name = "Map";
		m_Client.m_MapObj.transform.parent = m_Client.m_SceneRoot.transform;
		m_Client.m_MapObj.transform.position = new Vector3(0,0,0);
		m_Client.m_MapObj.transform.localScale = new Vector3(1,1,1);
		
		// Screen.height/2 is integer division before the float conversion, so odd sizes drop the
		// half pixel.
		m_nPos = -Screen.height/2 + 96;
		m_nLeftPos = -Screen.width/2 + 64;
		m_nRightPos = Screen.width/2 - 64;

		m_LeftTransform = m_Win.transform.Find("BattleWin/Left");
		m_RightTransform = m_Win.transform.Find("BattleWin/Right");
		m_TimeLabel = m_Win.transform.Find("BattleWin/time").GetComponentInChildren<UILabel>();
		m_GoldLabel = m_Win.transform.Find("BattleWin/GoldInfo/text").GetComponentInChildren<UILabel>();
		
		m_RankInfo = m_Win.transform.Find("BattleWin/RankInfo").gameObject;
		m_RankingLabel = m_Win.transform.Find("BattleWin/RankInfo/text").GetComponentInChildren<UILabel>();

		m_KillInfo = m_Win.transform.Find("BattleWin/KillInfo").gameObject;
		m_KillLabel = m_Win.transform.Find("BattleWin/KillInfo/text").GetComponentInChildren<UILabel>();
		
		m_DaoDanLabel = m_Win.transform.Find("BattleWin/Missle").GetComponentInChildren<UILabel>();
		m_NitrogenCount = m_Win.transform.Find("BattleWin/Nitrogen").GetComponentInChildren<UILabel>();
		
		m_BloodSprite = m_Win.transform.Find("BattleWin/blood").GetComponent<UISprite>();
		
		m_PaseWin = m_Win.transform.Find("PasePanel").gameObject;
		m_ResultWin = m_Win.transform.Find("ResultPanel").gameObject;
		// The result frame, reward panel and task panel must be found here, before m_WinEvent
		// runs, because it attaches handlers to buttons under them.
		m_ResultPanel_Frame = m_ResultWin.transform.Find("Frame").gameObject;

		GetRewardPanel =  m_ResultWin.transform.Find("GetRewardPanel").gameObject ;
		
		GetRewardGold  = GetRewardPanel.transform.Find("gold").Find("Label").GetComponent<UILabel>();
		GetRewardExp  = GetRewardPanel.transform.Find("Exp").Find("Label").GetComponent<UILabel>();
		
		m_sliExperience = m_ResultPanel_Frame.transform.Find("ExpPanel").GetComponent<UISlider>();
		m_labLevel = m_ResultPanel_Frame.transform.Find("Level/value").GetComponent<UILabel>();
		m_labExpPercentage = m_ResultPanel_Frame.transform.Find("ExpPanel/ExpPercentage").GetComponent<UILabel>();
		
		m_NumberSprite = m_Win.transform.Find("Number").GetComponent<UISprite>();
		m_ControlSprite = m_Win.transform.Find("BattleWin/Mode").GetComponentInChildren<UISprite>();
		m_nTaskRewardWin = m_Win.transform.Find("TaskPanel").gameObject;
		m_LabelPrompt = m_Win.transform.Find("BattleWin/TaskPrompt").GetComponent<UILabel>();
		m_HpBar = m_Win.transform.Find("BattleWin/HpBar").gameObject;
		m_AiHpBar1 = m_Win.transform.Find("BattleWin/AiHpBar1").gameObject;
		m_AiHpBar2 = m_Win.transform.Find("BattleWin/AiHpBar2").gameObject;
		
		m_MissleDisable = m_Win.transform.Find("BattleWin/MissleDisable").gameObject;
		m_TargetBar = m_Win.transform.Find("BattleWin/target").gameObject;
		
		//新手引导
		if(Client.m_GetInstance().m_nPlayerBase.m_IsTutorial == 0 && Client.m_GetInstance().m_SceneWin.m_nLevelItem.m_nTemplate.m_nType == 4)
		{
			m_ControlSprite.gameObject.SetActive(false);
			
			Client.m_GetInstance().m_Tutorial.m_InitGame();
			Client.m_GetInstance().m_Tutorial.m_RegistListen(0,m_LeftTransform.Find("LeftBtn").gameObject);
			Client.m_GetInstance().m_Tutorial.m_RegistListen(20,m_RightTransform.Find("RightBtn").gameObject);
			Client.m_GetInstance().m_Tutorial.m_RegistListen(1,null);
			Client.m_GetInstance().m_Tutorial.m_RegistListen(2,m_Win.transform.Find("BattleWin/Nitrogen").gameObject);
			Client.m_GetInstance().m_Tutorial.m_RegistListen(4,null);
			Client.m_GetInstance().m_Tutorial.m_RegistListen(5,m_Win.transform.Find("BattleWin/Missle").gameObject);
			Client.m_GetInstance().m_Tutorial.m_RegistListen(3,null);
			Client.m_GetInstance().m_Tutorial.m_RegistListen(6,null);
			Client.m_GetInstance().m_Tutorial.m_Begin();
		}
			
		m_AimSprte = m_Win.transform.Find("Aim").GetComponent<UISprite>();
		m_AimSprte.transform.gameObject.SetActive(false);
		
		// Handlers are wired before the map loads; every referenced panel field is already
		// assigned above.
		m_WinEvent();
		// Prefab paths come from the level's map and lane path ids; map 3 with lane path 2 loads
		// "Perfabs/Map3" plus "Perfabs/Map3_2_Path1" to "_Path4", named "Path2_1" to "Path2_4".
		GameObject mapPrefab = Resources.Load("Perfabs/Map"+m_nLevelItem.m_GetMapId()) as GameObject;
		GameObject mapObj = Instantiate(mapPrefab) as GameObject;
		mapObj.transform.parent = m_Client.m_MapObj.transform;
		for(int i=0; i < 4; ++i)
		{
			GameObject pathPrefab = Resources.Load("Perfabs/Map"+m_nLevelItem.m_GetMapId()+"_"+m_nLevelItem.m_GetLanePathId()+"_Path"+(i+1)) as GameObject;
			GameObject pathObj = Instantiate(pathPrefab) as GameObject;
			pathObj.name = "Path"+m_nLevelItem.m_GetLanePathId()+"_"+(i+1);
			pathObj.transform.parent = m_Client.m_MapObj.transform;
		}
		
		// The Scene is created only after the map and paths are parented under m_Client.m_MapObj.
		m_Scene = new Scene();
		m_Scene.m_Create();
		
		m_bIsPase = false;
		m_bTask = false; 
		// (1/60)/0.045 gives a factor of about 0.37, the Lerp weight m_GravityDir applies each
		// frame.
		LowPassFilterFactor = AccelerometerUpdateInterval / LowPassKernelWidthInSeconds;
		m_PaseWin.SetActive(false);
		m_ResultWin.SetActive(false);
		
		m_NumberSprite.gameObject.SetActive(false);
		m_nTaskRewardWin.SetActive(false);
		m_LabelPrompt.gameObject.SetActive( false);
		m_ResultPanel_Frame.SetActive(true);
		GetRewardPanel.SetActive(false);
		
		// One entry per win condition; 0 means the mid-race prompt for that condition has not been
		// shown yet, 1 means m_TaskPrompt already announced it.
		m_nTaskPrompt = new int[m_nLevelItem.m_nTemplate.m_nWin_Conditions.Length];
		for(int i = 0; i< m_nTaskPrompt.Length; i++)
		{
				m_nTaskPrompt[i] = 0;
		}
		
		m_AiHpBar1.SetActive(false);
		m_AiHpBar2.SetActive(false);
		m_BloodSprite.gameObject.SetActive(false);
	}
	
	/// <summary>
	/// Attaches press handlers to the steering buttons and click handlers to the rest. Players
	/// still in the tutorial get no pause (Interrupt) button.
	/// </summary>
	void m_WinEvent()
	{
		m_LeftTransform.Find("LeftBtn").GetComponent<UIGameEvent>().onPress = m_Left_Event;
		m_Win.transform.Find("BattleWin/Missle").GetComponent<UIGameEvent>().onClick = m_Missle_Event;
		m_RightTransform.Find("RightBtn").GetComponent<UIGameEvent>().onPress = m_Right_Event;
		m_Win.transform.Find("BattleWin/Nitrogen").GetComponent<UIGameEvent>().onClick = m_Nitrogen_Event;
		
		GetRewardPanel.transform.Find("OkBtn").GetComponent<UIGameEvent>().onClick = m_ShowGetRewardPanel_Event;
		
		m_Win.transform.Find("BattleWin/Mode").GetComponent<UIGameEvent>().onClick = m_Mode_Event;
		m_Win.transform.Find("BattleWin/Interrupt").GetComponent<UIGameEvent>().onClick = m_SceneWind_InterruptBt_Event;
		
		m_PaseWin.transform.Find("continue").GetComponent<UIGameEvent>().onClick = m_PasuePanel_ContinueBt_Event;
		m_PaseWin.transform.Find("Exit").GetComponent<UIGameEvent>().onClick = m_PasusPanel_ExitBt_Event;
		
		m_ResultPanel_Frame.transform.Find("restart").GetComponent<UIGameEvent>().onClick = m_ResultPanel_RestartBt_Event;
		m_ResultPanel_Frame.transform.Find("exit").GetComponent<UIGameEvent>().onClick = m_ResultPanel_ExitBt_Event;
		m_ResultPanel_Frame.transform.Find("next").GetComponent<UIGameEvent>().onClick = m_ResultPanel_NextBt_Event;
		
		m_nTaskRewardWin.transform.Find("get").GetComponent<UIGameEvent>().onClick = m_Task_GetWardBt_Event;
		
		//新手引导
		if(Client.m_GetInstance().m_nPlayerBase.m_IsTutorial == 0)
		{
			m_Win.transform.Find("BattleWin/Interrupt").gameObject.SetActive(false);
		}
	}
	
	// Update is called once per frame
	void Update () 
	{
		// Sets the global shader LOD cap to 500 on every frame.
		Shader.globalMaximumLOD = 500;
		if(m_Scene != null && m_Scene.m_eStatus == SceneState.STATUS.RACE)
		{
			if(Comm.DIR_MODE == 0)
			{
				// m_nSerialTime is negative while idle; a repeated press sets it to 0, it counts
				// up here, and past 0.2 s it drops to -0.01 and clears the count. Left, left, left
				// within 0.2 s each gives a count of 1: the second press only opens the window.
				// The timer runs only while racing in button mode.
				if(m_nSerialTime >= 0)
				{
					if(m_nSerialTime <= 0.2f)
					{
						m_nSerialTime += Time.deltaTime;
					}
					else
					{					
						
						m_nSerialTime = -0.01f;
						m_nSerialCount = 0;
					}
				}
				// Camera type 0 uses the normal move calls and type 2 the line variants; any other
				// camera type gets no steering call from buttons.
				if(m_Scene.m_nCameraType == 0)	
				{
					m_ButtonDir();
				}
				else if(m_Scene.m_nCameraType == 2)
				{
					m_LineButtonDir();
				}
			}
			else
			{
				m_GravityDir();
			}
		}
		//玩家选择双倍或者获取礼品
		if(m_Scene != null && m_Scene.m_eStatus == SceneState.STATUS.END && m_GetReward_Time > 0 )
		{
			m_GetReward_Time -= Time.deltaTime;
			if(m_GetReward_Time <= 0)
			{
				if(m_GetReward_Type == 1)
				{
					m_SetGetRewardPanel(2);
				}
				else if(m_GetReward_Type == 2)		//发放礼包
				{
					m_ShowGift();
				}
				m_GetReward_Time = 0;
			}
		}
		
		// The Space key toggles between RACE, after printing the scene's debug output, and STOP.
		if ( Input.GetKeyDown(KeyCode.Space ) )
		{
			if ( m_Scene.m_eStatus == SceneState.STATUS.RACE )
			{
				m_Scene.m_DebugPrint();
				m_Scene.m_ChangeToStop();
			}
			else if ( m_Scene.m_eStatus == SceneState.STATUS.STOP )
			{
				m_Scene.m_ChangeToRace();
			}
		}
		
		// Hides the task prompt 2 s after m_TaskPrompt last reset m_fTaskTime.
		if ( m_bTask )
		{
			m_fTaskTime += Time.deltaTime;
			if ( m_fTaskTime >= 2 )
			{
				m_bTask = false;
				m_LabelPrompt.gameObject.SetActive( false );
			}
		}
		// The time is checked before it is added to, so the blood sprite goes away on the first
		// frame after at least 0.5 s have built up.
		if ( m_bBlood )
		{
			if ( m_fBloodTime >= 0.5f )
			{
				m_bBlood = false;
				m_fBloodTime = 0.0f;
				m_BloodSprite.gameObject.SetActive( false );
			}
			m_fBloodTime += Time.deltaTime;
		}
	}
	
	/// <summary>
	/// Called every racing frame, so with no button held the moto is put back to walking each
	/// frame.
	/// </summary>
	void m_ButtonDir()
	{
		if(m_nLeftRight == 1)
		{
			m_Scene.m_MyMoto.m_ChangeToMoveLeft();
		}
		else if(m_nLeftRight == 2)
		{
			m_Scene.m_MyMoto.m_ChangeToMoveRight();
		}
		else
		{
			m_Scene.m_MyMoto.m_ChangeToWalk();
		}
	}
	void m_LineButtonDir()
	{
		if(m_nLeftRight == 1)
		{
			m_Scene.m_MyMoto.m_ChangeToLineMoveLeft();
		}
		else if(m_nLeftRight == 2)
		{
			m_Scene.m_MyMoto.m_ChangeToLineMoveRight();
		}
		else
		{
			m_Scene.m_MyMoto.m_ChangeToLineWalk();
		}
	}
	/// <summary>
	/// State of the tilt low-pass filter; the factor is set in Start and again whenever tilt mode
	/// is switched on.
	/// </summary>
	private float LowPassFilterFactor;
	private float AccelerometerUpdateInterval = 1.0f / 60.0f;
	private float LowPassKernelWidthInSeconds = 0.045f;
	private Vector3 lowPassValue = Vector3.zero;
	
	/// <summary>
	/// Moves the filtered value toward the current acceleration by LowPassFilterFactor and steers
	/// on its x with a ±0.12 dead zone. From 0 with a tilt of -0.5, one frame gives about -0.185,
	/// which already steers left.
	/// </summary>
	void m_GravityDir()
	{
		lowPassValue = Vector3.Lerp(lowPassValue, Input.acceleration, LowPassFilterFactor);
		if(lowPassValue.x < -0.12f)
		{
			m_Scene.m_MyMoto.m_ChangeToMoveLeft();
		}
		else if(lowPassValue.x > 0.12f)
		{
			m_Scene.m_MyMoto.m_ChangeToMoveRight();
		}
		else
		{
			m_Scene.m_MyMoto.m_ChangeToWalk();
		}		
	}
	
	/// <summary>
	/// Starts negative so the first repeated press opens the window without counting.
	/// </summary>
	public float m_nSerialTime = -0.1f;
	
	
	/// <summary>
	/// Inside FixedUpdate Unity's Time.deltaTime reports the fixed step, so the Scene advances by
	/// fixed increments.
	/// </summary>
	void FixedUpdate()
	{
		if ( !m_bIsPase )
		{			
			if ( m_Scene != null )
				m_Scene.Update(Time.deltaTime);
		}
	}
	
	/// <summary>
	/// A press records repeat counting and steers left. A release falls back to right if that
	/// button is still held, so of two held buttons the last pressed one wins.
	/// </summary>
	public void m_Left_Event(GameObject obj, bool bPressed, int nIndex)
	{
		if ( bPressed )
		{
			if ( m_nLastButton == 1 )
			{
				if ( m_nSerialTime >= 0 )
				{
					m_nSerialCount++;
				}
				m_nSerialTime = 0;
			}
			else
			{
				m_nSerialCount = 0;
			}
			m_nLastButton = 1;
			
			m_bLeftMouseDown = true;					
			m_nLeftRight = 1;
		}
		else
		{
			m_bLeftMouseDown = false;
			if ( m_bRightMouseDown )
			{
				m_nLeftRight = 2;
			}
			else
			{
				m_nLeftRight = 0;
			}
		}
	}

	/// <summary>
	/// Mirror of m_Left_Event for the right button; a release returns steering to left while left
	/// is still held.
	/// </summary>
	public void m_Right_Event(GameObject obj, bool bPressed, int nIndex)
	{
		if ( bPressed )
		{
			if ( m_nLastButton == 2 )
			{
				if ( m_nSerialTime >= 0 )
				{
					m_nSerialCount++;
				}
				m_nSerialTime = 0;
			}
			else
			{
				m_nSerialCount = 0;
			}
			m_nLastButton = 2;
			
			m_bRightMouseDown = true;
			m_nLeftRight = 2;
		}
		else
		{
			m_bRightMouseDown = false;
			if ( m_bLeftMouseDown )
			{
				m_nLeftRight = 1;
			}
			else
			{
				m_nLeftRight = 0;
			}
		}
	}
				
	/// <summary>
	/// Available nitrogen is the stored item count in slot 3 plus the scene's in-race nitrogen. Use
	/// is ignored while a boost is already active and is charged through m_SetNitrogenCount(-1, 0).
	/// With none left, type 4 levels return quietly; others pause the race and show gift template 9
	/// with gift type 12.
	/// </summary>
	public void m_Nitrogen_Event(GameObject obj, int nIndex)
	{
		if(m_Scene.m_eStatus != SceneState.STATUS.RACE)
			return;
		
		SoundManger.m_playOneShot(Comm.SOUND_BTN,0.5f);
		
		int count = m_Client.m_nPlayerBase.m_nItemsCount[3] + m_Scene.m_nGameNitrogen;
		if (count > 0)
		{			
			if(!m_Scene.m_MyMoto.m_bNitrogenEnable)
			{
				m_Scene.m_MyMoto.NitrogenEnable();
	
				m_Scene.m_SetNitrogenCount(-1, 0);
			}
		}
		else 
		{
			Debug.LogError("氮气不够!");
			if(m_Scene.m_Template.m_nType == 4)
				return;
			
			m_bIsPase = true;
			
			m_Client.m_PublicWin.m_nGiftType = 12;
			m_Client.m_PublicWin.m_nGiftTemplate = m_Client.m_GiftEemplateManger.GetTemplate(9);
			m_Client.m_PublicWin.m_ShowGiftInfo();
		}
	}
	/// <summary>
	/// 领取奖励面包点击事件
	/// </summary>
	/// <param name='obj'>
	/// Object.
	/// </param>
	/// <param name='nIndex'>
	/// N index.
	/// </param>
	public void m_ShowGetRewardPanel_Event(GameObject obj, int nIndex)
	{
		// The next panel is not shown here; Update acts when the 0.3 s countdown runs out.
		GetRewardPanel.SetActive(false);
		m_GetReward_Time = 0.3f;
	}
	/// <summary>
	/// 设置领取奖励面板信息
	/// </summary>
	/// <param name='type'>
	/// Type.  1 金币 2 经验
	/// </param>
	public void m_SetGetRewardPanel( int type,int gold = 0,int exp = 0 )
	{
		// Any type other than 1 or 2 leaves the panel and m_GetReward_Type unchanged.
		if( type == 1 )
		{
			GetRewardPanel.transform.Find("tips").GetComponent<UILabel>().text = "金币可以升级摩托、购买武器道具。" ;
			GetRewardPanel.transform.Find("gold").gameObject.SetActive(true);
			GetRewardPanel.transform.Find("Exp").gameObject.SetActive(false);
			
			GetRewardPanel.SetActive(true);
			
			m_GetReward_Type = 1;
		}
		else if( type == 2 )
		{
			GetRewardPanel.transform.Find("tips").GetComponent<UILabel>().text = "摩托积累经验可以免费升级。";
			
			GetRewardPanel.transform.Find("gold").gameObject.SetActive(false);
			GetRewardPanel.transform.Find("Exp").gameObject.SetActive(true);
			
			GetRewardPanel.SetActive(true);
			
			m_GetReward_Type = 2;
		}
	}
	
	/// <summary>
	/// Missiles available are the stored slot 0 count plus m_Scene.GameMissile. With none left,
	/// type 4 levels return, others pause and offer gift template 16 with gift type 11.
	/// </summary>
	public void m_Missle_Event(GameObject obj, int nIndex)
	{
		if(m_Scene.m_eStatus != SceneState.STATUS.RACE)
			return;
		
		SoundManger.m_playOneShot(Comm.SOUND_BTN,0.5f);
		
		if (m_Client.m_nPlayerBase.m_nItemsCount[0] + m_Scene.GameMissile > 0)
		{			
			m_Scene.m_MyMoto.m_ChangeToSecondAttackMissile();
		}
		else
		{
			if(m_Scene.m_Template.m_nType == 4)
				return;
			
			Debug.LogError("导弹数量不够!");
			
			m_bIsPase = true;
			
			m_Client.m_PublicWin.m_nGiftType = 11;
			m_Client.m_PublicWin.m_nGiftTemplate = m_Client.m_GiftEemplateManger.GetTemplate(16);
			m_Client.m_PublicWin.m_ShowGiftInfo();
		}
	}
	/// <summary>
	/// Comm.DIR_MODE is static, so the choice carries over beyond this screen. Switching to tilt
	/// seeds lowPassValue with the current acceleration, so the filter does not start from an old
	/// reading.
	/// </summary>
	public void m_Mode_Event(GameObject obj, int nIndex)
	{
		SoundManger.m_playOneShot(Comm.SOUND_BTN,0.5f);
		
		if(Comm.DIR_MODE == 0)
		{
			Comm.DIR_MODE = 1;
			lowPassValue = Input.acceleration;
			LowPassFilterFactor = AccelerometerUpdateInterval / LowPassKernelWidthInSeconds;	
			m_ControlSprite.spriteName = "battle_chuping";
		}
		else
		{
			Comm.DIR_MODE = 0;
			m_ControlSprite.spriteName = "battle_zhongli";
		}
		m_ForwardBtnShow();
	}
	//向前点击赛道显示参数
	void m_ForwardBtnShow()
	{
		// Tilt mode hides the whole left group but only the button inside the right group.
		if(Comm.DIR_MODE == 1)
		{
			m_LeftTransform.gameObject.SetActive(false);
			m_RightTransform.Find("RightBtn").gameObject.SetActive(false);
		}
		else
		{
			m_LeftTransform.gameObject.SetActive(true);
			m_RightTransform.Find("RightBtn").gameObject.SetActive(true);	

		}
	}
	public void m_Reset_Event(GameObject obj, int nIndex)
	{
		m_Scene.m_MyMoto.m_ChangeToReset();
	}
	
	/// <summary>
	/// Shared teardown: destroys the map root with its paths, clears iTweenPath, hides the camera
	/// rig and restores the public HUD and menu music. Tutorial players go to the main window,
	/// others to the property window.
	/// </summary>
	public void m_Battle_Exit()
	{
		SoundManger.m_PlaySound();
		SoundManger.m_playOneShot(Comm.SOUND_BTN,0.5f);
		
		Destroy(m_Client.m_MapObj);
		iTweenPath.Clear();
		
		m_Client.m_Camera.transform.parent.gameObject.SetActive(false);
		
		if(Client.m_GetInstance().m_nPlayerBase.m_IsTutorial == 0)
		{
			m_Client.ShowMainWindow();
		}
		else
		{
			m_Client.ShowPorpertyWindow();
		}
		m_Client.m_PublicWin.m_ShowPublic(true);		
		SoundManger.m_playMusic(Comm.SOUND_BG,true,0.5f);
	}
	
	public void m_SceneWind_InterruptBt_Event(GameObject obj, int index)
	{
		SoundManger.m_playOneShot(Comm.SOUND_BTN,0.5f);
		// Pausing freezes the simulation and pauses every sound channel;
		// m_PasuePanel_ContinueBt_Event reverses this.
		m_bIsPase = true;
		m_PaseWin.SetActive(true);
		
		SoundManger.PauseAnotherMusic();
		SoundManger.m_pauseMusic();
		SoundManger.m_PaseSound();
	}
	
	/// <summary>
	/// 设置HP（血量）信息
	/// </summary>
	/// <param name='value'>
	/// Value.
	/// </param>
	public void m_SetHpBar( float value )
	{
		// value is a fraction; only negatives are clamped to 0. The label truncates, so 0.756
		// shows "75%".
		m_HpBar.transform.Find("hp").GetComponent<UISprite>().fillAmount = value >= 0? value:0;
		m_HpBar.transform.Find("text").GetComponent<UILabel>().text = ( value >= 0? (int)( value*100 ):0).ToString() + "%";
	}
	/// <summary>
	/// 设置AI的hp（血量）是否显示
	/// </summary>
	/// <param name='index'>
	/// Index.
	/// </param>
	/// <param name='isVisible'>
	/// Is visible.
	/// </param>
	public void m_SetAiHpBarVisible( int index,bool isVisible )
	{
		// Only indices 1 and 2 exist; other values are ignored here and in the two setters below.
		if( index == 1 )
		{
			m_AiHpBar1.SetActive( isVisible );
		}
		else if( index == 2 )
		{
			m_AiHpBar2.SetActive( isVisible );
		}
	}
	
	/// <summary>
	/// 设置显示AI的hp(血量)
	/// </summary>
	/// <param name='index'>
	/// Index.
	/// </param>
	/// <param name='value'>
	/// Value.
	/// </param>
	public void m_SetAiHpBar( int index,float value )
	{
		if( index == 1 )
		{
			m_AiHpBar1.transform.Find("hp").GetComponent<UISprite>().fillAmount = value >= 0? value:0;
		}
		else if( index == 2 )
		{
			m_AiHpBar2.transform.Find("hp").GetComponent<UISprite>().fillAmount = value >= 0? value:0;
		}
	}
	/// <summary>
	/// 设置AI HP(血量)显示位置
	/// </summary>
	/// <param name='index'>
	/// Index.
	/// </param>
	/// <param name='pos'>
	/// Position.
	/// </param>
	public void m_SetAiHpBarPos( int index,Vector3 pos )
	{
		if( index == 1 )
		{
			m_AiHpBar1.transform.position = pos;
		}
		else if( index == 2 )
		{
			m_AiHpBar2.transform.position = pos;
		}
	}
	/// <summary>
	/// Update血量显示状态
	/// </summary>
	/// <returns>
	/// The AI hp bar visible.
	/// </returns>
	public int m_UpdateAiHpBarVisible()
	{
		// Picks bar 2 when bar 1 is already shown, otherwise bar 1, shows it and returns the
		// index. If both are shown, 2 is returned again.
		int index = 0;
		if( m_AiHpBar1.activeSelf)
		{
			index = 2;
		}
		else
		{
			index = 1;
		}
		m_SetAiHpBarVisible(index,true);
		
		return index;
	}
	/// <summary>
	/// 更新场景信息
	/// </summary>
	public void m_UpdateSceneInfo()
	{
		// Gold shown is ten times item slot 1; 7 collected shows "70". Type 1 shows rank over AI
		// count plus one (rank 2 with 3 AIs shows "2/4"), type 2 kills over m_nKill_Num[2], type 3
		// the race time.
		m_GoldLabel.text = (m_Scene.m_MotoGetItems[ 1 ] * 10).ToString();
		if ( m_Scene.m_Template.m_nType == 1 )
		{
			m_RankingLabel.text = m_Scene.m_nRank.ToString() + "/" + (m_Scene.m_Template.m_nAimoto_List.Length + 1);
		}
		else if ( m_Scene.m_Template.m_nType == 2 )
		{
			m_KillLabel.text = m_Scene.m_nKill_Num.ToString() + "/" + m_Scene.m_Template.m_nKill_Num[2].ToString();
		}
		else if ( m_Scene.m_Template.m_nType == 3 )
		{
			m_TimeLabel.text = m_GetFlotString(m_Scene.m_fCurrenTime);
		}
	}
	public void m_ShowSceneCircle()
	{
		
	}
	/// <summary>
	/// 显示导弹数量
	/// </summary>
	public void m_ShowMissileCount()
	{
		// Same sum as the check in m_Missle_Event.
		m_DaoDanLabel.text = ( m_Client.m_nPlayerBase.m_nItemsCount[(int)Comm.ITEMTYPE.TYPE_MISSILE] + m_Scene.GameMissile).ToString();
	}
	/// <summary>
	/// 显示氮气数量
	/// </summary>
	public void m_ShowNitrogenCount()
	{
		m_NitrogenCount.text = ( m_Client.m_nPlayerBase.m_nItemsCount[(int)Comm.ITEMTYPE.TYPE_NITROGEN] + m_Scene.m_nGameNitrogen).ToString();
	}

	/// <summary>
	/// 初始化场景信息
	/// </summary>
	public void m_InitSceneInfo()
	{
		// Sets which HUD groups each level type shows: rank for type 1, kills for type 2, timer
		// for type 3, and no target bar for type 4. The HP bar is hidden only for type 1.
		m_ShowMissileCount();
		m_ShowNitrogenCount();
		m_ShowSceneCircle();
		
		m_GoldLabel.text = (m_Scene.m_MotoGetItems[ 1 ]*10).ToString();

		
		if ( m_Scene.m_Template.m_nType == 1 )
		{
			m_RankInfo.SetActive( true );
			m_KillInfo.SetActive( false );
			m_MissleDisable.SetActive( true );
			m_TimeLabel.gameObject.SetActive( false );
			m_TargetBar.SetActive( true );
			
			m_TargetBar.transform.Find("text").GetComponent<UILabel>().text = "目标:获得前三名到达终点";
			m_HpBar.SetActive( false );

			
			m_RankingLabel.text = m_Scene.m_nRank.ToString() + "/" + (m_Scene.m_Template.m_nAimoto_List.Length + 1);
		}
		else if ( m_Scene.m_Template.m_nType == 2 )
		{
			m_RankInfo.SetActive( false );
			m_KillInfo.SetActive( true );
			m_MissleDisable.SetActive( false );
			m_TimeLabel.gameObject.SetActive( false );
			m_TargetBar.SetActive( true );
			
			m_TargetBar.transform.Find("text").GetComponent<UILabel>().text = "目标:击退" + m_Scene.m_Template.m_nKill_Num[2].ToString() + "人到达终点";
			m_HpBar.SetActive( true );

			m_KillLabel.text = m_Scene.m_nKill_Num.ToString() + "/" + m_Scene.m_Template.m_nKill_Num[2].ToString();

		}
		else if ( m_Scene.m_Template.m_nType == 3 )
		{			
			m_RankInfo.SetActive( false );
			m_KillInfo.SetActive( false );
			m_MissleDisable.SetActive( false );
			m_TimeLabel.gameObject.SetActive( true );
			m_TargetBar.SetActive( true );
			
			m_TargetBar.transform.Find("text").GetComponent<UILabel>().text = "目标:" +  m_Scene.m_Template.m_nLimit_Time[2].ToString() + "秒到达终点";
			m_HpBar.SetActive(true);

			m_TimeLabel.text = m_GetFlotString(m_Scene.m_fCurrenTime);
		}
		else if ( m_Scene.m_Template.m_nType == 4 )
		{
			m_RankInfo.SetActive( false );
			m_KillInfo.SetActive( false );
			m_MissleDisable.SetActive( false );
			m_TimeLabel.gameObject.SetActive( false );
			m_TargetBar.SetActive( false );
			m_HpBar.SetActive(true);
		}
	}
	/// <summary>
	/// 暂停面板 继续点击 事件
	/// </summary>
	private void m_PasuePanel_ContinueBt_Event( GameObject obj , int index)
	{
		SoundManger.m_PlaySound();
		SoundManger.m_playOneShot(Comm.SOUND_BTN,0.5f);
		m_PaseWin.SetActive(false);
		m_bIsPase = false;
		
		// Resumes the race and restarts the scene music and the looping engine sound at their own
		// volumes.
		SoundManger.m_playMusic(Comm.SOUND_SCENEBG,true,0.3f);
		SoundManger.m_playAnotherMusic(Comm.SOUND_MOTO,true,1f);
	}
	
	public void m_ShowResultPanelInfo()
	{
		// Hides the battle HUD and fills the result frame. The rank label text depends on level
		// type and win, and type 3 also lists the three time limits in condition1.
		m_ResultWin.SetActive( true );
		
		m_Win.transform.Find("BattleWin").gameObject.SetActive(false);
		int gold = 0 ;
		string str = string.Empty;
		UILabel label = m_ResultPanel_Frame.transform.Find("Rank").GetComponent<UILabel>();
		if ( m_Scene.m_Template.m_nType == 1 )
		{
			if ( m_Scene.m_bWin )
			{
				label.text = "[ffffff]排名:[6699ff]第 [00ff00]" + m_Scene.m_nRank + " [6699ff]名";
			}
			else
			{
				label.text = "[ff0000]排名:第 [00ff00]" + m_Scene.m_nRank + " [ff0000]名，请再接再厉";
			}
		}
		else if ( m_Scene.m_Template.m_nType == 2 )
		{
			if ( m_Scene.m_bWin )
			{
				label.text = "[6699ff]恭喜您完成[00ff00]" + m_Scene.m_nKill_Num.ToString() + "[6699ff]个击杀";
			}
			else
			{
				int kill_Num = m_Scene.m_Template.m_nKill_Num[2] - m_Scene.m_nKill_Num;
				
				if ( kill_Num > 0 )
				{
					label.text = "[ff0000]还差[00ff00]" + kill_Num.ToString() + "[ff0000]个击杀，请再接再厉";
				}
				else
				{
					// Reached when the level was lost though the kill target was met.
					label.text = "请再接再厉" ;
				}
			}
		}
		else if ( m_Scene.m_Template.m_nType == 3 )
		{
			if ( m_Scene.m_bWin )
			{
				label.text = "[ffffff]排名:[6699ff]第 [00ff00] " + m_Scene.m_nRank + " [6699ff]名";
				label = m_ResultPanel_Frame.transform.Find("condition1").GetComponent<UILabel>();
				
				str = "[ff0000]第一名[00ff00]" + Comm.GetTimeString(m_Scene.m_Template.m_nLimit_Time[0]) + "\n";
				str = str + "[ff0000]第二名[00ff00]" + Comm.GetTimeString(m_Scene.m_Template.m_nLimit_Time[1]) + "\n";
				str = str + "[ff0000]第三名[00ff00]" + Comm.GetTimeString(m_Scene.m_Template.m_nLimit_Time[2]);
				
				label.text = str;
			}
			else
			{
				label.text = "[ff0000](真遗憾，您未获得名次)";
				
				label = m_ResultPanel_Frame.transform.Find("condition1").GetComponent<UILabel>();
				
				str = "[ff0000]第一名[00ff00]" + Comm.GetTimeString(m_Scene.m_Template.m_nLimit_Time[0]) + "\n";
				str = str + "[ff0000]第二名[00ff00]" + Comm.GetTimeString(m_Scene.m_Template.m_nLimit_Time[1]) + "\n";
				str = str + "[ff0000]第三名[00ff00]" + Comm.GetTimeString(m_Scene.m_Template.m_nLimit_Time[2]);
				
				label.text = str;
			}
		}
		else if ( m_Scene.m_Template.m_nType == 4 )
		{
			label.text = "[ffffff]排名:[6699ff]第 [00ff00]1 [6699ff]名";
		}
		
		if ( m_Scene.m_bWin )
		{
			
			m_ResultPanel_Frame.transform.Find( "win").gameObject.SetActive( true ); 
			m_ResultPanel_Frame.transform.Find( "fail").gameObject.SetActive( false ); 
		}
		else
		{
			m_ResultPanel_Frame.transform.Find( "win").gameObject.SetActive( false ); 
			m_ResultPanel_Frame.transform.Find( "fail").gameObject.SetActive( true ); 
		}
		
		UISprite sprite = null;
		
	
		// Star child "2 - i" is lit when rank - i <= 1. Rank 1 lights children 2, 1 and 0, rank 2
		// lights 1 and 0, rank 3 only 0, and rank 4 or more lights none.
		for( int i = 0; i < 3; i++ )
		{
			sprite = m_ResultPanel_Frame.transform.Find("Star").Find( (2- i).ToString() ).GetComponent<UISprite>();
			
			if( m_Scene.m_nRank - i <= 1 )
			{
				sprite.spriteName = "battle_star_1";
			}
			else
			{
				sprite.spriteName = "battle_star_2";
			}
		}

		if( m_Scene.m_bWin )
		{
			m_ResultPanel_Frame.transform.Find("Star").Find("light").gameObject.SetActive(true);
		}
		else
		{
			m_ResultPanel_Frame.transform.Find("Star").Find("light").gameObject.SetActive(false);
		}			

		// Each condition is [item index, count, check type]. Type 0 passes when at least count
		// items were gathered, type 1 when fewer than count were, type 2 when deaths do not exceed
		// count. When conditions exist this text replaces whatever the type 3 branch wrote to
		// condition1.
		if ( m_nLevelItem.m_nTemplate.m_nWin_Conditions.Length > 0 )
		{
			m_nTaskFlag = new int[m_nLevelItem.m_nTemplate.m_nWin_Conditions.Length];
			label = m_ResultPanel_Frame.transform.Find("condition1").GetComponent<UILabel>();
			
			str = string.Empty;
			
			for ( int i = 0; i<m_nLevelItem.m_nTemplate.m_nWin_Conditions.Length; i++ )
			{
				int itemind = m_nLevelItem.m_nTemplate.m_nWin_Conditions[i][0];
				int itemcount = m_nLevelItem.m_nTemplate.m_nWin_Conditions[i][1];
				int checktype = m_nLevelItem.m_nTemplate.m_nWin_Conditions[i][2];
				string colortag = string.Empty;
				string resulttext = string.Empty;
				if ( checktype == 0 )
				{
					if ( m_Scene.m_MotoGetItems[itemind] < itemcount )
					{
						colortag = "[ff0000]";
						resulttext = "(失败)";
						m_nTaskFlag[i] = 0;
					}
					else
					{
						colortag = "[00ff00]";
						resulttext = "(完成)";
						m_nTaskFlag[i] = 1;
					}
				}
				else if ( checktype == 1 )
				{
					if ( m_Scene.m_MotoGetItems[itemind] >= itemcount )
					{
						colortag = "[ff0000]";
						resulttext = "(失败)";
						m_nTaskFlag[i] = 0;
					}
					else
					{
						colortag = "[00ff00]";
						resulttext = "(完成)";
						m_nTaskFlag[i] = 1;
					}
				}
				else if ( checktype == 2 )
				{
					if ( m_Scene.m_MyMoto.m_nDieCount > itemcount )
					{
						colortag = "[ff0000]";
						resulttext = "(失败)";
						m_nTaskFlag[i] = 0;
					}
					else
					{
						colortag = "[00ff00]";
						resulttext = "(完成)";
						m_nTaskFlag[i] = 1;
					}
				}
				
				
				str = str + colortag + m_nLevelItem.m_nTemplate.m_strTask_Des[i] + resulttext + "\n";
			}
			label.text = str;
		}
				
		label = m_ResultPanel_Frame.transform.Find("time").GetComponent<UILabel>();
		label.text = "[ffffff]完成时间: [6699ff]" + m_GetFlotString(m_Scene.m_fCurrenTime);
		
		// Rank bonus uses integer division: an award of 100 gives 100, 66 or 33 for the three rank
		// constants and 0 for any other rank.
		switch ( m_Scene.m_nRank )
		{
		case Comm.RANK_LEVEL_ONE:
			gold = m_Scene.m_Template.m_nAwardgold;
			break;
		case Comm.RANK_LEVEL_TWO:
			gold = m_Scene.m_Template.m_nAwardgold * 2 / 3;
			break;
		case Comm.RANK_LEVEL_THREE:
			gold = m_Scene.m_Template.m_nAwardgold / 3;
			break;
		}
		
		if ( m_Scene.m_bWin )
		{
			SoundManger.m_playOneShot(Comm.SOUND_SUCESS,1.0f);
			// The next button shows only when another level follows the current index.
			if ( m_Client.m_nPlayerBase.m_nChangerMapIndex < m_Client.m_nPlayerBase.m_lLevelItems.Count-1)
			{
				m_ResultPanel_Frame.transform.Find("next").gameObject.SetActive(true);
			}
			else
			{
				m_ResultPanel_Frame.transform.Find("next").gameObject.SetActive(false);
			}
			
			// Experience is applied on wins only, before the bar below reads the moto's level and
			// experience.
			m_Client.m_nPlayerBase.SetMoteLevel( m_Scene.m_Template.m_nExp );
			
			//设置领取经验面板的信息
			GetRewardExp.text = m_Scene.m_Template.m_nExp.ToString();
			GetRewardGold.text = m_Scene.m_MotoGetItems[ 1 ]*10 + "+" + gold + "[00ff00](排名奖励)";
		}
		else
		{
			SoundManger.m_playOneShot(Comm.SOUND_FAIL,1.0f);
		
			m_ResultPanel_Frame.transform.Find("next").gameObject.SetActive(false);
			
			GetRewardExp.text = "1";
			GetRewardGold.text = m_Scene.m_MotoGetItems[ 1 ]*10 + "";
		}
		
		// The gold panel always opens first; Update then chains to the experience panel and the
		// gift.
		m_SetGetRewardPanel( 1,m_Scene.m_MotoGetItems[1] * 10 + gold,m_Scene.m_Template.m_nExp );
		
		//显示经验条
		int motoid = m_Client.m_nPlayerBase.m_nCurrentMotoIndex ;
		int currlevel = m_Client.m_nPlayerBase.m_lMotaItmes[motoid].m_nLevel ;
		int currexp = m_Client.m_nPlayerBase.m_lMotaItmes[motoid].m_nExperience ;
		// The maximum level is the number of upgrade thresholds plus one; 4 thresholds give level
		// 5.
		int maxlevel = m_Client.m_nPlayerBase.m_lMotaItmes[motoid].m_nTemplate.m_nExp_Update.Length + 1 ;	//最大等级

		m_labLevel.text = currlevel.ToString() + "/" + maxlevel.ToString();
		if( currlevel >= maxlevel )
		{
			m_sliExperience.value = 1;
			m_labExpPercentage.text =  "--/--"  ;
		}
		else
		{
			// The threshold for the current level is at index level - 1; level 2 with 30 of 120
			// gives 0.25 and "30/120".
			int maxexp = m_Client.m_nPlayerBase.m_lMotaItmes[motoid].m_nTemplate.m_nExp_Update[ currlevel - 1 ];
			m_sliExperience.value = (float)currexp / (float)maxexp ;
			m_labExpPercentage.text =  currexp.ToString() + "/" + maxexp.ToString()  ;
		}
		
		m_nTaskIndex = 0;
		m_ShowTaskReward();
		
		// Tutorial players can only leave, so restart and next are hidden.
		if ( Client.m_GetInstance().m_nPlayerBase.m_IsTutorial == 0)
		{
			m_ResultPanel_Frame.transform.Find("restart").gameObject.SetActive(false);
			m_ResultPanel_Frame.transform.Find("next").gameObject.SetActive(false);
		}
	}
	
	/// <summary>
	/// Shows each condition's prompt at most once, when its result becomes known mid-race. Type 0
	/// reports success when reached, type 1 failure when reached, type 2 failure once deaths exceed
	/// the count. Resetting m_fTaskTime restarts the 2 s hide timer in Update.
	/// </summary>
	public void m_TaskPrompt()
	{
		for ( int i = 0; i<m_nLevelItem.m_nTemplate.m_nWin_Conditions.Length; i++ )
		{
			if ( m_nTaskPrompt[i] == 1 )
			{
				continue;
			}
			
			int itemind = m_nLevelItem.m_nTemplate.m_nWin_Conditions[i][0];
			int itemcount = m_nLevelItem.m_nTemplate.m_nWin_Conditions[i][1];
			int checktype = m_nLevelItem.m_nTemplate.m_nWin_Conditions[i][2];
			
			if ( checktype == 0 )
			{
				if ( m_Scene.m_MotoGetItems[itemind] >= itemcount )
				{
					m_LabelPrompt.gameObject.SetActive( true );
					
					m_LabelPrompt.text = "[00FF00]" + m_nLevelItem.m_nTemplate.m_strTask_Des[i] + "(成功)";
					m_nTaskPrompt[i] = 1;
					m_bTask = true;
					m_fTaskTime = 0;
				}
			}
			else if ( checktype == 1 )
			{
				if ( m_Scene.m_MotoGetItems[itemind] >= itemcount )
				{
					m_LabelPrompt.gameObject.SetActive( true );
					m_LabelPrompt.text = "[FF0000]" + m_nLevelItem.m_nTemplate.m_strTask_Des[i] + "(失败)";
					m_nTaskPrompt[i] = 1;
					m_bTask = true;
					m_fTaskTime = 0;
				}
			}
			else if ( checktype == 2 )
			{
				if ( m_Scene.m_MyMoto.m_nDieCount > itemcount )
				{
					m_LabelPrompt.gameObject.SetActive( true );
					m_LabelPrompt.text = "[FF0000]" + m_nLevelItem.m_nTemplate.m_strTask_Des[i] + "(失败)";
					m_nTaskPrompt[i] = 1;
					m_bTask = true;
					m_fTaskTime = 0;
				}
			}
		}
	}
	
	/// <summary>
	/// Coroutine that hides the prompt label after two seconds of scaled time.
	/// </summary>
	private IEnumerator TaskPromptCancle()
	{
		yield return new WaitForSeconds(2.0f);
		m_LabelPrompt.gameObject.SetActive( false );
		Debug.Log("关闭");
	}
	
	private void m_ShowTaskReward( )
	{
	}
	
	private void m_Task_GetWardBt_Event(GameObject obj, int index)
	{
		// Moves to the next task reward entry before showing it.
		m_nTaskIndex++;
		m_ShowTaskReward();
	}
	
	/// <summary>
	/// Ids 1 to 6 add count to item slot id - 1, 7 goes through m_UseGold and 8 through
	/// UsePhysical. All three save calls run for any id, including an unknown one.
	/// </summary>
	private void m_SaveReward(int id, int count)
	{
		if ( id == 1 )
		{
			m_Client.m_nPlayerBase.m_nItemsCount[0] += count;
		}
		else if ( id == 2 )
		{
			m_Client.m_nPlayerBase.m_nItemsCount[1] += count;
		}
		else if ( id == 3 )
		{
			m_Client.m_nPlayerBase.m_nItemsCount[2] += count;
		}
		else if ( id == 4 )
		{
			m_Client.m_nPlayerBase.m_nItemsCount[3] += count;
		}
		else if ( id == 5 )
		{
			m_Client.m_nPlayerBase.m_nItemsCount[4] += count;
		}
		else if ( id == 6 )
		{
			m_Client.m_nPlayerBase.m_nItemsCount[5] += count;
		}
		else if ( id == 7 )
		{
			m_Client.m_nPlayerBase.m_UseGold(count);
		}
		else if ( id == 8 )
		{
			m_Client.m_nPlayerBase.UsePhysical(count,1);
		}
		m_Client.m_nPlayerBase.SavePhysiclMax();
		m_Client.m_nPlayerBase.SaveCurrency();
		m_Client.m_nPlayerBase.SaveItemCount();
	}
	
	//胜利退出
	private void m_ResultPanel_ExitBt_Event(GameObject obj, int index)
	{
		// Leaving the result panel also marks the tutorial finished, in memory and in the
		// "moto_tutroial_index" PlayerPrefs key.
		m_Battle_Exit();
		if(Client.m_GetInstance().m_nPlayerBase.m_IsTutorial == 0)
		{
			Client.m_GetInstance().m_nPlayerBase.m_IsTutorial = 1;
			PlayerPrefs.SetInt("moto_tutroial_index",1);
		}
	}
	
	//胜利重新开始
	private void m_ResultPanel_RestartBt_Event(GameObject obj, int index)
	{
		// Same teardown as m_Battle_Exit, but it opens the buy-item window and leaves the map
		// index unchanged, so the same level is replayed.
		SoundManger.m_playOneShot(Comm.SOUND_BTN,0.5f);
		Destroy(m_Client.m_MapObj);
		iTweenPath.Clear();
		
		m_Client.m_Camera.transform.parent.gameObject.SetActive(false);
		
		m_Client.ShowBuyItemWindow();
	
		m_Client.m_PublicWin.m_ShowPublic(true);
		SoundManger.m_playMusic(Comm.SOUND_BG,true,0.5f);
	}
	
	private void m_ResultPanel_NextBt_Event(GameObject obj, int index)
	{
		SoundManger.m_playOneShot(Comm.SOUND_BTN,0.5f);
		Destroy(m_Client.m_MapObj);
		iTweenPath.Clear();
		
		// Points the client at the level after the one just played before opening the buy-item
		// window.
		m_Client.m_nCurrentMapIndex = m_Client.m_nPlayerBase.m_nChangerMapIndex +1;
		m_Client.m_Camera.transform.parent.gameObject.SetActive(false);
		m_Client.ShowBuyItemWindow();
		
		m_Client.m_PublicWin.m_ShowPublic(true);
		SoundManger.m_playMusic(Comm.SOUND_BG,true,0.5f);
	}

	/// <summary>
	/// 退出场景
	/// </summary>
	/// <param name='ojb'>
	/// Object.
	/// </param>
	/// <param name='index'>
	/// Index.
	/// </param>
	private void m_PasusPanel_ExitBt_Event(GameObject ojb , int index)
	{
		SoundManger.m_StopAnotherMusic();

		// Leaving from the pause panel calls UsePhysical with the negated Comm.PHYSICL_REDUCE,
		// saves and refreshes the currency display, and stops the tutorial before the shared exit.
		m_Client.m_nPlayerBase.UsePhysical(-Comm.PHYSICL_REDUCE,1);
		m_Client.m_nPlayerBase.SaveCurrency();
		m_Client.m_PublicWin.m_ShowCurrency();
		
		Client.m_GetInstance().m_Tutorial.m_Stop();
		m_Battle_Exit();
	}
	
	void m_ShowGift()
	{
        // No gift is shown when the SDK's popup order is 0. The level template id then picks the
        // offer; in many branches m_GetDateType() == 1 picks the 17/18 pair, otherwise 19/20. Id 3
        // offers only on a win, and ids outside 1 to 19 show nothing.
        if ( m_Client.m_RunSdk.GetPopupOrder() == 0 )
        {
            return;
        }
		int id = m_nLevelItem.m_nTemplate.m_nId;
		if ( id == 1 )
		{
			if( m_Client.m_PublicWin.m_GetDateType() == 1 )
			{
				m_ShowRandomGift( 17,18 );
			}else
			{
				m_ShowRandomGift( 19,20 );
			}
		}
		else if ( id == 2 )
		{
			if( m_Client.m_RunSdk.GetOneClickBuy() == 1)
			{
				if( m_Client.m_PublicWin.m_GetDateType() == 1 )
				{
					m_ShowRandomGift( 17,18 );
				}else
				{
					m_ShowRandomGift( 19,20 );
				}
			}
			else
			{
				m_ShowGift( 2 );
			}
		}
		else if ( id == 3 )
		{
			if( m_Scene.m_bWin)
			{
				m_ShowGift( 4 );
			}
		}
		else if ( id == 4 )
		{
			if( m_Client.m_PublicWin.m_GetDateType() == 1 )
			{
				m_ShowRandomGift( 17,18 );
			}else
			{
				m_ShowRandomGift( 19,20 );
			}
		}
		else if ( id == 5 )
		{
			
			if( m_Scene.m_bWin)
			{
				m_ShowGift( 3 );
			}
			else
			{
				m_ShowGift( 13 );
			}
		}
		else if ( id == 6 )
		{
			if( m_Client.m_PublicWin.m_GetDateType() == 1 )
			{
				m_ShowRandomGift( 17,18 );
			}else
			{
				m_ShowRandomGift( 19,20 );
			}
		}
		else if ( id == 7 )
		{
			if( m_Client.m_PublicWin.m_GetDateType() == 1 )
			{
				m_ShowRandomGift( 17,18 );
			}else
			{
				m_ShowRandomGift( 19,20 );
			}
		}
		
		else if ( id == 8 || id == 11 || id == 14 || id == 17)
		{
			
			m_ShowGift( 4 );
		}
		else if (  id == 9 || id == 12 || id == 15 || id == 18 )
		{
			
			m_ShowRandomGift( 19,20 );
		}
		else if (  id == 10 || id == 13 || id == 16 || id == 19 )
		{
			
			m_ShowRandomGift( 19,20 );
		}
	}
	
	public void m_ShowGift(int giftId)
	{
		m_Client.m_PublicWin.m_nGiftTemplate = m_Client.m_GiftEemplateManger.GetTemplate( giftId );
		m_Client.m_PublicWin.m_ShowGiftInfo();
	} 
	
	/// <summary>
	/// 随机显示礼包
	/// </summary>
	/// <param name='giftId1'>
	/// Gift id1.
	/// </param>
	/// <param name='giftId2'>
	/// Gift id2.
	/// </param>
	public void m_ShowRandomGift(int giftId1,int giftId2)
	{
		// Range(0,100) yields 0 to 99, so giftId1 is picked for 51 to 99 (49 values) and giftId2
		// for 0 to 50 (51 values).
		int nradom = UnityEngine.Random.Range(0,100);
        int nid = nradom > 50? giftId1 : giftId2; 
		m_Client.m_PublicWin.m_nGiftTemplate = m_Client.m_GiftEemplateManger.GetTemplate( nid );
		m_Client.m_PublicWin.m_ShowGiftInfo();
        
	}
	
	/// <summary>
	/// 设置显示血花，屏幕震动
	/// </summary>
	public void m_ShowBoold()
	{
		// Update clears the flag and hides the sprite after about 0.5 s.
		m_bBlood = true;
		m_BloodSprite.gameObject.SetActive( true );
	}
	
	public static string m_GetFlotString( float fTime )
	{
		string strText = string.Empty;
		// Rounds to hundredths, then builds two-digit minutes and seconds and adds the last three
		// characters of the F2 text. 75.456 becomes 75.46, then "01:", then "01:15", then ".46",
		// giving "01:15.46".
		fTime = Mathf.Floor(fTime * 100f + 0.5f) / 100f;
		
		int second = (int)fTime/60;
		if ( second < 10 )
		{
			strText = strText + "0" + second + ":";
		}
		else
		{
			strText = strText + second + ":";
		}
		
		second = (int)fTime%60;
		if ( second < 10 )
		{
			strText = strText + "0" + second;
		}
		else
		{
			strText = strText + second;
		}
		
		string temp = fTime.ToString("F2");
		
		strText = strText + temp.Substring(temp.Length - 3,3);
		return strText;
	}
	
	private GameObject m_MissleDisable;
	private GameObject m_TargetBar;
		
	private bool m_bTask;
	
	//任务
	private int[] m_nTaskFlag;
	private int m_nTaskIndex;
	private int[] m_nTaskPrompt;
	private float m_fTaskTime;
	public GameObject m_nTaskRewardWin;
	
	//血溅
	private bool m_bBlood;
	private float m_fBloodTime;
	
	public UISprite m_NumberSprite;
	
	
	//经验条UI
	public UILabel m_labLevel ;
	public UISlider m_sliExperience ;
	public UILabel m_labExpPercentage ;
	
	public GameObject m_ResultPanel_Frame ;			//胜利面板
	
	/// <summary>
	/// 领取奖励面板
	/// </summary>
	public GameObject GetRewardPanel ;
	public UILabel GetRewardGold ;
	public UILabel GetRewardExp ;
	/// <summary>
	/// 领取奖励类型 0 不显示 1 加金币 2 加经验
	/// </summary>
	public int m_GetReward_Type = 0 ;
	/// <summary>
	/// 领取奖励时间设置
	/// </summary>
	public float m_GetReward_Time = 0 ;
}
