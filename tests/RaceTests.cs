/*
 * Plays races end to end: a game restarted past the tutorials, with saved items and levels, clicks
 * through the map and item shop into a level. The test then runs frames or writes Scene fields
 * directly. Level 7 counts places, level 3 counts kills and level 12 counts time, and the HUD,
 * ranking, rewards, saved level records and revive offer differ by mode. Direct writes such as
 * m_nRank or m_SetHP, followed by a frame or two, push the scene into a state without playing it
 * out. Frame counts assume 30 frames a second: 260 frames is past the start countdown, while 200
 * is still inside it.
 */
using UnityEngine;
using Xunit;

public class RaceTests
{
    /// <summary>
    /// B is the HUD, R the revive dialog and F the result frame.
    /// </summary>
    const string B = "UI Root/Anchor/SceneWin/BattleWin/", R = "UI Root/Anchor/RevivePanel/", F = "UI Root/Anchor/SceneWin/ResultPanel/Frame/";

    /// <summary>Both tutorials done, moto 1 owned, the level open: main menu start -> map -> level -> item shop start.</summary>
    static Game Race(int level, int gold = 5000, int frames = 12, int[] items = null)
    {
        Game game = Game.AfterTutorials(gold, () =>
        {
            // Two each of items 0 and 3 fill the HUD counters: 3 is Nitrogen and 0 is Missle.
            // Levels 1 to level are saved as open, with all other fields 0.
            PlayerPrefs.SetInt("moto_items_count_ 0", 2);
            PlayerPrefs.SetInt("moto_items_count_ 3", 2);
            for (int i = 1; i <= level; i++) PlayerPrefs.SetString("moto_levelItem" + (i - 1), i + ",0,0,0,0");
        });
        // The path object is filled while inactive and activated only once every node and item id
        // is in, so whatever reads it on activation sees the whole path. Nodes are 10 apart along
        // z.
        if (items != null)
        {   // the item path that the map's item prefab holds
            RoadTemplate t = game.Base.m_lLevelItems[level - 1].m_nTemplate;
            GameObject go = new GameObject("ItemPath");
            go.SetActive(false);
            iTweenPath path = go.AddComponent<iTweenPath>();
            // The name is built from the level template's map id and item path id.
            path.pathName = "Map" + t.m_nMapid + "_" + t.m_nItempathid + "_Item1";
            for (int i = 0; i < items.Length; i++) { path.nodes.Add(new Vector3(0, 0, 10 * i)); path.itemIds.Add(items[i]); }
            go.SetActive(true);
        }
        game.StartRace(level, frames);
        return game;
    }

    static Scene Scene(Game game) { return game.Client.m_SceneWin.m_Scene; }

    [Fact]
    public void RaceRunsWithItsControlsAndHud()
    {
        // 260 frames passes the countdown, so the race is already running when checks begin.
        using (Game game = Race(7, frames: 260))
        {
            Scene s = Scene(game);
            Assert.Equal(SceneState.STATUS.RACE, s.m_eStatus);
            Assert.Equal("5/5", game.Label(B + "RankInfo/text"));
            Assert.Equal("2", game.Label(B + "Nitrogen"));
            game.Type("press " + B + "Left/LeftBtn", "frames 2");
            Assert.Equal(MyMotoState.STATUS.MOVE_LEFT, s.m_MyMoto.m_eStatus);
            game.Type("release " + B + "Left/LeftBtn", "press " + B + "Right/RightBtn", "frames 2");
            Assert.Equal(MyMotoState.STATUS.MOVE_RIGHT, s.m_MyMoto.m_eStatus);
            // Releasing and a few frames return the moto to WALK; each item use takes one from the
            // 2 seeded, so both counters show 1.
            game.Type("release " + B + "Right/RightBtn", "click " + B + "Nitrogen", "click " + B + "Missle", "frames 5");
            Assert.Equal(MyMotoState.STATUS.WALK, s.m_MyMoto.m_eStatus);
            Assert.True(s.m_MyMoto.m_bNitrogenEnable);
            Assert.NotNull(s.m_MissleItem);
            Assert.Equal("1", game.Label(B + "Nitrogen"));
            Assert.Equal("1", game.Label(B + "Missle"));
            game.Type("click " + B + "Mode");
            // The Mode button swaps its sprite and hides the steering buttons; a second click
            // brings them back.
            Assert.Equal("battle_chuping", game.Find(B + "Mode").GetComponent<UISprite>().spriteName);
            Assert.False(game.Active(B + "Left"));
            game.Type("click " + B + "Mode");
            Assert.True(game.Active(B + "Left"));
            float bar = game.Find(B + "DistanceBar/Distance").GetComponent<UISprite>().fillAmount, time = s.m_fCurrenTime;
            game.Type("frames 600");
            // 600 frames at 1/30 s is 20 s; the check allows 19 to leave room for frames lost
            // elsewhere.
            Assert.True(s.m_fCurrenTime > time + 19f);
            Assert.True(game.Find(B + "DistanceBar/Distance").GetComponent<UISprite>().fillAmount > bar);
            game.Type("click " + B + "Interrupt", "frames 30");
            Assert.True(game.Active("UI Root/Anchor/SceneWin/PasePanel"));
            time = s.m_fCurrenTime;
            game.Type("frames 30", "click UI Root/Anchor/SceneWin/PasePanel/continue", "frames 30");
            // 30 frames after continue is one second of race time, so more than 0.9 s must have
            // passed.
            Assert.True(s.m_fCurrenTime > time + 0.9f);
            game.Type("click " + B + "Interrupt", "click UI Root/Anchor/SceneWin/PasePanel/Exit", "frames 2");
            Assert.True(game.Active("UI Root/Anchor/PropertyPanel"));
            // Leaving from the pause menu takes PHYSICL_REDUCE from the full amount, as a lost
            // race does.
            Assert.Equal(game.Base.m_nMaxPhyscil - Comm.PHYSICL_REDUCE, PlayerPrefs.GetInt("moto_currency_physical"));
        }
    }

    [Theory]
    [InlineData(7, "RankInfo/text", "5/5")]
    [InlineData(3, "KillInfo/text", "0/7")]
    [InlineData(12, "time", "00:05.")]
    public void HudShowsWhatTheModeCounts(int level, string label, string shown)
    {
        using (Game game = Race(level, frames: 410))
        {
            Scene s = Scene(game);
            // After 410 frames the time mode shows 5 whole seconds; only the prefix is compared
            // because the fraction varies.
            Assert.StartsWith(shown, game.Label(B + label));
            // Only the place mode (level 7) hides the HP bar.
            Assert.Equal(level != 7, game.Active(B + "HpBar"));
            Assert.Equal(s.m_Template.m_nAimoto_List.Length, s.m_MotoList.Length);
            Assert.Equal(s.m_Template.m_nCar_List.Length, s.m_CarList.Length);
            Assert.Equal(s.m_Template.m_nAimotodeath_List.Length, s.m_AiMotoDeathList.Length);
            // Three of item 1 show as 30 gold, so each is worth 10; End below uses 5, hence the +
            // 50 in the gold checks.
            s.m_MotoGetItems[1] = 3;
            game.Type("frames 6");
            Assert.Equal("30", game.Label(B + "GoldInfo/text"));
        }
    }

    [Theory]
    [InlineData("Nitrogen", 3, "极速燃料箱")]
    [InlineData("Missle", 0, "导弹补给箱")]
    public void WithNoneLeftTheButtonOffersAGiftAndTheRaceWaits(string button, int item, string gift)
    {
        using (Game game = Race(7, frames: 260))
        {
            const string G = "UI Root/Anchor/UIPublicPanel/GiftInfo1/Info/";
            // With the count at 0, a click opens the gift for that item instead of using it.
            game.Base.m_nItemsCount[item] = 0;
            game.Type("click " + B + button, "frames 2");
            Assert.Equal(gift, game.Label(G + "name"));
            float time = Scene(game).m_fCurrenTime;
            game.Type("frames 10");
            // The race clock does not move while the gift window is open; closing it resumes the
            // race.
            Assert.Equal(time, Scene(game).m_fCurrenTime);
            game.Type("click " + G + "Close", "frames 10");
            Assert.False(game.Active(G));
            Assert.True(Scene(game).m_fCurrenTime > time);
        }
    }

    [Fact]
    public void CreateCountsDownIntoRaceAndSpaceStopsAndResumes()
    {
        using (Game game = Race(7, frames: 200))
        {
            Scene s = Scene(game);
            // At 200 frames the countdown is still running, with its sprite on "2"; 60 frames
            // later the race has begun and the number is hidden.
            Assert.Equal(SceneState.STATUS.CREATE, s.m_eStatus);
            Assert.Equal(MyMotoState.STATUS.READY, s.m_MyMoto.m_eStatus);
            Assert.Equal("2", s.m_MyMoto.m_Win.m_NumberSprite.spriteName);
            game.Type("frames 60");
            Assert.Equal(SceneState.STATUS.RACE, s.m_eStatus);
            Assert.Equal(MyMotoState.STATUS.WALK, s.m_MyMoto.m_eStatus);
            Assert.False(s.m_MyMoto.m_Win.m_NumberSprite.gameObject.activeSelf);
            // Space toggles STOP: the AI moto keeps the same position while stopped, and a second
            // Space restarts the race.
            game.Type("key Space", "frames 10");
            Assert.Equal(SceneState.STATUS.STOP, s.m_eStatus);
            Assert.Equal(AiMotoState.STATUS.STOP, s.m_MotoList[0].m_eStatus);
            Vector3 ai = s.m_MotoList[0].m_Obj.transform.position;
            game.Type("frames 10");
            Assert.Equal(ai, s.m_MotoList[0].m_Obj.transform.position);
            game.Type("key Space", "frames 10");
            Assert.Equal(SceneState.STATUS.RACE, s.m_eStatus);
            Assert.NotEqual(ai, s.m_MotoList[0].m_Obj.transform.position);
        }
    }

    [Fact]
    public void AnAiBoostThatOvershootsGivesItsPlaceBackWhenItSlowsDown()
    {
        using (Game game = Race(7, frames: 260))
        {
            Scene s = Scene(game);
            AiMoto ai = s.m_MotoList[0];
            // m_nAddSpeedCount counts boosts in progress; it is reset to 0 and the flag cleared so
            // that one boost can be traced from 0 to 1 and back.
            s.m_nAddSpeedCount = 0;
            ai.m_nSpeedFlag = 0;
            ai.m_SpeedFlag((int)SceneDefine.SPEED_TYPE.TYPE_AIMOTO_SPEED_UP);
            Assert.Equal(1, s.m_nAddSpeedCount);
            // The current speed is set just above the base speed, and one 1/30 s update clears the
            // flag and gives the count back.
            ai.m_nCurrentSpeed = ai.m_nSpeed + 0.01f;
            ai.Update(1f / 30);
            Assert.Equal(0, ai.m_nSpeedFlag);
            Assert.Equal(0, s.m_nAddSpeedCount);
        }
    }

    static Scene End(Game game, int rank = 0, int kills = 0, float time = 0f, bool dead = false)
    {
        Scene s = Scene(game);
        // Five of item 1 add 50 gold; a dead moto is made by setting HP to 0 before the end is
        // forced.
        s.m_nRank = rank; s.m_nKill_Num = kills; s.m_fCurrenTime = time; s.m_MotoGetItems[1] = 5;
        if (dead) s.m_MyMoto.m_nHp = 0;
        s.m_ChangeToEnd();
        game.Type("frames 2");
        return s;
    }

    [Fact]
    public void RaceEndShowsResultsSavesProgressAndLeadsToTheNextLevel()
    {
        using (Game game = Race(7))
        {
            // Worked: rank 1 at level 7 earns 600 on top of 5000, plus 50 for the items.
            End(game, rank: 1, time: 61.5f);
            Assert.True(game.Active(F + "win"));
            Assert.Contains("第 [00ff00]1 ", game.Label(F + "Rank"));
            Assert.Equal("battle_star_1", game.Find(F + "Star/0").GetComponent<UISprite>().spriteName);
            Assert.Equal(5000 + 600 + 50, PlayerPrefs.GetInt("moto_currency_gold"));
            // The level record stores the time truncated: 61.5 saves as 61.
            Assert.Equal("7,1,1,61,1", PlayerPrefs.GetString("moto_levelItem6"));
            // The next level, 8, is saved as open with its other fields still 0.
            Assert.Equal("8,0,0,0,0", PlayerPrefs.GetString("moto_levelItem7"));
            Assert.EndsWith(",1,35", PlayerPrefs.GetString("moto_ite0"));
            Assert.Equal("35/100", game.Label(F + "ExpPanel/ExpPercentage"));
            Assert.Equal("50+600[00ff00](排名奖励)", game.Label("UI Root/Anchor/SceneWin/ResultPanel/GetRewardPanel/gold/Label"));
            game.Type("click UI Root/Anchor/SceneWin/ResultPanel/GetRewardPanel/OkBtn", "frames 12");
            Assert.True(game.Active("UI Root/Anchor/SceneWin/ResultPanel/GetRewardPanel/Exp"));
            game.Type("click " + F + "next", "frames 2");
            Assert.True(game.Active("UI Root/Anchor/BuyItemPanel"));
            Assert.Equal(7, game.Client.m_nCurrentMapIndex);
        }
    }

    [Fact]
    public void CrossingTheFinishLineEndsTheRaceWithTheOrderOfArrival()
    {
        using (Game game = Race(7, frames: 260, items: new[] { 0, 17, 16 }))
        {
            Scene s = Scene(game);
            // Item id 0 makes no item, so only the ids 17 and 16 appear.
            Assert.Equal(2, s.m_ItemList.Count);
            s.m_ItemList[1].m_Collect(0);
            s.m_ItemList[0].m_Collect(8);
            s.m_ItemList[1].m_Collect(8);
            game.Type("frames 2");
            Assert.Equal(SceneState.STATUS.END, s.m_eStatus);
            Assert.Equal(2, s.m_nRank);
            Assert.True(game.Active(F + "win"));
            // The arrival order puts the player second; rank 2 at level 7 earns 400, and no items
            // were set, so nothing is added for them.
            Assert.Equal(5000 + 400, PlayerPrefs.GetInt("moto_currency_gold"));
        }
    }

    [Theory]
    [InlineData(7, 2, 0, 0f, false, 2, 400)]
    [InlineData(7, 4, 0, 0f, false, 4, 0)]
    [InlineData(3, 0, 17, 0f, false, 1, 360)]
    [InlineData(3, 0, 12, 0f, false, 2, 240)]
    [InlineData(3, 0, 6, 0f, false, 4, 0)]
    [InlineData(3, 0, 17, 0f, true, 4, 0)]
    [InlineData(12, 0, 0, 65f, false, 2, 600)]
    [InlineData(12, 0, 0, 95f, false, 4, 0)]
    [InlineData(12, 0, 0, 50f, true, 4, 0)]
    [InlineData(1, 0, 0, 0f, false, 1, 120)]
    public void RaceEndRanksByModeAndRewards(int level, int rank, int kills, float time, bool dead, int ranked, int award)
    {
        using (Game game = Race(level))
        {
            Scene s = End(game, rank, kills, time, dead);
            // Ranks 1 to 3 count as a win.
            bool win = ranked <= 3;
            // Place mode keeps the rank given. Kill mode ranks by kills: 17 is 1st, 12 is 2nd, 6
            // is 4th. Time mode ranks by time: 65 s is 2nd, 95 s is 4th. Death means 4th in both.
            // Level 1 with rank 0 still comes out 1st.
            Assert.Equal(ranked, s.m_nRank);
            Assert.Equal(win, s.m_bWin);
            Assert.Equal(win, game.Active(F + "win"));
            Assert.Equal(5000 + award + 50, PlayerPrefs.GetInt("moto_currency_gold"));
            // The level record's second field is 1 for a win and 3 for a loss, and the third is 1
            // or 0.
            Assert.StartsWith(level + "," + (win ? 1 : 3) + "," + (win ? 1 : 0) + ",", PlayerPrefs.GetString("moto_levelItem" + (level - 1)));
            // The next level's second field is 0 after a win and 2 after a loss.
            Assert.Equal(win ? "0" : "2", PlayerPrefs.GetString("moto_levelItem" + level).Split(',')[1]);
            // Only a loss costs physical strength.
            Assert.Equal(game.Base.m_nMaxPhyscil - (win ? 0 : Comm.PHYSICL_REDUCE), PlayerPrefs.GetInt("moto_currency_physical"));
        }
    }

    [Theory]
    [InlineData("restart", "BuyItemPanel", 6)]
    [InlineData("next", "BuyItemPanel", 7)]
    [InlineData("exit", "PropertyPanel", 6)]
    public void ResultPanelButtonsLeaveTheRace(string button, string window, int mapIndex)
    {
        using (Game game = Race(7))
        {
            // Rank 3 is still a win, so "next" is available; the map index is zero-based, 6 for
            // level 7.
            End(game, rank: 3);
            game.Type("click " + F + button, "frames 2");
            Assert.True(game.Active("UI Root/Anchor/" + window));
            Assert.False(game.Active("UI Root/Anchor/SceneWin"));
            Assert.Equal(mapIndex, game.Client.m_nCurrentMapIndex);
        }
    }

    static MyMoto Die(Game game)
    {
        MyMoto m = Scene(game).m_MyMoto;
        // Taking the full maximum off the HP leaves 0.
        m.m_SetHP(-m.m_nHpMax);
        game.Type("frames 2");
        return m;
    }

    [Fact]
    public void DyingInAKillRaceOffersReviveForGold()
    {
        using (Game game = Race(3, frames: 260))
        {
            MyMoto m = Die(game);
            // With 5000 gold the 3000 revive is paid in gold, so the price label is empty.
            Assert.Equal("花费3000金币复活", game.Label(R + "LabDescription"));
            Assert.Equal("", game.Label(R + "LabPrice"));
            float time = Scene(game).m_fCurrenTime;
            game.Type("frames 10");
            // The clock stays put while the revive dialog is up.
            Assert.Equal(time, Scene(game).m_fCurrenTime);
            game.Type("click " + R + "BtnRevive", "frames 12");
            Assert.Equal(2000, PlayerPrefs.GetInt("moto_currency_gold"));
            Assert.Equal(m.m_nHpMax, m.m_nHp);
            Assert.Equal("100%", game.Label(B + "HpBar/text"));
            // After reviving, a countdown from 3 runs in the dialog, one step per 30 frames; the
            // dialog closes after that, and no death is counted.
            Assert.Equal("准备开始\n3", game.Label(R + "LabDescription"));
            game.Type("frames 30");
            Assert.Equal("准备开始\n2", game.Label(R + "LabDescription"));
            game.Type("frames 60");
            Assert.False(game.Active("UI Root/Anchor/RevivePanel"));
            game.Type("frames 10");
            Assert.True(Scene(game).m_fCurrenTime > time);
            Assert.Equal(0, m.m_nDieCount);
        }
    }

    [Theory]
    [InlineData(3)]
    [InlineData(12)]
    public void WithoutGoldReviveGoesToTheSdkAndDecliningCountsADeath(int level)
    {
        using (Game game = Race(level, gold: 1000, frames: 260))
        {
            MyMoto m = Die(game);
            // With 1000 gold, less than the 3000 needed, the revive is offered as an SDK payment.
            Assert.Equal("2元3000金币", game.Label(R + "LabPrice"));
            game.Type("click " + R + "BtnRevive", "frames 2");
            // With no SDK answer set, the payment fails: the failure prompt shows and gold and HP
            // are unchanged.
            Assert.Equal("支付失败", game.Label("UI Root/Anchor/PromptWin/text"));
            Assert.Equal(1000, game.Base.m_nGold);
            Assert.Equal(0, m.m_nHp);
            game.Type("click " + R + "BtnUnRevive", "frames 2");
            Assert.False(game.Active("UI Root/Anchor/RevivePanel"));
            Assert.Equal(MyMotoState.STATUS.DEATH, m.m_eStatus);
            Assert.Equal(1, m.m_nDieCount);
            game.Type("frames 32");
            // 32 frames after declining, the moto rides again from the position where it was hit.
            Assert.Equal(MyMotoState.STATUS.WALK, m.m_eStatus);
            Assert.Equal(m.m_HitPos, m.m_Obj.transform.position);
        }
    }

    [Fact]
    public void DyingInARaceForPlacesOffersNoRevive()
    {
        using (Game game = Race(7, frames: 260))
        {
            MyMoto m = Die(game);
            // The place mode neither offers a revive nor pauses; the death is counted at once.
            Assert.False(game.Active("UI Root/Anchor/RevivePanel"));
            Assert.False(game.Client.m_SceneWin.m_bIsPase);
            Assert.Equal(MyMotoState.STATUS.DEATH, m.m_eStatus);
            Assert.Equal(1, m.m_nDieCount);
        }
    }

    [Fact]
    public void PathListIsASmoothLaneThroughTheNodes()
    {
        Vector3[] nodes = { new Vector3(0, 0, 0), new Vector3(0, 0, 10), new Vector3(10, 0, 20), new Vector3(10, 0, 30) };
        // Four nodes with 8 steps each between them give 3 × 8 + 1 = 25 points, with node i at
        // index i × 8.
        Vector3[] path = PathHelper.PathList(nodes, 8);
        Assert.Equal(25, path.Length);
        for (int i = 0; i < nodes.Length; i++) Assert.True(Vector3.Distance(nodes[i], path[i * 8]) < 1e-4f);
        // Index 12 is halfway along the middle segment, from (0,0,10) to (10,0,20), so it lies
        // near (5,0,15).
        Assert.InRange(path[12].x, 4f, 6f);
        Assert.InRange(path[12].z, 14f, 16f);
    }

    [Fact]
    public void AnEjectedCarLeavesTheRoad()
    {
        using (Game game = Race(12, frames: 260))
        {
            Car car = Scene(game).m_CarList[0];
            GameObject obj = car.m_Obj;
            Vector3 start = obj.transform.position;
            car.m_ChangeToEject();
            game.Type("frames 15");
            // Within 15 frames of being ejected the car has risen more than 2 units.
            Assert.True(obj.transform.position.y > start.y + 2f);
            game.Type("frames 80");
            Assert.Equal(CarState.STATUS.DEATH, car.m_eStatus);
            // Unity's equality reports a destroyed object as null, so this checks that the car's
            // object was destroyed.
            Assert.True(obj == null);
        }
    }
}
