/*
 * Keeps the player's bike riding straight. Enter plays the ride clip and checks whether the body
 * still has roll from a turn. Execute moves the bike forward in steps of at least 0.006 s while
 * easing any roll back to zero over about 0.1 s.
 */
using UnityEngine;

namespace MyMotoState
{
    public class Walk : State<MyMoto>
    {
        private float yVelocity = 0.0F;

        public Walk(MyMoto owner)
		{
			// 设置当前状态
			this.m_pOwner = owner;
		}

		public override void Enter()
		{
			m_pOwner.m_eStatus = MyMotoState.STATUS.WALK;
			m_pOwner.m_MotoDriver.CrossFade("Player1_Ride");
			
			m_nTime = 0.0f;
			m_nTimeMax = 0.006f;

            // Reset so the roll correction starts from rest; only an exact zero roll skips
            // correction, and any leftover, however small, goes through it.
            yVelocity = 0.0F;

            // 确定自己的状态，1表示需要纠正（从左转或者右转），2表示已经是正确状态
            if (m_pOwner.m_SubObj.transform.localEulerAngles.z == 0.0f)
            {
                m_nTick = 2;
            }
            else
            {
                m_nTick = 1;
            }

		}


		public override void Execute(float nTime)
		{
            // 相机跟随主摩托车
            m_pOwner.m_Win.m_Scene.m_FollowCamera();

            // 计时器
			m_nTime += nTime;
            // 超时则：
			if (m_nTime >= m_nTimeMax)
			{
                // 重置计时器
                m_nTimeCount = m_nTime;
				m_nTime = 0.0f;

                // 摩托车向前
				m_pOwner.m_Forward(m_nTimeCount);

                // 自动调整方向
                if (m_nTick == 1)
                {
                    // 如果还原完了
                    if (Mathf.Abs(Mathf.DeltaAngle(m_pOwner.m_SubObj.transform.localEulerAngles.z, 0f)) <= 0.01f)
                    {
                        // 进入正确状态，然后手动矫正角度
                        m_nTick = 2;
                        // Angles read back in 0 to 360, so a roll of -16 reads 344; DeltaAngle
                        // folds that, and 359.995 counts as done. Snapping to exactly zero lets
                        // the next Enter skip correction.
                        m_pOwner.m_SubObj.transform.localEulerAngles = Vector3.zero;
                    }
                    else
                    {
                        float Angle = Mathf.SmoothDampAngle(m_pOwner.m_SubObj.transform.localEulerAngles.z, 0, ref yVelocity, 0.1f);
                        m_pOwner.m_SubObj.transform.localEulerAngles = new Vector3(0, 0, Angle);
                    }
                }
			}
		}


		public override void Exit()
		{
       
		}
	}
}
