/*
 * Turns the player's bike left or right on the main road. Enter resets the turn rate to the
 * minimum angle for the current direction mode and, unless a left or right attack is running,
 * plays the turn clip. Execute, in steps of at least 0.006 s, yaws the whole bike by rate times
 * step time and grows the rate with speed. It then eases the body roll toward 16 degrees for left
 * or -16 for right over about 0.3 s, and moves the bike forward.
 */
using UnityEngine;

namespace MyMotoState
{
    /// <summary>
    /// 左移
    /// </summary>
    public class MoveLeft : State<MyMoto>
    {
        private float m_nLeftRotate;
        private float m_nVelocity;
        public MoveLeft(MyMoto owner)
        {
            // 复位当前状态
            this.m_pOwner = owner;
        }

        /// <summary>
        /// The turn rate is reset to the mode's minimum on every entry, so each new turn starts at
        /// its lowest rate.
        /// </summary>
        public override void Enter()
        {
            // 更改状态
            m_pOwner.m_eStatus = MyMotoState.STATUS.MOVE_LEFT;
            // 设置时间
            m_nTime = 0.0f;
            m_nTimeMax = 0.006f;
            // 最小设置角度
            m_nLeftRotate = Comm.MIN_ANGLE[Comm.DIR_MODE];
            m_nVelocity = 0;

            // 《在摩托车进攻的时候（第二个摩托车的行为）不做动作》
            if (m_pOwner.m_eSecondStatus != MyMotoSecondState.STATUS.ATTACK_LEFT &&
				m_pOwner.m_eSecondStatus != MyMotoSecondState.STATUS.ATTACK_RIGHT)
			{
				// Skipping the clip during a left or right attack keeps the attack clip from being
				// replaced by the turn clip.
				m_pOwner.m_MotoDriver.CrossFade("Player1_TurnLeft");
			}
        }

        public override void Execute(float nTime)
        {
            // 相机跟随
            m_pOwner.m_Win.m_Scene.m_FollowCamera();

            // 计时器增加
            m_nTime += nTime;
            // 如果超时
            if (m_nTime >= m_nTimeMax)
            {
                // 记录时间，方便拿出来
                m_nTimeCount = m_nTime;
                // 重置计时器
                m_nTime = 0.0f;

                // Negative yaw turns left. The rate is clamped before the speed times slow
                // increment is added, so the next value can exceed the maximum by one increment;
                // with zero speed or slow it stays at its clamped value.
                float zAngle = 0.0f;

                // 适当加以旋转。
                m_pOwner.m_Obj.transform.Rotate(0.0f, -m_nLeftRotate * m_nTimeCount, 0.0f);
                //增加转弯幅度
                m_nLeftRotate = Mathf.Clamp(m_nLeftRotate, Comm.MIN_ANGLE[Comm.DIR_MODE], Comm.MAX_ANGLE[Comm.DIR_MODE]) + m_pOwner.m_nCurrentSpeed * m_pOwner.m_nSlow;

                // The roll eases toward 16 degrees over about 0.3 s, with m_nVelocity carrying the
                // easing speed between steps.
                zAngle = Mathf.SmoothDampAngle(m_pOwner.m_SubObj.transform.eulerAngles.z, 16f, ref m_nVelocity, 0.3f);
                // 车身倾斜
                m_pOwner.m_SubObj.transform.localEulerAngles = new Vector3(0.0f, 0f, zAngle);

                m_pOwner.m_Forward(m_nTimeCount);
            }
        }


        public override void Exit()
        {
        }
    }


    /// <summary>
    /// 右移
    /// </summary>
    public class MoveRight : State<MyMoto>
    {
        private float m_nRightRotate;
        private float m_nVelocity;
        public MoveRight(MyMoto owner)
        {
            // 复位当前状态
            this.m_pOwner = owner;
        }

        public override void Enter()
        {
			m_pOwner.m_eStatus = MyMotoState.STATUS.MOVE_RIGHT;

            m_nTime = 0.0f;
            m_nTimeMax = 0.006f;

            m_nRightRotate = Comm.MIN_ANGLE[Comm.DIR_MODE];
            m_nVelocity = 0;
            if (m_pOwner.m_eSecondStatus != MyMotoSecondState.STATUS.ATTACK_LEFT &&
				m_pOwner.m_eSecondStatus != MyMotoSecondState.STATUS.ATTACK_RIGHT)
			{
				m_pOwner.m_MotoDriver.CrossFade("Player1_TurnRight");
			}
        }

        public override void Execute(float nTime)
        {
            // 和左移动完全相同的操作。
            m_pOwner.m_Win.m_Scene.m_FollowCamera();

            // 间隔
            m_nTime += nTime;
            if (m_nTime >= m_nTimeMax)
            {
                // 记录时间
                m_nTimeCount = m_nTime;
                // 重置计时器
                m_nTime = 0.0f;

                float zAngle = 0.0f;

                // Mirrors the left turn: positive yaw with the same growing rate, and a roll
                // target of -16 degrees.
                m_pOwner.m_Obj.transform.Rotate(0.0f, m_nRightRotate * m_nTimeCount, 0.0f);
                //增加转弯幅度
                m_nRightRotate = Mathf.Clamp(m_nRightRotate, Comm.MIN_ANGLE[Comm.DIR_MODE], Comm.MAX_ANGLE[Comm.DIR_MODE]) + m_pOwner.m_nCurrentSpeed * m_pOwner.m_nSlow;

                zAngle = Mathf.SmoothDampAngle(m_pOwner.m_SubObj.transform.eulerAngles.z, -16f, ref m_nVelocity, 0.3f);
                m_pOwner.m_SubObj.transform.localEulerAngles = new Vector3(0.0f, 0.0f, zAngle);

                m_pOwner.m_Forward(m_nTimeCount);
            }
        }


        public override void Exit()
        {
        }
    }
}
