/*
 * Runs one motorcycle race. The constructor builds the state objects and takes one stored weapon
 * item if the player has one. m_Create then builds the track from the selected level template: the
 * player's moto, lane paths, AI motos, track items, cars, death AI motos, skybox and lights. It
 * ends by switching the state machine to Create. Update is called with each frame's delta time and
 * drives the state machine. Outside CREATE and END it also ticks ranking, cars, death motos, the
 * missile and updatable items, and m_FollowCamera places the camera using the parameters that
 * m_SetCameraType last stored.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
public class Scene
{
    /// <summary>
    /// Velocity state for Mathf.SmoothDampAngle. Every camera mode and m_JumpCamera share this one
    /// value, so switching modes carries the current yaw velocity over to the new mode.
    /// </summary>
    private float yVelocity = 0.1f;
    private Client m_Client;
    private Camera m_Camera;
    //跟踪摄像机配置
    private float m_nSmooth;
    /// <summary>
    /// Distance of the camera behind or beside the moto. Camera mode 2 also changes it every frame,
    /// keeping it between 8 and 15.
    /// </summary>
    private float m_nDistance;
    private float m_nHaight;
    private float m_nAngle;
    /// <summary>
    /// Scene status. Update, the ranking pass and the guarded m_ChangeTo methods all read it to
    /// decide what to run.
    /// </summary>
    public SceneState.STATUS m_eStatus;
    public string m_strName;
    public StateMachine<Scene> m_StateMachine;
    public SceneState.None m_StateNone;
    public SceneState.Create m_StateCreate;
    public SceneState.Race m_StateRace;
    public SceneState.Slow m_StateSlow;
    public SceneState.Stop m_StateStop;
    public SceneState.End m_StateEnd;
    //Aimoto
    public RoadTemplate m_Template;
    public MyMoto m_MyMoto;
    /// <summary>
    /// Indexed by AI number. MotoRank.Index values other than MyMotoDefine.s_MYMOTO are positions
    /// in this array.
    /// </summary>
    public AiMoto[] m_MotoList;
    public List<Item> m_ItemList;
    /// <summary>
    /// Holds Item objects, cast back on read. Update ticks each of them every frame while the race
    /// is active.
    /// </summary>
    public ArrayList m_ItemUpdateList;
	public ArrayList m_GoldList;
    public ArrayList m_BreachList;
    public ArrayList m_BreachCarList;
    public ArrayList m_BreachAiMotoDeathList;
    public Item m_MissleItem;
    /// <summary>
    /// One counter per item manager entry plus one extra slot. m_Create zeroes all of them.
    /// </summary>
    public int[] m_MotoGetItems;
    public List<MotoRank> m_MotoRankList;
    /// <summary>
    /// Eight slots, all preset to 100 by the constructor.
    /// </summary>
    public int[] m_MotoEndRank;
    public Car[] m_CarList;
    public AiMotoDeath[] m_AiMotoDeathList;
    //Aimoto
 	//进入游戏初始化
    public Vector3[][] m_PathList = new Vector3[6][];
    //名次
    public int m_nRank;
    
    //游戏时间
    public float m_fCurrenTime;
	
	/// <summary>
	/// Stays 1.0 unless the constructor consumed a stored weapon item, in which case it takes that
	/// item type's attribute value.
	/// </summary>
	public float m_nGetWeapon;

    //最近几次的时间
    float m_nLastTime;

    private Color m_LightColor;
    
    public int m_nKill_Num;


    /// <summary>
    /// Side code used only by camera mode 1, where it selects a yaw offset.
    /// </summary>
    public int m_nDir;

    /// <summary>
    /// Camera mode that m_FollowCamera dispatches on, 0 to 5. m_SetCameraType with type 6 also
    /// stores 0, and type 7 keeps the current mode.
    /// </summary>
    public int m_nCameraType;
    //游戏中增加的导弹
    public int GameMissile;
    //游戏中增加的氮气
    public int m_nGameNitrogen;
    //比赛是否胜利
    public bool m_bWin;

    /// <summary>
    /// Seconds of RACE time on type-2 templates. This class only ever adds to it, so once it
    /// reaches 1 the side check runs on every frame.
    /// </summary>
    public float m_ThreePosTime;
    /// <summary>
    /// Timer between forward moves of death AI motos. It is reset after each move.
    /// </summary>
    float m_nMoveAiForwardTime;

    public bool m_bKOJustOnce;
    //实际加速的次数
    public int m_nAddSpeedCount;
    
    public Scene()
    {
			
        // Mode 0 touches neither m_Camera nor m_MyMoto, so it is safe to call here before m_Create
        // has assigned them. Modes 3 to 7 need both.
        m_SetCameraType(0);
        m_Client = Client.m_GetInstance();
        m_ItemUpdateList = new ArrayList();
		m_GoldList = new ArrayList();
        m_BreachList = new ArrayList();
        m_BreachCarList = new ArrayList();
        m_BreachAiMotoDeathList = new ArrayList();

        m_eStatus = SceneState.STATUS.NONE;
        m_StateMachine = new StateMachine<Scene>(this);
        m_StateNone = new SceneState.None(this);
        m_StateCreate = new SceneState.Create(this);
        m_StateRace = new SceneState.Race(this);
        m_StateSlow = new SceneState.Slow(this);
        m_StateStop = new SceneState.Stop(this);
        m_StateEnd = new SceneState.End(this);
        
        //摩托车获得的配件
        m_MotoGetItems = new int[m_Client.m_ItemManager.m_List.Count + 1];
        m_MotoRankList = new List<MotoRank>();

        m_MotoEndRank = new int[8];
        for (int i = 0; i < m_MotoEndRank.Length; i++)
        {
            // 100 is the starting value for every end-rank slot.
            m_MotoEndRank[i] = 100; ;
        }

       
        m_nRank = 0;
        
        //计算游戏时间
        m_fCurrenTime = 0;

		m_nGetWeapon = 1.0f;
		// Each Scene construction uses up one stored weapon item, if any exist, and saves the new
		// count straight away.
		if(m_Client.m_nPlayerBase.m_nItemsCount[(int)Comm.ITEMTYPE.TYPE_WEAPON] > 0)
		{
			m_nGetWeapon = Comm.ITEM_ATTRIBUTE[(int)Comm.ITEMTYPE.TYPE_WEAPON];
			--m_Client.m_nPlayerBase.m_nItemsCount[(int)Comm.ITEMTYPE.TYPE_WEAPON];
			m_Client.m_nPlayerBase.SaveItemCount();
		}

        // Default grey. m_Create replaces it when the template supplies colours.
        m_LightColor = new Color(0.2f, 0.2f, 0.2f, 1.0f);
        m_nKill_Num = 0;

        m_bWin = false;
    }
    
    public override string ToString()
    {
        return string.Format(" 场景 name = {0}, state = {1}", m_strName, m_eStatus);
    }
    /// <summary>
    /// Called once per frame with the elapsed time. The state machine always runs. Everything after
    /// it relies on m_Create having built the car and death-moto arrays.
    /// </summary>
    public void Update(float nTime)
    {
        //通过FSM执行
        m_StateMachine.Update(nTime);
                
        if (m_eStatus != SceneState.STATUS.END && m_eStatus != SceneState.STATUS.CREATE)
        {
            // The rank and scene info refresh at most every 0.16 s, not every frame. Any time over
            // the threshold is thrown away when the timer resets to 0.
            m_nLastTime += nTime;
            if (m_nLastTime >= 0.16f)
            {
                m_MotoCurrentRank();
                m_Client.m_SceneWin.m_UpdateSceneInfo();
                m_nLastTime = 0;
                
            }
            m_fCurrenTime += nTime;
			
            for (int i = 0; i < m_CarList.Length; i++)
            {
                m_CarList[i].Update(nTime);
            }
            for (int i = 0; i < m_AiMotoDeathList.Length; i++)
            {
                m_AiMotoDeathList[i].Update(nTime);
            }
        	// The death-moto behaviours below apply only in RACE status on templates of type 2.
        	if (m_eStatus == SceneState.STATUS.RACE && m_Template.m_nType == 2)
            {
                m_ThreePosTime += nTime;
                if (m_ThreePosTime >= 1.0f)
                {
                     // Checks both sides, 0 and 1. Each side whose m_GetThreePos reports 0 asks
                     // for a death moto to come alongside on that side.
                     for (int j = 0; j < 2; j++)
                     {
                         if (m_MyMoto.m_GetThreePos(j) == 0)
                         {
                        
                             m_SetAiMotoDeathFollow(j);
                         }
                     }
                }
                
                // Death motos start being moved forward after 10 − 1.5 × moto index seconds: index
                // 1 after 8.5 s, 2 after 7 s, 3 after 5.5 s. Index 0 never gets this. An index
                // above 3 passes this check but matches no branch below, so only the timer
                // advances.
                if (m_Client.m_nPlayerBase.m_nCurrentMotoIndex >= 1 && m_fCurrenTime > 10.0f - m_Client.m_nPlayerBase.m_nCurrentMotoIndex*1.5f)
                {
                    m_nMoveAiForwardTime += nTime;
                    // Higher moto indices move death motos more often: every 0.5 s, 0.2 s or 0.1
                    // s.
                    if (m_Client.m_nPlayerBase.m_nCurrentMotoIndex == 1)
                    {
                        if (m_nMoveAiForwardTime >= 0.5f)
                        {
                            m_MoveDeathAiMotoForward();
                            m_nMoveAiForwardTime = 0;
                        }
                    }
                    else if (m_Client.m_nPlayerBase.m_nCurrentMotoIndex == 2)
                    {
                        if (m_nMoveAiForwardTime >= 0.2f)
                        {
                            m_MoveDeathAiMotoForward();
                            m_nMoveAiForwardTime = 0;
                        }
                    }
                    else if (m_Client.m_nPlayerBase.m_nCurrentMotoIndex == 3)
                    {
                        if (m_nMoveAiForwardTime >= 0.1f)
                        {
                            m_MoveDeathAiMotoForward();
                            m_nMoveAiForwardTime = 0;
                        }
                    }
                   
                }
            }
         
            if (m_MissleItem != null)
            {
                m_MissleItem.Update(nTime);
            }
       
            Item tempItem = null;
            // Count is re-read on every pass, so the loop covers entries added to the list by
            // earlier Update calls in the same pass.
            for (int i = 0; i < m_ItemUpdateList.Count; i++)
            {
                 tempItem = (Item)m_ItemUpdateList[i];
                 tempItem.Update(nTime);

      
               }
        
        }
    }
    //摄像机跟随摩托车
    public void m_FollowCamera()
    {
        if (m_nCameraType == 0)
        {
            float  fov = m_Camera.fieldOfView;
            // Mode 0 is a chase camera. Yaw eases toward the moto's yaw and pitch is fixed at
            // m_nAngle. The position is then set directly to the moto's sub-object, plus the
            // height, plus m_nDistance along the camera's backward axis. Because of this the
            // camera only lags in yaw, never in position.
            float wantedRotationAngle = Mathf.SmoothDampAngle(m_Camera.transform.eulerAngles.y, m_MyMoto.m_Obj.transform.eulerAngles.y, ref yVelocity, m_nSmooth);
            m_Camera.transform.eulerAngles = new Vector3(m_nAngle, wantedRotationAngle, 0);
            Vector3 rdir = m_Camera.transform.rotation * -Vector3.forward;
            m_Camera.transform.position = m_MyMoto.m_SubObj.transform.position + new Vector3(0, m_nHaight, 0) + rdir * m_nDistance;
          
            // While any speed boost is on, the field of view widens by 1.2 per call up to 80.
            // Otherwise it narrows by 1 per call down to 60. The steps are per call rather than
            // per second, so how fast it changes depends on the frame rate.
            if (m_MyMoto.m_bNitrogenEnable || m_MyMoto.m_bAddSpeedArea || m_MyMoto.m_bBeginAddSpeedEnable)
            {
                fov += 1.2f;
                if (fov > 80)
                {
                    fov = 80;
                }
            }
            else
            {

                fov -= 1.0f;
                if (fov < 60)
                {
                    fov = 60;
                }
            }
        
            m_Camera.fieldOfView = fov;
        }
        else if (m_nCameraType == 1)
        {
            float offsetAngle = 0.0f ;
            // Mode 1 orbits the moto at a fixed yaw offset. m_nDir 1 gives −90, 2 gives −150, 3
            // gives 90 and 4 gives 150. Any other value gives 0, which makes it the same as the
            // chase camera.
            if(m_nDir == 1)
            {
                offsetAngle = -90.0f;
            }
            else if(m_nDir == 2)
            {
                 offsetAngle = -150.0f;
            }
            else if(m_nDir == 3)
            {
                offsetAngle = 90.0f;
            }
            else if(m_nDir == 4)
            {
                offsetAngle = 150.0f;
            }
             float wantedRotationAngle = Mathf.SmoothDampAngle(m_Camera.transform.eulerAngles.y, m_MyMoto.m_Obj.transform.eulerAngles.y + offsetAngle, ref yVelocity, m_nSmooth);
            m_Camera.transform.eulerAngles = new Vector3(m_nAngle, wantedRotationAngle, 0);
            Vector3 rdir = m_Camera.transform.rotation * -Vector3.forward;
            m_Camera.transform.position = m_MyMoto.m_SubObj.transform.position + new Vector3(0, m_nHaight, 0) + rdir * m_nDistance;
         

        }
        else if (m_nCameraType == 2)
        {
            // Mode 2 is a side-scrolling view. It stays at x = 100 and follows only the moto's z,
            // looking along +z when the template's direction is 1 and along −z otherwise.
            if (m_Template.m_nDir == 1)
            {
                m_Camera.transform.eulerAngles = new Vector3(m_nAngle, 0, 0);
                m_Camera.transform.position = new Vector3(100, m_nHaight, m_MyMoto.m_SubObj.transform.position.z - m_nDistance);
            }
            else
            {
                 m_Camera.transform.eulerAngles = new Vector3(m_nAngle, -180, 0);
                 m_Camera.transform.position = new Vector3(100, m_nHaight, m_MyMoto.m_SubObj.transform.position.z + m_nDistance);
            }
            // The distance is updated after the position has been set, so each change shows on the
            // next call. It grows by 0.15 per call up to 15 while boosting and shrinks back to 8
            // otherwise.
            if (m_MyMoto.m_bNitrogenEnable || m_MyMoto.m_bAddSpeedArea || m_MyMoto.m_bBeginAddSpeedEnable)
            {
                m_nDistance += 0.15f;
                if (m_nDistance > 15)
                {
                    m_nDistance = 15;
                }
            }
            else
            {

                m_nDistance -= 0.15f;
                if (m_nDistance < 8)
                {
                    m_nDistance = 8;
                }
            }

        }
        else if (m_nCameraType == 3)
        {
            // Mode 3 aims 180° from the moto's yaw, so the camera looks back at the rider. The
            // position is lerped with factor 0.9 × deltaTime, so it closes in gradually from where
            // m_SetCameraType placed it.
            float wantedRotationAngle = Mathf.SmoothDampAngle(m_Camera.transform.eulerAngles.y, m_MyMoto.m_Obj.transform.eulerAngles.y - 180, ref yVelocity, m_nSmooth);
            m_Camera.transform.eulerAngles = new Vector3(m_nAngle, wantedRotationAngle, 0);
            Vector3 rdir = m_Camera.transform.rotation * Vector3.back;
            m_Camera.transform.position = Vector3.Lerp(m_Camera.transform.position, m_MyMoto.m_SubObj.transform.position + new Vector3(0, m_nHaight, 0) + rdir * m_nDistance, 0.9f * Time.deltaTime);
        }
        else if (m_nCameraType == 4)
        {
            // Mode 4 targets a yaw 280° behind the moto's. m_SetCameraType starts it at −220, so
            // the camera sweeps round with the slow 0.8 s damping.
            float wantedRotationAngle = Mathf.SmoothDampAngle(m_Camera.transform.eulerAngles.y, m_MyMoto.m_Obj.transform.eulerAngles.y - 280, ref yVelocity, m_nSmooth);
            m_Camera.transform.eulerAngles = new Vector3(m_nAngle, wantedRotationAngle, 0);
            Vector3 rdir = m_Camera.transform.rotation * Vector3.back;
            m_Camera.transform.position = m_MyMoto.m_SubObj.transform.position + new Vector3(0, m_nHaight, 0) + rdir * m_nDistance;
        }
        else if(m_nCameraType == 5)
        {
            float wantedRotationAngle = Mathf.SmoothDampAngle(m_Camera.transform.eulerAngles.y, m_MyMoto.m_Obj.transform.eulerAngles.y, ref yVelocity, m_nSmooth);
            m_Camera.transform.eulerAngles = new Vector3(m_nAngle, wantedRotationAngle, 0);
            Vector3 rdir = m_Camera.transform.rotation * Vector3.back;

            // Mode 5 is a chase camera whose position moves at most 5 units per second toward its
            // target instead of snapping there.
            m_Camera.transform.position = Vector3.MoveTowards(m_Camera.transform.position, m_MyMoto.m_SubObj.transform.position + new Vector3(0, m_nHaight, 0) + rdir * m_nDistance, 5.0f*Time.deltaTime);

        }
        
    }

    //设置摄像机类型
    public void m_SetCameraType(int type, int dir = 0)
    {
        if (type == 0)
        {
            m_nCameraType = 0;
            m_nSmooth = 0.3f;
            m_nDistance = 6.5f;
            m_nHaight = 2.2f;
            m_nAngle = 10;
        }

        else if (type == 1)
        {
            m_nCameraType = 1;
            m_nDir = dir;
            m_nSmooth = 0.6f;
            m_nDistance = 5.0f;
            m_nHaight = 2.2f;
            m_nAngle = 10;

        }
        else if (type == 2)
        {
            m_nCameraType = 2;
            m_nSmooth = 0.3f;
            m_nDistance = 8.0f;
            m_nHaight = 5.0f;
            m_nAngle = 10;

        }

        else if (type == 3)
        {
            m_nCameraType = 3;
            m_nSmooth = 0.3f;
            m_nDistance = 5;
            m_nHaight = 2;
            m_nAngle = 0;

            // Starts both back offsets along the camera's backward axis: 5 from rdir and 8 from
            // ldir, 13 units behind in total. m_FollowCamera mode 3 then eases this in to 5 units.
            m_Camera.transform.eulerAngles = new Vector3(m_nAngle, m_MyMoto.m_Obj.transform.eulerAngles.y - 180, 0);
            Vector3 rdir = m_Camera.transform.rotation * Vector3.back;
            Vector3 ldir = m_Camera.transform.rotation * new Vector3(0.0f, 0.0f, -8);
            m_Camera.transform.position = m_MyMoto.m_SubObj.transform.position + new Vector3(0, m_nHaight, 0) + rdir * m_nDistance + ldir;
        }
        else if (type == 4)
        {
            m_nCameraType = 4;
            m_nSmooth = 0.8f;
            m_nDistance = 5;
            m_nHaight = 2;
            m_nAngle = 0;

            m_Camera.transform.eulerAngles = new Vector3(m_nAngle, m_MyMoto.m_Obj.transform.eulerAngles.y - 220, 0);
            Vector3 rdir = m_Camera.transform.rotation * Vector3.back;
            m_Camera.transform.position = m_MyMoto.m_SubObj.transform.position + new Vector3(0, m_nHaight, 0) + rdir * m_nDistance;
        }
        else if (type == 5)
        {
            m_nCameraType = 5;
            m_nSmooth = 0.3f;
            m_nDistance = 6.5f;
            m_nHaight = 2.2f;
            m_nAngle = 10;

            m_Camera.transform.eulerAngles = new Vector3(m_nAngle, m_MyMoto.m_Obj.transform.eulerAngles.y, 0);
            Vector3 rdir = m_Camera.transform.rotation * Vector3.back;
            // Starts 6.5 + 5 = 11.5 units back. The 5 units/s MoveTowards in mode 5 then pulls the
            // camera in to 6.5 units over about one second.
            Vector3 ldir = m_Camera.transform.rotation * new Vector3(0.0f, 0.0f, -5);
            m_Camera.transform.position = m_MyMoto.m_SubObj.transform.position + new Vector3(0, m_nHaight, 0) + rdir * m_nDistance + ldir;
        }
        else if (type == 6)
        {
            // Type 6 reuses chase mode 0 but snaps the yaw and position at once instead of easing
            // in from the camera's old pose.
            m_nCameraType = 0;
            m_nSmooth = 0.3f;
            m_nDistance = 6.5f;
            m_nHaight = 2.2f;
            m_nAngle = 10;
            
            m_Camera.transform.eulerAngles = new Vector3(m_nAngle, m_MyMoto.m_Obj.transform.eulerAngles.y, 0);
            Vector3 rdir = m_Camera.transform.rotation * -Vector3.forward;
            m_Camera.transform.position = m_MyMoto.m_SubObj.transform.position + new Vector3(0, m_nHaight, 0) + rdir * m_nDistance;
        }
        else if (type == 7)
        {

            m_nDistance = 6.5f;
            m_nHaight = 2.2f;
            m_nAngle = 10;

            // Type 7 frames the start point instead of the moto. The template's m_nBrith_Pos gives
            // x as [0], z as [1] and yaw as [2], and the base height is fixed at 0.6.
            // m_nCameraType and m_nSmooth are left unchanged.
            m_Camera.transform.eulerAngles = new Vector3(m_nAngle, m_Template.m_nBrith_Pos[2], 0);
            Vector3 rdir = m_Camera.transform.rotation * -Vector3.forward;
            m_Camera.transform.position = new Vector3(m_Template.m_nBrith_Pos[0], 0.6f, m_Template.m_nBrith_Pos[1]) + new Vector3(0, m_nHaight, 0) + rdir * m_nDistance;
        }
        
    }


  	//计算名次
    public int m_MotoCurrentRank()
    {
    
        if(m_eStatus == SceneState.STATUS.CREATE || m_eStatus == SceneState.STATUS.END)
        {
            return 0;
        }
		if(m_Template.m_nType == 1)
		{
			//首先计算所有对手距离目标距离
			m_MotoRankList.Clear();
			//遍历所有对手
			for (int i = 0; i < m_MotoList.Length; i++)
			{
				// Entries keep the AI array index, so ranks can be written back to the AI motos
				// after sorting.
				MotoRank motoRank = new MotoRank(i, m_MotoList[i].m_nSceneDistance);
				m_MotoRankList.Add(motoRank);
			}

			//自己
			MotoRank myRank = new MotoRank(MyMotoDefine.s_MYMOTO, m_MyMoto.m_nSceneDistance);
			
			m_MotoRankList.Add(myRank);
			
			//排序
			m_MotoRankList.Sort((MotoRank m1, MotoRank m2) => {
				// Sorts by distance, largest first, so list position + 1 is the rank. List.Sort is
				// not stable, so motos with equal distances may swap order between passes.
				return m2.Distance.CompareTo(m1.Distance);
			});
			m_nRank = 0;
			MotoRank tempMyRank = null;
			for (int i = 0; i < m_MotoRankList.Count; i++)
			{
				if (m_MotoRankList[i].Index == MyMotoDefine.s_MYMOTO)
				{
					tempMyRank = m_MotoRankList[i];
					// The player is always added to the list, so this always sets m_nRank and
					// tempMyRank. The else branch below therefore never sees a null tempMyRank.
					m_nRank = i + 1;
				}
				else
				{

					AiMoto aiMoto = m_MotoList[m_MotoRankList[i].Index];
					aiMoto.m_nRank = i + 1;
				}
			}
			

			if (m_nRank == 1)
			{
				//让最后的几个摩托车加速
				int nNum = m_Client.m_Random.Next(1, 4);
				for (int i = 1; i <= nNum && i < m_MotoRankList.Count; i++)
				{
					MotoRank motoRank = m_MotoRankList[m_MotoRankList.Count - i];
					AiMoto aiMoto = m_MotoList[motoRank.Index];
					aiMoto.m_SpeedFlag((int)SceneDefine.SPEED_TYPE.TYPE_AIMOTO_SPEED_UP);
				}
				
			}
			else
			{
				for (int i = 0; i < m_MotoRankList.Count; i++)
				{
					MotoRank motoRank = m_MotoRankList[i];
					if (motoRank.Index != MyMotoDefine.s_MYMOTO)
					{
						AiMoto aiMoto = m_MotoList[motoRank.Index];
						// Example with the player at 300: an AI at 360 (more than 50 ahead) slows
						// down and an AI at 270 (more than 20 behind) speeds up. An AI at 290,
						// ranked behind, goes back to normal. An AI at 330, ahead but within 50,
						// gets no call and keeps its previous flag.
						if (motoRank.Distance - 50.0f > tempMyRank.Distance)
						{
							aiMoto.m_SpeedFlag((int)SceneDefine.SPEED_TYPE.TYPE_AIMOTO_SPEED_DOWN);
						}
						else if (motoRank.Distance + 20.0f < tempMyRank.Distance)
						{
							aiMoto.m_SpeedFlag((int)SceneDefine.SPEED_TYPE.TYPE_AIMOTO_SPEED_UP);
						}
						else if (aiMoto.m_nRank > m_nRank)
						{
							aiMoto.m_SpeedFlag((int)SceneDefine.SPEED_TYPE.TYPE_AIMOTO_SPEED_NOMAL);
						}
						
					}


				}
			}

			if (m_nRank == 0)
			{
				Debug.LogError("没有找到名次!nRank = 0");
			}
		}

        return m_nRank;
    }

    /// <summary>
    /// Logs each entry from the last ranking pass: index, distance, speed and road count. The
    /// result is only as fresh as the last m_MotoCurrentRank call.
    /// </summary>
    public void m_DebugPrint()
    {
        string strPrint = string.Empty;
        for (int i = 0; i < m_MotoRankList.Count; i++)
        {
            MotoRank motoRank = m_MotoRankList[i];
            string strTemp = strPrint;
            strPrint = strTemp + "[index = " + motoRank.Index + ", distance = " + motoRank.Distance + ", ";
            if (motoRank.Index != MyMotoDefine.s_MYMOTO)
            {
                strTemp = strPrint;
                strPrint = strTemp + m_MotoList[motoRank.Index].m_nSpeed + ", count = " + m_MotoList[motoRank.Index].m_nRoadCount + "]";
            }
            else
            {
                strTemp = strPrint;
                strPrint = strTemp + m_MyMoto.m_nSpeed + ", count = " + m_MyMoto.m_nRoadCount + "]";
            }

        }
        Debug.LogWarning("排名: " + strPrint); 
    }

    //当过轮胎的时候,相机偏移
    public void m_JumpCamera(float height, float fieldOfView)
    {
        // Places the camera like chase mode 0, then narrows the field of view by 15 for each 2.5
        // units of height. For example, height 1 and a base of 70 gives 70 − 0.4 × 15 = 64.
        float heightScale = height /2.5f;
        float wantedRotationAngle = Mathf.SmoothDampAngle(m_Camera.transform.eulerAngles.y, m_MyMoto.m_Obj.transform.eulerAngles.y, ref yVelocity, m_nSmooth);
        m_Camera.transform.eulerAngles = new Vector3(m_nAngle, wantedRotationAngle, 0);
        Vector3 rdir = m_Camera.transform.rotation * -Vector3.forward;
        m_Camera.transform.position = m_MyMoto.m_SubObj.transform.position + new Vector3(0, m_nHaight, 0) + rdir * m_nDistance;
		m_Camera.fieldOfView = fieldOfView - heightScale * 15.0f;

    }
    //创建场景
    public bool m_Create()
    {

        //获得摄像机
        m_Camera = m_Client.m_Camera;
        
        m_Template = m_Client.m_nPlayerBase.m_lLevelItems[m_Client.m_nPlayerBase.m_nChangerMapIndex].m_nTemplate;
        
        //对手摩托车
        m_MotoRankList.Clear();
        m_nRank = 0;
     
        for (int i = 0; i < m_MotoGetItems.Length; i++)
        {
            m_MotoGetItems[i] = 0;
        }

        //我的摩托车车
        m_MyMoto = new MyMoto();
        m_MyMoto.m_Create();
        
        // Fills only the first four of the six path slots. Each comes from an iTweenPath named
        // Map{mapid}_{lanepathid}_Path{n} and is passed through PathHelper.PathList with 8.
        for (int j = 0; j < 4; j++)
        {
            string path = "Map" + m_Template.m_nMapid + "_" + m_Template.m_nLanepathid + "_Path" + (j + 1).ToString();
            Vector3[] lLevelRoadPath = iTweenPath.GetPath(path);
            m_PathList[j] = PathHelper.PathList(lLevelRoadPath, 8);
        }

        m_MissleItem = null;

        int motoLen = m_Template.m_nAimoto_List.Length;

        //场景初始化
        m_MotoList = new AiMoto[motoLen];
        for (int i = 0; i < m_MotoList.Length; i++)
        {
             
            m_MotoList[i] = new AiMoto(i, this);
            m_MotoList[i].m_Create();
            m_MotoList[i].m_nSceneDistance = 0.0f;

        }
        			
        m_ItemUpdateList.Clear();
		m_GoldList.Clear();
        m_BreachList.Clear();
        m_BreachCarList.Clear();
        m_BreachAiMotoDeathList.Clear();

        //赛道道具
        m_ItemList = new List<Item>();
		int nItem = 0;
        // The m_nItem_List.Length check runs first, so reading index 0 is safe. If the first entry
        // is empty, no item paths are loaded at all.
        for (int i = 0; i < m_Template.m_nItem_List.Length && m_Template.m_nItem_List[0].Length > 0; i++)
        {
            //装载预制
            string path = "Perfabs/Map" + m_Template.m_nMapid + "_" + m_Template.m_nItempathid + "_Item" + (i + 1).ToString();
            GameObject ItemPrefab = Resources.Load(path) as GameObject;
            GameObject ItemParent = MonoBehaviour.Instantiate(ItemPrefab) as GameObject;
            ItemParent.name = "ItemPath" + (i + 1).ToString();
            ItemParent.transform.parent = m_Client.m_MapObj.transform;

            //读取到路点信息
            string pathItem = "Map" + m_Template.m_nMapid + "_" + m_Template.m_nItempathid + "_Item" + (i + 1).ToString();
            Vector3[] lLevelItemPath = iTweenPath.GetPath(pathItem);
            int[] lLevelItemId = iTweenPath.GetItemIds(pathItem);

            // A path whose point count and item id count differ is logged and skipped as a whole.
            // Its prefab has already been instantiated by then.
            if (lLevelItemPath.Length != lLevelItemId.Length)
            {
                Debug.LogError("道具配置错误, Map" + m_Template.m_nMapid + "_" + m_Template.m_nItempathid + "_Item" + (i + 1).ToString());
                continue;
            }
            float[] fRotate = null;
            for (int j = 0; j < lLevelItemPath.Length; j++)
            {
                // Ids of 0 or below mark points with no item. Id 24 is also skipped when the SDK
                // reports a popup order of 0.
                if (lLevelItemId[j] > 0)
                {
                    if (lLevelItemId[j] == 24 && m_Client.m_RunSdk.GetPopupOrder() == 0)
                    {
                        continue;
                    }
				
                    // Adds a placeholder and then fills it, so nItem always equals the index of
                    // the new item.
                    m_ItemList.Add(null);
                    m_ItemList[nItem] = new Item();
                    try
                    {
                        m_ItemList[nItem].m_Create(nItem, lLevelItemId[j], lLevelItemPath[j], fRotate);
                    }
                    catch (System.IndexOutOfRangeException e)
                    {
                        // If m_Create throws an out-of-range error, the Item stays in the list and
                        // nItem still advances, so later indices stay in line.
                        Debug.LogError("nPos = " + nItem + ", PathPos = " + j + ", i = " + i + ", j = " + j + ",error=" +e);
                    }
                    nItem++;
                }
            }
        }

        //<道路
        //路上的砖头
        int carLen = m_Template.m_nCar_List.Length;
        m_CarList = new Car[carLen];
        for (int i = 0; i < m_CarList.Length; i++)
        {
            m_CarList[i] = new Car(i, this);
            m_CarList[i].m_Create();
        }
        

        int aimotoDeathLen = m_Template.m_nAimotodeath_List.Length;
        m_AiMotoDeathList = new AiMotoDeath[aimotoDeathLen];
        for (int i = 0; i < m_AiMotoDeathList.Length; i++)
        {
        
            m_AiMotoDeathList[i] = new AiMotoDeath(i, this);
            m_AiMotoDeathList[i].m_Create();
        }
        //天空盒
        Material skyboxMaterial = Resources.Load("Skybox/" + m_Template.m_strMapskybox) as Material;
        Skybox skybox = m_Camera.GetComponent<Skybox>();
        // The skybox only changes if the camera has a Skybox component. Otherwise an error is
        // logged and the race goes on.
        if (skybox != null)
        {
            skybox.material = skyboxMaterial;
        }
        else
        {
            Debug.LogError("Mapskybox is error !!!!!!!!!");
        }

        // Template colours use a 0–255 scale and are divided by 255; for example, 51 becomes 0.2.
        // Each light setting is applied only when its array has exactly 4 (colour) or 3 (rotation)
        // entries. RenderSettings is global, so otherwise the previous values stay.
        if (m_Template.m_nAmbientlightcolor.Length == 4)
        {
            //环境光
            m_LightColor = new Color(m_Template.m_nAmbientlightcolor[0] / 255.0f, m_Template.m_nAmbientlightcolor[1] / 255.0f, m_Template.m_nAmbientlightcolor[2] / 255.0f, m_Template.m_nAmbientlightcolor[3] / 255.0f);
            RenderSettings.ambientLight = m_LightColor;
        }
        if (m_Template.m_nDirectionallightcolor.Length == 4)
        {
            //方向光
            m_LightColor = new Color(m_Template.m_nDirectionallightcolor[0] / 255.0f, m_Template.m_nDirectionallightcolor[1] / 255.0f, m_Template.m_nDirectionallightcolor[2] / 255.0f, m_Template.m_nDirectionallightcolor[3] / 255.0f);
            m_Client.m_DirectionalLight.color = m_LightColor;
        }
        if (m_Template.m_nDirectionallightrotation.Length == 3)
        {
            Vector3 tempVec = new Vector3(m_Template.m_nDirectionallightrotation[0], m_Template.m_nDirectionallightrotation[1],
                                       m_Template.m_nDirectionallightrotation[2]);
            m_Client.m_DirectionalLight.transform.eulerAngles = tempVec;
        }

        m_nKill_Num = 0;
        GameMissile = 0;
        m_nGameNitrogen = 0;
        m_bKOJustOnce = false;

        SoundManger.m_playMusic(Comm.SOUND_SCENEBG, true, 0.3f);
        SoundManger.m_playAnotherMusic(Comm.SOUND_BEGIN, true, 0.5f);

        Client.m_GetInstance().m_DialogWin.m_SetIndex(0);

        // Enters the Create state before the road length helper is initialised from the template.
        m_ChangeToCreate();

        GetRoadLenght.Instance().m_Init(m_Template);
        return true;
    }
    public void Release()
    {
    }

    //增加导弹
    public void m_CreateMissle()
    {
        if (m_MissleItem == null)
        {
            m_SetMissileCount(-1);
		    SoundManger.m_playOneShot(Comm.SOUND_MissileAttack,0.5f);
            m_MissleItem = new Item();
            Vector3 tempEffectStartPos = m_MyMoto.m_MotoWeapon2.transform.position;
            m_MissleItem.m_Create(99, 15/*导弹id*/, tempEffectStartPos, null);
        }

    }
    //设置增加导弹
    public void m_SetMissileCount(int value)
    {
        GameMissile += value;
        if (GameMissile < 0)
        {
            GameMissile = 0;
            m_Client.m_nPlayerBase.m_nItemsCount[(int)Comm.ITEMTYPE.TYPE_MISSILE] += value;
            m_Client.m_nPlayerBase.SaveItemCount();
        }

        m_Client.m_SceneWin.m_ShowMissileCount();
    }

    //设置增加氮气
    public void m_SetNitrogenCount(int value, int type = 0)
    {
        if (type == 0)
        {
            m_nGameNitrogen += value;
            if (m_nGameNitrogen < 0)
            {
                m_nGameNitrogen = 0;
                m_Client.m_nPlayerBase.m_nItemsCount[(int)Comm.ITEMTYPE.TYPE_NITROGEN] += value;
                m_Client.m_nPlayerBase.SaveItemCount();
            }
        }
        else
        {
            m_Client.m_nPlayerBase.m_nItemsCount[(int)Comm.ITEMTYPE.TYPE_NITROGEN] += value;
            m_Client.m_nPlayerBase.SaveItemCount();
        }

        m_Client.m_SceneWin.m_ShowNitrogenCount();
    }

    //对手摩托车跟随
    void m_SetAiMotoDeathFollow(int dir)
    {
        Vector3 fromMyToMonster = Vector3.zero;
        Vector3 myright = m_MyMoto.m_Obj.transform.right;
        Vector3 myleft = -m_MyMoto.m_Obj.transform.right;
        Vector3 myback = -m_MyMoto.m_Obj.transform.forward;
        for (int i = 0; i < m_AiMotoDeathList.Length; i++)
        {
            fromMyToMonster = m_AiMotoDeathList[i].m_Obj.transform.position - m_MyMoto.m_Obj.transform.position;
            if (fromMyToMonster.sqrMagnitude >= 25.0f && fromMyToMonster.sqrMagnitude <= 225.0f)
            {
                float rightValue = Vector3.Dot(fromMyToMonster.normalized, myright);
                float leftValue = Vector3.Dot(fromMyToMonster.normalized, myleft);

                float backValue = Vector3.Dot(fromMyToMonster.normalized, myback);
                if (backValue > 0)
                {
                    if (dir == 1)
                    {
                        if (rightValue > 0)
                        {
                            m_AiMotoDeathList[i].m_SetFollow((int)SceneDefine.SCENEVALUE.RIGHTPOS, (int)SceneDefine.SCENEVALUE.MYRIGHTPOS);
                            m_MyMoto.m_SetThreePos((int)SceneDefine.SCENEVALUE.MYRIGHTPOS, (int)SceneDefine.SCENEVALUE.RIGHTPOS);
                            m_AiMotoDeathList[i].m_ChangeToFollow();
                            break;
                        }
                    }
                    else if (dir == 0)
                    {
                        if (leftValue > 0)
                        {
                            m_AiMotoDeathList[i].m_SetFollow((int)SceneDefine.SCENEVALUE.RIGHTPOS, (int)SceneDefine.SCENEVALUE.MYLEFTPOS);
                            m_MyMoto.m_SetThreePos(0, (int)SceneDefine.SCENEVALUE.RIGHTPOS);
                            m_AiMotoDeathList[i].m_ChangeToFollow();
                            break;
                        }
                    }
                }

            }
        }
    }

    /// <summary>
    /// Teleports death motos that have fallen behind to a point further along their own path. A
    /// moto qualifies if it is 4 to 20 units away, not following, not in DEATH or RESET status, and
    /// more than 100° off the player's facing.
    /// </summary>
    void m_MoveDeathAiMotoForward()
    {
        Vector3 fromMyToMonster = Vector3.zero;
        float angle = 0.0f;
        int distance =  PkRoadDefine.POINT_DISTRANCE_20;
        AiMotoDeath tempAiMotoDeath;
        for (int i = 0; i < m_AiMotoDeathList.Length; i++)
        {
            tempAiMotoDeath = m_AiMotoDeathList[i];
            fromMyToMonster = tempAiMotoDeath.m_Obj.transform.position - m_MyMoto.m_Obj.transform.position;
            if (fromMyToMonster.sqrMagnitude >= 16.0f && fromMyToMonster.sqrMagnitude <= 400.0f)
            {
                if(tempAiMotoDeath.m_nFollow != 0 || tempAiMotoDeath.m_eStatus == AiMotoDeathState.STATUS.DEATH || tempAiMotoDeath.m_eStatus == AiMotoDeathState.STATUS.RESET)
                {
                    continue;
                }
                angle = Mathf.Acos(Vector3.Dot(fromMyToMonster.normalized, m_MyMoto.m_Obj.transform.forward)) * Mathf.Rad2Deg;
                if (angle > 100.0f)
                {
                    // Faster player speeds give a wider random jump. Up to 43 uses 15–20; 43 to 45
                    // uses 20–30; 45 to 47 uses 20–35; 47 to 49 uses 20–40; above 49 uses 20–45.
                    // The int Random.Range never returns its upper bound.
                    if (m_MyMoto.m_nSpeed <= 43.0f)
                    {
                        distance = UnityEngine.Random.Range(PkRoadDefine.POINT_DISTRANCE_15, PkRoadDefine.POINT_DISTRANCE_20);
                    }
                    else if (m_MyMoto.m_nSpeed > 43.0f && m_MyMoto.m_nSpeed <= 45.0f)
                    {
                        distance = UnityEngine.Random.Range(PkRoadDefine.POINT_DISTRANCE_20, PkRoadDefine.POINT_DISTRANCE_30);
                    }
                    else if (m_MyMoto.m_nSpeed > 45.0f && m_MyMoto.m_nSpeed <= 47.0f)
                    {
                        distance = UnityEngine.Random.Range(PkRoadDefine.POINT_DISTRANCE_20, PkRoadDefine.POINT_DISTRANCE_35);
                    }
                    else if (m_MyMoto.m_nSpeed > 47.0f && m_MyMoto.m_nSpeed <= 49.0f)
                    {
                        distance = UnityEngine.Random.Range(PkRoadDefine.POINT_DISTRANCE_20, PkRoadDefine.POINT_DISTRANCE_40);
                    }
                    else
                    {
                        distance = UnityEngine.Random.Range(PkRoadDefine.POINT_DISTRANCE_20, PkRoadDefine.POINT_DISTRANCE_45);
                    }


                    tempAiMotoDeath.m_nCurrentPos = tempAiMotoDeath.m_GetNearestPosFromPath(tempAiMotoDeath.m_Obj.transform.position);
                    tempAiMotoDeath.m_nCurrentPos += distance;
                    // A jump past the end of the path restarts the moto at point 0, not at the
                    // leftover offset. The rotation is then cleared.
                    if (tempAiMotoDeath.m_nCurrentPos >= tempAiMotoDeath.m_PathList.Length)
                    {
                        tempAiMotoDeath.m_nCurrentPos = 0;
                    }
                    tempAiMotoDeath.m_Obj.transform.position = tempAiMotoDeath.m_PathList[tempAiMotoDeath.m_nCurrentPos];
                    tempAiMotoDeath.m_Obj.transform.localEulerAngles = new Vector3(0, 0, 0);
                }
            }
        }
    }
    
    //FSM转换
    public bool m_ChangeToNone()
    {
       
        // None and Create always re-enter their state. The other transitions below skip the change
        // when m_eStatus already matches.
        m_StateMachine.ChangeState(m_StateNone);
        
        return true;
    }
    public bool m_ChangeToCreate()
    {
       
        m_StateMachine.ChangeState(m_StateCreate);
        
        return true;
    }
    public void m_ChangeToRace()
    {
  
        if (m_eStatus != SceneState.STATUS.RACE)
        {
            m_StateMachine.ChangeState(m_StateRace);
        }
        
    }
    public void m_ChangeToSlow()
    {
        
        if (m_eStatus != SceneState.STATUS.SLOW)
        {
            m_StateMachine.ChangeState(m_StateSlow);
        }

    }
    public void m_ChangeToStop()
    {
       
        if (m_eStatus != SceneState.STATUS.STOP)
        {
            m_StateMachine.ChangeState(m_StateStop);
        }
    }
    public void m_ChangeToEnd()
    {
       
         
        if (m_eStatus != SceneState.STATUS.END)
        {
            m_StateMachine.ChangeState(m_StateEnd);
        }
   
    }
}
