/*
 * Drives one computer-controlled motorcycle in a race scene. m_Create loads its template, prefab,
 * spawn pose, target speed and waypoint path, then enters the Create state of a state machine
 * whose state objects all receive this instance. Each frame, Update eases m_nCurrentSpeed toward
 * m_nSpeed and spins the rear wheel, then ticks the state machine. m_SpeedFlag changes the target
 * speed and shares a boost counter on the Scene with other bikes. The raycast helpers reuse
 * collectPos and overwrite m_Hit, so m_Rank reads the ground hit left by m_Forward, and
 * m_CheckRight casts from the point the previous helper set.
 */
using System;
using System.IO;
using UnityEngine;

/// <summary>
/// Ai摩托
/// </summary>
public class AiMoto
{
    /// <summary>
    /// Cached singleton that supplies m_SceneWin, the moto template manager and the map root used
    /// as the bike's parent.
    /// </summary>
    private Client m_Client;                       // 客户端 
    public int m_nIndex;                           // 索引

    /// <summary>
    /// Target speed that Update eases m_nCurrentSpeed toward; m_Create and m_SpeedFlag overwrite
    /// it.
    /// </summary>
    public float m_nSpeed = 6f;                    // 速度
    /// <summary>
    /// Multiplier on the per-step distance in m_Forward; 1 leaves the speed unchanged.
    /// </summary>
    public float m_nSlow = 1f;                     // 减速
	
    public SceneWin m_Win;                         // 战斗管理
    public Scene m_Scene;                          // 场景管理

    /// <summary>
    /// This class only sets it to NONE in the constructor; Update and the ChangeTo guards read it.
    /// </summary>
    public AiMotoState.STATUS m_eStatus;           // 摩托状态
	public string m_strName;                       // 名字

	// 状态机
	public StateMachine<AiMoto> m_StateMachine;    // 状态机	
	
	// 状态	
	public AiMotoState.None m_StateNone;
    public AiMotoState.Create m_StateCreate;
    public AiMotoState.Idle m_StateIdle;
    public AiMotoState.Reset m_StateReset;
    public AiMotoState.Walk m_StateWalk;
    public AiMotoState.Hit m_StateHit;
    public AiMotoState.JumpLeft m_StateJumpLeft;
    public AiMotoState.JumpRight m_StateJumpRight;
    public AiMotoState.Jump m_StateJump;
    public AiMotoState.Stop m_StateStop;
    public AiMotoState.Ready m_StateReady;

    public GameObject m_Obj;                       // 摩托GameObject
    public GameObject m_MotoPlayer;                // 摩托玩家节点对象  
    public GameObject m_SubObj;                    // 子节点对象
    public GameObject m_TurnObj;                   // 转动对象
    public GameObject m_WheelBackObj;
    public Animation m_MotoDriver;                 // 动画
    public MotoTemplate m_Template;                // 摩托模板

    public float m_nCurrentSpeed;                  // 当前速度
    /// <summary>
    /// Waypoints steered through by m_Forward, chosen in m_Create from the scene's four path lists.
    /// </summary>
    public Vector3[] m_PathList;                   // 摩托路径
    /// <summary>
    /// Index of the waypoint currently steered toward; m_Forward moves it by m_nRoadDir and wraps
    /// at both ends.
    /// </summary>
    public int m_nCurrentPos;                      // 当前路径点
    /// <summary>
    /// Set when a waypoint is reached; m_Forward lerps the bike's rotation toward it.
    /// </summary>
    public Quaternion m_TargetQuat;                // 目标角度
    /// <summary>
    /// Ranking progress, computed in m_Rank as m_nFixedDistance plus m_nRankLength.
    /// </summary>
    public float m_nSceneDistance;                 // 当前已跑过的距离

    /// <summary>
    /// Ground object last seen under the bike by m_Rank; a change of name counts as moving onto a
    /// new road piece.
    /// </summary>
    public Transform m_LastHit;                    // 最后撞到的
    /// <summary>
    /// Shared output of every raycast in this class, so each helper overwrites what the previous
    /// one found.
    /// </summary>
    public RaycastHit m_Hit;                       // 当前撞到的
    public Vector3 m_HitPos = new Vector3();       // 撞击点位置 
	public int m_nRank = -1;                       // 排名
    public int m_nRoadDir;                         // 路径方向

    public Vector3 m_TurnObjEulerAngles;           // 转动节点的角度
    public Vector3 m_MotoPlayerEulerAngles;        // 摩托玩家节点的角度 
    public Vector3 m_MotoPlayerPosition;           // 摩托玩家节点的位置
    /// <summary>
    /// 1 while a boost counted in m_Scene.m_nAddSpeedCount is active, -1 after a slowdown, 0
    /// otherwise; m_SpeedFlag acts only at 0.
    /// </summary>
    public int m_nSpeedFlag;                       // 加速标志位
    public float m_nAttackTime;                    //单次攻击时间计数器
    /// <summary>
    /// While true, m_UpdateEndRuduceSpeed lowers m_nCurrentSpeed by 1 per call until it reaches
    /// zero.
    /// </summary>
    public bool m_bEndReduceSpeedEnable;           //是否开始递减速度
    /// <summary>
    /// Set by m_Ground to the ground height minus 0.73, or to -10 when no ground is hit.
    /// </summary>
    public float m_nHeight;                        // 防止上下颤抖

    private Vector3 m_RankTargetPos;               // 排名目标点
    /// <summary>
    /// Distance moved since the last road-piece change.
    /// </summary>
    private float m_nRankLength;                   // 排名行进距离
    /// <summary>
    /// Sum of straight-line distances between successive road pieces seen by m_Rank.
    /// </summary>
    private float m_nFixedDistance;                // 修正距离
    public int m_nRoadCount;                       // 切换路径的循环次数

	// 构造函数
    public AiMoto(int nIndex, Scene scene)
    {
        m_nIndex = nIndex;							
        m_Scene = scene;							

        m_Client = Client.m_GetInstance();	    

        m_Win = m_Client.m_SceneWin;				
        m_eStatus = AiMotoState.STATUS.NONE;		

        // The machine is built before the states that receive this instance; no state is entered
        // until m_Create calls m_ChangeToCreate.
        m_StateMachine = new StateMachine<AiMoto>(this);

        m_StateNone = new AiMotoState.None(this);	
        m_StateCreate = new AiMotoState.Create(this);
        m_StateIdle = new AiMotoState.Idle(this);	
        m_StateReset = new AiMotoState.Reset(this);	
        m_StateWalk = new AiMotoState.Walk(this);	
        m_StateHit = new AiMotoState.Hit(this);		
        m_StateStop = new AiMotoState.Stop(this);  	
        m_StateJumpLeft = new AiMotoState.JumpLeft(this);	
        m_StateJumpRight = new AiMotoState.JumpRight(this);	
        m_StateJump = new AiMotoState.Jump(this);	
        m_StateReady = new AiMotoState.Ready(this);	
		
		m_nSceneDistance = 0;
        m_TurnObjEulerAngles = Vector3.zero;    
        m_MotoPlayerEulerAngles = Vector3.zero;
        m_MotoPlayerPosition = Vector3.zero;	
	}
	
	// 输出
	public override string ToString()
	{
		return string.Format(" Ai摩托 name = {0}, state = {1}", m_strName, m_eStatus );
	}

	// 每帧更新
    public void Update(float nTime)
    {
        // Acceleration and wheel spin are skipped in CREATE, READY, RESET and HIT, but the state
        // machine below is updated in every status.
        if (m_eStatus != AiMotoState.STATUS.CREATE && 
            m_eStatus != AiMotoState.STATUS.READY &&
            m_eStatus != AiMotoState.STATUS.RESET &&
			m_eStatus != AiMotoState.STATUS.HIT ) 
		{
			if ( m_nCurrentSpeed < m_nSpeed )
			{
                // Step is m_nAdd_Speed × 2 × nTime, e.g. 5 × 2 × 0.02 = 0.2 per frame;
                // overshooting clamps to m_nSpeed and ends the boost.
                m_nCurrentSpeed += m_Template.m_nAdd_Speed * 2f * nTime;
				if (m_nCurrentSpeed>m_nSpeed)
				{
					m_nCurrentSpeed = m_nSpeed;
                    if (m_nSpeedFlag == 1)
                    {
                        // Releases this bike's slot in the shared boost counter so another bike
                        // can boost.
                        m_Scene.m_nAddSpeedCount--;    
                    }
                    m_nSpeedFlag = 0;    
				}
			}
			else if ( m_nCurrentSpeed > m_nSpeed )
			{
                m_nCurrentSpeed -= m_Template.m_nAdd_Speed * 2f * nTime;
				if (m_nCurrentSpeed<m_nSpeed)
				{
					m_nCurrentSpeed = m_nSpeed;
                    if (m_nSpeedFlag == 1)
                    {
                        m_Scene.m_nAddSpeedCount--;    
                    }
                    m_nSpeedFlag = 0;    
				}
			}
            else
            {
                //之前只在速度快要接近匀速时赋值为0,有时会一直不成为0,导致道具失败,
                //因此放在这
                m_nSpeedFlag = 0;    
            }

			// A fixed 30 degrees per frame about the wheel's own right axis, unrelated to frame
			// time or speed.
			m_WheelBackObj.transform.RotateAround(m_WheelBackObj.transform.position, m_WheelBackObj.transform.right, 30.0f);
		}

		m_StateMachine.Update(nTime);

    }

    /// <summary>
    /// 有没有加过速度
    /// </summary>
    /// <param name="n"></param>
    public void m_SpeedFlag(int n)
    {
        //防止速度增幅叠加
        if (m_nSpeedFlag == 0)
            {
            //每次加速不能超过2个
            if (n == (int)SceneDefine.SPEED_TYPE.TYPE_AIMOTO_SPEED_UP && m_Scene.m_nAddSpeedCount < 2)
        {
                // At most two bikes in the scene hold a boost at once; Update gives the slot back
                // once speed settles on the target.
                m_Scene.m_nAddSpeedCount++;
            m_nSpeedFlag = 1;
            //增速范围在一定的区间内，加速过后的速度
            m_nSpeed = UnityEngine.Random.Range(4f, 8f) + m_Scene.m_MyMoto.m_nCurrentSpeed;
            m_nCurrentSpeed = UnityEngine.Random.Range(4f, 9f) + m_Scene.m_MyMoto.m_nCurrentSpeed;
        }
        else if (n == (int)SceneDefine.SPEED_TYPE.TYPE_AIMOTO_SPEED_DOWN)
        {
            m_nSpeedFlag = -1;
            // The slowdown sets a fixed target of 38, whatever the player's speed is.
            m_nSpeed = 38f;
            }
            else if (n == (int)SceneDefine.SPEED_TYPE.TYPE_AIMOTO_SPEED_NOMAL)
            {
                // Restores this index's target speed from the road template and leaves the flag
                // unchanged.
                m_nSpeed = m_Scene.m_Template.m_nAimoto_Speed[m_nIndex];
            }
		}
	}

    // 创建摩托
    public bool m_Create()
	{
        RoadTemplate template = m_Scene.m_Template;

		int nMotoTemplateID = template.m_nAimoto_List[m_nIndex];
        m_Template = m_Client.m_MotoTemplateManager.m_GetTemplate(nMotoTemplateID);
		
        // The prefab is loaded from the Resources "Perfabs/" folder by the template's mesh name.
        GameObject objMesh = Resources.Load( "Perfabs/" + m_Template.m_strMesh ) as GameObject;
		try
		{
		    m_Obj = GameObject.Instantiate(objMesh) as GameObject;
		}
		catch(System.ArgumentException e)
		{
		    // Only ArgumentException is caught here; the error is logged with the mesh name and
		    // the steps below still run.
		    Debug.LogError( m_Template.m_strMesh + e.ToString() );
		}
        m_Obj.name = m_nIndex.ToString();

        m_Obj.transform.parent = m_Client.m_MapObj.transform;
        // Spawn entry layout: [0] x, [1] z, [2] yaw in degrees, [3] 1-based path number; y is
        // fixed at 0.6.
        float[] pos = template.m_nAimoto_Birth_Pos[m_nIndex];

        try
        {
            m_Obj.transform.position = new Vector3(pos[0], 0.6f, pos[1]);
            m_Obj.transform.localEulerAngles = new Vector3(0, pos[2], 0);
        }
        catch (System.IndexOutOfRangeException e)
        {
            Debug.LogError("错误的ai摩托出生位置: index = " + m_nIndex + ",error=" + e.ToString());
        }

        m_LastHit = null;

        try
        {
            m_nSpeed = template.m_nAimoto_Speed[m_nIndex];
        }
        catch (System.IndexOutOfRangeException e)
        {
            Debug.LogError("错误ai摩托速度： index = " + m_nIndex + ",error=" + e.ToString());
            // When the template has no speed entry for this index, the target falls back to a
            // random value from 25 to 35.
            m_nSpeed = UnityEngine.Random.Range(25f, 35f);
        }

        m_nCurrentSpeed = 0;
        // The prefab must contain moto/TurnNode with Motorcycle/WheelBack and Player under it,
        // because each Find result is dereferenced.
        m_SubObj = m_Obj.transform.Find("moto").gameObject;
        //排名路径一定要填1，2，3，4路路的顺序
        m_PathList = m_Win.m_Scene.m_PathList[(int)(pos[3] - 1)%4];

        // Path number pos[3] from 1 to 4 selects list 0 to 3, and the modulo wraps 5 to 0;
        // direction 1 starts at waypoint 1, direction -1 at the last one, and any other value
        // leaves m_nCurrentPos unchanged.
        m_nRoadDir = template.m_nDir;
        if (m_nRoadDir == 1)
        {
            m_nCurrentPos = 1;
        }
        else if (m_nRoadDir == -1)
        {
            m_nCurrentPos = m_PathList.Length - 1;
        }
        m_TurnObj = m_SubObj.transform.Find("TurnNode").gameObject;
        m_WheelBackObj = m_TurnObj.transform.Find("Motorcycle").Find("WheelBack").gameObject;
        m_MotoPlayer = m_TurnObj.transform.Find("Player").gameObject;
        m_MotoDriver = m_MotoPlayer.transform.animation;
        // Snapshot of the initial local pose of the turn and rider nodes.
        m_TurnObjEulerAngles = m_TurnObj.transform.localEulerAngles;    
        m_MotoPlayerEulerAngles = m_MotoPlayer.transform.localEulerAngles;
        m_MotoPlayerPosition = m_MotoPlayer.transform.localPosition;

        // The Create state is entered only after every reference above has been assigned.
        m_ChangeToCreate();
        return true;
    }
	
	// 销毁
	public void Release()
	{
	}

    //射线地面高度
    private Vector3 collectPos = new Vector3();
    /// <summary>
    /// Casts from 16 units above the bike, 100 units down, against layer 8 only.
    /// </summary>
    public void m_Ground()
    {
        collectPos.Set(m_Obj.transform.position.x, m_Obj.transform.position.y + 16, m_Obj.transform.position.z);
        if (Physics.Raycast(collectPos, Vector3.down, out m_Hit, 100f, 1 << 8))
            {
            m_nHeight = m_Hit.point.y - 0.73f;
            }
            else
            {
            m_nHeight = -10;
            Debug.LogError("无地面");
        }
    }

    /// <summary>
    /// 更新减速过程
    /// </summary>
    /// <param name="nTime">时间累加值</param>
    public void m_UpdateEndRuduceSpeed(float nTime)
    {
        if (m_bEndReduceSpeedEnable)
        {
            // Lowers speed by 1 per call, not scaled by nTime, so a speed of 30 takes 30 calls; it
            // can end slightly below zero, e.g. 0.5 becomes -0.5.
            m_nCurrentSpeed--;
            if (m_nCurrentSpeed <= 0)
            {
                m_bEndReduceSpeedEnable = false;
            }
        }
    }
    /// <summary>
    /// 射线检测道具
    /// </summary>
    /// <returns>始终返回null</returns>
    public Item m_CheckItem()
    {
        // Casts 3 units forward from 0.1 above the bike against layer 14. The hit object's name is
        // parsed as an integer: below 10000 it selects item name-100 and collects it, otherwise
        // car name-10000, whose speed is copied. Every path returns null.
        collectPos.Set(m_Obj.transform.position.x, m_Obj.transform.position.y + 0.1f, m_Obj.transform.position.z);
        if (Physics.Raycast(collectPos, m_Obj.transform.forward, out m_Hit, 3f, 1 << 14))
            {
            int nIndex = int.Parse(m_Hit.transform.gameObject.name);
            if (nIndex < 10000)
                {
                Item item = m_Win.m_Scene.m_ItemList[nIndex - 100];
                item.m_Collect(m_nIndex);
                }
                else
                {
                Car pCar = m_Win.m_Scene.m_CarList[nIndex - 10000];
                m_nCurrentSpeed = pCar.m_nCurrentSpeed;
                }
            }

            return null;
        }

    public void m_Slow()
    {
        // Scales iTween playback on this bike to 0.1; m_Resume sets it back to 1.
        iTween.SetSpeed(m_Obj, 0.1f);
    }

    public void m_Resume()
    {
        iTween.SetSpeed(m_Obj, 1f);
    }

    // 射线检测路边
    public int m_CheckCollect(out float nAngle)
    {
        // Layer 10 is tested first and returns 2 with nAngle = 90 minus the angle between the hit
        // normal and forward; layer 9 returns 1 with that angle plus 270; no hit returns 0 and
        // angle 0. A head-on wall (angle 180) gives -90 on layer 10 and 450 on layer 9.
        collectPos.Set(m_Obj.transform.position.x, m_Obj.transform.position.y + 0.6f, m_Obj.transform.position.z);
        Debug.DrawRay(collectPos, m_Obj.transform.forward * 3f);
        if (Physics.Raycast(collectPos, m_Obj.transform.forward, out m_Hit, 6f, 1 << 10))
        {
            nAngle = -(Vector3.Angle(m_Hit.normal, m_Obj.transform.forward) - 90f);

            Debug.DrawRay(m_Hit.point, m_Hit.normal);
            return 2;
        }
        else if (Physics.Raycast(collectPos, m_Obj.transform.forward, out m_Hit, 6f, 1 << 9))
        {
            nAngle = Vector3.Angle(m_Hit.normal, m_Obj.transform.forward) + 270f;

            Debug.DrawRay(m_Hit.point, m_Hit.normal);
            return 1;
        }

        nAngle = 0;
        return 0;
    }

    // 换路计算排名
    public void m_Rank(float d)
    {
        // The first call records the ground object and zeroes every counter. Later, when the
        // object's name changes, the distance between the two objects' positions is added to the
        // fixed part and the partial length restarts, e.g. pieces 20 apart add 20. It relies on
        // m_Hit still holding the ground hit from m_Forward.
        if (m_LastHit != null)
        {
            if (m_LastHit.name != m_Hit.transform.name)
            {
                m_nFixedDistance += Vector3.Distance(m_Hit.transform.position, m_LastHit.position);
                m_LastHit = m_Hit.transform;
                m_nRoadCount++;
                m_nRankLength = 0;
            }

            m_nRankLength += d;
            m_nSceneDistance = m_nFixedDistance + m_nRankLength;
        }
        else
        {
            m_LastHit = m_Hit.transform;
            m_nRankLength = 0;
            m_nFixedDistance = 0;
            m_nSceneDistance = 0;
            m_nRoadCount = 0;
        }
    }

    // 前进
    public void m_Forward(float nTimeCount, float nHeight, bool bRotation, bool bIsRank)
    {
        // Makes at most two passes: if this frame's step would reach the waypoint, the index
        // advances and the loop retries toward the next one; otherwise the bike moves and returns.
        // Speed 20 at 0.05 s gives a step of 1, so a waypoint 0.6 away is consumed. If both passes
        // consume waypoints, the bike does not move this frame.
        for (int i = 0; i < 2; ++i)
        {
            Vector3 vSelfPos = m_Obj.transform.position;
            Vector3 vTargetPos = m_PathList[m_nCurrentPos];

            Vector3 vDir = vTargetPos - vSelfPos;
            float mag = vDir.magnitude;
            float nDis = nTimeCount * m_nCurrentSpeed * m_nSlow;
            
            if (mag < nDis || mag == 0)        // 取点
            {
                if (m_nRoadDir == 1)
                {
                    m_nCurrentPos++;
                    if (m_nCurrentPos >= m_PathList.Length) m_nCurrentPos = 0;
                }
                else if (m_nRoadDir == -1)
                {
                    m_nCurrentPos--;
                    if (m_nCurrentPos <= -1) m_nCurrentPos = m_PathList.Length - 1;
                }


                // The new heading faces the direction of the waypoint just passed, and the lerp
                // below turns toward it.
                m_TargetQuat = Quaternion.LookRotation(vDir);
            }
            else
            {
                if (bRotation)
                {
                    // Lerp factor is nTimeCount × 36.6, e.g. 0.02 s gives 0.732; at 1 or more the
                    // rotation snaps to the target.
                    m_Obj.transform.rotation = Quaternion.Lerp(m_Obj.transform.rotation, m_TargetQuat, nTimeCount * 36.6f);
                }

                // Moves exactly nDis along the unit direction, so d equals nDis.
                Vector3 vNextPos = vSelfPos + vDir / mag * nDis;
                float d = Vector3.Distance(vNextPos, m_Obj.transform.position);

                m_Obj.transform.position = vNextPos;

               
                vSelfPos = m_Obj.transform.position;
                collectPos.Set(vSelfPos.x, vSelfPos.y + 1.6f, vSelfPos.z); 
                // Only the child mesh is lifted to the ground height plus nHeight, while the root
                // keeps its y; ranking is updated only when ground is found.
                if (Physics.Raycast(collectPos, Vector3.down, out m_Hit, 100f, 1 << 8))
                {
                    m_SubObj.transform.position = new Vector3(m_Obj.transform.position.x, m_Hit.point.y + nHeight, m_Obj.transform.position.z);

                    if (bIsRank)
                    {
                        m_Rank(d);
                    }
                }

                return;
            }
        }
    }

    public int m_CheckRight()
    {
            // Casts 13 units to the right against layer 10. A hit farther than 0.8 × m_nIndex
            // returns 2, and any nearer hit also meets the second test and returns 1; no hit
            // returns -1. Index 2 gives a threshold of 1.6, so a hit at 3 returns 2 and one at 1
            // returns 1.
            if (Physics.Raycast(collectPos, m_Obj.transform.right, out m_Hit, 13f, 1 << 10))
            {
            if (m_Hit.distance > 0.8f * m_nIndex)
                {
                return 2;
                }
                else if (m_Hit.distance - 0.9f < 0.8f * m_nIndex)
                {
                return 1;
                }
            }

        return -1;
    }

    public bool m_ChangeToNone()
    {
        m_StateMachine.ChangeState(m_StateNone);
        return true;
	}
	
	public bool m_ChangeToCreate()
	{
        m_StateMachine.ChangeState(m_StateCreate);
        return true;
	}

    public void m_ChangeToIdle()
    {
        m_StateMachine.ChangeState(m_StateIdle);
    }

    public void m_ChangeToReset()
    {
        m_StateMachine.ChangeState(m_StateReset);
    }

    public void m_ChangeToStop()
    {
        // A second stop request is logged as an error instead of re-entering the Stop state.
        if (m_eStatus != AiMotoState.STATUS.STOP)
        {
            m_StateMachine.ChangeState(m_StateStop);
        }
        else
        {
            Debug.LogError("Ai摩托已经是停止状态");
        }
    }

	public void m_ChangeToWalk()
    {
        m_StateMachine.ChangeState(m_StateWalk);       
	}
	
	public void m_ChangeToJumpLeft()
    {
        // Ignored without logging while already in this jump or in HIT; the two jump methods below
        // follow the same rule.
        if (m_eStatus != AiMotoState.STATUS.JUMP_LEFT && m_eStatus != AiMotoState.STATUS.HIT)
        {
            m_StateMachine.ChangeState(m_StateJumpLeft);       
        }
        else
        {
        }
	}
	
	public void m_ChangeToJumpRight()
    {
        if (m_eStatus != AiMotoState.STATUS.JUMP_RIGHT && m_eStatus != AiMotoState.STATUS.HIT)
        {
            m_StateMachine.ChangeState(m_StateJumpRight);       
        }
        else
        {}
	}
	
	public void m_ChangeToJump()
    {
        if (m_eStatus != AiMotoState.STATUS.JUMP && m_eStatus != AiMotoState.STATUS.HIT )
        {
            m_StateMachine.ChangeState(m_StateJump);       
        }
        else
        {}
	}

    public void m_ChangeToReady()
    {
        m_StateMachine.ChangeState(m_StateReady);
    }
}
