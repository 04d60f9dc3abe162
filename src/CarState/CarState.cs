/*
 * Defines the states a Car moves through. Create waits briefly and hands over to Walk, Walk feeds
 * elapsed time to Car.m_Forward, Eject waits and hands over to Death, and Death hides and destroys
 * the model. Each Enter writes the matching STATUS into the owner, which Car's change methods and
 * Update check. The None, Idle and Stop states only set that status, with Stop also pausing
 * tweens.
 */
using UnityEngine;

namespace CarState
{
    public class None : State<Car>
    {
        public None(Car owner)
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
    }

    public class Create : State<Car>
    {

        public Create(Car owner)
        {
            m_pOwner = owner;

        }
        public override void Enter()
        {
            m_pOwner.m_eStatus = STATUS.CREATE;

            m_nTick = 1;
            m_nTime = 0.0f;
            m_nTimeMax = 0.01f;


            // This aims the owner at the path point after m_nCurrentPos, so Car.m_Create must
            // place the object before this state is entered.
            Vector3 oldPos = m_pOwner.m_Obj.transform.position;
            Vector3 targetPos = m_pOwner.m_PathList[m_pOwner.m_nCurrentPos + 1];
            m_pOwner.m_TargetQuat = Quaternion.LookRotation(targetPos - oldPos);
        }

        public override void Execute(float nTime)
        {
            // Tick 1 waits until 0.01 s has built up, and tick 2 switches to Walk on the next
            // call. Tick -1 leaves later calls idle.
            if (m_nTick == 1)
            {
                m_nTime += nTime;
                if (m_nTime >= m_nTimeMax)
                {
                    m_nTime = 0.0f;
                    m_nTick = 2;
                }
            }
            else if (m_nTick == 2)
            {
                m_pOwner.m_ChangeToWalk();
                m_nTick = -1;
            }
        }
        public override void Exit()
        {


        }

        /// <summary>
        /// Switches the owner to Idle. Movement stops because Idle's Execute does nothing.
        /// </summary>
        public void MoveEnd()
        {
            m_pOwner.m_ChangeToIdle();

        }
    }
    public class Idle : State<Car>
    {

        public Idle(Car owner)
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
    }
    public class Walk : State<Car>
    {

        public Walk(Car owner)
        {
            m_pOwner = owner;

        }
        public override void Enter()
        {
            m_pOwner.m_eStatus = STATUS.WALK;

            m_nTick = 1;
            m_nTime = 0.0f;
            m_nTimeMax = 0.006f;

        }

        public override void Execute(float nTime)
        {
            // Frame time builds up until at least 0.006 s, then all of it goes to m_Forward. At 30
            // frames a second, each call moves about 0.033 s worth of distance.
            if (m_nTick == 1)
            {
                m_nTime += nTime;
                if (m_nTime >= m_nTimeMax)
                {
                    m_nTimeCount = m_nTime;
                    m_nTime = 0.0f;

                    m_pOwner.m_Forward(m_nTimeCount); 
                }
            }
        }

        public override void Exit()
        {


        }
    }

    public class Stop : State<Car>
    {

        public Stop(Car owner)
        {
            m_pOwner = owner;

        }
        public override void Enter()
        {
            m_pOwner.m_eStatus = STATUS.STOP;
            Debug.LogError("进入: "+m_pOwner);

            m_nTick = 1;
            m_nTime = 0f;
            m_nTimeMax = 0f;

            // Halts any iTween animation on the model; this state does nothing per frame.
            iTween.Pause(m_pOwner.m_Obj);
        }

        public override void Execute(float nTime)
        {

        }

        public override void Exit()
        {


        }
    }

    public class Death : State<Car>
    {

        public Death(Car owner)
        {
            m_pOwner = owner;

        }
        public override void Enter()
        {
            m_pOwner.m_eStatus = STATUS.DEATH;

            m_nTick = 1;
            m_nTime = 0.0f;
            m_nTimeMax = 2.0f;

            // The null check lets Enter run after the model is gone, since m_Release sets m_Obj to
            // null.
            if (m_pOwner.m_Obj != null)
            {
                m_pOwner.m_Obj.SetActive(false);

                m_pOwner.m_Release();
            }

        }

        public override void Execute(float nTime)
        {

        }

        public override void Exit()
        {


        }
    }

    public class Eject : State<Car>
    {

        public Eject(Car owner)
        {
            m_pOwner = owner;

        }
        public override void Enter()
        {
            m_pOwner.m_eStatus = STATUS.EJECT;

            m_nTick = 1;
            m_nTime = 0.0f;
            m_nTimeMax = 2.0f;

            
            m_pOwner.m_Projectile.m_EjectCar();
        }

        public override void Execute(float nTime)
        {
            // Tick 1 waits 2 s, and tick 2 waits more than another 1 s before entering Death. Tick
            // -1 then stops further work, so ejection lasts just over 3 s of accumulated time.
            if(m_nTick == 1)
            {
                m_nTime += nTime;
                if (m_nTime >= m_nTimeMax)
                {
                    m_nTime = 0.0f;
                    m_nTick = 2;
                    m_nTimeMax = 1.0f;
                }  
            }
            else if (m_nTick == 2)
            {
                m_nTime += nTime;

                if (m_nTime > m_nTimeMax)
                {
                    m_nTime = 0.0f;
                    m_pOwner.m_ChangeToDeath();
                    m_nTick = -1;
                }
            }
        }

        public override void Exit()
        {


        }
    }
}
