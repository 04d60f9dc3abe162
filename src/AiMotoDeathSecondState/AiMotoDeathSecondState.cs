/*
 * Drives the attack layer of an AiMotoDeath, which runs beside its movement state, and each class
 * writes its own value to the owner's m_eSecondStatus on Enter. Idle looks for a target about
 * every 0.1 s, but only while the scene is not SLOW, the movement state is FOLLOW or WALK and
 * m_nWeaponID is not 0. A target on the left wins over one on the right. Each attack state applies
 * damage at most once on its first Execute, keeps its weapon and trail visible for 0.4 s, and then
 * hands back to Idle.
 */
using UnityEngine;

namespace AiMotoDeathSecondState
{
	//Action0:没有状态
	public class None : State<AiMotoDeath>
	{
		public None(AiMotoDeath owner)
		{
			m_pOwner = owner;
		}
		
		public override void Enter()
		{
			// Only the status is written and Execute is empty, so in None the attack layer never
			// looks for targets; Death puts the layer here.
			m_pOwner.m_eSecondStatus = STATUS.NONE;
		}
		
		public override void Execute(float nTime)
		{
			
		}
		
		public override void Exit()
		{
		}
	};
	
	//Action1:待机
	public class Idle : State<AiMotoDeath>
	{
		public Idle(AiMotoDeath owner)
		{
			m_pOwner = owner;
		}
		
		public override void Enter()
		{
			m_pOwner.m_eSecondStatus = STATUS.IDLE;
			
			m_nTime = 0f;
			m_nTimeMax = 0.1f;
		}
		
		public override void Execute(float nTime)
		{
			m_nTime += nTime;
			
			if (m_nTime >= m_nTimeMax) 
			{
				// This is cleared before the guards below, so an early return still costs a full
				// 0.1 s wait before the next check.
				m_nTime = 0f;
				
				if(m_pOwner.m_Win.m_Scene.m_eStatus == SceneState.STATUS.SLOW)
				{
					return;
				}
				
				if(m_pOwner.m_eStatus != AiMotoDeathState.STATUS.FOLLOW
				&& m_pOwner.m_eStatus != AiMotoDeathState.STATUS.WALK)
				{
					return;
				}
				
				if(m_pOwner.m_nWeaponID == 0)
				{
					return;
				}
				
				// The right side is queried only when m_CheckLeftAttack returns null, so with
				// targets on both sides the left one is attacked.
				MyMoto TargetMotoLeft = m_pOwner.m_CheckLeftAttack();
				if(TargetMotoLeft != null)
				{
					// The target is stored on the owner because the attack state reads
					// m_TargetMoto when it applies damage.
					m_pOwner.m_TargetMoto = TargetMotoLeft;
					
					//攻击左边车辆
					m_pOwner.ChangeToSecondAttackLeft();
				}
				else
				{
					MyMoto TargetMotoRight = m_pOwner.m_CheckRightAttack();
					if(TargetMotoRight != null)
					{
						m_pOwner.m_TargetMoto = TargetMotoRight;
						
						//攻击右边车辆
						m_pOwner.ChangeToSecondAttackRight();
					}
				}
				
				//关闭跟踪
				if(m_pOwner.m_nFollow == 1)
				{
					// This runs on every passing check, whether or not an attack was started.
					// Follow.Enter sets m_nFollow to 2, so the switch happens once each time
					// m_nFollow becomes 1.
					m_pOwner.m_ChangeToFollow();
				}
			}
		}
		
		public override void Exit()
		{
		}
	};
	
	//Action2:左边攻击
	public class AttackLeft : State<AiMotoDeath>
	{
		public AttackLeft(AiMotoDeath owner)
		{
			m_pOwner = owner;
		}
		
		public override void Enter()
		{
			m_pOwner.m_eSecondStatus = STATUS.ATTACK_LEFT;
			
			// Tick 1 means damage is still due, tick 2 means waiting out m_nTimeMax, and tick -1
			// means finished.
			m_nTick = 1;
			m_nTime = 0f;
			m_nTimeMax = 0.4f;
			
			m_pOwner.m_MotoDriver.CrossFade("Player1_Attack_Left");
			
			m_pOwner.m_MotoWeapon1.SetActive(true);
			m_pOwner.m_meleeWeaponTrail1.Emit = true;
			m_pOwner.m_meleeWeaponTrail1.SetTrailActive(true);
		}
		
		public override void Execute(float nTime)
		{
			if(m_nTick == 1)
			{
				if(m_pOwner.m_TargetMoto != null)
				{
					// Damage is the template table entry at the owner's m_nIndex and is passed
					// negated, so an entry of 12 becomes m_SetHP(-12). With no target the swing
					// still plays but deals nothing.
					int nAttack = m_pOwner.m_Scene.m_Template.m_nAimotodeath_Attack[m_pOwner.m_nIndex];
					m_pOwner.m_TargetMoto.m_SetHP(-nAttack);
					
					//被攻击时，发出声音
					SoundManger.m_playOneShot(Comm.SOUND_UnderAttacked, 0.5f);
				}
				
				// Moving to tick 2 at once makes the hit land once per attack, on the first
				// Execute after Enter.
				m_nTick = 2;
			}
			else if(m_nTick == 2)
			{
				m_nTime += nTime;
				// The 0.4 s counts from the second Execute, since the first call only applies
				// damage and adds no time.
				if(m_nTime >= m_nTimeMax)
				{
					m_pOwner.m_MotoWeapon1.SetActive(false);
					m_pOwner.m_meleeWeaponTrail1.Emit = false;
					m_pOwner.m_meleeWeaponTrail1.SetTrailActive(false);
					
					m_pOwner.m_MotoDriver.CrossFade("Player1_Ride");
					
					//返回待机
					m_pOwner.ChangeToSecondIdle();
					
					// No branch handles -1, so any later Execute does nothing until Enter sets the
					// tick back to 1.
					m_nTick = -1;
				}
			}
		}
		
		public override void Exit()
		{
		}
	};
	
	//Action3:右边攻击
	public class AttackRight : State<AiMotoDeath>
	{
		public AttackRight(AiMotoDeath owner)
		{
			m_pOwner = owner;
		}
		
		public override void Enter()
		{
			m_pOwner.m_eSecondStatus = STATUS.ATTACK_RIGHT;
			
			m_nTick = 1;
			m_nTime = 0f;
			m_nTimeMax = 0.4f;
			
			// This mirrors AttackLeft with the right clip, weapon 2 and trail 2, but it plays no
			// hit sound.
			m_pOwner.m_MotoDriver.CrossFade("Player1_Attack_Right");
			
			m_pOwner.m_MotoWeapon2.SetActive(true);
			m_pOwner.m_meleeWeaponTrail2.Emit = true;
			m_pOwner.m_meleeWeaponTrail2.SetTrailActive(true);
		}
		
		public override void Execute(float nTime)
		{
			if(m_nTick == 1)
			{
				if(m_pOwner.m_TargetMoto != null)
				{
					int nAttack = m_pOwner.m_Scene.m_Template.m_nAimotodeath_Attack[m_pOwner.m_nIndex];
					m_pOwner.m_TargetMoto.m_SetHP(-nAttack);
				}
				
				m_nTick = 2;
			}
			else if(m_nTick == 2)
			{
				m_nTime += nTime;
				if(m_nTime >= m_nTimeMax)
				{
					m_pOwner.m_MotoWeapon2.SetActive(false);
					m_pOwner.m_meleeWeaponTrail2.Emit = false;
					m_pOwner.m_meleeWeaponTrail2.SetTrailActive(false);
					
					m_pOwner.m_MotoDriver.CrossFade("Player1_Ride");
					
					//返回待机
					m_pOwner.ChangeToSecondIdle();
					
					m_nTick = -1;
				}
			}
		}
		
		public override void Exit()
		{
		}
	};
	
	//Action4:向前攻击
	public class AttackForward : State<AiMotoDeath>
	{
		public AttackForward(AiMotoDeath owner)
		{
			m_pOwner = owner;
		}
		
		public override void Enter()
		{
			m_pOwner.m_eSecondStatus = STATUS.ATTACK_FORWARD;
			
			m_nTick = 1;
			m_nTime = 0f;
			m_nTimeMax = 0.4f;
			
			
			// It uses the left attack clip and weapon 1, so on screen it matches AttackLeft; only
			// the recorded status ATTACK_FORWARD differs.
			m_pOwner.m_MotoDriver.CrossFade("Player1_Attack_Left");
			
			
			m_pOwner.m_MotoWeapon1.SetActive(true);
			m_pOwner.m_meleeWeaponTrail1.Emit = true;
			m_pOwner.m_meleeWeaponTrail1.SetTrailActive(true);
		}
		
		public override void Execute(float nTime)
		{
			if(m_nTick == 1)
			{
				if(m_pOwner.m_TargetMoto != null)
				{
					int nAttack = m_pOwner.m_Scene.m_Template.m_nAimotodeath_Attack[m_pOwner.m_nIndex];
					m_pOwner.m_TargetMoto.m_SetHP(-nAttack);
				}
				
				m_nTick = 2;
			}
			else if(m_nTick == 2)
			{
				m_nTime += nTime;
				if(m_nTime >= m_nTimeMax)
				{
					m_pOwner.m_MotoWeapon1.SetActive(false);
					m_pOwner.m_meleeWeaponTrail1.Emit = false;
					m_pOwner.m_meleeWeaponTrail1.SetTrailActive(false);
					
					m_pOwner.m_MotoDriver.CrossFade("Player1_Ride");
					
					//返回待机
					m_pOwner.ChangeToSecondIdle();
					
					m_nTick = -1;
				}
			}
		}
		
		public override void Exit()
		{
		}
	};
	
}
