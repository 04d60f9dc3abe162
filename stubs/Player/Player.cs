// Does the Unity player's part: starts the game in the start scene, runs its frames and feeds it the input
// that is typed, one command a line (frames, click, press, release, key, text, send, add, show).
using System;
using System.IO;
using System.Linq;
using UnityEngine;

public class Player
{
    readonly TextWriter m_Out;

    public Player(TextWriter output) { m_Out = output; }

    public static void Main()
    {
        Console.OutputEncoding = System.Text.Encoding.UTF8;
        StartScene.Build();
        Player player = new Player(Console.Out);
        string line;
        while (!Application.HasQuit && (line = Console.ReadLine()) != null) player.Execute(line);
        if (Application.HasQuit) Console.WriteLine("the game quit");
    }

    /// <summary>Carries out one typed command, then runs a frame ("frames N" runs N).</summary>
    public void Execute(string line)
    {
        string[] words = line.Trim().Split(' ', 2, StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0) return;
        string rest = words.Length > 1 ? words[1] : "";
        int frames = 1;
        switch (words[0])
        {
            case "frames": frames = int.Parse(rest); break;
            case "click": Tap(rest, true, true); break;
            case "press": Tap(rest, true, false); break;
            case "release": Tap(rest, false, true); break;
            case "key": Input.PressForNextFrame((KeyCode)Enum.Parse(typeof(KeyCode), rest, true)); break;
            case "text":
                {
                    int space = rest.IndexOf(' ');
                    while (space >= 0 && Find(rest.Substring(0, space)) == null) space = rest.IndexOf(' ', space + 1);
                    GameObject go = FindOrSay(space < 0 ? rest : rest.Substring(0, space));
                    if (go != null) go.GetComponent<UILabel>().text = space < 0 ? "" : rest.Substring(space + 1);
                    break;
                }
            case "send":
                {
                    string[] parts = rest.Split(' ', 3);
                    if (parts.Length > 1 && (parts[1] == "OrderBack" || parts[1] == "ExchangeBack")) { m_Out.WriteLine("not sent: only the phone's SDK answers " + parts[1]); break; }
                    PlayerLoop.SendMessage(parts[0], parts[1], parts.Length > 2 ? parts[2] : null);
                    break;
                }
            case "add":
                {
                    int space = rest.LastIndexOf(' ');
                    GameObject go = FindOrSay(rest.Substring(0, space));
                    if (go != null) go.AddComponent(rest.Substring(space + 1));
                    break;
                }
            case "show": Show(rest); break;
            default: m_Out.WriteLine("unknown command: " + words[0]); return;
        }
        // Frames advance only here, after each command: one per command, or N for "frames N", so
        // "frames 0" runs none. The Unity player keeps running frames without waiting for input.
        for (int i = 0; i < frames && !Application.HasQuit; i++) PlayerLoop.RunFrame();
    }

    /// <summary>What NGUI's UICamera sends to a tapped object.</summary>
    void Tap(string path, bool down, bool up)
    {
        GameObject go = FindOrSay(path);
        if (go == null) return;
        if (!go.activeInHierarchy) { m_Out.WriteLine("cannot tap " + path + ": it is not active"); return; }
        if (down) go.SendMessage("OnPress", true);
        // A separate press and release never send OnClick here. NGUI's UICamera sends OnClick on a
        // release over the object that was pressed, so in this stub only the click command
        // produces a click.
        if (up) go.SendMessage("OnPress", false);
        if (down && up) go.SendMessage("OnClick");
    }

    /// <summary>An object by its full path from its root, "UI Root/Anchor/MainPanel/start"; of same-named siblings, an active one.</summary>
    public static GameObject Find(string path)
    {
        string[] parts = path.Split('/');
        foreach (GameObject root in PlayerLoop.Roots.Where(r => r.name == parts[0]))
        {
            Transform t = root.transform;
            for (int i = 1; i < parts.Length && t != null; i++)
                t = t.Cast<Transform>().Where(c => c.name == parts[i]).OrderBy(c => c.gameObject.activeSelf ? 0 : 1).FirstOrDefault();
            if (t != null) return t.gameObject;
        }
        return null;
    }

    GameObject FindOrSay(string path)
    {
        GameObject go = Find(path);
        if (go == null) m_Out.WriteLine("no object " + path);
        return go;
    }

    void Show(string path)
    {
        if (path.Length == 0)
            foreach (GameObject root in PlayerLoop.Roots) Show(root, 0);
        else
        {
            GameObject go = FindOrSay(path);
            if (go != null) Show(go, 0);
        }
    }

    void Show(GameObject go, int depth)
    {
        if (!go.activeInHierarchy) return;
        string line = new string(' ', depth * 2) + go.name;
        foreach (UILabel label in go.GetComponents<UILabel>()) line += " \"" + label.text.Replace("\n", "\\n") + "\"";
        foreach (UISprite sprite in go.GetComponents<UISprite>()) line += " [" + sprite.spriteName + "]";
        m_Out.WriteLine(line);
        foreach (Transform child in go.transform) Show(child.gameObject, depth + 1);
    }
}
