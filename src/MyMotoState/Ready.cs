/*
 * Makes the player's motorbike rev in place before the start. Each time more than 0.15 s has built
 * up, it nudges the bike forward along its facing. It does this four times with a growing step,
 * then snaps the bike back to the position recorded on entry and starts the cycle over. The time
 * that has built up is reset to zero, not carried over.
 */
using UnityEngine;

namespace MyMotoState
{
    /// <summary>
    /// 准备状态（起跑前原地轰油门）
    /// </summary>
    public class Ready : State<MyMoto>
    {
        private float m_nSpeed;
        private Vector3 m_OldPos;

        public Ready(MyMoto owner)
        {
            // 复位当前状态
            this.m_pOwner = owner;
        }

        public override void Enter()
        {
            m_pOwner.m_eStatus = MyMotoState.STATUS.READY;

            m_nTick = 1;
            m_nTime = 0.0f;
            m_nTimeMax = 0.15f;
            m_nFrame = 0;
            m_nSpeed = 0.01f;

            // 记录起跑位置
            m_OldPos = m_pOwner.m_Obj.transform.position;
        }


        public override void Execute(float nTime)
        {
            if (m_nTick == 1)
            {
                m_nTime += nTime;
                if (m_nTime > m_nTimeMax)
                {
                    m_nTime = 0.0f;

                    // 向前冲4下，然后回到起跑位置
                    if (m_nFrame < 4)
                    {
                        // The speed is raised before the move, so the four nudges are 0.011,
                        // 0.012, 0.013 and 0.014, or 0.05 in all, before the fifth tick puts the
                        // bike back.
                        m_nSpeed += 0.001f;
                        m_pOwner.m_Obj.transform.position += m_pOwner.m_Obj.transform.forward * m_nSpeed;
                        m_nFrame++;
                    }
                    else
                    {
                        m_pOwner.m_Obj.transform.position = m_OldPos;
                        m_nFrame = 0;
                        m_nSpeed = 0.01f;
                    }
                }
            }
        }


        public override void Exit()
        {

        }
    }
}
