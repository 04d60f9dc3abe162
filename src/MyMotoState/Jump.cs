/*
 * Plays the ramp jump of the player's motorbike. Enter resets the height, the spin angle and the
 * spin speed, and remembers the camera's field of view. Execute feeds the height to the camera
 * every frame. It advances the jump only in steps of at least 0.006 s of built-up time: the bike
 * rises up to a height of 2.5, then falls. Above half height it spins about its vertical axis, and
 * every step moves it forward by that step's time. On landing it restores its stored orientation
 * and hands over to the walk state.
 */
using UnityEngine;

namespace MyMotoState
{
    /// <summary>
    /// 跳跃状态（跳台：空中原地转一圈）
    /// </summary>
    public class Jump : State<MyMoto>
    {
        private float m_nHeight;
        private float m_nFieldOfView;
        private float m_nAngle;
        private float m_nAgleSpeed;

        public Jump(MyMoto owner)
        {
            // 复位当前状态
            this.m_pOwner = owner;
        }

        public override void Enter()
        {
            m_pOwner.m_eStatus = MyMotoState.STATUS.JUMP;
            Debug.Log("进入跳跃状态: " + m_pOwner.ToString());

            m_nTick = 1;
            m_nTime = 0.0f;
            m_nTimeMax = 0.006f;

            m_nHeight = 0.0f;
            m_nAngle = -15.0f;
            m_nAgleSpeed = 0.0f;

            m_nFieldOfView = m_pOwner.m_Win.m_Client.m_Camera.fieldOfView;

            // 为了保险，强制让摩托车是平的
            m_pOwner.m_SubObj.transform.localEulerAngles = new Vector3(0.0f, 0.0f, 0.0f);
        }


        public override void Execute(float nTime)
        {
            // 相机跟随跳跃高度
            m_pOwner.m_Win.m_Scene.m_JumpCamera(m_nHeight, m_nFieldOfView);

            m_nTime += nTime;
            if (m_nTime >= m_nTimeMax)
            {
                // The built-up time becomes this step's length, used both for the height change
                // and for the forward move.
                m_nTimeCount = m_nTime;
                m_nTime = 0.0f;

                // 上升
                if (m_nTick == 1)
                {
                    // The bike rises at 2.5 × 1.8 = 4.5 per second, so reaching 2.5 takes about
                    // 0.56 s. The fall below runs at 5 per second and takes about 0.5 s.
                    m_nHeight += m_nTimeCount * 2.5f * 1.8f;
                    if (m_nHeight >= 2.5f)
                    {
                        m_nTick = 2;
                    }
                }
                // 下降
                else if (m_nTick == 2)
                {
                    m_nHeight -= m_nTimeCount * 2.5f * 2f;
                    if (m_nHeight <= 0.0f)
                    {
                        // 落地时车身转正，然后切换到walk状态
                        m_pOwner.m_TurnObj.transform.localEulerAngles = m_pOwner.m_TurnObjEulerAngles;
                        m_pOwner.m_StateMachine.ChangeState(m_pOwner.m_StateWalk);

                        m_nTick = -1;
                        // Returns before the forward step, so the bike does not move after control
                        // has passed to the walk state.
                        return;
                    }
                }

                // 过了一半高度开始原地转一圈
                if (m_nHeight >= 1.25f && m_nAngle > -360.0f)
                {
                    m_pOwner.m_TurnObj.transform.localEulerAngles = m_pOwner.m_TurnObjEulerAngles + new Vector3(0.0f, m_nAngle, 0.0f);
                    // The angle is applied before it is decreased. The decrease grows by 2 each
                    // step (0, 2, 4, ...), so after k steps the angle is -15 - k(k-1). It first
                    // reaches -360 or less at k = 20, where it is -395.
                    m_nAngle -= m_nAgleSpeed;
                    if (m_nAngle <= -360.0f)
                    {
                        // Snaps back to the stored orientation when the turn completes, so the
                        // overshoot past -360 is not left on the bike.
                        m_pOwner.m_TurnObj.transform.localEulerAngles = m_pOwner.m_TurnObjEulerAngles;
                    }

                    m_nAgleSpeed += 2.0f;
                }

                // 向前
                m_pOwner.m_Forward(m_nTimeCount);
            }
        }


        public override void Exit()
        {

        }
    }
}
