/*
 * Makes the player's bike jump in an arc, as two states that differ only in the status they record
 * and their log text. Enter zeroes the height, stores the camera's current field of view and
 * levels the bike body. Execute passes height and that field of view to the scene camera each
 * frame. In steps of at least 0.006 s it raises the height, lowers it after the peak and moves the
 * bike forward, switching the main state to walk on landing.
 */
using UnityEngine;

namespace MyMotoState
{
    /// <summary>
    /// 左跳状态
    /// </summary>
    public class JumpLeft : State<MyMoto>
    {
        private float m_nHeight;
        private float m_nFieldOfView;

        public JumpLeft(MyMoto owner)
        {
            // 复位当前状态
            this.m_pOwner = owner;
        }

        public override void Enter()
        {
            m_pOwner.m_eStatus = MyMotoState.STATUS.JUMP_LEFT;
            Debug.Log("进入跳状态: " + m_pOwner.ToString());

            m_nTick = 1;
            m_nTime = 0.0f;
            m_nTimeMax = 0.006f;

            m_nHeight = 0.0f;

            // Captured once, so every frame passes the same pre-jump field of view alongside the
            // changing height.
            m_nFieldOfView = m_pOwner.m_Win.m_Client.m_Camera.fieldOfView;

            // 为了保险，强制让摩托车是平的
            m_pOwner.m_SubObj.transform.localEulerAngles = new Vector3(0.0f, 0.0f, 0.0f);
        }


        public override void Execute(float nTime)
        {
            // 相机跟随跳跃高度
            m_pOwner.m_Win.m_Scene.m_JumpCamera(m_nHeight, m_nFieldOfView);
            // 计时器
            m_nTime += nTime;
            // Each step adds elapsed time times 4.5 while rising, so reaching 2.5 takes about 0.56
            // s and may overshoot by one step; falling then subtracts elapsed time times 5, about
            // 0.5 s more, so the whole jump lasts roughly 1.06 s.
            if (m_nTime >= m_nTimeMax)
            {
                // 当前
                m_nTimeCount = m_nTime;
                // 被设置为0
                m_nTime = 0.0f;
                // 上升
                if (m_nTick == 1)
                {
                    // 此时运行时间是nTimeCount，乘以2.5乘以速度就可以得到高度
                    m_nHeight += m_nTimeCount * 2.5f * 1.8f;
                    // 如果大于限制最大高度
                    if (m_nHeight >= 2.5f)
                    {
                        // 启动下降步骤
                        m_nTick = 2;
                    }
                }
                // 下降
                else if (m_nTick == 2)
                {
                    // 逻辑和上升是同样的，只是dh取反
                    m_nHeight -= m_nTimeCount * 2.5f * 2f;
                    // 如果落到地面
                    if (m_nHeight <= 0.0f)
                    {
                        // 落地后切换到walk状态
                        m_pOwner.m_StateMachine.ChangeState(m_pOwner.m_StateWalk);

                        // 设置结束
                        m_nTick = -1;
                        // Returning here skips the forward move on the landing step, so that last
                        // slice of time moves the bike nowhere.
                        return;
                    }
                }
                // 向前
                m_pOwner.m_Forward(m_nTimeCount);
            }
        }


        public override void Exit()
        {

        }
    }

    /// <summary>
    /// 右跳状态
    /// </summary>
    public class JumpRight : State<MyMoto>
    {
        private float m_nHeight;
        private float m_nFieldOfView;

        /// <summary>
        /// Same arc, timings and landing as JumpLeft; only the recorded status and the log text
        /// differ.
        /// </summary>
        public JumpRight(MyMoto owner)
        {
            // 复位当前状态
            this.m_pOwner = owner;
        }
        public override void Enter()
        {
            m_pOwner.m_eStatus = MyMotoState.STATUS.JUMP_RIGHT;
            Debug.Log("进入右跳状态: " + m_pOwner.ToString());
            m_nTick = 1;
            m_nTime = 0.0f;
            m_nTimeMax = 0.006f;

            m_nHeight = 0.0f;

            m_nFieldOfView = m_pOwner.m_Win.m_Client.m_Camera.fieldOfView;

            // 为了保险，强制让摩托车是平的
            m_pOwner.m_SubObj.transform.localEulerAngles = new Vector3(0.0f, 0.0f, 0.0f);

        }


        public override void Execute(float nTime)
        {
            m_pOwner.m_Win.m_Scene.m_JumpCamera(m_nHeight, m_nFieldOfView);

            m_nTime += nTime;
            if (m_nTime >= m_nTimeMax)
            {
                m_nTimeCount = m_nTime;
                m_nTime = 0.0f;

                if (m_nTick == 1)
                {
                    // Example: a 0.016 s step adds 0.072, so about 35 rising steps reach 2.5 at 60
                    // fps.
                    m_nHeight += m_nTimeCount * 2.5f * 1.8f;

                    if (m_nHeight >= 2.5f)
                    {
                        m_nTick = 2;
                    }
                }
                else if (m_nTick == 2)
                {
                    m_nHeight -= m_nTimeCount * 2.5f * 2f;
                    if (m_nHeight <= 0.0f)
                    {
                        // 落地后切换到walk状态
                        m_pOwner.m_StateMachine.ChangeState(m_pOwner.m_StateWalk);

                        m_nTick = -1;
                        // As in the left jump, the landing step does not move the bike forward.
                        return;
                    }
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
