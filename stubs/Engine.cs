// Stand-in for the Unity engine's player loop: levels, frames, the script lifecycle (Awake, Start, Update,
// OnEnable), Invoke, coroutines, Destroy, Instantiate, messages and trigger overlaps. The host (example/)
// registers the levels and drives it frame by frame; nothing is rendered.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        /// <summary>Length of one frame in seconds, before Time.timeScale.</summary>
        public static float FrameTime = 1f / 30f;
        /// <summary>Exceptions the scripts threw; the engine logs them and goes on, as Unity does.</summary>
        public static readonly List<Exception> Errors = new List<Exception>();

        internal class Invocation { public MonoBehaviour target; public string method; public float due, repeat; }
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Object> destroyQueue = new List<Object>();
        internal static readonly List<Invocation> invokes = new List<Invocation>();
        internal static readonly List<Coroutine> routines = new List<Coroutine>();
        internal static bool building;
        internal static int? pendingLevel;
        internal static AsyncOperation asyncLoad;
        internal static int asyncLevel;
        static readonly Dictionary<int, KeyValuePair<string, Action>> levels = new Dictionary<int, KeyValuePair<string, Action>>();
        static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();
        static Dictionary<long, KeyValuePair<Collider, Collider>> touching = new Dictionary<long, KeyValuePair<Collider, Collider>>();

        /// <summary>Starts afresh, as a new start of the player: no objects, time 0, PlayerPrefs read again from the given folder.</summary>
        public static void Reset(string persistentDataPath, int? seed = null)
        {
            EndLevel();
            Errors.Clear();
            Time.time = 0; Time.frameCount = 0; Time.deltaTime = 0; Time.timeScale = 1f; Time.realtimeSinceStartup = 0;
            Input.keysDown.Clear(); Input.mouseDown = Input.mouseHeld = false; Input.acceleration = Vector3.zero; Input.horizontal = 0;
            Application.persistentDataPath = persistentDataPath;
            System.IO.Directory.CreateDirectory(persistentDataPath);
            PlayerPrefs.Reset();
            if (seed.HasValue) Random.rng = new System.Random(seed.Value);
        }

        public static void RegisterLevel(int index, string name, Action build) { levels[index] = new KeyValuePair<string, Action>(name, build); }

        /// <summary>Ends the current level (its objects destroyed) and builds level index; every active object gets Awake.</summary>
        public static void LoadLevel(int index)
        {
            EndLevel();
            Application.loadedLevel = index;
            Application.loadedLevelName = levels[index].Key;
            building = true;
            try { levels[index].Value(); } finally { building = false; }
            foreach (var g in objects.ToList()) if (g.activeInHierarchy) foreach (var c in g.components.ToList()) Wake(c);
        }

        static void EndLevel()
        {
            // Every object goes at a level change, with no exemption like the one Unity's
            // DontDestroyOnLoad gives.
            foreach (var g in objects) Kill(g);
            objects.Clear(); destroyQueue.Clear(); invokes.Clear(); routines.Clear(); touching.Clear();
            pendingLevel = null; asyncLoad = null;
        }

        /// <summary>Takes an object and its children out of the running level: it is kept only to be instantiated.</summary>
        public static GameObject Prefab(GameObject go)
        {
            go.live = false;
            objects.Remove(go);
            foreach (Transform t in go.transform) Prefab(t.gameObject);
            return go;
        }

        /// <summary>Every object of the running level, active or not.</summary>
        public static IEnumerable<GameObject> Live() { return objects.Where(g => g.live && !g.destroyed).ToList(); }

        public static void Run(float seconds) { for (float t = 0; t < seconds - 1e-4f; t += FrameTime) Step(); }

        /// <summary>One frame: Start, triggers (of started objects), Update, Invoke, coroutines, then Destroy and a requested level load.</summary>
        public static void Step()
        {
            Time.deltaTime = FrameTime * Time.timeScale;
            Time.time += Time.deltaTime;
            Time.frameCount++;
            Time.realtimeSinceStartup += FrameTime;
            var scripts = Live().Where(g => g.activeInHierarchy).SelectMany(g => g.components).OfType<MonoBehaviour>().ToList();
            foreach (var b in scripts)
                if (Runs(b) && !b.started) { b.started = true; Call(b, "Start", null); }
            Triggers();
            foreach (var b in scripts)
                if (Runs(b) && b.started) Call(b, "Update", null);
            foreach (var i in invokes.ToList())
            {
                if (i.due > Time.time || !invokes.Contains(i)) continue;
                if (i.repeat < 0) invokes.Remove(i); else i.due += Math.Max(i.repeat, Time.deltaTime);
                if (i.target) Call(i.target, i.method, null);
            }
            foreach (var r in routines.ToList())
                if (!r.done && routines.Contains(r) && Ready(r)) Advance(r);
            routines.RemoveAll(r => r.done || !r.owner || !r.owner.gameObject.activeInHierarchy);
            // An asynchronous load finishes after one second of frames, gaining FrameTime each
            // step whatever Time.timeScale is; in Unity its progress follows the real loading
            // work.
            if (asyncLoad != null && (asyncLoad.m_Progress = Math.Min(1f, asyncLoad.m_Progress + FrameTime)) >= 1f) pendingLevel = asyncLevel; // a level takes a second to load
            FlushDestroys();
            Input.keysDown.Clear();
            Input.mouseDown = false;
            if (pendingLevel.HasValue) LoadLevel(pendingLevel.Value);
        }

        static bool Runs(MonoBehaviour b) { return !b.destroyed && b.awoken && b.enabled && b.gameObject.activeInHierarchy; }

        /// <summary>The application goes to (or comes back from) the background.</summary>
        public static void ApplicationPause(bool paused)
        {
            foreach (var b in Live().SelectMany(g => g.components).OfType<MonoBehaviour>().ToList()) Call(b, "OnApplicationPause", paused);
        }

        // Input for the next frame.
        public static void PressKey(string key) { Input.keysDown.Add(key.ToLowerInvariant()); }
        public static void Touch(Vector3 screenPoint) { Input.mousePosition = screenPoint; Input.mouseDown = Input.mouseHeld = true; }
        public static void Release() { Input.mouseHeld = false; }
        public static void Tilt(float x) { Input.acceleration = new Vector3(x, Input.acceleration.y, Input.acceleration.z); Input.horizontal = x; }

        internal static GameObject FindPath(string path)
        {
            string[] parts = path.Split('/');
            foreach (var root in Live().Where(g => g.transform.parent == null && g.name == parts[0] && g.activeInHierarchy))
            {
                Transform t = parts.Length == 1 ? root.transform : root.transform.Find(string.Join("/", parts.Skip(1)));
                if (t != null && t.gameObject.activeInHierarchy) return t.gameObject;
            }
            return null;
        }

        /// <summary>Calls a script's method by name, private ones too, as the engine's messages do.</summary>
        public static void Call(MonoBehaviour b, string name, object arg)
        {
            string key = b.GetType().FullName + "." + name;
            MethodInfo m;
            if (!methods.TryGetValue(key, out m))
            {
                for (Type t = b.GetType(); t != null && m == null; t = t.BaseType)
                    m = t.GetMethods(BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                        .Where(x => x.Name == name && x.GetParameters().Length <= 1).OrderByDescending(x => x.GetParameters().Length == (arg == null ? 0 : 1)).FirstOrDefault();
                methods[key] = m;
            }
            if (m == null) return;
            try
            {
                var ps = m.GetParameters();
                object result = m.Invoke(b, ps.Length == 0 ? null : new[] { arg != null && !ps[0].ParameterType.IsInstanceOfType(arg) ? Convert.ChangeType(arg, ps[0].ParameterType) : arg });
                if (result is IEnumerator) StartCoroutine(b, (IEnumerator)result);
            }
            catch (TargetInvocationException e) { Report(e.InnerException); }
        }

        static void Report(Exception e)
        {
            Errors.Add(e);
            Console.WriteLine(e.GetType().Name + ": " + e.Message + "\n" + e.StackTrace);
        }

        internal static void Wake(Component c)
        {
            var b = c as MonoBehaviour;
            if (b == null || b.awoken || b.destroyed) return;
            b.awoken = true;
            Call(b, "Awake", null);
            if (b.enabled && !b.destroyed) Call(b, "OnEnable", null);
        }

        internal static void Activate(GameObject go)
        {
            // A script already awoken is passed over by Wake, so activating an object again sends
            // no OnEnable, while Unity calls OnEnable each time an object becomes active.
            if (building || !go.live || !go.activeInHierarchy) return;
            foreach (var c in go.components.ToList()) Wake(c);
            foreach (Transform t in go.transform) if (t.gameObject.activeSelf) Activate(t.gameObject);
        }

        internal static void Deactivate(GameObject go)
        {
            // Deactivation only drops coroutines here; Unity also calls OnDisable on the object's
            // enabled scripts.
            routines.RemoveAll(r => !r.owner || !r.owner.gameObject.activeInHierarchy);
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            var r = new Coroutine { owner = owner };
            r.stack.Push(routine);
            Advance(r);
            if (!r.done) routines.Add(r);
            return r;
        }

        static bool Ready(Coroutine r)
        {
            if (r.wait is WaitForSeconds) return Time.time >= r.resumeAt;
            if (r.wait is AsyncOperation) return ((AsyncOperation)r.wait).isDone;
            if (r.wait is WWW) return ((WWW)r.wait).isDone;
            if (r.wait is Coroutine) return ((Coroutine)r.wait).done;
            return true;
        }

        static void Advance(Coroutine r)
        {
            while (true)
            {
                IEnumerator top = r.stack.Peek();
                bool moved;
                try { moved = top.MoveNext(); }
                catch (Exception e) { Report(e); r.done = true; return; }
                if (!moved)
                {
                    r.stack.Pop();
                    if (r.stack.Count == 0) { r.done = true; return; }
                    continue;
                }
                object y = top.Current;
                if (y is IEnumerator) { r.stack.Push((IEnumerator)y); continue; }
                r.wait = y;
                if (y is WaitForSeconds) r.resumeAt = Time.time + ((WaitForSeconds)y).seconds;
                return;
            }
        }

        static void Kill(GameObject g)
        {
            // Only marks the object, its components and its children as destroyed: no OnDisable or
            // OnDestroy message is sent, whereas Unity calls both on the scripts of a destroyed
            // object.
            g.destroyed = true;
            foreach (var c in g.components) c.destroyed = true;
            foreach (Transform t in g.transform.children.ToList()) Kill(t.gameObject);
        }

        static void FlushDestroys()
        {
            foreach (var o in destroyQueue.ToList())
            {
                var g = o as GameObject;
                if (g != null)
                {
                    Kill(g);
                    if (g.transform.m_Parent != null) g.transform.m_Parent.children.Remove(g.transform);
                }
                else if (o is Component) { o.destroyed = true; ((Component)o).gameObject.components.Remove((Component)o); }
            }
            destroyQueue.Clear();
            objects.RemoveAll(g => g.destroyed);
            invokes.RemoveAll(i => !i.target);
            routines.RemoveAll(r => !r.owner);
        }

        static bool HasBody(Transform t) { return t != null && (t.gameObject.GetComponent<Rigidbody>() || HasBody(t.parent)); }

        static void Triggers()
        {
            // Every collider is treated as a sphere of its radius times the largest lossy-scale
            // axis, box or not. No isTrigger flag is checked, and an object takes part only once
            // all its enabled scripts have started. Unity uses the collider's own shape, sends
            // trigger messages only when one collider is a trigger, and has no such wait.
            var cols = Live().Where(g => g.activeInHierarchy && g.components.OfType<MonoBehaviour>().All(b => b.started || !b.enabled)).SelectMany(g => g.components.OfType<Collider>()).Where(c => c.enabled && !c.destroyed)
                .Select(c => new { c, at = c.transform.position, r = c.radius * MaxScale(c.transform), body = HasBody(c.transform) }).ToList();
            var byId = new Dictionary<long, KeyValuePair<Collider, Collider>>();
            for (int i = 0; i < cols.Count; i++)
                for (int j = i + 1; j < cols.Count; j++)
                {
                    var a = cols[i]; var b = cols[j];
                    if (a.c.gameObject == b.c.gameObject || !(a.body || b.body) || Vector3.Distance(a.at, b.at) > a.r + b.r) continue;
                    byId[Key(a.c, b.c)] = new KeyValuePair<Collider, Collider>(a.c, b.c);
                }
            foreach (var kv in byId)
            {
                string msg = touching.ContainsKey(kv.Key) ? "OnTriggerStay" : "OnTriggerEnter";
                Send(kv.Value.Key, kv.Value.Value, msg);
            }
            foreach (var kv in touching)
                if (!byId.ContainsKey(kv.Key)) Send(kv.Value.Key, kv.Value.Value, "OnTriggerExit");
            touching = byId;
        }

        static float MaxScale(Transform t) { Vector3 s = t.lossyScale; return Math.Max(Math.Abs(s.x), Math.Max(Math.Abs(s.y), Math.Abs(s.z))); }
        static readonly System.Runtime.CompilerServices.ConditionalWeakTable<Object, object> ids = new System.Runtime.CompilerServices.ConditionalWeakTable<Object, object>();
        static long nextId;
        static long Id(Object o) { return (long)ids.GetValue(o, _ => ++nextId); }
        static long Key(Collider a, Collider b) { long x = Id(a), y = Id(b); return x < y ? (x << 32) | y : (y << 32) | x; }

        static void Send(Collider a, Collider b, string msg)
        {
            if (a && b && a.gameObject.activeInHierarchy) a.gameObject.SendMessage(msg, b);
            if (a && b && b.gameObject.activeInHierarchy) b.gameObject.SendMessage(msg, a);
        }

        internal static Object Clone(Object original, Vector3? position, Quaternion rotation)
        {
            var go = original as GameObject ?? ((Component)original).gameObject;
            var map = new Dictionary<Object, Object>();
            GameObject copy = CopyTree(go, null, map);
            copy.name = go.name + "(Clone)";
            foreach (var kv in map.ToList())
                if (kv.Key is Component && !(kv.Key is Transform)) CopyFields((Component)kv.Key, (Component)kv.Value, map);
            if (position.HasValue) { copy.transform.position = position.Value; copy.transform.rotation = rotation; }
            if (copy.activeInHierarchy) Activate(copy);
            return original is GameObject ? copy : map[original];
        }

        static GameObject CopyTree(GameObject src, Transform parent, Dictionary<Object, Object> map)
        {
            var g = new GameObject(src.name) { tag = src.tag };
            g.SetActiveRaw(src.activeSelf);
            map[src] = g; map[src.transform] = g.transform;
            Transform t = g.transform, s = src.transform;
            t.m_Parent = parent;
            if (parent != null) parent.children.Add(t);
            t.localPosition = s.localPosition; t.localRotation = s.localRotation; t.localScale = s.localScale;
            foreach (var c in src.components.Where(c => !(c is Transform) && !c.destroyed))
            {
                var n = (Component)Activator.CreateInstance(c.GetType(), true);
                n.gameObject = g;
                g.components.Add(n);
                map[c] = n;
            }
            foreach (Transform child in s) CopyTree(child.gameObject, t, map);
            return g;
        }

        static void CopyFields(Component src, Component dst, Dictionary<Object, Object> map)
        {
            for (Type t = src.GetType(); t != typeof(Component) && t != null; t = t.BaseType)
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (f.IsNotSerialized || typeof(Delegate).IsAssignableFrom(f.FieldType)) continue;
                    // Fields of types in this assembly are copied even when they are private and
                    // lack SerializeField, which Unity's copy would skip.
                    if (t.Assembly != typeof(Engine).Assembly && !f.IsPublic && f.GetCustomAttribute<SerializeField>() == null) continue;
                    object v = f.GetValue(src);
                    var mat = v as Material;
                    f.SetValue(dst, mat != null ? new Material { color = mat.color, mainTexture = mat.mainTexture } : Remap(v, map));
                }
        }

        static object Remap(object v, Dictionary<Object, Object> map)
        {
            Object o = v as Object, c;
            if (!ReferenceEquals(o, null)) return map.TryGetValue(o, out c) ? c : v;
            var a = v as Array;
            if (a != null) { a = (Array)a.Clone(); for (int i = 0; i < a.Length; i++) a.SetValue(Remap(a.GetValue(i), map), i); return a; }
            var l = v as IList;
            if (l != null && v.GetType().IsGenericType) { var n = (IList)Activator.CreateInstance(v.GetType()); foreach (var x in l) n.Add(Remap(x, map)); return n; }
            var d = v as IDictionary;
            // Dictionaries are copied entry for entry, without remapping their values. Unity does
            // not serialize dictionaries, so its Instantiate leaves them as the new instance's
            // field initializers made them.
            if (d != null) { var n = (IDictionary)Activator.CreateInstance(v.GetType()); foreach (DictionaryEntry e in d) n[e.Key] = e.Value; return n; }
            return v;
        }
    }
}
