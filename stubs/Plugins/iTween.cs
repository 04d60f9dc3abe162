// Stand-in for the iTween and iTweenPath plug-ins: ShakePosition shakes an object over the given time and
// puts it back, Pause/SetSpeed act on an object's running tweens; iTweenPath keeps the paths registered by
// name, and a name no live path registered gets a blank straight path along +z (lane N at x = 2N).
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class iTween : MonoBehaviour
{
    public enum EaseType { linear, easeInQuad, easeOutQuad, easeInOutQuad }

    Vector3 m_Amount, m_Origin;
    bool m_Local;
    float m_Time, m_Elapsed, m_Speed = 1f;
    bool m_Paused;

    public static void ShakePosition(GameObject target, Hashtable args)
    {
        iTween tween = target.AddComponent<iTween>();
        tween.m_Amount = args.ContainsKey("amount") ? (Vector3)args["amount"] : Vector3.zero;
        tween.m_Time = args.ContainsKey("time") ? (float)args["time"] : 1f;
        tween.m_Local = args.ContainsKey("islocal") && (bool)args["islocal"];
        tween.m_Origin = tween.m_Local ? target.transform.localPosition : target.transform.position;
    }

    public static void Pause(GameObject target)
    {
        foreach (iTween t in target.GetComponents<iTween>()) t.m_Paused = true;
    }

    public static void SetSpeed(GameObject target, float speed)
    {
        foreach (iTween t in target.GetComponents<iTween>()) t.m_Speed = speed;
    }

    void Update()
    {
        if (m_Paused) return;
        m_Elapsed += Time.deltaTime * m_Speed;
        Vector3 p = m_Origin;
        if (m_Elapsed < m_Time)
        {
            float left = 1f - m_Elapsed / m_Time;
            p += new Vector3(m_Amount.x * Random.Range(-1f, 1f), m_Amount.y * Random.Range(-1f, 1f), m_Amount.z * Random.Range(-1f, 1f)) * left;
        }
        if (m_Local) transform.localPosition = p; else transform.position = p;
        if (m_Elapsed >= m_Time) Destroy(this);
    }
}

public class iTweenPath : MonoBehaviour
{
    static Dictionary<string, iTweenPath> s_Paths = new Dictionary<string, iTweenPath>();

    public string pathName = "";
    public List<Vector3> nodes = new List<Vector3>();
    public List<int> itemIds = new List<int>();

    void OnEnable() { s_Paths[pathName] = this; }
    void OnDisable() { if (s_Paths.ContainsKey(pathName) && s_Paths[pathName] == this) s_Paths.Remove(pathName); }

    /// <summary>The blank path for a name no live path registered: nodes every 20 along +z.</summary>
    const int BlankNodes = 51;
    const float BlankStep = 20f;

    static iTweenPath Lookup(string name)
    {
        iTweenPath path;
        if (s_Paths.TryGetValue(name, out path) && path) return path;
        return null;
    }

    public static Vector3[] GetPath(string name)
    {
        iTweenPath path = Lookup(name);
        if (path != null) return path.nodes.ToArray();
        int digits = name.Length;
        while (digits > 0 && char.IsDigit(name[digits - 1])) digits--;
        int lane = digits < name.Length ? int.Parse(name.Substring(digits)) : 0;
        Vector3[] blank = new Vector3[BlankNodes];
        for (int i = 0; i < BlankNodes; i++) blank[i] = new Vector3(2f * lane, 0f, i * BlankStep);
        return blank;
    }

    public static int[] GetItemIds(string name)
    {
        iTweenPath path = Lookup(name);
        return path != null ? path.itemIds.ToArray() : new int[BlankNodes];
    }

    public static void Clear() { s_Paths.Clear(); }
}
