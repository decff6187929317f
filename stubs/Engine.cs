// Stand-in for the Unity engine, not Unity's code: the frame loop, scenes, the log and quitting.
// Engine is the small entry that the host example and the tests drive.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Object> destroyQueue = new List<Object>();
        internal static readonly HashSet<KeyCode> pressed = new HashSet<KeyCode>();
        internal static string pendingScene;
        internal static int frameCount;
        private static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        private static readonly Dictionary<(Type, string), MethodInfo> messages = new Dictionary<(Type, string), MethodInfo>();
        private static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();
        private static bool building;

        /// <summary>Every line that Debug printed.</summary>
        public static readonly List<string> Log = new List<string>();
        public static bool QuitRequested { get; internal set; }

        public static void RegisterScene(string name, Action build) => scenes[name] = build;

        /// <summary>Replaces the current scene at once: old objects are destroyed, new ones woken.</summary>
        public static void Load(string name)
        {
            foreach (GameObject go in objects.ToList()) Kill(go);
            touching.Clear();
            building = true;
            try { scenes[name](); }
            finally { building = false; }
            foreach (GameObject go in objects.Where(go => go.transform.parent == null).ToList()) Refresh(go);
        }

        /// <summary>An object kept out of the scene, to be copied: it gets no messages, only its copies do.</summary>
        public static void Prefab(GameObject go)
        {
            objects.Remove(go);
            foreach (Transform child in go.transform.children) Prefab(child.gameObject);
        }

        /// <summary>Runs one frame of the given step, with these keys (and mouse buttons) pressed in it.</summary>
        public static void Step(float seconds, params KeyCode[] keys)
        {
            frameCount++;
            pressed.UnionWith(keys);
            Time.deltaTime = seconds * Time.timeScale;
            Triggers();
            foreach (MonoBehaviour b in Live().Where(b => !b.started)) { b.started = true; Send(b, "Start"); }
            foreach (MonoBehaviour b in Live().Where(b => b.started)) Send(b, "Update");
            foreach (MonoBehaviour b in Live())
                foreach (Coroutine c in b.coroutines.ToList())
                    if (c.frame != frameCount && b.coroutines.Contains(c) && (c.wait -= Time.deltaTime) <= 0f) Resume(b, c);
            foreach (MonoBehaviour b in Live().Where(b => b.started)) Send(b, "LateUpdate");
            pressed.Clear();
            foreach (Object o in destroyQueue.ToList()) if (o is GameObject go) Kill(go);
            destroyQueue.Clear();
            if (pendingScene != null)
            {
                string scene = pendingScene;
                pendingScene = null;
                Load(scene);
            }
        }

        private static IEnumerable<MonoBehaviour> Live() =>
            objects.ToList().SelectMany(go => go.components.OfType<MonoBehaviour>().ToList()).Where(b => b.enabled && b.gameObject.live);

        internal static List<Collider> Colliders() =>
            objects.Where(go => go.live).SelectMany(go => go.components.OfType<Collider>()).ToList();

        // A trigger tells the behaviours on its object when another collider starts or stops overlapping it.
        private static void Triggers()
        {
            List<Collider> colliders = Colliders();
            var now = new HashSet<(Collider, Collider)>();
            foreach (Collider t in colliders.Where(c => c.isTrigger))
                foreach (Collider c in colliders)
                    if (c.gameObject != t.gameObject && t.Overlaps(c)) now.Add((t, c));
            foreach (var pair in now.Where(p => !touching.Contains(p))) SendAll(pair.Item1.gameObject, "OnTriggerEnter", pair.Item2);
            foreach (var pair in touching.Where(p => !now.Contains(p))) SendAll(pair.Item1.gameObject, "OnTriggerExit", pair.Item2);
            touching = now;
        }

        private static void SendAll(GameObject go, string message, object arg)
        {
            if (go.live) foreach (MonoBehaviour b in go.components.OfType<MonoBehaviour>().ToList()) Send(b, message, arg);
        }

        /// <summary>Brings an object and its children in line with whether they are active: Awake, OnEnable, OnDisable.</summary>
        internal static void Refresh(GameObject go)
        {
            if (building || go.destroyed || !objects.Contains(go)) return;
            bool on = go.activeInHierarchy;
            if (on != go.live)
            {
                bool wake = on && !go.awake;
                go.awake |= on;
                go.live = on;
                foreach (MonoBehaviour b in go.components.OfType<MonoBehaviour>().ToList()) Switch(b, wake, on);
            }
            foreach (Transform child in go.transform.children.ToList()) Refresh(child.gameObject);
        }

        /// <summary>Awake (when waking), then OnEnable or OnDisable; switching off also stops the coroutines.</summary>
        internal static void Switch(MonoBehaviour b, bool wake, bool on)
        {
            if (wake) Send(b, "Awake");
            if (b.enabled) Send(b, on ? "OnEnable" : "OnDisable");
            if (!on) b.coroutines.Clear();
        }

        internal static void Resume(MonoBehaviour b, Coroutine c)
        {
            bool more;
            try { more = c.routine.MoveNext(); }
            catch (Exception e) { Debug.LogError(e); more = false; }
            if (!more) b.coroutines.Remove(c);
            else c.wait = c.routine.Current is WaitForSeconds w ? w.seconds : 0f;
        }

        /// <summary>Calls the behaviour's method of that name, private ones too; an exception is logged, as Unity does.</summary>
        internal static void Send(MonoBehaviour b, string message, object arg = null)
        {
            var key = (b.GetType(), message);
            if (!messages.TryGetValue(key, out MethodInfo m))
                messages[key] = m = b.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (m == null) return;
            try { m.Invoke(b, m.GetParameters().Length == 0 ? null : new[] { arg }); }
            catch (TargetInvocationException e) { Debug.LogError(e.InnerException); }
        }

        private static void Kill(GameObject go)
        {
            go.destroyed = true;
            go.live = false;
            objects.Remove(go);
            foreach (Component c in go.components)
            {
                c.destroyed = true;
                if (c is MonoBehaviour b) b.coroutines.Clear();
            }
            foreach (Transform child in go.transform.children.ToList()) Kill(child.gameObject);
        }

        internal static void Print(string line)
        {
            Console.WriteLine(line);
            Log.Add(line);
        }
    }

    public static class Debug
    {
        public static void Log(object message) => Engine.Print(message?.ToString());
        public static void LogWarning(object message) => Engine.Print("Warning: " + message);
        public static void LogError(object message) => Engine.Print("Error: " + message);
    }

    public static class Application
    {
        /// <summary>Ends the host's loop.</summary>
        public static void Quit() => Engine.QuitRequested = true;
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        /// <summary>Replaces the current scene with the one registered under that name, at the end of the frame.</summary>
        public static void LoadScene(string sceneName) => Engine.pendingScene = sceneName;
    }
}
