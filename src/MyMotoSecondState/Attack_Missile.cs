/*
 * Fires an air missile. Enter swaps in weapon 18 and plays the first launch clip. Execute walks
 * three timed steps that spawn the missile, play the second launch clip, and finally restore the
 * ride clip and the bike's own weapon before returning to secondary idle.
 */
using UnityEngine;

namespace MyMotoSecondState
{
    /// <summary>
    /// 航空导弹
    /// </summary>
    public class AttackMissile : State<MyMoto>
    {
        public AttackMissile(MyMoto owner)
        {
            // 复位当前状态
            this.m_pOwner = owner;
        }

        public override void Enter()
        {
            m_pOwner.m_eSecondStatus = STATUS.ATTACK_MISSILE;

            m_nTick = 1;
            m_nTime = 0.0f;
            m_nTimeMax = 0.1f;

            m_pOwner.m_AttachWeapon(18);
            m_pOwner.m_MotoDriver.Play("Player1_LaunchMissile1");
        }


        public override void Execute(float nTime)
        {
            // m_nTime is never reset between steps, so the limits 0.1, 0.3 and 1.0 s are all
            // measured from Enter: spawn at 0.1 s, second clip at 0.3 s, exit at 1.0 s.
            if (m_nTick == 1)
            {
                m_nTime += nTime;
                if (m_nTime >= m_nTimeMax)
                {
                    m_pOwner.m_Win.m_Scene.m_CreateMissle();
                    m_nTimeMax = 0.3f;
                    m_nTick = 2;
                }
            }
            else if (m_nTick == 2)
            {
                m_nTime += nTime;
                if (m_nTime >= m_nTimeMax)
                {
                    m_pOwner.m_MotoDriver.Play("Player1_LaunchMissile2");
                    m_nTimeMax = 1.0f;
                    m_nTick = 3;
                }
            }
            else if (m_nTick == 3)
            {
                m_nTime += nTime;
                if (m_nTime >= m_nTimeMax)
                {
                    m_pOwner.m_MotoDriver.CrossFade("Player1_Ride");
                    m_pOwner.m_AttachWeapon(m_pOwner.m_nWeaponID);

                    m_pOwner.m_ChangeToSecondIdle();
                    m_nTick = -1;
                }
            }
        }


        public override void Exit()
        {

        }
    }
}
