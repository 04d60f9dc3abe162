using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Starts the game the way the player does, with a saved-progress file of its own,
/// and types the player's commands into it.</summary>
public sealed class Game : IDisposable
{
    /// <summary>
    /// Each Game gets its own file, so no test sees another's saved progress.
    /// </summary>
    readonly string m_Prefs = Path.Combine(Path.GetTempPath(), "moto-test-" + Guid.NewGuid() + ".txt");
    StringWriter m_Out;
    global::Player m_Player;

    public Game(params string[] prefs)
    {
        // This setting is process-wide, which is why tests in this assembly never run in parallel.
        Environment.SetEnvironmentVariable("PLAYERPREFS_FILE", m_Prefs);
        // The file holds one line per argument; with none it is empty, as on a first run.
        File.WriteAllLines(m_Prefs, prefs);
        Start();
    }

    /// <summary>Starts the player again on the same saved progress.</summary>
    public void Start()
    {
        // This is reset on every start, so a payment answer never carries into a restart; the
        // revive tests rely on payments failing.
        AndroidJavaObject.AnswerPaid = false;
        StartScene.Build();
        m_Out = new StringWriter();
        m_Player = new global::Player(m_Out);
        Type("frames 2");
    }

    /// <summary>A first start, then a restart with both tutorials done, the free gift taken, the first moto
    /// owned, the gold given and what <paramref name="seed"/> saves.</summary>
    public static Game AfterTutorials(int gold = 0, Action seed = null)
    {
        Game game = new Game();
        PlayerPrefs.SetInt("moto_currency_gold", gold);
        PlayerPrefs.SetInt("moto_tutroial_index", 1);
        PlayerPrefs.SetInt("moto_tutroialupdate_index", 1);
        PlayerPrefs.SetInt("moto_free_gift", 1);
        PlayerPrefs.SetString("moto_ite0", "1,2,1,0");
        // seed runs after the defaults so it can override them, and before Start so they are
        // loaded.
        if (seed != null) seed();
        game.Start();
        return game;
    }

    /// <summary>From the main menu (which shows the next moto): back to the owned one, start, the level on
    /// the map, the item shop's start, then the frames.</summary>
    public void StartRace(int level, int frames)
    {
        Type("click UI Root/Anchor/MainPanel/font", "click UI Root/Anchor/MainPanel/start", "frames 2",
            "click UI Root/Anchor/MapPanel/Level" + level, "frames 2", "click UI Root/Anchor/BuyItemPanel/StarGame", "frames " + frames);
    }

    /// <summary>Types the commands and gives back what the player printed.</summary>
    public string Type(params string[] commands)
    {
        // Clearing first means only this call's output is returned.
        m_Out.GetStringBuilder().Clear();
        foreach (string c in commands) m_Player.Execute(c);
        // An exception inside any frame fails the test at the command that caused it.
        Assert.Equal(0, PlayerLoop.ExceptionCount);
        return m_Out.ToString();
    }

    public Client Client { get { return Client.m_GetInstance(); } }
    public PlayerBase Base { get { return Client.m_nPlayerBase; } }
    public GameObject Find(string path) { return global::Player.Find(path); }
    public string Label(string path) { return Find(path).GetComponent<UILabel>().text; }
    /// <summary>
    /// A missing object counts as inactive rather than throwing.
    /// </summary>
    public bool Active(string path) { GameObject go = Find(path); return go != null && go.activeInHierarchy; }

    public void Dispose()
    {
        // Cleared so the next Game does not start on a deleted file.
        Environment.SetEnvironmentVariable("PLAYERPREFS_FILE", null);
        File.Delete(m_Prefs);
    }
}
