// A plain stand-in for the Unity engine: the frame loop, scenes, input, time, preferences and the
// small services the game's scripts call. EngineHost is the host's part, for the start alone.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;

namespace UnityEngine
{
    public static class EngineHost
    {
        /// <summary>Scene builders by build index; the start fills them.</summary>
        public static readonly List<Action> scenes = new List<Action>();
        public static int sceneIndex = -1;
        public static TextWriter output = Console.Out;
        public static readonly List<Exception> errors = new List<Exception>();
        public static Vector3 mousePosition;
        public static bool mouseButton;
        public static readonly HashSet<string> keys = new HashSet<string>();
        public static bool quit;
        /// <summary>Seconds an asynchronous scene load takes.</summary>
        public static float asyncLoadTime = 1.5f;

        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<GameObject> destroyQueue = new List<GameObject>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static readonly List<AsyncOperation> loads = new List<AsyncOperation>();
        internal static bool building, mouseDown;
        internal static int pendingScene = -1;
        static bool lastMouseButton;
        static readonly HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

        /// <summary>The objects in the scene, in the order they were made.</summary>
        public static IEnumerable<GameObject> Objects => objects;

        /// <summary>Takes a scene builder's object out of the scene: Instantiate clones it.</summary>
        public static void MakePrefab(GameObject go)
        {
            go.prefab = true;
            objects.Remove(go);
            foreach (Transform child in go.transform.children) MakePrefab(child.gameObject);
        }

        public static void LoadScene(int index)
        {
            pendingScene = index;
            ApplyLoad();
        }

        /// <summary>Drops every object and starts over, keeping the scene builders.</summary>
        public static void Reset()
        {
            foreach (GameObject go in objects.Where(g => g.transform.parent == null).ToList()) Remove(go);
            destroyQueue.Clear(); coroutines.Clear(); loads.Clear(); touching.Clear();
            keys.Clear(); errors.Clear();
            mouseButton = lastMouseButton = quit = false;
            Time.timeScale = 1.0f;
            Screen.current = Screen.requested = false;
            PlayerPrefs.Open(null);
        }

        public static void Frame(float seconds)
        {
            Time.deltaTime = seconds * Time.timeScale;
            mouseDown = mouseButton && !lastMouseButton;
            lastMouseButton = mouseButton;

            // Bodies move only by their velocity times the frame's time, with no gravity, drag or
            // fixed timestep, unlike Unity, where a Rigidbody falls under gravity by default.
            foreach (Rigidbody body in Live<Rigidbody>()) body.position += body.velocity * Time.deltaTime;

            var colliders = Live<Collider>().Where(c => c.enabled).ToList();
            var now = new HashSet<(Collider, Collider)>();
            for (int i = 0; i < colliders.Count; ++i)
                for (int j = i + 1; j < colliders.Count; ++j)
                {
                    Collider a = colliders[i], b = colliders[j];
                    // Two enabled colliders with overlapping boxes make a trigger pair when either
                    // has a Rigidbody, with no isTrigger check. Only OnTriggerEnter is sent, once
                    // per pair, while Unity also sends OnTriggerStay and OnTriggerExit.
                    if ((a.GetComponent<Rigidbody>() == null && b.GetComponent<Rigidbody>() == null) || !a.bounds.Intersects(b.bounds)) continue;
                    now.Add((a, b));
                    if (touching.Contains((a, b))) continue;
                    a.gameObject.SendMessage("OnTriggerEnter", b, SendMessageOptions.DontRequireReceiver);
                    b.gameObject.SendMessage("OnTriggerEnter", a, SendMessageOptions.DontRequireReceiver);
                }
            touching.Clear();
            touching.UnionWith(now);

            if (mouseDown && Camera.main != null && Physics.Raycast(Camera.main.ScreenPointToRay(mousePosition), out RaycastHit hit))
                hit.transform.gameObject.SendMessage("OnMouseDown", SendMessageOptions.DontRequireReceiver);

            foreach (Animation animation in Live<Animation>()) animation.Advance(Time.deltaTime);

            // Coroutines step here, before Start and Update, and resume next frame whatever they
            // yield. Unity resumes yield null after Update and honours waits such as
            // WaitForSeconds.
            foreach (Coroutine c in coroutines.ToList())
                if (c.owner.gameObject.destroyed || !Step(c)) coroutines.Remove(c);

            var behaviours = Live<MonoBehaviour>().ToList();
            foreach (MonoBehaviour b in behaviours)
                if (!b.started && b.enabled && b.gameObject.activeInHierarchy)
                {
                    b.started = true;
                    // No Awake is ever sent, while Unity calls it when the object is created.
                    Send(b, "Start", null, false);
                }
            foreach (MonoBehaviour b in behaviours)
                if (b.started && b.enabled && b.gameObject.activeInHierarchy) Send(b, "Update", null, false);

            foreach (GameObject go in destroyQueue.ToList()) Remove(go);
            destroyQueue.Clear();
            Screen.current = Screen.requested;
            foreach (AsyncOperation op in loads.ToList())
                if ((op.timeLeft -= seconds) <= 0)
                {
                    loads.Remove(op);
                    op.isDone = true;
                    pendingScene = op.sceneIndex;
                }
            ApplyLoad();
        }

        static bool Step(Coroutine c)
        {
            try { return c.routine.MoveNext(); }
            catch (Exception e) { Report(e); return false; }
        }

        static IEnumerable<T> Live<T>() =>
            objects.ToList().Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<T>().ToList());

        static void ApplyLoad()
        {
            if (pendingScene < 0) return;
            int index = pendingScene;
            pendingScene = -1;
            loads.Clear();
            foreach (GameObject go in objects.Where(g => g.transform.parent == null && !g.keep).ToList()) Remove(go);
            sceneIndex = index;
            int first = objects.Count;
            building = true;
            try { scenes[index](); }
            finally { building = false; }
            foreach (GameObject go in objects.Skip(first).ToList())
                if (go.transform.parent == null && go.activeInHierarchy) go.Notify(true);
        }

        static void Remove(GameObject go)
        {
            if (go.destroyed) return;
            if (go.activeInHierarchy) go.Notify(false);
            foreach (GameObject g in Tree(go))
            {
                foreach (MonoBehaviour b in g.components.OfType<MonoBehaviour>()) Send(b, "OnDestroy", null, false);
                g.destroyed = true;
                foreach (Component c in g.components) c.destroyed = true;
                objects.Remove(g);
            }
            go.transform.parent = null;
        }

        static IEnumerable<GameObject> Tree(GameObject go) =>
            new[] { go }.Concat(go.transform.children.ToList().SelectMany(c => Tree(c.gameObject)));

        internal static IEnumerable<FieldInfo> Fields(Type type)
        {
            for (; type != typeof(MonoBehaviour) && type != null; type = type.BaseType)
                foreach (FieldInfo f in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    yield return f;
        }

        /// <summary>Calls a message method by name, public or private; false where there is none.</summary>
        internal static bool Send(Behaviour b, string method, object value, bool hasValue)
        {
            Type type = b.GetType();
            if (!methods.TryGetValue((type, method), out MethodInfo m))
            {
                // An IEnumerator message such as Start is only invoked, so its body never runs,
                // where Unity starts it as a coroutine.
                for (Type t = type; m == null && t != null; t = t.BaseType)
                    m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                        .FirstOrDefault(x => x.Name == method && x.GetParameters().Length <= 1);
                methods[(type, method)] = m;
            }
            if (m == null || b.destroyed) return false;
            ParameterInfo[] parameters = m.GetParameters();
            object[] args = parameters.Length == 0 ? null
                : new[] { hasValue ? value : parameters[0].HasDefaultValue ? parameters[0].DefaultValue : null };
            try { m.Invoke(b, args); }
            catch (TargetInvocationException e) { Report(e.InnerException); }
            return true;
        }

        /// <summary>As Unity, a script's exception is logged and the frame goes on.</summary>
        static void Report(Exception e)
        {
            errors.Add(e);
            output.WriteLine("Exception: " + e);
        }
    }

    public static class Time
    {
        public static float deltaTime;
        public static float timeScale = 1.0f;
    }

    public static class Input
    {
        public static Vector3 mousePosition => EngineHost.mousePosition;
        /// <summary>
        /// Only button 0 is read, and other buttons always give false, unlike Unity.
        /// </summary>
        public static bool GetMouseButton(int button) => button == 0 && EngineHost.mouseButton;
        public static bool GetMouseButtonDown(int button) => button == 0 && EngineHost.mouseDown;
        /// <summary>
        /// An unknown key name gives false here, where Unity throws.
        /// </summary>
        public static bool GetKey(string name) => EngineHost.keys.Contains(name);
    }

    public static class Screen
    {
        /// <summary>
        /// These sizes are fixed, while in Unity they follow the window or display.
        /// </summary>
        public static int width = 1024;
        public static int height = 768;
        internal static bool current, requested;

        /// <summary>As on a platform, a change is applied at the end of the frame.</summary>
        public static bool fullScreen { get => current; set => requested = value; }
    }

    public enum ThreadPriority { Low, BelowNormal, Normal, High }

    public static class Application
    {
        public static ThreadPriority backgroundLoadingPriority = ThreadPriority.Normal;

        /// <summary>
        /// This only logs and sets the flag, so frames go on running, while a Unity player shuts
        /// down.
        /// </summary>
        public static void Quit()
        {
            EngineHost.output.WriteLine("Application.Quit");
            EngineHost.quit = true;
        }

        /// <summary>
        /// This only logs the URL, where Unity opens it.
        /// </summary>
        public static void OpenURL(string url) => EngineHost.output.WriteLine("Application.OpenURL " + url);
    }

    public static class Debug
    {
        /// <summary>The start runs as a development build.</summary>
        public static bool isDebugBuild => true;
        public static void Log(object message) => EngineHost.output.WriteLine("Debug.Log " + message);
    }

    public static class Random
    {
        static readonly System.Random random = new System.Random();
        public static int Range(int min, int max) => random.Next(min, max);
    }

    /// <summary>Kept in a plain text file of key, type and value lines; in memory where no file is set.</summary>
    public static class PlayerPrefs
    {
        static readonly Dictionary<string, object> values = new Dictionary<string, object>();
        static string path;

        public static void Open(string file)
        {
            path = file;
            values.Clear();
            if (file == null || !File.Exists(file)) return;
            foreach (string[] p in File.ReadAllLines(file).Select(l => l.Split('\t')).Where(p => p.Length == 3))
                values[p[0]] = p[1] == "int" ? int.Parse(p[2], CultureInfo.InvariantCulture) : (object)float.Parse(p[2], CultureInfo.InvariantCulture);
        }

        public static int GetInt(string key, int defaultValue = 0) => values.TryGetValue(key, out object v) && v is int i ? i : defaultValue;
        public static float GetFloat(string key, float defaultValue = 0.0f) => values.TryGetValue(key, out object v) && v is float f ? f : defaultValue;
        public static void SetInt(string key, int value) => Set(key, value);
        public static void SetFloat(string key, float value) => Set(key, value);

        public static void DeleteAll()
        {
            values.Clear();
            Save();
        }

        static void Set(string key, object value)
        {
            values[key] = value;
            Save();
        }

        static void Save()
        {
            if (path != null)
                File.WriteAllLines(path, values.Select(kv => kv.Key + "\t" + (kv.Value is int ? "int" : "float") + "\t"
                    + Convert.ToString(kv.Value, CultureInfo.InvariantCulture)));
        }
    }

    public class AsyncOperation
    {
        public bool isDone;
        internal int sceneIndex;
        internal float timeLeft;
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        public static void LoadScene(int sceneBuildIndex) => EngineHost.pendingScene = sceneBuildIndex;

        public static AsyncOperation LoadSceneAsync(int sceneBuildIndex)
        {
            // The load completes after asyncLoadTime seconds of unscaled frame time, with no
            // progress and no allowSceneActivation, unlike Unity's AsyncOperation.
            var op = new AsyncOperation { sceneIndex = sceneBuildIndex, timeLeft = EngineHost.asyncLoadTime };
            EngineHost.loads.Add(op);
            return op;
        }
    }
}
