using UnityEngine;
using Xunit;

public class TutorialTests
{
    const string Tut = "click UI Root/Anchor/TutorialPanel/", Text = "UI Root/Anchor/DialogPanel/Panel1/text", Bg = "click UI Root/Anchor/DialogPanel/bg";

    static void BuyMotoAndWeapon(Game game)
    {
        game.Type("click UI Root/Anchor/UIPublicPanel/GiftInfo2/Info/Buy", "frames 5", Tut + "lock(Clone)", "frames 5",
            Tut + "Weapon(Clone)", "frames 5", Tut + "Buy(Clone)", "frames 5");
    }

    [Fact]
    public void FirstStartGuidesFromTheFreeGiftToTheTutorialRace()
    {
        using (Game game = new Game())
        {
            BuyMotoAndWeapon(game);
            game.Type(Tut + "Return(Clone)", "frames 5", Tut + "start(Clone)", "frames 5");
            Assert.Equal(4, game.Client.m_SceneWin.m_nLevelItem.m_nTemplate.m_nType);
            Assert.Equal(2, game.Base.m_lMotaItmes[0].m_nState);
            Assert.Equal(19, game.Base.m_nWeaponIndex);
        }
    }

    [Fact]
    public void MainMenuStepsAreSavedAndResumedAfterARestart()
    {
        using (Game game = new Game())
        {
            game.Type("click UI Root/Anchor/UIPublicPanel/GiftInfo2/Info/Buy", "frames 5", Tut + "lock(Clone)", "frames 5");
            Assert.Equal(31, PlayerPrefs.GetInt("moto_tutroial"));
            game.Start();
            Assert.Equal("进入武器界面，购买武器", game.Label(Text));
            game.Type("frames 5", Tut + "Weapon(Clone)", "frames 5", Tut + "Buy(Clone)", "frames 5");
            Assert.Equal(34, PlayerPrefs.GetInt("moto_tutroial"));
            game.Start();
            Assert.Equal("体验暴力摩托", game.Label(Text));
            Assert.True(game.Active("UI Root/Anchor/TutorialPanel/start(Clone)"));
        }
    }

    [Fact]
    public void RaceStepsPauseUntilTappedThenTheUpgradeStepsFinishTheTutorial()
    {
        using (Game game = new Game())
        {
            BuyMotoAndWeapon(game);
            game.Type(Tut + "Return(Clone)", "frames 5", Tut + "start(Clone)", "frames 110");
            Scene scene = game.Client.m_SceneWin.m_Scene;
            float[] stamps = { 108, 444, 452, 700, 898, 906, 1384 };
            for (int step = 0; step < stamps.Length; step++)
            {
                Transform moto = scene.m_MyMoto.m_Obj.transform;   // the road would bring the moto there
                moto.position = new Vector3(moto.position.x, moto.position.y, stamps[step]);
                game.Type("frames 2", step == 0 ? Tut + "BtnBgObj" : "frames 1");   // the first tapped too early: it waits
                Assert.True(game.Client.m_SceneWin.m_bIsPase);
                Assert.Equal(step, game.Client.m_Tutorial.m_StepCount);
                game.Type("frames 15", Tut + "BtnBgObj", "frames 1");
                Assert.False(game.Client.m_SceneWin.m_bIsPase);
            }
            Assert.Equal(7, game.Client.m_Tutorial.m_StepCount);
            scene.m_ChangeToEnd();
            game.Type("frames 5", "click UI Root/Anchor/SceneWin/ResultPanel/Frame/exit", "frames 5");
            Assert.Equal(1, PlayerPrefs.GetInt("moto_tutroial_index"));
            game.Start();
            Assert.Equal("点击强化，进入升级界面", game.Label(Text));
            int gold = game.Base.m_nGold;
            game.Type("frames 5", Tut + "Property(Clone)", "frames 5", Tut + "LevelUp(Clone)", "frames 5");
            Assert.Equal("恭喜您完成教程", game.Label(Text));
            Assert.Equal(2, game.Base.m_lMotaItmes[0].m_nLevel);
            Assert.True(game.Base.m_nGold < gold);
            game.Type(Tut + "BtnBgObj", "frames 2");
            Assert.False(game.Active("UI Root/Anchor/TutorialPanel"));
            Assert.Equal(1, PlayerPrefs.GetInt("moto_tutroialupdate_index"));
        }
    }

    /// <summary>First start, then both tutorials marked done, the first moto owned and level states set; restarted.</summary>
    static Game AfterTutorial(params int[] levelStates)
    {
        return Game.AfterTutorials(0, () =>
        {
            for (int i = 0; i < levelStates.Length; i++) PlayerPrefs.SetString("moto_levelItem" + i, (i + 1) + "," + levelStates[i] + ",0,0,0");
        });
    }

    static void StartLevel(Game game, int level)
    {
        game.StartRace(level, 120);
        Assert.Equal(level, game.Client.m_SceneWin.m_nLevelItem.m_nTemplate.m_nId);
    }

    [Fact]
    public void StoryLinesShowOneATapThenTheRaceStarts()
    {
        using (Game game = AfterTutorial(1, 0))
        {
            StartLevel(game, 2);
            string[] lines = game.Client.m_SceneWin.m_nLevelItem.m_nTemplate.m_strDrama;
            Assert.Equal(3, lines.Length);
            foreach (string line in lines)
            {
                Assert.Equal(line, game.Label(Text));
                game.Type(Bg, "frames 2");
            }
            Assert.False(game.Active("UI Root/Anchor/DialogPanel"));
            Assert.Equal(SceneState.STATUS.CREATE, game.Client.m_SceneWin.m_Scene.m_eStatus);
            game.Type("frames 150");
            Assert.Equal(SceneState.STATUS.RACE, game.Client.m_SceneWin.m_Scene.m_eStatus);
        }
    }

    [Theory]
    [InlineData(2, 1, false)]   // passed: the story is not told again
    [InlineData(3, 0, false)]   // a level without lines
    [InlineData(4, 3, true)]    // finished but lost: told again
    public void StoryIsToldBeforeLevelsWithLinesNotYetPassed(int level, int state, bool told)
    {
        int[] states = { 1, 0, 0, 0 };
        states[level - 1] = state;
        using (Game game = AfterTutorial(states))
        {
            StartLevel(game, level);
            Assert.Equal(told, game.Active("UI Root/Anchor/DialogPanel"));
        }
    }
}
