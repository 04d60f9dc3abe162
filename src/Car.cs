/*
 * Drives one vehicle along a scene path. The constructor builds one reusable object per state.
 * m_Create loads the template, model, path, birth point and speed, then enters Create. Each Update
 * eases the current speed toward the target speed before ticking the state machine, whose Walk
 * state calls m_Forward to move along m_PathList. Speed requests through m_SpeedFlag are tracked
 * in m_nSpeedFlag, and finishing a speed-up lowers the scene's m_nAddSpeedCount.
 */
using System;
using System.IO;
using System.Runtime;
using System.Xml.Serialization;
using UnityEngine;


public class Car
{
    public int m_nIndex = 0;
    private Client m_Client;
    public SceneWin m_Win;
    public Scene m_Scene;
    public CarState.STATUS m_eStatus;
    public string m_strName;

    public StateMachine<Car> m_StateMachine;
    public CarState.None m_StateNone;
    public CarState.Create m_StateCreate;
    public CarState.Idle m_StateIdle;
    public CarState.Walk m_StateWalk;
    public CarState.Stop m_StateStop;
    public CarState.Death m_StateDeath;
    public CarState.Eject m_StateEject;

    public GameObject m_Obj;
    public float m_nSpeed=10.0f;
    public float m_nCurrentSpeed;
    public float m_nSlow = 1.0f;

    public Vector3[] m_PathList;
    public int m_nCurrentPos;
    public Quaternion m_TargetQuat;

    public ItemTemplate m_Template; //卡车template
    public int m_nRoadDir; //卡车路线方向
    private RoadTemplate m_RoadTemplate;
    public int m_nSpeedFlag; ///为1时，加速，为-1时,不能加速，为0时，加速和减速
    public Projectile m_Projectile;
    public float m_nHeight;
    private Vector3 collectPos = new Vector3();
    public RaycastHit m_Hit;

    /// <summary>
    /// The road template is read from the scene only here, so m_Create and m_SpeedFlag use the
    /// template the scene held at construction.
    /// </summary>
    public Car(int nIndex,Scene scene)
    {
        m_nIndex = nIndex;
        m_Scene = scene;
        m_Client = Client.m_GetInstance();
        m_Win = m_Client.m_SceneWin;
        m_eStatus = CarState.STATUS.NONE;
        
        m_StateMachine = new StateMachine<Car>(this);
        m_StateNone = new CarState.None(this);
        m_StateCreate = new CarState.Create(this);
        m_StateIdle = new CarState.Idle(this);
        m_StateWalk = new CarState.Walk(this);
        m_StateStop = new CarState.Stop(this);
        m_StateDeath = new CarState.Death(this);
        m_StateEject = new CarState.Eject(this);

        m_RoadTemplate = m_Scene.m_Template;
    }
    public override string ToString()
    {
        return string.Format(" 卡车 name = {0}, state = {1}", this.m_strName,this.m_eStatus);
    }
    public void Update(float nTime)
    {
        // Speed easing is skipped while in Create. Example: a current speed of 8, a target of 10
        // and a 0.5 s frame give 8.5. A step past 10 is clamped to 10, and a finished speed-up
        // (flag 1) decrements the scene's m_nAddSpeedCount once before the flag returns to 0.
        if (m_eStatus != CarState.STATUS.CREATE)
        {
            if (m_nCurrentSpeed < m_nSpeed)
            {
                m_nCurrentSpeed += 1.0f * nTime;
                if (m_nCurrentSpeed > m_nSpeed)
                {
                    m_nCurrentSpeed = m_nSpeed;
                    if (m_nSpeedFlag == 1) {
                        m_Scene.m_nAddSpeedCount--;
                    }
                    m_nSpeedFlag = 0;
                }
            }
            else if (m_nCurrentSpeed > m_nSpeed)
            {
                m_nCurrentSpeed -= 1.0f * nTime;
                if (m_nCurrentSpeed < m_nSpeed)
                {
                    m_nCurrentSpeed = m_nSpeed;
                    m_nSpeedFlag = 0;
                }
            }
            else
            {
                m_nSpeedFlag = 0;
            }
        }
        m_StateMachine.Update(nTime);
        
    }

    /// <summary>
    /// A request applies only while the flag is 0. A value of 1 picks a random target of 4 to 8
    /// above the template speed and jumps the current speed to 4 to 9 above it. A value of -1 sets
    /// a target of 15. A value of 2 restores the template speed without setting a flag. Other
    /// values do nothing.
    /// </summary>
    public void m_SpeedFlag(int n) {
        if (m_nSpeedFlag == 0)
        {
            if (n == 1)
            {
                m_nSpeedFlag = 1;
                this.m_nSpeed = UnityEngine.Random.Range(4.0f,8.0f) + m_RoadTemplate.m_nCar_Speed[m_nIndex];
                this.m_nCurrentSpeed = UnityEngine.Random.Range(4.0f, 9.0f) + m_RoadTemplate.m_nCar_Speed[m_nIndex];
            }
            else if (n == -1)
            {
                m_nSpeedFlag = -1;
                this.m_nSpeed = 15.0f;
            }
            else if (n == 2) {
                this.m_nSpeed = m_RoadTemplate.m_nCar_Speed[m_nIndex];
            }
        }
    }

    //创建方法
    public bool m_Create()
    {
        #region//添加模型位置,速度
        int nCarId = m_RoadTemplate.m_nCar_List[m_nIndex];
        m_Template = m_Client.m_ItemManager.m_GetTemplate(nCarId);
        // Path lists wrap every four indices, so index 5 uses list 1. Direction 1 starts at point
        // 1 and -1 at the last point, but a valid birth position below overrides this.
        m_PathList = m_Win.m_Scene.m_PathList[m_nIndex % 4];
        m_nRoadDir = m_RoadTemplate.m_nDir;

        if (m_nRoadDir == 1) {
            m_nCurrentPos = 1;
        }
        else if (m_nRoadDir == -1) {
            m_nCurrentPos = m_PathList.Length - 1;
        }
        #endregion
        
        #region 新建摩托车模型小车add by 15-8-26
        GameObject perfab = Resources.Load("Perfabs/" + m_Template.m_strMesh) as GameObject;
        m_Obj = GameObject.Instantiate(perfab) as GameObject;
        m_Obj.name = (m_nIndex+10000).ToString();
        m_Obj.transform.parent = m_Client.m_MapObj.transform;
        m_Projectile = m_Obj.AddComponent<Projectile>();
        #endregion


        #region//获得速度
        // This is set before m_nSpeed is reloaded below, so the vehicle starts at whatever
        // m_nSpeed held (10 on a new Car), and Update then eases it toward the template speed.
        m_nCurrentSpeed = m_nSpeed;

        float[] birthPos = m_RoadTemplate.m_nCar_Birth_Pos[m_nIndex];

        // An out-of-range index here is logged instead of thrown. The first birth element is a
        // path index and the second a yaw in degrees.
        try
        {
            m_nCurrentPos = (int)birthPos[0];
            m_Obj.transform.position = m_PathList[m_nCurrentPos];
            m_Obj.transform.localEulerAngles = new Vector3(0.0f, birthPos[1], 0.0f);
        }
        catch (System.IndexOutOfRangeException ex)
        {
            Debug.LogError("错误的卡车出生位置: index = " + m_nIndex + ",error=" + ex.Message);
        }
        try
        {
            this.m_nSpeed = m_RoadTemplate.m_nCar_Speed[m_nIndex];
        }
        catch (System.IndexOutOfRangeException ex)
        {
            Debug.LogError("错误卡车速度： index = " + m_nIndex + ",error=" + ex.Message); 
            this.m_nSpeed = UnityEngine.Random.Range(9.0f,13.0f);
        }
        #region//添加卡车到列表
        if (m_Template.m_nBreach == 1)
        {
            m_Scene.m_BreachCarList.Add(this);
        }
        #endregion


        #endregion
        // Create.Enter reads m_PathList[m_nCurrentPos + 1], so the birth index must leave a point
        // after it.
        m_ChangeToCreate();
        return true;

    }

    //释放方法
    public void m_Release()
    {
        GameObject.Destroy(m_Obj);
        m_Obj = null;

    }

    public void m_Ground()
    {
        // The ray starts 16 units above the vehicle, reaches 100 units down and tests only layer
        // 8. A hit sets m_nHeight to the hit height minus 0.73; a miss sets -10 and logs an error.
        this.collectPos.Set(m_Obj.transform.position.x, m_Obj.transform.position.y + 16.0f, m_Obj.transform.position.z);

        if (Physics.Raycast(collectPos, Vector3.down, out m_Hit, 100.0f, (1 << 8)))
        {
            m_nHeight = m_Hit.point.y - 0.73f;
        }
        else
        {
            m_nHeight = -10.0f;
            Debug.LogError("无地面");
        }
    }

    public void m_Forward(float nTimeCount)
    {
        // Each call makes at most two passes. A pass whose target point is closer than the step
        // only advances m_nCurrentPos (forward for direction 1, backward for -1, wrapping at
        // either end) and aims m_TargetQuat along that segment, without moving the object. The
        // next pass then retries.
        for (int i = 0; i < 2; i++)
        {
            Vector3 oldPos = m_Obj.transform.position;
            if (m_nCurrentPos + 1 >= m_PathList.Length)
            {
                m_nCurrentPos = 0;
            }
            Vector3 targetPos = m_PathList[m_nCurrentPos + 1];
            Vector3 dir = targetPos - oldPos;
            float v = dir.magnitude;
            // Example: 0.02 s at speed 10 with m_nSlow 1 gives a step of 0.2. A target 0.15 away
            // counts as reached, and one 0.5 away is approached by 0.2.
            float d = nTimeCount * m_nCurrentSpeed * m_nSlow;
            if (v < d || v == 0.0f)
            {
                if (m_nRoadDir == 1)
                {
                    m_nCurrentPos++;
                    if (m_nCurrentPos >= m_PathList.Length)
                    {
                        m_nCurrentPos = 0;
                    }
                }
                else if (m_nRoadDir == -1)
                {
                    m_nCurrentPos--;
                    if (m_nCurrentPos <= -1)
                    {
                        m_nCurrentPos = m_PathList.Length - 1;
                    }
                }

                if (dir != Vector3.zero)
                {
                    m_TargetQuat = Quaternion.LookRotation(dir);
                }
            }
            else
            {
                // dir / v is the unit direction, so the object moves exactly d toward the target
                // while its rotation blends toward m_TargetQuat by nTimeCount * 36.6.
                m_Obj.transform.rotation = Quaternion.Lerp(m_Obj.transform.rotation, m_TargetQuat, nTimeCount * 36.6f);
                m_Obj.transform.position = oldPos + dir / v * d;
                break;
            }
        }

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

    public void m_ChangeToStop()
    {
        if (m_eStatus != CarState.STATUS.STOP)
        {
            m_StateMachine.ChangeState(m_StateStop);
        }
        else {
            Debug.LogError("Car已经是停止状态");
        }
    }

    public void m_ChangeToWalk()
    {
        m_StateMachine.ChangeState(m_StateWalk);

    }
    /// <summary>
    /// Death.Enter releases the model, so this guard keeps it from running twice for one car.
    /// </summary>
    public void m_ChangeToDeath()
    {
        if (m_eStatus != CarState.STATUS.DEATH)
        {
            m_StateMachine.ChangeState(m_StateDeath);
        }

    }

    /// <summary>
    /// Eject.Enter starts the projectile's eject, so the guard keeps it from firing again
    /// mid-eject.
    /// </summary>
    public void m_ChangeToEject()
    {
        if (m_eStatus != CarState.STATUS.EJECT)
        {
            m_StateMachine.ChangeState(m_StateEject);
        }

    }
}
