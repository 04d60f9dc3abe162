using Xunit;

public class StartTests
{
    [Fact]
    public void FirstStartShowsTheMainMenuAndThePublicBar()
    {
        using (Game game = new Game())
        {
            string shown = game.Type("show UI Root/Anchor");
            Assert.Equal(4, game.Base.m_lMotaItmes.Count);
            Assert.Contains("MainPanel", shown);
            Assert.Equal("0", game.Label("UI Root/Anchor/UIPublicPanel/Info/gold"));
            Assert.Equal(game.Base.m_nMaxPhyscil + "/" + game.Base.m_nMaxPhyscil, game.Label("UI Root/Anchor/UIPublicPanel/Info/Physical/count"));
            Assert.False(game.Active("UI Root/Anchor/RevivePanel"));
        }
    }
}
