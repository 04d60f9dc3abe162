/*
 * Runs the movement and life cycle of an AiMotoDeath, and every Enter records its status in
 * m_eStatus. Create hands over to Walk, which steps the bike with m_Forward; Follow steps it with
 * m_Follow and eases its roll back to level. Death plays the death clip, can eject rider and bike
 * with Projectile components, and drops the attack layer to None. After about 1 s it strips that
 * physics and then either releases the owner or enters Reset. Reset places the bike further along
 * m_PathList by a random, speed-dependent offset, restores health and effects, then restarts Walk
 * and the attack layer's Idle.
 */
using UnityEngine;

namespace AiMotoDeathState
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
			m_pOwner.m_eStatus = STATUS.NONE;
		}
		
		public override void Execute(float nTime)
		{    		
			
		}
		
		public override void Exit()
		{
		}
	};
	
	//Action1:创建状态
	public class Create : State<AiMotoDeath>
	{
		public Create(AiMotoDeath owner)
		{
			m_pOwner = owner;
		}
	
		public override void Enter()
		{
			m_pOwner.m_eStatus = STATUS.CREATE;
			
			// Tick 1 waits 0.01 s, and tick 2 switches to Walk on the following call, so leaving
			// Create takes at least two Execute calls.
			m_nTick = 1;
			m_nTime = 0f;
			m_nTimeMax = 0.01f;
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
				//进入移动状态
				m_pOwner.m_ChangeToWalk();
				
				m_nTick = -1;
			}
		}
		
		public override void Exit()
		{
		}
	};
	
	//Action2:移动状态
	public class Walk : State<AiMotoDeath>
	{
		public Walk(AiMotoDeath owner)
		{
			m_pOwner = owner;
		}
	
		public override void Enter()
		{
			m_pOwner.m_eStatus = STATUS.WALK;
			
			m_nTick = 1;
			m_nTime = 0f;
			m_nTimeMax = 0.006f;
			
			//动画
			m_pOwner.m_MotoDriver.CrossFade("Player1_Ride");
		}
		
		public override void Execute(float nTime)
		{    	
			if(m_nTick == 1)
			{
				m_nTime += nTime;
				
				if(m_nTime >= m_nTimeMax) 
				{
					// m_Forward receives the whole accumulated time. With 0.004 s frames the first
					// call does not move, and the second calls m_Forward(0.008).
					m_pOwner.m_Forward(m_nTime);
					m_nTime = 0f;
				}
			}
		}
		
		public override void Exit()
		{
		}
	};
	
	//Action5:跟踪状态
	public class Follow : State<AiMotoDeath>
	{
		/// <summary>
		/// This is the velocity state that SmoothDampAngle updates through ref between calls. Enter
		/// zeroes it so each follow starts from rest.
		/// </summary>
		float yVelocity;
		
		public Follow(AiMotoDeath owner)
		{
			m_pOwner = owner;
		}
	
		public override void Enter()
		{
			m_pOwner.m_eStatus = STATUS.FOLLOW;
			
			m_nTime = 0f;
			m_nTimeMax = 0.006f;
			
			//以非跟踪过渡到正常移动
			m_pOwner.m_nFollow = 2;
			
			// Once m_nFollow is 2, the attack layer's Idle no longer re-enters Follow, because it
			// calls m_ChangeToFollow only when m_nFollow is 1.
			yVelocity = 0.0f;
			
			// Unity reports localEulerAngles in 0 to 360, so only a roll within 0.001 of zero
			// counts as level here. A tiny negative roll reads near 360 and goes through tick 1,
			// whose DeltaAngle check handles the wrap.
			if(m_pOwner.m_SubObj.transform.localEulerAngles.z >= (0.0f - 0.001f) && 
			   m_pOwner.m_SubObj.transform.localEulerAngles.z <= (0.0f + 0.001f))
			{
				m_nTick = 2;
				
				m_pOwner.m_SubObj.transform.localEulerAngles = Vector3.zero;
			}
			else
			{
				m_nTick = 1;
			}
		}
		
		public override void Execute(float nTime)
		{
			m_nTime += nTime;
			
			if(m_nTime >= m_nTimeMax) 
			{
				//移动
				m_pOwner.m_Follow(m_nTime);
				
				m_nTime = 0f;
				
				// Once the tick is 2 the bike keeps following, but its roll is no longer touched.
				if(m_nTick == 1)
				{
					// DeltaAngle gives the signed shortest difference, so a roll of 359.995 counts
					// as -0.005 and snaps to level.
					if(Mathf.Abs(Mathf.DeltaAngle(m_pOwner.m_SubObj.transform.localEulerAngles.z, 0.0f)) <= 0.01f)
					{
						m_nTick = 2;
						
						m_pOwner.m_SubObj.transform.localEulerAngles = Vector3.zero;
					}
					else
					{
						//跟踪到目的车辆
						float nAngle = Mathf.SmoothDampAngle(m_pOwner.m_SubObj.transform.localEulerAngles.z,
                                               				0.0f,
                                               				ref yVelocity,
                                               				1.0f * 0.1f);
						// The smooth time is 0.1 s, and this overload steps by Time.deltaTime
						// rather than m_nTime. The result is written back as a pure roll, which
						// clears any x or y rotation.
						m_pOwner.m_SubObj.transform.localEulerAngles = new Vector3(0.0f, 0.0f, nAngle);
					}
				}
			}
		}
		
		public override void Exit()
		{
		}
	};
	
	//Action3:停止状态
	public class Stop : State<AiMotoDeath>
	{
		public Stop(AiMotoDeath owner)
		{
			m_pOwner = owner;
		}
	
		public override void Enter()
		{
			m_pOwner.m_eStatus = STATUS.STOP;
			
			m_nTick = 1;
			m_nTime = 0f;
			m_nTimeMax = 0f;
			
			// Pausing the tweens on m_Obj is the only effect; Execute is empty, so nothing in this
			// state resumes them.
			iTween.Pause(m_pOwner.m_Obj);
		}
		
		public override void Execute(float nTime)
		{    	
			
		}
		
		public override void Exit()
		{
		}
	};
	
	//Action4:死亡状态
	public class Death : State<AiMotoDeath>
	{
		public Death(AiMotoDeath owner)
		{
			m_pOwner = owner;
		}
	
		public override void Enter()
		{
			m_pOwner.m_eStatus = STATUS.DEATH;
			
			m_nTick = 1;
			m_nTime = 0f;
			m_nTimeMax = 1f;
			
			//死亡动画
			m_pOwner.m_MotoDriver.CrossFade("Player1_Death");
			
			// HP is forced to 0 whatever its value on entry.
			m_pOwner.m_nHp = 0;
			
			//摩托车喷出
			if(m_pOwner.m_nDeathType == 0)
			{
				// Weapon deaths (type 0) eject only within 5 units of the player's bike, compared
				// as squared lengths. An offset of (3, 0, 4) gives 25 and ejects; (3, 0, 5) gives
				// 34 and does not.
				Vector3 vTempPos = m_pOwner.m_Obj.transform.position - m_pOwner.m_Scene.m_MyMoto.m_Obj.transform.position;
				if(vTempPos.sqrMagnitude <= 5.0f * 5.0f)
				{
					Vector3 vDir = Client.m_GetInstance().m_Camera.transform.position - m_pOwner.m_Obj.transform.position;
					// Turning the bike-to-camera vector 180 degrees about the up axis negates x
					// and z and keeps y. For example, (2, 1, -4) becomes (-2, 1, 4), which points
					// horizontally away from the camera.
					Vector3 vOut = Quaternion.AngleAxis(180, Vector3.up) * vDir;
					
					// These components are added on every ejecting death and are removed with
					// their Rigidbody in tick 2 of Execute.
					Projectile Projectile1 = m_pOwner.m_MotoPlayer.AddComponent<Projectile>();
					Projectile Projectile2 = m_pOwner.m_Obj.AddComponent<Projectile>();
					
					Projectile1.m_EjectPlayerByWeapon();
					Projectile2.m_EjectAiMotoDeathByWeapon(vOut);
				}
			}
			else
			{
				// Any other m_nDeathType ejects both with no distance check and lights the fire
				// effect, which Reset switches off.
				Projectile Projectile1 = m_pOwner.m_MotoPlayer.AddComponent<Projectile>();
				Projectile Projectile2 = m_pOwner.m_Obj.AddComponent<Projectile>();
				
				Projectile1.m_EjectPlayerByMissile();
				Projectile2.m_EjectAiMotoDeathByMissile();
				
				//火焰
				m_pOwner.m_DeathFireEffect.SetActive(true);
			}
			
			//玩家车子切换道路
			m_pOwner.m_Scene.m_MyMoto.m_SetThreePos(m_pOwner.m_nFollowDir == (int)SceneDefine.SCENEVALUE.MYLEFTPOS ? 0 : 1, 0);
			
			//关闭武器
			if(m_pOwner.m_MotoWeapon1 != null)
			{
				m_pOwner.m_MotoWeapon1.SetActive(false);
			}
			
			if(m_pOwner.m_MotoWeapon2 != null)
			{
				m_pOwner.m_MotoWeapon2.SetActive(false);
			}
			
			//关闭武器光迹
			if(m_pOwner.m_meleeWeaponTrail1 != null)
			{
				m_pOwner.m_meleeWeaponTrail1.SetTrailActive(false);
			}
			
			if(m_pOwner.m_meleeWeaponTrail2 != null)
			{
				m_pOwner.m_meleeWeaponTrail2.SetTrailActive(false);
			}
			
			//设置技能状态
			m_pOwner.ChangeToSecondNone();
		}
		
		public override void Execute(float nTime)
		{    	
			// Tick 1 lasts 1 s. For weapon deaths it also keeps the bike at y of at least 0.5 and
			// the rider at y of at least 0.8 on every call.
			if(m_nTick == 1)
			{
				m_nTime += nTime;
				
				//死亡时限制高度
				if(m_pOwner.m_nDeathType == 0)
				{
					if(m_pOwner.m_Obj.transform.position.y <= 0.5f)
					{
						m_pOwner.m_Obj.transform.position = 
						new Vector3(m_pOwner.m_Obj.transform.position.x, 0.5f, m_pOwner.m_Obj.transform.position.z);
					}
					
					if(m_pOwner.m_MotoPlayer.transform.position.y <= 0.8f)
					{
						m_pOwner.m_MotoPlayer.transform.position =
						new Vector3(m_pOwner.m_MotoPlayer.transform.position.x, 0.8f, 
									m_pOwner.m_MotoPlayer.transform.position.z);
					}
				}
				
				if(m_nTime >= m_nTimeMax)
				{
					m_nTime = 0f;
					
					m_nTick = 2;
					// With the limit at 0, the strict > below still needs one more call with
					// positive time, so cleanup runs on the call after the 1 s ends.
					m_nTimeMax = 0f;
				}
			}
			else if(m_nTick == 2)
			{	
				m_nTime += nTime;
				
				if(m_nTime > m_nTimeMax)
				{
					m_nTime = 0f;
					
					//删除组件
					if(m_pOwner.m_Obj != null)
					{
						Projectile Projectile1 = m_pOwner.m_MotoPlayer.GetComponent<Projectile>();
						if(Projectile1 != null)
						{
							// Rigidbody and Projectile are removed immediately, before the object
							// is hidden and then released or reset, so a recycled bike carries no
							// ejection physics.
							GameObject.DestroyImmediate(m_pOwner.m_MotoPlayer.GetComponent<Rigidbody>());
							GameObject.DestroyImmediate(Projectile1);
						}
						
						Projectile Projectile2 = m_pOwner.m_Obj.GetComponent<Projectile>();
						if(Projectile2 != null)
						{
							GameObject.DestroyImmediate(m_pOwner.m_Obj.GetComponent<Rigidbody>());
							GameObject.DestroyImmediate(Projectile2);
						}
						
						//隐藏对象
						m_pOwner.m_Obj.SetActive(false);
						
						//模板类型为4时，直接释放
						if(m_pOwner.m_Scene.m_Template.m_nType == 4)
						{
							//释放
							m_pOwner.m_Release();
						}
						else
						{
							//重新复位
							m_pOwner.ChangeToReset();
						}
					}
			
					// The tick is set to -1 even when m_Obj is null, so cleanup is attempted only
					// once.
					m_nTick = -1;
				}
			}
		}
		
		public override void Exit()
		{
		}
	};
	
	//Action5:复位状态
	public class Reset : State<AiMotoDeath>
	{
		public Reset(AiMotoDeath owner)
		{
			m_pOwner = owner;
		}
	
		public override void Enter()
		{
			m_pOwner.m_eStatus = STATUS.RESET;
			
			Debug.Log("AiMotoDeath进入复位状态");
			
			m_nTick = 1;
			m_nTime = 0f;
			m_nTimeMax = 0f;
			
			//调整下一个产生在玩家后面的位置
			int nAddPos = PkRoadDefine.POINT_DISTRANCE_20;
			
			// The player's speed picks an offset band, and Random.Range on ints excludes its upper
			// bound. A speed of 44 falls in (43, 45] and draws from POINT_DISTRANCE_20 up to
			// POINT_DISTRANCE_30; any speed above 49 uses the widest range.
			if(m_pOwner.m_Scene.m_MyMoto.m_nSpeed <= (40.0f + 3.0f))
			{
				nAddPos = Random.Range(PkRoadDefine.POINT_DISTRANCE_15, 25);
			}
			else if(m_pOwner.m_Scene.m_MyMoto.m_nSpeed > (40.0f + 3.0f) && m_pOwner.m_Scene.m_MyMoto.m_nSpeed <= (40.0f + 5.0f))
			{
				nAddPos = Random.Range(PkRoadDefine.POINT_DISTRANCE_20, PkRoadDefine.POINT_DISTRANCE_30);
			}
			else if(m_pOwner.m_Scene.m_MyMoto.m_nSpeed > (40.0f + 5.0f) && m_pOwner.m_Scene.m_MyMoto.m_nSpeed <= (40.0f + 7.0f))
			{
				nAddPos = Random.Range(PkRoadDefine.POINT_DISTRANCE_20, PkRoadDefine.POINT_DISTRANCE_35);
			}
			else if(m_pOwner.m_Scene.m_MyMoto.m_nSpeed > (40.0f + 7.0f) && m_pOwner.m_Scene.m_MyMoto.m_nSpeed <= (40.0f + 9.0f))
			{
				nAddPos = Random.Range(PkRoadDefine.POINT_DISTRANCE_20, PkRoadDefine.POINT_DISTRANCE_40);
			}
			else
			{
				nAddPos = Random.Range(PkRoadDefine.POINT_DISTRANCE_20, PkRoadDefine.POINT_DISTRANCE_45);
			}
			
			//设置初始位置
			m_pOwner.m_nCurrentPos = m_pOwner.m_GetNearestPosFromPath(m_pOwner.m_Obj.transform.position) + nAddPos;
			// An index past the path end goes to 0 rather than wrapping by modulo. With a length
			// of 100, a nearest point of 90 and an offset of 20, the index is 110 and becomes 0.
			if(m_pOwner.m_nCurrentPos >= m_pOwner.m_PathList.Length)
			{
				m_pOwner.m_nCurrentPos = 0;
			}
			
			m_pOwner.m_Obj.transform.position = m_pOwner.m_PathList[m_pOwner.m_nCurrentPos];
			
			m_pOwner.m_Obj.transform.localEulerAngles = new Vector3(0.0f, 0.0f, 0.0f);
			
			//玩家位置
			m_pOwner.m_MotoPlayer.transform.localRotation = Quaternion.identity;
			// This puts the ejected rider back at its stored local pose.
			m_pOwner.m_MotoPlayer.transform.localPosition = m_pOwner.m_MotoPlayerPos;
			
			//显示
			m_pOwner.m_Obj.SetActive(true);
			
			//血量
			m_pOwner.m_nHp = m_pOwner.m_nHpMax;
			
			//状态
			m_pOwner.m_nFollow = 0;
			
			//玩家车子切换道路
			m_pOwner.m_Scene.m_MyMoto.m_SetThreePos(m_pOwner.m_nFollowDir == (int)SceneDefine.SCENEVALUE.MYLEFTPOS ? 0 : 1, 0);
			
			//关闭火焰
			m_pOwner.m_DeathFireEffect.SetActive(false);
			
			//关闭血迹
			m_pOwner.m_BloodEffect.SetActive(false);
		}
		
		public override void Execute(float nTime)
		{    	
			// On the first call after Enter both layers restart: movement goes to Walk, and the
			// attack layer, left at None by Death, goes back to Idle.
			if(m_nTick == 1)
			{
				//进入移动状态
				m_pOwner.m_ChangeToWalk();
				
				//进入待机技能状态
				m_pOwner.ChangeToSecondIdle();
				
				m_nTick = -1;
			}
		}
		
		public override void Exit()
		{
		}
	};
}
