/*
 * Handles a crash of the player's motorbike. On entry it counts a death, stores the crash position
 * in m_HitPos, zeroes the speed, stops the looping engine channel and lays the bike on its side
 * with the death animation. Each Execute keeps the camera following. Once one second of frame time
 * has built up, it calls m_ChangeToReset a single time, and setting m_nTick to -1 stops any
 * further timing.
 */
using UnityEngine;

namespace MyMotoState
{
    /// <summary>
    /// 死亡状态：记一次死亡，倒地1秒后在倒地的位置复位，继续比赛
    /// </summary>
    public class Death : State<MyMoto>
    {
        public Death(MyMoto owner)
        {
            // 复位当前状态
            this.m_pOwner = owner;
        }

        public override void Enter()
        {
            m_pOwner.m_eStatus = MyMotoState.STATUS.DEATH;
            Debug.Log("MyMoto进入死亡状态");

            m_nTick = 1;
            m_nTime = 0.0f;
            m_nTimeMax = 1.0f;

            // 死亡次数（通关条件会检查）
            m_pOwner.m_nDieCount++;

            // 记录倒地的位置，复位时回到这里
            m_pOwner.m_HitPos = m_pOwner.m_Obj.transform.position;
            m_pOwner.m_nCurrentSpeed = 0.0f;

            // 关闭摩托车声音（复位时重新播放）
            SoundManger.m_StopAnotherMusic();

            // 倒地
            m_pOwner.m_TurnObj.transform.localEulerAngles = new Vector3(0.0f, 0.0f, 90.0f);
            m_pOwner.m_MotoDriver.CrossFade("Player1_Death");
        }


        public override void Execute(float nTime)
        {
            m_pOwner.m_Win.m_Scene.m_FollowCamera();

            if (m_nTick == 1)
            {
                m_nTime += nTime;
                if (m_nTime >= m_nTimeMax)
                {
                    // 复位，回到比赛
                    m_pOwner.m_ChangeToReset();
                    m_nTick = -1;
                }
            }
        }


        public override void Exit()
        {

        }
    }
}
