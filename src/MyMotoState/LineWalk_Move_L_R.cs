/*
 * Drives the player's bike on a straight section, as three main states. LineMoveLeft and
 * LineMoveRight slide the bike sideways while turning the body toward -15 or 15 degrees, clamped
 * to 6 units either side of the bike's start x. LineWalk picks a target on a 3-unit grid around
 * that start x in the direction of m_nLastDir, slides there, snaps in once close, and eases the
 * body yaw back to 0. All three move the bike forward through m_LineForward in steps of at least
 * 0.006 s and keep the camera following.
 */
using UnityEngine;

namespace MyMotoState
{
    //直道状态行走类
    public class LineWalk : State<MyMoto>
    {
        /// <summary>
        /// Smoothing time for the yaw return; smaller values straighten the body faster.
        /// </summary>
        private float m_nSmooth = 0.1F;
        /// <summary>
        /// Velocity state for SmoothDampAngle, kept between frames and not reset in Enter.
        /// </summary>
        private float yVelocity = 0.0F;
        /// <summary>
        /// Absolute local x the bike settles on, kept within 6 units of the start x after Enter.
        /// </summary>
        private float m_nTargetX = 0.0F;

        public LineWalk(MyMoto owner)
        {
            // 复位当前状态
            this.m_pOwner = owner;
        }

        public override void Enter()
        {
            m_pOwner.m_eStatus = MyMotoState.STATUS.LINE_WALK;
            Debug.Log("进入直道行走状态: " + m_pOwner.ToString());

            // The ride clip is only started when there is no second weapon object, as in the reset
            // state.
            if (m_pOwner.m_MotoDriver != null && m_pOwner.m_MotoWeapon2 == null)
            {
                m_pOwner.m_MotoDriver.CrossFade("Player1_Ride");
            }

            m_nTime = 0.0f;
            m_nTimeMax = 0.006f;

            // 在进入直道行走状态时，计算左右定位位置
            float m = m_pOwner.m_Obj.transform.localPosition.x - m_pOwner.m_MotoStarPos.x;
            // C# % keeps the sign of m, so offsets left of the start give a negative remainder and
            // need the separate else branches.
            float n = m % 3;
            if (n != 0)
            {
                // Left rounds down to the next grid line and right rounds up: m of 4 gives n of 1,
                // so left targets 3 and right 6; m of -4 gives n of -1, so left targets -6 and
                // right -3.
                if (m_pOwner.m_nLastDir == 0)        // 左
                {
                    if (n > 0)
                    {
                        m_nTargetX = m - n;
                        Debug.Log("fuck4");
                    }
                    else
                    {
                        m_nTargetX = m - (3 + n);
                        Debug.Log("fuck3");
                    }
                }
                else if (m_pOwner.m_nLastDir == 1)      // 右
                {
                    if (n > 0)
                    {
                        m_nTargetX = m + (3 - n);
                        Debug.Log("fuck2");
                    }
                    else
                    {
                        m_nTargetX = m - n;
                        Debug.Log("fuck1");
                    }
                }

                m_nTargetX += m_pOwner.m_MotoStarPos.x;
            }
            else
            {

                // An offset already on the grid keeps the current x as the target.
                m_nTargetX = m_pOwner.m_Obj.transform.localPosition.x;

            }

            // Keeps the target within the same plus or minus 6 bounds that the move states clamp
            // to.
            if (m_nTargetX > 6 + m_pOwner.m_MotoStarPos.x)
            {
                m_nTargetX = 6 + m_pOwner.m_MotoStarPos.x;

            }
            else if (m_nTargetX < -6 + m_pOwner.m_MotoStarPos.x)
            {
                m_nTargetX = -6 + m_pOwner.m_MotoStarPos.x;
            }
            Debug.LogWarning(m_nTargetX);

        }


        public override void Execute(float nTime)
        {
            m_pOwner.m_Win.m_Scene.m_FollowCamera();

            m_nTime += nTime;
            if (m_nTime >= m_nTimeMax)
            {
                m_nTimeCount = m_nTime;
                m_nTime = 0.0f;
                // Forward movement uses the time gathered since the last step, while the sideways
                // slide below uses only this frame's nTime.
                m_pOwner.m_LineForward(m_nTimeCount, 0.0f, true);
            }

            float y = Mathf.SmoothDampAngle(m_pOwner.m_SubObj.transform.localEulerAngles.y, 0, ref yVelocity, m_nSmooth); //m_nSmooth 为持续时间值---通过调整这个值来实现转向摩托车 转向状态的一个过度
            m_pOwner.m_SubObj.transform.localEulerAngles = new Vector3(0, y, 0);

            // Within 0.3 units the bike snaps to the target and m_nLastDir becomes 3, which
            // matches neither slide branch, so sideways motion stops.
            if (Mathf.Abs(m_pOwner.m_Obj.transform.localPosition.x - m_nTargetX) <= 0.3f)
            {
                m_pOwner.m_Obj.transform.localPosition = new Vector3(m_nTargetX, m_pOwner.m_Obj.transform.localPosition.y, m_pOwner.m_Obj.transform.localPosition.z);
                m_pOwner.m_nLastDir = 3;
            }
            else
            {
                if (m_pOwner.m_nLastDir == 0) // 左
                {
                    // Slide speed is 23 percent of the current speed per second; at a speed of 20,
                    // a 0.02 s frame moves the bike 0.092 units.
                    m_pOwner.m_Obj.transform.localPosition -= new Vector3((nTime * m_pOwner.m_nCurrentSpeed * 0.23f), 0, 0);
                }
                else if (m_pOwner.m_nLastDir == 1)  //右
                {
                    m_pOwner.m_Obj.transform.localPosition += new Vector3((nTime * m_pOwner.m_nCurrentSpeed * 0.23f), 0, 0);
                }
            }

        }


        public override void Exit()
        {

        }
    }


    /// <summary>
    /// 直道向左移动状态
    /// </summary>
    public class LineMoveLeft : State<MyMoto>
    {
        /// <summary>
        /// Same smoothing time as LineWalk; m_nVelocity is reset in Enter, so each move starts its
        /// yaw ease from rest.
        /// </summary>
        private float m_nSmooth = 0.1F;
        private float m_nVelocity;
        private float changeTime;

        public LineMoveLeft(MyMoto owner)
        {
            // 复位当前状态
            this.m_pOwner = owner;
        }

        public override void Enter()
        {
            m_pOwner.m_eStatus = MyMotoState.STATUS.LINE_MOVE_LEFT;
            Debug.Log("进入直道左移状态: " + m_pOwner.ToString());
            m_nTick = 1;
            m_nTime = 0.0f;
            m_nTimeMax = 0.006f;
            m_nVelocity = 0;
        }


        public override void Execute(float nTime)
        {
            m_pOwner.m_Win.m_Scene.m_FollowCamera();
            changeTime += nTime;
            if (m_nTick == 1)
            {
                m_nTime += nTime;
                if (m_nTime >= m_nTimeMax)
                {
                    //用一个变量记录时间和直接用m_nTime的原因是因为m_nTime的机制的原因，让他要频繁的归零所以我用一个变量记录归零之前的时间 
                    m_nTimeCount = m_nTime;
                    m_nTime = 0.0f;

                    //改变摩托车左右方向角度
                    float y = Mathf.SmoothDampAngle(m_pOwner.m_SubObj.transform.localEulerAngles.y, -15, ref m_nVelocity, m_nSmooth); //m_nSmooth 为持续时间值---通过调整这个值来实现摩托车到达最左边时候顶点的效果
                    m_pOwner.m_SubObj.transform.localEulerAngles = new Vector3(0, y, 0);

                    //摩托车向左移动
                    if (m_pOwner.m_Obj.transform.localPosition.x > (-6 + m_pOwner.m_MotoStarPos.x))
                    {
                        // Sideways distance uses this frame's nTime even though it runs once per
                        // step, while forward motion uses the gathered step time.
                        m_pOwner.m_Obj.transform.localPosition -= new Vector3((nTime * m_pOwner.m_nCurrentSpeed * 0.23f), 0, 0);
                    }

                    //当摩托车到达边上时保持边上位置不变
                    if (m_pOwner.m_Obj.transform.localPosition.x < (-6 + m_pOwner.m_MotoStarPos.x))
                    {
                        // The move can pass -6 by one slide distance, so x is pulled back to the
                        // edge.
                        m_pOwner.m_Obj.transform.localPosition = new Vector3((-6 + m_pOwner.m_MotoStarPos.x), m_pOwner.m_Obj.transform.localPosition.y, m_pOwner.m_Obj.transform.localPosition.z);
                    }

                    m_pOwner.m_LineForward(m_nTimeCount, 0.0f, true);
                }
            }
        }


        public override void Exit()
        {

        }
    }


    /// <summary>
    /// 直道向右移动状态
    /// </summary>
    public class LineMoveRight : State<MyMoto>
    {
        private float m_nSmooth = 0.1F;
        private float m_nVelocity;
        private float changeTime;

        public LineMoveRight(MyMoto owner)
        {
            // 复位当前状态
            this.m_pOwner = owner;
        }
        /// <summary>
        /// Mirrors LineMoveLeft: yaw eases toward 15 degrees and x is clamped at 6 units right of
        /// the start x.
        /// </summary>
        public override void Enter()
        {
            m_pOwner.m_eStatus = MyMotoState.STATUS.LINE_MOVE_RIGHT;
            Debug.Log("进入直道右移状态: " + m_pOwner.ToString());
            m_nTick = 1;
            m_nTime = 0.0f;
            m_nTimeMax = 0.006f;
            m_nVelocity = 0;
            changeTime = 0;

        }


        public override void Execute(float nTime)
        {
            m_pOwner.m_Win.m_Scene.m_FollowCamera();
            changeTime += nTime;

            if (m_nTick == 1)
            {
                m_nTime += nTime;
                if (m_nTime >= m_nTimeMax)
                {
                    //用一个变量记录时间和直接用m_nTime的原因是因为m_nTime的机制的原因，让他要频繁的归零所以我用一个变量记录归零之前的时间 
                    m_nTimeCount = m_nTime;
                    m_nTime = 0.0f;

                    //改变摩托车左右方向角度
                    float y = Mathf.SmoothDampAngle(m_pOwner.m_SubObj.transform.localEulerAngles.y, 15, ref m_nVelocity, m_nSmooth); //m_nSmooth 为持续时间值---通过调整这个值来实现摩托车到达最右边时候顶点的效果
                    m_pOwner.m_SubObj.transform.localEulerAngles = new Vector3(0, y, 0);

                    //摩托车向右移动
                    if (m_pOwner.m_Obj.transform.localPosition.x < (6 + m_pOwner.m_MotoStarPos.x))
                    {
                        m_pOwner.m_Obj.transform.localPosition += new Vector3((nTime * m_pOwner.m_nCurrentSpeed * 0.23f), 0, 0);
                    }

                    //当摩托车到达边上时保持边上位置不变
                    if (m_pOwner.m_Obj.transform.localPosition.x > (6 + m_pOwner.m_MotoStarPos.x))
                    {
                        // Same edge pull-back as the left move, at plus 6.
                        m_pOwner.m_Obj.transform.localPosition = new Vector3((6 + m_pOwner.m_MotoStarPos.x), m_pOwner.m_Obj.transform.localPosition.y, m_pOwner.m_Obj.transform.localPosition.z);

                    }

                    m_pOwner.m_LineForward(m_nTimeCount, 0.0f, true);
                }
            }
        }


        public override void Exit()
        {

        }
    }
}
