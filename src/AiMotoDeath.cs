/*
 * Runs one computer-controlled motorcycle in kill mode, built from the road template's per-AI
 * arrays selected by m_nIndex. The constructor only builds the objects for two state machines.
 * m_Create must run before Update, because Update uses the template, the wheel objects and the
 * speed fields that m_Create fills in. Each Update smooths the speed toward a target and then
 * ticks the movement machine (create, walk, follow, stop, death, reset) and the attack machine
 * (idle, left, right, forward). The movement helpers share the path index and path array, the
 * RaycastHit m_Hit and the scratch vector collectPos, so any raycast overwrites the hit that
 * m_Rank reads later.
 */
using System;
using UnityEngine;

public class AiMotoDeath
{
    /// <summary>
    /// Index into every per-AI array of the road template. m_Create also uses it to name the
    /// spawned object m_nIndex + 5000.
    /// </summary>
    public int m_nIndex;
    private Client m_Client;
    public SceneWin m_Win;               //场景窗口
    public Scene m_Scene;                //场景对象

    public AiMotoDeathState.STATUS m_eStatus;           //状态
    public string m_strName;            //名称
    public StateMachine<AiMotoDeath> m_StateMachine; //状态机
    public AiMotoDeathState.None m_StateNone;        //无
    public AiMotoDeathState.Create m_StateCreate;    //创建
    public AiMotoDeathState.Walk m_StateWalk;        //行走
    public AiMotoDeathState.Follow m_StateFollow;    //追逐
    public AiMotoDeathState.Stop m_StateStop;        //停止
    public AiMotoDeathState.Death m_StateDeath;      //死亡
    public AiMotoDeathState.Reset m_StateReset;      //重生

    public AiMotoDeathSecondState.STATUS m_eSecondStatus;             //第二状态
    public StateMachine<AiMotoDeath> m_StateSecondMachine; //第二状态机
    public AiMotoDeathSecondState.None m_StateSecondNone; //无
    public AiMotoDeathSecondState.Idle m_StateSecondIdle; //空闲
    public AiMotoDeathSecondState.AttackLeft m_StateSecondAttackLeft; //左方攻击
    public AiMotoDeathSecondState.AttackRight m_StateSecondAttackRight; //右方攻击
    public AiMotoDeathSecondState.AttackForward m_StateSecondAttackForward; //前方攻击

    /// <summary>
    /// Starts at 10. m_Create copies it into m_nCurrentSpeed before replacing it with the template
    /// speed, or with a random 9 to 13 when the template array is too short.
    /// </summary>
    public float m_nSpeed = 10.0f;       //速度
    public GameObject m_Obj;             //AI本体
    public GameObject m_MotoPlayer;      //摩托手
    public Vector3 m_MotoPlayerPos;     //人物原位置
    public GameObject m_SubObj;          //0号摩托车身
    public GameObject m_TurnObj;         //摩托转体
    public GameObject m_RayPosObj;       //摩托车向射线点
    public GameObject m_WheelBackObj;    //后轮
    public GameObject m_WheelFrontObj;   //前轮

    public Animation m_MotoDriver;      //手的动画
    public int m_nWeaponID;          //摩托武器id
    public GameObject m_MotoWeapon1;     //摩托武器
    public GameObject m_MotoWeapon2;     //摩托武器
    public GameObject m_objWeapon1;      //左手
    public GameObject m_objWeapon2;      //右手
    public MeleeWeaponTrail m_meleeWeaponTrail1;
    public MeleeWeaponTrail m_meleeWeaponTrail2;
    /// <summary>
    /// Actual speed used for movement. Update moves it toward m_nMaxCurrentSpeed, which m_Speed
    /// sets.
    /// </summary>
    public float m_nCurrentSpeed;        //用于改变速度
    public float m_nMaxCurrentSpeed;     //用于改变速度
    public Vector3[] m_PathList;         //路径容器列表
    public int m_nCurrentPos;            //路径当前位置
    public Quaternion m_TargetQuat;      //目标方向
    /// <summary>
    /// Multiplier on every movement step. m_Slow sets it to 0.1, and m_Resume makes Update raise it
    /// by 0.1 every 0.1 s until it is clamped at 1, which takes about a second.
    /// </summary>
    public float m_nSlow = 1.0f;         //减速
    public Vector3 m_HitPos = new Vector3();    //被击时方向
    public MotoTemplate m_Template;      //摩托模板
    public bool m_bSlowResume;           //减速恢复
    public float m_nSlowResumeTime;      //减速恢复时间
    /// <summary>
    /// 1 advances the path index and -1 moves it back. With any other value m_Forward never changes
    /// the index.
    /// </summary>
    public int m_nRoadDir;               //行走方向 负数向后  为正向前
    public int m_nRank = -1;             //场景排名
    public MyMoto m_TargetMoto;          //目标摩托对象
    public GameObject m_BloodEffect;      //流血效果
    public GameObject m_DeathFireEffect;  //死亡火焰效果
    /// <summary>
    /// m_Follow promotes 2 to 3 when it reaches the player. m_Forward drops 3 back to 0 once the
    /// player is 10 units or more away.
    /// </summary>
    public int m_nFollow;                 // 0 默认 1 接近  2 接近完了 3 贴紧追逐   
    /// <summary>
    /// Compared against SceneDefine.SCENEVALUE.MYLEFTPOS and MYRIGHTPOS in m_Follow.
    /// </summary>
    public int m_nFollowDir;              // -1 左 1 右
    /// <summary>
    /// Sideways and forward offset multipliers for the chase target. They lerp toward 1 and 2 while
    /// the ground ahead is found, and toward 0 and -2 while it is not.
    /// </summary>
    public float m_nFollowDirScale = 1.0f;
    public float m_nFollowForwardScale = 2.0f;

    public int m_nHp;        /// 服务端角色当前HP
    public int m_nHpMax;     /// 服务端角色最大HP
    private bool m_bAiBloodBar; /// 是否显示
    /// <summary>
    /// Slot index from the scene window. 0 means no bar slot is held.
    /// </summary>
    private int m_nAiHpBarIndex; /// AI血条索引
    /// <summary>
    /// Grows while the bar is shown and is not reset here. After it passes 0.02 s, the bar position
    /// is refreshed on every Update.
    /// </summary>
    private float m_nAiHpBarTime; /// AI血条更新时间
    public int m_nDeathType;     /// 死亡类型 0 默认 1 死亡爆炸  2 碰撞爆炸   3 击杀爆炸  

    /// <summary>
    /// Distance driven, equal to m_nFixedDistance plus m_nRankLength, as kept by m_Rank.
    /// </summary>
    public float m_nSceneDistance;          /// 行驶距离 
    public Transform m_LastHit;          /// 上一根射线
    private float m_nRankLength;            /// 路段长度
    private float m_nFixedDistance;         /// 固定距离
    public int m_nRoadCount;                    /// 分界线数量
    private float m_nTestTime;              /// 测试时间
    public float m_nHeight;                 /// 离地面高度
    /// <summary>
    /// Shared by m_Ground, m_Follow and the attack checks. m_Rank reads whatever hit was stored
    /// last.
    /// </summary>
    public RaycastHit m_Hit;            /// 判断下落时
    /// <summary>
    /// Scratch ray origin reused by every raycast in this class.
    /// </summary>
    private Vector3 collectPos = new Vector3();

    public AiMotoDeath(int nIndex, Scene scene)
    {
        // Only builds state objects bound to this instance. No scene object exists until m_Create
        // runs.
        m_nIndex = nIndex;
        m_Scene = scene;
        m_Client = Client.m_GetInstance();
        m_Win = m_Client.m_SceneWin;

        m_eStatus = AiMotoDeathState.STATUS.NONE;
        // Both machines drive the same owner. Update ticks the movement machine first and the
        // attack machine second.
        m_StateMachine = new StateMachine<AiMotoDeath>(this);
        m_StateNone = new AiMotoDeathState.None(this);
        m_StateCreate = new AiMotoDeathState.Create(this);
        m_StateWalk = new AiMotoDeathState.Walk(this);
        m_StateFollow = new AiMotoDeathState.Follow(this);
        m_StateStop = new AiMotoDeathState.Stop(this);
        m_StateDeath = new AiMotoDeathState.Death(this);
        m_StateReset = new AiMotoDeathState.Reset(this);

        m_eSecondStatus = AiMotoDeathSecondState.STATUS.NONE;
        m_StateSecondMachine = new StateMachine<AiMotoDeath>(this);
        m_StateSecondNone = new AiMotoDeathSecondState.None(this);
        m_StateSecondIdle = new AiMotoDeathSecondState.Idle(this);
        m_StateSecondAttackLeft = new AiMotoDeathSecondState.AttackLeft(this);
        m_StateSecondAttackRight = new AiMotoDeathSecondState.AttackRight(this);
        m_StateSecondAttackForward = new AiMotoDeathSecondState.AttackForward(this);
    }

    // 得到字符串
    public override string ToString()
    {
        return String.Format(" 杀戮模式AI摩托 name = {0}, state = {1}", m_strName, m_eStatus);
    }

    //更新
    public void Update(float nTime)
    {
        // 再没死亡时车轮转动、摩托速度变化
        if (m_eStatus != AiMotoDeathState.STATUS.CREATE && m_eStatus != AiMotoDeathState.STATUS.DEATH)
        { 
            // 用于改变速度
            if (m_nCurrentSpeed < m_nMaxCurrentSpeed)
            {
                // Speed rises at twice the template rate and falls at the plain rate, clamped so
                // it never overshoots. Example: m_nAdd_Speed 5 and nTime 0.02 give +0.2 per frame
                // when below the target and -0.1 when above it.
                m_nCurrentSpeed += m_Template.m_nAdd_Speed * 2.0f * nTime;
                if (m_nCurrentSpeed > m_nMaxCurrentSpeed)
                {
                    m_nCurrentSpeed = m_nMaxCurrentSpeed;
                }
            }
            else if (m_nCurrentSpeed > m_nMaxCurrentSpeed)
            {
                m_nCurrentSpeed -= m_Template.m_nAdd_Speed * nTime;
                if (m_nCurrentSpeed < m_nMaxCurrentSpeed)
                {
                    m_nCurrentSpeed = m_nMaxCurrentSpeed;
                }
            }

            // 显示血条
            if (m_bAiBloodBar)
            {
                // The bar is repositioned only while m_bAiBloodBar is set. Hiding the bar clears
                // the flag, so it stays hidden until the next m_UpdateAiBloodBarValue call.
                m_nAiHpBarTime += nTime;
                if (m_nAiHpBarTime >= 0.02f)
                {
                    m_UpdateAiBloodBarPos();
                }
            }

            // 速度恢复逻辑
            if (m_bSlowResume)
            {
                m_nSlowResumeTime += nTime;
                if (m_nSlowResumeTime >= 0.1f)
                {
                    m_nSlow += 0.1f;
                    m_nSlowResumeTime = 0.0f;
                    if (m_nSlow >= 1.0f)
                    {
                        m_nSlow = 1.0f;
                        m_bSlowResume = false;// 恢复完毕
                    }
                
                }
            }

            // Wheels turn a fixed 40 degrees per call, whatever the speed or frame time, and are
            // skipped while creating or dead.
            m_WheelBackObj.transform.RotateAround(m_WheelBackObj.transform.position, m_WheelBackObj.transform.right, 40.0f);
            m_WheelFrontObj.transform.RotateAround(m_WheelFrontObj.transform.position, m_WheelFrontObj.transform.right, 40.0f);

        }

        // Both machines tick even during CREATE and DEATH, so the states themselves keep running
        // then.
        m_StateMachine.Update(nTime);
        m_StateSecondMachine.Update(nTime);
    }

    /// <summary>
    /// 创建AI摩托车
    /// </summary>
    public bool m_Create()
    {
        // Every lookup below reads the template arrays at m_nIndex, so each array must hold at
        // least m_nIndex + 1 entries.
        RoadTemplate tRoadTemplate = m_Scene.m_Template;

        int templateId = tRoadTemplate.m_nAimotodeath_List[m_nIndex];
        m_Template = m_Client.m_MotoTemplateManager.m_GetTemplate(templateId);

        // 数值
        m_nHp = tRoadTemplate.m_nAimotodeath_Hp[m_nIndex];
        m_nHpMax = tRoadTemplate.m_nAimotodeath_Hp[m_nIndex];

        float[] tPosAndRot;
        tPosAndRot = tRoadTemplate.m_nAimotodeath_Birth_Pos[m_nIndex];
        // The third birth value picks one of the four scene paths. Example: 3 gives (3 - 1) % 4 =
        // path 2, and 5 gives path 0.
        m_PathList = m_Win.m_Scene.m_PathList[(int)(tPosAndRot[2] - 1) % 4];

        m_nRoadDir = tRoadTemplate.m_nDir;
        // Start index from the road direction, first point for forward or last point for backward.
        // The birth data may replace it at 217.
        if (m_nRoadDir == 1)
        {
            m_nCurrentPos = 1;
        }
        else if (m_nRoadDir == -1)
        {
            m_nCurrentPos = (m_PathList.Length - 1);
        }
        GameObject prefabObj = Resources.Load("Perfabs/" + m_Template.m_strMesh) as GameObject;

        m_Obj = GameObject.Instantiate(prefabObj) as GameObject;
        // Numeric names matter, because the attack checks identify motorcycles with int.Parse on
        // the hit object's name.
        m_Obj.name = (m_nIndex + 5000).ToString(); // other id 5000+
        m_Obj.transform.parent = m_Client.m_MapObj.transform;

        // 初始速度
        m_nCurrentSpeed = m_nSpeed;

        // 设置位置
        try
        {
            // The birth data gives the path index, and the yaw is applied only around Y. An index
            // outside the path is logged, and the object keeps the transform it was instantiated
            // with.
            m_nCurrentPos = (int)tPosAndRot[0];
            m_Obj.transform.position = m_PathList[m_nCurrentPos];
            m_Obj.transform.localEulerAngles = new Vector3(0.0f, tPosAndRot[1], 0.0f);
        }
        catch (System.IndexOutOfRangeException err)
        {
            Debug.LogError("错误的杀戮模式AI摩托出生位置: index = " + m_nIndex
                + ",error=" + err.Message);
        }

        try
        {
            m_nSpeed = tRoadTemplate.m_nAimotodeath_Speed[m_nIndex];// 速度
        }
        catch (System.IndexOutOfRangeException err)
        {
            Debug.LogError("错误杀戮模式AI摩托速度： index = " + m_nIndex
                + ",error=" + err.Message);
            m_nSpeed = UnityEngine.Random.Range(9.0f, 13.0f);
        }

        // Sets the target speed to the template speed just loaded.
        m_Speed(0);

        // Registers this AI with the scene's list.
        m_Scene.m_BreachAiMotoDeathList.Add(this);

        // 摩托
        m_SubObj = m_Obj.transform.Find("moto").gameObject;
        m_TurnObj = m_SubObj.transform.Find("TurnNode").gameObject;
        m_RayPosObj = m_SubObj.transform.Find("RayPos").gameObject;
        m_WheelBackObj = m_TurnObj.transform.Find("Motorcycle").Find("WheelBack").gameObject;
        m_WheelFrontObj = m_TurnObj.transform.Find("Motorcycle").Find("Steer").Find("WheelFront").gameObject;

        //摩托手
        m_MotoPlayer = m_TurnObj.transform.Find("Player").gameObject;
        m_MotoDriver = m_MotoPlayer.transform.animation;

        // 摩托手原始位置
        m_MotoPlayerPos = m_MotoPlayer.transform.localPosition;

        // 武器挂接点
        GameObject MotoWeaponPos1Obj = m_TurnObj.transform.Find("Player").Find("Root").Find("Waist").Find("Chest").Find("Neck").Find("RShoulder").Find("RArm").Find("Rforearm").Find("RHand").Find("RFinger").gameObject;
        if (MotoWeaponPos1Obj == null)
        {
            Debug.LogError("左手武器挂接点查找错误!!");
        }
        else
        {
            Transform tWeaponPos1Obj = MotoWeaponPos1Obj.transform.Find("WeaponPos1");
            if (tWeaponPos1Obj == null)
            {
                m_objWeapon1 = new GameObject();
                m_objWeapon1.transform.name = "WeaponPos1";
                m_objWeapon1.transform.parent = MotoWeaponPos1Obj.transform;
            }
            else
            {
                m_objWeapon1 = tWeaponPos1Obj.gameObject;
            }
            m_objWeapon1.transform.localPosition = Vector3.zero;
            m_objWeapon1.transform.localEulerAngles = Vector3.zero;
        }

        // Same lookup on the LShoulder chain, giving the WeaponPos2 attach point.
        GameObject MotoWeaponPos2Obj = m_TurnObj.transform.Find("Player").Find("Root").Find("Waist").Find("Chest").Find("Neck").Find("LShoulder").Find("LArm").Find("Lforearm").Find("LHand").Find("LFinger").gameObject;
        if (MotoWeaponPos2Obj == null)
        {
            Debug.LogError("右手武器挂接点查找错误!!");
        }
        else
        {
            Transform tWeaponPos2Obj = MotoWeaponPos2Obj.transform.Find("WeaponPos2");
            if (tWeaponPos2Obj == null)
            {
                m_objWeapon2 = new GameObject();
                m_objWeapon2.transform.name = "WeaponPos2";
                m_objWeapon2.transform.parent = MotoWeaponPos2Obj.transform;
            }
            else
            {
                m_objWeapon2 = tWeaponPos2Obj.gameObject;
            }
            m_objWeapon2.transform.localPosition = Vector3.zero;
            m_objWeapon2.transform.localEulerAngles = Vector3.zero;
        }

        // 武器
        m_nWeaponID = tRoadTemplate.m_nAimotodeath_Weapon[m_nIndex];

        // Only weapon ids 19 and 20 get hand weapons. They share the attach positions and differ
        // in rotation and in Y stretch, 1.5 against 2.0.
        if (m_nWeaponID == 19 || m_nWeaponID == 20)
        {
            if (m_nWeaponID == 19)
            {
                m_objWeapon1.transform.localPosition = new Vector3(0.07280067f, -0.0324486f, 0.1501728f);
                m_objWeapon1.transform.localEulerAngles = new Vector3(-77.91757f, -81.19885f, -74.26431f);
                m_objWeapon1.transform.localScale = new Vector3(1.0f, 1.5f, 1.0f);

                m_objWeapon2.transform.localPosition = new Vector3(-0.05741867f, 0.006579156f, -0.1246074f);
                m_objWeapon2.transform.localEulerAngles = new Vector3(83.89086f, 114.6448f, -91.34381f);
                m_objWeapon2.transform.localScale = new Vector3(1.0f, 1.5f, 1.0f);

            }
            else if (m_nWeaponID == 20)
            {
                m_objWeapon1.transform.localPosition = new Vector3(0.07280067f, -0.0324486f, 0.1501728f);
                m_objWeapon1.transform.localEulerAngles = new Vector3(19.78514f, -78.26971f, -87.14697f);
                m_objWeapon1.transform.localScale = new Vector3(1.0f, 2.0f, 1.0f);

                m_objWeapon2.transform.localPosition = new Vector3(-0.05741867f, 0.006579156f, -0.1246074f);
                m_objWeapon2.transform.localEulerAngles = new Vector3(36.12486f, 84.69231f, -103.7477f);
                m_objWeapon2.transform.localScale = new Vector3(1.0f, 2.0f, 1.0f);
            }
            else
            {
                m_objWeapon1.transform.localPosition = Vector3.zero;
                m_objWeapon1.transform.localEulerAngles = Vector3.zero;
                m_objWeapon1.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);

                m_objWeapon2.transform.localPosition = Vector3.zero;
                m_objWeapon2.transform.localEulerAngles = Vector3.zero;
                m_objWeapon2.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
            }

            // 左手武器
            GameObject WeaponLObj = (GameObject)UnityEngine.GameObject.Instantiate(Resources.Load("Perfabs/" + Client.m_GetInstance().m_ItemManager.m_GetTemplate(m_nWeaponID).m_strMesh));
            if (WeaponLObj != null && m_objWeapon1 != null)
            {
                WeaponLObj.transform.parent = m_objWeapon1.transform;
                string[] NameArray = WeaponLObj.transform.name.Split('(');
                WeaponLObj.transform.name = NameArray[0];
                WeaponLObj.transform.localPosition = new Vector3(0.0f, 0.0f, 0.0f);
                WeaponLObj.transform.localEulerAngles = new Vector3(0.0f, 0.0f, 0.0f);
                WeaponLObj.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
                WeaponLObj.transform.GetComponent<BoxCollider>().enabled = false;

                m_meleeWeaponTrail1 = WeaponLObj.GetComponent<MeleeWeaponTrail>();
                WeaponLObj.SetActive(false);
                m_MotoWeapon1 = WeaponLObj;
            }

            // 右手武器
            GameObject WeaponRObj = (GameObject)UnityEngine.GameObject.Instantiate(Resources.Load("Perfabs/" + Client.m_GetInstance().m_ItemManager.m_GetTemplate(m_nWeaponID).m_strMesh));
            if (WeaponRObj != null && m_objWeapon2 != null)
            {
                WeaponRObj.transform.parent = m_objWeapon2.transform;
                string[] NameArray2 = WeaponRObj.transform.name.Split('(');
                WeaponRObj.transform.name = NameArray2[0];
                WeaponRObj.transform.localPosition = new Vector3(0.0f, 0.0f, 0.0f);
                WeaponRObj.transform.localEulerAngles = new Vector3(0.0f, 0.0f, 0.0f);
                WeaponRObj.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
                WeaponRObj.transform.GetComponent<BoxCollider>().enabled = false;
                
                m_meleeWeaponTrail2 = WeaponRObj.GetComponent<MeleeWeaponTrail>();
                WeaponRObj.SetActive(false);
                m_MotoWeapon2 = WeaponRObj;
            }
        }

        // 流血效果
        m_SetEffObj(ref m_BloodEffect, "effect/effect_blood", "bloodEffect"
            , new Vector3(0.0f, 1.29f, 0.0f), new Vector3(180.0f, 0.0f, 0.0f));
        m_BloodEffect.SetActive(false);

        // 死亡火焰效果
        m_SetEffObj(ref m_DeathFireEffect, "effect/effect_death_fire", "deathFireEffect"
            , new Vector3(0.0f, 1.0f, 0.0f), new Vector3(180.0f, 0.0f, 0.0f));
        m_DeathFireEffect.SetActive(false);

        // Enters Create on the movement machine, then Idle on the attack machine. The method
        // returns true on every path that completes.
        m_ChangeToCreate();

        ChangeToSecondIdle();

        return true;
    }



    /// <summary>
    /// 释放
    /// </summary>
    public void m_Release()
    {
        // The effects, weapon mounts and rider are all under m_Obj. The two weapons are also
        // destroyed explicitly and their fields nulled.
        GameObject.Destroy(m_Obj);
        m_Obj = null;

        if (m_MotoWeapon1 != null)
        {
            GameObject.Destroy(m_MotoWeapon1);
            m_MotoWeapon1 = null;
        }

        if (m_MotoWeapon2 != null)
        {
            GameObject.Destroy(m_MotoWeapon2);
            m_MotoWeapon2 = null;
        }
    }

   /// <summary>
   /// 根据标志改变速度
   /// </summary>
   /// <param name="flag">标志</param>
   public void m_Speed(int flag)
   {
       // Sets the target speed; Update then eases m_nCurrentSpeed toward it. Flag 0 is the
       // template speed, and 1 to 4 are the player's speed +8, +0, -1 and -10. Example: player at
       // 50 gives 58, 50, 49 and 40. At 75, flag 1 gives 83, capped to 80. Any other flag keeps
       // the old target, still capped. There is no lower bound, so flag 4 goes negative below 10.
       if (flag == 0)
       {
           m_nMaxCurrentSpeed = m_nSpeed;
       }
       else if(flag == 1)
       {
           m_nMaxCurrentSpeed = m_Scene.m_MyMoto.m_nCurrentSpeed + 8.0f;
       }
       else if (flag == 2)
       {
           m_nMaxCurrentSpeed = m_Scene.m_MyMoto.m_nCurrentSpeed;
       }
       else if (flag == 3)
       {
           m_nMaxCurrentSpeed = m_Scene.m_MyMoto.m_nCurrentSpeed - 1.0f;
       }
       else if (flag == 4)
       {
           m_nMaxCurrentSpeed = m_Scene.m_MyMoto.m_nCurrentSpeed - 10.0f;
       }

       if (m_nMaxCurrentSpeed >= 80.0f)
       {
           m_nMaxCurrentSpeed = 80.0f;
       }
   }

    ///  根据当前点对应路线的最近的一点
    ///  
    public int m_GetNearestPosFromPath(Vector3 pos)
    {
        // Searches all four paths from the point after the current one for a point within 5 units
        // (25 squared). Each path stops at its first match, and a later match replaces the path
        // and raises the start index for the next paths. Example: current 10 with a match at 14 on
        // path 0 gives 15, and path 1 is then searched from 15. With no match, the result is
        // m_nCurrentPos + 1 and m_PathList is unchanged. The result can equal the path length, so
        // callers wrap it.
        int nPos = m_nCurrentPos + 1;

        for (int i = 0; i < 4; i++)
        {
            for (int j = nPos; j < m_Win.m_Scene.m_PathList[i].Length; j++)
            {
                Vector3 tTempPos = m_Win.m_Scene.m_PathList[i][j];
                Vector3 tDistance = tTempPos - pos;
                float n = tDistance.sqrMagnitude;
                if (n < 25.0f)
                {
                    nPos = j + 1;
                    m_PathList = m_Win.m_Scene.m_PathList[i];
                    break;
                }
            }
        }

        return nPos;
    }

    /// <summary>
    /// id is an item template id; a value of 0 or less is ignored. Damage is the item's hp plus the
    /// player's BuffATK, and an unknown item deals 0 but still shows the bar. At 0 hp or less the
    /// bike dies and the bar is hidden.
    /// </summary>
    public void m_SetHP(int id)
    {
        if (id <= 0) return;
        ItemTemplate tItemTemplate = Client.m_GetInstance().m_ItemManager.m_GetTemplate(id);
        m_nHp -= tItemTemplate != null ? tItemTemplate.m_nHp + Client.m_GetInstance().m_SceneWin.m_Scene.m_MyMoto.BuffATK : 0;
        m_UpdateAiBloodBarValue();
        if (m_nHp <= 0)
        {
            m_ChangeToDeath();
            m_HideAiBloodBar();
        }
    }



    /// <summary>
    /// 设置特效对象
    /// </summary>
    private void m_SetEffObj(ref GameObject obj, string path, string name, Vector3 pos, Vector3 eulerAngles)
    {
        // Loads the resource, then renames it and parents it under the turn node with the given
        // local offsets.
        obj = GameObject.Instantiate(Resources.Load(path)) as GameObject;
        obj.name = name;
        obj.transform.parent = m_TurnObj.transform;
        obj.transform.localPosition = pos;
        obj.transform.localEulerAngles = eulerAngles;
    }

    // 进入接近状态
    public void m_SetFollow(int flag, int dir)
    {
        // Only stores the phase and side. m_Follow and m_Forward act on them later.
        m_nFollow = flag;
        m_nFollowDir = dir;
    }

    /// <summary>
    /// 减速
    /// </summary>
    public void m_Slow()
    {
        // Takes effect at once. A resume ramp already running keeps going from 0.1.
        m_nSlow = 0.1f;
    }

    /// <summary>
    /// 减速恢复
    /// </summary>
    public void m_Resume()
    {
        // Only raises the flag; Update performs the stepwise recovery.
        m_bSlowResume = true;
    }

    // ------------------------------------ 血条 ------------------------------------ 

    /// <summary>
    /// 更新血条值
    /// </summary>
    public void m_UpdateAiBloodBarValue()
    {
        // A bar slot is requested only when none is held. If the window returns 0 or less, nothing
        // is drawn and the next call asks again. The fill is hp over max hp, with negative hp
        // shown as 0.
        m_bAiBloodBar = true;

        if (m_nAiHpBarIndex == 0)
        {
            m_nAiHpBarIndex = m_Client.m_SceneWin.m_UpdateAiHpBarVisible();
        }

        if (m_nAiHpBarIndex > 0)
        {
            m_Client.m_SceneWin.m_SetAiHpBar(m_nAiHpBarIndex, m_nHp < 0 ? 0.0f : (float)m_nHp / (float)m_nHpMax);
        }
    }

    /// <summary>
    /// 更新摩托AI血条z轴位置
    /// </summary>
    private void m_UpdateAiBloodBarPos()
    {
        // Hides the bar and releases its slot when the AI is more than 30 units from the player.
        // It does the same when the direction to the AI is more than 90 degrees off the player's
        // forward, that is, behind the player.
        Vector3 tDis = (m_Obj.transform.position - m_Scene.m_MyMoto.m_Obj.transform.position);
        if (tDis.sqrMagnitude > 30.0f * 30.0f)
        {
            m_HideAiBloodBar();
            return;
        }

        float tVal = Mathf.Acos(Vector3.Dot(tDis.normalized, m_Scene.m_MyMoto.m_Obj.transform.forward)) * Mathf.Rad2Deg;
        if (tVal > 90.0f)
        {
            m_HideAiBloodBar();
            return;
        }

        Vector3 tAiOffset = new Vector3(m_Obj.transform.position.x, m_Obj.transform.position.y, m_Obj.transform.position.z);

        // Projects to screen space, drops depth, then maps into the UI camera's world space for
        // the bar widget.
        Vector3 pos = Camera.main.WorldToScreenPoint(tAiOffset);
        pos.z = 0;
        Vector3 wndPos = UICamera.currentCamera.ScreenToWorldPoint(pos);

        m_Client.m_SceneWin.m_SetAiHpBarPos(m_nAiHpBarIndex, wndPos);
    }

    /// <summary>
    /// 隐藏摩托AI血条
    /// </summary>
    private void m_HideAiBloodBar()
    {
        // Index 0 means the next value update must acquire a new slot.
        m_bAiBloodBar = false;
        m_Client.m_SceneWin.m_SetAiHpBarVisible(m_nAiHpBarIndex, false);
        m_nAiHpBarIndex = 0;
    }

    /// <summary>
    /// 计算当前地面
    /// </summary>
    public void m_Ground()
    {
        // Casts from 16 units above the bike down up to 100 units against layer 8 only. The 0.73
        // subtraction puts the height below the hit point. A miss gives -10 and logs an error. The
        // stored m_Hit is what m_Rank reads.
        collectPos.Set(m_Obj.transform.position.x, m_Obj.transform.position.y + 16.0f, m_Obj.transform.position.z);
        if (Physics.Raycast(collectPos, Vector3.down, out m_Hit, 100.0f, 1 << 8))
        {
            m_nHeight = m_Hit.point.y - 0.73f;
        }
        else
        {
            m_nHeight = -10.0f;
            Debug.LogError("无地面");
        }
    }

    /// <summary>
    /// 计算位置（名次）
    /// </summary>
    /// <param name="d">距离</param>
    public void m_Rank(float d)
    {
        // The first call only records the hit road piece and zeroes every counter, without adding
        // d. Later, when the hit piece's name changes, the distance between the two pieces'
        // origins is added to the fixed part and the segment length restarts. Example: pieces 50
        // apart, then d = 2, gives 52. Pieces sharing a name count as one.
        if (m_LastHit != null)
        {                      
            // 上一次射线与当前射线检测是否为同一实体
            if (m_LastHit.name != m_Hit.transform.name)
            {  
                // 计算固定距离
                m_nFixedDistance += Vector3.Distance(m_Hit.transform.position, m_LastHit.position);
                m_LastHit = m_Hit.transform;
                m_nRoadCount++;
                m_nRankLength = 0.0f;
            }

            m_nRankLength += d;
            m_nSceneDistance = (m_nFixedDistance + m_nRankLength); 

        }
        else
        { 
            m_LastHit = m_Hit.transform;
            m_nRankLength = 0.0f;
            m_nFixedDistance = 0.0f;
            m_nSceneDistance = 0.0f;
            m_nRoadCount = 0;
        } 
    }

    /// <summary>
    ///前进
    /// </summary>
    /// <param name="nTimeCount">时间</param>
    public void m_Forward(float nTimeCount)
    {
        // Tight chase ends when the player is 10 units or more away (100 squared), returning to
        // template speed and phase 0.
        if (m_nFollow == 3)
        {
            // 距离太远 
            Vector3 posVec = m_Scene.m_MyMoto.m_Obj.transform.position - m_Obj.transform.position;
            float dis = posVec.sqrMagnitude;
            if (dis >= 100.0f)
            {
                m_Speed(0);// 正常速度
                m_nFollow = 0;
            }
        }

        // At most two tries per frame. When a step would pass the target point, the index moves by
        // m_nRoadDir and the next point is tried. If both tries pass a point, the bike does not
        // move this frame. Example: speed 20, slow 1 and dt 0.05 give n = 1. A point 0.6 away is
        // skipped, and a point 3 away is then approached by 1.
        for (int i = 0; i < 2; i++)
        {
            // 当前位置
            Vector3 curPos = m_Obj.transform.position;
            // 判断是否到末尾
            if ((m_nCurrentPos + 1) >= m_PathList.Length)
            {
                m_nCurrentPos = 0;
            }
            // 目标位置
            Vector3 tarPos = m_PathList[m_nCurrentPos + 1];
            // 目标方向
            Vector3 tDir = tarPos - curPos;
            // 目标方向距离
            float d = tDir.magnitude;
            // 每帧移动D
            float n = nTimeCount * m_nCurrentSpeed * m_nSlow;
            // 距离小于每帧移动D，重设（下个点）
            if (d < n)
            {
                if (m_nRoadDir == 1)    // 跳转下一个路径点
                {
                    m_nCurrentPos += 1;
                    if (m_nCurrentPos >= m_PathList.Length)
                    {
                        m_nCurrentPos = 0;
                    }
                }
                else if (m_nRoadDir == -1) // 跳转前一个路径点
                {
                    m_nCurrentPos -= 1;
                    if (m_nCurrentPos <= -1)
                    {
                        m_nCurrentPos = (m_PathList.Length - 1);
                    }
                }
            }
            else
            {
                // 转向
                m_Obj.transform.rotation = Quaternion.LookRotation(tDir);
                m_Obj.transform.position = curPos + tDir / d * n;

                break;
            }
        }
    }

    /// <summary>
    /// 追逐状态
    /// </summary>
    /// <param name="nTimeCount">间隔时间</param>
    /// <returns></returns>
    public void m_Follow(float nTimeCount)
    {

        // Heights are flattened so the target is the player's ground position shifted sideways by
        // dir × side scale and forward by the forward scale, at the AI's own height. Example:
        // player at (10, y, 0) facing +Z, dir -1 and scales 1 and 2 give (9, curY, 2).
        Vector3 curPos = m_Obj.transform.position;
        Vector3 tarPos;
        Vector3 right = m_Scene.m_MyMoto.m_Obj.transform.right;
        right = new Vector3(right.x, 0, right.z);
        Vector3 forward = m_Scene.m_MyMoto.m_Obj.transform.forward;
        forward = new Vector3(forward.x, 0, forward.z);

        Vector3 pos = m_Scene.m_MyMoto.m_Obj.transform.position;

        pos = new Vector3(pos.x, 0, pos.z);

        // 目标位置
        Vector3 HoverPos = new Vector3(0.0f, curPos.y, 0.0f);
        tarPos = pos + right * m_nFollowDir * m_nFollowDirScale + forward * m_nFollowForwardScale + HoverPos;


        //目标方向
        Vector3 tDir = tarPos - curPos;
        // 目标方向距离
        float d = tDir.magnitude;
        // 每帧移动D
        float n = nTimeCount * m_nCurrentSpeed * m_nSlow;

        // The step is taken along the current heading and only checked for ground. Facing toward
        // the target is applied after the ground is confirmed.
        Vector3 tNewPos = curPos + m_Obj.transform.forward * n;
        collectPos.Set(tNewPos.x, curPos.y + 2.0f, tNewPos.z);
        if (Physics.Raycast(collectPos, Vector3.down, out m_Hit, 100.0f, 1 << 8))
        {
            m_Obj.transform.rotation = Quaternion.LookRotation(tDir);

            m_Obj.transform.position = new Vector3(tNewPos.x, curPos.y, tNewPos.z);

            if ((m_nFollowDirScale >= 0.0f) && (m_nFollowDirScale < 1.0f))
            {
                m_nFollowDirScale = Mathf.Lerp(m_nFollowDirScale, 1.0f, nTimeCount);
            }

            if ((m_nFollowForwardScale >= -2.0f) && (m_nFollowForwardScale < 2.0f))
            {
                m_nFollowForwardScale = Mathf.Lerp(m_nFollowForwardScale, 2.0f, nTimeCount);
            }

            // At 6 units or more the bike speeds up to player + 8. Between 4 and 6 it attacks on
            // the player's side: a left slot uses the right attack and a right slot uses the left
            // attack.
            if (d >= 6.0f)
            { 
                m_Speed(1);
            }
            if (d >= 4.0f && d < 6.0f)
            {
                // 摩托手攻击逻辑
                if (m_nFollowDir == (int)SceneDefine.SCENEVALUE.MYLEFTPOS)
                {
                    ChangeToSecondAttackRight();
                }
                else if (m_nFollowDir == (int)SceneDefine.SCENEVALUE.MYRIGHTPOS)
                {
                    ChangeToSecondAttackLeft();
                }     
            }

            // Within one step of the slot, it snaps back to the nearest path point and switches to
            // walk. Phase 2 tells the player's moto which side (0 left, 1 right) and becomes phase
            // 3. The second pass searches from the updated index.
            if (d <= n)
            {
                for (int i = 0; i < 2; i++)
                {
                    // 根据当前点获着当前点最近的路线点
                    m_nCurrentPos = m_GetNearestPosFromPath(curPos);
                    if (m_nCurrentPos >= m_PathList.Length)
                    {
                        m_nCurrentPos = 0;
                    }
                    tarPos = m_PathList[m_nCurrentPos];
                    tDir = tarPos - curPos;
                    m_Obj.transform.rotation = Quaternion.LookRotation(tDir);
                    m_ChangeToWalk();
                    if (m_nFollow == 2)
                    {
                        m_Scene.m_MyMoto.m_SetThreePos(m_nFollowDir == (int)SceneDefine.SCENEVALUE.MYLEFTPOS ? 0 : 1, 0);
                        m_nFollow = 3;
                    }
                }
                return;
            }

        }
        else
        {
            // No ground ahead: match the player's speed and ease the offsets toward directly
            // behind the player.
            m_Speed(2);
            if ((m_nFollowDirScale > 0.0f) && (m_nFollowDirScale <= 1.0f))
            {
                m_nFollowDirScale = Mathf.Lerp(m_nFollowDirScale, 0.0f, nTimeCount);
            }

            if ((m_nFollowForwardScale > -2.0f) && (m_nFollowForwardScale <= 2.0f))
            {
                m_nFollowForwardScale = Mathf.Lerp(m_nFollowForwardScale, -2.0f, nTimeCount);
            }

            // Tries yaw offsets from 3 to 90 degrees in 3 degree steps, right first and then left.
            // The first one with ground below is used, and the bike is turned and placed 0.1 above
            // it. If none has ground, the bike stays put this frame.
            for (float i = 3.0f; i <= 90.0f; i += 3.0f)
            {
                tNewPos = curPos + Quaternion.Euler(0, i, 0) * m_Obj.transform.rotation *
                    Vector3.forward * n;
                collectPos.Set(tNewPos.x, curPos.y + 1.6f, tNewPos.z);
                if (Physics.Raycast(collectPos, Vector3.down, out m_Hit, 100.0f, 1 << 8))
                {
                    m_Obj.transform.Rotate(0, i, 0);
                    m_Obj.transform.position = new Vector3(tNewPos.x, m_Hit.point.y + 0.1f, tNewPos.z);
                    break;
                }
                else
                {
                    tNewPos = curPos + Quaternion.Euler(0, -1f * i, 0) * m_Obj.transform.rotation *
                        Vector3.forward * n;
                    collectPos.Set(tNewPos.x, curPos.y + 1.6f, tNewPos.z);
                    if (Physics.Raycast(collectPos, Vector3.down, out m_Hit, 100.0f, 1 << 8))
                    {
                        m_Obj.transform.Rotate(0, -i, 0);
                        m_Obj.transform.position = new Vector3(tNewPos.x, m_Hit.point.y + 0.1f, tNewPos.z);
                        break;
                    }
                }
            }
        }
    }

    /// <summary>
    /// 杀戮模式AI摩托左方攻击检测
    /// </summary>
    public MyMoto m_CheckLeftAttack()
    {
        // Rays of 1 unit against layer 13 to the left, first from RayPos and then from the root.
        // Every object on that layer must have a numeric name, since int.Parse throws otherwise.
        // Only a match with MyMotoDefine.s_MYMOTO returns the scene's player moto; otherwise the
        // result is null. The rays overwrite m_Hit.
        MyMoto tIsAttackMoto = null;

        collectPos.Set(m_RayPosObj.transform.position.x, m_RayPosObj.transform.position.y, m_RayPosObj.transform.position.z);
        if (Physics.Raycast(collectPos, m_RayPosObj.transform.right * -1, out m_Hit, 1.0f, 1 << 13))
        {
            int tHitMotoId = int.Parse(m_Hit.transform.gameObject.name);
            if (tHitMotoId == MyMotoDefine.s_MYMOTO)
            {
                tIsAttackMoto = m_Win.m_Scene.m_MyMoto;//  杀戮模式玩家摩托在最后面ID = 8   
            }
        }

        if (tIsAttackMoto == null)
        {
            collectPos.Set(m_Obj.transform.position.x, m_Obj.transform.position.y, m_Obj.transform.position.z);
            if (Physics.Raycast(collectPos, m_Obj.transform.right * -1, out m_Hit, 1.0f, 1 << 13))
            {
                int tHitMotoId2 = int.Parse(m_Hit.transform.gameObject.name);
                if (tHitMotoId2 == MyMotoDefine.s_MYMOTO)
                {
                    tIsAttackMoto = m_Win.m_Scene.m_MyMoto;
                }
            }
        }

        return tIsAttackMoto;
    }

    /// <summary>
    /// 杀戮模式AI摩托右方攻击检测
    /// </summary>
    public MyMoto m_CheckRightAttack()
    {
        // Mirror of the left check using +right, with the same name parsing, layer and fallback.
        MyMoto tIsAttackMoto = null;

        collectPos.Set(m_RayPosObj.transform.position.x, m_RayPosObj.transform.position.y, m_RayPosObj.transform.position.z);
        if (Physics.Raycast(collectPos, m_RayPosObj.transform.right, out m_Hit, 1.0f, 1 << 13))
        {
            int tHitMotoId = int.Parse(m_Hit.transform.gameObject.name);
            if (tHitMotoId == MyMotoDefine.s_MYMOTO)
            {
                tIsAttackMoto = m_Win.m_Scene.m_MyMoto;//  杀戮模式玩家摩托在最后面ID = 8   
            }
        }

        if (tIsAttackMoto == null)
        {
            collectPos.Set(m_Obj.transform.position.x, m_Obj.transform.position.y, m_Obj.transform.position.z);
            if (Physics.Raycast(collectPos, m_Obj.transform.right, out m_Hit, 1.0f, 1 << 13))
            {
                int tHitMotoId2 = int.Parse(m_Hit.transform.gameObject.name);
                if (tHitMotoId2 == MyMotoDefine.s_MYMOTO)
                {
                    tIsAttackMoto = m_Win.m_Scene.m_MyMoto;
                }
            }
        }

        return tIsAttackMoto;
    }

    /// <summary>
    /// 杀戮模式AI摩托前方攻击检测
    /// </summary>
    public MyMoto m_CheckForwardAttack()
    {
        // A single forward ray from RayPos only, with no fallback from the root.
        collectPos.Set(m_RayPosObj.transform.position.x, m_RayPosObj.transform.position.y, m_RayPosObj.transform.position.z);
        if (Physics.Raycast(collectPos, m_RayPosObj.transform.forward, out m_Hit, 1.0f, 1 << 13))
        {
            int tHitMotoId = int.Parse(m_Hit.transform.gameObject.name);
            if (tHitMotoId == MyMotoDefine.s_MYMOTO)
            {
                return m_Win.m_Scene.m_MyMoto;//  杀戮模式玩家摩托在最后面ID = 8   
            }
        }

        return null;
    }




    #region // -------------------- 第一状态切换 --------------------
    /// <summary>
    /// 转换为无
    /// </summary>
    /// <returns></returns>
    public bool m_ChangeToNone()
    {
        // No guard, so entering the same state again is allowed. Both this method and
        // m_ChangeToCreate always return true.
        m_StateMachine.ChangeState(m_StateNone);
        return true;
    }

    /// <summary>
    /// 转换为创建
    /// </summary>
    /// <returns></returns>
    public bool m_ChangeToCreate()
    {
        m_StateMachine.ChangeState(m_StateCreate);
        return true;
    }

    /// <summary>
    /// 转换为停止
    /// </summary>
    /// <returns></returns>
    public void m_ChangeToStop()
    {
        // Skipped when already stopped, so the Stop state is not re-entered.
        if (m_eStatus != AiMotoDeathState.STATUS.STOP)
        {
            m_StateMachine.ChangeState(m_StateStop);
        }
    }

    /// <summary>
    /// 转换为行走
    /// </summary>
    /// <returns></returns>
    public void m_ChangeToWalk()
    {
        // Refused while dead, so only ChangeToReset leaves Death.
        if (m_eStatus != AiMotoDeathState.STATUS.WALK && m_eStatus != AiMotoDeathState.STATUS.DEATH)
        {
            m_StateMachine.ChangeState(m_StateWalk);
        }
    }

    /// <summary>
    /// 转换为行走
    /// </summary>
    /// <returns></returns>
    public void m_ChangeToWalkAtEnd()
    {
        if (m_eStatus != AiMotoDeathState.STATUS.WALK && m_eStatus != AiMotoDeathState.STATUS.DEATH)
        {
            // Starts two points past the nearest path match. The index may pass the end, and
            // m_Forward wraps it to 0.
            m_nCurrentPos = m_GetNearestPosFromPath(m_Obj.transform.position) + 2;

            m_ChangeToWalk();
        }
    }

    /// <summary>
    /// 转换为追逐
    /// </summary>
    /// <returns></returns>
    public void m_ChangeToFollow()
    {
        // The catch-up target speed is set before entering Follow.
        if (m_eStatus != AiMotoDeathState.STATUS.FOLLOW && m_eStatus != AiMotoDeathState.STATUS.DEATH)
        {
            m_Speed(1);
            m_StateMachine.ChangeState(m_StateFollow);
        }
    }

    /// <summary>
    /// 转换为死亡
    /// </summary>
    /// <returns></returns>
    public void m_ChangeToDeath()
    {
        // The guard makes the scene kill count rise once per death, even when damage keeps
        // arriving.
        if (m_eStatus != AiMotoDeathState.STATUS.DEATH)
        {  
            m_StateMachine.ChangeState(m_StateDeath);
            m_Scene.m_nKill_Num++;
        }
    }

    /// <summary>
    /// 转换为被击
    /// </summary>
    /// <returns></returns>
    public void m_ChangeToHit()
    {
    }

    /// <summary>
    /// 转换为重生
    /// </summary>
    /// <returns></returns>
    public void ChangeToReset()
    {
        // Only valid from Death. The bar slot is released as the bike respawns.
        if (m_eStatus == AiMotoDeathState.STATUS.DEATH)
        {
            m_StateMachine.ChangeState(m_StateReset);
            m_HideAiBloodBar();
        }
    }
    #endregion
    #region // -------------------- 第二状态切换 --------------------
    /// <summary>
    /// 转换为左攻击
    /// </summary>
    public void ChangeToSecondAttackLeft()
    {
        // The attack states refuse re-entry into the same attack and any attack while the movement
        // machine is dead.
        if (m_eSecondStatus != AiMotoDeathSecondState.STATUS.ATTACK_LEFT && m_eStatus != AiMotoDeathState.STATUS.DEATH)
        {
            m_StateSecondMachine.ChangeState(m_StateSecondAttackLeft);
        }
    }

    /// <summary>
    /// 转换为右攻击
    /// </summary>
    public void ChangeToSecondAttackRight()
    {
        if (m_eSecondStatus != AiMotoDeathSecondState.STATUS.ATTACK_RIGHT && m_eStatus != AiMotoDeathState.STATUS.DEATH)
        {
            m_StateSecondMachine.ChangeState(m_StateSecondAttackRight);
        }
    }

    /// <summary>
    /// 转换为前攻击
    /// </summary>
    public void ChangeToSecondAttackForward()
    {
        if (m_eSecondStatus != AiMotoDeathSecondState.STATUS.ATTACK_FORWARD && m_eStatus != AiMotoDeathState.STATUS.DEATH)
        {
            m_StateSecondMachine.ChangeState(m_StateSecondAttackForward);
        }
    }

    /// <summary>
    /// 转换为空闲
    /// </summary>
    public void ChangeToSecondIdle()
    {
        // Idle and None switch unconditionally, including while dead.
        m_StateSecondMachine.ChangeState(m_StateSecondIdle);
    }

    /// <summary>
    /// 转换为无
    /// </summary>
    public void ChangeToSecondNone()
    {
        m_StateSecondMachine.ChangeState(m_StateSecondNone);
    }
    #endregion
}
