// Stand-in for Unity's services: Time, PlayerPrefs (in memory), Resources (files under the output's
// Resources folder, placeholders and host-registered prefabs), Debug and Application logging, Input
// and Screen (set by the host), scenes by build index, WWW (a real GET), the Android bridge (Java
// classes only where the host registers them) and the device (which does nothing).
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Reflection;
using System.Threading.Tasks;

namespace UnityEngine
{
    public static class Time
    {
        public static float deltaTime { get { return Host.deltaTime; } }
        public static float realtimeSinceStartup { get { return (float)Host.realTime; } }
        public static float timeScale { get { return Host.timeScale; } set { Host.timeScale = value; } }
    }

    public static class PlayerPrefs
    {
        /// <summary>
        /// Prefs live only in this dictionary for as long as the process runs, unlike Unity, which
        /// saves them to disk between runs.
        /// </summary>
        static readonly Dictionary<string, object> prefs = new Dictionary<string, object>();
        public static bool HasKey(string key) { return prefs.ContainsKey(key); }
        public static void DeleteAll() { prefs.Clear(); }
        public static void SetInt(string key, int value) { prefs[key] = value; }
        public static void SetFloat(string key, float value) { prefs[key] = value; }
        public static void SetString(string key, string value) { prefs[key] = value; }
        public static int GetInt(string key) { return GetInt(key, 0); }
        public static int GetInt(string key, int defaultValue) { object v; return prefs.TryGetValue(key, out v) && v is int i ? i : defaultValue; }
        public static float GetFloat(string key) { return GetFloat(key, 0); }
        public static float GetFloat(string key, float defaultValue) { object v; return prefs.TryGetValue(key, out v) && v is float f ? f : defaultValue; }
        public static string GetString(string key) { return GetString(key, ""); }
        public static string GetString(string key, string defaultValue) { object v; return prefs.TryGetValue(key, out v) && v is string s ? s : defaultValue; }
    }

    public class TextAsset : Object
    {
        public string text { get; internal set; }
    }
    public class AudioClip : Object { }
    public class Texture : Object { }
    public class Texture2D : Texture
    {
        public int width, height;
        public Texture2D(int width, int height) { this.width = width; this.height = height; }
    }
    public class Sprite : Object
    {
        public Rect rect { get; private set; }
        public Texture2D texture { get; private set; }
        /// <summary>
        /// The pivot argument is ignored and the sprite keeps no pivot, unlike Unity, which stores
        /// it.
        /// </summary>
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot) { return new Sprite { texture = texture, rect = rect }; }
    }
    public class Material : Object
    {
        readonly Dictionary<string, Texture> textures = new Dictionary<string, Texture>();
        public void SetTexture(string name, Texture value) { textures[name] = value; }
        public Texture GetTexture(string name) { Texture t; return textures.TryGetValue(name, out t) ? t : null; }
    }
    public class RuntimeAnimatorController : Object { }

    public static class Resources
    {
        static readonly Dictionary<string, Object> loaded = new Dictionary<string, Object>();

        public static Object Load(string path) { return Load(path, typeof(Object)); }
        public static T Load<T>(string path) where T : Object { return Load(path, typeof(T)) as T; }

        // Paths are given without extension. The host's prefabs come first, then the files that
        // ship under Resources/: text becomes a TextAsset, an empty placeholder the asked-for type.
        public static Object Load(string path, Type type)
        {
            Object prefab;
            if (Host.prefabs.TryGetValue(path, out prefab)) return type.IsInstanceOfType(prefab) ? prefab : null;
            string dir = Path.Combine(AppContext.BaseDirectory, "Resources", Path.GetDirectoryName(path) ?? "");
            if (!Directory.Exists(dir)) return null;
            string file = Array.Find(Directory.GetFiles(dir), f => Path.GetFileNameWithoutExtension(f) == Path.GetFileName(path));
            if (file == null) return null;
            string key = path + "|" + type.FullName;
            Object asset;
            if (loaded.TryGetValue(key, out asset)) return asset;
            string ext = Path.GetExtension(file);
            if (ext == ".json" || ext == ".txt") asset = new TextAsset { text = File.ReadAllText(file) };
            else if (type != typeof(Object) && !type.IsAbstract && typeof(Object).IsAssignableFrom(type) && type.GetConstructor(Type.EmptyTypes) != null) asset = (Object)Activator.CreateInstance(type);
            else if (ext == ".wav") asset = new AudioClip();
            else if (ext == ".mat") asset = new Material();
            if (asset == null || !type.IsInstanceOfType(asset)) return null;
            asset.name = Path.GetFileName(path);
            loaded[key] = asset;
            return asset;
        }
    }

    public enum LogType { Error, Assert, Warning, Log, Exception }

    public interface ILogger
    {
        bool logEnabled { get; set; }
    }

    class Logger : ILogger
    {
        public bool logEnabled { get; set; } = true;
    }

    public static class Debug
    {
        public static ILogger unityLogger { get; } = new Logger();
        public static void Log(object message) { Write(message, LogType.Log); }
        public static void LogWarning(object message) { Write(message, LogType.Warning); }
        public static void LogError(object message) { Write(message, LogType.Error); }
        public static void LogException(Exception exception) { Write(exception, LogType.Exception); }
        static void Write(object message, LogType type)
        {
            if (!unityLogger.logEnabled) return;
            string text = message == null ? "Null" : message.ToString();
            Application.Send(text, type == LogType.Exception ? text : "", type);
        }
    }

    public static class Application
    {
        public delegate void LogCallback(string condition, string stackTrace, LogType type);
        public static event LogCallback logMessageReceived;
        public static int targetFrameRate = -1;
        public static bool isEditor { get { return false; } }
        internal static void Send(string condition, string stackTrace, LogType type)
        {
            LogCallback handler = logMessageReceived;
            if (handler != null) handler(condition, stackTrace, type);
        }
    }

    public static class Handheld
    {
        // The device is not here: vibration does nothing.
        public static void Vibrate() { }
    }

    public static class Screen
    {
        /// <summary>
        /// These are fixed, writable fields set from outside, unlike Unity, where width and height
        /// are read-only and come from the display.
        /// </summary>
        public static int width = 1080;
        public static int height = 1920;
    }

    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

    public struct Touch
    {
        public int fingerId;
        public Vector2 position;
        public Vector2 deltaPosition;
        public TouchPhase phase;
    }

    public enum KeyCode { None = 0, Escape = 27 }

    public static class Input
    {
        public static int touchCount { get { return Host.Touches.Count; } }
        public static Touch GetTouch(int index) { return Host.Touches[index]; }
        public static Vector3 mousePosition { get { return Host.MousePosition; } }
        public static bool GetKeyUp(KeyCode key) { return Host.KeysUp.Contains(key); }
    }

    public struct LayerMask
    {
        static readonly string[] names = { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI", "", "", "StaticModel", "MoveModel", "LevelModel" };
        public static int NameToLayer(string layerName) { return Array.IndexOf(names, layerName); }
        public static int GetMask(params string[] layerNames)
        {
            int mask = 0;
            foreach (string n in layerNames) { int l = NameToLayer(n); if (l >= 0) mask |= 1 << l; }
            return mask;
        }
    }

    public class AsyncOperation : YieldInstruction
    {
        internal int sceneIndex;
        public float progress { get; internal set; }
        public bool isDone { get; internal set; }
        public bool allowSceneActivation = true;
    }

    /// <summary>A real HTTP GET; the coroutine that yields it waits until the answer or the error.</summary>
    public class WWW : CustomYieldInstruction
    {
        static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(10) };
        readonly Task<string> request;
        public WWW(string url) { request = client.GetStringAsync(url); }
        public bool isDone { get { return request.IsCompleted; } }
        public override bool keepWaiting { get { return !isDone; } }
        public string error
        {
            get
            {
                if (!request.IsCompleted) return null;
                return request.IsFaulted || request.IsCanceled ? (request.Exception?.GetBaseException().Message ?? "canceled") : null;
            }
        }
        public string text { get { return request.IsCompletedSuccessfully ? request.Result : ""; } }
    }

    public class AndroidJavaException : Exception
    {
        public AndroidJavaException(string message) : base(message) { }
    }

    /// <summary>
    /// A Java object or class. Outside Android there is no Java: a class that the host has not
    /// registered can't be had and the constructor throws, as Unity does. Calls go by name to the
    /// registered Java side's C# methods.
    /// </summary>
    public class AndroidJavaObject
    {
        internal readonly string className;
        internal object javaSide;
        internal AndroidJavaObject(object javaSide, string className) { this.javaSide = javaSide; this.className = className; }
        /// <summary>
        /// The args are ignored and no Java constructor runs, unlike Unity, which passes them to
        /// the Java constructor.
        /// </summary>
        public AndroidJavaObject(string className, params object[] args)
        {
            this.className = className;
            if (!Host.javaClasses.TryGetValue(className, out javaSide))
                throw new AndroidJavaException("java.lang.ClassNotFoundException: " + className);
        }
        public void CallStatic(string methodName, params object[] args) { Invoke(methodName, args); }
        public T CallStatic<T>(string methodName, params object[] args) { return (T)Wrap(Invoke(methodName, args), typeof(T)); }
        public T GetStatic<T>(string fieldName)
        {
            object side = Side();
            FieldInfo f = side.GetType().GetField(fieldName);
            PropertyInfo p = side.GetType().GetProperty(fieldName);
            if (f == null && p == null) throw new AndroidJavaException("java.lang.NoSuchFieldError: " + fieldName);
            return (T)Wrap(f != null ? f.GetValue(side) : p.GetValue(side), typeof(T));
        }
        object Side()
        {
            // A class that was registered and is no longer is gone from the Java side too; a class
            // registered again answers from its new Java side.
            if (className == null) return javaSide;
            if (!Host.javaClasses.TryGetValue(className, out object side))
                throw new AndroidJavaException("java.lang.ClassNotFoundException: " + className);
            return side;
        }
        object Invoke(string methodName, object[] args)
        {
            object side = Side();
            MethodInfo m = side.GetType().GetMethod(methodName);
            if (m == null) throw new AndroidJavaException("java.lang.NoSuchMethodError: " + methodName);
            try { return m.Invoke(side, args); }
            catch (TargetInvocationException e) { throw new AndroidJavaException(e.InnerException.Message); }
        }
        static object Wrap(object value, Type type)
        {
            if (type == typeof(AndroidJavaObject) && value != null && !(value is AndroidJavaObject)) return new AndroidJavaObject(value, null);
            return value;
        }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className) { }
    }

    /// <summary>A C# object that Java calls back; Invoke calls its method of that name.</summary>
    public class AndroidJavaProxy
    {
        /// <summary>
        /// The interface name is ignored here, unlike Unity, which builds a Java proxy for that
        /// interface.
        /// </summary>
        public AndroidJavaProxy(string javaInterface) { }
        public virtual object Invoke(string methodName, object[] args)
        {
            MethodInfo m = GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (m == null) throw new AndroidJavaException("No such proxy method: " + methodName);
            return m.Invoke(this, args);
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public int buildIndex { get; internal set; }
    }

    public static class SceneManager
    {
        public static event Events.UnityAction<Scene, Scene> activeSceneChanged;
        public static Scene GetActiveScene() { return new Scene { buildIndex = Host.activeScene }; }
        // The load happens at the end of the frame, as in Unity.
        public static void LoadScene(int sceneBuildIndex) { Host.pendingScene = sceneBuildIndex; }
        public static AsyncOperation LoadSceneAsync(int sceneBuildIndex)
        {
            AsyncOperation op = new AsyncOperation { sceneIndex = sceneBuildIndex };
            Host.loads.Add(op);
            return op;
        }
        internal static void ActiveSceneChanged(Scene from, Scene to)
        {
            Events.UnityAction<Scene, Scene> handler = activeSceneChanged;
            if (handler != null) Host.Guard(() => handler(from, to));
        }
    }
}

namespace UnityEngine.Events
{
    public delegate void UnityAction<T0, T1>(T0 arg0, T1 arg1);
}
