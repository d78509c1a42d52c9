// Stand-in for the Unity engine (UnityEngine): the player loop that runs the scripts, and the host's
// side of it (load a scene, step a frame, press a key, the level that LoadLevel asked for).
// Not Unity's code: written from the order of calls that the game's scripts rely on.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        static readonly List<GameObject> scene = new List<GameObject>();
        static readonly List<Object> doomed = new List<Object>();
        static readonly HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();
        static readonly Dictionary<(Type, string, int), MethodInfo> methods = new Dictionary<(Type, string, int), MethodInfo>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static double now;
        internal static int frame;
        static bool loading;
        static int requestedLevel = -1;

        /// <summary>Destroys the current scene, builds the next one and wakes it in creation order.</summary>
        public static void LoadScene(Action build)
        {
            foreach (GameObject g in scene.ToList()) Kill(g);
            scene.Clear(); doomed.Clear(); touching.Clear(); coroutines.Clear();
            requestedLevel = -1;
            loading = true;
            try { build(); }
            finally { loading = false; }
            foreach (GameObject g in scene.ToList()) if (g.activeInHierarchy) WakeOne(g);
        }

        /// <summary>Takes the object and its children out of the scene: a prefab, kept until instantiated.</summary>
        public static void Prefab(GameObject go)
        {
            go.inScene = false;
            scene.Remove(go);
            foreach (Transform child in go.transform.children) Prefab(child.gameObject);
        }

        /// <summary>The level that Application.LoadLevel asked for since the last call, or -1.</summary>
        public static int TakeRequestedLevel()
        {
            int level = requestedLevel;
            requestedLevel = -1;
            return level;
        }

        public static void PressKey(KeyCode key) { Input.held.Add(key); Input.down.Add(key); }

        public static void ReleaseKey(KeyCode key) { Input.held.Remove(key); Input.up.Add(key); }

        /// <summary>Finds a scene object by name or "a/b" path, active or not.</summary>
        public static GameObject FindAny(string path) { return Find(path, false); }

        /// <summary>One frame: Start, triggers, Update, coroutines, LateUpdate, then destroys.</summary>
        public static void Step()
        {
            frame++;
            now = frame * 0.02;
            foreach (MonoBehaviour mb in Live())
                if (!mb.started) { mb.started = true; Call(mb, "Start"); }
            Triggers();
            foreach (MonoBehaviour mb in Live()) if (mb.started) Call(mb, "Update");
            foreach (Coroutine c in coroutines.ToList())
            {
                if (!Alive(c.owner)) coroutines.Remove(c);
                else if (c.ranFrame != frame && now + 1e-9 >= c.wakeAt) Advance(c);
            }
            foreach (MonoBehaviour mb in Live()) if (mb.started) Call(mb, "LateUpdate");
            foreach (Object o in doomed.ToList()) Kill(o);
            doomed.Clear();
            Input.down.Clear();
            Input.up.Clear();
        }

        internal static void RequestLevel(int level) { requestedLevel = level; }

        internal static void Register(GameObject go)
        {
            go.inScene = true;
            scene.Add(go);
        }

        internal static IEnumerable<GameObject> SceneObjects() { return scene.Where(g => !g.destroyed).ToList(); }

        static List<MonoBehaviour> Live()
        {
            return scene.Where(g => !g.destroyed && g.activeInHierarchy)
                .SelectMany(g => g.components.OfType<MonoBehaviour>()).Where(Alive).ToList();
        }

        static bool Alive(MonoBehaviour mb)
        {
            return !mb.destroyed && mb.enabled && mb.gameObject.inScene && mb.gameObject.activeInHierarchy;
        }

        internal static GameObject Find(string path, bool activeOnly)
        {
            string[] parts = path.Split('/');
            foreach (GameObject g in SceneObjects())
            {
                if (activeOnly && !g.activeInHierarchy) continue;
                Transform t = g.transform;
                int i = parts.Length - 1;
                while (i >= 0 && t != null && t.name == parts[i]) { t = t.parent; i--; }
                if (i < 0) return g;
            }
            return null;
        }

        // Awake then OnEnable for the object and its children that are now active.
        internal static void Wake(GameObject go)
        {
            if (loading || !go.inScene || !go.activeInHierarchy) return;
            WakeOne(go);
            foreach (Transform child in go.transform.children.ToList()) Wake(child.gameObject);
        }

        static void WakeOne(GameObject go)
        {
            foreach (MonoBehaviour mb in go.components.OfType<MonoBehaviour>().ToList()) WakeScript(mb, true);
        }

        internal static void WakeScript(MonoBehaviour mb, bool enable = true)
        {
            GameObject go = mb.gameObject;
            if (loading || !go.inScene || !go.activeInHierarchy) return;
            if (!mb.awoken) { mb.awoken = true; Call(mb, "Awake"); }
            if (enable && mb.enabled) Call(mb, "OnEnable");
        }

        internal static GameObject Clone(GameObject original, Vector3? position, Quaternion? rotation)
        {
            Dictionary<Object, Object> map = new Dictionary<Object, Object>();
            GameObject copy = CloneTree(original, null, map);
            foreach (Component c in map.Values.OfType<Component>())
                for (Type t = c.GetType(); t != typeof(MonoBehaviour) && t != typeof(object); t = t.BaseType)
                    foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                        if (f.GetValue(c) is Object o && map.TryGetValue(o, out Object mapped)) f.SetValue(c, mapped);
            copy.name = original.name + "(Clone)";
            if (position.HasValue) copy.transform.position = position.Value;
            if (rotation.HasValue) copy.transform.rotation = rotation.Value;
            Wake(copy);
            return copy;
        }

        static GameObject CloneTree(GameObject src, Transform parent, Dictionary<Object, Object> map)
        {
            GameObject go = new GameObject(src.name) { tag = src.tag, active = src.active };
            go.transform.Adopt(parent);
            go.transform.localPosition = src.transform.localPosition;
            go.transform.localRotation = src.transform.localRotation;
            map[src] = go;
            map[src.transform] = go.transform;
            foreach (Component c in src.components.Skip(1)) map[c] = c.CloneFor(go);
            foreach (Transform child in src.transform.children) CloneTree(child.gameObject, go.transform, map);
            return go;
        }

        internal static void Destroy(Object o)
        {
            if ((object)o != null && !doomed.Contains(o)) doomed.Add(o);
        }

        /// <summary>
        /// Removes objects without calling OnDisable or OnDestroy on their scripts, unlike Unity,
        /// which calls both.
        /// </summary>
        static void Kill(Object o)
        {
            if (o is GameObject go)
            {
                foreach (Transform child in go.transform.children.ToList()) Kill(child.gameObject);
                foreach (Component c in go.components) c.destroyed = true;
                go.transform.Adopt(null);
                scene.Remove(go);
            }
            else if (o is Component c)
            {
                c.gameObject.components.Remove(c);
            }
            o.destroyed = true;
        }

        // Every pair of enabled box colliders on active objects; a pair that starts to overlap
        // calls OnTriggerEnter on the scripts of both objects.
        static void Triggers()
        {
            // Unlike Unity, no Rigidbody or trigger flag is needed and only box colliders ever
            // overlap; there is no OnTriggerStay or OnTriggerExit, and a pair that stops
            // overlapping just drops out of touching.
            List<Collider> all = scene.Where(g => !g.destroyed && g.activeInHierarchy)
                .SelectMany(g => g.components.OfType<Collider>()).Where(c => c.enabled).ToList();
            HashSet<(Collider, Collider)> next = new HashSet<(Collider, Collider)>();
            List<(Collider, Collider)> entered = new List<(Collider, Collider)>();
            for (int i = 0; i < all.Count; i++)
                for (int j = i + 1; j < all.Count; j++)
                {
                    if (all[i].gameObject == all[j].gameObject || !all[i].Overlaps(all[j])) continue;
                    next.Add((all[i], all[j]));
                    if (!touching.Contains((all[i], all[j]))) entered.Add((all[i], all[j]));
                }
            touching.Clear();
            touching.UnionWith(next);
            foreach ((Collider a, Collider b) in entered)
            {
                Enter(a, b);
                Enter(b, a);
            }
        }

        static void Enter(Collider self, Collider other)
        {
            foreach (MonoBehaviour mb in self.gameObject.components.OfType<MonoBehaviour>().ToList())
                if (Alive(mb)) Call(mb, "OnTriggerEnter", other);
        }

        internal static MethodInfo Method(Type type, string name, int arity)
        {
            if (!methods.TryGetValue((type, name, arity), out MethodInfo m))
            {
                m = type.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                    .FirstOrDefault(x => x.Name == name && x.GetParameters().Length == arity);
                methods[(type, name, arity)] = m;
            }
            return m;
        }

        static void Call(MonoBehaviour mb, string name, object arg = null)
        {
            MethodInfo m = Method(mb.GetType(), name, arg == null ? 0 : 1);
            if (m != null) Run(mb, m, arg == null ? null : new[] { arg });
        }

        internal static void Run(MonoBehaviour mb, MethodInfo m, object[] args)
        {
            try
            {
                if (m.Invoke(mb, args) is IEnumerator routine) mb.StartCoroutine(routine);
            }
            catch (TargetInvocationException e)
            {
                System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw();
            }
        }

        internal static void Advance(Coroutine c)
        {
            c.ranFrame = frame;
            if (!c.routine.MoveNext()) { coroutines.Remove(c); return; }
            c.wakeAt = c.routine.Current is WaitForSeconds w ? now + w.seconds : now;
        }
    }

    public static class Time
    {
        /// <summary>
        /// A fixed 0.02 seconds every frame in this stub, whatever the real time taken; Unity
        /// reports the measured length of the last frame.
        /// </summary>
        public static float deltaTime { get { return 0.02f; } }
        /// <summary>
        /// Advances only when the host calls Step, by 0.02 seconds a frame (frame 50 gives 1.0),
        /// while Unity's time follows the real clock.
        /// </summary>
        public static float time { get { return (float)Engine.now; } }
        public static int frameCount { get { return Engine.frame; } }
    }

    /// <summary>
    /// This stub has only the letter keys, numbered from 0; Unity's KeyCode holds many more keys
    /// with other numeric values, so a key cast from a number will not match Unity's.
    /// </summary>
    public enum KeyCode { A, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z }

    public static class Input
    {
        internal static readonly HashSet<KeyCode> held = new HashSet<KeyCode>();
        internal static readonly HashSet<KeyCode> down = new HashSet<KeyCode>();
        internal static readonly HashSet<KeyCode> up = new HashSet<KeyCode>();

        public static bool GetKey(KeyCode key) { return held.Contains(key); }
        public static bool GetKeyDown(KeyCode key) { return down.Contains(key); }
        public static bool GetKeyUp(KeyCode key) { return up.Contains(key); }
    }

    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message); }
        /// <summary>
        /// Prints exactly as Log does in this stub; Unity shows the message as an error in its
        /// console.
        /// </summary>
        public static void LogError(object message) { Console.WriteLine(message); }
    }

    public static class Application
    {
        /// <summary>
        /// Only records the index for the host to collect with TakeRequestedLevel, and a later call
        /// overwrites it; nothing is unloaded or loaded until the host calls LoadScene, unlike
        /// Unity, which loads the level itself.
        /// </summary>
        public static void LoadLevel(int index) { Engine.RequestLevel(index); }
    }
}
