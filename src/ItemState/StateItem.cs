/*
 * Item state classes built on the State<Item> base fields m_nTick, m_nTime, m_nTimeMax and
 * m_nTimeCount. Each Enter sets the owner's m_eStatus and its timers. Each Execute receives the
 * elapsed seconds and advances m_nTick through numbered phases, with -1 meaning the state has
 * nothing more to do. Most states finish by calling the owner's m_ChangeToDeath. Death then
 * releases the item, recreates it after 3.6 seconds, or stops. Missiles choose a target in front
 * of the player's moto and home in on it, thrown weapons fly at the moto's target moto, and
 * pickups act on the moto or the scene at once.
 */
using UnityEngine;
using ItemState;

namespace ItemState
{
    /// <summary>
    /// 导弹
    /// </summary>
    public class Missle : State<Item>
    {
        /// <summary>
        /// Only the field that matches m_nTargetIndex is read later; the other target fields can
        /// stay set from the scans in Enter.
        /// </summary>
        private Item m_TargetItem;
        private Car m_TargetCar;
        private AiMotoDeath m_TargeAiMotoDeath;
        //0没有目标，1 car,2 item,3 ai moto
        private int m_nTargetIndex;
        public Missle(Item owner)
        {
            m_pOwner = owner;
        }

        /// <summary>
        /// Starts in phase 1, flying straight along the player moto's heading at a fixed height of
        /// 2.4 and speed 60. It moves to phase 2, homing, as soon as one of the scans below finds a
        /// target.
        /// </summary>
        public override void Enter()
        {
            m_pOwner.m_eStatus = STATUS.MISSILE;

            m_nTick = 1;
			m_nTime = 0;
			m_nTimeMax = 0.06f;
            m_pOwner.m_Obj.transform.eulerAngles = m_pOwner.m_Scene.m_MyMoto.m_Obj.transform.eulerAngles;
            m_pOwner.m_Obj.transform.position = new Vector3(m_pOwner.m_Obj.transform.position.x, 2.4f, m_pOwner.m_Obj.transform.position.z);
            m_pOwner.m_nSpeed = 60.0f;


            // The three scans run in order and each match overwrites m_nTargetIndex. An AI moto
            // therefore beats an item, which beats a car. Within one list, the first live
            // candidate in view wins.
            for (int i = 0; i < m_pOwner.m_Scene.m_BreachCarList.Count; ++i)
            {
                Car firstcar = (Car)m_pOwner.m_Scene.m_BreachCarList[i];
                if (firstcar.m_eStatus != CarState.STATUS.DEATH && CheckTarget(firstcar.m_Obj.transform.position)) 
                {
                    m_TargetCar = firstcar;
                    m_nTargetIndex = 1;
                    m_nTick = 2;
                    break;
                }
            }


            for (int i = 0; i < m_pOwner.m_Scene.m_BreachList.Count; ++i)
            {
                Item fisrtitem = (Item)m_pOwner.m_Scene.m_BreachList[i];
                if (fisrtitem.m_eStatus != STATUS.DEATH && CheckTarget(fisrtitem.m_Obj.transform.position))
                {
                    m_TargetItem = fisrtitem;
                    m_nTargetIndex = 2;
                    m_nTick = 2;
                    break;
                }
            }

            for (int i = 0; i < m_pOwner.m_Scene.m_BreachAiMotoDeathList.Count; ++i)
            {
                AiMotoDeath model = (AiMotoDeath)m_pOwner.m_Scene.m_BreachAiMotoDeathList[i];
                if (model.m_eStatus != AiMotoDeathState.STATUS.DEATH && CheckTarget(model.m_Obj.transform.position))
                {
                    m_TargeAiMotoDeath = model;
                    m_nTargetIndex = 3;
                    m_nTick = 2;
                    break;
                }
            }
        }

        /// <summary>
        /// Measures from the player's moto, not from the missile. It accepts targets between 16 and
        /// about 63.2 units away (squared distance strictly between 256 and 4000) and less than 20
        /// degrees off the moto's forward axis. Example: 30 units straight ahead gives 900 and 0
        /// degrees, so true; 10 units ahead gives 100 and is rejected.
        /// </summary>
        public bool CheckTarget(Vector3 targetPos)
        {
            bool bIsTarget = false;
            Vector3 v = targetPos - m_pOwner.m_Scene.m_MyMoto.m_Obj.transform.position;
            if ((v.sqrMagnitude) > 256.0f && (v.sqrMagnitude) < 4000.0f)
            {
                // Both vectors have unit length, so Acos of their dot product is the angle between
                // them.
                float angle = Mathf.Acos(Vector3.Dot(v.normalized, m_pOwner.m_Scene.m_MyMoto.m_Obj.transform.forward)) * Mathf.Rad2Deg;
                if (angle < 20.0f)
                {
                    bIsTarget = true;
                }
            }
            return bIsTarget;
        }

        public override void Execute(float nTime)
        {
            // Phase 1: each step of just over 0.06 seconds adds 3 to speed and, with no target,
            // moves the missile forward.
            if (m_nTick == 1)
            {
				m_nTime += nTime;
                if (m_nTime > m_nTimeMax)
                {
					// m_nTimeCount keeps the real length of the step, which can exceed 0.06 on a
					// slow frame, so movement scales with it.
					m_nTimeCount = m_nTime;
                    m_nTime = 0.0f;
					m_nTimeMax = 0.06f;
                    m_pOwner.m_nSpeed += 3.0f;
                    // A recorded target switches to homing with a 0.1 second step.
                    if (m_nTargetIndex != 0)
                    {
                        m_nTime = 0.0f;
                        m_nTimeMax = 0.1f;
                        m_nTick = 2;
                        //疯狂寻找目标
                    }
                    else
                    {
                        m_pOwner.m_Forward(m_nTimeCount);
                        // Once m_MissleAttackDis passes Comm.MISSLEATTACKDIS, the missile bursts
                        // and waits one second in phase 3 before dying.
                        if (m_pOwner.m_MissleAttackDis > Comm.MISSLEATTACKDIS)
                        {
                            //自我爆炸
                            ParticleSystem effect_burst = m_pOwner.m_Obj.transform.Find("effect_burst").GetComponent<ParticleSystem>();
                            effect_burst.Play();
                            m_nTime = 0.0f;
                            m_nTimeMax = 1.0f;
                            m_nTick = 3;
                        }
                    }
                    
                }
            }
            else if (m_nTick == 2)
            {
				// Phase 2: each step re-reads the target's position and flattens it to the
				// missile's own height, so the 1-unit hit test ignores vertical offset.
				m_nTime += nTime;
                if (m_nTime >= m_nTimeMax)
                {
					m_nTimeCount = m_nTime;
                    m_nTime = 0.0f;

                    Vector3 pos = Vector3.zero;
                    if (m_nTargetIndex == 1)
                    {
                        pos = m_TargetCar.m_Obj.transform.position;
                        pos.y = m_pOwner.m_Obj.transform.position.y;
                    }
                    else if (m_nTargetIndex == 2)
                    {
                        pos = m_TargetItem.m_Obj.transform.position;
                        pos.y = m_pOwner.m_Obj.transform.position.y;
                    }
                    else if (m_nTargetIndex == 3)
                    {
                        pos = m_TargeAiMotoDeath.m_Obj.transform.position;
                        pos.y = m_pOwner.m_Obj.transform.position.y;
                    }

                    if (Vector3.Distance(pos, m_pOwner.m_Obj.transform.position) < 1.0f)
                    {
                        //碰撞到目标物
                        ParticleSystem effect_burst = m_pOwner.m_Obj.transform.Find("effect_burst").GetComponent<ParticleSystem>();
                        effect_burst.Play();

                        SoundManger.m_playOneShot(Comm.Sound_MissileBlast, 0.5f);

                        // The effect depends on the target kind: a car dies, an item breaks, and
                        // an AI moto dies with death type 1.
                        if (m_nTargetIndex == 1)
                        {
                            m_TargetCar.m_ChangeToDeath();
                        }
                        else if (m_nTargetIndex == 2)
                        {
                            m_TargetItem.m_ChangeToBreach();
                        }
                        else if (m_nTargetIndex == 3)
                        {
                            m_TargeAiMotoDeath.m_nDeathType = 1;
                            m_TargeAiMotoDeath.m_ChangeToDeath();
                        }
                        m_nTime = 0.0f;
                        m_nTimeMax = 1.0f;
                        m_nTick = 3;
                    }
                    else
                    {
                        Vector3 source_pos = m_pOwner.m_Obj.transform.position;
                        Vector3 dis = pos - source_pos;
                        Quaternion quate = Quaternion.LookRotation(dis);

                        // Rotation eases toward the target by a factor of elapsed × 3.6; for
                        // example, 0.1 s moves it 0.36 of the way. Position advances at most speed
                        // × elapsed, e.g. 60 × 0.1 = 6 units, and MoveTowards never passes the
                        // target. Speed does not grow in this phase.
                        m_pOwner.m_Obj.transform.rotation = Quaternion.Lerp(m_pOwner.m_Obj.transform.rotation, quate, m_nTimeCount * 3.6f);
                        m_pOwner.m_Obj.transform.position = Vector3.MoveTowards(source_pos, pos, m_pOwner.m_nSpeed * m_nTimeCount);
                    }

                }
            }
            else if (m_nTick == 3)
            {
				// Phase 3 waits one second for the burst effect to show before death.
				m_nTime += nTime;
                if (m_nTime > m_nTimeMax)
                {
                    m_pOwner.m_ChangeToDeath();
                    m_nTick = -1;
                }
            }
        }

        public override void Exit()
        {

        }
    }

    /// <summary>
    /// 物体被碰撞撞碎
    /// </summary>
    public class Breach : State<Item>
    {
        public Breach(Item owner)
        {
            m_pOwner = owner;
        }

        /// <summary>
        /// Hides the item, then runs six steps of 3.6 seconds each, alternating the scale between
        /// 0.6 and 1.0. That is about 21.6 seconds before death.
        /// </summary>
        public override void Enter()
        {
            m_pOwner.m_eStatus = STATUS.BREACH;
            m_pOwner.m_Obj.SetActive(false);
            m_nTick = 1;
            m_nTime = 0;
            m_nTimeMax = 3.6f;
            m_nFrame = 0;
        }

        public override void Execute(float nTime)
        {
            if (m_nTick == 1)
            {
                m_nTime+=nTime;
                // The comparison is strict and leftover time is dropped, so each step lasts at
                // least 3.6 seconds.
                if (m_nTime > m_nTimeMax)
                {
                    m_nTime = 0.0f;
                    // Even frames shrink and odd frames restore. After the sixth frame the scale
                    // is forced back to 1.
                    if (m_nFrame % 2 == 0)
                    {
                        m_pOwner.m_Obj.transform.localScale = new Vector3(0.6f, 0.6f, 0.6f);
                    }
                    else
                    {
                        m_pOwner.m_Obj.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
                    }
                    m_nFrame++;
                    if (m_nFrame >= 6)
                    {
                        m_pOwner.m_Obj.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
                        m_nTick = 2;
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
    /// 拾起武器
    /// </summary>
    public class PickWeapons : State<Item>
    {
        private GameObject m_Obj2;
        public PickWeapons(Item owner)
        {
            m_pOwner = owner;
        }

        public override void Enter()
        {
 
            m_pOwner.m_eStatus = STATUS.PICK_WEAPONS;
            m_nTick = 1;
            m_nTime = 0;
            m_nTimeMax = 0;
            m_pOwner.m_Obj.SetActive(false);
            if (m_pOwner.m_ShowObj != null)
            {
                m_pOwner.m_ShowObj.SetActive(false);
            }

        }

        /// <summary>
        /// Works only on the first Execute. For the template with id 18 it calls
        /// m_SetMissileCount(1) on the scene; other ids do nothing here.
        /// </summary>
        public override void Execute(float nTime)
        {
            if (m_nTick == 1)
            {
                if (m_pOwner.m_Template.m_nId == 18)
                {
                    m_pOwner.m_Scene.m_SetMissileCount(1);
                }
                m_nTick = -1;
            }
        }

        public override void Exit()
        {

        }
    }

    /// <summary>
    /// 扔出武器
    /// </summary>
    public class ThrowWeapons : State<Item>
    {
        private Transform m_AttackTrans;
        public Vector3 m_TargetPos = new Vector3();
        public ThrowWeapons(Item owner)
        {
            m_pOwner = owner;
        }

        public override void Enter()
        {
            m_pOwner.m_eStatus = STATUS.THROW_WEAPONS;
            m_nTick = 1;
            m_nTime = 0;
            m_nTimeMax = 0.1f;
            // With no target moto the weapon dies at once. The rest of Enter is skipped, leaving
            // the weapon object where it was.
            if (m_pOwner.m_Scene.m_MyMoto.m_TargetMoto == null)
            {
                Debug.LogError("扔武器出现空对象");
                m_pOwner.m_ChangeToDeath();
                return;
            }
            m_pOwner.m_Obj.SetActive(false);
            Vector3 v = new Vector3(0,0,0);
            // The throw starts where the moto's second weapon object was, and that object is
            // destroyed and cleared. Without it, the throw starts at the origin.
            if (m_pOwner.m_Scene.m_MyMoto.m_MotoWeapon2 != null)
            {
                v = m_pOwner.m_Scene.m_MyMoto.m_MotoWeapon2.transform.position;
                MonoBehaviour.Destroy(m_pOwner.m_Scene.m_MyMoto.m_MotoWeapon2);
                m_pOwner.m_Scene.m_MyMoto.m_MotoWeapon2 = null;
            }

            m_AttackTrans = m_pOwner.m_Obj.transform;
            m_AttackTrans.gameObject.SetActive(true);
            m_AttackTrans.transform.position = new Vector3(v.x, v.y, v.z);
            // Starting speed is 1.2 times the moto's speed, e.g. 50 gives 60.
            m_pOwner.m_nSpeed = m_pOwner.m_Scene.m_MyMoto.m_nSpeed * 1.2f;
            // m_MotoGetItems is indexed directly by template id, so it must hold at least id + 1
            // entries.
            m_pOwner.m_Scene.m_MotoGetItems[m_pOwner.m_Template.m_nId]++;
            
        }

        public override void Execute(float nTime)
        {
            if (m_nTick == 1)
            {
                m_nTime += nTime;
                // Phase 1 steps every 0.1 seconds toward the target moto's current position,
                // raised to height 2.3.
                if (m_nTime >= m_nTimeMax)
                {
					m_nTimeCount = m_nTime;
                    m_nTime = 0.0f;
                    try
                    {
                        Vector3 startPos = m_AttackTrans.position;
                        Vector3 targetPos = m_pOwner.m_Scene.m_MyMoto.m_TargetMoto.m_Obj.transform.position;
                        targetPos = new Vector3(targetPos.x, 2.3f, targetPos.z);//修改高度
                        Vector3 dis = targetPos - startPos;
                        m_AttackTrans.rotation = Quaternion.LookRotation(dis);
                        float dis_value = dis.magnitude;
						// checkDis uses the speed from before this step's increase of 30 per
						// second. Example: speed 60 and 0.1 s give a 6-unit step, then speed
						// becomes 63.
						float checkDis = m_nTimeCount * m_pOwner.m_nSpeed;
						m_pOwner.m_nSpeed += m_nTimeCount * 30.0f;
                        // The weapon counts as arrived when the remaining distance is shorter than
                        // one step or under 3 units.
                        if (dis_value < checkDis || dis_value < 3.0f)
                        {
                            m_nTick = 2;
                        }
                        else
                        {
                            // Dividing by dis_value gives the unit direction. Height is then
                            // forced to 1.0, so each aim starts below the 2.3 target height.
                            m_AttackTrans.position = startPos + dis / dis_value * checkDis;
                            m_AttackTrans.position = new Vector3(m_AttackTrans.position.x, 1.0f, m_AttackTrans.position.z);//修改高度
                        }
                    }
                    catch (System.NullReferenceException e)
                    {
                        Debug.LogError("扔武器，目标对象为空,error=" + e.ToString());
                    }
                    
                   
                }
            }
            else if (m_nTick == 2)
            {
				  m_AttackTrans.gameObject.SetActive(false);
				  m_pOwner.m_Obj.SetActive(false);
			
                // Phase 2 hits the target moto, clears it from the player's moto and sends the
                // moto to m_ChangeToSecondIdle. Death follows on the next Execute, in phase 3.
                m_pOwner.m_Scene.m_MyMoto.m_TargetMoto.m_ChangeToHit();
                m_pOwner.m_Scene.m_MyMoto.m_TargetMoto = null;
                m_pOwner.m_Scene.m_MyMoto.m_ChangeToSecondIdle();
                m_nTick = 3;
            }
            else if (m_nTick == 3)
            {
                m_pOwner.m_ChangeToDeath();
                m_nTick = -1;
            }
            
        }

        public override void Exit()
        {

        }
    }

    public class Death : State<Item>
    {
        public Death(Item owner)
        {
            m_pOwner = owner;
        }

        /// <summary>
        /// Template 15 clears the attack distance and the scene's m_MissleItem, then calls
        /// m_Release. Other templates return through m_ChangeToCreate 3.6 seconds later only if
        /// m_nRelive is positive, which is ids 1 to 3 in the template table. Otherwise m_nTick is
        /// -1 and they stay dead.
        /// </summary>
        public override void Enter()
        {
            m_pOwner.m_eStatus = STATUS.DEATH;
            // Both objects are checked for null, because ShowObj is optional and Death can be
            // entered early, as the missing-target path in ThrowWeapons does.
            if (m_pOwner.m_Obj != null)
            {
                m_pOwner.m_Obj.SetActive(false);
            }
            if (m_pOwner.m_ShowObj != null)
            {
                m_pOwner.m_ShowObj.SetActive(false);
            }

            if (m_pOwner.m_Template.m_nId == 15)
            {
                m_pOwner.m_MissleAttackDis = 0.0f;
                m_pOwner.m_Scene.m_MissleItem = null;
                m_pOwner.m_Release();
            }
            else
            {
                if (m_pOwner.m_Template.m_nRelive > 0)
                {
                    m_nTick = 1;
                    m_nTime = 0;
                    m_nTimeMax = 3.6f;
                }
                else
                {
                    m_nTick = -1;
                }
            }
        }

        public override void Execute(float nTime)
        {
            if (m_nTick == 1)
            {
                m_nTime+=nTime ;
                if (m_nTime > m_nTimeMax)
                {
                    m_nTime = 0.0f;
                    m_pOwner.m_ChangeToCreate();
                    m_nTick = -1;
                }
            }

        }



        public override void Exit()
        {

        }
    }

    /// <summary>
    /// 加血
    /// </summary>
    public class AddHp : State<Item>
    {

        public AddHp(Item owner)
        {
            m_pOwner = owner;
        }

        /// <summary>
        /// All the work happens in Enter: it plays the sound, sends the item straight to death, and
        /// turns the moto's effect off and back on. That re-enables the effect even if it was
        /// already active, so its enable logic runs again.
        /// </summary>
        public override void Enter()
        {
            SoundManger.m_playOneShot(Comm.SOUND_AddHP, 0.5f);
            m_pOwner.m_eStatus = STATUS.ADD_HP;
			m_pOwner.m_ChangeToDeath();
			m_pOwner.m_Scene.m_MyMoto.m_GetAddHpEffect.SetActive(false);
		    m_pOwner.m_Scene.m_MyMoto.m_GetAddHpEffect.SetActive(true);
        }

        public override void Execute(float nTime)
        {

        }

        public override void Exit()
        {

        }

    }


    /// <summary>
    /// 护盾获取
    /// </summary>
    public class ShieldOn : State<Item>
    {

        public ShieldOn(Item owner)
        {
            m_pOwner = owner;
        }

        /// <summary>
        /// Follows the same pattern as AddHp with the shield effect, then calls m_Shield on the
        /// player's moto.
        /// </summary>
        public override void Enter()
        {
            m_pOwner.m_eStatus = STATUS.SHIELD;
			m_pOwner.m_ChangeToDeath();

			m_pOwner.m_Scene.m_MyMoto.m_GetShieldEffect.SetActive(false);
			m_pOwner.m_Scene.m_MyMoto.m_GetShieldEffect.SetActive(true);
			m_pOwner.m_Scene.m_MyMoto.m_Shield();
			
        }

        public override void Execute(float nTime)
        {

        }

        public override void Exit()
        {

        }

    }


}
