/*
 * Drives the player's motorcycle in a race scene. It builds the vehicle from the current moto
 * template, runs a movement state machine and an attack state machine, and tracks speed, health,
 * laps and timed power-ups. Each frame, Update ticks both machines and then, outside the create,
 * ready, reset and death states, advances every power-up timer and eases m_nCurrentSpeed toward
 * the cap that m_Speed derives from base speed plus two boost slots. m_Forward and m_LineForward
 * move along the heading, snap to ground found by downward raycasts and feed distance into m_Rank.
 * The raycast helpers identify enemies, items and cars by parsing each hit object's name as an
 * index into the scene's lists. m_Create must run before Update, because Update and most helpers
 * use the objects and template it sets up.
 */
using UnityEngine;

//------------------------------------------------------------------------
public class MyMoto
{
    /// <summary>
    /// Creates one instance of every movement and attack state, all bound to this moto, plus the
    /// two machines that switch between them. No scene objects exist yet; they come from m_Create.
    /// </summary>
    public MyMoto() {

        // m_Win is read from the client here, so the scene window must already exist when the moto
        // is constructed.
        m_Client = Client.m_GetInstance();
        m_Win = m_Client.m_SceneWin;      
        m_eStatus = MyMotoState.STATUS.NONE;
        m_StateMachine = new StateMachine<MyMoto>(this);
        m_StateNone = new MyMotoState.None(this);
        m_StateCreate = new MyMotoState.Create(this);
        m_StateReset = new MyMotoState.Reset(this);
        m_StateWalk = new MyMotoState.Walk(this);
        m_StateMoveLeft = new MyMotoState.MoveLeft(this);
        m_StateMoveRight = new MyMotoState.MoveRight(this);
        m_StateLineWalk = new MyMotoState.LineWalk(this);
        m_StateLineMoveLeft = new MyMotoState.LineMoveLeft(this);
        m_StateLineMoveRight = new MyMotoState.LineMoveRight(this);
        m_StateJumpLeft = new MyMotoState.JumpLeft(this);
        m_StateJumpRight = new MyMotoState.JumpRight(this);
        m_StateJump = new MyMotoState.Jump(this);
        m_StateStop = new MyMotoState.Stop(this);
        m_StateDeath = new MyMotoState.Death(this);
        m_StateReady = new MyMotoState.Ready(this);

        // The attack machine is independent of the movement machine; its status is tracked
        // separately in m_eSecondStatus.
        m_eSecondStatus = MyMotoSecondState.STATUS.NONE;
        m_StateSecondMachine = new StateMachine<MyMoto>(this);
        m_StateSecondNone = new MyMotoSecondState.None(this);
        m_StateSecondIdle = new MyMotoSecondState.Idle(this);
        m_StateSecondAttackLeft = new MyMotoSecondState.AttackLeft(this);
        m_StateSecondAttackRight = new MyMotoSecondState.AttackRight(this);
        m_StateSecondAttackForward = new MyMotoSecondState.AttackForward(this);
        m_StateSecondAttackMissile = new MyMotoSecondState.AttackMissile(this);
       
        m_nSceneDistance = 0;
        m_nMotoCircleCount = 0;
        m_nAttackTime = 0.001f;
        m_TurnObjEulerAngles = Vector3.zero;
        m_MotoPlayerEulerAngles = Vector3.zero;
        m_MotoPlayerPosition = Vector3.zero;
        m_nDieCount = 0;
        m_strLastHitName = string.Empty;
        m_nLastDir = 0;
        m_nWeaponID = 0;
        // Three slots, matching the 0..2 range that m_SetThreePos and m_GetThreePos enforce.
        m_ThreePos = new int[3];
        m_bRevive = false;
    }

    //----------------------------------------------------------------------------
    public override string ToString()
    {
        return string.Format(" 我的摩托 name = {0}, state = {1}, attack state = {2}", m_strName, m_eStatus, m_eSecondStatus);
    }

    //----------------------------------------------------------------------------
    public void Update( float nTime )
    {
        // The movement machine ticks before the attack machine, and both tick in every status;
        // only the timer and speed work below is gated.
        m_StateMachine.Update(nTime);
        m_StateSecondMachine.Update(nTime);

        // While creating, getting ready, resetting or dead, no power-up timer advances and speed
        // is not eased, so effects and boosts freeze until the moto leaves these states.
        if (m_eStatus != MyMotoState.STATUS.CREATE &&
            m_eStatus != MyMotoState.STATUS.READY &&
            m_eStatus != MyMotoState.STATUS.RESET &&
            m_eStatus != MyMotoState.STATUS.DEATH)
        {
            // The six timer updates run before the speed easing below, so a boost that expires
            // this frame lowers the cap before speed is compared with it.
            m_UpdateMagnet(nTime);
            m_UpdateNitrogen(nTime);
            m_UpdateAddSpeedArea(nTime);
            m_UpdateBeginAddSpeed(nTime);
            m_UpdateEndRuduceSpeed(nTime);
            m_UpdateShield(nTime);

            //-----------------------------------------
            if (m_nCurrentSpeed < m_nMaxCurrentSpeed)
            {
                // Acceleration is twice m_nMotoBeginAddSpeed per second. For example, with a value
                // of 5 and nTime 0.02, speed rises 0.2 per frame until the clamp pins it to the
                // cap.
                m_nCurrentSpeed += m_nMotoBeginAddSpeed * 2f * nTime;
                if (m_nCurrentSpeed > m_nMaxCurrentSpeed)
                {
                    m_nCurrentSpeed = m_nMaxCurrentSpeed;
                }
            }
            else if (m_nCurrentSpeed > m_nMaxCurrentSpeed)
            {
                // Above the cap, for example after a boost expires, speed falls at the template's
                // m_nAdd_Speed per second and is clamped so it never ends below the cap.
                m_nCurrentSpeed -= m_Template.m_nAdd_Speed * nTime;
                if (m_nCurrentSpeed < m_nMaxCurrentSpeed)
                {
                    m_nCurrentSpeed = m_nMaxCurrentSpeed;
                }                
            }

            //-----------------------------------------

            m_WheelBackObj.transform.RotateAround(m_WheelBackObj.transform.position, m_WheelBackObj.transform.right, 40f);
            // Like the back wheel above, the front wheel turns a fixed 40 degrees about its own
            // right axis every frame, not scaled by nTime or speed.
            m_WheelFrontObj.transform.RotateAround(m_WheelFrontObj.transform.position, m_WheelFrontObj.transform.right, 40f);

            // Damage window: m_SetHP accepts damage only while m_nHpTime is 0 and then sets
            // m_bHpTime. The timer runs here and returns to 0 after 0.5 s, which reopens damage.
            if (m_bHpTime)
            {
                m_nHpTime += nTime;
                if (m_nHpTime >= 0.5f)
                {
                    m_bHpTime = false;
                    m_nHpTime = 0f;
                }
            }

            // Recovery after m_Slow: once m_Resume sets the flag, m_nSlow rises 0.1 every 0.1 s.
            // From 0.1 that takes about nine steps, roughly 0.9 s, before it is pinned to 1 and
            // the flag clears.
            if (m_bSlowResume)
            {
                m_nSlowResumeTime += nTime;
                if (m_nSlowResumeTime >= 0.1f)
                {    
                    m_nSlow += 0.1f;
                    m_nSlowResumeTime = 0f;
                   
                    if (m_nSlow >= 1f)
                    {                     
                        m_nSlow = 1f;
                        m_bSlowResume = false;
                    }                   
                }              
            }
        }
    }

    //----------------------------------------------------------------------------
    public bool m_Create()
    {
        // Loads the moto prefab named by the current template, parents it under the map and looks
        // up the child nodes that the raycasts, wheel spin and effects rely on. A missing child
        // makes the .gameObject access throw, so the method returns true whenever it returns at
        // all.
        m_Template = m_Client.m_nPlayerBase.GetCurrentTemplate();
		m_Obj = Object.Instantiate(Resources.Load("Perfabs/" + m_Template.m_strMesh)) as GameObject;
        // The object is named by its numeric index. Other objects in the scene are identified the
        // same way, through int.Parse of hit names further down.
        m_Obj.name = m_nIndex.ToString();
        m_Obj.transform.parent = m_Client.m_MapObj.transform;

        m_SubObj = m_Obj.transform.Find("moto").gameObject;
        m_RayPosObj = m_SubObj.transform.Find("RayPos").gameObject;
        m_RayPosObj_Tail = m_SubObj.transform.Find("RayPos_Tail").gameObject;

        m_TurnObj = m_SubObj.transform.Find("TurnNode").gameObject;
        m_WheelBackObj = m_TurnObj.transform.Find("Motorcycle").Find("WheelBack").gameObject;
        m_WheelFrontObj = m_TurnObj.transform.Find("Motorcycle").Find("Steer").Find("WheelFront").gameObject;
		m_MotoPlayer = m_TurnObj.transform.Find("Player").gameObject;
		// The legacy Animation component on the rider node.
		m_MotoDriver = m_MotoPlayer.transform.animation;

        // The node stored as leftfinger is reached through the R-named bone chain and receives the
        // WeaponPos1 mount.
        GameObject leftfinger = m_TurnObj.transform.Find("Player").Find("Root").Find("Waist").Find("Chest")
            .Find("Neck").Find("RShoulder").Find("RArm").Find("Rforearm").Find("RHand").Find("RFinger").gameObject;
        if (leftfinger == null)
        {
            Debug.LogError("左手武器挂接点查找错误!!");
        }
        else
        {
            // An existing WeaponPos1 child is reused, otherwise one is created. Either way the
            // mount is zeroed locally, and m_AttachWeapon then overrides its pose per weapon id.
            Transform t = leftfinger.transform.Find("WeaponPos1");
            if (t == null)
            {
                m_objWeapon1 = new GameObject();
                m_objWeapon1.transform.name = "WeaponPos1";
                m_objWeapon1.transform.parent = leftfinger.transform;
            }
            else
            {
                m_objWeapon1 = t.gameObject;
            }

            m_objWeapon1.transform.localPosition = new Vector3(0, 0, 0);
            m_objWeapon1.transform.localEulerAngles = new Vector3(0, 0, 0);
        }

        // The node stored as rightfinger is reached through the L-named bone chain and receives
        // the WeaponPos2 mount.
        GameObject rightfinger = m_TurnObj.transform.Find("Player").Find("Root").Find("Waist").Find("Chest")
            .Find("Neck").Find("LShoulder").Find("LArm").Find("Lforearm").Find("LHand").Find("LFinger").gameObject;
        if (rightfinger == null)
        {
            Debug.LogError("右手武器挂接点查找错误!!");
        }
        else
        {
            Transform t = rightfinger.transform.Find("WeaponPos2");
            if (t == null)
            {
                m_objWeapon2 = new GameObject();
                m_objWeapon2.transform.name = "WeaponPos2";
                m_objWeapon2.transform.parent = rightfinger.transform;
            }
            else
            {
                m_objWeapon2 = t.gameObject;
            }

            m_objWeapon2.transform.localPosition = new Vector3(0, 0, 0);
            m_objWeapon2.transform.localEulerAngles = new Vector3(0, 0, 0);            
        }

        // The chest node carries the back mount, WeaponPos3.
        GameObject back = m_TurnObj.transform.Find("Player").Find("Root").Find("Waist").Find("Chest").gameObject;
        if (back == null)
        {
            Debug.LogError("背部武器挂接点查找错误!!");
        }
        else
        {
            Transform t = back.transform.Find("WeaponPos3");
            if (t == null)
            {
                m_objWeapon3 = new GameObject();
                m_objWeapon3.transform.name = "WeaponPos3";
                m_objWeapon3.transform.parent = back.transform;
            }
            else
            {
                m_objWeapon3 = t.gameObject;
            }

            m_objWeapon3.transform.localPosition = new Vector3(0, 0, 0);
            m_objWeapon3.transform.localEulerAngles = new Vector3(0, 0, 0);
        }

        // m_AttachWeapon writes to all three mounts, so it has to come after they are set up
        // above.
        m_nWeaponID = m_Client.m_nPlayerBase.m_nWeaponIndex;
        m_AttachWeapon( m_nWeaponID );
              
        RoadTemplate t1 = m_Client.m_SceneWin.m_Scene.m_Template;

        // The birth array is read as x = [0], z = [1] and yaw = [2], with height fixed at 0.6. The
        // position is set in world space, while m_MotoStarPos records the resulting position
        // relative to the map.
        m_Obj.transform.position = new Vector3(t1.m_nBrith_Pos[0], 0.6f, t1.m_nBrith_Pos[1]);

        m_MotoStarPos = m_Obj.transform.localPosition;
        m_Obj.transform.localEulerAngles = new Vector3(0, t1.m_nBrith_Pos[2], 0);
        //-----------------------------------------------------------------
        m_SetEffObj(ref m_SparksEffect, "effect/effect_sparks", "sparksEffect", new Vector3(0, 0.8f, 0f), new Vector3(0f, 180f, 0f));
        // Every effect is spawned by m_SetEffObj under m_TurnObj and then hidden. Sparks are
        // switched on by m_Impact and m_CollideCar, the magnet by m_Magnet, speed and screen by
        // m_ShowAddSpeed, and the shield by m_Shield.
        m_SparksEffect.SetActive(false);
        //-----------------------------------------------------------------
        m_SetEffObj(ref m_MagnetEffect, "effect/effect_pick_magnet", "magnetEffect", new Vector3(0f, -0.6f, 0f), new Vector3(0f, 0f, 0f));
        m_MagnetEffect.SetActive(false);
        //-----------------------------------------------------------------
        m_SetEffObj(ref m_GoldEffect, "effect/effect_getGold", "goldEffect", new Vector3(0f, -0.6f, 0f), Vector3.zero);
        m_GoldEffect.SetActive(false);
        //-----------------------------------------------------------------
        m_SetEffObj(ref m_GetN20Effect, "effect/effect_getN2O", "getn20Effect", new Vector3(0f, 1.29f, 0f), new Vector3(180, 0, 0));
        m_GetN20Effect.SetActive(false);
        //-----------------------------------------------------------------
        m_SetEffObj(ref m_AddSpeedEffect, "effect/effect_speed", "speedEffect", Vector3.zero, Vector3.zero, new Vector3(1.3f, 1.3f, 1.3f));
        m_AddSpeedEffect.SetActive(false);
        //-----------------------------------------------------------------
        m_SetEffObj(ref m_ScreenEffect, "effect/effect_screen", "screenEffect", Vector3.zero, new Vector3(180, 0, 0), Vector3.one);
        m_ScreenEffect.SetActive(false);
        //-----------------------------------------------------------------
        m_SetEffObj(ref m_GetAddHpEffect, "effect/effect_getAddHp", "getaddHpEffect", new Vector3(0f, 0f, 0f), new Vector3(0f, 0f, 0f));
        m_GetAddHpEffect.SetActive(false);
        //-----------------------------------------------------------------
        m_SetEffObj(ref m_GetShieldEffect, "effect/effect_getShield", "getShieldEffect", new Vector3(0, 1.29f, 0f), new Vector3(180f, 0, 0f));
        m_GetShieldEffect.SetActive(false);
        //-----------------------------------------------------------------
        m_SetEffObj(ref m_ShieldEffect, "effect/effect_shield_on", "shieldEffect", Vector3.zero, Vector3.zero, new Vector3(1.3f, 1.3f, 1.3f));
        m_ShieldEffect.SetActive(false);
        //-----------------------------------------------------------------
        m_LastHit = null;
        // Distance is reset together with m_LastHit, so the first m_Rank call after creation only
        // records the road piece.
        m_nSceneDistance = 0;
        // Local poses of the turn node and the rider, captured after the prefab is built.
        m_TurnObjEulerAngles = m_TurnObj.transform.localEulerAngles;
        m_MotoPlayerEulerAngles = m_MotoPlayer.transform.localEulerAngles;
        m_MotoPlayerPosition = m_MotoPlayer.transform.localPosition;
        // Template arrays are indexed by level - 1, so the stored level must lie between 1 and the
        // length of the template's arrays; level 1 reads index 0.
        int level = m_Client.m_nPlayerBase.m_lMotaItmes[m_Client.m_nPlayerBase.m_nCurrentMotoIndex].m_nLevel;
        // HP starts full; m_SetHP later clamps it to this maximum.
        m_nHpMax = m_nHp = m_Template.m_nHp[level - 1];
        m_nSpeed = m_Template.m_nSpeed[level - 1];

        // The movement machine enters Create and the attack machine enters Idle; the attack buff
        // is cleared for the new run.
        m_ChangeToCreate();
        m_ChangeToSecondIdle();
        BuffATK = 0;

        return true;
    }

    /// <summary>
    /// Same as the five-argument overload, then applies a local scale.
    /// </summary>
    private void m_SetEffObj(ref GameObject obj, string path, string name, Vector3 pos, Vector3 eulerAngles, Vector3 scale)
    {
        m_SetEffObj(ref obj, path, name, pos, eulerAngles);
        obj.transform.localScale = scale;
    }

    /// <summary>
    /// The ref parameter lets the caller's field receive the new instance. The parent is set before
    /// the local pose, so the position and angles are relative to m_TurnObj.
    /// </summary>
    private void m_SetEffObj(ref GameObject obj, string path, string name, Vector3 pos, Vector3 eulerAngles)
    {
        obj = Object.Instantiate(Resources.Load(path)) as GameObject;
        obj.name = name;
        obj.transform.parent = m_TurnObj.transform;
        obj.transform.localPosition = pos;
        obj.transform.localEulerAngles = eulerAngles;
    }

    //----------------------------------------------------------------------------
    public void m_MyMotoUseItem()
    {
        // Uses up one of each owned item in slots 4, 5 and 2. A count is decremented only when
        // positive, so it never goes negative, and the counts are saved even when nothing was
        // used. Slot 4 raises base speed, but the cap only reflects it after m_Speed next runs;
        // the slot 2 path does that at once.
        if (m_Client.m_nPlayerBase.m_nItemsCount[4] > 0)
        {
            m_nSpeed += Comm.ITEM_ATTRIBUTE[4];
            m_Client.m_nPlayerBase.m_nItemsCount[4]--;
        }

        if (m_Client.m_nPlayerBase.m_nItemsCount[5] > 0)
        {
            // Raises the acceleration that Update applies while below the cap.
            m_nMotoBeginAddSpeed += Comm.ITEM_ATTRIBUTE[5];
            m_Client.m_nPlayerBase.m_nItemsCount[5]--;
        }

        if (m_Client.m_nPlayerBase.m_nItemsCount[2] > 0)
        {
            // Starts the start boost, whose duration is ITEM_ATTRIBUTE[2] seconds (see
            // m_UpdateBeginAddSpeed).
            m_BeginAddSpeed();
            m_Client.m_nPlayerBase.m_nItemsCount[2]--;
        }

        m_Client.m_nPlayerBase.SaveItemCount();
    }

    //----------------------------------------------------------------------------
    public void Release()
    {

    }

    //----------------------------------------------------------------------------
    public void m_Speed()
    {
        // The cap is base speed plus twice the sum of both boost slots, limited to 80. With base
        // 30 and the start boost's slot value 2, the cap is 30 + (0 + 2) * 2 = 34. It then
        // refreshes the boost effects.
        m_nMaxCurrentSpeed = m_nSpeed + (m_AddSpeed[0] + m_AddSpeed[1]) * 2f;
        if (m_nMaxCurrentSpeed >= 80f)
        {
            m_nMaxCurrentSpeed = 80f;
        }

        m_ShowAddSpeed();
    }

    //----------------------------------------------------------------------------
    public void m_Slow()
    {
        // Distance per frame is multiplied by m_nSlow, so the moto covers a tenth of its normal
        // distance. m_bSlowResume is not cleared, so a recovery already in progress continues from
        // 0.1.
        m_nSlow = 0.1f;
    }

    //----------------------------------------------------------------------------
    public void m_Resume()
    {
        // Only starts the gradual recovery; the per-frame step happens in Update.
        m_bSlowResume = true;
    }

    //----------------------------------------------------------------------------
    public void m_Gold()
    {

    }

    //----------------------------------------------------------------------------
    public void m_Magnet()
    {
        // A second call while the magnet is active does nothing, and it does not restart the 3 s
        // timer. Each gold item currently in the scene list gets m_SetCollider(16f, false) for the
        // duration.
        if (!m_bMagnet)
        {
            m_bMagnet = true;         

            m_nMagnetTime = 0f;
            for (int i = 0; i < m_Win.m_Scene.m_GoldList.Count; i++)
            {
                Item item = (Item)m_Win.m_Scene.m_GoldList[i];
                item.m_SetCollider(16f, false);
            }
            m_MagnetEffect.SetActive(true);
        }
    }

    //----------------------------------------------------------------------------
    public void m_UpdateMagnet( float nTime )
    {
        if (m_bMagnet)
        {
            m_nMagnetTime += nTime;
            // After 3 s, every gold item then in the list is set back with m_SetCollider(1.6f,
            // true).
            if (m_nMagnetTime >= 3f)
            {
                m_bMagnet = false;
                m_MagnetEffect.SetActive(false);
                for (int i = 0; i < m_Win.m_Scene.m_GoldList.Count; i++)
                {
                    Item item = (Item)m_Win.m_Scene.m_GoldList[i];
                    item.m_SetCollider(1.6f, true);
                }
            }
        }
    }

    //----------------------------------------------------------------------------
    public void m_UpdateBeginAddSpeed(float nTime)
    {
        if (m_bBeginAddSpeedEnable)
        {
            m_nBeginAddSpeedTime += nTime;
            // The start boost lasts ITEM_ATTRIBUTE[2] seconds. The engine loop sound returns only
            // if no nitrogen or speed area is still running.
            if (m_nBeginAddSpeedTime >= Comm.ITEM_ATTRIBUTE[2])
            {
                if (!m_bNitrogenEnable && !m_bAddSpeedArea)
                {
                    SoundManger.m_playAnotherMusic(Comm.SOUND_MOTO, true, 1);
                }

                m_bBeginAddSpeedEnable = false;

                // Slot 1 is shared with nitrogen, so clearing it here also removes any nitrogen
                // bonus still counted in the cap.
                m_AddSpeed[1] = 0;
                m_Speed();             
            }
        }
    }

    //----------------------------------------------------------------------------
    public void m_UpdateEndRuduceSpeed( float nTime )
    {
        // The end-of-race slowdown removes 1 per frame, not scaled by nTime; from 40 it takes 40
        // frames to reach 0. It also keeps m_bNitrogenEnable false every frame while active.
        if (m_bEndReduceSpeedEnable)
        {
            m_nCurrentSpeed -= 1f;
            m_bNitrogenEnable = false;
            if (m_nCurrentSpeed <= 0f)
            {
                m_nCurrentSpeed = 0f;
                m_bEndReduceSpeedEnable = false;
            }
        }
    }
    
    //----------------------------------------------------------------------------
    public void m_BeginAddSpeed()
    {
        // Ignored while already running. Speed drops to base - 2 and slot 1 becomes 2, so with
        // base 30 the moto restarts at 28 and accelerates toward a cap of 34. The area slot is
        // cleared as well.
        if (!m_bBeginAddSpeedEnable)
        {

            m_bBeginAddSpeedEnable = true;

            SoundManger.m_playAnotherMusic(Comm.SOUND_ADD_SPEED, true, 1);
           
            m_nBeginAddSpeedTime = 0f;
            m_nCurrentSpeed = m_nSpeed - 2;
                                    
            m_AddSpeed[1] = 2;    
            m_AddSpeed[0] = 0;   

            m_Speed();                  
        }     
    }

    //----------------------------------------------------------------------------
    public void m_UpdateNitrogen(float nTime)
    {
        if ( m_bNitrogenEnable)
        {            
            m_nNitrogenEnableTime += nTime;
            // Nitrogen lasts 3 s; the timer is also reset here so the next activation starts from
            // 0.
            if (m_nNitrogenEnableTime >= 3f)
            {
                if ( !m_bAddSpeedArea && !m_bBeginAddSpeedEnable)
                {
                    SoundManger.m_playAnotherMusic(Comm.SOUND_MOTO, true, 1);
                }

                m_nNitrogenEnableTime = 0f;
                m_bNitrogenEnable = false;
                m_AddSpeed[1] = 0;
                m_Speed();
            }
        }
    }

    //----------------------------------------------------------------------------
    public void NitrogenEnable()
    {
        // A call while nitrogen is active neither refreshes the timer nor changes the slot value.
        if (!m_bNitrogenEnable)
        {
            SoundManger.m_playAnotherMusic(Comm.SOUND_ADD_SPEED, true, 1);

            m_bNitrogenEnable = true;
            m_nNitrogenEnableTime = 0f;
            m_AddSpeed[1] = Comm.ADDSPEED_AREAORNITROGEN[1];
            m_Speed();
        }
    }

    //----------------------------------------------------------------------------
    public void m_AddSpeedArea(int id)
    {
        // Slot 0 is set only long enough for m_Speed to fold it into the cap and is then zeroed.
        // The raised cap lasts until the next m_Speed call, either at the 1 s expiry or when any
        // other boost recomputes it, and at that point the area bonus is gone. The item id is
        // tallied in the scene's counts.
        if (!m_bAddSpeedArea)
        {
            SoundManger.m_playAnotherMusic(Comm.SOUND_ADD_SPEED, true, 1);

            m_bAddSpeedArea = true;
            m_nAddSpeedAreaTime = 0f;
            m_AddSpeed[0] = Comm.ADDSPEED_AREAORNITROGEN[0];
            m_Speed();
            m_AddSpeed[0] = 0;
            m_Win.m_Scene.m_MotoGetItems[id]++;
        }
    }

    //----------------------------------------------------------------------------
    public void m_UpdateAddSpeedArea( float nTime )
    {
        if (m_bAddSpeedArea)
        {
            m_nAddSpeedAreaTime += nTime;
            // Speed areas last 1 s; sound and cap are restored as with the other boosts.
            if (m_nAddSpeedAreaTime >= 1f)
            {
                if (!m_bNitrogenEnable && !m_bBeginAddSpeedEnable)
                {
                    SoundManger.m_playAnotherMusic(Comm.SOUND_MOTO, true, 1);
                }

                m_bAddSpeedArea = false;
                m_AddSpeed[0] = 0;
                m_Speed();
            }
        }
    }

    /// <summary>
    /// Called from m_Speed. In each expiry path the flag is cleared before m_Speed runs, so the
    /// effects go off only when no other boost is still active.
    /// </summary>
    public void m_ShowAddSpeed()
    {
        if (m_bNitrogenEnable || m_bAddSpeedArea || m_bBeginAddSpeedEnable)
        {
            m_AddSpeedEffect.SetActive(true);
            m_ScreenEffect.SetActive(true);
        }
        else
        {
            m_AddSpeedEffect.SetActive(false);
            m_ScreenEffect.SetActive(false);
        }
    }

    //----------------------------------------------------------------------------
    public void m_Impact(GameObject obj, int id)
    {      
        // A repeated hit on the same named object is ignored, but only until a different name is
        // hit: hitting A, then B, then A again counts all three.
        if (obj.name == m_strLastHitName)
        {
            return;
        }

        m_strLastHitName = obj.name;

        SoundManger.m_playOneShot(Comm.MUSIC_HitBlocks, 0.7f);

        Vector3 forceDirection = Vector3.zero;
        int forwardForce = 40;
        // The sideways sign depends on which side of the obstacle's local x the moto is. The
        // vector is in the obstacle's local space and is scaled by 30, about 30 * sqrt(25 + 1600),
        // roughly 1209. The obstacle must carry a Rigidbody.
        if ((m_Obj.transform.localPosition.x - obj.transform.localPosition.x) < 0f)
        {
            forceDirection = obj.transform.TransformDirection(new Vector3(-5, 0, forwardForce));
        }
        else
        {
            forceDirection = obj.transform.TransformDirection(new Vector3(5, 0, forwardForce));
        }
        obj.transform.gameObject.rigidbody.AddForce(forceDirection * 30);       
        m_Win.m_Scene.m_MotoGetItems[id]++;
        ItemTemplate itemTemplate = Client.m_GetInstance().m_ItemManager.m_GetTemplate(id);
        // Damage is the item template's HP value, or none if no template exists for the id. It
        // still passes through m_SetHP's damage window.
        m_SetHP(itemTemplate != null ? -itemTemplate.m_nHp : 0);
        // Turning the sparks off and then on again restarts the effect even if it is already
        // showing.
        m_SparksEffect.SetActive(false);
        m_SparksEffect.SetActive(true);
    }

    //----------------------------------------------------------------------------
    public void m_Bump( int id )
    {
        SoundManger.m_playOneShot(Comm.MUSIC_HitBlocks, 0.7f);
        // Flag 4 lowers speed by 5, clamped to at least 10.
        m_SetCurrentSpeed(4);
        m_Win.m_Scene.m_MotoGetItems[id]++;
    }

    //----------------------------------------------------------------------------
    public void m_SetHP( int hp )
    {
        // Positive values always heal. Negative values apply only when the damage window is idle
        // (m_nHpTime == 0); each accepted hit opens the 0.5 s window, flashes blood and vibrates
        // the device. Zero changes nothing but still refreshes the bar.
        if (hp > 0)
        {
            m_nHp += hp;
        }
        else if (hp < 0)
        {
            if (m_nHpTime == 0f)
            {
                m_bHpTime = true;
                m_nHp += hp;
                m_Win.m_ShowBoold();
                Handheld.Vibrate();
            }
        }

        // HP is clamped to [0, m_nHpMax]. For example, max 100, HP 3 and a hit of -5 give -2, then
        // 0, the bar shows 0 and death is triggered.
        if (m_nHp <= 0)
        {
            m_nHp = 0;
        }

        if (m_nHp >= m_nHpMax)
        {
            m_nHp = m_nHpMax;
        }

        float hpValue = (float)m_nHp / (float)m_nHpMax;
        m_Win.m_SetHpBar(hpValue);
        // This runs whenever HP is 0, including a heal or zero call while already at 0;
        // m_ChangeToDeath ignores repeats once dead.
        if (m_nHp == 0)
        {
            m_ChangeToDeath();
        }
    }

    //----------------------------------------------------------------------------
    public void m_SetThreePos( int index, int value )
    {
        // Indices outside 0..2 are ignored without error.
        if ( index < 0 || index > 2 )
        {
            return;
        }

        m_ThreePos[index] = value;
    }

    //----------------------------------------------------------------------------
    public int m_GetThreePos( int index )
    {
        if ( index < 0 || index > 2 )
        {
            // -1 signals an out-of-range index, so it cannot be told apart from a stored value of
            // -1.
            return -1;
        }

        return m_ThreePos[index];
    }

    //----------------------------------------------------------------------------
    public void m_Shield()
    {
        // The shield lasts 5 s (see m_UpdateShield), and a call while it is active does not extend
        // it. While it is up, m_CollideCar ejects cars instead of taking damage.
        if (!m_bShield)
        {
            m_bShield = true;
            m_nShieldTime = 0f;

            m_ShieldEffect.SetActive(true);
        }
    }

    //----------------------------------------------------------------------------
    public void m_UpdateShield( float nTime )
    {
        if (m_bShield)
        {
            m_nShieldTime += nTime;
            if (m_nShieldTime >= 5f)
            {
                m_bShield = false;
                m_ShieldEffect.SetActive(false);
            }
        }
    }

    //----------------------------------------------------------------------------
    public void m_CollideCar(int type, int index )
    {
        // Only types 1..4 and car indices 10000..10999 are handled; index 10003, for example, maps
        // to m_CarList[3]. The type comes from the ray in m_CheckCar: 1 front, 2 left, 3 right, 4
        // rear.
        if (type < 1 || type > 4 || index < 10000 || index >= 11000)
        {
            return ;
        }

        // With the shield up, the car is ejected and the moto loses neither speed nor HP.
        if (m_bShield)
        {
            Car c = m_Win.m_Scene.m_CarList[index - 10000];
            c.m_ChangeToEject();
            return ;
        }

        SoundManger.m_playOneShot(Comm.MUSIC_HitBox, 0.6f);
        // A front hit sets speed to 20. Damage and sparks happen only on the first front hit
        // against a given car, tracked by m_nLastCollideCarIndex.
        if (type == 1)
        {            
            m_SetCurrentSpeed(2);
            if (m_nLastCollideCarIndex != index)
            {
                m_nLastCollideCarIndex = index;
                m_SetHP(-5);

                m_SparksEffect.SetActive(false);
                m_SparksEffect.SetActive(true);
            }
        }
        else if (type == 2)
        {
            // A left hit drops speed to 20 and yaws the moto 6 degrees, while a right hit yaws it
            // -6. Both deal 5 damage every time, subject to the damage window.
            m_SetCurrentSpeed(2);
            m_Obj.transform.Rotate(0f, 6f, 0f);
            m_SetHP(-5);
        }
        else if (type == 3)
        {
            m_SetCurrentSpeed(2);
            m_Obj.transform.Rotate(0f, -6f, 0f);
            m_SetHP(-5);
        }
        else if (type == 4)
        {
            // A rear hit adds 5 speed and does no damage.
            m_SetCurrentSpeed(3);
        }        
    }

    //----------------------------------------------------------------------------
    public void m_AttachWeapon(int id)
    {
        // The previous weapon instances are destroyed first, so calling this again swaps weapons
        // instead of stacking them.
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
        if (m_MotoWeapon3 != null)
        {
            GameObject.Destroy(m_MotoWeapon3);
            m_MotoWeapon3 = null;
        }

        // 根据不同武器设置不同的武器挂接的位置和旋转角度
        if(id == 18)
        {
            // Only mount 2 is posed for id 18; mounts 1 and 3 keep whatever pose they had before.
            m_objWeapon2.transform.localPosition = new Vector3(-0.1071629f, -0.006191805f, 0.1208149f);
            m_objWeapon2.transform.localEulerAngles = new Vector3(86.34842f, 130.7981f, -52.57166f);
            m_objWeapon2.transform.localScale = new Vector3(1.5f, 1.5f, 1.5f);
        }
        else if(id == 19)
        {
            m_objWeapon1.transform.localPosition = new Vector3(0.07280067f, -0.0324486f, 0.1501728f);
            m_objWeapon1.transform.localEulerAngles = new Vector3(-77.91757f, -81.19885f, -74.26431f);
            m_objWeapon1.transform.localScale = new Vector3(1f, 1.5f, 1f);
            m_objWeapon2.transform.localPosition = new Vector3(-0.05741867f, 0.006579156f, -0.1246074f);
            m_objWeapon2.transform.localEulerAngles = new Vector3(83.89086f, 114.6448f, -91.34381f);
            m_objWeapon2.transform.localScale = new Vector3(1f, 1.5f, 1f);
            m_objWeapon3.transform.localPosition = new Vector3(-0.3597585f, -0.1585454f, -0.1196047f);
            m_objWeapon3.transform.localEulerAngles = new Vector3(4.396255f, 156.3315f, 98.33978f);
            m_objWeapon3.transform.localScale = new Vector3(1f, 1f, 1f);
        }
        else if(id == 20)
        {
            m_objWeapon1.transform.localPosition = new Vector3(0.07280067f, -0.0324486f, 0.1501728f);
            m_objWeapon1.transform.localEulerAngles = new Vector3(19.78514f, -78.26971f, -87.14697f);
            m_objWeapon1.transform.localScale = new Vector3(1f, 2f, 1f);
            m_objWeapon2.transform.localPosition = new Vector3(-0.05741867f, 0.006579156f, -0.1246074f);
            m_objWeapon2.transform.localEulerAngles = new Vector3(36.12486f, 84.69231f, -103.7477f);
            m_objWeapon2.transform.localScale = new Vector3(1f, 2f, 1f);
            m_objWeapon3.transform.localPosition = new Vector3(-0.3639261f, -0.1742577f, -0.0983618f);
            m_objWeapon3.transform.localEulerAngles = new Vector3(4.651283f, 154.64f, 90.96233f);
            m_objWeapon3.transform.localScale = new Vector3(1f, 1f, 1f);
        }
        else if(id == 27)
        {
            m_objWeapon1.transform.localPosition = new Vector3(0.001337086f, -0.006398161f, 0.1370614f);
            m_objWeapon1.transform.localEulerAngles = new Vector3(-19.72183f, -100.3929f, -82.21973f);
            m_objWeapon1.transform.localScale = new Vector3(1, 1, 1);
            m_objWeapon2.transform.localPosition = new Vector3(-0.006337837f, -0.05324984f, -0.08115769f);
            m_objWeapon2.transform.localEulerAngles = new Vector3(41.7377f, 49.61312f, -131.2238f);
            m_objWeapon2.transform.localScale = new Vector3(1, 1, 1);
            m_objWeapon3.transform.localPosition = new Vector3(-0.4200973f, -0.1626927f, -0.2672453f);
            m_objWeapon3.transform.localEulerAngles = new Vector3(3.554509f, 140.7421f, 93.15228f);
            m_objWeapon3.transform.localScale = new Vector3(1f, 1f, 1f);
        }
        else if (id == 28)
        {
            m_objWeapon1.transform.localPosition = new Vector3(0.07280067f, -0.0324486f, 0.1501728f);
            m_objWeapon1.transform.localEulerAngles = new Vector3(13.55029f, -69.91397f, -81.66687f);
            m_objWeapon1.transform.localScale = new Vector3(1, 1, 1f);
            m_objWeapon2.transform.localPosition = new Vector3(-0.05741867f, 0.006579156f, -0.1246074f);
            m_objWeapon2.transform.localEulerAngles = new Vector3(22.57131f, 114.6923f, -103.7687f);
            m_objWeapon2.transform.localScale = new Vector3(1, 1, 1f);
            m_objWeapon3.transform.localPosition = new Vector3(-0.3f, -0.1742577f, -0.4f);
            m_objWeapon3.transform.localEulerAngles = new Vector3(4.651282f, 110.83f, 90.96233f);
            m_objWeapon3.transform.localScale = new Vector3(1f, 1f, 1f);
        }
        else if (id == 29)
        {
            m_objWeapon1.transform.localPosition = new Vector3(0.006950086f, 0.02513764f, 0.1486427f);
            m_objWeapon1.transform.localEulerAngles = new Vector3(-53.71713f, -89.70068f, -95.73459f);
            m_objWeapon1.transform.localScale = new Vector3(1, 1, 1f);
            m_objWeapon2.transform.localPosition = new Vector3(-0.05741867f, 0.006579156f, -0.1246074f);
            m_objWeapon2.transform.localEulerAngles = new Vector3(74.83414f, -8.052277f, 150.9921f);
            m_objWeapon2.transform.localScale = new Vector3(1, 1, 1f);
            m_objWeapon3.transform.localPosition = new Vector3(-0.4339619f, -0.1742598f, -0.1981482f);
            m_objWeapon3.transform.localEulerAngles = new Vector3(90, 56.42702f, 0f);
            m_objWeapon3.transform.localScale = new Vector3(1f, 1f, 1f);
        }
        else if (id == 30)
        {
            m_objWeapon1.transform.localPosition = new Vector3(-0.07827114f, 0.00305683f, 0.184417f);
            m_objWeapon1.transform.localEulerAngles = new Vector3(4.052892f, -123.6054f, -96.43216f);
            m_objWeapon1.transform.localScale = new Vector3(1, 1, 1f);
            m_objWeapon2.transform.localPosition = new Vector3(0.03199742f, -0.03614499f, -0.1846902f);
            m_objWeapon2.transform.localEulerAngles = new Vector3(13.41529f, 78.0394f, -107.2704f);
            m_objWeapon2.transform.localScale = new Vector3(1, 1, 1f);
            m_objWeapon3.transform.localPosition = new Vector3(-0.3538938f, -0.2437253f, -0.337401f);
            m_objWeapon3.transform.localEulerAngles = new Vector3(3.472461f, 142.2132f, 93.24244f);
            m_objWeapon3.transform.localScale = new Vector3(1f, 1f, 1f);
        }
        else
        {
            // Ids without a fixed pose get identity mounts, matching the zeroed pose m_Create
            // gives them.
            m_objWeapon1.transform.localPosition = new Vector3(0, 0, 0);
            m_objWeapon1.transform.localEulerAngles = new Vector3(0, 0, 0);
            m_objWeapon1.transform.localScale = new Vector3(1, 1, 1);
            m_objWeapon2.transform.localPosition = new Vector3(0, 0, 0);
            m_objWeapon2.transform.localEulerAngles = new Vector3(0, 0, 0);
            m_objWeapon2.transform.localScale = new Vector3(1, 1, 1);
            m_objWeapon3.transform.localPosition = new Vector3(0, 0, 0);
            m_objWeapon3.transform.localEulerAngles = new Vector3(0, 0, 0);
            m_objWeapon3.transform.localScale = new Vector3(1, 1, 1);
        }

        // 加载左手武器并挂接
        if (id != 18)
        {
            // The same prefab, from the item template's mesh name, is instantiated once per mount.
            // Id 18 skips the left-hand and back copies.
            GameObject weapon1 = (GameObject)Object.Instantiate(Resources.Load("Perfabs/" + Client.m_GetInstance().m_ItemManager.m_GetTemplate(id).m_strMesh));
            if (weapon1 != null && m_objWeapon1 != null)
            {
                weapon1.transform.parent = m_objWeapon1.transform;

                // Everything from the first '(' onward is cut, so a name like "Blade(Clone)"
                // becomes "Blade".
                weapon1.transform.name = weapon1.transform.name.Split('(')[0];
                weapon1.transform.localPosition = new Vector3(0f, 0f, 0f);
                weapon1.transform.localEulerAngles = new Vector3(0, 0, 0);
                weapon1.transform.localScale = new Vector3(1, 1, 1);
                // The prefab must have a BoxCollider. Disabling it stops the attached copy from
                // colliding with the moto or the track.
                weapon1.transform.GetComponent<BoxCollider>().enabled = false;
                m_meleeWeaponTrail1 = weapon1.GetComponent<MeleeWeaponTrail>();
                // Hand weapons start hidden; their trail components are kept in
                // m_meleeWeaponTrail1 and m_meleeWeaponTrail2.
                weapon1.SetActive(false);
                m_MotoWeapon1 = weapon1;
            }
        }

        // 加载右手武器并挂接
        GameObject weapon2 = (GameObject)Object.Instantiate(Resources.Load("Perfabs/" + Client.m_GetInstance().m_ItemManager.m_GetTemplate(id).m_strMesh));
        if (weapon2 != null && m_objWeapon2 != null)
        {
            weapon2.transform.parent = m_objWeapon2.transform;
            weapon2.transform.name = weapon2.transform.name.Split('(')[0];
            weapon2.transform.localPosition = new Vector3(0f, 0f, 0f);
            weapon2.transform.localEulerAngles = new Vector3(0, 0, 0);
            weapon2.transform.localScale = new Vector3(1, 1, 1);           
            weapon2.transform.GetComponent<BoxCollider>().enabled = false;
            // Apart from id 18, which stays visible as the existing comment explains, the
            // right-hand copy is hidden like the left.
            if (id != 18)  // 因为恶魔之手 本身就是挂接在胸口，所以不需要滑动光影效果
            {
                m_meleeWeaponTrail2 = weapon2.GetComponent<MeleeWeaponTrail>();
                weapon2.SetActive(false);
            }
            else
            {
                weapon2.SetActive(true);
            }

            m_MotoWeapon2 = weapon2;
        }

        if (id != 18)
        {
            // 加载背部武器并挂接
            GameObject weapon3 = (GameObject)Object.Instantiate(Resources.Load("Perfabs/" + Client.m_GetInstance().m_ItemManager.m_GetTemplate(id).m_strMesh));
            if (weapon3 != null && m_objWeapon3 != null)
            {
                // The back copy is left active.
                weapon3.transform.parent = m_objWeapon3.transform;
                weapon3.transform.name = weapon3.transform.name.Split('(')[0];
                weapon3.transform.localPosition = new Vector3(0f, 0f, 0f);
                weapon3.transform.localEulerAngles = new Vector3(0, 0, 0);
                weapon3.transform.localScale = new Vector3(1, 1, 1);
                weapon3.transform.GetComponent<BoxCollider>().enabled = false;
                m_MotoWeapon3 = weapon3;
            }
        }
    }

    //----------------------------------------------------------------------------
    public float m_Ground()
    {
        // Ground height under the moto's current position.
        return m_Ground(m_Obj.transform.position.x, m_Obj.transform.position.y, m_Obj.transform.position.z);
    }

    //----------------------------------------------------------------------------
    public float m_Ground(float nX, float nY, float nZ)
    {
        // The ray starts 16 units above the point and reaches 100 units down, so it finds ground
        // from 16 above to 84 below. If nothing is hit, it falls back to 1.5. The result is kept
        // in m_nHeight and the hit in m_Hit.
        collectPos.Set(nX, nY + 16f, nZ);
        if (Physics.Raycast( collectPos, Vector3.down, out m_Hit, 100f, 256 ))
        {
            m_nHeight = m_Hit.point.y;
        }
        else
        {
            m_nHeight = 1.5f;
        }

        return m_nHeight;
    }

    //----------------------------------------------------------------------------
    public int m_CheckCollect(out float nAngle)
    {
		// 检查转弯点
        collectPos.Set(m_Obj.transform.position.x, m_Obj.transform.position.y + 0.6f, m_Obj.transform.position.z);       
        // Both probes start 0.6 above the moto and reach 3 units ahead. The first mask is checked
        // first and wins if both would hit.
        Debug.DrawRay(collectPos, m_Obj.transform.forward * 3f);
        if (Physics.Raycast(collectPos, m_Obj.transform.forward, out m_Hit, 3f, 3072))
        {           
            // Returns 2 with 90 minus the angle between the hit normal and forward. A wall facing
            // straight back at the moto (angle 180) gives -90; a surface whose normal is
            // perpendicular gives 0.
            nAngle = -(Vector3.Angle(m_Hit.normal, m_Obj.transform.forward) - 90);        
            return 2;
        }

		// 检查左转弯点
		if (Physics.Raycast(collectPos, m_Obj.transform.forward, out m_Hit, 3f, 4608))
        {                     
            // Returns 1 with the angle plus 270, so the same two cases give 450 and 360.
            nAngle = Vector3.Angle(m_Hit.normal, m_Obj.transform.forward) + 270;         
            return 1;
        }      

        // 0 means neither probe hit, and the angle is 0.
        nAngle = 0f;
        return 0;
    }

    //----------------------------------------------------------------------------
    public float m_Distance(Vector3 target, Vector3 a, Vector3 b)
    {        
        // Vector3.Project projects a onto the line through the world origin along b, so a and b
        // are treated as vectors, not as a segment. For example, a=(3,4,0) and b=(1,0,0) give
        // (3,0,0), and target (3,0,5) is 5 away. The debug lines show only in the editor.
        Vector3 orthogonal = Vector3.Project(a, b);
        float n = (target - orthogonal).magnitude;      
        Debug.DrawLine(target, orthogonal, Color.yellow);
        Debug.DrawLine(a, orthogonal, Color.white);
        Debug.DrawLine(target, a, Color.red);
        Debug.DrawLine(target, b, Color.green);

        return n;
    }

    //----------------------------------------------------------------------------
    public Transform m_LastHit;
    public Vector3 m_TurnObjEulerAngles;
    public Vector3 m_MotoPlayerEulerAngles;
    public Vector3 m_MotoPlayerPosition;

    public int m_nIndex = MyMotoDefine.s_MYMOTO;
    public float m_nSpeed = 30;
    /// <summary>
    /// Slot 0 is the speed-area bonus; slot 1 is shared by nitrogen and the start boost. m_Speed
    /// doubles their sum into the cap.
    /// </summary>
    public float[] m_AddSpeed = new float[2];
    /// <summary>
    /// Multiplier on distance per frame: 1 is normal, 0.1 right after m_Slow.
    /// </summary>
    public float m_nSlow = 1f;
    public int m_nDieCount;
    public string m_strLastHitName;
    public int m_nLastDir;

    public Vector3 m_MotoStarPos;
    public int m_nHp;
    public int m_nHpMax;
    public int BuffATK=0;
    /// <summary>
    /// Damage window timer and flag, run by Update and checked by m_SetHP.
    /// </summary>
    private float m_nHpTime;
    private bool m_bHpTime;

    private int[] m_ThreePos;
    private int m_nLastCollideCarIndex;
    public bool m_bRevive = false;

    private float m_nTestTime;
    public float m_nHeight;
    /// <summary>
    /// Shared by every raycast helper and overwritten by each call. m_Rank reads the ground hit
    /// that the calling move method just stored here.
    /// </summary>
    public RaycastHit m_Hit;

    public Vector3 m_HitPos = new Vector3();
    /// <summary>
    /// Scratch vector for ray origins, rewritten by every helper before use.
    /// </summary>
    Vector3 collectPos = new Vector3();

    public void m_Rank(float d)
    {
        // Progress is not tracked in scene type 3.
        int type = m_Client.m_SceneWin.m_Scene.m_Template.m_nType;
        if ( type == 3)
        {
            return;
        }

        if (m_LastHit != null)
        {           
            // Entering a differently named road piece adds the straight-line distance between the
            // two pieces' positions to the fixed total and restarts the partial length. Pieces at
            // z=0 and z=20 add 20, and the distance driven on the new piece accumulates on top of
            // it.
            if (m_LastHit.name != m_Hit.transform.name)
            {
                
                m_nFixedDistance += Vector3.Distance(m_Hit.transform.position, m_LastHit.position);
                m_LastHit = m_Hit.transform;
                m_nRoadCount++;
                m_nRankLength = 0f;
            }

            m_nRankLength += d;
            m_nSceneDistance = m_nFixedDistance + m_nRankLength;
        }
        else
        {
            // On the first call the piece is only recorded, and this frame's d is not counted.
            m_LastHit = m_Hit.transform;
        }
    }

    //----------------------------------------------------------------------------
    public void m_LineForward(float nTimeCount, float nHeight, bool bIsRank)
    {
        // Moves along the heading without searching sideways. Pieces sharing a name count as the
        // same piece in m_Rank.
        Vector3 pos = m_Obj.transform.position;
        // Distance this frame is time × speed × slow; 0.02 s at speed 30 with slow 1 is 0.6 units.
        float fDis = nTimeCount * m_nCurrentSpeed * m_nSlow;
        Vector3 nextpos = pos + m_Obj.transform.forward * fDis;         
        collectPos.Set(nextpos.x, pos.y + 1.6f, nextpos.z);
        // Ground is probed 1.6 above the current height at the new x/z. If nothing is hit, the
        // moto keeps its height but still moves forward.
        bool bGround = Physics.Raycast(collectPos, Vector3.down, out m_Hit, 100f, 256);
        if ( bGround && bIsRank)
        {
            m_Rank(fDis);          
        }
        m_Obj.transform.position = new Vector3(nextpos.x, bGround ? m_Hit.point.y + 0.5f : pos.y, nextpos.z);
    }

    //----------------------------------------------------------------------------
    public void m_Forward(float nTimeCount)
    {
        // Unlike m_LineForward, it reports the distance to the road progress display and, when no
        // ground is ahead, searches sideways for ground.
        Vector3 pos = m_Obj.transform.position;
        float fDis = nTimeCount * m_nCurrentSpeed * m_nSlow;

        // This distance is reported even on frames where no ground is found and the moto does not
        // move.
        GetRoadLenght.Instance().m_SetFillAnount(fDis);

        Vector3 nextpos = pos + m_Obj.transform.forward * fDis;
        collectPos.Set(nextpos.x, pos.y + 1.6f, nextpos.z);
        if (Physics.Raycast(collectPos, Vector3.down, out m_Hit, 100f, 256))
        {
            m_Rank(fDis);
            // The moto sits 0.1 above ground here, against 0.5 in m_LineForward.
            m_Obj.transform.position = new Vector3(nextpos.x, m_Hit.point.y + 0.1f, nextpos.z);
        }
        else
        {
            // The heading is tried at +3, -3, +6, -6 and so on up to ±90 degrees, and the first
            // offset with ground wins. The moto turns by that offset and loses 5 speed (minimum
            // 10). If no offset finds ground, it stays where it is this frame.
            for (float a = 3f; a <= 90f; a+=3f)
            {
                // 左转3度查找。
                nextpos = pos + Quaternion.Euler(0f, a, 0f) * m_Obj.transform.rotation * Vector3.forward * fDis;
                collectPos.Set(nextpos.x, pos.y + 1.6f, nextpos.z);
                if (Physics.Raycast(collectPos, Vector3.down, out m_Hit, 100f, 256))
                {
                    m_Rank(fDis);
                    m_SetCurrentSpeed(4);
                    m_Obj.transform.Rotate(0f, a, 0f);
                    m_Obj.transform.position = new Vector3(nextpos.x, m_Hit.point.y + 0.1f, nextpos.z);
                    break;
                }                

                // 右转3度查找。
                nextpos = pos + Quaternion.Euler(0f, -1f * a, 0f) * m_Obj.transform.rotation * Vector3.forward * fDis;
                collectPos.Set(nextpos.x, pos.y + 1.6f, nextpos.z);
                if (Physics.Raycast(collectPos, Vector3.down, out m_Hit, 100f, 256))
                {
                    m_Rank(fDis);
                    m_SetCurrentSpeed(4);
                    m_Obj.transform.Rotate(0f, -a, 0f);
                    m_Obj.transform.position = new Vector3(nextpos.x, m_Hit.point.y + 0.1f, nextpos.z);
                    break;
                }
            }
        }       
    }

    //----------------------------------------------------------------------------
    public float m_AngleBetweenForward2Vector(Vector3 vectorAim)
    {
        // The aim is flattened but the moto's forward is not, so pitch adds to the angle.
        vectorAim.y = 0;
        float nAngle = 0;
        // The result runs 0..360 turning toward the right: aim straight right gives 90, straight
        // left gives 270. Straight ahead makes the dot product 0, which takes the else branch and
        // returns 360 rather than 0.
        if (Vector3.Dot(m_Obj.transform.right, vectorAim) > 0)
        {
            nAngle = Vector3.Angle(m_Obj.transform.forward, vectorAim);
        }
        else
        {
            nAngle = 360 - Vector3.Angle(m_Obj.transform.forward, vectorAim);
        }

        return nAngle;
    }

    //----------------------------------------------------------------------------
    public AiMotoDeath m_CheckLeftAttack()
    {
        // First a 1.1-unit ray to the left from the ray node. Names 5000..9999 map to
        // m_AiMotoDeathList[index - 5000], so 5002 is entry 2. int.Parse throws if the hit
        // object's name is not numeric.
        AiMotoDeath aiDeathMoto = null;
        collectPos.Set(m_RayPosObj.transform.position.x, m_RayPosObj.transform.position.y, m_RayPosObj.transform.position.z);

        if (Physics.Raycast(collectPos, m_RayPosObj.transform.right * -1f, out m_Hit, 1.1f, 8192))
        {           
            int index = int.Parse(m_Hit.transform.gameObject.name);
            if (index >= 5000 && index < 10000)
            {
                aiDeathMoto = m_Win.m_Scene.m_AiMotoDeathList[index - 5000];
            }
        }

        if (aiDeathMoto == null)
        {
            // The fallback starts 1 above the moto and 1 back along world z, not along the
            // heading.
            collectPos.Set(m_Obj.transform.position.x, m_Obj.transform.position.y + 1f, m_Obj.transform.position.z - 1f);
            if (Physics.Raycast(collectPos, m_Obj.transform.right * -1f, out m_Hit, 1.1f, 8192))
            {
                int index = int.Parse(m_Hit.transform.gameObject.name);
                if (index >= 5000 && index < 10000)
                {
                    aiDeathMoto = m_Win.m_Scene.m_AiMotoDeathList[index - 5000];
                }
            }
        }

        return aiDeathMoto;
    }

    //----------------------------------------------------------------------------
    public AiMotoDeath m_CheckRightAttack()
    {
        // Mirror of m_CheckLeftAttack toward the right; its fallback origin has no z offset.
        AiMotoDeath aiDeathMoto = null;

        collectPos.Set(m_RayPosObj.transform.position.x, m_RayPosObj.transform.position.y, m_RayPosObj.transform.position.z);
        if (Physics.Raycast(collectPos, m_RayPosObj.transform.right, out m_Hit, 1.1f, 8192))
        {           
            int index = int.Parse(m_Hit.transform.gameObject.name);
            if (index >= 5000 && index < 10000)
            {
                aiDeathMoto = m_Win.m_Scene.m_AiMotoDeathList[index - 5000];
            }
        }

        if (aiDeathMoto == null)
        {
            collectPos.Set(m_Obj.transform.position.x, m_Obj.transform.position.y + 1f, m_Obj.transform.position.z);
            if (Physics.Raycast(collectPos, m_Obj.transform.right, out m_Hit, 1.1f, 8192))
            {
                int index = int.Parse(m_Hit.transform.gameObject.name);
                if (index >= 5000 && index < 10000)
                {
                    aiDeathMoto = m_Win.m_Scene.m_AiMotoDeathList[index - 5000];
                }
            }
        }

        return aiDeathMoto;        
    }

    //----------------------------------------------------------------------------
    public AiMotoDeath m_CheckForwardAttack()
    {
        // Same index mapping, with a 1-unit ray straight ahead from the ray node.
        collectPos.Set( m_RayPosObj.transform.position.x, m_RayPosObj.transform.position.y, m_RayPosObj.transform.position.z );
        if (Physics.Raycast(collectPos, m_RayPosObj.transform.forward, out m_Hit, 1f, 8192))
        {
            int index = int.Parse(m_Hit.transform.gameObject.name);
            if (index >= 5000 && index < 10000)
            {
                return m_Win.m_Scene.m_AiMotoDeathList[index - 5000];
            }
        }

        return null;
    }

    //----------------------------------------------------------------------------
    public AiMotoDeath m_CheckForwardAttack(float nDistance)
    {       
        // Also places the UI aim sprite over the point 20 units ahead by converting world to
        // screen with the scene camera and then screen to world with the UI camera. The sprite is
        // switched on every call and never hidden here.
        collectPos.Set(m_Obj.transform.position.x, m_Obj.transform.position.y + 0.1f, m_Obj.transform.position.z);
        Vector3 pos1 = m_Obj.transform.position + m_Obj.transform.forward * 20f;
        Vector3 pos2 = m_Client.m_Camera.WorldToScreenPoint(pos1);
        Vector3 pos3 = m_Client.m_UiCamera.ScreenToWorldPoint(pos2);
        pos3.z = 0;
        m_Win.m_AimSprte.gameObject.SetActive(true);
        m_Win.m_AimSprte.transform.position = pos3;

        Debug.DrawRay(collectPos, m_Obj.transform.forward * nDistance, Color.white);
        if (Physics.Raycast(collectPos, m_Obj.transform.forward, out m_Hit, nDistance, 8192))
        {
            int index = int.Parse(m_Hit.transform.gameObject.name);
            Debug.Log("投掷攻击射线检测碰撞对象索引:" + index );
            if (index >= 5000 && index < 10000)
            {
                float n = Vector3.Distance(m_Hit.transform.position, m_Obj.transform.position);
                Debug.Log("投掷攻击射线检测碰撞对象距离:" + n);
                // Targets whose centre is 3 units away or closer are rejected, so this only
                // reports enemies beyond melee range.
                if (n > 3f)
                {
                    return m_Win.m_Scene.m_AiMotoDeathList[index - 5000];
                }               
            }
        }

        return null;
    }

    //----------------------------------------------------------------------------
    public AiMotoDeath m_CheckLeftRear()
    {
        // Long 16-unit side rays from the tail node, for enemies level with or behind the rear.
        // The right-hand version below mirrors this one.
        collectPos.Set( m_RayPosObj_Tail.transform.position.x, m_RayPosObj_Tail.transform.position.y, m_RayPosObj_Tail.transform.position.z);
        if (Physics.Raycast(collectPos, m_RayPosObj_Tail.transform.right * -1f, out m_Hit, 16f, 8192))
        {
            int index = int.Parse(m_Hit.transform.gameObject.name);
            if (index >= 5000 && index < 10000)
            {
                return m_Win.m_Scene.m_AiMotoDeathList[index - 5000];
            }
        }

        return null;
    }

    //----------------------------------------------------------------------------
    public AiMotoDeath m_CheckRightRear()
    {
        collectPos.Set( m_RayPosObj_Tail.transform.position.x, m_RayPosObj_Tail.transform.position.y, m_RayPosObj_Tail.transform.position.z);
        if (Physics.Raycast(collectPos, m_RayPosObj_Tail.transform.right, out m_Hit, 16f, 8192))
        {
            int index = int.Parse(m_Hit.transform.gameObject.name);
            if (index >= 5000 && index < 10000)
            {
                return m_Win.m_Scene.m_AiMotoDeathList[index - 5000];
            }
        }

        return null;
    }

    //----------------------------------------------------------------------------
    public Item m_CheckItem()
    {
        // Always returns null; its effect is collecting the item. Names under 10000 index
        // m_ItemList at index - 100, so item names must be at least 100.
        collectPos.Set(m_Obj.transform.position.x, m_Obj.transform.position.y + 0.5f, m_Obj.transform.position.z);
        if (Physics.Raycast(collectPos, m_Obj.transform.forward, out m_Hit, 3.6f, 16384))
        {
            int index = int.Parse(m_Hit.transform.gameObject.name);
            if (index < 10000)
            {
                Item item = m_Win.m_Scene.m_ItemList[index - 100];
                item.m_Collect(m_nIndex);
            }
        }

        return null;
    }

    //----------------------------------------------------------------------------
    public void m_CheckCar()
    {
        // Four independent rays on the same mask, where names of 10000 and above are cars, so one
        // call can report several collision types.
        collectPos.Set(m_RayPosObj.transform.position.x, m_RayPosObj.transform.position.y, m_RayPosObj.transform.position.z);
        if (Physics.Raycast(collectPos, m_RayPosObj.transform.forward, out m_Hit, 1f, 16384))
        {           
            int index = int.Parse(m_Hit.transform.gameObject.name);
            if (index >= 10000)
            {               
                m_CollideCar(1, index);    
            }
        }

        collectPos.Set(m_RayPosObj.transform.position.x, m_RayPosObj.transform.position.y, m_RayPosObj.transform.position.z);
        // The side rays start at the ray node but point along the moto's own right axis, reaching
        // 0.8 units.
        if (Physics.Raycast(collectPos, m_Obj.transform.right * -1f, out m_Hit, 0.8f, 16384))
        {
            int index = int.Parse(m_Hit.transform.gameObject.name);
            if (index >= 10000)
            {
                m_CollideCar(2, index);
            }
        }

        collectPos.Set(m_RayPosObj.transform.position.x, m_RayPosObj.transform.position.y, m_RayPosObj.transform.position.z);
        if (Physics.Raycast(collectPos, m_Obj.transform.right, out m_Hit, 0.8f, 16384))
        {
            int index = int.Parse(m_Hit.transform.gameObject.name);
            if (index >= 10000)
            {
                m_CollideCar(3, index);
            }
        }

        collectPos.Set(m_RayPosObj_Tail.transform.position.x, m_RayPosObj_Tail.transform.position.y, m_RayPosObj_Tail.transform.position.z);
        Debug.DrawRay(collectPos, m_RayPosObj_Tail.transform.forward * -0.8f, Color.red);
        // The rear ray runs backward from the tail node; type 4 speeds the moto up.
        if (Physics.Raycast(collectPos, -m_RayPosObj_Tail.transform.forward, out m_Hit, 0.8f, 16384))
        {
            int index = int.Parse(m_Hit.transform.gameObject.name);
            if (index >= 10000)
            {
                m_CollideCar(4, index);
            }
        }
    }

    //----------------------------------------------------------------------------
    public void m_SetCurrentSpeed(int flag)
    {
        // Flag 1 subtracts 2, flag 2 sets 20, flag 3 adds 5 and flag 4 subtracts 5; other flags
        // leave speed unchanged. The result is always clamped to 10..80, so speed 12 with flag 4
        // becomes 7 and then 10, and any flag lifts a speed of 5 to 10.
        if (flag == 1)
        {           
            m_nCurrentSpeed -= 2;
        }
        else if (flag == 2)
        {          
            m_nCurrentSpeed = 20;
        }
        else if (flag == 3)
        {            
            m_nCurrentSpeed += 5;
        }
        else if (flag == 4)
        {
            m_nCurrentSpeed -= 5;
        }

        if (m_nCurrentSpeed >= 80f)
        {
            m_nCurrentSpeed = 80f;
        }

        if (m_nCurrentSpeed <= 10f)
        {
            m_nCurrentSpeed = 10f;
        }
    }

    //----------------------------------------------------------------------------
    public void m_DestinationBegin(int id)
    {
        // The begin/end pair works as a lap gate: begin arms it once and is counted once.
        if (!m_bDestinationBegin)
        {
            m_bDestinationBegin = true;
            m_Win.m_Scene.m_MotoGetItems[id]++;
        }
    }

    //----------------------------------------------------------------------------
    public void m_DestinationEnd(int id)
    {
        // Without a prior begin, an end does nothing, so each lap counts once.
        if (m_bDestinationBegin)
        {
            m_bDestinationBegin = false;

            m_nMotoCircleCount++;
            // Exact equality means the finish runs once, on the lap that reaches the circuit
            // count.
            if (m_nMotoCircleCount == m_Win.m_Scene.m_Template.m_nCircle_Count)
            {
                if (m_Win.m_Scene.m_Template.m_nType == 1)
                {
                    // In scene type 1, the rank is this moto's 1-based slot in the finish order;
                    // found at slot 2, the rank is 3. If it is not found, the rank is left
                    // unchanged.
                    for (int i = 0; i < m_Win.m_Scene.m_MotoEndRank.Length; i++)
                    {
                        if (m_Win.m_Scene.m_MotoEndRank[i] == MyMotoDefine.s_MYMOTO)
                        {
                            m_Win.m_Scene.m_nRank = i + 1;
                            break;
                        }
                    }
                }

                m_Win.m_UpdateSceneInfo();
                m_Win.m_Scene.m_DebugPrint();
               
                // Starts the per-frame slowdown to 0 and moves the scene to its end state; a
                // finishing lap is not tallied in item counts.
                m_bEndReduceSpeedEnable = true;
                m_Win.m_Scene.m_ChangeToEnd();
            }
            else
            {
                m_Client.m_SceneWin.m_ShowSceneCircle();
                m_Win.m_Scene.m_MotoGetItems[id]++;
            }
        }
    }

    //----------------------------------------------------------------------------
    //
    //               state' code
    //-----------------------------------------------------------------

    //----------------------------------------------------------------------------
    public bool m_ChangeToNone()
    {
        // Unconditional, like Create, Reset, Ready and second-machine Idle below, so these also
        // re-enter a state the moto is already in.
        m_StateMachine.ChangeState(m_StateNone);
        return true;
    }

    //----------------------------------------------------------------------------
    public bool m_ChangeToCreate()
    {  
        m_StateMachine.ChangeState(m_StateCreate);
        return true;
    }

    //----------------------------------------------------------------------------
    public void m_ChangeToDeath()
    {
        // Repeated calls while dead are ignored. Nitrogen is cancelled and the cap recomputed
        // before either branch runs.
        if (m_eStatus == MyMotoState.STATUS.DEATH)
        {
            return;
        }

        if (m_bNitrogenEnable)
        {
            m_bNitrogenEnable = false;
            m_AddSpeed[1] = 0;
            m_Speed();
        }

		// In scene types 2 and 3, the first death pauses the scene and opens the revive window
		// instead of entering the death state. Once m_bRevive is set, later calls in these modes
		// change nothing beyond cancelling nitrogen.
		if (m_Client.m_SceneWin.m_Scene.m_Template.m_nType == 2 ||
			m_Client.m_SceneWin.m_Scene.m_Template.m_nType == 3)
        {
            if (!m_bRevive)
            {
                //对战模式
                m_bRevive = true;
                m_Client.m_SceneWin.m_bIsPase = true;
                m_Client.m_ReviveWin.m_Init(0);
            }
        }
        else
        {
            m_StateMachine.ChangeState(m_StateDeath);
        }
    }

    //----------------------------------------------------------------------------
    public void m_ChangeToReset()
    {
        m_StateMachine.ChangeState(m_StateReset);
    }

    //----------------------------------------------------------------------------
    public void m_ChangeToReady()
    {
        m_StateMachine.ChangeState(m_StateReady);
    }

    //----------------------------------------------------------------------------
    public void m_ChangeToStop()
    {
        // Re-entering Stop is skipped so that its entry work runs only once.
        if (m_eStatus != MyMotoState.STATUS.STOP)
        {
            m_StateMachine.ChangeState(m_StateStop);
        }
    }

    //----------------------------------------------------------------------------
    public void m_ChangeToWalk()
    {
        // Walk is refused while walking, in any jump or dead, so a jump cannot be cut short by a
        // walk request.
        if (m_eStatus != MyMotoState.STATUS.WALK && 
            m_eStatus != MyMotoState.STATUS.JUMP_LEFT &&
            m_eStatus != MyMotoState.STATUS.JUMP_RIGHT &&
            m_eStatus != MyMotoState.STATUS.JUMP &&
            m_eStatus != MyMotoState.STATUS.DEATH)
        {
            m_StateMachine.ChangeState(m_StateWalk);            
        }
       
    }

    //----------------------------------------------------------------------------
    public void m_ChangeToMoveLeft()
    {
        // Steering states share the same guard: never from a jump or death, and never re-entered.
        if (m_eStatus != MyMotoState.STATUS.MOVE_LEFT &&
            m_eStatus != MyMotoState.STATUS.JUMP &&
            m_eStatus != MyMotoState.STATUS.JUMP_LEFT &&
            m_eStatus != MyMotoState.STATUS.JUMP_RIGHT &&
            m_eStatus != MyMotoState.STATUS.DEATH)
        {           
            m_StateMachine.ChangeState(m_StateMoveLeft); 
        }        
    }

    //----------------------------------------------------------------------------
    public void m_ChangeToMoveRight()
    {
        if (m_eStatus != MyMotoState.STATUS.MOVE_RIGHT && 
            m_eStatus != MyMotoState.STATUS.JUMP &&
            m_eStatus != MyMotoState.STATUS.JUMP_LEFT &&
            m_eStatus != MyMotoState.STATUS.JUMP_RIGHT &&
            m_eStatus != MyMotoState.STATUS.DEATH)
        {            
            m_StateMachine.ChangeState(m_StateMoveRight); 
        }        
    }

    //----------------------------------------------------------------------------
    public void m_ChangeToLineWalk()
    {
        if ((m_eStatus != MyMotoState.STATUS.LINE_WALK) && 
            m_eStatus != MyMotoState.STATUS.JUMP_LEFT &&
            m_eStatus != MyMotoState.STATUS.JUMP_RIGHT &&
            m_eStatus != MyMotoState.STATUS.JUMP &&
            m_eStatus != MyMotoState.STATUS.DEATH)
        {          
            m_StateMachine.ChangeState(m_StateLineWalk); 
        }
    }

    //----------------------------------------------------------------------------
    public void m_ChangeToLineMoveLeft()
    {
        if (m_eStatus != MyMotoState.STATUS.LINE_MOVE_LEFT &&
            m_eStatus != MyMotoState.STATUS.JUMP &&
            m_eStatus != MyMotoState.STATUS.JUMP_LEFT &&
            m_eStatus != MyMotoState.STATUS.JUMP_RIGHT &&
            m_eStatus != MyMotoState.STATUS.DEATH)
        {
            // m_nLastDir records the last line-steer side: 0 for left, 1 for right.
            m_nLastDir = 0;
            m_StateMachine.ChangeState(m_StateLineMoveLeft); 
        }        
    }

    //----------------------------------------------------------------------------
    public void m_ChangeToLineMoveRight()
    {
        if (m_eStatus != MyMotoState.STATUS.LINE_MOVE_RIGHT && 
            m_eStatus != MyMotoState.STATUS.JUMP &&
            m_eStatus != MyMotoState.STATUS.JUMP_LEFT &&
            m_eStatus != MyMotoState.STATUS.JUMP_RIGHT &&
            m_eStatus != MyMotoState.STATUS.DEATH )
        {
            m_nLastDir = 1;            
            m_StateMachine.ChangeState(m_StateLineMoveRight); 
        }      
    }

    //----------------------------------------------------------------------------
    public void m_ChangeToJumpLeft(int id)
    {
        // Jumps can interrupt any state except the same jump and death. The scene tallies the item
        // id only when the state actually changes.
        if (m_eStatus != MyMotoState.STATUS.JUMP_LEFT &&
            m_eStatus != MyMotoState.STATUS.DEATH )
        {
            m_StateMachine.ChangeState(m_StateJumpLeft);
            m_Win.m_Scene.m_MotoGetItems[id]++;
        }      
    }

    //----------------------------------------------------------------------------
    public void m_ChangeToJumpRight(int id)
    {
        if (m_eStatus != MyMotoState.STATUS.JUMP_RIGHT &&
            m_eStatus != MyMotoState.STATUS.DEATH)
        {
            m_StateMachine.ChangeState(m_StateJumpRight);
            m_Win.m_Scene.m_MotoGetItems[id]++;
        }      
    }

    //----------------------------------------------------------------------------
    public void m_ChangeToJump(int id)
    {
        if (m_eStatus != MyMotoState.STATUS.JUMP &&
            m_eStatus != MyMotoState.STATUS.DEATH)
        {
            m_StateMachine.ChangeState(m_StateJump);
            m_Win.m_Scene.m_MotoGetItems[id]++;
        }        
    }

    //----------------------------------------------------------------------------
    public void m_ChangeToSecondAttackLeft()
    {
        // Attack requests are ignored while the same attack is running, but one attack can replace
        // another.
        if (m_eSecondStatus != MyMotoSecondState.STATUS.ATTACK_LEFT)
        {
            m_StateSecondMachine.ChangeState(m_StateSecondAttackLeft);
        }       
    }

    //----------------------------------------------------------------------------
    public void m_ChangeToSecondAttackRight()
    {
        if (m_eSecondStatus != MyMotoSecondState.STATUS.ATTACK_RIGHT)
        {
            m_StateSecondMachine.ChangeState(m_StateSecondAttackRight);
        }       
    }

    //----------------------------------------------------------------------------
    public void m_ChangeToSecondAttackForward()
    {
        if (m_eSecondStatus != MyMotoSecondState.STATUS.ATTACK_FORWARD)
        {
            m_StateSecondMachine.ChangeState(m_StateSecondAttackForward);
        }       
    }

    //----------------------------------------------------------------------------
    public void m_ChangeToSecondAttackMissile()
    {
        if (m_eSecondStatus != MyMotoSecondState.STATUS.ATTACK_MISSILE)
        {
            m_StateSecondMachine.ChangeState(m_StateSecondAttackMissile);
        }      
    }

    //----------------------------------------------------------------------------
    public void m_ChangeToSecondIdle()
    {
        m_StateSecondMachine.ChangeState(m_StateSecondIdle);
    }

    //----------------------------------------------------------------------------

    public MyMotoState.STATUS m_eStatus;
    /// <summary>
    /// This class sets m_eStatus only in the constructor; the transition guards above read it.
    /// </summary>
    public string m_strName;
    public StateMachine<MyMoto> m_StateMachine;
    public MyMotoState.None m_StateNone;
    public MyMotoState.Create m_StateCreate;
    public MyMotoState.Reset m_StateReset;
    public MyMotoState.Walk m_StateWalk;
    public MyMotoState.MoveLeft m_StateMoveLeft;
    public MyMotoState.MoveRight m_StateMoveRight;
    public MyMotoState.LineWalk m_StateLineWalk;
    public MyMotoState.LineMoveLeft m_StateLineMoveLeft;
    public MyMotoState.LineMoveRight m_StateLineMoveRight;
    public MyMotoState.JumpLeft m_StateJumpLeft;
    public MyMotoState.JumpRight m_StateJumpRight;
    public MyMotoState.Jump m_StateJump;
    public MyMotoState.Stop m_StateStop;
    public MyMotoState.Death m_StateDeath;
    public MyMotoState.Ready m_StateReady;

    public MyMotoSecondState.STATUS m_eSecondStatus;
    public StateMachine<MyMoto> m_StateSecondMachine;
    public MyMotoSecondState.None m_StateSecondNone;
    public MyMotoSecondState.Idle m_StateSecondIdle;
    public MyMotoSecondState.AttackLeft m_StateSecondAttackLeft;
    public MyMotoSecondState.AttackRight m_StateSecondAttackRight;
    public MyMotoSecondState.AttackForward m_StateSecondAttackForward;
    public MyMotoSecondState.AttackMissile m_StateSecondAttackMissile;

    private Client m_Client;
    public SceneWin m_Win;

    public GameObject m_Obj;     
    public GameObject m_MotoPlayer;
    public GameObject m_SubObj;
    public GameObject m_TurnObj;
    public GameObject m_RayPosObj;
    public GameObject m_RayPosObj_Tail;
    public GameObject m_WheelBackObj;
    public GameObject m_WheelFrontObj;
    public Animation m_MotoDriver;
    public AiMotoDeath m_TargetMoto;

    /// <summary>
    /// Clamped to 10..80 by m_SetCurrentSpeed. m_BeginAddSpeed sets it to base - 2, and the end
    /// slowdown drives it to 0.
    /// </summary>
    public float m_nCurrentSpeed;
    /// <summary>
    /// The cap computed by m_Speed, never above 80.
    /// </summary>
    public float m_nMaxCurrentSpeed;
    public bool m_bSlowResume;
    public float m_nSlowResumeTime;
    public float m_nAttackTime;
    public int m_nMotoCircleCount;
    public bool m_bMagnet;
    public float m_nMagnetTime;
    public bool m_bNitrogenEnable;
    public float m_nNitrogenEnableTime;
    public bool m_bAddSpeedArea;
    public float m_nAddSpeedAreaTime;
    public bool m_bShield;
    public float m_nShieldTime;
    public GameObject m_AddSpeedEffect;
    public GameObject m_SparksEffect;
    public GameObject m_MagnetEffect;
    public GameObject m_GoldEffect;
    public GameObject m_GetN20Effect;
    public GameObject m_ScreenEffect;
    public GameObject m_GetAddHpEffect;
    public GameObject m_GetShieldEffect;
    public GameObject m_ShieldEffect;
    /// <summary>
    /// Set by m_DestinationBegin and cleared by m_DestinationEnd.
    /// </summary>
    public bool m_bDestinationBegin;

    //--test

    public float m_ntest;
  
    public int m_nWeaponID;
    public GameObject m_MotoWeapon1;   //武器1
    public GameObject m_MotoWeapon2;   //武器2
    public GameObject m_MotoWeapon3;   //武器3

    /// <summary>
    /// Mount nodes under the rider's bones that m_Create finds or creates. Weapon instances are
    /// parented to them.
    /// </summary>
    public GameObject m_objWeapon1;
    public GameObject m_objWeapon2;
    public GameObject m_objWeapon3;

    public MeleeWeaponTrail m_meleeWeaponTrail1;
    public MeleeWeaponTrail m_meleeWeaponTrail2;

    public bool m_bBeginAddSpeedEnable;
    public float m_nBeginAddSpeedTime;
    /// <summary>
    /// Set on finishing the last lap; m_UpdateEndRuduceSpeed clears it when speed reaches 0.
    /// </summary>
    public bool m_bEndReduceSpeedEnable;

    /// <summary>
    /// Acceleration used by Update while below the cap; it starts at 0 and is raised only by item
    /// slot 5.
    /// </summary>
    public float m_nMotoBeginAddSpeed;
    /// <summary>
    /// Total route distance, equal to m_nFixedDistance plus m_nRankLength as kept by m_Rank.
    /// </summary>
    public float m_nSceneDistance;

    public MotoTemplate m_Template;
    private Vector3 m_RankTargetPos;
    /// <summary>
    /// Distance driven on the current road piece; m_Rank resets it when the piece changes.
    /// </summary>
    private float m_nRankLength;
    /// <summary>
    /// Sum of straight-line distances between successive road pieces passed.
    /// </summary>
    private float m_nFixedDistance;
    /// <summary>
    /// Number of road-piece changes counted by m_Rank.
    /// </summary>
    public int m_nRoadCount;
}
