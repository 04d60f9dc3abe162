/*
 * Holds two secondary states for the player's bike. None only records the NONE status and does
 * nothing per frame. Idle polls every 0.05 s. While the scene is not slowed and the bike is
 * walking or turning, it looks for an enemy to the left, then to the right, to start a melee
 * attack, and otherwise falls back to matching speed with a bike ahead. In scenes of template type
 * 2 it also assigns rear bikes to follow slots.
 */
using UnityEngine;

namespace MyMotoSecondState
{
    /// <summary>
    /// 无状态
    /// </summary>
    public class None : State<MyMoto>
    {
        public None(MyMoto owner)
        {
            // 复位当前状态
            this.m_pOwner = owner;
        }

        public override void Enter()
        {
            m_pOwner.m_eSecondStatus = MyMotoSecondState.STATUS.NONE;
        }


        public override void Execute(float nTime)
        {

        }


        public override void Exit()
        {

        }
    }

    /// <summary>
    /// 空闲状态
    /// </summary>
    public class Idle : State<MyMoto>
    {
        public Idle(MyMoto owner)
        {
            // 复位当前状态
            this.m_pOwner = owner;
        }

        public override void Enter()
        {
            m_pOwner.m_eSecondStatus = MyMotoSecondState.STATUS.IDLE;

            // With a 0.05 s interval the checks run about 20 times a second when frames are
            // shorter than that, and once per frame when they are longer.
            m_nTick = 1;
            m_nTime = 0.0f;
            m_nTimeMax = 0.05f;
        }


        public override void Execute(float nTime)
        {
            m_nTime += nTime;
            if (m_nTime >= m_nTimeMax)
            {
                // Reset to zero rather than subtracting the limit, so any time past 0.05 s is
                // dropped.
                m_nTime = 0.0f;

                // 场景减速时不能进入攻击状态
                AiMotoDeath AttackMoto;
                // While slowed the whole poll is skipped, including the follow-slot assignment
                // below.
                if (m_pOwner.m_Win.m_Scene.m_eStatus == SceneState.STATUS.SLOW)
                {
                    return;
                }
                else
                {
                    // Only the walking and turning main states get any of the checks below; every
                    // other main state skips them.
                    if (m_pOwner.m_eStatus == MyMotoState.STATUS.WALK ||
                        m_pOwner.m_eStatus == MyMotoState.STATUS.MOVE_LEFT ||
                        m_pOwner.m_eStatus == MyMotoState.STATUS.MOVE_RIGHT)
                    {

                        if (m_pOwner.m_MotoWeapon1 != null)
                        {
                            // The two tests together admit any weapon ID of 19 or more; a lower ID
                            // such as 18 gets no melee check.
                            if (m_pOwner.m_nWeaponID == 19 || m_pOwner.m_nWeaponID >= 20)
                            {
                                AttackMoto = m_pOwner.m_CheckLeftAttack();
                                // Left wins over right: the right side is only checked when the
                                // left finds nothing or finds a bike with no HP left.
                                if (AttackMoto != null && AttackMoto.m_nHp > 0)
                                {
                                    m_pOwner.m_TargetMoto = AttackMoto;
                                    m_pOwner.m_Win.m_Scene.m_StateSlow.m_nDir = 1.0f;
                                    m_pOwner.m_ChangeToSecondAttackLeft();
                                }
                                else
                                {
                                    AttackMoto = m_pOwner.m_CheckRightAttack();
                                    if (AttackMoto != null && AttackMoto.m_nHp > 0)
                                    {
                                        m_pOwner.m_TargetMoto = AttackMoto;
                                        m_pOwner.m_Win.m_Scene.m_StateSlow.m_nDir = -1.0f;
                                        m_pOwner.m_ChangeToSecondAttackRight();
                                    }
                                    else
                                    {
                                        AttackMoto = m_pOwner.m_CheckForwardAttack();
                                        // A bike ahead is not attacked and its HP is not checked;
                                        // the player's speed is set equal to its speed and the
                                        // sparks effect is restarted.
                                        if (AttackMoto != null)
                                        {
                                            m_pOwner.m_nCurrentSpeed = AttackMoto.m_nCurrentSpeed;
                                            m_pOwner.m_SparksEffect.SetActive(false);
                                            // Turning the effect off before on forces a fresh
                                            // enable even when it is already active.
                                            m_pOwner.m_SparksEffect.SetActive(true);
                                        }
                                    }
                                }
                            }
                            else
                            {
                                // 没有装备近程武器不能执行近程攻击
                            }
                        }

                        if (m_pOwner.m_Win.m_Scene.m_Template.m_nType == 2)
                        {
                            AiMotoDeath FollowMoto;

                            FollowMoto = m_pOwner.m_CheckLeftRear();
                            // A follower is only placed when its slot reads 0; the slot is then
                            // written, so later polls leave that follower alone.
                            if ( FollowMoto != null && m_pOwner.m_GetThreePos(0) == 0)
                            {
                                FollowMoto.m_SetFollow((int)SceneDefine.SCENEVALUE.RIGHTPOS, (int)SceneDefine.SCENEVALUE.MYLEFTPOS);
                                m_pOwner.m_SetThreePos(0, (int)SceneDefine.SCENEVALUE.RIGHTPOS);
                            }

                            FollowMoto = m_pOwner.m_CheckRightRear();
                            if (FollowMoto != null && m_pOwner.m_GetThreePos((int)SceneDefine.SCENEVALUE.MYRIGHTPOS) == 0)
                            {
                                FollowMoto.m_SetFollow((int)SceneDefine.SCENEVALUE.RIGHTPOS, (int)SceneDefine.SCENEVALUE.MYRIGHTPOS);
                                m_pOwner.m_SetThreePos((int)SceneDefine.SCENEVALUE.MYRIGHTPOS, (int)SceneDefine.SCENEVALUE.RIGHTPOS);
                            }
                        }
                    }
                }

            }
        }


        public override void Exit()
        {

        }
    }
}
