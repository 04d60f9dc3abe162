/*
 * Runs two guided tutorials over registered UI objects that share m_StepCount, m_Dic, the dialog
 * window and the Finger pointer. The in-game part (steps 0 to 6) needs m_InitGame, then
 * m_RegistListen calls, then m_Begin; Logic then polls the bike's z position against m_stamps,
 * pauses the scene and highlights the step's object, and a click advances the step. The menu part
 * (steps 30 to 38) is click driven: m_SetMainTutorial clones a registered button so the
 * highlighted copy still runs its original handler, then m_ClickMainCB shows the next hint or
 * ends.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class UITutorial : MonoBehaviour 
{

	/// <summary>
	/// In-game steps 0 to 7 index m_text and m_stamps; 20 is only the m_Dic key of the right turn
	/// button shown with step 0.
	/// </summary>
	public		const	int	TUTORIAL_LEFTROTATE_EVENT = 0;			//转弯
	public		const	int TUTORIAL_RIGHTROTATE_EVENT = 20;		//转弯
	public		const	int TUTORIAL_NITROGENGET_EVENT = 1;		//氮气获得
	public		const	int TUTORIAL_NITROGENUSE_EVENT = 2;		//氮气使用
	public		const	int TUTORIAL_NPC_EVENT = 3;				//Npc加速
	public		const	int TUTORIAL_MISSILEGET_EVENT = 4;		//导弹获得
	public		const	int TUTORIAL_MISSILEUSE_EVENT = 5;		//导弹使用
	public		const	int TUTORIAL_MEDICAL_EVENT = 6;			//医疗包
	public		const	int TUTORIAL_ENDGAMING_EVENT = 7;		//游戏结束
	
	/// <summary>
	/// Menu steps; m_StepCount minus 30 indexes m_maintext and m_Info.
	/// </summary>
	public		const	int	TUTORIAL_BUYMOTO_EVENT = 30;		//购买摩托
	public		const	int TUTORIAL_GOTOWEAPON_EVENT = 31;		//进入武器
	public		const	int TUTORIAL_EQUINWEAPON_EVENT = 32;	//装备武器
	public		const	int TUTORIAL_BACKMAIN_EVENT = 33;		//返回主界面
	public		const	int TUTORIAL_GOTOGAME_EVENT = 34;		//进入游戏
	public		const	int TUTORIAL_END_EVENT = 35;			//结束引导
	
	public		const	int TUTORIAL_GOTOUPDATE_EVENT = 36;		//进入升级
	public		const	int TUTORIAL_UPDATE_EVENT = 37;			//进行升级
	public		const	int TUTORIAL_ENDALL_EVENT = 38;			//完成
	
	/// <summary>
	/// Active shows the current step once, InActive waits for the z threshold, and Idle waits for a
	/// click.
	/// </summary>
	enum State
	{
		Active,
		InActive,
		Idle,
	}
	/// <summary>
	/// Dialog layout for a menu step: Dir picks the panel and text side, Width the frame size, and
	/// Pos the dialog position.
	/// </summary>
	public	 struct Info
	{
		public int Dir;
		public Vector3 Pos;
		public int Width;
		
		public  Info(int dir,int width,Vector3 pos){
			this.Dir = dir;
			this.Width = width;
			this.Pos = pos;
		}
	}
	
	Client m_Client;
	
	public GameObject BtnBgObj;
	public GameObject Finger;  
	
	GameObject m_targetObj;
	GameObject m_targetRightObj;
	public	 int m_StepCount;
	int m_PosIndex;
	UIGameEvent.VoidDelegate m_MainEvent;
	/// <summary>
	/// Registered objects keyed by step constant; every step reached needs an entry, since the
	/// Dictionary indexer throws KeyNotFoundException for a missing key.
	/// </summary>
	Dictionary<int,GameObject> 	m_Dic;
	/// <summary>
	/// Finger positions, used in order by m_Copy through m_PosIndex across both tutorials.
	/// </summary>
	Vector3[] m_posArray = new Vector3[]{ new Vector3(110,-130,0),new Vector3(379,-160,0),
		new Vector3(-213,-119,0),new Vector3(-320,180,0), new Vector3(110,-130,0), new Vector3(360,-130,0),
		new Vector3(-170,-140,0),new Vector3(240,-140,0),new Vector3(-296,75,0),new Vector3(20,-100,0)};
	
	/// <summary>
	/// Z threshold for each in-game step; for example, step 0 waits for z &gt;= 108 and step 1 for
	/// z &gt;= 444.
	/// </summary>
	float[] m_stamps = new float[]{108,444,452,700,898,906,1384,100000};
	/// <summary>
	/// One hint for each in-game step 0..6; step 7 is never shown because m_ClickCB stops Logic
	/// once the step passes 6.
	/// </summary>
	string[] m_text = new string[]{ "按住下侧左右方向按钮，向左右转向" ,"获取氮气可以自主加速","点击下侧加速按钮使用氮气加速",
		                           "接近对手对其发起攻击","获取导弹后可以自主发射攻击对手","点击下侧导弹按钮发射导弹",
	                               "获取医疗包可以恢复生命"};
	
	string[] m_maintext = new string[]{ "购买摩托","进入武器界面，购买武器","点击购买按钮，购买武器，购买后会自动装备上哦",
		                                "返回主界面，是时候开始游戏了","体验暴力摩托",string.Empty,
										"点击强化，进入升级界面","点击升级，强化属性","恭喜您完成教程"};
	
	/// <summary>
	/// Eight entries, for menu steps 30 to 37; step 38 places its dialog directly.
	/// </summary>
	Info[] m_Info = new Info[]{new Info(1,300,new Vector3(-25,0,0)),new Info(1,446,new Vector3(-25,0,0)),new Info(1,446,new Vector3(-25,200,0)),
		new Info(1,446,new Vector3(-25,0,0)),new Info(1,300,new Vector3(-25,0,0)),new Info(1,446,new Vector3(-25,0,0)),
	new Info(1,446,new Vector3(-25,0,0)),new Info(1,446,new Vector3(-25,200,0))};
	
	UITutorial.State m_state;
	
	void Awake()
	{
		this.gameObject.SetActive (false);
		// Saved menu step, defaulting to 30 (buy bike).
		m_StepCount = PlayerPrefs.GetInt("moto_tutroial",TUTORIAL_BUYMOTO_EVENT);
		m_PosIndex = PlayerPrefs.GetInt("moto_tutroial_pos",0);
		m_Client = Client.m_GetInstance();
	}
	
	public void m_InitGame(){
		// Skipped once the tutorial flag is 1 or the level template type is not 4; m_Begin and
		// m_Stop use the same guard.
		if(Client.m_GetInstance().m_nPlayerBase.m_IsTutorial == 1 || Client.m_GetInstance().m_SceneWin.m_nLevelItem.m_nTemplate.m_nType != 4)
			return;
		this.gameObject.SetActive(true);
		m_StepCount = 0;
		m_state = State.InActive;
		BtnBgObj.SetActive(false);
		// A fresh dictionary for m_RegistListen; the object is hidden again until m_Begin.
		m_Dic = new Dictionary<int, GameObject>();
		this.gameObject.SetActive(false);
		CancelInvoke("Logic");
	}
	
	public void m_InitMain(){
		// Runs once: any existing m_Dic, including one from m_InitGame, makes it return.
		if(m_Dic != null)
			return;
		m_Dic = new Dictionary<int, GameObject>();
		this.gameObject.SetActive(true);
		BtnBgObj.SetActive(false);
		m_StepCount = PlayerPrefs.GetInt("moto_tutroial",TUTORIAL_BUYMOTO_EVENT);
	}
	
	public void m_SetMainTutorial(int index){
		if(Client.m_GetInstance().m_nPlayerBase.m_IsTutorialUpdate == 1)
			return;
		BtnBgObj.SetActive(true);
		// Example: at step 31 the index is 1, giving m_maintext[1] and m_Info[1] (Dir 1, Width
		// 446, Pos (-25,0,0)).
		int tempIndex = m_StepCount - TUTORIAL_BUYMOTO_EVENT;
		m_OpenDialogWin(m_maintext[m_StepCount - TUTORIAL_BUYMOTO_EVENT],m_Info[tempIndex].Pos,m_Info[tempIndex].Dir);
		Client.m_GetInstance().m_DialogWin.m_SetFrameSize(m_Info[tempIndex].Dir,m_Info[tempIndex].Width);
		// Saves the real button's handler before cloning so SetMainEvent can attach it to the
		// copy.
		m_MainEvent = m_Dic[index].GetComponent<UIGameEvent>().onClick;
		m_Copy(m_Dic[index]);
		// The step advances before the click, so m_ClickMainCB sees the following step.
		m_StepCount++;
		StartCoroutine(SetMainEvent(0.1f));
	}
	
	public void m_Begin(){
		if(Client.m_GetInstance().m_nPlayerBase.m_IsTutorial == 1 || Client.m_GetInstance().m_SceneWin.m_nLevelItem.m_nTemplate.m_nType != 4)
			return;
		// The interval is the frame time at this call and stays fixed for all later repeats.
		InvokeRepeating("Logic",0.0f,Time.deltaTime);
		this.gameObject.SetActive(true);
	}
	
	public void m_Stop(){
		if(Client.m_GetInstance().m_nPlayerBase.m_IsTutorial == 1 || Client.m_GetInstance().m_SceneWin.m_nLevelItem.m_nTemplate.m_nType != 4)
			return;
		CancelInvoke("Logic");
		m_Dic.Clear();
	}
	
	public void m_RegistListen(int key,GameObject obj){
		// Dictionary.Add throws on a duplicate key, so each key can be registered only once per
		// init.
		m_Dic.Add(key, obj);
	}
	
	void Logic(){
		switch(m_state){
			case State.Active:
				// Switching to Idle makes the step show only once; m_ClickCB returns the state to
				// InActive.
				m_Tutoring(m_Dic[m_StepCount]);
				m_state = State.Idle;
				break;
			case State.InActive:
				if(Client.m_GetInstance().m_SceneWin.m_Scene.m_MyMoto.m_Obj.transform.position.z >=
					m_stamps[m_StepCount])
					m_state = State.Active; 		
				break;
			case State.Idle:
				break;
		}	
	}
	
	void m_Tutoring(GameObject obj){
		// Pauses the scene while the hint is up; m_ClickCB unpauses it.
		Client.m_GetInstance().m_SceneWin.m_bIsPase = true;
		switch(m_StepCount){
			case TUTORIAL_LEFTROTATE_EVENT:
				m_OpenDialogWin(m_text[m_StepCount],new Vector3(100,160,0),1);
				Client.m_GetInstance().m_DialogWin.m_SetFrameSize(1,446);
				m_Copy(obj);
				// Step 0 also clones the right turn button by hand, without m_Copy, so that copy
				// takes no Finger position and its scale tween ping-pongs.
				m_targetRightObj = Instantiate(m_Dic[TUTORIAL_RIGHTROTATE_EVENT]) as GameObject;
				m_targetRightObj.transform.parent = m_Dic[TUTORIAL_RIGHTROTATE_EVENT].transform.parent;
				m_targetRightObj.transform.position = m_Dic[TUTORIAL_RIGHTROTATE_EVENT].transform.position;
				m_targetRightObj.transform.rotation = m_Dic[TUTORIAL_RIGHTROTATE_EVENT].transform.rotation;
				m_targetRightObj.transform.localScale = m_Dic[TUTORIAL_RIGHTROTATE_EVENT].transform.localScale;
				// Position and rotation are set under the original parent before reparenting, so
				// the copy keeps its world pose over the real button.
				m_targetRightObj.transform.parent = this.gameObject.transform;
				UIWidget[] widgets1 = m_targetRightObj.GetComponentsInChildren<UIWidget>(true);
				// Depth is raised by one so the copy draws above the original.
				for (int i = 0; i < widgets1.Length; i++)
					widgets1[i].depth++;
				TweenScale tweenRightScale = m_targetRightObj.AddComponent<TweenScale>();
				tweenRightScale.from = new Vector3(1,1,1);
				tweenRightScale.to = new Vector3(1.3f,1.3f,1.3f);
				tweenRightScale.style = UITweener.Style.PingPong;
				tweenRightScale.PlayForward();
			
				break;
			case TUTORIAL_NITROGENGET_EVENT:
				m_OpenDialogWin(m_text[m_StepCount],new Vector3(100,160,0),1);
				// Steps 1, 3, 4 and 6 clone nothing: they reset the bike's rotation, move it to a
				// fixed point, set camera type 6 and show only the background button, whose click
				// advances the step.
				BtnBgObj.SetActive(true);
				Client.m_GetInstance().m_SceneWin.m_Scene.m_MyMoto.m_Obj.transform.rotation = Quaternion.identity;
				Client.m_GetInstance().m_SceneWin.m_Scene.m_MyMoto.m_Obj.transform.position = new Vector3(995,
					Client.m_GetInstance().m_SceneWin.m_Scene.m_MyMoto.m_Obj.transform.position.y,440);
				Client.m_GetInstance().m_SceneWin.m_Scene.m_SetCameraType(6,0);
				break;
			case TUTORIAL_NITROGENUSE_EVENT:
				m_OpenDialogWin(m_text[m_StepCount],new Vector3(100,160,0),1);
				m_Copy(obj);
				break;
			case TUTORIAL_NPC_EVENT:
				m_OpenDialogWin(m_text[m_StepCount],new Vector3(100,160,0),1);
				BtnBgObj.SetActive( true);
				Client.m_GetInstance().m_SceneWin.m_Scene.m_MyMoto.m_Obj.transform.rotation = Quaternion.identity;
				Client.m_GetInstance().m_SceneWin.m_Scene.m_MyMoto.m_Obj.transform.position = 
					GameObject.Find("Map/5000").transform.position + new Vector3(1,0,-8);
				Client.m_GetInstance().m_SceneWin.m_Scene.m_SetCameraType(6,0);
				break;
			case TUTORIAL_MEDICAL_EVENT:
				m_OpenDialogWin(m_text[m_StepCount],new Vector3(100,160,0),1);
				BtnBgObj.SetActive( true);
				Client.m_GetInstance().m_SceneWin.m_Scene.m_MyMoto.m_Obj.transform.rotation = Quaternion.identity;
				Client.m_GetInstance().m_SceneWin.m_Scene.m_MyMoto.m_Obj.transform.position = new Vector3(994,
					Client.m_GetInstance().m_SceneWin.m_Scene.m_MyMoto.m_Obj.transform.position.y,1380);
				Client.m_GetInstance().m_SceneWin.m_Scene.m_SetCameraType(6,0);
				break;
			case TUTORIAL_MISSILEGET_EVENT:
				Client.m_GetInstance().m_SceneWin.m_Scene.m_MyMoto.m_Obj.transform.rotation = Quaternion.identity;
				Client.m_GetInstance().m_SceneWin.m_Scene.m_MyMoto.m_Obj.transform.position = new Vector3(994,
					Client.m_GetInstance().m_SceneWin.m_Scene.m_MyMoto.m_Obj.transform.position.y,896);
				Client.m_GetInstance().m_SceneWin.m_Scene.m_SetCameraType(6,0);
				m_OpenDialogWin(m_text[m_StepCount],new Vector3(100,160,0),1);
				BtnBgObj.SetActive( true);
				break;
			case TUTORIAL_MISSILEUSE_EVENT:
				m_OpenDialogWin(m_text[m_StepCount],new Vector3(100,160,0),1);
				m_Copy(obj);
				break;
			default:
				m_OpenDialogWin(m_text[m_StepCount],new Vector3(100,160,0),1);
				m_Copy(obj);
				break;
		}
		
		// Click handlers are attached only after 0.5 s, so clicks before then do not advance the
		// step.
		StartCoroutine(SetEvent(0.5f));
	}
	
	void m_OpenDialogWin(string text,Vector3 pos,int dir = 1){
		Client.m_GetInstance().m_DialogWin.m_SetObjActive(true);
		Client.m_GetInstance().m_DialogWin.m_SetPos(pos);
		Client.m_GetInstance().m_DialogWin.m_SetPanelVisibility(dir);
		Client.m_GetInstance().m_DialogWin.m_SetText(dir,text);
	}
	
	public void m_Copy(GameObject obj){
		// Clones obj in place under this tutorial object, points the Finger at the next m_posArray
		// entry and scales the clone from 1 to 1.3.
		m_targetObj = Instantiate(obj) as GameObject;
		m_targetObj.transform.parent = obj.transform.parent;
		m_targetObj.transform.position = obj.transform.position;
		m_targetObj.transform.rotation = obj.transform.rotation;
		m_targetObj.transform.localScale = obj.transform.localScale;
		m_targetObj.transform.parent = this.gameObject.transform;
		Finger.SetActive(true);
		Finger.transform.localPosition = m_posArray[m_PosIndex];
		// Positions 3 and 8 keep the sprite unflipped; every other position flips it vertically.
		if(m_PosIndex == 3 || m_PosIndex == 8)
			Finger.GetComponent<UISprite>().flip = UIBasicSprite.Flip.Nothing;
		else
			Finger.GetComponent<UISprite>().flip = UIBasicSprite.Flip.Vertically;
		// Advances once per copy, so copies across both tutorials must not exceed the ten entries.
		m_PosIndex++;
		UIWidget[] widgets = m_targetObj.GetComponentsInChildren<UIWidget>(true);
		for (int i = 0; i < widgets.Length; i++)
			widgets[i].depth++;
		TweenScale tweenScale = m_targetObj.AddComponent<TweenScale>();
		tweenScale.from = new Vector3(1,1,1);
		tweenScale.to = new Vector3(1.3f,1.3f,1.3f);
		tweenScale.PlayForward();
		
		BtnBgObj.SetActive(true);
	}
	
	IEnumerator SetEvent(float time){
		yield return new WaitForSeconds(time);
		// Assignment replaces any existing handler on the background, whereas SetMainEvent adds
		// handlers.
		BtnBgObj.GetComponent<UIGameEvent>().onClick = m_ClickCB;
		
		// A destroyed earlier clone compares equal to null under Unity's equality, so steps that
		// clone nothing skip this block.
		if(m_targetObj != null || m_targetRightObj != null)
		{
			// The copy's own handler is replaced, so the original button's action does not run;
			// m_ClickCB applies the step's effect itself.
			UIGameEvent temp = m_targetObj.GetComponentInChildren<UIGameEvent>();
			if(temp != null)
				temp.onClick = m_ClickCB;
			
			if(m_targetRightObj != null)
			{
				UIGameEvent temp2 = m_targetRightObj.GetComponentInChildren<UIGameEvent>();
				if(temp2 != null)
					temp2.onClick = m_ClickCB;
			}
		}
	}
	
	IEnumerator SetMainEvent(float time){
		yield return new WaitForSeconds(time);
		if(m_targetObj != null)
		{
			UIGameEvent temp = m_targetObj.GetComponentInChildren<UIGameEvent>();
			if(temp != null){
				if(m_MainEvent != null)
					temp.onClick += m_MainEvent;
				
				temp.onClick += m_ClickMainCB;
			}
		}
	}
	
	void m_ClickCB(GameObject obj,int index){
		Object.Destroy(m_targetObj);
		
		// The step is still the one just shown: step 2 enables nitrogen and calls
		// m_SetNitrogenCount(-1,0), and step 5 switches to the missile attack.
		if(m_StepCount == TUTORIAL_NITROGENUSE_EVENT)
		{
			m_Client.m_SceneWin.m_Scene.m_MyMoto.NitrogenEnable();
			m_Client.m_SceneWin.m_Scene.m_SetNitrogenCount(-1,0);
		}
		else if(m_StepCount == TUTORIAL_MISSILEUSE_EVENT)
		{
			m_Client.m_SceneWin.m_Scene.m_MyMoto.m_ChangeToSecondAttackMissile();
		}
		
		m_StepCount++;
		BtnBgObj.SetActive(false);
		Finger.SetActive(false);
		Client.m_GetInstance().m_SceneWin.m_bIsPase = false;
		Client.m_GetInstance().m_DialogWin.m_SetObjActive(false);
		// Back to InActive, so the next step waits for its own z threshold.
		m_state = State.InActive;
		
		if(m_targetRightObj != null)
		{
			Destroy(m_targetRightObj);
			m_targetRightObj = null;
		}
	
		// After step 6's click the step is 7: polling stops and registrations are cleared, ending
		// the in-game tutorial.
		if(m_StepCount > 6){
			m_targetObj = null;
			m_Dic.Clear();
			CancelInvoke("Logic");
			BtnBgObj.SetActive(false);
		}
	}
	
	void m_ClickMainCB(GameObject obj,int index){
		BtnBgObj.SetActive(false);
		Finger.SetActive(false);
		Client.m_GetInstance().m_DialogWin.m_SetObjActive(false);
		Object.Destroy(m_targetObj);
		// At steps 32, 34 and 37 the click ends here, and no next hint is shown from this path.
		if(m_StepCount == TUTORIAL_EQUINWEAPON_EVENT || m_StepCount ==  TUTORIAL_GOTOGAME_EVENT
			|| m_StepCount == TUTORIAL_UPDATE_EVENT)
			return;
		else if(m_StepCount == TUTORIAL_END_EVENT)
			m_Close(null,1);
		else if(m_StepCount == TUTORIAL_ENDALL_EVENT)
		{
			BtnBgObj.SetActive(true);
			// A background click now runs m_Close and then m_OpenGift, in that order.
			BtnBgObj.GetComponent<UIGameEvent>().onClick = m_Close;
			BtnBgObj.GetComponent<UIGameEvent>().onClick += m_OpenGift;
			m_OpenDialogWin(m_maintext[m_StepCount - TUTORIAL_BUYMOTO_EVENT],new Vector3(0,200,0),1);
			// The final step also sets the update flag, which makes m_SetMainTutorial return
			// early, and saves it in PlayerPrefs.
			Client.m_GetInstance().m_nPlayerBase.m_IsTutorialUpdate = 1;
			PlayerPrefs.SetInt("moto_tutroialupdate_index",1);
		}
		else 
			m_SetMainTutorial(m_StepCount);
	}
	
	void m_Close(GameObject obj,int index){
		// Resets the step only in memory; the saved menu step is not written here.
		m_StepCount = 0;
		Client.m_GetInstance().m_DialogWin.m_SetObjActive(false);
		this.gameObject.SetActive(false);
	}
	
	void m_OpenGift(GameObject obj,int index)
	{
		// The gift is shown only when GetPopupOrder returns 1; m_RunSdk must be set here, because
		// this path does not check it for null.
		if(m_Client.m_RunSdk.GetPopupOrder() == 1)
		{
			m_Client.m_PublicWin.m_nGiftTemplate = m_Client.m_GiftEemplateManger.GetTemplate(18);
			m_Client.m_PublicWin.m_ShowGiftInfo();
		}
	}
}
