/*
 * Runs the game's per-frame components through the Game harness, one fresh game per test, each
 * with its own saved progress. Components are attached either by the typed "add" command with a
 * type name or directly with AddComponent. The tests then run a fixed number of frames and read
 * yaw, sprite names, colours, labels and activity back from the scene. Each expected value
 * therefore depends on how many frames have run since the component was attached. The moto change
 * window tests also restart the game on saved progress, to control which moto the window opens on.
 */
using UnityEngine;
using Xunit;

public class ComponentTests
{
    /// <summary>
    /// The headlight path has no index; the tests append "1" or "2" to reach the two lights.
    /// </summary>
    const string Moto = "UI Root/Anchor/MainPanel/moto", Lights = Moto + "/ui_moto1/moto/TurnNode/headlight";

    /// <summary>
    /// Reads the world yaw, which is kept in 0 to 360, so a turn that lowers the angle shows as 360
    /// minus the turn.
    /// </summary>
    static float Yaw(Game game, string path) { return game.Find(path).transform.eulerAngles.y; }

    [Fact]
    public void AddedComponentsDoTheirWorkEachFrame()
    {
        using (Game game = new Game())
        {
            game.Type("add UI Root/Anchor/MainPanel/Weapon Rotaton");   // misspelt: nothing is added
            // Looking the same name up finds no component, and Type has already asserted that no
            // exception was counted, so an unknown type name is simply ignored.
            Assert.Null(game.Find("UI Root/Anchor/MainPanel/Weapon").GetComponent("Rotaton"));
            game.Type("add UI Root/Anchor/MainPanel/Weapon Rotation", "add UI Root/Anchor/UIPublicPanel/Info/gift FrameAnimation", "frames 6");
            // Both components count from the same "frames 6"; the yaw is compared to two decimal
            // places.
            Assert.Equal(352f, Yaw(game, "UI Root/Anchor/MainPanel/Weapon"), 2);
            Assert.Equal("2", game.Find("UI Root/Anchor/UIPublicPanel/Info/gift").GetComponent<UISprite>().spriteName);
        }
    }

    [Fact]
    public void MotoTurnsAndItsHeadlightsFollowTheAngleToTheScreen()
    {
        using (Game game = new Game())
        {
            game.Type("add " + Moto + " RotationMoto", "frames 84");           // turned 85 degrees
            // 275 is 360 minus the 85 degrees turned, so this turn lowers the yaw.
            Assert.Equal(275f, Yaw(game, Moto), 2);
            Assert.True(game.Active(Lights + "1"));
            Assert.False(game.Active(Lights + "2"));
            // At 85 degrees only the first light is on, and its red channel is at half strength.
            Assert.Equal(0.5f, game.Find(Lights + "1").renderer.material.GetColor("_Color").r, 2);
            game.Type("frames 20");                                          // 105 degrees
            Assert.True(game.Active(Lights + "2"));
            game.Type("frames 195");                                         // 300 degrees: turned away
            Assert.False(game.Active(Lights + "1") || game.Active(Lights + "2"));
            game.Find(Moto).GetComponent<RotationMoto>().angle = 1;
            game.Type("frames 25");                                          // back to 95 degrees on the left
            Assert.True(game.Active(Lights + "1"));
            game.Type("frames 20");                                          // 75 degrees
            Assert.True(game.Active(Lights + "2"));
        }
    }

    [Fact]
    public void FrameAnimationCyclesItsSpritesEverySecondFrame()
    {
        using (Game game = new Game())
        {
            FrameAnimation anim = game.Find("UI Root/Anchor/UIPublicPanel/Info/gift").AddComponent<FrameAnimation>();
            anim.m_strName = "light";
            anim.m_nCount = 2;
            string seen = "";
            // Each pass runs one frame and records the sprite name. The first name recorded is
            // empty, which gives the leading space in the expected string. After that, with
            // m_nCount = 2, light0 and light1 alternate, each held for two frames.
            for (int i = 0; i < 8; i++) { game.Type("frames 1"); seen += anim.GetComponent<UISprite>().spriteName + " "; }
            Assert.Equal(" light0 light0 light1 light1 light0 light0 light1 ", seen);
        }
    }

    [Fact]
    public void CameraSitsBehindItsTargetAndLightFacesTheScreen()
    {
        using (Game game = new Game())
        {
            GameObject target = new GameObject("target"), cam = new GameObject("cam"), light = new GameObject("light");
            target.transform.position = new Vector3(10, 0, 50);
            // A yaw of 90 points the target's forward along +x, so "behind" it means lower x.
            target.transform.eulerAngles = new Vector3(0, 90, 0);
            cam.AddComponent<Camera>();
            cam.AddComponent<MotorCamera>().target = target.transform;
            light.transform.parent = target.transform;
            light.AddComponent<UImotoLight>();
            game.Type("frames 90");
            // Worked: with pitch 26 and yaw 90, the camera's forward is about (0.90, -0.44, 0). So
            // it sits at target + (0, 1.3, 0) + 3.3 × (-0.90, 0.44, 0) ≈ (7.03, 2.75, 50), which
            // is what the x < 10 and y > 1.3 check below relies on.
            Assert.Equal(26f, cam.transform.eulerAngles.x, 2);
            Assert.Equal(90f, cam.transform.eulerAngles.y, 0);
            Vector3 expected = target.transform.position + new Vector3(0, 1.3f, 0) + cam.transform.rotation * -Vector3.forward * 3.3f;
            Assert.True(Vector3.Distance(expected, cam.transform.position) < 0.01f);
            Assert.True(cam.transform.position.x < 10 && cam.transform.position.y > 1.3f);
            // The light's world forward is -z even though its parent faces +x, so the component
            // sets the world direction regardless of the parent's turn.
            Assert.True(Vector3.Distance(new Vector3(0, 0, -1), light.transform.forward) < 0.001f);
        }
    }

    [Fact]
    public void MotoChangeWindowCyclesMotosAndStartsTheRace()
    {
        using (Game game = new Game())
        {
            // The first moto gets state 2 and is saved, then the game restarts with the tutorial
            // index set, so the window opens on moto 0; "back" then steps forward to index 1,
            // which is locked.
            game.Base.m_lMotaItmes[0].m_nState = 2;
            game.Base.SaveMotoItem();
            PlayerPrefs.SetInt("moto_tutroial_index", 1);
            game.Start();
            const string Win = "UI Root/Anchor/MotoChangePanel/";
            game.Type("send Client ShowMotoChangerWindow", "frames 2", "click " + Win + "back");
            Assert.Equal(game.Base.m_lMotaItmes[1].m_nTemplate.m_strName, game.Label("UI Root/Anchor/UIPublicPanel/Info/name"));
            Assert.Contains("cannot tap", game.Type("click " + Win + "StarGame"));   // a locked moto has no start
            game.Type("click " + Win + "font", "click " + Win + "StarGame", "frames 2");
            // Starting from the window creates the scene window and hides the public info panel.
            Assert.NotNull(game.Client.m_SceneWin);
            Assert.False(game.Active("UI Root/Anchor/UIPublicPanel/Info"));
        }
    }

    [Fact]
    public void MotoChangeWindowWrapsAroundBothWaysAndOffersBuyForLockedMotos()
    {
        using (Game game = new Game())
        {
            const string Win = "UI Root/Anchor/MotoChangePanel/";
            // On a fresh game the window opens on moto 0; "font" steps backwards and wraps to the
            // last of the four, index 3, which is locked and so shows Buy.
            game.Type("send Client ShowMotoChangerWindow", "frames 2", "click " + Win + "font");
            Assert.Equal(game.Base.m_lMotaItmes[3].m_nTemplate.m_strName, game.Label("UI Root/Anchor/UIPublicPanel/Info/name"));
            Assert.True(game.Active(Win + "Buy"));
            // From index 3, "back" wraps forward to 0.
            game.Type("click " + Win + "back");
            Assert.Equal(game.Base.m_lMotaItmes[0].m_nTemplate.m_strName, game.Label("UI Root/Anchor/UIPublicPanel/Info/name"));
        }
    }
}
