/*
 * Runs the states of an AiMoto, and each Enter records its status in m_eStatus; timed states count
 * elapsed time in steps before acting. Create stores a facing toward the current path point and
 * waits for MoveEnd to move on to Idle. Walk moves the bike with m_Forward. Hit lays it over,
 * slides it for two steps and after 1 s enters Reset, which puts it back at the crash point and
 * returns to Walk after 0.1 s. The three jump states raise and lower a height passed to m_Forward,
 * spin TurnObj in the upper half, and return to Walk on landing.
 */
using UnityEngine;

namespace AiMotoState
{
	//Action0:没有状态
	public class None : State<AiMoto>
	{
		public None(AiMoto owner)
		{
			m_pOwner = owner;
		}
	
		public override void Enter()
		{
			m_pOwner.m_eStatus = STATUS.NONE;
		}
		
		public override void Execute(float nTime)
		{   
			
		}
		
		public override void Exit()
		{
		}
	};
	
	//Action0:创建状态
	public class Create : State<AiMoto>
	{
		public Create(AiMoto owner)
		{
			m_pOwner = owner;
		}
	
		public override void Enter()
		{
			m_pOwner.m_eStatus = STATUS.CREATE;
			
			m_nTick = 1;
			m_nTime = 0f;
			m_nTimeMax = 0.01f;
			
			//显示对象面朝方向
			Vector3 CurrentPos = m_pOwner.m_Obj.transform.position;
			Vector3 TargetPos = m_pOwner.m_PathList[m_pOwner.m_nCurrentPos];
			
			// The facing toward the current path point is only stored in m_TargetQuat; nothing in
			// this state applies it.
			m_pOwner.m_TargetQuat = Quaternion.LookRotation(TargetPos - CurrentPos);
		}
		
		public override void Execute(float nTime)
		{    		
			if(m_nTick == 1)
			{
				m_nTime += nTime;
				
				if(m_nTime >= m_nTimeMax) 
				{
					m_nTime = 0f;
					m_nTick = 2;
				}
			}
			else if(m_nTick == 2)
			{
				// After the 0.01 s wait the tick is -1 and Execute stops acting, so the only way
				// on to Idle in this class is MoveEnd.
				m_nTick = -1;
			}
		}
		
		public override void Exit()
		{
		}
		
		public void MoveEnd()
		{
			//入场结束
			
			//进入待机状态
			m_pOwner.m_ChangeToIdle();
		}
	};
	
	//Action1:待机状态
	public class Idle : State<AiMoto>
	{
		public Idle(AiMoto owner)
		{
			m_pOwner = owner;
		}
	
		public override void Enter()
		{
			m_pOwner.m_eStatus = STATUS.IDLE;
		}
		
		public override void Execute(float nTime)
		{    		
			
		}
		
		public override void Exit()
		{
		}
	};
	
	//Action2:复位状态
	public class Reset : State<AiMoto>
	{
		public Reset(AiMoto owner)
		{
			m_pOwner = owner;
		}
	
		public override void Enter()
		{
			m_pOwner.m_eStatus = STATUS.RESET;
						
			m_nTick = 1;
			m_nTime = 0f;
			m_nTimeMax = 0.1f;
			
			//撞击点复位
			m_pOwner.m_Obj.transform.position = m_pOwner.m_HitPos;
			
			// These restore TurnObj and the rider to stored local angles. SubObj is not touched
			// here, because Hit clears its roll and scale before switching to Reset.
			m_pOwner.m_TurnObj.transform.localEulerAngles = m_pOwner.m_TurnObjEulerAngles;
			m_pOwner.m_MotoPlayer.transform.localEulerAngles = m_pOwner.m_MotoPlayerEulerAngles;
			
			m_pOwner.m_MotoPlayer.transform.localPosition = m_pOwner.m_MotoPlayerPosition;
			
			//刷新速度
			m_pOwner.m_nCurrentSpeed = 0f;
			
			//动画
			if(m_pOwner.m_MotoDriver != null)
			{
				m_pOwner.m_MotoDriver.CrossFade("Player1_Ride");
			}
		}
		
		public override void Execute(float nTime)
		{   
			if(m_nTick == 1)
			{
				m_nTime += nTime;
				
				if(m_nTime >= m_nTimeMax) 
				{
					m_nTime = 0f;
					// Walk is entered on the call after the 0.1 s wait.
					m_nTick = 2;
				}
			}
			else if(m_nTick == 2)
			{
				//进入移动状态
				m_pOwner.m_ChangeToWalk();
				
				m_nTick = -1;
			}
		}
		
		public override void Exit()
		{
		}
	};
	
	//Action3:正常移动
	public class Walk : State<AiMoto>
	{
		public Walk(AiMoto owner)
		{
			m_pOwner = owner;
		}
	
		public override void Enter()
		{
			m_pOwner.m_eStatus = STATUS.WALK;
			
			//动画
			if(m_pOwner.m_MotoDriver != null)
			{
				m_pOwner.m_MotoDriver.CrossFade("Player1_Ride");
			}
			else
			{
				Debug.Log("AiMoto移动动画为空");
			}
						
			m_nTick = 1;
			m_nTime = 0f;
			m_nTimeMax = 0.006f;
		}
		
		public override void Execute(float nTime)
		{    	
			if(m_nTick == 1)
			{
				m_nTime += nTime;
				
				if(m_nTime >= m_nTimeMax) 
				{
					// m_nTimeCount keeps the accumulated step for m_Forward. The height and flag
					// arguments differ by state: (0, true, true) here, (0, true, false) in Hit,
					// and (height, false, true) in the jumps.
					m_nTimeCount = m_nTime;
					m_nTime = 0f;
						
					m_pOwner.m_Forward(m_nTimeCount, 0f, true, true);
				}
			}
		}
		
		public override void Exit()
		{
		}
	};
	
	//Action3:撞击，被击
	public class Hit : State<AiMoto>
	{
		public Hit(AiMoto owner)
		{
			m_pOwner = owner;
		}
	
		public override void Enter()
		{
			m_pOwner.m_eStatus = STATUS.HIT;
			
			m_nTick = 1;
			m_nTime = 0f;
			m_nTimeMax = 0.1f;
			
			m_nFrame = 0;
			
			if(m_pOwner.m_nSpeedFlag == 1)
			{
				// The flag is cleared before the scene's m_nAddSpeedCount is decremented, so each
				// time the flag is set, hits take off at most one count.
				m_pOwner.m_nSpeedFlag = 0;
				
				//特效计数
				m_pOwner.m_Scene.m_nAddSpeedCount -= 1;
			}
			
			//撞击开始的位置
			m_pOwner.m_HitPos.Set(m_pOwner.m_Obj.transform.position.x, 
								  m_pOwner.m_Obj.transform.position.y,
								  m_pOwner.m_Obj.transform.position.z);
			
			// This lays the bike on its side with a 90 degree roll and sets the rider to -90 for
			// the crash.
			m_pOwner.m_SubObj.transform.localEulerAngles = new Vector3(0f, 0f, 90f);
			m_pOwner.m_MotoPlayer.transform.localEulerAngles = new Vector3(0f, 0f, -90f);
			
			//动画
			if(m_pOwner.m_MotoDriver != null)
			{
				m_pOwner.m_MotoDriver.CrossFade("Player1_Death");
			}
		}
		
		public override void Execute(float nTime)
		{    	
			if(m_nTick == 1)
			{
				m_nTime += nTime;
				
				if(m_nTime >= m_nTimeMax) 
				{
					// Each step pushes the rider along its own forward axis by time × m_nSpeed ×
					// 0.05. A 0.1 s step at speed 40 moves 0.2 units.
					m_nTimeCount = m_nTime;
					m_nTime = 0f;
					
					//位移和横向推动力
					m_pOwner.m_MotoPlayer.transform.Translate(Vector3.forward * m_nTimeCount * m_pOwner.m_nSpeed * 0.05f);
					
					//移动
					m_pOwner.m_Forward(m_nTimeCount, 0f, true, false);
					
					// m_nFrame starts at 0, so the pre-increment passes on the second step. The
					// crash slides for two steps of about 0.1 s, then tick 2 waits 1 s.
					if(++m_nFrame > 1)
					{
						m_nTick = 2;
						
						m_nTime = 0f;
						m_nTimeMax = 1f;
					}
				}
			}
			else if(m_nTick == 2)
			{
				m_nTime += nTime;
				
				// This is a strict >, so the wait ends on the first call that pushes the total
				// past 1 s.
				if(m_nTime > m_nTimeMax)
				{
					m_nTime = 0f;
					
					//解除倒地时的旋转
					m_pOwner.m_SubObj.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
					
					m_pOwner.m_SubObj.transform.localEulerAngles = new Vector3(0.0f, 0.0f, 0.0f);
					
					//重新复位
					m_pOwner.m_ChangeToReset();
					
					m_nTick = -1;
				}
			}
		}
		
		public override void Exit()
		{
		}
	};
	
	//Action4:停止
	public class Stop : State<AiMoto>
	{
		public Stop(AiMoto owner)
		{
			m_pOwner = owner;
		}
	
		public override void Enter()
		{
			m_pOwner.m_eStatus = STATUS.STOP;
			
			// This logs at error level on every entry. As in the other Stop, only the tweens on
			// m_Obj are paused and Execute does nothing.
			Debug.LogError("进入: " + m_pOwner.ToString());
			
			m_nTick = 1;
			m_nTime = 0f;
			m_nTimeMax = 0.03f;
			
			iTween.Pause(m_pOwner.m_Obj);
		}
		
		public override void Execute(float nTime)
		{    	
			if(m_nTick == 1)
			{
				
			}
		}
		
		public override void Exit()
		{
		}
	};
	
	//Action5:左断板跳跃
	public class JumpLeft : State<AiMoto>
	{
		/// <summary>
		/// These are the jump height passed to m_Forward, the TurnObj roll, and the amount added to
		/// that roll each step, which grows by 2 per step.
		/// </summary>
		private float m_nHeight;
		private float m_nAngle;
		private float m_nAgleSpeed;
		
		public JumpLeft(AiMoto owner)
		{
			m_pOwner = owner;
		}
	
		public override void Enter()
		{
			m_pOwner.m_eStatus = STATUS.JUMP_LEFT;
			
			Debug.Log("进入: " + m_pOwner.ToString());
			
			m_nTick = 1;
			m_nTime = 0f;
			m_nTimeMax = 0.006f;
			
			m_nAngle = 15f;
			m_nHeight = 0f;
			m_nAgleSpeed = 0f;
			
			m_pOwner.m_SubObj.transform.localEulerAngles = new Vector3(0.0f, 0.0f, 0.0f);
		}
		
		public override void Execute(float nTime)
		{    	
			m_nTime += nTime;
			
			if(m_nTime >= m_nTimeMax) 
			{
				m_nTimeCount = m_nTime;
				m_nTime = 0f;
				
				//上升
				if(m_nTick == 1)
				{
					// The height rises at 4 units per second (2.5 × 1.6) until it reaches 2.5,
					// which takes about 0.63 s. Tick 2 then falls at 4.75 per second (2.5 × 1.9),
					// which takes about 0.53 s.
					m_nHeight += (m_nTimeCount * 2.5f * 1.6f);
					
					if(m_nHeight >= 2.5f)
					{
						m_nTick = 2;
					}
				}
				//下降
				else if(m_nTick == 2)
				{
					m_nHeight -= (m_nTimeCount * 2.5f * 1.9f);
					
					if(m_nHeight <= 0.0f)
					{
						// The landing step returns before the spin and m_Forward, so the final
						// negative height is never passed on. The state is changed through
						// m_StateMachine directly.
						m_pOwner.m_StateMachine.ChangeState(m_pOwner.m_StateWalk);
						
						m_nTick = -1;
						
						return;
					}
				}
				
				// The spin runs only in the upper half of the jump, and the angle grows by
				// m_nAgleSpeed per step whatever the step's length. Starting at 15, the written
				// angles are 15, 15, 17, 21, 27 while the speed goes 2, 4, 6, 8. Reaching 360
				// snaps TurnObj back to 0 and ends the spin.
				if(m_nHeight >= 1.25f && m_nAngle < 360.0f)
				{
					m_pOwner.m_TurnObj.transform.localEulerAngles = new Vector3(0.0f, 0.0f, m_nAngle);
					m_nAngle += m_nAgleSpeed;
					
					if(m_nAngle >= 360.0f)
					{
						m_pOwner.m_TurnObj.transform.localEulerAngles = new Vector3(0.0f, 0.0f, 0.0f);
					}
					
					m_nAgleSpeed += 2.0f;
				}
				
				//移动
				m_pOwner.m_Forward(m_nTimeCount, m_nHeight, false, true);
			}
		}
		
		public override void Exit()
		{
		}
	};
	
	//Action6:右断板跳跃
	public class JumpRight : State<AiMoto>
	{
		private float m_nHeight;
		private float m_nAngle;
		private float m_nAgleSpeed;
		
		public JumpRight(AiMoto owner)
		{
			m_pOwner = owner;
		}
	
		public override void Enter()
		{
			m_pOwner.m_eStatus = STATUS.JUMP_RIGHT;
			
			Debug.Log("进入: " + m_pOwner.ToString());
			
			m_nTick = 1;
			m_nTime = 0f;
			m_nTimeMax = 0.006f;
			
			// This mirrors JumpLeft: the roll starts at -15 and decreases toward -360.
			m_nAngle = -15f;
			m_nHeight = 0f;
			m_nAgleSpeed = 0f;
			
			m_pOwner.m_SubObj.transform.localEulerAngles = new Vector3(0.0f, 0.0f, 0.0f);
		}
		
		public override void Execute(float nTime)
		{    	
			m_nTime += nTime;
			
			if(m_nTime >= m_nTimeMax) 
			{
				m_nTimeCount = m_nTime;
				m_nTime = 0f;
				
				//上升
				if(m_nTick == 1)
				{
					m_nHeight += (m_nTimeCount * 2.5f * 1.6f);
					
					if(m_nHeight >= 2.5f)
					{
						m_nTick = 2;
					}
				}
				//下降
				else if(m_nTick == 2)
				{
					m_nHeight -= (m_nTimeCount * 2.5f * 1.9f);
					
					if(m_nHeight <= 0.0f)
					{
						m_pOwner.m_StateMachine.ChangeState(m_pOwner.m_StateWalk);
						
						m_nTick = -1;
						
						return;
					}
				}
				
				if(m_nHeight >= 1.25f && m_nAngle > -360.0f)
				{
					m_pOwner.m_TurnObj.transform.localEulerAngles = new Vector3(0.0f, 0.0f, m_nAngle);
					m_nAngle -= m_nAgleSpeed;
					
					if(m_nAngle <= -360.0f)
					{
						m_pOwner.m_TurnObj.transform.localEulerAngles = new Vector3(0.0f, 0.0f, 0.0f);
					}
					
					m_nAgleSpeed += 2.0f;
				}
				
				//移动
				m_pOwner.m_Forward(m_nTimeCount, m_nHeight, false, true);
			}
		}
		
		public override void Exit()
		{
		}
	};
	
	//Action7:跳跃
	public class Jump : State<AiMoto>
	{
		private float m_nHeight;
		private float m_nAngle;
		private float m_nAgleSpeed;
		
		public Jump(AiMoto owner)
		{
			m_pOwner = owner;
		}
	
		public override void Enter()
		{
			m_pOwner.m_eStatus = STATUS.JUMP;
			
			m_nTick = 1;
			m_nTime = 0f;
			m_nTimeMax = 0.006f;
			
			m_nAngle = -15f;
			m_nHeight = 0f;
			m_nAgleSpeed = 0f;
			
			m_pOwner.m_SubObj.transform.localEulerAngles = new Vector3(0.0f, 0.0f, 0.0f);
		}
		
		public override void Execute(float nTime)
		{    	
			m_nTime += nTime;
			
			if(m_nTime >= m_nTimeMax) 
			{
				m_nTimeCount = m_nTime;
				m_nTime = 0f;
				
				//上升
				if(m_nTick == 1)
				{
					m_nHeight += (m_nTimeCount * 2.5f * 1.6f);
					
					if(m_nHeight >= 2.5f)
					{
						m_nTick = 2;
					}
				}
				//下降
				else if(m_nTick == 2)
				{
					m_nHeight -= (m_nTimeCount * 2.5f * 1.9f);
					
					if(m_nHeight <= 0.0f)
					{
						m_pOwner.m_StateMachine.ChangeState(m_pOwner.m_StateWalk);
						
						m_nTick = -1;
						
						return;
					}
				}
				
				if(m_nHeight >= 1.25f && m_nAngle > -360.0f)
				{
					// The climb and fall match the other jumps, but the spin is about the y axis,
					// so TurnObj turns round instead of rolling. Reaching -360 zeroes it.
					m_pOwner.m_TurnObj.transform.localEulerAngles = new Vector3(0.0f, m_nAngle, 0.0f);
					m_nAngle -= m_nAgleSpeed;
					
					if(m_nAngle <= -360.0f)
					{
						m_pOwner.m_TurnObj.transform.localEulerAngles = new Vector3(0.0f, 0.0f, 0.0f);
					}
					
					m_nAgleSpeed += 2.0f;
				}
				
				//移动
				m_pOwner.m_Forward(m_nTimeCount, m_nHeight, false, true);
			}
		}
		
		public override void Exit()
		{
		}
	};
}
