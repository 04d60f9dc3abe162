/*
 * Returns the player's bike to the track after a crash. Enter plays the looping engine sound, puts
 * the bike back at the recorded hit position, restores the stored angles and position of the turn
 * object and rider, and plays the ride clip when there is no second weapon. Execute then hands
 * over to the walk state.
 */
using UnityEngine;

namespace MyMotoState
{
	public class Reset : State<MyMoto>
	{
		public Reset(MyMoto owner)
		{
			// 设置当前状态
			this.m_pOwner = owner;
		}

		public override void Enter()
		{
            // 设置状态
			m_pOwner.m_eStatus = MyMotoState.STATUS.RESET;
            // 播放摩托车声音
			SoundManger.m_playAnotherMusic(Comm.SOUND_MOTO, true, 1f);
            // 输出文本给咱们看看
			Debug.Log("MyMoto进入复位状态");

            // 启动状态机
            m_nTick = 1;
            // 重置时间
			m_nTime = 0.0f;
            // 复位需要0s的时间
            m_nTimeMax = 0.0f;

            // 把摩托车的坐标还原到撞击位置
			m_pOwner.m_Obj.transform.position = m_pOwner.m_HitPos;

            m_pOwner.m_TurnObj.transform.localEulerAngles = m_pOwner.m_TurnObjEulerAngles;
            m_pOwner.m_MotoPlayer.transform.localEulerAngles = m_pOwner.m_MotoPlayerEulerAngles;
            m_pOwner.m_MotoPlayer.transform.localPosition = m_pOwner.m_MotoPlayerPosition;

            // 没有近程武器的摩托车才播放正常的骑行动作
			if(m_pOwner.m_MotoDriver != null && m_pOwner.m_MotoWeapon2 == null)
			{
				m_pOwner.m_MotoDriver.CrossFade("Player1_Ride");
			}
		}


		public override void Execute(float nTime)
		{
			m_pOwner.m_Win.m_Scene.m_FollowCamera();

			if (m_nTick == 1)
			{ 
				m_nTime += nTime;
                // 因为只有0s，所以会直接到2
				if (m_nTime >= m_nTimeMax)
				{
					m_nTime = 0.0f;
					// With a zero limit the first Execute always reaches tick 2 and the second
					// call switches to walk, so the reset lasts two frames.
					m_nTick = 2;
				}
			}
			else if (m_nTick == 2)
			{
                // 进入walk状态
                m_pOwner.m_ChangeToWalk();
                m_nTick = -1;
			}
		}


		public override void Exit()
		{

		}
	}
}
