/*
 * Holds the None and Create states of the main state machine. Create's Enter zeroes the speed,
 * copies the template's base acceleration, clears every add-speed slot before calling m_Speed, and
 * turns off magnet, nitrogen and speed-area effects. Its Execute is empty, so another caller must
 * move the bike on.
 */
using UnityEngine;

namespace MyMotoState
{
    /// <summary>
    /// 无状态
    /// </summary>
    public class None : State<MyMoto>
    {
        public None(MyMoto owner)
        {
            // 复位当前状态
            this.m_pOwner = owner;
        }

        public override void Enter()
        {
            m_pOwner.m_eStatus = MyMotoState.STATUS.NONE;
        }


        public override void Execute(float nTime)
        {

        }


        public override void Exit()
        {

        }
    }

    /// <summary>
    /// 创建状态
    /// </summary>
    public class Create : State<MyMoto>
    {
        public Create(MyMoto owner)
        {
            // 复位当前状态
            this.m_pOwner = owner;
        }

        public override void Enter()
        {
			m_pOwner.m_eStatus = MyMotoState.STATUS.CREATE;

            m_nTick = 1;
            m_nTime = 0.0f;
            m_nTimeMax = 0.01f;

            m_pOwner.m_nCurrentSpeed = 0f;

            // 初始化加速度系统
            m_pOwner.m_nMotoBeginAddSpeed = m_pOwner.m_Template.m_nAdd_Speed;
			for (int i = 0; i < m_pOwner.m_AddSpeed.Length; i++)
			{
				m_pOwner.m_AddSpeed[i] = 0.0f;
			}
			// m_Speed runs only after the base value and the cleared slots are in place, so it
			// sees the reset values.
			m_pOwner.m_Speed();

            // 吸铁石
            m_pOwner.m_bMagnet = false;
            m_pOwner.m_nMagnetTime = 0.0f;

            // 氮气系统
            m_pOwner.m_bNitrogenEnable = false;

            // 加速区
            m_pOwner.m_bAddSpeedArea = false;
            m_pOwner.m_nAddSpeedAreaTime = 0f;

        }


        public override void Execute(float nTime)
        {

        }


        public override void Exit()
        {

        }
    }
}
