/*
 * Runs the game client as a scene singleton. Awake fixes app-wide settings. Start loads the
 * template managers and player data, then the loading, shared, dialog, prompt, main, tutorial and
 * revive windows under the UI anchor. Full-screen panels are swapped through m_ShowWindow. Each
 * Show*Window method pairs a panel with a script component named by string, and removes the
 * previous one recorded in m_strCurrentScriptName. Update watches for a double Escape press and
 * counts frames per real second.
 */
using UnityEngine;
using System;
using System.Collections;

public class Client : MonoBehaviour
{
    /// <summary>
    /// Looks up the Client in the scene on first use and caches it. If none exists, it logs an
    /// error and returns null.
    /// </summary>
    public static Client m_GetInstance()
    {
        if (!m_Instance)
        {
            m_Instance = FindObjectOfType(typeof(Client)) as Client;
            if (!m_Instance)
            {
                Debug.LogError("Main单例失败");
            }
        }
        return m_Instance;
    }

    private static Client m_Instance = null;

    public RunSdk m_RunSdk = null;
    public Camera m_Camera = null;
    public Camera m_UiCamera = null;
    public GameObject m_UiAnchor = null;
    public float m_nRatio = 0.0f;
    public Camera m_SceneCamera = null;

    /// <summary>
    /// 随即函数必须用它，不得使用系统提供的
    /// </summary>
    public System.Random m_Random = new System.Random();

    public GameObject m_SceneRoot = null;
    public GameObject m_MapObj = null;
    public UnityEngine.Light m_DirectionalLight = null;
    public float m_nLeft = 0.0f, m_nTop = 0.0f;

    public float m_nEscape = 0.0f;
    public int m_nEscapeCount = 0;

    public GameObject m_CurrentWindow = null;
    public string m_strCurrentScriptName = string.Empty;
    //窗口对象
    public MainWin m_MainWin = null;
    public SceneWin m_SceneWin = null;
    public PromptWin m_PromptWin = null;
    public UIPublicWin m_PublicWin = null;
    public UiMapWin m_MapWin = null;
    public MotoChangeWin m_MotoChangeWin = null;
    public UiBuyItemWin m_BuyItemWin = null;
    public GameObject m_LoadWin = null;
    public UIProperty m_PropertyWin = null;
    public UIWeapon m_WeaponWin = null;
    public UiDialog m_DialogWin = null;
    public UITutorial m_Tutorial = null;
    public UIRevive m_ReviveWin = null;
    

    //模板对象
    public RoadTemplateManager m_RoadTemplateManager = null;
    public ItemTemplateManager m_ItemManager = null;
    public MotoTemplateManager m_MotoTemplateManager = null;
    public GiftTemplateManager m_GiftEemplateManger = null;

    //金钱
    public int m_nGoldCount = 0;
    public int m_nNitrogenCount = 0;

    public int m_nCurrentMapIndex = 0;


    //加载模式
    public PlayerBase m_nPlayerBase = null;

    private float m_fLastTime;
    public int m_nFPS;
    public int m_nCount;

    private Client()
    {
    }

    public void Awake()
    {
        Application.runInBackground = true;
        Screen.sleepTimeout = SleepTimeout.NeverSleep;
		Application.targetFrameRate = 30;
        //场景原始节点
        m_SceneRoot = GameObject.Find("Scene Root");


    }

    // Use this for initialization
    void Start()
    {
        m_Camera = GameObject.Find("Main Camera").GetComponent<Camera>();
        // The camera is looked up before its parent is deactivated because GameObject.Find skips
        // inactive objects; m_Camera keeps the reference.
        m_Camera.transform.parent.gameObject.SetActive(false);
        m_DirectionalLight = m_SceneRoot.transform.Find("Directional light").GetComponent<UnityEngine.Light>();

        
        GameObject ui = GameObject.Find("UI Root");
        UIRoot uiRoot = ui.GetComponent<UIRoot>();
        // This is the ratio of UI units to pixels. Example: an active height of 720 on a 2560 by
        // 1440 screen gives 0.5. Then m_nLeft = -640 and m_nTop = (720 - 316.8) * 0.5 = 201.6,
        // which are the left edge and a point 22% below the top edge in UI coordinates.
        m_nRatio = (float)uiRoot.activeHeight / (float)Screen.height;
        //获得场景分辨率对应坐标
        m_nLeft = -Screen.width * 0.5f * m_nRatio;
        m_nTop = (Screen.height * 0.5f - Screen.height * 0.22f) * m_nRatio;
        m_UiAnchor = GameObject.Find("Anchor");
        m_UiCamera = GameObject.Find("Camera").GetComponent<UnityEngine.Camera>();



        //加载模板

        m_RoadTemplateManager = new RoadTemplateManager();
        m_RoadTemplateManager.m_Create();
        m_ItemManager = new ItemTemplateManager();
        m_ItemManager.m_Create();
        m_MotoTemplateManager = new MotoTemplateManager();
        m_MotoTemplateManager.m_Create();
        m_GiftEemplateManger = new GiftTemplateManager();
        m_GiftEemplateManger.m_Create();
        m_nPlayerBase = new PlayerBase();
        m_nPlayerBase.Init();

        //添加加载窗口的shape层,然后显示主窗口对象

        m_LoadWin = m_LoadWindow("LoadPanel");
        SetLoadingWindow(0);

        m_LoadWindow("UIPublicPanel");
        m_LoadWindow("DialogPanel");//启动对话框窗口
        // m_AddOtherScript does not record the name, so these scripts stay on the anchor when the
        // main panel changes.
        m_AddOtherScript("UIPublicWin");
        m_AddOtherScript("UiDialog");//启动对话框脚本
        m_LoadWindow("PromptWin");
        m_AddOtherScript("PromptWin");

        //加载主窗口
        m_ShowWindow("MainPanel");
        m_AddScript("MainWin");
        m_Tutorial = m_LoadWindow("TutorialPanel").GetComponent<UITutorial>();


        m_ReviveWin = m_LoadWindow("RevivePanel").GetComponent<UIRevive>();



    }

    void Update()
    {

        if (Input.GetKeyDown(KeyCode.Escape))
        {
            m_nEscapeCount++;
        }


        // The 1.5 s window starts with the first press. A second press inside it calls ExitGame
        // and shows the exit window when that returns 0. After 1.5 s without one, the count and
        // timer reset.
        if (m_nEscapeCount > 0)
        {
            m_nEscape += Time.deltaTime;

            if (m_nEscape < 1.5f)
            {

                if (m_nEscapeCount >= 2)
                {
                    if (m_RunSdk.ExitGame() == 0)
                    {
                        m_PublicWin.m_ShowExitWin();
                    }
                    m_nEscapeCount = 0;
                    m_nEscape = 0.0f;
                }

            }
            else
            {
                m_nEscape = 0.0f;
                m_nEscapeCount = 0;
            }
        }

        // Frames counted over each real-time second become m_nFPS, independent of time scale.
        m_nCount++;
        if (Time.realtimeSinceStartup - m_fLastTime >= 1.0f)
        {
            m_fLastTime = Time.realtimeSinceStartup;
            m_nFPS = m_nCount;
            m_nCount = 0;
        }

    }

    void OnApplicationQuit()
    {

    }

    #region window manager
    /// <summary>
    /// The name is recorded so the next Show*Window call can remove this component. AddComponent
    /// takes the type name as a string.
    /// </summary>
    public void m_AddScript(string strName)
    {
        m_strCurrentScriptName = strName;
        m_UiAnchor.AddComponent(strName);

    }

    public void m_AddOtherScript(string strName)
    {
        m_UiAnchor.AddComponent(strName);
    }

    public void m_RemoveScript(string strName)
    {
        if (strName != string.Empty)
        {
            // Empty names are skipped, so a switch with no recorded script removes nothing.
            UnityEngine.Object.Destroy(m_UiAnchor.GetComponent(strName));
        }

    }

    public GameObject m_LoadWindow(string name)
    {
        // Prefabs come from the Resources "Windows/" folder. The instance is named after the
        // prefab so m_UnloadWindow can find it, and its local position and scale are reset under
        // the anchor.
        GameObject perfab = Resources.Load("Windows/" + name) as GameObject;
        GameObject oGameObject = GameObject.Instantiate(perfab) as GameObject;
        oGameObject.name = name;
        oGameObject.transform.parent = m_UiAnchor.transform;
        oGameObject.transform.localPosition = new Vector3(0.0f, 0.0f, 0.0f);
        oGameObject.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);

        return oGameObject;
    }
    public void m_UnloadWindow(string name)
    {

        // GameObject.Find only sees active objects, so a hidden window is not removed.
        GameObject oGameObject = GameObject.Find(name);
        if (oGameObject != null)
        {
            NGUITools.Destroy(oGameObject);
        }
        oGameObject = null;
    }
    public void m_ShowWindow(string name)
    {

        // Only one panel is current at a time; the old one is hidden and destroyed before the new
        // one loads.
        if (m_CurrentWindow != null)
        {

            m_CurrentWindow.SetActive(false);
            NGUITools.Destroy(m_CurrentWindow);


        }
        m_CurrentWindow = m_LoadWindow(name);
    }


    public void ShowMainWindow()
    {

        // Each switch removes the current script, replaces the panel and adds its script, in that
        // order, so the recorded name matches the panel now shown.
        m_RemoveScript(m_strCurrentScriptName);
        m_ShowWindow("MainPanel");
        m_AddScript("MainWin");
    }

    public void ShowMapWindow()
    {
        m_RemoveScript(m_strCurrentScriptName);
        m_ShowWindow("MapPanel");
        m_AddScript("UiMapWin");
    }

    public void ShowMotoChangerWindow()
    {
        m_RemoveScript(m_strCurrentScriptName);
        m_ShowWindow("MotoChangePanel");
        m_AddScript("MotoChangeWin");

    }

    public void ShowBuyItemWindow()
    {
        m_RemoveScript(m_strCurrentScriptName);
        m_ShowWindow("BuyItemPanel");
        m_AddScript("UiBuyItemWin");
    }

    public void ShowBattleWindow()
    {
        m_RemoveScript(m_strCurrentScriptName);
        m_ShowWindow("SceneWin");
        m_AddScript("SceneWin");
    }
    public void ShowPorpertyWindow()
    {
        m_RemoveScript(m_strCurrentScriptName);
        m_ShowWindow("PropertyPanel");
        m_AddScript("UIProperty");
    }
    public void ShowWeaponWindow()
    {

        m_RemoveScript(m_strCurrentScriptName);
        m_ShowWindow("WeaponPanel");
        m_AddScript("UIWeapon");
    }


    #endregion

    public void SetLoadingWindow(int show, string name = "", int mode = 0)
    {

        // A show value of 0 hides the whole loading window, and any other value shows it. Only 2
        // also shows Panel1. The labels are filled even when hidden.
        m_LoadWin.SetActive(show == 0 ? false : true);

        var go = m_LoadWin.transform.Find("Panel1").gameObject;
        go.SetActive(show == 2 ? true : false);
        go.transform.Find("name").GetComponent<UILabel>().text = name;
        string tips = string.Empty;
        // Range(1, 100) gives 1 to 99, so the first tip covers 30 values, the second 30 and the
        // third 39.
        int tmp = UnityEngine.Random.Range(1, 100);
        if (tmp >= 70)
        {
            tips = "注意：刷机、恢复出厂设置或卸载游戏将导致游戏数据被清除，请及时备份。";
        }
        else if (tmp >= 40 && tmp < 70)
        {
            tips = "注意：关卡中拾取到的导弹只能在本关卡中使用。";
        }
        else
        {
            tips = "注意：装备武器和道具可以更轻松地赢得比赛。";
        }
        go.transform.Find("Tips").GetComponent<UILabel>().text = tips;

        string title = string.Empty, content = string.Empty;


        // Mode 0 and unknown modes leave the title and content empty and leave targetTxt as it
        // was. Modes 1 to 3 show targetTxt, and 4 hides it.
        switch (mode)
        {
            case 0:
                break;
            case 1:
                title = "经典竞速";
                content = "以最快速度甩开对手到达终点！";
                go.transform.Find("targetTxt").gameObject.SetActive(true);
                break;
            case 2:
                title = "生存模式";
                content = "比赛结束前击败足够多的对手！";
                go.transform.Find("targetTxt").gameObject.SetActive(true);
                break;
            case 3:
                title = "障碍模式";
                content = "以最短的时间躲避赛道上的所有障碍到达终点！";
                go.transform.Find("targetTxt").gameObject.SetActive(true);
                break;
            case 4:
                title = "新手教程";
                content = "";
                go.transform.Find("targetTxt").gameObject.SetActive(false);
                break;
        }
        go.transform.Find("mode").GetComponent<UILabel>().text = title;
        go.transform.Find("content").GetComponent<UILabel>().text = content;

    }


    public void ScreenVibration()
    {
        // Shakes the UI anchor 20 units on its local y axis for 0.3 s with iTween, which moves
        // every window under it.
        System.Collections.Hashtable param = new System.Collections.Hashtable();
        Vector3 amount = new Vector3(0.0f,20.0f,0.0f);
        param.Add("amount",amount);
        param.Add("easeType",iTween.EaseType.easeInOutQuad);
        param.Add("time",0.3f);
        param.Add("islocal",true);
        iTween.ShakePosition(m_UiAnchor,param);
    }

    void OnGUI()
    {
    }
    
}
