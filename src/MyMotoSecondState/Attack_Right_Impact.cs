/*
 * Runs the right-side melee strike, mirroring the left attack but with the second weapon object,
 * its trail and the right-attack clip. Enter plays the weapon's sound, records ATTACK_RIGHT and
 * hides the third weapon. Execute damages the stored target on its first call, then after 0.4 s
 * restores the ride clip, hides the second weapon, stops its trail, shows the third weapon and
 * returns to secondary idle.
 */
using UnityEngine;

namespace MyMotoSecondState
{
    /// <summary>
    /// 右攻击
    /// </summary>
    public class AttackRight : State<MyMoto>
    {
        public AttackRight(MyMoto owner)
        {
            // 复位当前状态
            this.m_pOwner = owner;
        }

        /// <summary>
        /// The sound table matches the other melee attacks: IDs 19, 20 and 27 to 30 each have a
        /// sound, and any other ID is silent.
        /// </summary>
        public override void Enter()
        {
            //==============================================================
            if (m_pOwner.m_nWeaponID == 19)
            {
                SoundManger.m_playOneShot(Comm.SOUND_WEAPONATTACK1, 0.5f);
            }
            else if (m_pOwner.m_nWeaponID == 20)
            {
                SoundManger.m_playOneShot(Comm.SOUND_WEAPONATTACK2, 0.5f);
            }
            else if (m_pOwner.m_nWeaponID == 27)
            {
                SoundManger.m_playOneShot(Comm.SOUND_WEAPONATTACK3, 0.5f);
            }
            else if (m_pOwner.m_nWeaponID == 28)
            {
                SoundManger.m_playOneShot(Comm.SOUND_WEAPONATTACK4, 0.5f);
            }
            else if (m_pOwner.m_nWeaponID == 29)
            {
                SoundManger.m_playOneShot(Comm.SOUND_WEAPONATTACK5, 0.5f);
            }
            else if (m_pOwner.m_nWeaponID == 30)
            {
                SoundManger.m_playOneShot(Comm.SOUND_WEAPONATTACK6, 0.5f);
            }
            //==============================================================

            m_pOwner.m_eSecondStatus = STATUS.ATTACK_RIGHT;

            // Tick 1 holds the one pending hit; the 0.4 s timer only starts counting on the call
            // after it has been applied.
            m_nTick = 1;
            m_nTime = 0.0f;
            m_nTimeMax = 0.4f;

            m_pOwner.m_MotoDriver.CrossFade("Player1_Attack_Right");
            m_pOwner.m_MotoWeapon2.SetActive(true);
            m_pOwner.m_meleeWeaponTrail2.Emit = true;
            m_pOwner.m_meleeWeaponTrail2.SetTrailActive(true);
            m_pOwner.m_MotoWeapon3.SetActive(false);
        }


        public override void Execute(float nTime)
        {
            if (m_nTick == 1)
            {
                // The target was stored by the idle state when it chose this attack; if it is null
                // here, no damage is done but the timer still runs.
                if (m_pOwner.m_TargetMoto != null)
                {
                    m_pOwner.m_TargetMoto.m_ChangeToHit();
                    m_pOwner.m_TargetMoto.m_SetHP(m_pOwner.m_nWeaponID);
                }
                m_nTick = 2;
            }
            else if (m_nTick == 2)
            {
                m_nTime += nTime;
                if (m_nTime >= m_nTimeMax)
                {
                    if (m_pOwner.m_MotoWeapon2 != null)
                        m_pOwner.m_MotoWeapon2.SetActive(false);
                    m_pOwner.m_meleeWeaponTrail2.Emit = false;
                    m_pOwner.m_meleeWeaponTrail2.SetTrailActive(false);

                    if (m_pOwner.m_MotoWeapon3 != null)
                        m_pOwner.m_MotoWeapon3.SetActive(true);
                    m_pOwner.m_MotoDriver.CrossFade("Player1_Ride");

                    m_pOwner.m_ChangeToSecondIdle();
                    // Setting -1 means later calls, if any, neither repeat the cleanup nor recount
                    // the timer.
                    m_nTick = -1;
                }
            }
        }


        public override void Exit()
        {

        }
    }
}
