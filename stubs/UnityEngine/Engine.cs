// Stand-in for the Unity engine's player loop, and the host's side of it: the host registers scenes by
// name and prefabs by Resources path, steps frames, and delivers contacts, key presses and axis values.
// Also Time, Application, Resources, SceneManager, coroutines and Invoke, PlayerPrefs, Debug, Input, Screen.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class Engine
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Object> destroyQueue = new List<Object>();
        internal static readonly List<Invocation> invokes = new List<Invocation>();
        static readonly List<CoroutineState> coroutines = new List<CoroutineState>();
        static readonly List<string> sceneNames = new List<string>();
        static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        static readonly Dictionary<string, GameObject> prefabs = new Dictionary<string, GameObject>();
        static string pendingScene;
        static AsyncOperation pendingOperation;
        internal static int building;
        internal static bool buildingAsset;
        internal static readonly HashSet<string> keysDown = new HashSet<string>();

        /// <summary>The seconds one frame lasts; physics steps once a frame.</summary>
        public static float frameTime = 0.02f;
        public static string currentScene;

        internal class Invocation { public MonoBehaviour owner; public string method; public float due, rate; }

        class CoroutineState { public MonoBehaviour owner; public IEnumerator routine; public object wait; public float until; public int frame; public Coroutine handle; }

        // ---------- the host's part ----------

        public static void RegisterScene(string name, Action layout) { sceneNames.Add(name); scenes[name] = layout; }

        /// <summary>Lays out a prefab as an asset: it is not in any scene and gets no messages until instantiated.</summary>
        public static GameObject RegisterPrefab(string path, Action<GameObject> layout)
        {
            buildingAsset = true;
            building++;
            try
            {
                GameObject root = new GameObject(path.Substring(path.LastIndexOf('/') + 1));
                layout(root);
                prefabs[path] = root;
                return root;
            }
            finally { building--; buildingAsset = false; }
        }

        /// <summary>Lays out objects as a scene does: Awake and OnEnable come once everything is wired.</summary>
        public static void Build(Action layout)
        {
            List<GameObject> before = objects.ToList();
            building++;
            try { layout(); }
            finally { building--; }
            foreach (GameObject go in objects.Except(before).Where(g => g.transform.parent == null && !g.IsAsset).ToList())
                if (go.activeInHierarchy) Activate(go);
        }

        /// <summary>Loads a scene at once: what is not kept with DontDestroyOnLoad is destroyed first.</summary>
        public static void LoadScene(string name)
        {
            if (!scenes.ContainsKey(name)) throw new ArgumentException("Scene '" + name + "' is not registered.");
            foreach (GameObject go in objects.Where(g => g && !g.IsAsset && g.transform.parent == null && !g.persistent).ToList())
                DestroyNow(go);
            currentScene = name;
            Build(scenes[name]);
        }

        /// <summary>One frame; the host's input for it runs where Unity's event system runs, before Update.</summary>
        public static void Step(Action input = null)
        {
            Time.deltaTime = frameTime * Time.timeScale;
            Time.unscaledDeltaTime = frameTime;
            Time.time += Time.deltaTime;
            Time.frameCount++;
            RunStarts();
            // Unity runs FixedUpdate zero, one or several times a frame, depending on how much
            // fixed time has built up. This stub runs it exactly once per Step, and only while
            // timeScale is above zero. Each physics step always lasts fixedDeltaTime, whatever
            // frameTime is.
            if (Time.timeScale > 0)
            {
                Time.deltaTime = Time.fixedDeltaTime * Time.timeScale;
                ForEachBehaviour(b => Send(b, "FixedUpdate"));
                foreach (Rigidbody body in SceneComponents(typeof(Rigidbody)).Cast<Rigidbody>()) body.Step(Time.deltaTime);
                Time.deltaTime = frameTime * Time.timeScale;
            }
            input?.Invoke();
            ForEachBehaviour(b => Send(b, "Update"));
            ResumeCoroutines(false);
            RunInvokes();
            ForEachBehaviour(b => Send(b, "LateUpdate"));
            ResumeCoroutines(true);
            keysDown.Clear();
            EndOfFrame();
        }

        /// <summary>Starts over, as a new run of the player would: every object is destroyed, time is zero.</summary>
        public static void Reset()
        {
            bool throwing = ThrowExceptions;
            ThrowExceptions = false;
            foreach (GameObject go in objects.Where(g => g && !g.IsAsset && g.transform.parent == null).ToList()) DestroyNow(go);
            ThrowExceptions = throwing;
            foreach (GameObject go in objects.Where(g => !g.IsAsset).ToList())
            {
                go.destroyed = true;
                go.components.ForEach(c => c.destroyed = true);
                objects.Remove(go);
            }
            destroyQueue.Clear();
            invokes.Clear();
            coroutines.Clear();
            keysDown.Clear();
            pendingScene = null;
            Time.time = 0;
            Time.frameCount = 0;
            Time.timeScale = 1;
            AudioListener.volume = 1;
        }

        /// <summary>Steps frames for the given game seconds (unscaled).</summary>
        public static void Wait(float seconds)
        {
            for (float t = 0; t < seconds - 1e-4f; t += frameTime) Step();
        }

        public static void PressKey(string key) { keysDown.Add(key); }

        /// <summary>A collision between two objects: each gets OnCollisionEnter about the other.</summary>
        public static void Collide(GameObject a, GameObject b)
        {
            SendTo(a, "OnCollisionEnter", new Collision(b));
            SendTo(b, "OnCollisionEnter", new Collision(a));
        }

        /// <summary>A trigger contact (phase "Enter", "Stay" or "Exit"): each side gets the other's collider.</summary>
        public static void Trigger(GameObject a, GameObject b, string phase)
        {
            SendTo(a, "OnTrigger" + phase, b.GetComponent<Collider>());
            SendTo(b, "OnTrigger" + phase, a.GetComponent<Collider>());
        }

        /// <summary>Sends a message to every active behaviour of the scene, as the device or a service would.</summary>
        public static void SendToAll(string method, params object[] args)
        {
            foreach (MonoBehaviour b in SceneComponents(typeof(MonoBehaviour)).Cast<MonoBehaviour>().ToList())
                if (b && b.awoken) Send(b, method, args);
        }

        public static void SendTo(GameObject go, string method, params object[] args)
        {
            foreach (MonoBehaviour b in go.components.OfType<MonoBehaviour>().ToList())
                if (b && b.isActiveAndEnabled) Send(b, method, args);
        }

        public static GameObject Find(string name)
        {
            return objects.LastOrDefault(g => g && !g.IsAsset && g.name == name && g.activeInHierarchy) ?? objects.LastOrDefault(g => g && !g.IsAsset && g.name == name);
        }

        // ---------- the engine's part ----------

        internal static IEnumerable<Component> SceneComponents(Type type)
        {
            return objects.Where(g => g && !g.IsAsset && g.activeInHierarchy).SelectMany(g => g.components).Where(c => !c.destroyed && type.IsInstanceOfType(c)).ToList();
        }

        static void ForEachBehaviour(Action<MonoBehaviour> action)
        {
            foreach (MonoBehaviour b in SceneComponents(typeof(MonoBehaviour)).Cast<MonoBehaviour>().ToList())
                if (b && b.started && b.isActiveAndEnabled) action(b);
        }

        static void RunStarts()
        {
            List<MonoBehaviour> pending;
            while ((pending = SceneComponents(typeof(MonoBehaviour)).Cast<MonoBehaviour>().Where(b => b.awoken && !b.started && b.isActiveAndEnabled).ToList()).Count > 0)
                foreach (MonoBehaviour b in pending)
                {
                    if (!b || b.started || !b.isActiveAndEnabled) continue;
                    b.started = true;
                    Send(b, "Start");
                }
        }

        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

        internal static MethodInfo FindMethod(Type type, string name)
        {
            if (!methods.TryGetValue((type, name), out MethodInfo m))
            {
                for (Type t = type; t != null && m == null; t = t.BaseType)
                    m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly).FirstOrDefault(x => x.Name == name);
                methods[(type, name)] = m;
            }
            return m;
        }

        internal static void Send(Behaviour b, string method, params object[] args)
        {
            MethodInfo m = FindMethod(b.GetType(), method);
            if (m == null) return;
            object[] actual = m.GetParameters().Length == 0 ? null : args;
            try
            {
                object result = m.Invoke(b, actual);
                if (result is IEnumerator routine && b is MonoBehaviour mb) StartCoroutine(mb, routine);
            }
            catch (TargetInvocationException e)
            {
                // Unity logs an exception thrown by a script's message and goes on with the frame.
                Debug.LogError(e.InnerException.GetType().Name + " in " + b.GetType().Name + "." + method + ": " + e.InnerException.Message);
                if (ThrowExceptions) System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw();
            }
        }

        /// <summary>Tests set this to see a script's exception instead of Unity's log line.</summary>
        public static bool ThrowExceptions;

        internal static void Activate(GameObject go)
        {
            foreach (GameObject g in go.Hierarchy().Where(h => h.activeInHierarchy).ToList())
                foreach (Behaviour b in g.components.OfType<Behaviour>().ToList())
                    if (b && g.activeInHierarchy) Wake(b);
        }

        /// <summary>Awake the first time a behaviour's object is active, then OnEnable if it is enabled.</summary>
        internal static void Wake(Behaviour b)
        {
            if (!b.awoken)
            {
                b.awoken = true;
                Send(b, "Awake");
            }
            if (b && b.enabled && b.gameObject.activeInHierarchy) Send(b, "OnEnable");
        }

        internal static void Deactivate(GameObject go)
        {
            foreach (GameObject g in go.Hierarchy().Where(h => h.activeInHierarchy).ToList())
            {
                foreach (Behaviour b in g.components.OfType<Behaviour>().ToList())
                    if (b.awoken && b.enabled) Send(b, "OnDisable");
                coroutines.RemoveAll(c => c.owner.gameObject == g);
            }
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            CoroutineState state = new CoroutineState { owner = owner, routine = routine, handle = new Coroutine() };
            Advance(state);
            return state.handle;
        }

        /// <summary>Runs a coroutine to its next yield and records what it waits for.</summary>
        static void Advance(CoroutineState state)
        {
            coroutines.Remove(state);
            bool more;
            try { more = state.routine.MoveNext(); }
            catch (Exception e)
            {
                Debug.LogError(e.GetType().Name + " in coroutine of " + state.owner.GetType().Name + ": " + e.Message);
                if (ThrowExceptions) throw;
                more = false;
            }
            if (!more) { state.handle.done = true; return; }
            state.wait = state.routine.Current;
            state.frame = Time.frameCount;
            state.until = state.wait is WaitForSeconds w ? Time.time + w.seconds : 0;
            coroutines.Add(state);
        }

        static void ResumeCoroutines(bool endOfFrame)
        {
            foreach (CoroutineState c in coroutines.ToList())
            {
                if (!coroutines.Contains(c)) continue;
                if (!c.owner || !c.owner.gameObject.activeInHierarchy) { coroutines.Remove(c); continue; }
                bool ready;
                if (c.wait is WaitForEndOfFrame) ready = endOfFrame;
                else if (endOfFrame) ready = false;
                else if (c.wait is WaitForSeconds) ready = Time.frameCount > c.frame && Time.time >= c.until - 1e-5f;
                else if (c.wait is AsyncOperation op) ready = op.isDone;
                else if (c.wait is Coroutine other) ready = other.done;
                else ready = Time.frameCount > c.frame;
                if (ready) Advance(c);
            }
        }

        static void RunInvokes()
        {
            foreach (Invocation i in invokes.ToList())
            {
                if (!i.owner) { invokes.Remove(i); continue; }
                if (Time.time < i.due - 1e-5f || Time.timeScale == 0) continue;
                if (i.rate < 0) invokes.Remove(i); else i.due += i.rate;
                Send(i.owner, i.method);
            }
        }

        static void EndOfFrame()
        {
            while (destroyQueue.Count > 0)
            {
                List<Object> queue = destroyQueue.ToList();
                destroyQueue.Clear();
                foreach (Object o in queue) DestroyNow(o);
            }
            if (pendingScene != null)
            {
                string name = pendingScene;
                pendingScene = null;
                LoadScene(name);
                if (pendingOperation != null) { pendingOperation.isDone = true; pendingOperation.progress = 1; pendingOperation = null; }
            }
        }

        static void DestroyNow(Object o)
        {
            if (!o) return;
            if (o is GameObject go)
            {
                List<GameObject> all = go.Hierarchy().ToList();
                if (go.activeInHierarchy) Deactivate(go);
                foreach (GameObject g in all)
                    foreach (Behaviour b in g.components.OfType<Behaviour>().ToList())
                        if (b.awoken) Send(b, "OnDestroy");
                foreach (GameObject g in all)
                {
                    g.destroyed = true;
                    g.components.ForEach(c => c.destroyed = true);
                    objects.Remove(g);
                }
                go.transform.parent?.children.Remove(go.transform);
            }
            else if (o is Component c)
            {
                if (c is Behaviour b && b.awoken)
                {
                    if (b.enabled && b.gameObject.activeInHierarchy) Send(b, "OnDisable");
                    Send(b, "OnDestroy");
                }
                c.destroyed = true;
                c.gameObject.components.Remove(c);
            }
            else o.destroyed = true;
        }

        internal static void RequestScene(string name, AsyncOperation op)
        {
            // Unity does not throw for a scene missing from the build settings: it logs this error
            // and loads nothing, and LoadSceneAsync then gives null. This stub throws an
            // ArgumentException instead.
            if (!scenes.ContainsKey(name)) throw new ArgumentException("Scene '" + name + "' couldn't be loaded because it has not been added to the build settings.");
            pendingScene = name;
            pendingOperation = op;
        }

        internal static int SceneIndex(string name) { return sceneNames.IndexOf(name); }
        internal static string SceneName(int index) { return sceneNames[index]; }
        internal static GameObject Prefab(string path) { return prefabs.TryGetValue(path, out GameObject p) ? p : null; }

        // ---------- Instantiate ----------

        internal static Object Clone(Object original, Vector3? position, Quaternion? rotation)
        {
            if (!original) throw new ArgumentException("The Object you want to instantiate is null.");
            GameObject source = original as GameObject ?? (original as Component)?.gameObject;
            // Unity's Instantiate copies any Object, ScriptableObject included. Here an Object
            // that is neither a GameObject nor a Component comes back as the original itself, not
            // as a copy.
            if (source == null) return original;
            Dictionary<Object, Object> map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
            GameObject copy;
            building++;
            try
            {
                copy = CopyHierarchy(source, null, map);
                foreach (KeyValuePair<Object, Object> pair in map.ToList())
                    if (pair.Key is Component from && !(from is Transform)) CopyFields(from, pair.Value, map);
                copy.name = source.name + "(Clone)";
                if (position.HasValue) copy.transform.position = position.Value;
                if (rotation.HasValue) copy.transform.rotation = rotation.Value;
            }
            finally { building--; }
            if (copy.activeInHierarchy) Activate(copy);
            return original is Component comp ? map[comp] : copy;
        }

        static GameObject CopyHierarchy(GameObject source, Transform parent, Dictionary<Object, Object> map)
        {
            GameObject copy = new GameObject(source.name, source.transform is RectTransform ? new[] { typeof(RectTransform) } : new Type[0]);
            copy.tag = source.tag;
            copy.layer = source.layer;
            copy.activeSelfFlag = source.activeSelfFlag;
            copy.transform.localPosition = source.transform.localPosition;
            copy.transform.localRotation = source.transform.localRotation;
            if (source.transform is RectTransform rect) ((RectTransform)copy.transform).anchoredPosition = rect.anchoredPosition;
            if (parent != null) copy.transform.SetParent(parent);
            else copy.transform.localPosition = source.transform.position;
            map[source] = copy;
            map[source.transform] = copy.transform;
            foreach (Component c in source.components.Where(x => !(x is Transform) && !x.destroyed))
            {
                Component cc = (Component)Activator.CreateInstance(c.GetType());
                cc.gameObject = copy;
                copy.components.Add(cc);
                map[c] = cc;
            }
            foreach (Transform child in source.transform.children) CopyHierarchy(child.gameObject, copy.transform, map);
            return copy;
        }

        static void CopyFields(object from, object to, Dictionary<Object, Object> map)
        {
            for (Type t = from.GetType(); t != null && t != typeof(Component) && t != typeof(object); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (f.Name == "awoken" || f.Name == "started" || f.Name == "destroyed") continue;
                    if (f.GetCustomAttribute<NonSerializedAttribute>() != null || (!f.IsPublic && f.GetCustomAttribute<SerializeField>() == null && t.Assembly != typeof(Engine).Assembly)) continue;
                    f.SetValue(to, CopyValue(f.GetValue(from), map));
                }
        }

        static object CopyValue(object value, Dictionary<Object, Object> map)
        {
            if (value == null) return null;
            if (value is Object o) return map.TryGetValue(o, out Object mapped) ? mapped : o;
            if (value is Array array)
            {
                Array copy = Array.CreateInstance(array.GetType().GetElementType(), array.Length);
                for (int i = 0; i < array.Length; i++) copy.SetValue(CopyValue(array.GetValue(i), map), i);
                return copy;
            }
            if (value is IList list && value.GetType().IsGenericType)
            {
                IList copy = (IList)Activator.CreateInstance(value.GetType());
                foreach (object item in list) copy.Add(CopyValue(item, map));
                return copy;
            }
            if (value.GetType().IsClass && value.GetType().GetCustomAttribute<SerializableAttribute>() != null && !(value is string) && !(value is Delegate))
            {
                object copy = Activator.CreateInstance(value.GetType());
                CopyFields(value, copy, map);
                return copy;
            }
            // Unity leaves a field that it cannot serialize at its default in the clone. Here a
            // reference to a class that is not marked Serializable is shared between the original
            // and the copy.
            return value;
        }
    }

    public class Coroutine { internal bool done; }

    public class YieldInstruction { }

    public class WaitForSeconds : YieldInstruction
    {
        internal float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public class WaitForEndOfFrame : YieldInstruction { }

    public class AsyncOperation : YieldInstruction
    {
        public bool isDone { get; internal set; }
        public float progress { get; internal set; }
    }

    public static class Time
    {
        public static float time, deltaTime, unscaledDeltaTime, timeScale = 1f, fixedDeltaTime = 0.02f;
        public static int frameCount;
    }

    public static class Application
    {
        /// <summary>The folder of the game's data: the working folder the host was started in.</summary>
        public static string dataPath = System.IO.Directory.GetCurrentDirectory();

        [Obsolete("Use SceneManager.LoadScene")]
        public static void LoadLevel(string name) { Engine.RequestScene(name, null); }

        [Obsolete("Use SceneManager.LoadScene")]
        public static void LoadLevel(int index) { LoadLevel(Engine.SceneName(index)); }

        [Obsolete("Use SceneManager to determine what scenes have been loaded")]
        public static int loadedLevel { get { return Engine.SceneIndex(Engine.currentScene); } }

        /// <summary>
        /// Unity opens the address in the system's browser or handler. This stub only writes a log
        /// line.
        /// </summary>
        public static void OpenURL(string url) { Debug.Log("OpenURL " + url); }
    }

    public static class Resources
    {
        public static Object Load(string path) { return Engine.Prefab(path); }
        /// <summary>
        /// Unity unloads unused assets over the following frames. This stub unloads nothing and
        /// hands back an operation that is already done.
        /// </summary>
        public static AsyncOperation UnloadUnusedAssets() { return new AsyncOperation { isDone = true, progress = 1 }; }
    }

    /// <summary>
    /// Kept in a file between runs, as Unity keeps them on disk: Save writes every key and the first read
    /// loads the file. Its path comes from the PLAYERPREFS_FILE environment variable, else playerprefs.txt
    /// in the working folder; null keeps the keys in memory only. Setting the path starts over from its file.
    /// </summary>
    public static class PlayerPrefs
    {
        static string file = Environment.GetEnvironmentVariable("PLAYERPREFS_FILE") ?? "playerprefs.txt";
        static Dictionary<string, object> values;

        public static string path { get { return file; } set { file = value; values = null; } }

        static Dictionary<string, object> Values
        {
            get
            {
                if (values == null)
                {
                    values = new Dictionary<string, object>();
                    if (file != null && System.IO.File.Exists(file))
                    {
                        foreach (string[] line in System.IO.File.ReadAllLines(file).Select(l => l.Split('\t')))
                        {
                            values[line[1]] = line[0] == "int" ? int.Parse(line[2], CultureInfo.InvariantCulture)
                                : line[0] == "float" ? float.Parse(line[2], CultureInfo.InvariantCulture) : (object)Uri.UnescapeDataString(line[2]);
                        }
                    }
                }
                return values;
            }
        }

        public static void SetInt(string key, int value) { Values[key] = value; }
        public static int GetInt(string key, int defaultValue = 0) { return Values.TryGetValue(key, out object v) && v is int i ? i : defaultValue; }
        public static void SetFloat(string key, float value) { Values[key] = value; }
        public static float GetFloat(string key, float defaultValue = 0) { return Values.TryGetValue(key, out object v) && v is float f ? f : defaultValue; }
        public static void SetString(string key, string value) { Values[key] = value; }
        public static string GetString(string key, string defaultValue = "") { return Values.TryGetValue(key, out object v) && v is string s ? s : defaultValue; }
        public static void DeleteAll() { values = new Dictionary<string, object>(); }

        public static void Save()
        {
            if (file == null) return;
            System.IO.File.WriteAllLines(file, Values.Select(v => (v.Value is int ? "int" : v.Value is float ? "float" : "string") + "\t" + v.Key + "\t"
                + (v.Value is string s ? Uri.EscapeDataString(s) : ((IFormattable)v.Value).ToString(null, CultureInfo.InvariantCulture))));
        }
    }

    public static class Debug
    {
        /// <summary>Where log lines go; the host prints them.</summary>
        public static Action<string> output = Console.WriteLine;
        public static void Log(object message) { output("  log: " + message); }
        public static void LogError(object message) { output("  error: " + message); }
    }

    public static class Input
    {
        /// <summary>
        /// Unity reads the real keyboard and throws an ArgumentException for a key name it does not
        /// know. This stub only reports keys the host gave to PressKey in the current frame, and
        /// any other name, unknown ones included, gives false.
        /// </summary>
        public static bool GetKeyDown(string name) { return Engine.keysDown.Contains(name); }
    }

    public static class Screen
    {
        /// <summary>
        /// Unity reports the real screen or window size through read-only properties. These are
        /// fixed, writable fields that the host may set.
        /// </summary>
        public static int width = 320, height = 180;
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        public static AsyncOperation LoadSceneAsync(string sceneName)
        {
            AsyncOperation op = new AsyncOperation();
            Engine.RequestScene(sceneName, op);
            return op;
        }
    }
}
