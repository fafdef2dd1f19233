// Stand-in for the Unity engine's services: Time, Debug, Application, PlayerPrefs, Resources, Input, JsonUtility,
// assets (Sprite, TextAsset, AnimationClip), Animator, audio, attributes and WaitForSeconds.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace UnityEngine
{
    public static class Time
    {
        public static float time { get; private set; }
        public static float deltaTime { get; private set; }
        public static float unscaledDeltaTime { get; private set; }
        public static float timeScale { get; set; } = 1f;

        internal static void Advance(float realSeconds)
        {
            unscaledDeltaTime = realSeconds;
            deltaTime = realSeconds * timeScale;
            time += deltaTime;
        }
    }

    public static class Debug
    {
        /// <summary>
        /// Messages go to standard error, unlike Unity, which sends them to its console and log
        /// file.
        /// </summary>
        public static void Log(object message) { Console.Error.WriteLine(message); }

        public static void LogWarning(object message) { Console.Error.WriteLine("Warning: " + message); }

        public static void LogError(object message) { Console.Error.WriteLine("Error: " + message); }

        public static void LogException(Exception exception) { Console.Error.WriteLine("Exception: " + exception); }
    }

    public enum SystemLanguage { Chinese, ChineseSimplified, English, Japanese, French, Korean, German }

    public static class Application
    {
        /// <summary>
        /// Always Simplified Chinese in this stub, whereas Unity reports the device's language.
        /// </summary>
        public static SystemLanguage systemLanguage { get { return SystemLanguage.ChineseSimplified; } }

        /// <summary>
        /// A fixed "1.0" here, while Unity returns the version set in the project's player
        /// settings.
        /// </summary>
        public static string version { get { return "1.0"; } }

        /// <summary>$GAME_SAVE_DIR, else save/ in the current folder.</summary>
        public static string persistentDataPath
        {
            get
            {
                // Unity gives a fixed folder for each platform; this stub builds the path anew and
                // creates the folder on every read.
                string dir = Environment.GetEnvironmentVariable("GAME_SAVE_DIR");
                dir = Path.GetFullPath(string.IsNullOrEmpty(dir) ? "save" : dir);
                Directory.CreateDirectory(dir);
                return dir;
            }
        }
    }

    /// <summary>Kept in PlayerPrefs.txt in the save folder, a key a line, written on each change.</summary>
    public static class PlayerPrefs
    {
        private static Dictionary<string, string> _values;

        private static string FilePath { get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt"); } }

        private static Dictionary<string, string> Values
        {
            get
            {
                if (_values != null) return _values;
                _values = new Dictionary<string, string>();
                if (File.Exists(FilePath))
                    foreach (string line in File.ReadAllLines(FilePath, Encoding.UTF8))
                    {
                        int tab = line.IndexOf('\t');
                        if (tab > 0) _values[line.Substring(0, tab)] = line.Substring(tab + 1).Replace("\\n", "\n");
                    }
                return _values;
            }
        }

        public static int GetInt(string key, int defaultValue = 0)
        {
            return Values.TryGetValue(key, out string v) && int.TryParse(v, out int i) ? i : defaultValue;
        }

        public static string GetString(string key, string defaultValue = "")
        {
            return Values.TryGetValue(key, out string v) ? v : defaultValue;
        }

        public static void SetInt(string key, int value) { Set(key, value.ToString()); }

        public static void SetString(string key, string value) { Set(key, value ?? ""); }

        private static void Set(string key, string value)
        {
            // Each change rewrites the whole file at once, while Unity keeps changes in memory
            // until Save or quit.
            Values[key] = value;
            Save();
        }

        public static void Save()
        {
            var sb = new StringBuilder();
            foreach (var pair in Values) sb.Append(pair.Key).Append('\t').Append(pair.Value.Replace("\n", "\\n")).Append('\n');
            File.WriteAllText(FilePath, sb.ToString(), new UTF8Encoding(false));
        }
    }

    /// <summary>Reads Resources/&lt;path&gt;.* beside the program: text, prefab descriptions; sprites are blank.</summary>
    public static class Resources
    {
        private static readonly Dictionary<string, GameObject> _prefabs = new Dictionary<string, GameObject>();

        public static string Root { get { return Path.Combine(AppContext.BaseDirectory, "Resources"); } }

        public static T Load<T>(string path) where T : Object
        {
            // A blank sprite named after the path's last part comes back even when no such asset
            // exists, whereas Unity returns null for a missing asset.
            if (typeof(T) == typeof(Sprite)) return (T)(object)new Sprite(Path.GetFileName(path));
            if (typeof(T) == typeof(GameObject))
            {
                if (!_prefabs.TryGetValue(path, out GameObject prefab))
                {
                    string file = Path.Combine(Root, path + ".prefab");
                    prefab = File.Exists(file) ? PrefabBuilder.Build(Path.GetFileName(path), File.ReadAllLines(file, Encoding.UTF8)) : null;
                    _prefabs[path] = prefab;
                }
                return (T)(object)prefab;
            }
            if (typeof(T) == typeof(TextAsset))
            {
                string dir = Path.GetDirectoryName(Path.Combine(Root, path));
                if (!Directory.Exists(dir)) return null;
                foreach (string file in Directory.GetFiles(dir, Path.GetFileName(path) + ".*"))
                    return (T)(object)new TextAsset(File.ReadAllText(file, Encoding.UTF8)) { name = Path.GetFileName(path) };
            }
            return null;
        }
    }

    public static class Input
    {
        /// <summary>
        /// Always the zero vector here, unlike Unity, which tracks the pointer.
        /// </summary>
        public static Vector3 mousePosition { get; }
    }

    public static class JsonUtility
    {
        public static string ToJson(object obj)
        {
            return System.Text.Json.JsonSerializer.Serialize(obj, obj.GetType(), new System.Text.Json.JsonSerializerOptions { IncludeFields = true });
        }
    }

    public class Sprite : Object
    {
        public Sprite(string name) { this.name = name; }
    }

    public class TextAsset : Object
    {
        private readonly string _text;

        public TextAsset(string text) { _text = text; }

        public string text { get { return _text; } }
    }

    public class AnimationClip : Object
    {
        /// <summary>
        /// Always 0 in this stub; Unity gives the clip's length in seconds.
        /// </summary>
        public float length { get { return 0f; } }
    }

    /// <summary>
    /// Keeps its parameters and plays no art, but runs its clips' events: `events` gives, per parameter, the
    /// methods its clip calls in order (`isGo: OnAddYinMoney NoGo; isPath: OnStopMoney OnDe`). Setting that bool
    /// true, or that trigger, sends them to its object one a frame on the following frames.
    /// </summary>
    public class Animator : Behaviour
    {
        private static readonly List<Animator> _playing = new List<Animator>();

        [SerializeField] private string events;

        private readonly Dictionary<string, object> _parameters = new Dictionary<string, object>();
        private readonly Queue<string> _pending = new Queue<string>();
        private int _playedAt;

        public void SetBool(string name, bool value)
        {
            _parameters[name] = value;
            if (value) Play(name);
        }

        public void SetInteger(string name, int value) { _parameters[name] = value; }

        public void SetTrigger(string name)
        {
            _parameters[name] = true;
            Play(name);
        }

        private void Play(string parameter)
        {
            if (string.IsNullOrEmpty(events)) return;
            foreach (string clip in events.Split(';'))
            {
                string[] parts = clip.Split(':');
                if (parts[0].Trim() != parameter) continue;
                _pending.Clear();
                foreach (string method in parts[1].Split(' ', StringSplitOptions.RemoveEmptyEntries)) _pending.Enqueue(method);
                _playedAt = Engine.FrameCount;
                if (!_playing.Contains(this)) _playing.Add(this);
            }
        }

        /// <summary>After the frame's Updates: each playing animator sends its clip's next event.</summary>
        internal static void RunEvents()
        {
            foreach (Animator animator in _playing.ToArray())
            {
                if (!Object.Alive(animator) || animator._pending.Count == 0) { _playing.Remove(animator); continue; }
                if (animator._playedAt == Engine.FrameCount || !animator.enabled || !animator.gameObject.activeInHierarchy) continue;
                animator.gameObject.SendMessage(animator._pending.Dequeue(), null);
            }
        }
    }

    public class AudioSource : Behaviour
    {
    }

    public class AudioListener : Behaviour
    {
    }

    public class YieldInstruction
    {
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float m_Seconds;

        public WaitForSeconds(float seconds) { m_Seconds = seconds; }
    }

    [AttributeUsage(AttributeTargets.Field | AttributeTargets.Class)]
    public sealed class SerializeField : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
    public class HeaderAttribute : Attribute
    {
        public HeaderAttribute(string header) { }
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public sealed class RequireComponent : Attribute
    {
        public Type m_Type0;

        public RequireComponent(Type requiredComponent) { m_Type0 = requiredComponent; }
    }

    /// <summary>Android interop with no Java side: calls do nothing and return default values.</summary>
    public class AndroidJavaObject : IDisposable
    {
        public AndroidJavaObject(string className, params object[] args) { }

        public void Call(string methodName, params object[] args) { }

        public T Call<T>(string methodName, params object[] args) { return default(T); }

        public T GetStatic<T>(string fieldName) { return default(T); }

        public void Dispose() { }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className) { }
    }

    public class AndroidJavaProxy
    {
        public AndroidJavaProxy(string javaInterface) { }
    }
}

namespace UnityEngine.UI.Extensions { }

namespace UnityEngine.Playables { }

namespace UnityEngine.ParticleSystemJobs { }
