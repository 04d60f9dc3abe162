/*
 * Plays a looping nudge for its AiMoto owner while in the ready status: Enter stores the start
 * position, and Execute adds frame time until more than 0.15 seconds pass, then acts once.
 */
using UnityEngine;

namespace AiMotoState
{
    public class Ready : State<AiMoto>
    {
        private float m_nSpeed;
        private Vector3 m_OldPos=new Vector3();

        public Ready(AiMoto owner)
        {
            m_pOwner = owner;
        }

        public override void Enter()
        {
            m_pOwner.m_eStatus = STATUS.READY;

            m_nTick = 1;
            m_nTime = 0.0f;
            m_nTimeMax = 0.15f;
            m_nFrame = 0;
            m_nSpeed = 0.01f;

            m_OldPos.Set(m_pOwner.m_Obj.transform.position.x, m_pOwner.m_Obj.transform.position.y, m_pOwner.m_Obj.transform.position.z);
        }

        public override void Execute(float nTime)
        {
            if (m_nTick == 1)
            {
                m_nTime += nTime;
                if (m_nTime > m_nTimeMax)
                {
                    m_nTime = 0.0f;

                    // Four steps push the object forward by 0.011, 0.012, 0.013 and 0.014, or 0.05
                    // in all, along its forward axis. The fifth timer expiry snaps it back to the
                    // stored position and resets the speed, so the cycle repeats.
                    if (m_nFrame < 4)
                    {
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
