/*
 * Tests the main menu by starting a game past the tutorials with a chosen amount of gold, clicking
 * paths under the main and public panels, and checking labels, sprite names, window activity,
 * saved PlayerPrefs and audio. SDK answers are supplied through "SDK_" environment variables that
 * are set only while the game starts. Answers that arrive later are injected with
 * PlayerLoop.SendMessage, because a typed "send" is reported as not sent for these callbacks.
 * Several tests restart with game.Start to prove a change was saved rather than only shown.
 */
using System;
using UnityEngine;
using Xunit;

/// <summary>The main menu's jobs: browse and unlock motos, settings, about/help, exchange code, prompt, exit.</summary>
public class MainMenuTests
{
    /// <summary>
    /// M is the main panel, P the public panel shared with other windows, and X the exchange dialog
    /// inside M.
    /// </summary>
    const string M = "UI Root/Anchor/MainPanel/", P = "UI Root/Anchor/UIPublicPanel/", X = M + "ExchangePanel/exchange/";

    /// <summary>A restart after the tutorials, with the first moto owned and the gold given.</summary>
    static Game Menu(int gold, string sdk = null, string answer = null)
    {
        // The SDK answer is in place only while the game starts; the finally clears it even when
        // start-up throws, so it cannot leak into another test.
        if (sdk != null) Environment.SetEnvironmentVariable("SDK_" + sdk, answer);
        try { return Game.AfterTutorials(gold); }
        finally { if (sdk != null) Environment.SetEnvironmentVariable("SDK_" + sdk, null); }
    }

    static string Sprite(Game game, string path) { return game.Find(path).GetComponent<UISprite>().spriteName; }
    /// <summary>
    /// The music is taken as the first AudioSource on the object named SoundManger.
    /// </summary>
    static AudioSource Music() { return GameObject.Find("SoundManger").GetComponents<AudioSource>()[0]; }

    [Fact]
    public void BrowseMotosCyclesNameDescriptionAndLockButton()
    {
        using (Game game = Menu(0))
        {
            // Index i lines up with m_lMotaItmes: null means owned, so start shows and lock is not
            // checked; the others give the lock label and speed of each locked moto.
            string[] locks = { null, "60000解锁", "120000解锁", "解锁哈雷蓝鸟" }, speeds = { "80", "84", "90", "98" };
            // "back" steps forward and "font" backwards, wrapping over four motos: from 1 the
            // sequence reaches 2, 3, 0, 1, and "font" from 1 returns to 0.
            foreach (var (button, i) in new[] { ("back", 2), ("back", 3), ("back", 0), ("back", 1), ("font", 0) })
            {
                game.Type("click " + M + button);   // starts on the next moto to buy (1)
                Assert.Equal(game.Base.m_lMotaItmes[i].m_nTemplate.m_strName, game.Label(P + "Info/name"));
                Assert.Contains("速度: [ffffff]" + speeds[i] + "千米/小时", game.Label(M + "MotoDes"));
                Assert.Equal(locks[i] == null, game.Active(M + "start"));
                if (locks[i] != null) Assert.Equal(locks[i], game.Label(M + "lock"));
            }
        }
    }

    [Fact]
    public void UnlockAMotoPaysItsPriceAndIsSaved()
    {
        // 70000 gold is enough for moto 1 at 60000, leaving 10000 for the next check.
        using (Game game = Menu(70000))
        {
            game.Type("click " + M + "lock");
            Assert.True(game.Active(M + "start"));
            Assert.Equal("10000", game.Label(P + "Info/gold"));
            // A restart reloads from the saved file, so the gold and moto state below must have
            // been saved, not only displayed.
            game.Start();
            Assert.Equal(10000, game.Base.m_nGold);
            Assert.Equal(2, game.Base.m_lMotaItmes[1].m_nState);   // owned and ridden
            game.Type("click " + M + "lock");   // the next moto, 120000: too little gold
            // The next moto costs 120000 and only 10000 is left, so a gold gift is offered and its
            // state stays 0.
            Assert.True(game.Active(P + "GoldGift"));
            Assert.Equal(0, game.Base.m_lMotaItmes[2].m_nState);
        }
    }

    [Theory]
    [InlineData(60000, 0, 0)]       // exactly the price: bought, nothing left
    [InlineData(57000, 0, 12)]      // short by 3000 or less
    [InlineData(56999, 0, 11)]      // short by up to 30000
    [InlineData(0, 0, 10)]          // short by up to 80000
    [InlineData(0, 1, 14)]          // 120000 short
    [InlineData(999999, 2, 15)]     // the Harley is only sold as a gift
    public void UnlockPriceAndGiftOfferedForTheShortfall(int gold, int backs, int gift)
    {
        using (Game game = Menu(gold))
        {
            for (int i = 0; i < backs; i++) game.Type("click " + M + "back");
            game.Type("click " + M + "lock");
            // Moto 1 plus the number of backs is the one the lock button tried to unlock.
            MotoItem moto = game.Base.m_lMotaItmes[1 + backs];
            Assert.Equal(gift == 0, moto.m_nState != 0);
            // Gold drops by exactly the price only when bought; otherwise it is unchanged. Worked:
            // 60000 − 60000 = 0.
            Assert.Equal(gift == 0 ? gold - moto.m_nTemplate.m_nDiamond_Price : gold, PlayerPrefs.GetInt("moto_currency_gold"));
            // The gift id depends on the shortfall: 3000 short (57000) gives 12, 3001 short
            // (56999) gives 11, 60000 short gives 10.
            if (gift != 0) Assert.Equal(gift, game.Client.m_PublicWin.m_nGiftTemplate.m_nId);
        }
    }

    [Fact]
    public void SettingsSwitchesFlipShowTheirSpriteAndAreKeptAcrossARestart()
    {
        const string S = M + "SetPanel/set/";
        using (Game game = Menu(0))
        {
            Assert.True(Music().isPlaying);
            game.Type("click " + M + "set");
            // public_musicbtn1 marks a switch that is on and public_musicbtn2 one that is off.
            Assert.Equal("public_musicbtn1", Sprite(game, S + "Music"));
            game.Type("click " + S + "Music", "click " + S + "Sound");
            Assert.Equal("public_musicbtn2", Sprite(game, S + "Music"));
            Assert.Equal("public_musicbtn2", Sprite(game, S + "Sound"));
            Assert.False(Music().isPlaying);
            // After the restart the saved switches apply at once: the music stays silent and
            // button sounds stay off.
            game.Start();
            Assert.False(Music().isPlaying);
            Assert.False(SoundManger.isButtonSound);
            game.Type("click " + M + "set", "click " + S + "Music");
            Assert.Equal("public_musicbtn1", Sprite(game, S + "Music"));
            Assert.Equal("public_musicbtn2", Sprite(game, S + "Sound"));
            Assert.True(Music().isPlaying);
            // Clicking set again closes the panel, so the same button opens and closes it.
            game.Type("click " + M + "set");
            Assert.False(game.Active(M + "SetPanel"));
        }
    }

    [Fact]
    public void AboutShowsTheSdkCompanyTextAndHelpOpensAndBothClose()
    {
        // The company text comes from the SDK_GetCompanyDesc answer given at start-up and is shown
        // unchanged.
        using (Game game = Menu(0, "GetCompanyDesc", "公司: 测试"))
        {
            game.Type("click " + P + "Info/about");
            Assert.Equal("公司: 测试", game.Label(M + "AboutPanel/about/info"));
            game.Type("click " + M + "AboutPanel/about/Close", "click " + P + "Info/help");
            Assert.False(game.Active(M + "AboutPanel"));
            Assert.True(game.Active(M + "HelpPanel"));
            game.Type("click " + M + "HelpPanel/help/Close");
            Assert.False(game.Active(M + "HelpPanel"));
        }
    }

    [Theory]
    [InlineData("ABCDE", "长度不符，请输入9位字母或数字")]
    [InlineData("ABCDE12345", "长度不符，请输入9位字母或数字")]
    [InlineData("ABCD-1234", "含有非字母或数字字符")]
    [InlineData("ABCD12345", "该兑换码无效")]     // valid: the SDK answers 992
    public void ExchangeCodeIsCheckedThenSentToTheSdk(string code, string tips)
    {
        // GetExchange answering "1" at start-up is what makes the exchange button available; the
        // plain game below has none.
        using (Game game = Menu(0, "GetExchange", "1"))
        {
            // Nine letters or digits is the only accepted form: 5 and 10 characters fail on
            // length, and a hyphen fails the character check.
            game.Type("click " + M + "exchange", "text " + X + "Input/Label " + code, "click " + X + "exchangeBtn", "frames 2");
            Assert.Equal(tips, game.Label(X + "tips"));
        }
    }

    [Fact]
    public void ExchangeWindowShowsEachSdkAnswer()
    {
        using (Game plain = Menu(0)) Assert.False(plain.Active(M + "exchange"));   // unless the SDK offers it
        using (Game game = Menu(0, "GetExchange", "1"))
        {
            game.Type("click " + M + "exchange");
            // 150 is not one of 990 to 993, yet it gets the same tip as 993.
            foreach (var a in new[] { ("990", "该兑换码已被使用"), ("991", "该兑换码已兑换过"), ("993", "兑换活动未开放"), ("150", "兑换活动未开放") })
            {
                PlayerLoop.SendMessage("Client", "ExchangeBack", a.Item1);
                Assert.Equal(a.Item2, game.Label(X + "tips"));
            }
            Assert.Contains("not sent", game.Type("send Client ExchangeBack 201"));   // a typed answer passes no check
            Assert.True(game.Active(M + "ExchangePanel"));
            // The same answer, sent through the message path, closes the dialog and opens the gift
            // window for the reward.
            PlayerLoop.SendMessage("Client", "ExchangeBack", "201");
            Assert.False(game.Active(M + "ExchangePanel"));
            Assert.Equal("体验礼包", game.Label(P + "GiftInfo2/Info/name"));
            game.Type("click " + P + "GiftInfo2/Info/Buy");
            // Buying the gift gives one of item 0 and one of item 3.
            Assert.Equal(new[] { 1, 1 }, new[] { game.Base.m_nItemsCount[0], game.Base.m_nItemsCount[3] });
        }
    }

    [Fact]
    public void PromptShowsItsTextThenClosesAfterTwoSeconds()
    {
        using (Game game = Menu(0))
        {
            Assert.Contains("not sent", game.Type("send Client OrderBack 1,14"));   // a typed answer pays nothing
            Assert.False(game.Active("UI Root/Anchor/PromptWin"));
            // An answer starting with 0 is a failed payment and shows the failure prompt.
            PlayerLoop.SendMessage("Client", "OrderBack", "0,14");
            Assert.Equal("支付失败", game.Label("UI Root/Anchor/PromptWin/text"));
            // Worked: two seconds at 30 frames a second is 60 frames, so the prompt is still up
            // after 59 frames and gone after 61.
            game.Type("frames 59");
            Assert.True(game.Active("UI Root/Anchor/PromptWin"));
            game.Type("frames 2");
            Assert.False(game.Active("UI Root/Anchor/PromptWin"));
        }
    }

    [Fact]
    public void ExitWindowCancelClosesItAndOkQuits()
    {
        // SDK_ExitGame is set around the whole game, not only its start, and cleared in finally so
        // later tests start without it.
        Environment.SetEnvironmentVariable("SDK_ExitGame", "0");
        try
        {
            using (Game game = Menu(0))
            {
                // The first Escape only starts the timer; the second, in time, opens the window.
                game.Type("key Escape", "key Escape");
                Assert.True(game.Active(P + "Exit"));
                game.Type("click " + P + "Exit/ExitWinPart/ExitCancel");
                Assert.False(game.Active(P + "Exit"));
                game.Type("key Escape", "key Escape", "click " + P + "Exit/ExitWinPart/ExitOk");
                Assert.True(Application.HasQuit);
            }
        }
        finally { Environment.SetEnvironmentVariable("SDK_ExitGame", null); }
    }

    [Theory]
    [InlineData("0", 40, true)]     // second Escape 1.4 s later
    [InlineData("0", 50, false)]    // 1.7 s later: too late
    [InlineData(null, 1, false)]    // the SDK shows its own exit dialog
    public void ExitNeedsTwoEscapesWithinOneAndAHalfSeconds(string exitGame, int frames, bool opens)
    {
        Environment.SetEnvironmentVariable("SDK_ExitGame", exitGame);
        try
        {
            using (Game game = Menu(0))
            {
                // The frames between the two presses set the gap; 40 frames opens the window and
                // 50 does not.
                game.Type("key Escape", "frames " + frames, "key Escape");
                Assert.Equal(opens, game.Active(P + "Exit"));
            }
        }
        finally { Environment.SetEnvironmentVariable("SDK_ExitGame", null); }
    }
}
