// Stand-in for the Unity engine's small services: Input, Screen, Application, Debug, Random, PlayerPrefs,
// Resources and the settings the game only sets (RenderSettings, Shader, Handheld, LayerMask).
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace UnityEngine
{
    public enum KeyCode
    {
        None, Backspace, Tab, Return, Escape, Space, Menu, Home,
        UpArrow, DownArrow, RightArrow, LeftArrow,
        A, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
        Alpha0, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9
    }

    public static class Input
    {
        internal static HashSet<KeyCode> s_Down = new HashSet<KeyCode>();
        internal static HashSet<KeyCode> s_Next = new HashSet<KeyCode>();

        /// <summary>The player's part: the key is down during the next frame.</summary>
        public static void PressForNextFrame(KeyCode key) { s_Next.Add(key); }

        /// <summary>
        /// GetKeyDown and GetKey read the same set in this stub, so a key held over several frames
        /// reports down on every one of them. In Unity, GetKeyDown is true only on the frame the
        /// key went down.
        /// </summary>
        public static bool GetKeyDown(KeyCode key) { return s_Down.Contains(key); }
        public static bool GetKey(KeyCode key) { return s_Down.Contains(key); }
        /// <summary>
        /// This stub always gives zero; Unity gives the device's accelerometer reading.
        /// </summary>
        public static Vector3 acceleration { get { return Vector3.zero; } }
    }

    public static class SleepTimeout
    {
        public const int NeverSleep = -1;
        public const int SystemSetting = -2;
    }

    public static class Screen
    {
        /// <summary>
        /// The screen size is fixed at 800 by 480 here; Unity reports the real screen or window
        /// size.
        /// </summary>
        public static int width { get { return 800; } }
        public static int height { get { return 480; } }
        public static int sleepTimeout { get; set; }
    }

    public static class Application
    {
        internal static bool s_Quit;
        public static bool runInBackground { get; set; }
        public static int targetFrameRate { get; set; }
        /// <summary>Ends the player (it stops after the current frame).</summary>
        public static void Quit() { s_Quit = true; }
        public static bool HasQuit { get { return s_Quit; } }
    }

    public static class Debug
    {
        public static void Log(object message) { Console.Error.WriteLine(message); }
        public static void LogWarning(object message) { Console.Error.WriteLine("Warning: " + message); }
        public static void LogError(object message) { Console.Error.WriteLine("Error: " + message); }
        public static void DrawLine(Vector3 start, Vector3 end, Color color) { }
        public static void DrawLine(Vector3 start, Vector3 end) { }
        public static void DrawRay(Vector3 start, Vector3 dir, Color color) { }
        public static void DrawRay(Vector3 start, Vector3 dir) { }
    }

    public static class Random
    {
        /// <summary>
        /// The seed is fixed, so every run draws the same sequence; Unity seeds its generator
        /// differently on each start.
        /// </summary>
        static System.Random s_Random = new System.Random(12345);
        public static int Range(int min, int max) { return max <= min ? min : s_Random.Next(min, max); }
        /// <summary>
        /// NextDouble stays below 1, so max is never returned here; Unity's float Range includes
        /// max.
        /// </summary>
        public static float Range(float min, float max) { return min + (float)s_Random.NextDouble() * (max - min); }
    }

    public static class Handheld
    {
        public static void Vibrate() { }
    }

    public static class RenderSettings
    {
        public static Color ambientLight { get; set; }
    }

    public class Shader : Object
    {
        public static int globalMaximumLOD { get; set; }
    }

    public struct LayerMask
    {
        /// <summary>
        /// Only the built-in layers 0 to 5 are known here, so a layer name the project defines
        /// gives -1.
        /// </summary>
        static readonly string[] s_Names = { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI" };
        public static int NameToLayer(string name) { return Array.IndexOf(s_Names, name); }
    }

    /// <summary>Kept in the file PLAYERPREFS_FILE names (default playerprefs.txt), written at every change.</summary>
    public static class PlayerPrefs
    {
        internal static Dictionary<string, string> s_Values;

        static string FilePath { get { return Environment.GetEnvironmentVariable("PLAYERPREFS_FILE") ?? "playerprefs.txt"; } }

        static Dictionary<string, string> Values
        {
            get
            {
                if (s_Values == null)
                {
                    s_Values = new Dictionary<string, string>();
                    if (File.Exists(FilePath))
                        foreach (string line in File.ReadAllLines(FilePath, Encoding.UTF8))
                        {
                            int tab = line.IndexOf('\t');
                            if (tab > 0) s_Values[Unescape(line.Substring(0, tab))] = Unescape(line.Substring(tab + 1));
                        }
                }
                return s_Values;
            }
        }

        static string Escape(string s) { return s.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n"); }
        static string Unescape(string s)
        {
            StringBuilder b = new StringBuilder();
            for (int i = 0; i < s.Length; i++)
            {
                if (s[i] == '\\' && i + 1 < s.Length) { i++; b.Append(s[i] == 't' ? '\t' : s[i] == 'n' ? '\n' : s[i]); }
                else b.Append(s[i]);
            }
            return b.ToString();
        }

        static void Set(string key, string value) { Values[key] = value; Save(); }

        public static void Save()
        {
            List<string> lines = new List<string>();
            foreach (KeyValuePair<string, string> kv in Values) lines.Add(Escape(kv.Key) + "\t" + Escape(kv.Value));
            File.WriteAllLines(FilePath, lines, Encoding.UTF8);
        }

        public static bool HasKey(string key) { return Values.ContainsKey(key); }
        public static void DeleteAll() { Values.Clear(); Save(); }

        public static void SetInt(string key, int value) { Set(key, value.ToString()); }
        public static void SetFloat(string key, float value) { Set(key, value.ToString("R", System.Globalization.CultureInfo.InvariantCulture)); }
        public static void SetString(string key, string value) { Set(key, value); }

        public static int GetInt(string key) { return GetInt(key, 0); }
        public static int GetInt(string key, int defaultValue)
        {
            string v; int i;
            return Values.TryGetValue(key, out v) && int.TryParse(v, out i) ? i : defaultValue;
        }
        public static float GetFloat(string key) { return GetFloat(key, 0f); }
        public static float GetFloat(string key, float defaultValue)
        {
            string v; float f;
            return Values.TryGetValue(key, out v) && float.TryParse(v, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out f) ? f : defaultValue;
        }
        public static string GetString(string key) { return GetString(key, ""); }
        public static string GetString(string key, string defaultValue)
        {
            string v;
            return Values.TryGetValue(key, out v) ? v : defaultValue;
        }
    }

    /// <summary>The project's prefabs and art are not here: a prefab path gives a blank placeholder object
    /// named after its last part (the same one each time), a material, clip or text a blank one.</summary>
    public static class Resources
    {
        internal static Dictionary<string, Object> s_Assets = new Dictionary<string, Object>();

        public static Object Load(string path)
        {
            // Without a type, this stub picks Material for paths under Skybox/ and GameObject for
            // any other path. Unity returns whatever asset is at the path.
            return Load(path, path.StartsWith("Skybox/") ? typeof(Material) : typeof(GameObject));
        }
        public static T Load<T>(string path) where T : Object { return (T)Load(path, typeof(T)); }
        /// <summary>
        /// This never gives null; Unity returns null when no asset is at the path.
        /// </summary>
        public static Object Load(string path, Type type)
        {
            Object asset;
            string key = type.Name + ":" + path;
            if (!s_Assets.TryGetValue(key, out asset))
            {
                string name = path.Substring(path.LastIndexOf('/') + 1);
                if (type == typeof(GameObject))
                {
                    GameObject go = new GameObject(name, false);
                    go.m_Placeholder = true;
                    asset = go;
                }
                else
                {
                    asset = (Object)Activator.CreateInstance(type, true);
                    asset.name = name;
                }
                s_Assets[key] = asset;
            }
            return asset;
        }
    }
}
