// Stands in for Unity's platform services: PlayerPrefs, Time, Input, Random, Screen, Debug, Application, GUI and the Android bridge.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.Json;

namespace UnityEngine
{
    // One JSON file outside the checkout, or the file that UNITY_PLAYERPREFS names; written on every change.
    public static class PlayerPrefs
    {
        static Dictionary<string, object> prefs;

        static string FilePath
        {
            get
            {
                string path = Environment.GetEnvironmentVariable("UNITY_PLAYERPREFS");
                if (string.IsNullOrEmpty(path))
                {
                    string config = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
                    path = Path.Combine(config == "" ? Path.GetTempPath() : config, "unity3d", "ColorLines", "playerprefs.json");
                }
                return path;
            }
        }

        static Dictionary<string, object> Prefs
        {
            get
            {
                if (prefs == null)
                {
                    Load();
                }
                return prefs;
            }
        }

        internal static void Load()
        {
            prefs = new Dictionary<string, object>();
            if (File.Exists(FilePath))
            {
                using JsonDocument doc = JsonDocument.Parse(File.ReadAllText(FilePath));
                foreach (JsonProperty p in doc.RootElement.EnumerateObject())
                {
                    prefs[p.Name] = p.Value.ValueKind == JsonValueKind.Number && p.Value.TryGetInt32(out int i) ? i : p.Value.ToString();
                }
            }
        }

        static void Write()
        {
            string path = Path.GetFullPath(FilePath);
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            File.WriteAllText(path, JsonSerializer.Serialize(Prefs, new JsonSerializerOptions { WriteIndented = true }));
        }

        public static bool HasKey(string key) => Prefs.ContainsKey(key);

        public static int GetInt(string key, int defaultValue = 0) => Prefs.TryGetValue(key, out object v) && v is int i ? i : defaultValue;

        public static string GetString(string key, string defaultValue = "") => Prefs.TryGetValue(key, out object v) && v is string s ? s : defaultValue;

        public static void SetInt(string key, int value)
        {
            Prefs[key] = value;
            Write();
        }

        public static void SetString(string key, string value)
        {
            Prefs[key] = value;
            Write();
        }

        public static void DeleteAll()
        {
            Prefs.Clear();
            Write();
        }

        public static void Save() => Write();
    }

    // Advances by the player's fixed step.
    public static class Time
    {
        public static float time { get; private set; }

        public static float deltaTime { get; private set; }

        public static float realtimeSinceStartup { get; private set; }

        public static float timeScale { get; set; } = 1;

        internal static void Reset()
        {
            time = deltaTime = realtimeSinceStartup = 0;
            timeScale = 1;
        }

        internal static void Step(float step)
        {
            deltaTime = step * timeScale;
            time += deltaTime;
            realtimeSinceStartup += step;
        }
    }

    public enum KeyCode
    {
        Escape = 27,
        Space = 32
    }

    // A key the player presses is down during the next frame.
    public static class Input
    {
        static readonly HashSet<KeyCode> pressed = new HashSet<KeyCode>(), down = new HashSet<KeyCode>();

        public static bool GetKeyDown(KeyCode key) => down.Contains(key);

        internal static void Press(KeyCode key) => pressed.Add(key);

        internal static void NextFrame()
        {
            down.Clear();
            down.UnionWith(pressed);
            pressed.Clear();
        }

        internal static void Reset()
        {
            pressed.Clear();
            down.Clear();
        }
    }

    // One generator, seeded from UNITY_SEED when it is set.
    public static class Random
    {
        static System.Random generator = new System.Random();

        internal static void Seed()
        {
            generator = int.TryParse(Environment.GetEnvironmentVariable("UNITY_SEED"), out int seed) ? new System.Random(seed) : new System.Random();
        }

        public static int Range(int min, int max) => max > min ? generator.Next(min, max) : min;
    }

    public static class Screen
    {
        /// <summary>
        /// The size is fixed here; Unity reports the current width and height of the screen or
        /// window in pixels.
        /// </summary>
        public static int width => 1080;

        public static int height => 1920;
    }

    public static class Debug
    {
        public static void Log(object message) => Console.Out.WriteLine(message);

        /// <summary>
        /// This writes to standard output just as Log does; Unity records it as an error message,
        /// with its own log type.
        /// </summary>
        public static void LogError(object message) => Console.Out.WriteLine(message);
    }

    public enum RuntimePlatform
    {
        Android = 11
    }

    public enum SystemLanguage
    {
        Chinese = 6,
        ChineseSimplified = 40,
        ChineseTraditional = 41
    }

    public enum NetworkReachability
    {
        NotReachable,
        ReachableViaCarrierDataNetwork,
        ReachableViaLocalAreaNetwork
    }

    // The player stands in for the phone, offline; it loads the scenes that it builds.
    public static class Application
    {
        internal static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        static string loading;

        /// <summary>
        /// These return fixed values here; Unity reports the running player's actual editor state,
        /// platform, system language, network reachability and version.
        /// </summary>
        public static bool isEditor => false;

        public static RuntimePlatform platform => RuntimePlatform.Android;

        public static SystemLanguage systemLanguage => SystemLanguage.ChineseSimplified;

        public static NetworkReachability internetReachability => NetworkReachability.NotReachable;

        public static string version => "1.0";

        /// <summary>
        /// This only prints a line; in a built player, Unity's Quit closes the application.
        /// </summary>
        public static void Quit() => Console.Out.WriteLine("[application] Quit");

        // At the end of the frame, as Unity does.
        public static void LoadLevel(string name)
        {
            bool known = scenes.ContainsKey(name);
            if (known)
            {
                loading = name;
            }
            Console.Out.WriteLine("[application] LoadLevel " + name + (known ? "" : ": the project has no scene " + name));
        }

        internal static void EndFrame()
        {
            string name = loading;
            loading = null;
            if (name != null)
            {
                scenes[name]();
            }
        }
    }

    // A label the player clicked is pressed once, the next time it is drawn.
    public static class GUI
    {
        static string clicked;
        static readonly List<string> drawing = new List<string>();
        internal static readonly List<string> drawn = new List<string>();

        /// <summary>
        /// The position is ignored here, and a click is matched to a button by its label alone;
        /// Unity draws the button at that rectangle and tests the pointer against it.
        /// </summary>
        public static bool Button(Rect position, string text)
        {
            drawing.Add(text);
            if (text != clicked)
            {
                return false;
            }
            clicked = null;
            return true;
        }

        internal static bool Click(string text)
        {
            if (drawn.Contains(text))
            {
                clicked = text;
            }
            return drawn.Contains(text);
        }

        internal static void EndFrame()
        {
            drawn.Clear();
            drawn.AddRange(drawing);
            drawing.Clear();
        }
    }

    // The device stand-in: each call prints "[android] NAME.METHOD(ARGS)" and returns a default, but the SDK's
    // online parameters, read from the JSON file that UNITY_ONLINE_PARAMS names (no server); the device never calls back.
    public class AndroidJavaObject
    {
        readonly string javaName;

        /// <summary>
        /// The args are ignored here; Unity passes them to the Java constructor and creates a Java
        /// object.
        /// </summary>
        public AndroidJavaObject(string className, params object[] args)
        {
            javaName = className;
        }

        public override string ToString() => javaName;

        public void Call(string method, params object[] args) => Print(method, args);

        public T Call<T>(string method, params object[] args)
        {
            Print(method, args);
            return Stand<T>(method);
        }

        public void CallStatic(string method, params object[] args) => Print(method, args);

        public T CallStatic<T>(string method, params object[] args)
        {
            Print(method, args);
            if (javaName == "com.zongyi.zysdk.unity.ZYSDKU3D" && method == "GetParamOf")
            {
                return (T)(object)OnlineParam((string)args[0]);
            }
            return Stand<T>(method);
        }

        static string OnlineParam(string key)
        {
            string path = Environment.GetEnvironmentVariable("UNITY_ONLINE_PARAMS");
            if (string.IsNullOrEmpty(path))
            {
                return "";
            }
            using JsonDocument doc = JsonDocument.Parse(File.ReadAllText(path));
            return doc.RootElement.TryGetProperty(key, out JsonElement value) ? value.ToString() : "";
        }

        public T GetStatic<T>(string field) => Stand<T>(field);

        static T Stand<T>(string name) => typeof(T) == typeof(AndroidJavaObject) ? (T)(object)new AndroidJavaObject(name) : default;

        void Print(string method, object[] args)
        {
            string list = string.Join(", ", args.Select(a => a is string s ? "\"" + s + "\"" : a == null ? "null" : Convert.ToString(a, CultureInfo.InvariantCulture)));
            Console.Out.WriteLine("[android] " + javaName + "." + method + "(" + list + ")");
        }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className)
        {
        }
    }
}

namespace UnityEngine.SceneManagement
{
    /// <summary>
    /// Empty in this stub; Unity's SceneManager loads, unloads and reports scenes.
    /// </summary>
    public static class SceneManager
    {
    }
}

namespace UnityEngine.SocialPlatforms
{
    /// <summary>
    /// Empty in this stub; Unity's interface declares the local user and members that report scores
    /// and achievements.
    /// </summary>
    public interface ISocialPlatform
    {
    }
}
