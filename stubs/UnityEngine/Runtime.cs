// Stand-in for the Unity engine API: time, input, random, resources, player prefs, logging, application and scenes.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public static class Time
    {
        public const float step = 0.02f;
        static float _timeScale = 1;
        internal static bool inFixed;
        public static float time { get; private set; }
        public static float unscaledTime { get; private set; }
        /// <summary>
        /// Unlike Unity's wall-clock value, this advances only once per frame, so it stays the same
        /// throughout a frame.
        /// </summary>
        public static float realtimeSinceStartup { get { return unscaledTime; } }
        public static int frameCount { get; private set; }
        /// <summary>
        /// Frame time is a fixed 0.02 s scaled by timeScale, not measured as in Unity.
        /// </summary>
        public static float deltaTime { get { return inFixed ? fixedDeltaTime : step * _timeScale; } }
        public static float unscaledDeltaTime { get { return step; } }
        public static float fixedDeltaTime { get; set; } = step;
        public static float timeScale { get { return _timeScale; } set { _timeScale = Mathf.Max(0, value); } }

        internal static void BeginFrame() { frameCount++; unscaledTime += step; time += step * _timeScale; }
        internal static void Reset() { time = unscaledTime = 0; frameCount = 0; _timeScale = 1; fixedDeltaTime = step; inFixed = false; }
    }

    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message); }
        public static void Log(object message, Object context) { Log(message); }
        public static void LogWarning(object message) { Console.WriteLine("Warning: " + message); }
        public static void LogWarning(object message, Object context) { LogWarning(message); }
        public static void LogError(object message) { Console.WriteLine("Error: " + message); }
        public static void LogError(object message, Object context) { LogError(message); }
        public static void DrawLine(Vector3 start, Vector3 end) { }
        public static void DrawLine(Vector3 start, Vector3 end, Color color) { }
        public static void DrawLine(Vector3 start, Vector3 end, Color color, float duration) { }
    }

    public static class Random
    {
        static System.Random rng = new System.Random();
        public static void InitState(int seed) { rng = new System.Random(seed); }
        /// <summary>
        /// Unity's value and float Range can return the upper bound, but NextDouble here stays
        /// below 1, so max is never returned.
        /// </summary>
        public static float value { get { return (float)rng.NextDouble(); } }
        public static float Range(float min, float max) { return min + (float)rng.NextDouble() * (max - min); }
        public static int Range(int min, int max) { return max <= min ? min : rng.Next(min, max); }
        [Obsolete] public static float RandomRange(float min, float max) { return Range(min, max); }
        [Obsolete] public static int RandomRange(int min, int max) { return Range(min, max); }
    }

    public static class Resources
    {
        public static Object Load(string path)
        {
            Object[] found = Engine.Resource(path);
            if (found.Length > 0) return found[0];
            foreach (string ext in new[] { "", ".txt", ".json", ".bytes", ".csv" })
            {
                string file = Path.Combine(AppContext.BaseDirectory, "Resources", path + ext);
                if (File.Exists(file)) return new TextAsset(File.ReadAllText(file)) { name = Path.GetFileNameWithoutExtension(path) };
            }
            return null;
        }
        public static T Load<T>(string path) where T : Object
        {
            return Engine.Resource(path).OfType<T>().FirstOrDefault() ?? Load(path) as T;
        }
        public static Object Load(string path, Type type)
        {
            return Engine.Resource(path).FirstOrDefault(type.IsInstanceOfType) ?? (type.IsInstanceOfType(Load(path)) ? Load(path) : null);
        }
        public static Object[] LoadAll(string path) { return Engine.ResourcesUnder(path).ToArray(); }
        public static T[] LoadAll<T>(string path) where T : Object { return Engine.ResourcesUnder(path).OfType<T>().ToArray(); }
    }

    /// <summary>Player prefs kept in a plain text file: PLAYERPREFS_PATH, else playerprefs.txt in the working directory.</summary>
    public static class PlayerPrefs
    {
        static Dictionary<string, object> values;
        static string FilePath { get { return Environment.GetEnvironmentVariable("PLAYERPREFS_PATH") ?? "playerprefs.txt"; } }
        static Dictionary<string, object> Values { get { if (values == null) Reload(); return values; } }

        internal static void Reload()
        {
            values = new Dictionary<string, object>();
            if (!File.Exists(FilePath)) return;
            foreach (string line in File.ReadAllLines(FilePath))
            {
                string[] p = line.Split(new[] { '\t' }, 3);
                if (p.Length < 3) continue;
                string v = Uri.UnescapeDataString(p[2]), k = Uri.UnescapeDataString(p[1]);
                if (p[0] == "i") values[k] = int.Parse(v, CultureInfo.InvariantCulture);
                else if (p[0] == "f") values[k] = float.Parse(v, CultureInfo.InvariantCulture);
                else values[k] = v;
            }
        }
        public static void Save()
        {
            File.WriteAllLines(FilePath, Values.Select(kv => (kv.Value is int ? "i" : kv.Value is float ? "f" : "s") + "\t" +
                Uri.EscapeDataString(kv.Key) + "\t" + Uri.EscapeDataString(Convert.ToString(kv.Value, CultureInfo.InvariantCulture))));
        }
        /// <summary>
        /// Every change is written to the file at once, whereas Unity keeps changes in memory until
        /// Save or quit.
        /// </summary>
        static void Set(string key, object value) { Values[key] = value; Save(); }
        public static void SetInt(string key, int value) { Set(key, value); }
        public static void SetFloat(string key, float value) { Set(key, value); }
        public static void SetString(string key, string value) { Set(key, value ?? ""); }
        public static int GetInt(string key, int defaultValue = 0) { return Values.TryGetValue(key, out object v) && v is int i ? i : defaultValue; }
        public static float GetFloat(string key, float defaultValue = 0) { return Values.TryGetValue(key, out object v) && v is float f ? f : defaultValue; }
        public static string GetString(string key, string defaultValue = "") { return Values.TryGetValue(key, out object v) && v is string s ? s : defaultValue; }
        public static bool HasKey(string key) { return Values.ContainsKey(key); }
        public static void DeleteKey(string key) { if (Values.Remove(key)) Save(); }
        public static void DeleteAll() { Values.Clear(); Save(); }
    }

    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }
    public struct Touch
    {
        public Vector2 position { get; set; }
        public TouchPhase phase { get; set; }
    }

    /// <summary>Input fed by the host: keys down for one frame, axes, touches.</summary>
    public static class Input
    {
        static readonly HashSet<KeyCode> down = new HashSet<KeyCode>();
        static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
        static readonly List<Touch> pending = new List<Touch>();
        static Touch[] current = new Touch[0];

        public static void PressKey(KeyCode key) { down.Add(key); }
        public static void SetAxis(string name, float value) { axes[name] = value; }
        public static void AddTouch(Touch touch) { pending.Add(touch); }
        internal static void EndFrame()
        {
            down.Clear();
            // Only one queued touch is exposed per frame, in the order the touches were added,
            // whereas Unity lists every touch present.
            current = pending.Take(1).ToArray();
            if (pending.Count > 0) pending.RemoveAt(0);
        }
        internal static void Reset() { down.Clear(); axes.Clear(); pending.Clear(); current = new Touch[0]; }

        public static bool GetKeyDown(KeyCode key) { return down.Contains(key); }
        public static bool GetKeyDown(string name) { return Enum.TryParse(name, true, out KeyCode k) && GetKeyDown(k); }
        public static float GetAxis(string name) { return axes.TryGetValue(name, out float v) ? v : 0; }
        public static Touch[] touches { get { return current; } }
    }

    public enum KeyCode
    {
        None = 0, Backspace = 8, Tab = 9, Return = 13, Escape = 27, Space = 32,
        Alpha0 = 48, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
        A = 97, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
        UpArrow = 273, DownArrow, RightArrow, LeftArrow,
        LeftShift = 304, Mouse0 = 323, Mouse1, Mouse2
    }

    public static class Screen
    {
        public static int width { get; set; } = 1280;
        public static int height { get; set; } = 720;
    }

    public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }

    public static class Application
    {
        /// <summary>Set by a host or test to report another network state; null reads the machine's.</summary>
        public static NetworkReachability? reachabilityOverride;
        public static NetworkReachability internetReachability
        {
            get
            {
                if (reachabilityOverride.HasValue) return reachabilityOverride.Value;
                bool up = System.Net.NetworkInformation.NetworkInterface.GetAllNetworkInterfaces().Any(n =>
                    n.OperationalStatus == System.Net.NetworkInformation.OperationalStatus.Up &&
                    n.NetworkInterfaceType != System.Net.NetworkInformation.NetworkInterfaceType.Loopback);
                return up ? NetworkReachability.ReachableViaLocalAreaNetwork : NetworkReachability.NotReachable;
            }
        }
        public static void LoadLevel(string name) { Engine.pendingScene = name; }
        public static string loadedLevelName { get { return Engine.sceneName; } }
        /// <summary>
        /// This only prints the URL, whereas Unity opens it in the system browser.
        /// </summary>
        public static void OpenURL(string url) { Console.WriteLine("OpenURL " + url); }
        public static int targetFrameRate { get; set; } = -1;
    }

    public class YieldInstruction { }
    public sealed class WaitForSeconds : YieldInstruction { internal float seconds; public WaitForSeconds(float seconds) { this.seconds = seconds; } }
    public sealed class WaitForEndOfFrame : YieldInstruction { }
    public abstract class CustomYieldInstruction : IEnumerator
    {
        public abstract bool keepWaiting { get; }
        public object Current { get { return null; } }
        public bool MoveNext() { return keepWaiting; }
        public void Reset() { }
    }
    public class WaitForSecondsRealtime : CustomYieldInstruction
    {
        internal float waitTime;
        public WaitForSecondsRealtime(float time) { waitTime = time; }
        /// <summary>
        /// Always false, so the wait ends at once instead of after waitTime real seconds as in
        /// Unity.
        /// </summary>
        public override bool keepWaiting { get { return false; } }
    }

    [AttributeUsage(AttributeTargets.Field)] public class SerializeField : Attribute { }
    [AttributeUsage(AttributeTargets.Field)] public class HideInInspector : Attribute { }
    [AttributeUsage(AttributeTargets.Field, AllowMultiple = true)] public class HeaderAttribute : Attribute { public HeaderAttribute(string header) { } }
    [AttributeUsage(AttributeTargets.Class)] public class ExecuteInEditMode : Attribute { }
    [AttributeUsage(AttributeTargets.Class)] public class AddComponentMenu : Attribute { public AddComponentMenu(string menuName) { } }
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public class RequireComponent : Attribute
    {
        public Type m_Type0, m_Type1, m_Type2;
        public RequireComponent(Type requiredComponent) { m_Type0 = requiredComponent; }
        public RequireComponent(Type requiredComponent, Type requiredComponent2) { m_Type0 = requiredComponent; m_Type1 = requiredComponent2; }
        public RequireComponent(Type requiredComponent, Type requiredComponent2, Type requiredComponent3) { m_Type0 = requiredComponent; m_Type1 = requiredComponent2; m_Type2 = requiredComponent3; }
    }
}

namespace UnityEngine.SceneManagement
{
    // The scripts name this namespace and use none of its members.
    internal static class Placeholder
    {
    }
}
