// Stand-in for the Unity player loop, scenes, time, input, screen and application: a plain
// single-threaded frame loop that the start (example/) and the tests drive through Host.
using System;
using System.Collections;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    /// <summary>The host API of the stand-in: what Unity's player does for the game.</summary>
    public static class Host
    {
        public const float FrameTime = 0.02f;
        // Frames keep pace with the clock, as the player's do (the helper and the devices run in real time).
        static readonly System.Diagnostics.Stopwatch clock = System.Diagnostics.Stopwatch.StartNew();
        static double nextFrameAt;
        public static Action<string> Output = Console.WriteLine;
        public static readonly Dictionary<string, int> Layers = new Dictionary<string, int>
        {
            { "Default", 0 }, { "TransparentFX", 1 }, { "Ignore Raycast", 2 }, { "Water", 4 }, { "UI", 5 },
        };

        internal static readonly List<(string name, Action build)> scenes = new List<(string, Action)>();
        internal static Scene active = new Scene("", -1);
        static int pendingScene = -1;
        static readonly List<AsyncOperation> pendingOps = new List<AsyncOperation>();
        internal static readonly List<GameObject> roots = new List<GameObject>();
        internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        static readonly List<(Object obj, float at)> destroyQueue = new List<(Object, float)>();
        static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly ConcurrentQueue<Action> posts = new ConcurrentQueue<Action>();
        static readonly Dictionary<(Type, string), MethodInfo> methodCache = new Dictionary<(Type, string), MethodInfo>();
        static readonly HostContext context = new HostContext();
        static bool building, quitRequested;
        public static bool HasQuit { get; private set; }

        // The player's thread pool is ready from the start: a started helper holds two pool threads
        // for good (its output reader and its exit watch), and the game writes to it through the pool.
        static Host()
        {
            ThreadPool.SetMinThreads(8, 8);
            System.Threading.Tasks.Task.WaitAll(Enumerable.Range(0, 8).Select(_ => System.Threading.Tasks.Task.Run(() => Thread.Sleep(20))).ToArray());
        }

        internal static float time;
        internal static int frameCount;
        internal static bool inFixedUpdate;
        internal static Vector3 mouse;
        internal static HashSet<KeyCode> keysDown = new HashSet<KeyCode>(), keysNext = new HashSet<KeyCode>();

        // ---- what the start and the tests call ----

        public static void AddScene(string name, Action build) => scenes.Add((name, build));
        public static Vector3 MousePosition { get => mouse; set => mouse = value; }
        public static void PressKey(KeyCode key) => keysNext.Add(key);

        /// <summary>Loads a scene now, as the player does for the first scene.</summary>
        public static void Load(string nameOrIndex)
        {
            SceneManager.LoadScene(nameOrIndex);
            SwapScene();
        }

        public static void Step(float seconds)
        {
            int frames = Math.Max(1, (int)Math.Round(seconds / FrameTime));
            for (int i = 0; i < frames && !HasQuit; i++) Frame();
        }

        public static void Frame()
        {
            double now = clock.Elapsed.TotalSeconds;
            if (now < nextFrameAt) Thread.Sleep((int)((nextFrameAt - now) * 1000));
            nextFrameAt = Math.Max(now, nextFrameAt) + FrameTime;
            SynchronizationContext.SetSynchronizationContext(context);
            frameCount++;
            time += FrameTime;
            keysDown = keysNext;
            keysNext = new HashSet<KeyCode>();
            while (posts.TryDequeue(out var post)) Guard(post);

            foreach (var mb in Live())
            {
                if (mb.started || !mb.awoken || !mb.isActiveAndEnabled || mb.destroyed) continue;
                mb.started = true;
                if (Call(mb, "Start") is IEnumerator e) StartCoroutine(mb, e);
            }
            inFixedUpdate = true;
            // FixedUpdate and the physics step run exactly once a frame here. Unity runs them zero
            // or more times per frame, depending on how much time has passed against the fixed
            // timestep.
            Message("FixedUpdate");
            Physics.Step(FrameTime);
            inFixedUpdate = false;
            Message("Update");
            Resume(false);
            Message("LateUpdate");
            Renderer.UpdateVisibility();
            Resume(true);
            EndOfFrame();
        }

        /// <summary>Pointer enter or exit from the pointer, as the EventSystem sends it.</summary>
        public static void Pointer(GameObject target, bool enter)
        {
            if (Blocked(target)) return;
            var data = new PointerEventData(EventSystem.current);
            for (var t = target.transform; t != null; t = t.parentField)
            {
                if (enter) ExecuteEvents.Execute(t.go, data, ExecuteEvents.pointerEnterHandler);
                else ExecuteEvents.Execute(t.go, data, ExecuteEvents.pointerExitHandler);
            }
            AfterInput();
        }

        /// <summary>A pointer click: the first object up the hierarchy with a click handler gets it.</summary>
        public static void Click(GameObject target)
        {
            if (Blocked(target)) return;
            for (var t = target.transform; t != null; t = t.parentField)
            {
                if (t.go.GetComponent<IPointerClickHandler>() == null) continue;
                ExecuteEvents.Execute(t.go, new PointerEventData(EventSystem.current), ExecuteEvents.pointerClickHandler);
                break;
            }
            AfterInput();
        }

        /// <summary>Runs an action as the game would (a listener, a value change) and logs what it throws.</summary>
        public static void Run(Action action)
        {
            SynchronizationContext.SetSynchronizationContext(context);
            Guard(action);
            AfterInput();
        }

        public static void Quit()
        {
            quitRequested = true;
            AfterInput();
        }

        /// <summary>Ends the world: every object goes, as at the end of a run (the tests start anew).</summary>
        public static void Reset()
        {
            foreach (var r in roots.ToList()) DestroyNow(r);
            roots.Clear(); behaviours.Clear(); destroyQueue.Clear(); coroutines.Clear(); pendingOps.Clear();
            while (posts.TryDequeue(out _)) { }
            scenes.Clear();
            active = new Scene("", -1);
            pendingScene = -1;
            time = 0; frameCount = 0; mouse = Vector3.zero;
            keysDown.Clear(); keysNext.Clear();
            quitRequested = false; HasQuit = false;
            Cursor.visible = true;
            SceneManager.Clear();
        }

        /// <summary>Every live object of the loaded scenes, depth first.</summary>
        public static IEnumerable<GameObject> Objects()
        {
            var stack = new Stack<Transform>(roots.Where(r => !r.destroyed).Select(r => r.transform).Reverse());
            while (stack.Count > 0)
            {
                var t = stack.Pop();
                if (t.go.destroyed) continue;
                yield return t.go;
                for (int i = t.children.Count - 1; i >= 0; i--) stack.Push(t.children[i]);
            }
        }

        /// <summary>Takes a scene object out of the scene as a prefab asset for Instantiate.</summary>
        public static GameObject Prefab(GameObject go)
        {
            if (go.transform.parentField != null) Reparent(go.transform, null);
            roots.Remove(go);
            foreach (var g in go.GetComponentsInChildren<Transform>(true).Select(t => t.go))
            {
                g.prefab = true;
                foreach (var mb in g.components.OfType<MonoBehaviour>()) behaviours.Remove(mb);
            }
            return go;
        }

        // ---- the stand-in's own internals ----

        static void AfterInput()
        {
            if (quitRequested && !HasQuit) DoQuit();
            if (pendingScene >= 0 && !HasQuit) SwapScene();
        }

        static void EndOfFrame()
        {
            foreach (var d in destroyQueue.Where(d => d.at <= time + 1e-4f).ToList())
            {
                destroyQueue.Remove(d);
                DestroyNow(d.obj);
            }
            if (pendingScene >= 0) SwapScene();
            foreach (var op in pendingOps) op.isDone = true;
            pendingOps.Clear();
            if (quitRequested && !HasQuit) DoQuit();
        }

        static void DoQuit()
        {
            HasQuit = true;
            Message("OnApplicationQuit", false);
            foreach (var r in roots.ToList()) DestroyNow(r);
            // Work that the quitting and destroyed scripts posted still runs, as the player finishes its frame.
            while (posts.TryDequeue(out var post)) Guard(post);
        }

        internal static void RequestScene(int index, AsyncOperation op)
        {
            // Unity's SceneManager.LoadScene does not throw for a scene that is not in the build;
            // it logs an error and loads nothing. This stub throws ArgumentException from the
            // LoadScene or LoadSceneAsync call, so a bad index or unknown name surfaces as an
            // exception in the caller.
            if (index < 0 || index >= scenes.Count) throw new ArgumentException("Scene with build index " + index + " is not in the build");
            pendingScene = index;
            if (op != null) pendingOps.Add(op);
        }
        internal static void RequestQuit() => quitRequested = true;

        static void SwapScene()
        {
            int index = pendingScene;
            pendingScene = -1;
            foreach (var r in roots.Where(r => !r.keep).ToList()) DestroyNow(r);
            destroyQueue.RemoveAll(d => d.obj.destroyed);
            var old = active;
            active = new Scene(scenes[index].name, index);
            SynchronizationContext.SetSynchronizationContext(context);
            int first = behaviours.Count;
            building = true;
            try { scenes[index].build(); }
            finally { building = false; }
            foreach (var mb in behaviours.Skip(first).ToList())
                if (!mb.destroyed && mb.go.activeInHierarchy) Awaken(mb);
            SceneManager.Raise(old, active);
        }

        internal static void Created(GameObject g)
        {
            roots.Add(g);
        }

        internal static void Added(Component c)
        {
            if (!(c is MonoBehaviour mb) || c.go.prefab) return;
            behaviours.Add(mb);
            if (!building && c.go.activeInHierarchy) Awaken(mb);
        }

        static void Awaken(MonoBehaviour mb)
        {
            if (mb.awoken) return;
            mb.awoken = true;
            Call(mb, "Awake");
            if (mb.enabled && !mb.destroyed && mb.go.activeInHierarchy) Enable(mb);
        }
        static void Enable(MonoBehaviour mb)
        {
            if (mb.enableSent) return;
            mb.enableSent = true;
            Call(mb, "OnEnable");
        }
        static void Disable(MonoBehaviour mb)
        {
            if (!mb.enableSent) return;
            mb.enableSent = false;
            Call(mb, "OnDisable");
        }

        internal static void ActiveChanged(GameObject g, bool was)
        {
            bool now = g.activeInHierarchy;
            if (was == now || g.prefab || building) return;
            foreach (var mb in g.GetComponentsInChildren<MonoBehaviour>(true).Where(m => m.go.activeInHierarchy == now || !now))
            {
                if (mb.destroyed || !behaviours.Contains(mb)) continue;
                if (now) { if (!mb.awoken) Awaken(mb); else if (mb.enabled) Enable(mb); }
                else { Disable(mb); StopCoroutines(mb); }
            }
        }

        internal static void EnabledChanged(Behaviour b)
        {
            if (!(b is MonoBehaviour mb) || !mb.awoken || mb.destroyed || !mb.go.activeInHierarchy) return;
            if (mb.enabled) Enable(mb); else Disable(mb);
        }

        internal static void Reparent(Transform t, Transform parent)
        {
            if (t.parentField != null) t.parentField.children.Remove(t); else roots.Remove(t.go);
            t.parentField = parent;
            if (parent != null) parent.children.Add(t);
            else if (!t.go.prefab) roots.Add(t.go);
        }

        internal static void KeepOnLoad(Object target)
        {
            var g = target is Component c ? c.go : target as GameObject;
            if (g != null) g.transform.root.go.keep = true;
        }

        internal static void Destroy(Object obj, float delay)
        {
            if ((object)obj == null) return;
            destroyQueue.Add((obj, time + delay));
        }

        static void DestroyNow(Object obj)
        {
            if (obj.destroyed) return;
            if (obj is GameObject g)
            {
                var all = g.GetComponentsInChildren<Transform>(true).Select(t => t.go).ToList();
                var mbs = all.SelectMany(o => o.components.OfType<MonoBehaviour>()).ToList();
                foreach (var mb in mbs) Disable(mb);
                foreach (var mb in mbs) if (mb.awoken) Call(mb, "OnDestroy");
                foreach (var mb in mbs) { StopCoroutines(mb); behaviours.Remove(mb); }
                if (g.transform.parentField != null) g.transform.parentField.children.Remove(g.transform);
                roots.Remove(g);
                foreach (var o in all)
                {
                    o.destroyed = true;
                    foreach (var c in o.components) c.destroyed = true;
                }
            }
            else if (obj is Component c)
            {
                if (c is MonoBehaviour mb)
                {
                    Disable(mb);
                    if (mb.awoken) Call(mb, "OnDestroy");
                    StopCoroutines(mb);
                    behaviours.Remove(mb);
                }
                c.go.components.Remove(c);
                c.destroyed = true;
            }
            else obj.destroyed = true;
        }

        internal static IEnumerable<T> FindObjects<T>() =>
            Objects().Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<T>());

        // ---- Instantiate: a whole hierarchy, with references into it pointed at the copy ----

        internal static Object Instantiate(Object original)
        {
            if (original is GameObject g) return Clone(g, out _);
            if (original is Component c)
            {
                Clone(c.go, out var map);
                return (Object)map[c];
            }
            var copy = (Object)typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(original, null);
            copy.destroyed = false;
            return copy;
        }

        static GameObject Clone(GameObject original, out Dictionary<object, object> map)
        {
            map = new Dictionary<object, object>();
            var clone = CloneTree(original, null, map);
            clone.name = original.name + "(Clone)";
            clone.transform.localPosition = original.transform.position;
            clone.transform.localRotation = original.transform.rotation;
            foreach (var copy in map.Values.OfType<Component>().Where(c => !(c is Transform)))
                Remap(copy, map);
            foreach (var copy in map.Values.OfType<Component>().Where(c => !(c is Transform)).ToList())
                Added(copy);
            return clone;
        }

        static GameObject CloneTree(GameObject original, Transform parent, Dictionary<object, object> map)
        {
            var g = original.transform is RectTransform ? new GameObject(original.name, typeof(RectTransform)) : new GameObject(original.name);
            g.tag = original.tag;
            g.layer = original.layer;
            g.activeField = original.activeField;
            map[original] = g;
            map[original.transform] = g.transform;
            if (parent != null) Reparent(g.transform, parent);
            g.transform.localPosition = original.transform.localPosition;
            g.transform.localRotation = original.transform.localRotation;
            g.transform.localScale = original.transform.localScale;
            if (original.transform is RectTransform rt) ((RectTransform)g.transform).sizeDelta = rt.sizeDelta;
            var memberwise = typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic);
            foreach (var c in original.components.Where(c => !(c is Transform)))
            {
                // MemberwiseClone copies every field of the component, private and non-serialized
                // ones included. Unity's Instantiate copies only serialized fields, and the others
                // start from their initial values. A private cache or counter therefore carries
                // over into the copy here, but not in Unity.
                var copy = (Component)memberwise.Invoke(c, null);
                copy.go = g;
                if (copy is MonoBehaviour mb) { mb.awoken = mb.started = mb.enableSent = false; }
                g.components.Add(copy);
                map[c] = copy;
            }
            foreach (var child in original.transform.children) CloneTree(child.go, g.transform, map);
            return g;
        }

        static void Remap(Component copy, Dictionary<object, object> map)
        {
            for (var type = copy.GetType(); type != typeof(Component); type = type.BaseType)
            {
                foreach (var f in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (f.Name == "go") continue;
                    var v = f.GetValue(copy);
                    if (v == null) continue;
                    if (v is Object o && map.TryGetValue(o, out var m)) f.SetValue(copy, m);
                    else if (v is Events.UnityEventBase e) f.SetValue(copy, e.Copy());
                    else if (v is Array a && typeof(Object).IsAssignableFrom(a.GetType().GetElementType()))
                    {
                        var na = (Array)a.Clone();
                        for (int i = 0; i < na.Length; i++)
                            if (na.GetValue(i) is object item && map.TryGetValue(item, out var mi)) na.SetValue(mi, i);
                        f.SetValue(copy, na);
                    }
                    else if (v is IList list && v.GetType().IsGenericType)
                        f.SetValue(copy, Activator.CreateInstance(v.GetType(), list));
                }
            }
        }

        // ---- messages and coroutines ----

        static List<MonoBehaviour> Live() => behaviours.Where(b => !b.destroyed && !b.go.prefab).ToList();

        static void Message(string name, bool started = true)
        {
            foreach (var mb in Live())
                if ((mb.started || !started) && mb.isActiveAndEnabled && !mb.destroyed && (started || mb.awoken)) Call(mb, name);
        }

        internal static void SendTo(GameObject g, string name)
        {
            foreach (var mb in g.components.OfType<MonoBehaviour>().ToList())
                if (mb.awoken && mb.isActiveAndEnabled) Call(mb, name);
        }

        internal static MethodInfo FindMethod(Type type, string name)
        {
            if (methodCache.TryGetValue((type, name), out var m)) return m;
            for (var t = type; t != null && t != typeof(MonoBehaviour) && m == null; t = t.BaseType)
                m = t.GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
            return methodCache[(type, name)] = m;
        }

        static object Call(MonoBehaviour mb, string name)
        {
            var m = FindMethod(mb.GetType(), name);
            if (m == null) return null;
            try { return m.Invoke(mb, null); }
            catch (TargetInvocationException e) { Debug.LogException(e.InnerException); }
            return null;
        }

        internal static void Guard(Action a)
        {
            try { a(); }
            catch (Exception e) { Debug.LogException(e is TargetInvocationException t ? t.InnerException : e); }
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            var co = new Coroutine { owner = owner };
            co.stack.Push(routine);
            coroutines.Add(co);
            Advance(co);
            return co;
        }

        internal static void StopCoroutines(MonoBehaviour owner)
        {
            foreach (var co in coroutines.Where(c => c.owner == (object)owner).ToList()) { co.done = true; coroutines.Remove(co); }
        }

        static void Advance(Coroutine co)
        {
            while (true)
            {
                bool moved;
                try { moved = co.stack.Peek().MoveNext(); }
                catch (Exception e) { Debug.LogException(e); Finish(co); return; }
                if (!moved)
                {
                    co.stack.Pop();
                    if (co.stack.Count == 0) { Finish(co); return; }
                    continue;
                }
                object y = co.stack.Peek().Current;
                if (y is IEnumerator nested) { co.stack.Push(nested); continue; }
                co.waitFor = y;
                co.resumeAt = y is WaitForSeconds w ? time + w.seconds : time;
                co.frame = frameCount;
                return;
            }
        }

        static void Finish(Coroutine co) { co.done = true; coroutines.Remove(co); }

        static void Resume(bool endOfFrame)
        {
            foreach (var co in coroutines.ToList())
            {
                if (co.done || !coroutines.Contains(co)) continue;
                if (co.owner.destroyed || !co.owner.go.activeInHierarchy) { StopCoroutines(co.owner); continue; }
                object w = co.waitFor;
                bool ready;
                if (w is WaitForEndOfFrame) ready = endOfFrame;
                else if (endOfFrame) ready = false;
                else if (w is WaitForSeconds) ready = time >= co.resumeAt - 1e-4f;
                else if (w is Coroutine other) ready = other.done;
                else if (w is AsyncOperation op) ready = op.isDone && co.frame < frameCount;
                else ready = co.frame < frameCount;
                if (ready) Advance(co);
            }
        }

        sealed class HostContext : SynchronizationContext
        {
            public override void Post(SendOrPostCallback d, object state) => posts.Enqueue(() => d(state));
            public override void Send(SendOrPostCallback d, object state) => d(state);
        }

        // ---- pointer blocking ----

        static bool Blocked(GameObject target)
        {
            if (target == null || !target.activeInHierarchy) { Output("(not reached: " + target?.name + " is not active)"); return true; }
            var canvas = target.GetComponentInParent<Canvas>();
            if (canvas == null) return false;
            if (!canvas.enabled) { Output("(not reached: canvas " + canvas.name + " is hidden)"); return true; }
            var cover = FindObjects<Canvas>().FirstOrDefault(c => c.enabled && c.sortingOrder > canvas.sortingOrder && c.GetComponent<UI.GraphicRaycaster>() != null && c.GetComponent<UI.Image>() != null);
            if (cover != null) { Output("(not reached: covered by " + cover.name + ")"); return true; }
            return false;
        }
    }

    public static class Time
    {
        /// <summary>
        /// Time.time advances by exactly FrameTime each frame, whatever the real frame took. In
        /// Unity it follows the measured frame time.
        /// </summary>
        public static float time => Host.time;
        /// <summary>
        /// A fixed 0.02 here. Unity's deltaTime is the measured duration of the last frame and
        /// varies from frame to frame.
        /// </summary>
        public static float deltaTime => Host.FrameTime;
        public static int frameCount => Host.frameCount;
    }

    public static class Input
    {
        public static Vector3 mousePosition => Host.mouse;
        public static bool GetKeyDown(KeyCode key) => Host.keysDown.Contains(key);
        /// <summary>
        /// Unity's GetKey is true on every frame the key is held. Here it equals GetKeyDown: true
        /// only on the one frame after Host.PressKey, because Frame swaps in a fresh key set each
        /// frame.
        /// </summary>
        public static bool GetKey(KeyCode key) => Host.keysDown.Contains(key);
    }

    public enum KeyCode
    {
        None, Backspace, Tab, Return, Escape, Space, LeftArrow, RightArrow, UpArrow, DownArrow,
        A, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
        Alpha0, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
    }

    public static class Screen
    {
        /// <summary>
        /// Fixed values in writable fields. Unity reports the real window size through read-only
        /// properties.
        /// </summary>
        public static int width = 1920;
        public static int height = 1080;
    }

    public enum CursorLockMode { None, Locked }
    public enum CursorMode { Auto, ForceSoftware }
    public static class Cursor
    {
        public static bool visible = true;
        /// <summary>
        /// Setting this only stores the value; it locks nothing, unlike Unity's Cursor.lockState,
        /// which confines the system cursor.
        /// </summary>
        public static CursorLockMode lockState;
        /// <summary>
        /// Empty body: the texture, hotspot and mode are ignored. Unity replaces the cursor image.
        /// </summary>
        public static void SetCursor(Texture2D texture, Vector2 hotspot, CursorMode mode) { }
    }

    public static class Application
    {
        public static string dataPath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "EyeMoT3DG00_Data").Replace('\\', '/');
        public static string persistentDataPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "unity3d", "EyeMoT", "EyeMoT3DG00");
        /// <summary>
        /// A fixed string here. Unity returns the version from the project's player settings.
        /// </summary>
        public static string version = "1.0.0";
        public static string streamingAssetsPath => dataPath + "/StreamingAssets";
        public static void Quit() => Host.RequestQuit();
        /// <summary>
        /// Only writes the URL to Host.Output. Unity hands it to the system to open.
        /// </summary>
        public static void OpenURL(string url) => Host.Output("OpenURL: " + url);
    }

    public static class Debug
    {
        public static void Log(object message) => Host.Output(message?.ToString() ?? "Null");
        public static void LogWarning(object message) => Host.Output("Warning: " + message);
        public static void LogError(object message) => Host.Output("Error: " + message);
        public static void LogException(Exception e) => Host.Output("Exception: " + e);
    }
}

namespace UnityEngine.SceneManagement
{
    /// <summary>
    /// Only Single exists here. Unity also has Additive, which loads a scene alongside the ones
    /// already open.
    /// </summary>
    public enum LoadSceneMode { Single }

    public struct Scene
    {
        public string name { get; }
        public int buildIndex { get; }
        internal Scene(string name, int index) { this.name = name; buildIndex = index; }
    }

    public static class SceneManager
    {
        public static event Events.UnityAction<Scene, Scene> activeSceneChanged;
        public static event Events.UnityAction<Scene, LoadSceneMode> sceneLoaded;

        public static Scene GetActiveScene() => Host.active;
        public static void LoadScene(int index) => Host.RequestScene(index, null);
        public static void LoadScene(string name) => Host.RequestScene(IndexOf(name), null);
        public static AsyncOperation LoadSceneAsync(int index)
        {
            var op = new AsyncOperation();
            Host.RequestScene(index, op);
            return op;
        }

        static int IndexOf(string name)
        {
            int i = Host.scenes.FindIndex(s => s.name == name);
            return i >= 0 || !int.TryParse(name, out var n) ? i : n;
        }

        internal static void Clear() { activeSceneChanged = null; sceneLoaded = null; }

        internal static void Raise(Scene old, Scene next)
        {
            foreach (var d in activeSceneChanged?.GetInvocationList() ?? new Delegate[0])
                Host.Guard(() => ((Events.UnityAction<Scene, Scene>)d)(old, next));
            foreach (var d in sceneLoaded?.GetInvocationList() ?? new Delegate[0])
                Host.Guard(() => ((Events.UnityAction<Scene, LoadSceneMode>)d)(next, LoadSceneMode.Single));
        }
    }
}
