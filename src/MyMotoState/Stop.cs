/*
 * Holds the player's motorbike still. Entry records the STOP status and resets the timer fields.
 * Each Execute only keeps the camera following, and nothing here moves the bike.
 */
using UnityEngine;

namespace MyMotoState
{
    /// <summary>
    /// 停止状态：原地不动，相机继续跟随
    /// </summary>
    public class Stop : State<MyMoto>
    {
        public Stop(MyMoto owner)
        {
            // 复位当前状态
            this.m_pOwner = owner;
        }

        public override void Enter()
        {
            m_pOwner.m_eStatus = MyMotoState.STATUS.STOP;
            Debug.Log("进入停止状态: " + m_pOwner.ToString());

            m_nTick = 1;
            m_nTime = 0.0f;
            m_nTimeMax = 0.03f;
        }


        public override void Execute(float nTime)
        {
            m_pOwner.m_Win.m_Scene.m_FollowCamera();
        }


        public override void Exit()
        {

        }
    }
}
