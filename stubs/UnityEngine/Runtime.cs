// Stand-in for the Unity engine (UnityEngine): Debug, Time, Application, Mathf, Resources and
// PlayerPrefs. Logs go to standard output; Resources reads the Resources/ folder beside the game;
// PlayerPrefs keeps its values in PlayerPrefs.txt in the working directory.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;

namespace UnityEngine
{
    public static class Debug
    {
        /// <summary>True only in a development build (Host.Development).</summary>
        public static bool isDebugBuild
        {
            get { return Host.Development; }
        }

        public static void Log(object message) { Write("Log", message); }
        public static void Log(object message, Object context) { Write("Log", message); }
        public static void LogWarning(object message) { Write("Warning", message); }
        public static void LogWarning(object message, Object context) { Write("Warning", message); }
        public static void LogError(object message) { Write("Error", message); }
        public static void LogError(object message, Object context) { Write("Error", message); }

        /// <summary>An exception thrown by a game method called by the engine: "[Exception] Type: message" and its stack.</summary>
        internal static void LogExceptionLine(Exception e)
        {
            Console.WriteLine("[Exception] " + e.GetType().Name + ": " + e.Message + Environment.NewLine + e.StackTrace);
        }

        private static void Write(string level, object message)
        {
            Console.WriteLine("[" + level + "] " + (message == null ? "Null" : message.ToString()));
        }
    }

    /// <summary>Frame time of the host's player loop (Host.Frame).</summary>
    public static class Time
    {
        private static float _timeScale = 1f;

        /// <summary>Seconds of this frame: Host.FrameTime × timeScale, fixed when the frame begins.</summary>
        public static float deltaTime { get; private set; } = Host.FrameTime;

        /// <summary>Sum of the deltaTime of every frame run so far.</summary>
        public static float time { get; private set; }

        public static float timeScale
        {
            get { return _timeScale; }
            set { _timeScale = value; }
        }

        internal static void BeginFrame()
        {
            deltaTime = Host.FrameTime * _timeScale;
            time += deltaTime;
        }

        internal static void ResetClock()
        {
            _timeScale = 1f;
            time = 0f;
            deltaTime = Host.FrameTime;
        }
    }

    public enum RuntimePlatform
    {
        OSXEditor,
        OSXPlayer,
        WindowsPlayer,
        WindowsEditor,
        IPhonePlayer,
        Android,
        LinuxPlayer,
    }

    public static class Application
    {
        /// <summary>The iOS player build.</summary>
        public static RuntimePlatform platform
        {
            get { return RuntimePlatform.IPhonePlayer; }
        }
    }

    /// <summary>No display is here: the size the game's menus are laid out for.</summary>
    public static class Screen
    {
        public static int width { get { return 800; } }

        public static int height { get { return 480; } }
    }

    public struct Mathf
    {
        public static float Floor(float f)
        {
            return (float)Math.Floor(f);
        }
    }

    /// <summary>
    /// Reads assets from Host.ResourcesPath. A path has no extension; the asset's type follows the
    /// file's extension: .txt/.json/.bytes/none → TextAsset, .mat → Material, .prefab → a template
    /// GameObject, .png → Texture2D (Sprite when asked for one), .wav/.ogg → AudioClip. The same
    /// file loads as the same object until Host.Reset.
    /// </summary>
    public static class Resources
    {
        private static readonly Dictionary<string, Object> Cache = new Dictionary<string, Object>();

        public static Object Load(string path)
        {
            return Load(path, typeof(Object));
        }

        public static T Load<T>(string path) where T : Object
        {
            return (T)Load(path, typeof(T));
        }

        /// <summary>Every asset in the folder at path (not its subfolders), or the one asset at path.</summary>
        public static Object[] LoadAll(string path)
        {
            string dir = Path.Combine(Host.ResourcesPath, path ?? "");
            if (Directory.Exists(dir))
            {
                return Directory.GetFiles(dir)
                    .OrderBy(f => f, StringComparer.Ordinal)
                    .Select(f => LoadFile(f, typeof(Object)))
                    .Where(o => !(o is null))
                    .ToArray();
            }
            Object one = Load(path);
            return one is null ? new Object[0] : new[] { one };
        }

        private static Object Load(string path, Type wanted)
        {
            if (string.IsNullOrEmpty(path))
            {
                return null;
            }
            string full = Path.Combine(Host.ResourcesPath, path);
            string dir = Path.GetDirectoryName(full);
            string name = Path.GetFileName(full);
            if (!Directory.Exists(dir))
            {
                return null;
            }
            IEnumerable<string> candidates = Directory.GetFiles(dir)
                .Where(f => string.Equals(Path.GetFileNameWithoutExtension(f), name, StringComparison.OrdinalIgnoreCase))
                .OrderBy(f => Path.GetFileNameWithoutExtension(f) == name ? 0 : 1)
                .ThenBy(f => f, StringComparer.Ordinal);
            foreach (string file in candidates)
            {
                Object asset = LoadFile(file, wanted);
                if (!(asset is null) && wanted.IsInstanceOfType(asset))
                {
                    return asset;
                }
            }
            return null;
        }

        private static Object LoadFile(string file, Type wanted)
        {
            string ext = Path.GetExtension(file).ToLowerInvariant();
            bool sprite = ext == ".png" && wanted == typeof(Sprite);
            string key = file + (sprite ? "|sprite" : "");
            if (Cache.TryGetValue(key, out Object cached) && !cached.destroyed)
            {
                return cached;
            }
            string name = Path.GetFileNameWithoutExtension(file);
            Object asset;
            switch (ext)
            {
                case ".txt":
                case ".json":
                case ".bytes":
                case "":
                    asset = new TextAsset(File.ReadAllText(file));
                    break;
                case ".mat":
                    asset = new Material();
                    break;
                case ".prefab":
                    asset = GameObject.CreateTemplate(name);
                    break;
                case ".png":
                    asset = sprite ? (Object)new Sprite() : new Texture2D();
                    break;
                case ".wav":
                case ".ogg":
                    asset = new AudioClip();
                    break;
                default:
                    return null;
            }
            asset.name = name;
            Cache[key] = asset;
            return asset;
        }

        internal static void ClearCache()
        {
            Cache.Clear();
        }
    }

    /// <summary>
    /// Values kept in PlayerPrefs.txt in the working directory, one "type\tkey\tvalue" line each
    /// (type int or string; \, tab and line breaks escaped with \). Loaded on first use,
    /// written by Save() and Host.Quit().
    /// </summary>
    public static class PlayerPrefs
    {
        private const string FileName = "PlayerPrefs.txt";
        private static Dictionary<string, object> _values;

        private static Dictionary<string, object> Values
        {
            get
            {
                if (_values == null)
                {
                    _values = Read();
                }
                return _values;
            }
        }

        public static int GetInt(string key, int defaultValue = 0)
        {
            return Values.TryGetValue(key, out object v) && v is int i ? i : defaultValue;
        }

        public static void SetInt(string key, int value) { Values[key] = value; }

        public static string GetString(string key, string defaultValue = "")
        {
            return Values.TryGetValue(key, out object v) && v is string s ? s : defaultValue;
        }

        public static void SetString(string key, string value) { Values[key] = value ?? ""; }

        public static bool HasKey(string key) { return Values.ContainsKey(key); }

        public static void Save()
        {
            var text = new StringBuilder();
            foreach (KeyValuePair<string, object> pair in Values)
            {
                string type, value;
                switch (pair.Value)
                {
                    case int i: type = "int"; value = i.ToString(CultureInfo.InvariantCulture); break;
                    default: type = "string"; value = (string)pair.Value; break;
                }
                text.Append(type).Append('\t').Append(Escape(pair.Key)).Append('\t').Append(Escape(value)).Append('\n');
            }
            File.WriteAllText(Path.Combine(Directory.GetCurrentDirectory(), FileName), text.ToString());
        }

        /// <summary>Forgets the values in memory; the next use reads the file again.</summary>
        internal static void Unload()
        {
            _values = null;
        }

        private static Dictionary<string, object> Read()
        {
            var values = new Dictionary<string, object>();
            string path = Path.Combine(Directory.GetCurrentDirectory(), FileName);
            if (!File.Exists(path))
            {
                return values;
            }
            foreach (string line in File.ReadAllLines(path))
            {
                string[] parts = line.Split('\t');
                if (parts.Length != 3)
                {
                    continue;
                }
                string key = Unescape(parts[1]), value = Unescape(parts[2]);
                switch (parts[0])
                {
                    case "int":
                        if (int.TryParse(value, NumberStyles.Integer, CultureInfo.InvariantCulture, out int i)) values[key] = i;
                        break;
                    case "string":
                        values[key] = value;
                        break;
                }
            }
            return values;
        }

        private static string Escape(string s)
        {
            return s.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n").Replace("\r", "\\r");
        }

        private static string Unescape(string s)
        {
            var result = new StringBuilder(s.Length);
            for (int i = 0; i < s.Length; i++)
            {
                if (s[i] == '\\' && i + 1 < s.Length)
                {
                    char c = s[++i];
                    result.Append(c == 't' ? '\t' : c == 'n' ? '\n' : c == 'r' ? '\r' : c);
                }
                else
                {
                    result.Append(s[i]);
                }
            }
            return result.ToString();
        }
    }
}
