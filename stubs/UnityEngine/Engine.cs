// The engine stand-in's own loop, which the host and the tests drive: frames, messages by name, coroutines, Invoke, Destroy, Instantiate and scene changes.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        static readonly List<GameObject> objects = new List<GameObject>();
        static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly List<Invocation> invokes = new List<Invocation>();
        static readonly List<KeyValuePair<Object, float>> doomed = new List<KeyValuePair<Object, float>>();
        internal static readonly List<SceneLoad> loads = new List<SceneLoad>();
        static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();
        static readonly Dictionary<string, Type> types = new Dictionary<string, Type>();

        /// <summary>Seconds a frame lasts before Time.timeScale.</summary>
        public static float FrameTime = 1f / 30f;
        /// <summary>The scenes in the build, their build index being their place in the list.</summary>
        public static List<string> SceneNames = new List<string>();
        /// <summary>Called after each scene change with the scene's name, so the host or a test can lay out its objects.</summary>
        public static Action<string> SceneLoaded;
        /// <summary>Run on Reset; stand-ins with static state clear it here.</summary>
        public static event Action OnReset;
        /// <summary>Exceptions thrown by the game's code inside messages, coroutines and invokes, logged as Unity logs them.</summary>
        public static readonly List<Exception> Errors = new List<Exception>();
        public static string ResourcesRoot = System.IO.Path.Combine(AppContext.BaseDirectory, "Resources");
        public static string DataPath = Environment.GetEnvironmentVariable("GAME_DATA_DIR") ?? System.IO.Path.Combine(System.IO.Path.GetTempPath(), "game-data");
        public static string PersistentDataPath = System.IO.Path.Combine(DataPath, "persistent");
        public static string StreamingAssetsPath = System.IO.Path.Combine(DataPath, "StreamingAssets");
        public static bool QuitRequested;

        public static IList<MonoBehaviour> Behaviours { get { return behaviours.Where(b => !b.destroyed).ToList(); } }

        internal static void Register(GameObject go) { objects.Add(go); }
        internal static List<GameObject> SceneObjects() { return objects.Where(g => !g.destroyed && !g.isAsset).ToList(); }

        /// <summary>Runs one frame.</summary>
        public static void Step()
        {
            Time.Advance(FrameTime);
            List<MonoBehaviour> live = behaviours.ToList();
            // As in Unity, what a Start creates starts in the same frame too.
            for (int i = 0; i < live.Count; i++)
            {
                MonoBehaviour b = live[i];
                if (Runs(b) && !b.started) { b.started = true; object r = Call(b, "Start", null, out bool _); if (r is IEnumerator) StartCoroutine(b, (IEnumerator)r, "Start"); }
                if (i == live.Count - 1) live.AddRange(behaviours.Skip(live.Count));
            }
            // FixedUpdate runs exactly once per Step whatever fixedDeltaTime is. Unity runs it as
            // many times as whole fixed steps fit in the frame, e.g. once or twice per 1/30 s
            // frame at the 0.02 default.
            foreach (MonoBehaviour b in live) if (Runs(b) && b.started) Call(b, "FixedUpdate", null, out bool _);
            Physics.SendContacts();
            foreach (MonoBehaviour b in live) if (Runs(b) && b.started) Call(b, "Update", null, out bool _);
            RunInvokes();
            foreach (Coroutine c in coroutines.ToList())
            {
                if (c.done) continue;
                if (c.owner.destroyed || !c.owner.go.activeInHierarchy) { c.Stop(); continue; }
                if (c.lastFrame != Time.frameCount && Ready(c)) Advance(c);
            }
            coroutines.RemoveAll(c => c.done);
            foreach (MonoBehaviour b in live) if (Runs(b) && b.started) Call(b, "LateUpdate", null, out bool _);
            // A scene whose activation was allowed in an earlier frame switches now.
            SceneLoad ready = loads.FirstOrDefault(l => l.ready);
            foreach (SceneLoad l in loads.ToList()) l.Tick();
            foreach (KeyValuePair<Object, float> d in doomed.ToList())
                if (d.Value <= Time.time) { doomed.Remove(d); if (!d.Key.destroyed) DestroyNow(d.Key); }
            if (ready != null) { loads.Clear(); LoadScene(ready.index); ready.progress = 1f; ready.isDone = true; }
            behaviours.RemoveAll(b => b.destroyed);
            objects.RemoveAll(g => g.destroyed);
        }
        public static void Run(int frames) { for (int i = 0; i < frames; i++) Step(); }
        /// <summary>Runs frames until done() holds, at most maxFrames; tells whether it held.</summary>
        public static bool RunUntil(Func<bool> done, int maxFrames = 10000)
        {
            for (int i = 0; i < maxFrames; i++) { if (done()) return true; Step(); }
            return done();
        }

        /// <summary>Clears the scene, time, saved values and loaded assets, as a fresh start of the game.</summary>
        public static void Reset()
        {
            foreach (GameObject go in objects.ToList()) if (!go.destroyed && go.transform.parent == null) DestroyNow(go);
            objects.Clear(); behaviours.Clear(); coroutines.Clear(); invokes.Clear(); doomed.Clear(); loads.Clear();
            Errors.Clear();
            Time.Reset(); Random.Reset(); PlayerPrefs.DeleteAll(); Resources.Reset();
            Application.loadedLevel = 0;
            Application.loadedLevelName = SceneNames.Count > 0 ? SceneNames[0] : "";
            QuitRequested = false;
            if (OnReset != null) OnReset();
        }

        /// <summary>Reads the saved values back from their file, as a restart of the game does.</summary>
        public static void ReloadPlayerPrefs() { PlayerPrefs.Load(); }

        /// <summary>Keeps an object out of the scene as an asset that Resources.Load(path) returns; components added to it afterwards do not wake.</summary>
        public static void RegisterPrefab(string path, Object asset)
        {
            GameObject go = asset as GameObject;
            if (go != null) foreach (Transform t in go.transform.SelfAndDescendants()) t.gameObject.isAsset = true;
            Resources.Register(path, asset);
        }

        static bool Runs(MonoBehaviour b) { return !b.destroyed && b.awoken && b.enabledFlag && b.go.activeInHierarchy; }

        // ---- components' lifecycle ----
        internal static void ComponentAdded(Component c)
        {
            MonoBehaviour mb = c as MonoBehaviour;
            if (mb == null) return;
            behaviours.Add(mb);
            if (c.go.activeInHierarchy) Wake(mb);
        }
        static void Wake(MonoBehaviour mb)
        {
            if (!mb.awoken) { mb.awoken = true; Call(mb, "Awake", null, out bool _); }
            if (!mb.destroyed && mb.enabledFlag && !mb.onEnableCalled && mb.go.activeInHierarchy) { mb.onEnableCalled = true; Call(mb, "OnEnable", null, out bool _); }
        }
        static void Sleep(MonoBehaviour mb)
        {
            if (mb.onEnableCalled) { mb.onEnableCalled = false; Call(mb, "OnDisable", null, out bool _); }
        }
        internal static void ActivationChanged(GameObject go, bool active)
        {
            foreach (MonoBehaviour mb in go.components.OfType<MonoBehaviour>().ToList())
            {
                if (mb.destroyed) continue;
                if (active) Wake(mb);
                else { Sleep(mb); mb.StopAllCoroutines(); }
            }
        }
        internal static void EnabledChanged(Behaviour b)
        {
            MonoBehaviour mb = b as MonoBehaviour;
            if (mb == null || !mb.go.activeInHierarchy) return;
            if (b.enabledFlag) Wake(mb); else Sleep(mb);
        }

        // ---- destroying ----
        internal static void QueueDestroy(Object obj, float t) { doomed.Add(new KeyValuePair<Object, float>(obj, Time.time + t)); }
        internal static void DestroyNow(Object obj)
        {
            if (obj.destroyed) return;
            GameObject go = obj as GameObject;
            Component comp = obj as Component;
            if (go != null)
            {
                List<Transform> all = go.transform.SelfAndDescendants();
                foreach (Transform t in all)
                    foreach (Component c in t.gameObject.components.ToList()) if (!(c is Transform)) DestroyComponent(c);
                foreach (Transform t in all) { t.destroyed = true; t.gameObject.destroyed = true; }
                if (go.transform.parent != null) go.transform.parent.children.Remove(go.transform);
            }
            else if (comp is Transform) Debug.LogError("Can't destroy Transform component of '" + comp.name + "'.");
            else if (comp != null) { DestroyComponent(comp); comp.go.components.Remove(comp); }
            else obj.destroyed = true;
        }
        static void DestroyComponent(Component c)
        {
            if (c.destroyed) return;
            MonoBehaviour mb = c as MonoBehaviour;
            if (mb != null)
            {
                Sleep(mb);
                mb.StopAllCoroutines();
                if (mb.awoken) Call(mb, "OnDestroy", null, out bool _);
                invokes.RemoveAll(i => i.owner == mb);
            }
            c.destroyed = true;
        }

        // ---- messages by name ----
        internal static object Call(MonoBehaviour target, string name, object arg, out bool found)
        {
            MethodInfo m = FindMethod(target.GetType(), name);
            found = m != null;
            if (m == null) return null;
            ParameterInfo[] ps = m.GetParameters();
            object[] args = ps.Length == 0 ? null : new object[ps.Length];
            if (ps.Length > 0)
            {
                args[0] = arg ?? (ps[0].ParameterType.IsValueType ? Activator.CreateInstance(ps[0].ParameterType) : null);
                for (int i = 1; i < ps.Length; i++) args[i] = ps[i].HasDefaultValue ? ps[i].DefaultValue : null;
            }
            try { return m.Invoke(target, args); }
            catch (TargetInvocationException e) { Report(e.InnerException ?? e); return null; }
            catch (ArgumentException e) { Report(e); return null; }
        }
        internal static void Report(Exception e)
        {
            Errors.Add(e);
            Debug.LogException(e);
        }
        static MethodInfo FindMethod(Type type, string name)
        {
            string key = type.FullName + "::" + name;
            if (methods.TryGetValue(key, out MethodInfo m)) return m;
            for (Type t = type; m == null && t != null && t != typeof(MonoBehaviour); t = t.BaseType)
                m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .Where(x => x.Name == name && x.GetParameters().Length <= 1 + x.GetParameters().Count(p => p.HasDefaultValue) && !x.IsGenericMethodDefinition)
                    .OrderBy(x => x.GetParameters().Length).FirstOrDefault();
            methods[key] = m;
            return m;
        }
        internal static bool Send(GameObject go, string name, object value)
        {
            if (!go.activeInHierarchy) return false;
            bool any = false;
            foreach (MonoBehaviour mb in go.components.OfType<MonoBehaviour>().ToList())
            {
                if (mb.destroyed) continue;
                Call(mb, name, value, out bool found);
                any |= found;
            }
            return any;
        }
        internal static Type FindType(string name)
        {
            if (types.TryGetValue(name, out Type t)) return t;
            t = AppDomain.CurrentDomain.GetAssemblies().SelectMany(a => { try { return a.GetTypes(); } catch (ReflectionTypeLoadException e) { return e.Types.Where(x => x != null).ToArray(); } })
                .FirstOrDefault(x => x.Name == name && typeof(Component).IsAssignableFrom(x));
            types[name] = t;
            return t;
        }

        // ---- coroutines ----
        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string name)
        {
            if (routine == null) return null;
            if (!owner.go.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
                return null;
            }
            Coroutine c = new Coroutine { owner = owner, methodName = name };
            c.stack.Push(routine);
            owner.coroutines.Add(c);
            coroutines.Add(c);
            Advance(c);
            return c;
        }
        static bool Ready(Coroutine c)
        {
            object w = c.waitingFor;
            if (w is WaitForSeconds) return Time.time >= c.resumeAt;
            if (w is Coroutine) return ((Coroutine)w).done;
            if (w is AsyncOperation) return ((AsyncOperation)w).isDone;
            if (w is CustomYieldInstruction) return !((CustomYieldInstruction)w).keepWaiting;
            return true;
        }
        static void Advance(Coroutine c)
        {
            c.lastFrame = Time.frameCount;
            while (!c.done)
            {
                if (c.stack.Count == 0) { c.Stop(); return; }
                IEnumerator top = c.stack.Peek();
                bool moved;
                try { moved = top.MoveNext(); }
                catch (Exception e) { Report(e); c.Stop(); return; }
                // A step that deactivated or destroyed its own object has stopped the coroutine.
                if (c.done) return;
                if (!moved) { c.stack.Pop(); continue; }
                object cur = top.Current;
                if (cur is IEnumerator && !(cur is CustomYieldInstruction)) { c.stack.Push((IEnumerator)cur); continue; }
                c.waitingFor = cur;
                if (cur is WaitForSeconds) c.resumeAt = Time.time + ((WaitForSeconds)cur).seconds;
                return;
            }
        }

        // ---- Invoke ----
        class Invocation { public MonoBehaviour owner; public string name; public float at, rate; }
        internal static void AddInvoke(MonoBehaviour owner, string name, float delay, float rate)
        {
            invokes.Add(new Invocation { owner = owner, name = name, at = Time.time + delay, rate = rate });
        }
        internal static void CancelInvoke(MonoBehaviour owner, string name) { invokes.RemoveAll(i => i.owner == owner && (name == null || i.name == name)); }
        internal static bool IsInvoking(MonoBehaviour owner, string name) { return invokes.Any(i => i.owner == owner && (name == null || i.name == name)); }
        static void RunInvokes()
        {
            foreach (Invocation i in invokes.ToList())
            {
                if (!invokes.Contains(i) || i.at > Time.time + 1e-5f) continue;
                if (i.owner.destroyed) { invokes.Remove(i); continue; }
                if (i.rate > 0f) i.at += i.rate; else invokes.Remove(i);
                Call(i.owner, i.name, null, out bool _);
            }
        }

        // ---- scenes ----
        internal class SceneLoad : AsyncOperation
        {
            public int index;
            public bool ready;
            public void Tick()
            {
                // Progress climbs by 0.3 per Step, capped at 0.9: 0.3, 0.6, 0.9. A LoadLevelAsync
                // call made before a Step becomes ready on that third Tick, and the fourth Step
                // switches the scene and only then sets progress to 1 and isDone. Unity's progress
                // follows the real loading instead.
                progress = Mathf.Min(0.9f, progress + 0.3f);
                if (progress >= 0.9f && allowSceneActivation) ready = true;
            }
        }
        internal static int SceneIndex(string name)
        {
            int i = SceneNames.IndexOf(name);
            if (i < 0) Debug.LogError("Level '" + name + "' (-1) couldn't be loaded because it has not been added to the build settings.");
            return i;
        }
        internal static AsyncOperation QueueLoad(int index, bool immediate)
        {
            if (index < 0 || index >= SceneNames.Count) return new AsyncOperation();
            SceneLoad l = new SceneLoad { index = index, ready = immediate };
            loads.Add(l);
            return l;
        }
        static void LoadScene(int index)
        {
            foreach (GameObject go in SceneObjects()) if (go.transform.parent == null && !go.persistent) DestroyNow(go);
            doomed.RemoveAll(d => d.Key.destroyed);
            Application.loadedLevel = index;
            Application.loadedLevelName = SceneNames[index];
            Time.timeSinceLevelLoad = 0f;
            Debug.Log("Loaded level " + SceneNames[index]);
            if (SceneLoaded != null) SceneLoaded(SceneNames[index]);
            foreach (MonoBehaviour b in behaviours.ToList()) if (!b.destroyed && b.awoken && b.go.activeInHierarchy)
                {
                    object r = Call(b, "OnLevelWasLoaded", index, out bool _);
                    if (r is IEnumerator) StartCoroutine(b, (IEnumerator)r, "OnLevelWasLoaded");
                }
        }

        // ---- Instantiate ----
        static readonly MethodInfo memberwise = typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic);
        internal static Object Clone(Object original)
        {
            if (original == null) throw new ArgumentException("The Object you want to instantiate is null.");
            if (original is Component)
            {
                Component c = (Component)original;
                int idx = c.go.components.IndexOf(c);
                return ((GameObject)Clone(c.go)).components[idx];
            }
            if (!(original is GameObject))
            {
                Object o = (Object)memberwise.Invoke(original, null);
                o.id = NewId(); o.name = original.name + "(Clone)";
                return o;
            }
            Dictionary<object, object> map = new Dictionary<object, object>();
            GameObject copy = CopyTree((GameObject)original, null, map);
            copy.name = original.name + "(Clone)";
            // Unlike Unity, which copies only serialized fields and gives nested serializable
            // objects copies of their own, every field of a component is copied. References to
            // objects inside the copied tree are pointed at their copies, and arrays and
            // System.Collections.Generic collections get new copies, though only arrays and lists
            // have their elements remapped. Readonly fields and all other objects stay shared with
            // the original.
            foreach (object o in map.Values.ToList()) if (o is Component && !(o is Transform)) Remap(o, map);
            List<Transform> all = copy.transform.SelfAndDescendants();
            foreach (Transform t in all) foreach (MonoBehaviour mb in t.gameObject.components.OfType<MonoBehaviour>()) behaviours.Add(mb);
            foreach (Transform t in all) if (t.gameObject.activeInHierarchy) ActivationChanged(t.gameObject, true);
            return copy;
        }
        static int NewId() { return new Object().id; }
        static GameObject CopyTree(GameObject src, Transform parent, Dictionary<object, object> map)
        {
            GameObject go = new GameObject(src.name) { tag = src.tag, layer = src.layer };
            go.activeFlag = src.activeFlag;
            map[src] = go; map[src.transform] = go.transform;
            if (parent != null) go.transform.SetParent(parent, false);
            go.transform.localPosition = src.transform.localPosition;
            go.transform.localRotation = src.transform.localRotation;
            go.transform.localScale = src.transform.localScale;
            foreach (Component c in src.components)
            {
                if (c is Transform || c.destroyed) continue;
                Component k = (Component)memberwise.Invoke(c, null);
                k.id = NewId(); k.go = go;
                MonoBehaviour mb = k as MonoBehaviour;
                if (mb != null) { mb.awoken = mb.started = mb.onEnableCalled = false; mb.coroutines = new List<Coroutine>(); }
                go.components.Add(k);
                map[c] = k;
            }
            foreach (Transform child in src.transform.children) CopyTree(child.gameObject, go.transform, map);
            return go;
        }
        static void Remap(object target, Dictionary<object, object> map)
        {
            for (Type t = target.GetType(); t != null && t != typeof(Component) && t != typeof(Behaviour) && t != typeof(MonoBehaviour); t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    object v = f.GetValue(target);
                    if (v == null || f.IsInitOnly && !(v is Array)) continue;
                    if (v is Object && map.TryGetValue(v, out object m)) f.SetValue(target, m);
                    else if (v is Array && !f.IsInitOnly)
                    {
                        Array a = (Array)((Array)v).Clone();
                        for (int i = 0; i < a.Length; i++) { object e = a.GetValue(i); if (e != null && map.TryGetValue(e, out object me)) a.SetValue(me, i); }
                        f.SetValue(target, a);
                    }
                    else if (v.GetType().IsGenericType && v is ICollection && v.GetType().Namespace == "System.Collections.Generic")
                    {
                        object copy = Activator.CreateInstance(v.GetType(), v);
                        if (copy is IList)
                        {
                            IList l = (IList)copy;
                            for (int i = 0; i < l.Count; i++) if (l[i] != null && map.TryGetValue(l[i], out object me)) l[i] = me;
                        }
                        f.SetValue(target, copy);
                    }
                }
            }
        }
    }

    public static class Time
    {
        public static float time { get; private set; }
        public static float deltaTime { get; private set; }
        public static float unscaledDeltaTime { get; private set; }
        public static float unscaledTime { get { return realtimeSinceStartup; } }
        /// <summary>
        /// Equals deltaTime; Unity smooths it over recent frames.
        /// </summary>
        public static float smoothDeltaTime { get { return deltaTime; } }
        public static float realtimeSinceStartup { get; private set; }
        public static int frameCount { get; private set; }
        public static float timeScale { get; set; } = 1f;
        public static float fixedDeltaTime { get; set; } = 0.02f;
        /// <summary>
        /// Equals time; in Unity it is the time at which the latest fixed step began.
        /// </summary>
        public static float fixedTime { get { return time; } }
        /// <summary>
        /// Kept only: Advance never clamps deltaTime by it, unlike Unity.
        /// </summary>
        public static float maximumDeltaTime { get; set; } = 0.333f;
        public static float timeSinceLevelLoad { get; internal set; }
        internal static void Advance(float frame)
        {
            frameCount++;
            unscaledDeltaTime = frame;
            deltaTime = frame * timeScale;
            time += deltaTime;
            timeSinceLevelLoad += deltaTime;
            // Grows by each Step's unscaled frame length, not by the wall clock as in Unity: 30
            // Steps at the default 1/30 s add one second however long they really took.
            realtimeSinceStartup += frame;
        }
        internal static void Reset()
        {
            time = deltaTime = unscaledDeltaTime = realtimeSinceStartup = timeSinceLevelLoad = 0f;
            frameCount = 0; timeScale = 1f;
        }
    }

    public static class Application
    {
        public static int loadedLevel { get; internal set; }
        public static string loadedLevelName { get; internal set; } = "";
        public static int levelCount { get { return Engine.SceneNames.Count; } }
        public static bool isLoadingLevel { get { return Engine.loads.Count > 0; } }
        /// <summary>
        /// Always true, and isEditor always false; Unity reports the actual play mode and whether
        /// it runs in the editor.
        /// </summary>
        public static bool isPlaying { get { return true; } }
        public static bool isEditor { get { return false; } }
        public static bool isMobilePlatform { get { return platform == RuntimePlatform.Android || platform == RuntimePlatform.IPhonePlayer; } }
        /// <summary>
        /// Settable and starting at Android; Unity's is read-only and reports the platform the
        /// player runs on.
        /// </summary>
        public static RuntimePlatform platform { get; set; } = RuntimePlatform.Android;
        /// <summary>
        /// Kept only; nothing paces frames by it, unlike Unity.
        /// </summary>
        public static int targetFrameRate { get; set; } = -1;
        public static bool runInBackground { get; set; }
        /// <summary>
        /// A fixed "1.0"; Unity returns the version set in the player settings.
        /// </summary>
        public static string version { get { return "1.0"; } }
        public static string dataPath { get { return Engine.DataPath; } }
        public static string persistentDataPath { get { return Engine.PersistentDataPath; } }
        public static string streamingAssetsPath { get { return Engine.StreamingAssetsPath; } }
        public static string temporaryCachePath { get { return System.IO.Path.Combine(Engine.DataPath, "cache"); } }

        public static void LoadLevel(int index) { Engine.QueueLoad(index, true); }
        public static void LoadLevel(string name) { Engine.QueueLoad(Engine.SceneIndex(name), true); }
        public static AsyncOperation LoadLevelAsync(int index) { return Engine.QueueLoad(index, false); }
        public static AsyncOperation LoadLevelAsync(string name) { return Engine.QueueLoad(Engine.SceneIndex(name), false); }
        /// <summary>
        /// Only logs and raises Engine.QuitRequested for the host or a test to read; Unity shuts
        /// the player down.
        /// </summary>
        public static void Quit() { Debug.Log("Application.Quit"); Engine.QuitRequested = true; }
        /// <summary>
        /// Only logs; Unity opens the address in the browser or the app that handles it.
        /// </summary>
        public static void OpenURL(string url) { Debug.Log("Application.OpenURL: " + url); }
    }

    public static class Handheld
    {
        /// <summary>
        /// Only logs and returns true at once. Unity plays the movie full screen on handheld
        /// devices and pauses the game until it ends.
        /// </summary>
        public static bool PlayFullScreenMovie(string path, Color bgColor, FullScreenMovieControlMode controlMode)
        {
            Debug.Log("Handheld.PlayFullScreenMovie: " + path);
            return true;
        }
        public static bool PlayFullScreenMovie(string path, Color bgColor, FullScreenMovieControlMode controlMode, FullScreenMovieScalingMode scalingMode)
        {
            // scalingMode is ignored.
            return PlayFullScreenMovie(path, bgColor, controlMode);
        }
        /// <summary>
        /// Only logs; Unity vibrates the device.
        /// </summary>
        public static void Vibrate() { Debug.Log("Handheld.Vibrate"); }
    }

    public static class Debug
    {
        /// <summary>
        /// Always true; Unity reports whether the build is a development build.
        /// </summary>
        public static bool isDebugBuild { get { return true; } }
        /// <summary>
        /// Writes to the console; the context arguments of the overloads below are dropped, and
        /// Errors does not collect these lines.
        /// </summary>
        public static void Log(object message) { Console.WriteLine(message); }
        public static void Log(object message, Object context) { Log(message); }
        public static void LogWarning(object message) { Console.WriteLine("Warning: " + message); }
        public static void LogWarning(object message, Object context) { LogWarning(message); }
        public static void LogError(object message) { Console.WriteLine("Error: " + message); }
        public static void LogError(object message, Object context) { LogError(message); }
        public static void LogException(Exception e) { Console.WriteLine("Exception: " + e); }
        public static void LogException(Exception e, Object context) { LogException(e); }
        /// <summary>
        /// The draw calls do nothing; Unity draws the lines in the editor's Scene view.
        /// </summary>
        public static void DrawLine(Vector3 a, Vector3 b) { }
        public static void DrawLine(Vector3 a, Vector3 b, Color c) { }
        public static void DrawLine(Vector3 a, Vector3 b, Color c, float d) { }
        public static void DrawRay(Vector3 a, Vector3 d) { }
        public static void DrawRay(Vector3 a, Vector3 d, Color c) { }
        public static void DrawRay(Vector3 a, Vector3 d, Color c, float t) { }
        /// <summary>
        /// Does nothing; Unity pauses the editor.
        /// </summary>
        public static void Break() { }
    }
}
