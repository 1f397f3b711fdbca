// Stand-in for Unity's player loop: the host registers scenes by name and calls Engine.Frame()
// to run one frame (Start, Update, FixedUpdate, due invokes, tweens, timed destroys, scene loads).
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        class Invocation
        {
            public MonoBehaviour target;
            public string method;
            public float due, repeat;
        }

        static readonly List<GameObject> roots = new List<GameObject>();
        static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        static readonly List<Invocation> invokes = new List<Invocation>();
        static readonly List<KeyValuePair<Object, float>> destroys = new List<KeyValuePair<Object, float>>();
        static readonly List<Action> posted = new List<Action>();
        static int building;
        static string pendingScene;

        public static string activeScene { get; private set; }

        // Raised after a scene has been loaded and its objects woken.
        public static event Action<string> sceneLoaded;

        public static void RegisterScene(string name, Action build) { scenes[name] = build; }

        // Clears every object, invoke and tween, and the clock (for a fresh start, as in tests).
        public static void Reset()
        {
            foreach (GameObject go in roots.ToArray()) Kill(go);
            roots.Clear();
            invokes.Clear();
            destroys.Clear();
            posted.Clear();
            pendingScene = null;
            activeScene = null;
            building = 0;
            DG.Tweening.DOTween.Clear();
            Time.Reset();
            Input.Clear();
            GooglePlayConnection.Reset();
        }

        // Builds an object tree with waking held back until the whole tree is made.
        public static T Build<T>(Func<T> build)
        {
            building++;
            T result;
            try { result = build(); }
            finally { building--; }
            if (building == 0) foreach (GameObject go in roots.ToArray()) Refresh(go);
            return result;
        }

        // Keeps an object out of the scene, as a prefab that Instantiate copies.
        public static GameObject Prefab(GameObject go)
        {
            go.transform.Detach();
            foreach (GameObject g in Walk(go, false)) g.isPrefab = true;
            return go;
        }

        public static void LoadScene(string name)
        {
            if (!scenes.TryGetValue(name, out Action build)) { Debug.LogError("Scene '" + name + "' couldn't be loaded"); return; }
            foreach (GameObject go in roots.ToArray()) if (!go.persistent) Kill(go);
            activeScene = name;
            Build(() => { build(); return 0; });
            sceneLoaded?.Invoke(name);
        }

        internal static void RequestScene(string name) { pendingScene = name; }

        internal static void Post(Action action) { posted.Add(action); }

        public static void Frame()
        {
            Time.Advance();
            Action[] now = posted.ToArray();
            posted.Clear();
            foreach (Action a in now) Guard(a);
            List<Behaviour> all = Behaviours();
            foreach (Behaviour b in all)
                if (b.live && !b.started && !b.destroyed && b.isActiveAndEnabled) { b.started = true; CallNamed(b, "Start"); }
            // Update and then FixedUpdate each run once per frame, and physics is stepped by the
            // frame's deltaTime. Unity runs FixedUpdate and physics first, on a fixed timestep
            // that may run zero or several times in a frame. LateUpdate is never called here,
            // unlike Unity, which calls it after every Update.
            foreach (Behaviour b in Behaviours()) if (b.started && !b.destroyed && b.isActiveAndEnabled) CallNamed(b, "Update");
            foreach (Behaviour b in Behaviours()) if (b.started && !b.destroyed && b.isActiveAndEnabled) CallNamed(b, "FixedUpdate");
            Physics2D.Step(Time.deltaTime);
            RunInvokes();
            DG.Tweening.DOTween.Step(Time.deltaTime);
            RunDestroys();
            Input.EndFrame();
            if (pendingScene != null)
            {
                string name = pendingScene;
                pendingScene = null;
                LoadScene(name);
            }
        }

        static void RunInvokes()
        {
            foreach (Invocation inv in invokes.ToArray())
            {
                if (!invokes.Contains(inv) || inv.due > Time.time) continue;
                if (inv.target.destroyed) { invokes.Remove(inv); continue; }
                if (inv.repeat > 0f) inv.due += inv.repeat; else invokes.Remove(inv);
                MethodInfo m = FindMethod(inv.target.GetType(), inv.method);
                if (m == null) Debug.LogError("Trying to Invoke method: " + inv.target.GetType().Name + "." + inv.method + " couldn't be called.");
                else Call(inv.target, m, null);
            }
        }

        static void RunDestroys()
        {
            foreach (KeyValuePair<Object, float> d in destroys.ToArray())
            {
                if (d.Value > Time.time) continue;
                destroys.Remove(d);
                if (!d.Key.destroyed) Kill(d.Key);
            }
        }

        /// <summary>
        /// Destroying only marks the object, its children and their components as destroyed and
        /// drops their invokes. No OnDisable or OnDestroy is sent here, unlike Unity, which calls
        /// both on a destroyed script that has woken.
        /// </summary>
        static void Kill(Object obj)
        {
            if (obj is GameObject go)
            {
                go.transform.Detach();
                foreach (GameObject g in Walk(go, false)) g.OnDestroyed();
            }
            else if (obj is Component c)
            {
                c.gameObject.components.Remove(c);
                c.OnDestroyed();
            }
            else obj.OnDestroyed();
            invokes.RemoveAll(i => i.target.destroyed);
        }

        internal static void ScheduleDestroy(Object obj, float delay) { destroys.Add(new KeyValuePair<Object, float>(obj, Time.time + delay)); }

        internal static void AddInvoke(MonoBehaviour target, string method, float delay, float repeat)
        {
            invokes.Add(new Invocation { target = target, method = method, due = Time.time + delay, repeat = repeat });
        }

        internal static void CancelInvokes(MonoBehaviour target, string method)
        {
            invokes.RemoveAll(i => i.target == target && (method == null || i.method == method));
        }

        internal static bool IsInvoking(MonoBehaviour target, string method)
        {
            return invokes.Exists(i => i.target == target && i.method == method);
        }

        internal static void AddRoot(GameObject go) { if (!roots.Contains(go)) roots.Add(go); }
        internal static void RemoveRoot(GameObject go) { roots.Remove(go); }

        // Depth first, parents before children.
        internal static IEnumerable<GameObject> Walk(GameObject go, bool activeOnly)
        {
            if (activeOnly && !go.activeSelf) yield break;
            yield return go;
            foreach (Transform child in go.transform.children.ToArray())
                foreach (GameObject g in Walk(child.gameObject, activeOnly)) yield return g;
        }

        internal static IEnumerable<GameObject> SceneObjects(bool activeOnly)
        {
            foreach (GameObject root in roots.ToArray())
                if (!root.isPrefab)
                    foreach (GameObject go in Walk(root, activeOnly)) yield return go;
        }

        static List<Behaviour> Behaviours()
        {
            List<Behaviour> list = new List<Behaviour>();
            foreach (GameObject go in SceneObjects(true))
                foreach (Component c in go.components) if (c is Behaviour b) list.Add(b);
            return list;
        }

        // Wakes what has become active (Awake once, then OnEnable) and tells what has stopped.
        internal static void Refresh(GameObject go)
        {
            if (building > 0 || go.isPrefab || go.destroyed) return;
            foreach (GameObject g in Walk(go, false))
            {
                foreach (Component c in g.components.ToArray())
                {
                    if (!(c is Behaviour b) || b.destroyed) continue;
                    if (g.activeInHierarchy && !b.awoken) { b.awoken = true; CallNamed(b, "Awake"); }
                    if (b.isActiveAndEnabled && !b.live) { b.live = true; CallNamed(b, "OnEnable"); }
                    else if (!b.isActiveAndEnabled && b.live) { b.live = false; CallNamed(b, "OnDisable"); }
                }
            }
        }

        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

        static MethodInfo FindMethod(Type type, string name)
        {
            if (methods.TryGetValue((type, name), out MethodInfo m)) return m;
            m = null;
            for (Type t = type; t != null && m == null && t != typeof(object); t = t.BaseType)
                foreach (MethodInfo mi in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (mi.Name == name && mi.GetParameters().Length == 0) { m = mi; break; }
            methods[(type, name)] = m;
            return m;
        }

        static void CallNamed(Behaviour b, string name)
        {
            MethodInfo m = FindMethod(b.GetType(), name);
            if (m != null) Call(b, m, null);
        }

        // As in Unity, an exception in one script is logged and the frame goes on.
        internal static void Call(Component target, MethodInfo m, object[] args)
        {
            try { m.Invoke(target, args); }
            catch (TargetInvocationException e) { Debug.LogException(e.InnerException); }
        }

        static void Guard(Action a)
        {
            try { a(); }
            catch (Exception e) { Debug.LogException(e); }
        }
    }
}
