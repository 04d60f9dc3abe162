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
            Assert.False(game.Active("UI Root/Anchor/LoadPanel"));
            Assert.Equal(game.Client.m_RoadTemplateManager.m_List.Count, game.Base.m_lLevelItems.Count);
            Assert.Equal(1, game.Base.m_lLevelItems.FindAll(l => l.m_nState == (int)LevelItem.LevelState.eOpen).Count);
            Assert.Equal((int)LevelItem.LevelState.eOpen, game.Base.m_lLevelItems[0].m_nState);
            UnityEngine.Transform anchor = game.Find("UI Root/Anchor").transform;
            Assert.Single(anchor.GetComponents<UiDialog>());
            int dialogs = 0;
            for (int i = 0; i < anchor.childCount; i++) if (anchor.GetChild(i).name == "DialogPanel") dialogs++;
            Assert.Equal(1, dialogs);
            Assert.Equal(-400f, game.Client.m_nLeft);
        }
    }
}
