/*
 * Implements the scene's state objects for one level run. Each class keeps its Scene in m_pOwner
 * and writes m_pOwner.m_eStatus in Enter. Create plays the intro as a tick-driven sequence: a
 * wait, a ready pose, an optional drama dialog, then a countdown with camera switches, ending in
 * m_ChangeToRace. Race updates the AI motos and the player's moto each frame, while Slow and Stop
 * slow or halt the actors and later restore them. End settles rank, win, records and gold once on
 * Enter, then shows the result panel on its first Execute. The m_nTick step counter uses -1 to
 * match no branch, which ends a sequence.
 */
using UnityEngine;

/// <summary>
/// 场景状态 
/// </summary>
namespace SceneState {
    /// <summary>
    /// 无状态
    /// </summary>
    public class None : State<Scene> {

        public None(Scene owner) {
            this.m_pOwner = owner;
        }

        /// <summary>
        /// Sets only the status; Execute and Exit do nothing, so the scene is idle while in this
        /// state.
        /// </summary>
        public override void Enter() {
            
            m_pOwner.m_eStatus = SceneState.STATUS.NONE;
        }

       public override void Execute( float nTime ) { 
        

       }

       public override void Exit() { 
        
       }


    }



    /// <summary>
    /// 创建状态
    /// </summary>
    public class Create : State<Scene> {

        public Create(Scene owner) {
            this.m_pOwner = owner;
        }

        /// <summary>
        /// Starts the intro at tick 1 with a 3-second timer and initialises the scene window's info
        /// before the first Execute runs.
        /// </summary>
        public override void Enter() {
            
            m_pOwner.m_eStatus = SceneState.STATUS.CREATE;

            this.m_nTick = 1;
            this.m_nTime = 0;
            this.m_nTimeMax = 3.0f;

            Client.m_GetInstance().m_SceneWin.m_InitSceneInfo();
     
        }

        /// <summary>
        /// All motos are updated every frame, whatever the tick, so they keep moving and animating
        /// during the intro. The tick block then advances at most one step per call.
        /// </summary>
        public override void Execute( float nTime ) {


            m_pOwner.m_MyMoto.Update(nTime);
            AiMoto pAimoto = null;
            for ( int i = 0; i < m_pOwner.m_MotoList.Length; ++i ) {
                pAimoto = m_pOwner.m_MotoList[i];
                pAimoto.Update( nTime );     
            }



            #region
            {
                // Tick 1 waits m_nTimeMax (3 s) of accumulated frame time. The camera follow call
                // is made only when the player's m_IsTutorial flag is 0.
                if (this.m_nTick == 1) {
                    m_nTime += nTime;
                    if (m_nTime >= m_nTimeMax) {
                        if (Client.m_GetInstance().m_nPlayerBase.m_IsTutorial == 0) {
                            m_pOwner.m_FollowCamera();
                        }

                        this.m_nTime = 0f;
                        this.m_nTick = 2;
                    }
                }
                else if (this.m_nTick == 2) {
                    // Tick 2 runs for a single frame. It puts the player and every AI moto into
                    // ready, arms a 1-second timer for tick 3, and sets m_nFrame to 4 so the
                    // countdown can decrement it to 3, 2 and 1.
                    m_pOwner.m_MyMoto.m_ChangeToReady();
                    for (int i = 0; i < m_pOwner.m_MotoList.Length; ++i) {
                        pAimoto = m_pOwner.m_MotoList[i];
                        pAimoto.m_ChangeToReady();
                    }
                    this.m_nTick = 3;
                    this.m_nTime = 0;
                    this.m_nTimeMax = 1.0f;

                    this.m_nFrame = 4;
                }
                else if (this.m_nTick == 3) {

                    // While the dialog window's index is below the number of drama lines, the
                    // template id is not 1 and the level item state is not 1, the current drama
                    // line is shown again each frame. In that case the timer does not advance, so
                    // tick 3 holds until those conditions stop holding.
                    int nTextIndex = Client.m_GetInstance().m_DialogWin.m_GetIndex();
                    if(nTextIndex < m_pOwner.m_Template.m_strDrama.Length
                        && m_pOwner.m_Template.m_nId != 1
                        && Client.m_GetInstance().m_SceneWin.m_nLevelItem.m_nState != 1 ) {
                        Client.m_GetInstance().SetLoadingWindow(0, string.Empty, 0);
                        m_pOwner.m_SetCameraType(7, 0);
                        Client.m_GetInstance().m_DialogWin.m_SetBg(true);
                        Client.m_GetInstance().m_DialogWin.m_SetObjActive(true);
                        Client.m_GetInstance().m_DialogWin.m_SetPos(new Vector3(100.0f, 160.0f, 0.0f));
                        Client.m_GetInstance().m_DialogWin.m_SetPanelVisibility(1);
                        Client.m_GetInstance().m_DialogWin.m_SetText(1, m_pOwner.m_Template.m_strDrama[nTextIndex]);
                    }
                    else {
                        Client.m_GetInstance().m_DialogWin.m_SetBg(false);
                        Client.m_GetInstance().m_DialogWin.m_SetObjActive(false);

                        // Once no drama is shown, the tick waits 1 s. It then goes to the
                        // countdown (tick 4) only when m_IsTutorialUpdate is 1; otherwise it jumps
                        // straight to tick 8 and skips the countdown and camera moves.
                        m_nTime += nTime;
                        if ( m_nTime >= m_nTimeMax ) {
                            this.m_nTick = (Client.m_GetInstance().m_nPlayerBase.m_IsTutorialUpdate == 1)? 4: 8;
                            this.m_nTime = 0;

                            Client.m_GetInstance().SetLoadingWindow(0, string.Empty, 0);
                        }
                    }
                   
                }
                else if (this.m_nTick == 4) {
                    // Only race templates (type 1) show the countdown digit. Here m_nFrame goes
                    // from 4 to 3, and the sprite name is that number's text, "3". Other types
                    // still get the camera change and continue.
                    if (m_pOwner.m_Template.m_nType == 1) {//竞速
                        --m_nFrame;

                        SoundManger.m_playOneShot(Comm.SOUND_COUNTDOWN, 0.5f);

                        m_pOwner.m_MyMoto.m_Win.m_NumberSprite.gameObject.SetActive(true);
                        m_pOwner.m_MyMoto.m_Win.m_NumberSprite.spriteName = m_nFrame.ToString();
                        m_pOwner.m_MyMoto.m_Win.m_NumberSprite.MakePixelPerfect();
                    }
                    m_pOwner.m_SetCameraType(3, 0);
                    this.m_nTick = 5;
                }
                else if (this.m_nTick == 5) {
                    // Tick 5 follows the camera every frame. After 1.2 s it switches to camera
                    // type 4 and, for races, shows digit "2".
                    m_pOwner.m_FollowCamera();
                    m_nTime += nTime;
                    if (m_nTime >= 1.2f) {
                        m_nTime = 0f;
                        this.m_nTick = 6;
                        m_pOwner.m_SetCameraType(4, 0);
                        if (m_pOwner.m_Template.m_nType == 1) {//竞速
                            --m_nFrame;

                            SoundManger.m_playOneShot(Comm.SOUND_COUNTDOWN, 0.5f);

                            m_pOwner.m_MyMoto.m_Win.m_NumberSprite.gameObject.SetActive(true);
                            m_pOwner.m_MyMoto.m_Win.m_NumberSprite.spriteName = m_nFrame.ToString();
                            m_pOwner.m_MyMoto.m_Win.m_NumberSprite.MakePixelPerfect();
                        }
                    }
                }
                else if (this.m_nTick == 6) {
                    // Tick 6 waits 1.8 s, switches to camera type 5 and, for races, drops m_nFrame
                    // to 1 and shows "1".
                    m_pOwner.m_FollowCamera();
                    m_nTime += nTime;
                    if (m_nTime >= 1.8f) {
                        m_nTime = 0f;
                        this.m_nTick = 7;
                        m_pOwner.m_SetCameraType(5, 0);
                        if (m_pOwner.m_Template.m_nType == 1) {//竞速
                            --m_nFrame;

                            SoundManger.m_playOneShot(Comm.SOUND_COUNTDOWN, 0.5f);

                            m_pOwner.m_MyMoto.m_Win.m_NumberSprite.gameObject.SetActive(true);
                            m_pOwner.m_MyMoto.m_Win.m_NumberSprite.spriteName = m_nFrame.ToString();
                            m_pOwner.m_MyMoto.m_Win.m_NumberSprite.MakePixelPerfect();
                        }
                    }
                }
                else if (this.m_nTick == 7) {
                    // Tick 7 waits 1.0 s, then sets camera type 0 before the race starts at tick
                    // 8.
                    m_pOwner.m_FollowCamera();
                    m_nTime += nTime;
                    if (m_nTime >= 1.0f) {
                        m_nTime = 0f;
                        this.m_nTick = 8;
                        m_pOwner.m_SetCameraType(0, 0);
                    }
                }
                else if (this.m_nTick == 8) {
                    // Tick 8 hides the digit, calls m_ChangeToRace and applies the player's item.
                    // The player's walk mode depends on the camera type now set: 0 gives
                    // m_ChangeToWalk, 2 gives m_ChangeToLineWalk, and any other value changes
                    // neither.
                    m_pOwner.m_MyMoto.m_Win.m_NumberSprite.gameObject.SetActive(false);
                    m_pOwner.m_ChangeToRace();
                    m_pOwner.m_MyMoto.m_MyMotoUseItem();

                    if (m_pOwner.m_nCameraType == 0) {
                        m_pOwner.m_MyMoto.m_ChangeToWalk();
                    }
                    else if ( m_pOwner.m_nCameraType == 2) {
                        m_pOwner.m_MyMoto.m_ChangeToLineWalk();
                    }
                    // The moto music starts here only when m_bBeginAddSpeedEnable is false.
                    if (!m_pOwner.m_MyMoto.m_bBeginAddSpeedEnable) {//不是长按加速器情况下做音乐播放
                        SoundManger.m_playAnotherMusic(Comm.SOUND_MOTO, true, 1.0f);
                    }
                    
                    for (int i = 0; i < m_pOwner.m_MotoList.Length; ++i) {
                        pAimoto = m_pOwner.m_MotoList[i];
                        pAimoto.m_ChangeToWalk();
                    }
                    this.m_nTime = 0;
                    // A tick of -1 matches no branch, so later calls only update the motos.
                    this.m_nTick = -1;
                }
            }
            #endregion
        

        }

       public override void Exit() { 
        
       }


    }



    /// <summary>
    /// 竞速状态
    /// </summary>
    public class Race : State<Scene> {

        public Race(Scene owner) {
            this.m_pOwner = owner;
        }

        /// <summary>
        /// Zeroes the timer fields; Execute does not read them.
        /// </summary>
        public override void Enter() {
            
            m_pOwner.m_eStatus = SceneState.STATUS.RACE;

            Debug.Log("Scene 进入/比赛状态: " + m_pOwner.ToString());

            m_nTime = 0f;
            m_nTimeMax = 0.0f;
        }

       /// <summary>
       /// Each AI moto is updated and then checks items, all before the player's moto. The player's
       /// moto is then updated and checks items and cars, so AI positions for this frame are
       /// already moved when the player's checks run.
       /// </summary>
       public override void Execute( float nTime ) {

            {//Ai摩托车的检测
                AiMoto pAimoto = null;
                for (int i = 0; i < m_pOwner.m_MotoList.Length; ++i) {
                    pAimoto = m_pOwner.m_MotoList[i];
                    pAimoto.Update(nTime);
                    pAimoto.m_CheckItem();
                }
            }

         
            m_pOwner.m_MyMoto.Update(nTime);
            m_pOwner.m_MyMoto.m_CheckItem();
            m_pOwner.m_MyMoto.m_CheckCar();
            

       }

       public override void Exit() { 
        
       }


    }


    /// <summary>
    /// 缓神
    /// </summary>
    public class Slow : State<Scene> {
        public float m_nDir = 1;

        public Slow( Scene owner ) {
            this.m_pOwner = owner;
        }

        /// <summary>
        /// Entering slows the player's moto, forces it into walk and slows every AiMotoDeath, then
        /// starts a 1-second timer at tick 1. Ordinary AI motos in m_MotoList are not touched here.
        /// </summary>
        public override void Enter() {
            
            m_pOwner.m_eStatus = SceneState.STATUS.SLOW;
            this.m_nTick = 1;
            this.m_nTime = 0f;
            this.m_nTimeMax = 1.0f;
            this.m_nFrame = 0;

            m_pOwner.m_MyMoto.m_Slow();
            m_pOwner.m_MyMoto.m_ChangeToWalk();

            for ( int i = 0; i < m_pOwner.m_AiMotoDeathList.Length; ++i ) {
                AiMotoDeath ai = m_pOwner.m_AiMotoDeathList[i];
                ai.m_Slow();
            }
        }

       /// <summary>
       /// The player's moto and the AiMotoDeath list keep updating during the slow period. The
       /// m_MotoList motos and cars are not updated in this state.
       /// </summary>
       public override void Execute( float nTime ) {
            
            m_pOwner.m_MyMoto.Update( nTime );
            for ( int i = 0; i < m_pOwner.m_AiMotoDeathList.Length; ++i ) {
                AiMotoDeath ai = m_pOwner.m_AiMotoDeathList[i];
                ai.Update( nTime );

            }
         
         
         
            if ( this.m_nTick == 1 ) {
               this.m_nTime += nTime;
               // After 1 s the camera goes back to type 0 and m_ChangeToRace is called. The
               // player's moto and the AiMotoDeath list are resumed, and the tick is set to -1 so
               // this runs only once.
               if ( this.m_nTime >= this.m_nTimeMax ) {
                    this.m_nTime = 0f;
                    
                    m_pOwner.m_SetCameraType(0, 0);
                    
                    m_pOwner.m_ChangeToRace();
                    m_pOwner.m_MyMoto.m_Resume();
                    for ( int i = 0; i < m_pOwner.m_AiMotoDeathList.Length; ++i ) {
                        AiMotoDeath ai = m_pOwner.m_AiMotoDeathList[i];
                        ai.m_Resume();

                    }
                    this.m_nTick = -1;
                }
            }
        }

       public override void Exit() { 
        
       }


    }





    /// <summary>
    /// 停止状态(一些道具导致的停止)
    /// </summary>
    public class Stop : State<Scene> {

        public Stop(Scene owner) {
            this.m_pOwner = owner;
        }

        /// <summary>
        /// Every AI moto, car and AiMotoDeath is switched to stop. The player's moto is not
        /// changed, and Execute does no updating, so the scene stays frozen until Exit.
        /// </summary>
        public override void Enter() {

            m_pOwner.m_eStatus = SceneState.STATUS.STOP;

            Debug.LogError("Scene 进入停止状态: " + m_pOwner.ToString());


            this.m_nTick = 1;
            this.m_nTime = 0;
            this.m_nTimeMax = 0.03f;

            for (int i = 0; i < m_pOwner.m_MotoList.Length; ++i) {
                AiMoto pAimoto = m_pOwner.m_MotoList[i];
                pAimoto.m_ChangeToStop();
            }

            for (int i = 0; i < m_pOwner.m_CarList.Length; ++i) {
                Car pCar = m_pOwner.m_CarList[i];
                pCar.m_ChangeToStop();
            }

            for ( int i = 0; i < m_pOwner.m_AiMotoDeathList.Length; ++i ) {
                AiMotoDeath pAimoto = m_pOwner.m_AiMotoDeathList[i];
                pAimoto.m_ChangeToStop();
            }
            
        }

       public override void Execute( float nTime ) { 

           if ( this.m_nTick == 1 ) {

           }

       }

       /// <summary>
       /// Exit undoes Enter by switching the same three lists to walk. Leaving this state by any
       /// path therefore restarts all of them.
       /// </summary>
       public override void Exit() {
           for (int i = 0; i < m_pOwner.m_MotoList.Length; ++i) {
               AiMoto pAimoto = m_pOwner.m_MotoList[i];
               pAimoto.m_ChangeToWalk();
           }

           for (int i = 0; i < m_pOwner.m_CarList.Length; ++i) {
               Car pCar = m_pOwner.m_CarList[i];
               pCar.m_ChangeToWalk();
           }

           for ( int i = 0; i < m_pOwner.m_AiMotoDeathList.Length; ++i ) {
               AiMotoDeath pAimoto = m_pOwner.m_AiMotoDeathList[i];
               pAimoto.m_ChangeToWalk();
           }

       }


    }



    /// <summary>
    /// 结束状态
    /// </summary>
    public class End : State<Scene> {

        public End(Scene owner) {
            this.m_pOwner = owner;
        }

        /// <summary>
        /// All result bookkeeping happens here once, at entry. Execute only handles the display.
        /// </summary>
        public override void Enter() {
            
            m_pOwner.m_eStatus = SceneState.STATUS.END;

            Debug.Log("Scene 进入结束状态: " + m_pOwner.ToString());

            this.m_nTick = 1;
            this.m_nTime = 0;
            this.m_nTimeMax = 0.03f;


            {//通关判断算法
                bool bWin = true;


                // The gold reward starts at 0 and is built from the rank share plus the item bonus
                // further down.
                int nCurrencyAdd = 0;

                //目前竞速／躲避／抖动／暴力
                if (m_pOwner.m_Template.m_nType == 1) {//竞速
                } else if (m_pOwner.m_Template.m_nType == 3) {//躲避

                    // In dodge levels (type 3), a moto with HP at or below 0 gets the lowest rank.
                    // Otherwise the rank is i+1 for the first time limit at or above the elapsed
                    // whole seconds. Example: limits {60, 90, 120} and 75.8 s, truncated to 75,
                    // gives rank 2. If the time exceeds every limit, the rank stays
                    // RANK_LEVEL_FOUR.
                    if (m_pOwner.m_MyMoto.m_nHp <= 0) {
                        m_pOwner.m_nRank = Comm.RANK_LEVEL_FOUR;
                    }
                    else {
                        m_pOwner.m_nRank = Comm.RANK_LEVEL_FOUR;
                        for ( int i = 0; i < m_pOwner.m_Template.m_nLimit_Time.Length; ++i ) {
                            if ( m_pOwner.m_Template.m_nLimit_Time[i] >= (int)m_pOwner.m_fCurrenTime ) {
                                m_pOwner.m_nRank = i + 1;
                                break;
                            }
                        }

                    }
                    
                } else if (m_pOwner.m_Template.m_nType == 2) {//暴力
                    // In type 2 levels, m_nKill_Num holds descending thresholds for ranks one to
                    // three. Example: thresholds {10, 6, 3} and 7 kills give rank two, while 2
                    // kills or HP at or below 0 give RANK_LEVEL_FOUR.
                    if (m_pOwner.m_nKill_Num < m_pOwner.m_Template.m_nKill_Num[2]
                        || m_pOwner.m_MyMoto.m_nHp <= 0) {
                        m_pOwner.m_nRank = Comm.RANK_LEVEL_FOUR;
                    } else if (m_pOwner.m_nKill_Num >= m_pOwner.m_Template.m_nKill_Num[0]) {
                        m_pOwner.m_nRank = Comm.RANK_LEVEL_ONE;
                    } else if ( m_pOwner.m_nKill_Num >= m_pOwner.m_Template.m_nKill_Num[1]
                        && m_pOwner.m_nKill_Num < m_pOwner.m_Template.m_nKill_Num[0] ) {
                        m_pOwner.m_nRank = Comm.RANK_LEVEL_TWO;
                    } else if ( m_pOwner.m_nKill_Num >= m_pOwner.m_Template.m_nKill_Num[2]
                        && m_pOwner.m_nKill_Num < m_pOwner.m_Template.m_nKill_Num[1] ) {
                        m_pOwner.m_nRank = Comm.RANK_LEVEL_THREE;
                    }
                } else if (m_pOwner.m_Template.m_nType == 4) {//抖动
                    // Type 1 (race) sets no rank here, so m_nRank keeps the value it already had;
                    // type 4 always gets the top rank.
                    m_pOwner.m_nRank = Comm.RANK_LEVEL_ONE;
                }


                // The gold share is found with integer division. For m_nAwardgold 100, ranks one,
                // two and three give 100, 66 and 33, and any other rank gives 0.
                switch ( m_pOwner.m_nRank ) {
                    case Comm.RANK_LEVEL_ONE: {
                            nCurrencyAdd += m_pOwner.m_Template.m_nAwardgold;
                        }break;
                    case Comm.RANK_LEVEL_TWO: {
                            nCurrencyAdd += m_pOwner.m_Template.m_nAwardgold * 2 / 3;
                        }break;
                    case Comm.RANK_LEVEL_THREE: {
                            nCurrencyAdd += m_pOwner.m_Template.m_nAwardgold / 3;
                        }break;
                }


                // Ranks worse than RANK_LEVEL_THREE count as a loss before the win conditions are
                // checked.
                if ( m_pOwner.m_nRank > Comm.RANK_LEVEL_THREE ) {
                    bWin = false;
                }




               
                LevelItem levelItem = Client.m_GetInstance().m_SceneWin.m_nLevelItem;
                //需要判断这个关卡是否已经通过，如果已通过，则需要判断之前的时间和死亡次数上是否打破记录，如果是没有通过，需要存储状态
                if (levelItem.m_nState == 0) {
                    // The level state is written only when it is still 0. It uses this rank-based
                    // result, before the win conditions below can turn bWin false.
                    levelItem.m_nState = bWin ? 1 : 3;
                }

                // The best time is replaced when the new whole-second time is lower or none is
                // stored (0). In dodge levels it is kept only if the moto survived with HP above
                // 0.
                if (levelItem.m_nTime > (int)m_pOwner.m_fCurrenTime || levelItem.m_nTime == 0) {
                    if (m_pOwner.m_Template.m_nType == 3) {
                        if (m_pOwner.m_MyMoto.m_nHp > 0) {
                            levelItem.m_nTime = (int)m_pOwner.m_fCurrenTime;
                        }
                    }else
                        levelItem.m_nTime = (int)m_pOwner.m_fCurrenTime;
                }

                // A lower rank number is treated as better, and 0 means no ranking is stored yet.
                if (levelItem.m_nRanking > m_pOwner.m_nRank || levelItem.m_nRanking == 0) {
                    levelItem.m_nRanking = m_pOwner.m_nRank;
                }


                
                //确认通关任务都是完成才叫通过关卡，否则仅是完成

                if (bWin) {//如果胜利算法成立的话

                    // Each win condition is a triple of item index, count and way. Way 0 needs at
                    // least count of that item; way 1 needs fewer than count; way 2 needs no more
                    // than count deaths. Any other way is ignored. Example: {2, 5, 0} fails when
                    // only 4 of item 2 were collected.
                    for ( int i = 0; i < m_pOwner.m_Template.m_nWin_Conditions.Length; ++i ) {
                        int nItemIndex = m_pOwner.m_Template.m_nWin_Conditions[i][0];
                        int nCount = m_pOwner.m_Template.m_nWin_Conditions[i][1];
                        int nWay = m_pOwner.m_Template.m_nWin_Conditions[i][2];
                        if ( nWay == 0 ) {
                            if (m_pOwner.m_MotoGetItems[nItemIndex] < nCount) {
                                bWin = false;
                            }
                        } else if (nWay == 1) {
                            if ( m_pOwner.m_MotoGetItems[nItemIndex] >= nCount ) {
                                bWin = false;
                            }
                        } else if ( nWay == 2 ) {
                            if ( m_pOwner.m_MyMoto.m_nDieCount > nCount ) {
                                bWin = false;
                            }
                        }
                    }
                    // The finish flag and IsOpenNextLevel are applied whenever the rank check
                    // passed, even if a win condition has just set bWin false.
                    levelItem.m_nFinishFlag = 1;
                    Client.m_GetInstance().m_nPlayerBase.IsOpenNextLevel();
                } else {
                    // A loss by rank calls UsePhysical with the negated PHYSICL_REDUCE constant.
                    Client.m_GetInstance().m_nPlayerBase.UsePhysical(-Comm.PHYSICL_REDUCE, 1);
                }

                // This final result, after the win conditions, is what the scene keeps in m_bWin.
                m_pOwner.m_bWin = bWin;

                Client.m_GetInstance().m_nPlayerBase.SaveMapLevel();
 

                
                // Each item collected at index 1 adds 10 to the reward. For example, rank two on
                // an award of 100 plus 3 such items passes 66 + 30 = 96 to m_UseGold, followed by
                // saving and redrawing the currency.
                nCurrencyAdd += (m_pOwner.m_MotoGetItems[1] * 10);
                Client.m_GetInstance().m_nPlayerBase.m_UseGold(nCurrencyAdd);
                Client.m_GetInstance().m_nPlayerBase.SaveCurrency();
                Client.m_GetInstance().m_PublicWin.m_ShowCurrency();


                m_pOwner.m_bKOJustOnce = false;
            }
        }

       public override void Execute( float nTime ) { 

           // On the first frame the extra music is stopped and the result panel is shown. The tick
           // then becomes -1, so both happen only once per entry.
           if ( this.m_nTick == 1 ) {
               SoundManger.m_StopAnotherMusic();

               Client.m_GetInstance().m_SceneWin.m_ShowResultPanelInfo();

               this.m_nTick = -1;
           }
        }

       public override void Exit() { 
        
       }




    }


}
