/*
 * Represents one pickup or trackside object in the race scene and drives it through a per-item
 * state machine. m_Create loads the item's template, places it on the ground, creates its model
 * and show-effect objects, turns them to match the road under the player's moto, and sizes the box
 * collider. It then builds one instance of every ItemState class, enters Create, and adds the item
 * to the scene's update list, so Update advances the machine each frame. Create.Enter switches
 * straight on to a motion state chosen by template type. When a moto touches the item, m_Collect
 * dispatches on template id: it either acts on that moto or moves the item into a pickup state,
 * and the three Attrace states shown finish by switching to Death.
 */
using UnityEngine;

public class Item
{
    /// <summary>
    /// Set in the constructor from the client singleton's scene window. Every scene list the item
    /// joins or reads goes through this reference.
    /// </summary>
    public Scene m_Scene;
    /// <summary>
    /// Index given to m_Create. Both GameObjects are named from it plus 100, so index 5 gives the
    /// name "105".
    /// </summary>
    public int m_nIndex = 0;
    public GameObject m_Obj = null;                 //  模型对象
    public GameObject m_ShowObj = null;             //  显示的对象 
    /// <summary>
    /// Copy of the current state, written by each state's Enter. The m_ChangeTo guards compare
    /// against it so they do not re-enter the same state.
    /// </summary>
    public ItemState.STATUS m_eStatus = ItemState.STATUS.NONE;
    public string m_strName = string.Empty;         //  名字 

    /// <summary>
    /// Created only by m_Create(int, int, Vector3, float[]), so Update works only on items built
    /// through that overload.
    /// </summary>
    public StateMachine<Item> m_StateMachine;
    /// <summary>
    /// One instance of each state is built in m_Create and reused for every transition. Per-state
    /// fields, such as Patrol's waypoint index, therefore carry over between visits.
    /// </summary>
    public ItemState.None m_StateNone;
    public ItemState.Create m_StateCreate;
    public ItemState.Idle m_StateIdle;
    public ItemState.Patrol m_StatePatrol;
    public ItemState.Rotation m_StateRotation;
    public ItemState.Zoom m_StateZoom;
    public ItemState.GoldAttrace m_StateGoldAttrace;
    public ItemState.NitrogenAttrace m_StateNitrogenAttrace;
    public ItemState.MagnetAttrace m_StateMagnetAttrace;
    public ItemState.Missle m_StateMissle;
    public ItemState.Breach m_StateBreach;
    public ItemState.PickWeapons m_StatePickWeapons;//拾取武器
    public ItemState.ThrowWeapons m_StateThrowWeapons;
    public ItemState.Death m_StateDeath;
    public ItemState.AddHp m_StateAddHp;
    public ItemState.ShieldOn m_StateShieldOn;


    public ItemTemplate m_Template;
    /// <summary>
    /// Speed used by m_Forward. Each call moves the object nTimeCount * m_nSpeed units.
    /// </summary>
    public float m_nSpeed = 0;
    /// <summary>
    /// Patrol reads this as flat x,z pairs: [x0, z0, x1, z1, ...]. A null list sends Patrol
    /// straight to Idle.
    /// </summary>
    public float[] m_ParameterList;
    /// <summary>
    /// Ground-snapped spawn point. It is raised 0.5 for template 1 and by 0.9 when a show effect
    /// exists, and Create.Enter moves the model back here.
    /// </summary>
    public Vector3 m_BirthPos = new Vector3();      //  出生位置 
    public Vector3 collectPos = new Vector3();
    public RaycastHit m_Hit;
    /// <summary>
    /// Total distance covered by m_Forward calls. m_Create resets it to 0 for template 15.
    /// </summary>
    public float m_MissleAttackDis = 0;
    public Item()
    {
        // Every Item needs the client's scene window to already hold a scene at construction time.
        m_Scene = Client.m_GetInstance().m_SceneWin.m_Scene;
    }

    /// <summary>
    /// Reads m_Template, so it is only meaningful after one of the m_Create overloads has run.
    /// </summary>
    public override string ToString()
    {
        return string.Format(" 物品 type = {0}, id = {1}, name = {2}, state = {3}, index = {4}",
            m_Template.m_nType, m_Template.m_nId, m_Template.m_strName, m_eStatus, m_nIndex);
    }

    public void Update(float nTime)
    {
        m_StateMachine.Update(nTime);
    }
    /// <summary>
    /// Full spawn. It builds the visuals, orients and sizes them, builds every state, enters
    /// Create, and registers the item with the scene. Always returns true.
    /// </summary>
    public bool m_Create(int nIndex, int nId, Vector3 pos, float[] parameter)
    {
        // Status starts at NONE until Create.Enter overwrites it. The default branch of m_Collect
        // ignores items still in NONE.
        m_eStatus = ItemState.STATUS.NONE;

        m_nIndex = nIndex;
        m_ParameterList = parameter;
        m_Template = Client.m_GetInstance().m_ItemManager.m_GetTemplate(nId);
        if (m_Template.m_nId == 15)
        {
            m_MissleAttackDis = 0;
        }

        // Height is the larger of the ground height sampled by the player's moto and the requested
        // y. For example, ground 1.2 with pos.y 3 gives 3, and ground 4 with pos.y 3 gives 4.
        float y = m_Scene.m_MyMoto.m_Ground(pos.x, pos.y, pos.z);   //  地面点
        if (y < pos.y)
        {
            y = pos.y;
        }
        if (m_Template.m_nId == 1)
        {
            y = y + 0.5f;
        }
        m_BirthPos.Set(pos.x, y, pos.z);
        if (m_Template.m_strMesh != string.Empty)
        {
            // Model prefabs are loaded by name from the Resources "Perfabs/" path and parented
            // under the client's map object.
            GameObject tmpGO = Resources.Load("Perfabs/" + m_Template.m_strMesh) as GameObject;
            m_Obj = Object.Instantiate(tmpGO) as GameObject;
            if (null == m_Obj)
            {
                Debug.LogError("模型名: " + m_Template.m_strMesh);
            }

            m_Obj.transform.parent = Client.m_GetInstance().m_MapObj.transform;
            m_Obj.transform.position = m_BirthPos;
        }

        if (m_Template.m_strShow_Effect != string.Empty)
        {
            // The 0.9 raise is kept in m_BirthPos, so the model is also placed at the raised
            // height when Create.Enter repositions it.
            m_BirthPos.y += 0.9f;
            GameObject tmpGO = Resources.Load("effect/" + m_Template.m_strShow_Effect) as GameObject;
            m_ShowObj = Object.Instantiate(tmpGO) as GameObject;
            if (null == m_ShowObj)
            {
                Debug.LogError("显示特效名: " + m_Template.m_strShow_Effect);
            }

            m_ShowObj.transform.parent = Client.m_GetInstance().m_MapObj.transform;
            m_ShowObj.transform.position = m_BirthPos;

            // The show object gets the same index-based name as the model, e.g. index 0 gives
            // "100".
            m_ShowObj.name = (m_nIndex + 100).ToString();

            // When a show effect exists, the model starts hidden and only the effect is visible.
            // Create.Enter applies the same rule.
            if (m_Obj != null)
                m_Obj.SetActive(false);


            // Template 24 starts hidden when the SDK popup order is 0, matching the inline "first
            // time not shown" rule. Create.Enter repeats this check.
            if (m_Template.m_nId == 24 && Client.m_GetInstance().m_RunSdk.GetPopupOrder() == 0)//第一次不显示
            {
                m_ShowObj.SetActive(false);
            }
        }

        // Items whose template has m_nBreach equal to 1 are also tracked in the scene's breach
        // list.
        if (m_Template.m_nBreach == 1)
        {
            m_Scene.m_BreachList.Add(this);
        }

        // Orientation runs when a model exists, or for template 24, which may have only a show
        // object.
        if (m_Obj != null || nId == 24)
        {
            if (m_Template.m_nId == 15) // 导弹
            {
                // The missile takes the player moto's current facing, so m_Forward then flies it
                // along the moto's heading.
                m_Obj.transform.eulerAngles = m_Scene.m_MyMoto.m_Obj.transform.eulerAngles; 
            }
            else if (m_Scene.m_MyMoto.m_Hit.transform != null)
            {
                // Copies the rotation of the road piece the moto's raycast hit, turning yaw by 180
                // when the scene template's m_nDir is -1. For example, road yaw 30 with m_nDir -1
                // gives yaw 210.
                Vector3 tmpEulerAngles = new Vector3(m_Scene.m_MyMoto.m_Hit.transform.eulerAngles.x, m_Scene.m_MyMoto.m_Hit.transform.eulerAngles.y + (m_Scene.m_Template.m_nDir == -1 ? 1 : 0) * 180, m_Scene.m_MyMoto.m_Hit.transform.eulerAngles.z);
                if (m_Obj != null)
                {
                    m_Obj.transform.eulerAngles = tmpEulerAngles;
                }

                if (m_Template.m_strShow_Effect != string.Empty)
                {
                    m_ShowObj.transform.eulerAngles = tmpEulerAngles;
                }

                if (m_Template.m_nId == 16 || m_Template.m_nId == 17)
                {
                    // Templates 16 and 17 widen their x scale by the road's x scale minus 1. For
                    // example, a model with x scale 1 on a road with x scale 3 ends at 3.
                    m_Obj.transform.localScale = new Vector3(m_Obj.transform.localScale.x + (m_Scene.m_MyMoto.m_Hit.transform.localScale.x - 1), m_Obj.transform.localScale.y, m_Obj.transform.localScale.z);
                }
            }
            else
                Debug.LogError("道具取路面的方向错误"+ (m_Obj != null ? m_Obj.transform.eulerAngles.ToString() : "null")+",m_nId="+ m_Template.m_nId+",m_nIndex="+ m_nIndex);

            if(m_Obj!=null)
                m_Obj.name = (m_nIndex + 100).ToString();
        }
        //  设置碰撞器大小
        if (m_Template.m_nCollider_Size[0] != 0 || m_Template.m_nCollider_Size[1] != 0 || m_Template.m_nCollider_Size[2] != 0)
        {
            if (m_ShowObj != null)
            {
                BoxCollider tmpCollider = m_ShowObj.GetComponent<BoxCollider>();
                tmpCollider.size = new Vector3(m_Template.m_nCollider_Size[0], m_Template.m_nCollider_Size[1], m_Template.m_nCollider_Size[2])* m_Scene.m_nGetWeapon;
            }
            else
            {
                BoxCollider tmpCollider = m_Obj.GetComponent<BoxCollider>();
                tmpCollider.size = new Vector3(m_Template.m_nCollider_Size[0], m_Template.m_nCollider_Size[1], m_Template.m_nCollider_Size[2]);
            }
        }

        // The machine and states are built after the GameObjects because Create.Enter reads m_Obj
        // and m_ShowObj and immediately switches to a motion state.
        m_StateMachine = new StateMachine<Item>(this);

        m_StateNone = new ItemState.None(this);
        m_StateCreate = new ItemState.Create(this);
        m_StateIdle = new ItemState.Idle(this);
        m_StatePatrol = new ItemState.Patrol(this);
        m_StateRotation = new ItemState.Rotation(this);
        m_StateZoom = new ItemState.Zoom(this);
        m_StateGoldAttrace = new ItemState.GoldAttrace(this);
        m_StateNitrogenAttrace = new ItemState.NitrogenAttrace(this);
        m_StateMagnetAttrace = new ItemState.MagnetAttrace(this);
        m_StateMissle = new ItemState.Missle(this);
        m_StateBreach = new ItemState.Breach(this);
        m_StatePickWeapons = new ItemState.PickWeapons(this);
        m_StateThrowWeapons = new ItemState.ThrowWeapons(this);
        m_StateDeath = new ItemState.Death(this);
        m_StateAddHp = new ItemState.AddHp(this);
        m_StateShieldOn = new ItemState.ShieldOn(this);

        // Entering Create before the item joins the update list means the first Update already
        // runs the motion state chosen by template type.
        m_ChangeToCreate();
        m_Scene.m_ItemUpdateList.Add(this);

        if (m_Template.m_nId == 1)
        {
            // Template 1 items are also kept in the scene's gold list.
            m_Scene.m_GoldList.Add(this);
        }

        return true;
    }

    /// <summary>
    /// Light overload. It only loads the template and instantiates the model at the origin; there
    /// is no state machine, no scene registration and no collider sizing.
    /// </summary>
    public bool m_Create(int nId)
    {
        m_Template = Client.m_GetInstance().m_ItemManager.m_GetTemplate(nId);
        if (m_Template.m_strMesh != string.Empty)
        {
            GameObject tmpGO = Resources.Load("Perfabs/" + m_Template.m_strMesh) as GameObject;
            m_Obj = Object.Instantiate(tmpGO) as GameObject;
            if (null == m_Obj)
            {
                Debug.LogError("模型名: " + m_Template.m_strMesh);
            }

            m_Obj.transform.parent = Client.m_GetInstance().m_MapObj.transform;
            m_Obj.transform.position = new Vector3(0, 0, 0);
        }
        return true;
    }

    /// <summary>
    /// Destroys only the model object and clears the reference. The show object and scene list
    /// entries are left as they are.
    /// </summary>
    public void m_Release()
    {
        Object.Destroy(m_Obj);
        m_Obj = null;
    }

    /// <summary>
    /// Sets x and z of the model's box collider to nSize. y is also nSize when bFlag is true;
    /// otherwise y doubles the current height. For example, height 1 with nSize 3 and bFlag false
    /// gives (3, 2, 3).
    /// </summary>
    public void m_SetCollider(float nSize, bool bFlag = true)
    {
        BoxCollider tmpCollider = m_Obj.GetComponent<BoxCollider>();

        float y = tmpCollider.size.y * 2;
        if (bFlag)
            y = nSize;
        tmpCollider.size = new Vector3(nSize, y, nSize);
    }

    /// <summary>
    /// nIndex identifies the moto that touched the item. MyMotoDefine.s_MYMOTO means the player;
    /// any other value indexes m_Scene.m_MotoList. Most ids react only to the player. Templates 4,
    /// 5 and 6 also make other motos jump, and the finish-line rank for template 16 is recorded for
    /// any index up to 8.
    /// </summary>
    public void m_Collect(int nIndex)
    {
        int nId = m_Template.m_nId;
        bool isDeath = false;
        switch (nId)
        {
            case 1:
                {
                    if (nIndex == MyMotoDefine.s_MYMOTO)
                    {
                        // Templates 1, 2, 3, 8 and 14 move this item into its own pickup state.
                        // Their guards keep a repeated touch from counting twice.
                        this.m_ChangeToGoldAttrace(nId);
                        isDeath = true;
                    }
                    break;
                }
            case 2:
                {
                    if (nIndex == MyMotoDefine.s_MYMOTO)
                    {
                        this.m_ChangeToNitrogenAttrace(nId);
                        isDeath = true;
                    }
                    break;
                }
            case 3:
                {
                    if (nIndex == MyMotoDefine.s_MYMOTO)
                    {
                        this.m_ChangeToMagnetAttrace(nId);
                        isDeath = true;
                    }
                    break;
                }
            case 4:
                {
                    // Templates 4 to 6 jump the toucher. The player's call passes the id; other
                    // motos use the parameterless overloads. Only the player's touch counts as a
                    // pickup.
                    if (nIndex == MyMotoDefine.s_MYMOTO)
                    {
                        m_Scene.m_MyMoto.m_ChangeToJumpLeft(nId);
                        isDeath = true;
                    }
                    else
                    {
                        m_Scene.m_MotoList[nIndex].m_ChangeToJumpLeft();
                    }
                    break;
                }
            case 5:
                {
                    if (nIndex == MyMotoDefine.s_MYMOTO)
                    {
                        m_Scene.m_MyMoto.m_ChangeToJumpRight(nId);
                        isDeath = true;
                    }
                    else
                    {
                        m_Scene.m_MotoList[nIndex].m_ChangeToJumpRight();
                    }
                    break;
                }
            case 6:
                {
                    if (nIndex == MyMotoDefine.s_MYMOTO)
                    {
                        m_Scene.m_MyMoto.m_ChangeToJump(nId);
                        isDeath = true;
                    }
                    else
                    {
                        m_Scene.m_MotoList[nIndex].m_ChangeToJump();
                    }
                    break;
                }
            case 7:
                {
                    if (nIndex == MyMotoDefine.s_MYMOTO)
                    {
                        m_Scene.m_MyMoto.m_AddSpeedArea(nId);
                        isDeath = true;
                    }
                    break;
                }
            case 8:
                {
                    if (nIndex == MyMotoDefine.s_MYMOTO)
                    {
                        this.m_ChangeToShield(nId);
                        isDeath = true;
                    }

                    break;
                }
            case 9:
                {
                    if (nIndex == MyMotoDefine.s_MYMOTO)
                    {
                        // Templates 9 to 13 share one handler: the player moto takes an impact
                        // from this item's model, passing the id.
                        m_Scene.m_MyMoto.m_Impact(m_Obj, nId);
                        isDeath = true;
                    }

                    break;
                }
            case 10:
                {
                    if (nIndex == MyMotoDefine.s_MYMOTO)
                    {
                        m_Scene.m_MyMoto.m_Impact(m_Obj, nId);
                        isDeath = true;
                    }

                    break;
                }
            case 11:
                {
                    if (nIndex == MyMotoDefine.s_MYMOTO)
                    {
                        m_Scene.m_MyMoto.m_Impact(m_Obj, nId);
                        isDeath = true;
                    }

                    break;
                }
            case 12:
                {
                    if (nIndex == MyMotoDefine.s_MYMOTO)
                    {
                        m_Scene.m_MyMoto.m_Impact(m_Obj, nId);
                        isDeath = true;
                    }
                    break;
                }
            case 13:
                {
                    if (nIndex == MyMotoDefine.s_MYMOTO)
                    {
                        m_Scene.m_MyMoto.m_Impact(m_Obj, nId);
                        isDeath = true;
                    }
                    break;
                }
            case 14:
                {
                    if (nIndex == MyMotoDefine.s_MYMOTO)
                    {
                        this.m_ChangeToAddHp(nId);
                        isDeath = true;
                    }
                    break;
                }

            case 16:
                {
                    // Finish line for race scenes (scene template type 1). The toucher is added to
                    // the first m_MotoEndRank slot holding 100, unless it is already listed. For
                    // example, [3, 100, 100] with nIndex 5 becomes [3, 5, 100], and a second touch
                    // by 5 changes nothing.
                    if (nIndex <= 8 && m_Scene.m_Template.m_nType==1) {
                        bool bIsAdd = false;
                        for (int i = 0; i < m_Scene.m_MotoEndRank.Length; i++)
                        {
                            if (m_Scene.m_MotoEndRank[i] == nIndex)
                            {
                                bIsAdd = true;
                                break;
                            }
                        }
                        if (!bIsAdd)
                        {
                            for (int i = 0; i < m_Scene.m_MotoEndRank.Length; i++)
                            {
                                if (m_Scene.m_MotoEndRank[i] == 100)
                                {
                                    m_Scene.m_MotoEndRank[i] = nIndex;
                                    break;
                                }
                            }

                        }
                        UnityEngine.Debug.Log("碰撞到终点线！！！！！！！！！！！！");
                    }

                    if (nIndex == MyMotoDefine.s_MYMOTO)
                    {
                        // Only the player's crossing triggers the moto's end-of-destination
                        // handling; other motos are only ranked.
                        m_Scene.m_MyMoto.m_DestinationEnd(nId);
                        isDeath = true;
                    }
                    break;
                }
            case 17:
                {
                    if (nIndex == MyMotoDefine.s_MYMOTO)
                    {
                        m_Scene.m_MyMoto.m_DestinationBegin(nId);
                        isDeath = true;
                    }
                    break;
                }
            case 18:
                {
                    if (nIndex == MyMotoDefine.s_MYMOTO)
                    {
                        m_ChangeToPickWeapons(nId);
                        isDeath = true;
                    }
                    break;
                }
            case 24:
                {
                    if (nIndex == MyMotoDefine.s_MYMOTO)
                    {
                        // Template 24 opens the gift flow in m_ChangeToGift rather than changing
                        // this item's state.
                        m_ChangeToGift();
                        isDeath = true;
                    }
                    break;
                }
            default:
                {
                    // Ids without a case, including 15, go to Death only when the player touches
                    // them and the item has already left NONE.
                    if (m_eStatus != ItemState.STATUS.NONE)
                    {
                        if (nIndex == MyMotoDefine.s_MYMOTO)
                        {

                            m_ChangeToDeath();
                        }
                    }

                    break;
                }
        }

        // Every player pickup that set isDeath asks the scene window to refresh its task prompt.
        if (isDeath)
        {
            Client.m_GetInstance().m_SceneWin.m_TaskPrompt();
            return;
        }
       
    }

    /// <summary>
    /// Moves the model along its forward vector by time × speed and pins y to 2.4. For example,
    /// speed 20 over 0.05 s moves it 1 unit and adds 1 to m_MissleAttackDis.
    /// </summary>
    public void m_Forward(float nTimeCount)
    {
        Vector3 pos = m_Obj.transform.position;
        float nLength = nTimeCount * m_nSpeed;
        Vector3 tmpPos = pos + m_Obj.transform.forward * nLength;
        m_MissleAttackDis += nLength;
        m_Obj.transform.position = new Vector3(tmpPos.x, 2.4f, tmpPos.z);
    }

    public void m_ChangeToNone()
    {
        m_StateMachine.ChangeState(m_StateNone);
    }

    public void m_ChangeToCreate()
    {
        m_StateMachine.ChangeState(m_StateCreate);
    }

    public void m_ChangeToIdle()
    {
        m_StateMachine.ChangeState(m_StateIdle);
    }

    public void m_ChangeToPatrol()
    {
        m_StateMachine.ChangeState(m_StatePatrol);
    }

    public void m_ChangeToRotation()
    {
        m_StateMachine.ChangeState(m_StateRotation);
    }

    public void m_ChangeToZoom()
    {
        m_StateMachine.ChangeState(m_StateZoom);
    }


    /// <summary>
    /// Guarded on status so a second touch during the animation neither recounts the pickup nor
    /// replays the gold sound. The counter m_MotoGetItems is indexed by template id.
    /// </summary>
    public void m_ChangeToGoldAttrace(int id)
    {
        if (m_eStatus != ItemState.STATUS.GOLD_ATTRACE)
        {
            m_StateMachine.ChangeState(m_StateGoldAttrace);
            m_Scene.m_MotoGetItems[id]++;
            SoundManger.m_playOneShot(Comm.SOUND_GOLD, 0.5f);
        }
    }

    public void m_ChangeToNitrogenAttrace(int id)
    {
        if (m_eStatus != ItemState.STATUS.NITROGEN_ATTRACE)
        {
            m_StateMachine.ChangeState(m_StateNitrogenAttrace);
            m_Scene.m_MotoGetItems[id]++;
        }
    }

    public void m_ChangeToMagnetAttrace(int id)
    {
        if (m_eStatus != ItemState.STATUS.MAGNET_ATTRACE)
        {
            m_StateMachine.ChangeState(m_StateMagnetAttrace);
            m_Scene.m_MotoGetItems[id]++;
        }
    }

    /// <summary>
    /// The Missle and Breach changes are skipped when the item is already in that state, avoiding a
    /// restart of its Enter.
    /// </summary>
    public void m_ChangeToMissle()
    {
        if (m_eStatus != ItemState.STATUS.MISSILE)
        {
            m_StateMachine.ChangeState(m_StateMissle);
        }
    }

    public void m_ChangeToBreach()
    {
        if (m_eStatus != ItemState.STATUS.BREACH)
        {
            m_StateMachine.ChangeState(m_StateBreach);
        }
    }

    /// <summary>
    /// Unlike the other pickups this has no status guard, so each call replays the pickup sound and
    /// re-enters PickWeapons.
    /// </summary>
    public void m_ChangeToPickWeapons(int id)
    {
        SoundManger.m_playOneShot(Comm.MUSIC_PICK, 0.5f);
        m_StateMachine.ChangeState(m_StatePickWeapons);
    }

    public void m_ChangeToThrowWeapons()    //扔武器
    {
        // Throwing is refused while already throwing or after Death.
        if (m_eStatus != ItemState.STATUS.THROW_WEAPONS && m_eStatus != ItemState.STATUS.DEATH)
        {
            m_StateMachine.ChangeState(m_StateThrowWeapons);
        }
    }

    public void m_ChangeToDeath()
    {
        m_StateMachine.ChangeState(m_StateDeath);
    }

    /// <summary>
    /// Pauses the scene and has the public window show the contents of gift template 13 with gift
    /// type 21, per the inline comments. It needs m_ShowObj, since it hides it. No state change is
    /// made here.
    /// </summary>
    public void m_ChangeToGift()
    {
        SoundManger.m_playOneShot(Comm.MUSIC_PACKAGE, 1);
        Client.m_GetInstance().m_SceneWin.m_bIsPase = true;//暂停
        Client.m_GetInstance().m_PublicWin.m_nGiftType = 21;//21为第一次免费,22为第二次免费
        Client.m_GetInstance().m_PublicWin.m_nGiftTemplate = Client.m_GetInstance().m_GiftEemplateManger.GetTemplate(13);//加载宝箱奖品列表
        Client.m_GetInstance().m_PublicWin.m_ShowGiftInfo();//显示奖品列表
        m_ShowObj.SetActive(false);
    }

    /// <summary>
    /// A negative template hp is clamped to 0 before it reaches m_SetHP. For example, m_nHp -5
    /// sends 0 and m_nHp 20 sends 20.
    /// </summary>
    public void m_ChangeToAddHp(int id)
    {
        if (m_eStatus != ItemState.STATUS.ADD_HP)
        {
            m_StateMachine.ChangeState(m_StateAddHp);
            int nhp = m_Template.m_nHp;
            m_Scene.m_MyMoto.m_SetHP(nhp < 0 ? 0 : nhp);
            m_Scene.m_MotoGetItems[id]++;
        }
    }

    /// <summary>
    /// Turns on the player moto's shield once per entry into SHIELD and counts the pickup by
    /// template id.
    /// </summary>
    public void m_ChangeToShield(int id)
    {
        if (m_eStatus != ItemState.STATUS.SHIELD)
        {
            m_StateMachine.ChangeState(m_StateShieldOn);
            m_Scene.m_MyMoto.m_Shield();
            m_Scene.m_MotoGetItems[id]++;
        }
    }
}
namespace ItemState
{
    /// <summary>
    /// Resting state. It only records NONE, which makes m_Collect's default branch ignore the item.
    /// </summary>
    public class None : State<Item>
    {
        public None(Item owner)
        {
            m_pOwner = owner;
        }

        public override void Enter()
        {
            m_pOwner.m_eStatus = ItemState.STATUS.NONE;
        }

        public override void Execute(float nTime)
        {


        }

        public override void Exit()
        {
        }

    }


    /// <summary>
    /// Entry state. It shows the right visual, resets the model to the birth point, then hands off
    /// to a motion state by template type: 1 Rotation, 2 Patrol, 3 Zoom, 4 Missle, anything else
    /// Idle.
    /// </summary>
    public class Create : State<Item>
    {
        public Create(Item owner)
        {
            m_pOwner = owner;
        }

        public override void Enter()
        {
            m_pOwner.m_eStatus = ItemState.STATUS.CREATE;
            m_nTick = 1;
            m_nTime = 0;
            m_nTimeMax = 0.01f;

            if (m_pOwner.m_Template.m_strShow_Effect != string.Empty)
            {
                if (m_pOwner.m_Obj != null)
                {
                    m_pOwner.m_Obj.SetActive(false);
                }
                // Same first-time hiding of template 24 as in m_Create. Otherwise the effect is
                // switched on and the model stays hidden.
                if (m_pOwner.m_Template.m_nId != 24 || Client.m_GetInstance().m_RunSdk.GetPopupOrder() != 0)//第一次不显示
                {
                    m_pOwner.m_ShowObj.SetActive(true);
                }
            }
            else
            {
                // Items with no show effect must have a model, since it is shown here without a
                // null check.
                m_pOwner.m_Obj.SetActive(true);
            }
            if (m_pOwner.m_Obj != null)
            {
                m_pOwner.m_Obj.transform.position = m_pOwner.m_BirthPos;
            }


            if (m_pOwner.m_Template.m_nType == 1)   //    旋转类道具
            {
                m_pOwner.m_ChangeToRotation();
            }
            else if (m_pOwner.m_Template.m_nType == 2)
            {
                m_pOwner.m_ChangeToPatrol();
            }
            else if (m_pOwner.m_Template.m_nType == 3)
            {
                m_pOwner.m_ChangeToZoom();
            }
            else if (m_pOwner.m_Template.m_nType == 4)      //    导弹类道具
            {
                m_pOwner.m_ChangeToMissle();
            }
            else
            {
                m_pOwner.m_ChangeToIdle();
            }
        }

        /// <summary>
        /// Tick 1 waits 0.01 s, tick 2 passes straight to -1, and after that Execute does nothing.
        /// </summary>
        public override void Execute(float nTime)
        {

            if (m_nTick == 1)
            {
                m_nTime += nTime;
                if (m_nTime >= m_nTimeMax)
                {
                    m_nTime = 0;
                    m_nTick = 2;
                }
            }
            else if (m_nTick == 2)
            {
                m_nTick = -1;
            }
        }

        public override void Exit()
        {
        }

    }

    /// <summary>
    /// Stationary state. It only records IDLE.
    /// </summary>
    public class Idle : State<Item>
    {
        public Idle(Item owner)
        {
            m_pOwner = owner;
        }

        public override void Enter()
        {
            m_pOwner.m_eStatus = ItemState.STATUS.IDLE;
        }

        public override void Execute(float nTime)
        {


        }

        public override void Exit()
        {
        }

    }

    /// <summary>
    /// Moves the model between the x,z points of m_ParameterList at height 0.5. It waits 0.6 s at
    /// first, then every 0.1 s steps toward the current target at 6 units per second. On arrival it
    /// waits a random 2–5 s before picking the next point.
    /// </summary>
    public class Patrol : State<Item>
    {
        /// <summary>
        /// Not reset in Enter, so re-entering Patrol continues from the last waypoint.
        /// </summary>
        private int m_nCurrentPos = 0;
        private Vector3 m_TargetPos = new Vector3();

        public Patrol(Item owner)
        {
            m_pOwner = owner;
        }

        public override void Enter()
        {
            m_pOwner.m_eStatus = ItemState.STATUS.PATROL;
            m_nTick = 1;
            m_nTime = 0;
            m_nTimeMax = 0.6f;

            if (m_pOwner.m_ParameterList == null)
            {
                m_pOwner.m_ChangeToIdle();
                m_nTick = -1;
                return;
            }

        }

        public override void Execute(float nTime)
        {

            if (m_nTick == 1)
            {
                m_nTime += nTime;
                if (m_nTime >= m_nTimeMax)
                {
                    m_nTime = 0;
                    m_nTimeMax = 0.1f;
                    m_nTick = 2;

                    // The index advances before use, so the first target is the second pair,
                    // wrapping to 0 past the end. For a 6-value list, the positions run 1, 2, then
                    // 0.
                    m_nCurrentPos += 1;
                    if (m_nCurrentPos * 2 >= m_pOwner.m_ParameterList.Length)
                    {
                        m_nCurrentPos = 0;
                    }

                    m_TargetPos.Set(m_pOwner.m_ParameterList[m_nCurrentPos * 2], 0.5f, m_pOwner.m_ParameterList[m_nCurrentPos * 2 + 1]);

                }
            }
            else if (m_nTick == 2)
            {
                m_nTime += nTime;
                if (m_nTime >= m_nTimeMax)
                {
                    m_nTimeCount = m_nTime;
                    m_nTime = 0;

                    float nDis = Vector3.Distance(m_TargetPos, m_pOwner.m_Obj.transform.position);
                    // Step length is the elapsed time × 6, e.g. 0.1 s gives 0.6 units. Once the
                    // target is within one step, the model stops where it is without snapping onto
                    // the point.
                    float nLength = m_nTimeCount * 6;
                    if (nDis > nLength)
                    {
                        m_pOwner.m_Obj.transform.position = Vector3.MoveTowards(m_pOwner.m_Obj.transform.position, m_TargetPos, nLength);
                    }
                    else
                    {
                        m_nTime = 0;
                        m_nTimeMax = Random.Range(2f, 5f);
                        m_nTick = 1;
                    }
                }
            }
        }

        public override void Exit()
        {
        }
    }

    /// <summary>
    /// Every 0.3 s adds a fixed random yaw step to the model and zeroes its x and z rotation.
    /// </summary>
    public class Rotation : State<Item>
    {
        public Rotation(Item owner)
        {
            m_pOwner = owner;
        }

        private float m_nAngle = 6;
        public override void Enter()
        {
            m_pOwner.m_eStatus = ItemState.STATUS.ROTATION;
            m_nTick = 1;
            m_nTime = 0;
            m_nTimeMax = 0.3f;
            // The step is drawn once per entry in the range 6 to 18 degrees, so items spin at
            // different speeds.
            m_nAngle = Random.Range(6f, 18f);
        }

        public override void Execute(float nTime)
        {

            if (m_nTick == 1)
            {
                m_nTime += nTime;
                if (m_nTime >= m_nTimeMax)
                {
                    m_nTime = 0;
                    m_pOwner.m_Obj.transform.localEulerAngles = new Vector3(0, m_pOwner.m_Obj.transform.localEulerAngles.y + m_nAngle, 0);
                }

            }
        }

        public override void Exit()
        {
        }
    }

    /// <summary>
    /// Records ZOOM only; Execute makes no changes.
    /// </summary>
    public class Zoom : State<Item>
    {
        public Zoom(Item owner)
        {
            m_pOwner = owner;
        }

        public override void Enter()
        {
            m_pOwner.m_eStatus = ItemState.STATUS.ZOOM;

        }

        public override void Execute(float nTime)
        {


        }

        public override void Exit()
        {
        }

    }

    /// <summary>
    /// Flies a collected coin to the player moto and then kills the item.
    /// </summary>
    public class GoldAttrace : State<Item>
    {
        /// <summary>
        /// Start position captured on Enter. Movement is measured from here, not from the current
        /// position.
        /// </summary>
        Vector3 pos;
        public GoldAttrace(Item owner)
        {
            m_pOwner = owner;
        }

        public override void Enter()
        {
            m_pOwner.m_eStatus = ItemState.STATUS.GOLD_ATTRACE;
            m_nTick = 1;
            m_nTime = 0;
            m_nTimeMax = 0.03f;
            m_nFrame = 0;
            m_pOwner.m_Scene.m_MyMoto.m_Gold();
            pos = m_pOwner.m_Obj.transform.localPosition;
            m_nTimeCount = 0;
            // Switching the effect off and on again restarts it even if it is already playing.
            m_pOwner.m_Scene.m_MyMoto.m_GoldEffect.SetActive(false);
            m_pOwner.m_Scene.m_MyMoto.m_GoldEffect.SetActive(true);
        }

        /// <summary>
        /// Every 0.03 s the coin moves m_nTimeCount × 35 units from its start toward the moto and
        /// pulses between scale 1.3 and 1.0. It stops when within 1 unit or after num + 1 steps,
        /// snaps onto the moto, and dies on the next tick.
        /// </summary>
        public override void Execute(float nTime)
        {
            if (m_nTick == 1)
            {
                m_nTime += nTime;
                if (m_nTime >= m_nTimeMax)
                {

                    // Only the latest frame's delta is added, not the whole 0.03 s interval. For
                    // example, a total of 0.02 places the coin 0.7 units from its start.
                    m_nTimeCount += nTime;
                    m_nTime = 0;
                    Vector3 motoPos = m_pOwner.m_Scene.m_MyMoto.m_Obj.transform.localPosition;
                    float nDis = Vector3.Distance(m_pOwner.m_Obj.transform.localPosition, motoPos);
                    int num = 2;//飞行帧数
                    if (m_pOwner.m_Scene.m_MyMoto.m_bMagnet)
                    {
                        // With the magnet active the coin gets 9 steps instead of 3 to reach the
                        // moto.
                        num = 8;
                    }
                    if (nDis > 1f && m_nFrame <= num)
                    {
                        m_pOwner.m_Obj.transform.localPosition = Vector3.MoveTowards(pos, motoPos, m_nTimeCount * 35);
                        if (m_nFrame % 2 == 0)
                        {
                            m_pOwner.m_Obj.transform.localScale = new Vector3(1.3f, 1.3f, 1.3f);
                        }
                        else
                        {
                            m_pOwner.m_Obj.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
                        }
                        m_nFrame++;
                    }
                    else
                    {
                        m_pOwner.m_Obj.transform.localPosition = m_pOwner.m_Scene.m_MyMoto.m_Obj.transform.localPosition;
                        m_nTick = 2;
                        m_pOwner.m_Obj.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
                    }
                }
            }
            else if (m_nTick == 2)
            {
                m_pOwner.m_ChangeToDeath();
                m_nTick = -1;
            }
        }

        public override void Exit()
        {
        }
    }

    /// <summary>
    /// Adds nitrogen to the scene, restarts the moto's N2O pickup effect, pulses the show object
    /// four times, then switches to Death.
    /// </summary>
    public class NitrogenAttrace : State<Item>
    {
        public NitrogenAttrace(Item owner)
        {
            m_pOwner = owner;
        }

        public override void Enter()
        {
            m_pOwner.m_eStatus = ItemState.STATUS.NITROGEN_ATTRACE;
            m_nTick = 1;
            m_nTime = 0;
            m_nTimeMax = 0.03f;
            m_nFrame = 0;
            m_pOwner.m_Scene.m_SetNitrogenCount(1, 0);
            m_pOwner.m_Scene.m_MyMoto.m_GetN20Effect.SetActive(false);
            m_pOwner.m_Scene.m_MyMoto.m_GetN20Effect.SetActive(true);
        }

        public override void Execute(float nTime)
        {
            if (m_nTick == 1)
            {
                m_nTime += nTime;
                if (m_nTime >= m_nTimeMax)
                {
                    m_nTime = 0;
                    if (m_nFrame % 2 == 0)
                    {
                        m_pOwner.m_ShowObj.transform.localScale = new Vector3(1.3f, 1.3f, 1.3f);

                    }
                    else
                    {
                        m_pOwner.m_ShowObj.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
                    }

                    m_nFrame++;
                    // Frames 0 to 3 alternate between 1.3 and 1.0. After the fourth pulse the
                    // scale is reset and the next tick kills the item.
                    if (m_nFrame > 3)
                    {
                        m_nTick = 2;
                        m_pOwner.m_ShowObj.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);

                    }
                }
            }
            else if (m_nTick == 2)
            {
                m_pOwner.m_ChangeToDeath();
                m_nTick = -1;
            }
        }

        public override void Exit()
        {
        }
    }

    /// <summary>
    /// Starts the moto's magnet and plays the same four-pulse show-object animation as
    /// NitrogenAttrace before switching to Death.
    /// </summary>
    public class MagnetAttrace : State<Item>
    {
        public MagnetAttrace(Item owner)
        {
            m_pOwner = owner;
        }

        public override void Enter()
        {
            m_pOwner.m_eStatus = ItemState.STATUS.MAGNET_ATTRACE;
            m_nTick = 1;
            m_nTime = 0;
            m_nTimeMax = 0.03f;
            m_nFrame = 0;
            m_pOwner.m_Scene.m_MyMoto.m_Magnet();
        }

        public override void Execute(float nTime)
        {
            if (m_nTick == 1)
            {
                m_nTime += nTime;
                if (m_nTime >= m_nTimeMax)
                {
                    m_nTime = 0;
                    if (m_nFrame % 2 == 0)
                    {
                        m_pOwner.m_ShowObj.transform.localScale = new Vector3(1.3f, 1.3f, 1.3f);

                    }
                    else
                    {
                        m_pOwner.m_ShowObj.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
                    }

                    m_nFrame++;
                    if (m_nFrame > 3)
                    {
                        m_nTick = 2;
                        m_pOwner.m_ShowObj.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
                    }
                }
            }
            else if (m_nTick == 2)
            {
                m_pOwner.m_ChangeToDeath();
                m_nTick = -1;
            }
        }

        public override void Exit()
        {
        }
    }
}
