// Stand-in for the Unity engine (UnityEngine): the host side of the player. Host is not Unity
// API: it is the stand-in's own entry point, used by the player program and the tests to run
// frames, pause and quit the application and reset the engine between cases. Lifecycle finds and
// calls the game's methods (Awake, Start, Update, messages) by name, as Unity does.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine.SocialPlatforms;

namespace UnityEngine
{
    /// <summary>
    /// Stand-in only (not Unity API): what the Unity player does around the game's code.
    /// </summary>
    public static class Host
    {
        private static string _resourcesPath;

        /// <summary>A development build (player started with -development): sets Debug.isDebugBuild.</summary>
        public static bool Development { get; set; }

        /// <summary>Seconds per frame (before Time.timeScale); 1/30 by default.</summary>
        public static float FrameTime { get; set; } = 1f / 30f;

        /// <summary>The folder Resources.Load reads; by default Resources/ beside the game.</summary>
        public static string ResourcesPath
        {
            get { return _resourcesPath ?? Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Resources"); }
            set { _resourcesPath = value; }
        }

        /// <summary>
        /// Runs one frame: advances Time, then on the enabled Behaviours of active objects in the
        /// scene calls Start (once, before their first Update), then Update, then LateUpdate.
        /// </summary>
        public static void Frame()
        {
            Time.BeginFrame();
            var behaviours = new List<Behaviour>();
            foreach (GameObject go in GameObject.scene.ToArray())
            {
                if (go.activeInHierarchy)
                {
                    behaviours.AddRange(go.components.OfType<Behaviour>());
                }
            }
            foreach (Behaviour b in behaviours)
            {
                if (Runs(b) && !b.started)
                {
                    b.started = true;
                    Lifecycle.Call(b, "Start");
                }
            }
            foreach (Behaviour b in behaviours)
            {
                if (Runs(b) && b.started)
                {
                    Lifecycle.Call(b, "Update");
                }
            }
            foreach (Behaviour b in behaviours)
            {
                if (Runs(b) && b.started)
                {
                    Lifecycle.Call(b, "LateUpdate");
                }
            }
        }

        private static bool Runs(Behaviour b)
        {
            return !b.destroyed && b.enabled && b.gameObject.activeInHierarchy;
        }

        /// <summary>Sends OnApplicationPause(paused) to every live component in the scene.</summary>
        public static void Pause(bool paused)
        {
            foreach (Component c in LiveComponents())
            {
                if (!c.destroyed)
                {
                    Lifecycle.Call(c, "OnApplicationPause", paused);
                }
            }
        }

        /// <summary>
        /// Sends OnApplicationQuit() to every live component in the scene, then destroys the
        /// scene's objects (OnDestroy runs), then saves PlayerPrefs.
        /// </summary>
        public static void Quit()
        {
            foreach (Component c in LiveComponents())
            {
                if (!c.destroyed)
                {
                    Lifecycle.Call(c, "OnApplicationQuit");
                }
            }
            foreach (GameObject go in GameObject.scene.ToArray())
            {
                Object.Destroy(go);
            }
            PlayerPrefs.Save();
        }

        /// <summary>
        /// For tests: destroys everything in the scene without calling any game method, resets
        /// Time, forgets loaded resources and the Social stand-in's state, and makes PlayerPrefs
        /// reload from its file on next use.
        /// </summary>
        public static void Reset()
        {
            GameObject.ClearScene();
            Time.ResetClock();
            Resources.ClearCache();
            PlayerPrefs.Unload();
            GameCenterStandIn.Instance.Clear();
        }

        private static List<Component> LiveComponents()
        {
            var list = new List<Component>();
            foreach (GameObject go in GameObject.scene.ToArray())
            {
                list.AddRange(go.components);
            }
            return list;
        }
    }

    /// <summary>Finds game methods by name whatever their access modifier, and calls them.</summary>
    internal static class Lifecycle
    {
        private const BindingFlags Declared =
            BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

        private static readonly Dictionary<string, MethodInfo> Cache = new Dictionary<string, MethodInfo>();
        private static readonly Dictionary<string, MethodInfo[]> ByName = new Dictionary<string, MethodInfo[]>();

        /// <summary>Calls the method with exactly these parameter types (most-derived declaration), if any.</summary>
        public static void Call(Component target, string method, params object[] args)
        {
            Type[] types = args.Select(a => a.GetType()).ToArray();
            string key = target.GetType().AssemblyQualifiedName + ":" + method + ":" + args.Length;
            MethodInfo m;
            lock (Cache)
            {
                if (!Cache.TryGetValue(key, out m))
                {
                    m = null;
                    for (Type t = target.GetType(); t != null && m == null; t = t.BaseType)
                    {
                        m = t.GetMethod(method, Declared, null, types, null);
                    }
                    Cache[key] = m;
                }
            }
            if (m != null)
            {
                Invoke(m, target, args);
            }
        }

        /// <summary>
        /// SendMessage on one component: null picks a 0-parameter method (or a 1-parameter one that
        /// takes null); a value picks a 1-parameter method whose type accepts it, else one it
        /// converts to, else a 0-parameter method. Returns whether a method was called.
        /// </summary>
        public static bool SendTo(Component target, string method, object value)
        {
            MethodInfo[] methods = MethodsNamed(target.GetType(), method);
            MethodInfo noParam = methods.FirstOrDefault(m => m.GetParameters().Length == 0);
            MethodInfo[] oneParam = methods.Where(m => m.GetParameters().Length == 1).ToArray();
            if (value == null)
            {
                if (noParam != null)
                {
                    Invoke(noParam, target, new object[0]);
                    return true;
                }
                MethodInfo takesNull = oneParam.FirstOrDefault(m => AcceptsNull(m.GetParameters()[0].ParameterType));
                if (takesNull != null)
                {
                    Invoke(takesNull, target, new object[] { null });
                    return true;
                }
                return false;
            }
            MethodInfo assignable = oneParam.FirstOrDefault(m => m.GetParameters()[0].ParameterType.IsInstanceOfType(value));
            if (assignable != null)
            {
                Invoke(assignable, target, new[] { value });
                return true;
            }
            foreach (MethodInfo m in oneParam)
            {
                if (TryConvert(value, m.GetParameters()[0].ParameterType, out object converted))
                {
                    Invoke(m, target, new[] { converted });
                    return true;
                }
            }
            if (noParam != null)
            {
                Invoke(noParam, target, new object[0]);
                return true;
            }
            return false;
        }

        private static bool AcceptsNull(Type t)
        {
            return !t.IsValueType || Nullable.GetUnderlyingType(t) != null;
        }

        private static bool TryConvert(object value, Type target, out object converted)
        {
            converted = null;
            if (!(value is IConvertible))
            {
                return false;
            }
            try
            {
                converted = Convert.ChangeType(value, Nullable.GetUnderlyingType(target) ?? target, CultureInfo.InvariantCulture);
                return true;
            }
            catch (Exception e) when (e is InvalidCastException || e is FormatException || e is OverflowException || e is ArgumentException)
            {
                return false;
            }
        }

        /// <summary>The methods of that name on the type and its bases, most-derived first, overrides once.</summary>
        private static MethodInfo[] MethodsNamed(Type type, string method)
        {
            string key = type.AssemblyQualifiedName + ":" + method;
            lock (ByName)
            {
                if (ByName.TryGetValue(key, out MethodInfo[] cached))
                {
                    return cached;
                }
                var found = new List<MethodInfo>();
                var seen = new HashSet<MethodInfo>();
                for (Type t = type; t != null; t = t.BaseType)
                {
                    foreach (MethodInfo m in t.GetMethods(Declared))
                    {
                        if (m.Name == method && !m.IsGenericMethodDefinition && seen.Add(m.GetBaseDefinition()))
                        {
                            found.Add(m);
                        }
                    }
                }
                cached = found.ToArray();
                ByName[key] = cached;
                return cached;
            }
        }

        /// <summary>Invokes a game method; what it throws is logged as Unity logs it, not rethrown.</summary>
        private static void Invoke(MethodInfo m, object target, object[] args)
        {
            try
            {
                m.Invoke(target, args);
            }
            catch (TargetInvocationException e) when (e.InnerException != null)
            {
                Debug.LogExceptionLine(e.InnerException);
            }
        }
    }
}
