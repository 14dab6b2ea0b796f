// Stand-in for the game engine's player loop: scenes, the frame loop, messages by reflection, coroutines, Invoke, Instantiate and Destroy; the host drives it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class EngineHost
    {
        public static string ResourcesFolder = Path.Combine(AppContext.BaseDirectory, "Resources");
        public static string DataFolder = Path.GetFullPath(Environment.GetEnvironmentVariable("GAME_DATA_DIR") ?? "data");
        /// <summary>What Input.GetAxisRaw("Mouse ScrollWheel") reports.</summary>
        public static float ScrollWheel;
        /// <summary>Once per frame after Update and the coroutines (DOTween advances on it).</summary>
        public static event Action Tick;
        /// <summary>Raised by Reset, so plug-in stand-ins can forget their state too.</summary>
        public static event Action Resetting;
        /// <summary>Exceptions thrown by game code during messages, coroutines and Invoke (the engine logs them and goes on).</summary>
        public static readonly List<string> Errors = new List<string>();
        public static bool QuitRequested { get; private set; }
        public static string CurrentScene { get; private set; }

        static readonly Dictionary<string, Action> s_Scenes = new Dictionary<string, Action>();
        static readonly List<GameObject> s_Objects = new List<GameObject>();
        static readonly List<Component> s_Components = new List<Component>();
        internal static readonly List<Coroutine> s_Coroutines = new List<Coroutine>();
        internal static readonly List<Invocation> s_Invokes = new List<Invocation>();
        static readonly List<KeyValuePair<Object, double>> s_Destroys = new List<KeyValuePair<Object, double>>();
        static string s_PendingScene;
        static int s_Hold;
        static long s_Seq;

        internal class Invocation { public MonoBehaviour owner; public string method; public double at; }

        internal static long NextSeq() { return ++s_Seq; }

        public static void RegisterScene(string name, Action build) { s_Scenes[name] = build; }

        public static IReadOnlyList<GameObject> RootObjects { get { return s_Objects.Where(g => !g.m_Destroyed && g.transform.m_Parent == null).ToList(); } }
        internal static GameObject[] AllObjects() { return s_Objects.Where(g => !g.m_Destroyed).ToArray(); }

        public static void Reset(string dataFolder = null, int seed = 1)
        {
            foreach (var g in s_Objects) { g.m_Destroyed = true; foreach (var c in g.m_Components) c.m_Destroyed = true; }
            s_Objects.Clear(); s_Components.Clear(); s_Coroutines.Clear(); s_Invokes.Clear(); s_Destroys.Clear();
            s_PendingScene = null; s_Hold = 0; CurrentScene = null; QuitRequested = false;
            if (dataFolder != null) DataFolder = dataFolder;
            Time.s_Time = Time.s_Unscaled = 0; Time.s_Frame = 0; Time.timeScale = 1f;
            PlayerPrefs.Load();
            Input.Clear(); ScrollWheel = 0f;
            Random.InitState(seed);
            Social.Reset(); Application.OpenedUrls.Clear(); Screen.Reset(); Errors.Clear();
            Resetting?.Invoke();
        }

        public static void LoadScene(string name)
        {
            if (!s_Scenes.TryGetValue(name, out var build)) { Debug.LogError("Scene '" + name + "' is not registered"); return; }
            foreach (var root in RootObjects) if (!root.m_KeepOnLoad) DestroyNow(root);
            Compact();
            CurrentScene = name;
            s_Hold++;
            try { build(); }
            finally { s_Hold--; }
            if (s_Hold == 0) foreach (var c in s_Components.ToArray()) Refresh(c);
        }

        internal static void RequestScene(string name) { s_PendingScene = name; }

        public static void PressKey(KeyCode key) { Input.s_Pending.Add(key); }

        public static void StepSeconds(float seconds)
        {
            int frames = (int)Math.Ceiling(seconds / Time.FrameSeconds - 1e-4);
            Step(Math.Max(frames, 0));
        }

        public static void Step(int frames = 1)
        {
            for (int i = 0; i < frames && !QuitRequested; i++) Frame();
        }

        static void Frame()
        {
            Time.s_Frame++;
            // Every frame advances time by the fixed FrameSeconds, however long it really took.
            // The engine's frame time follows the real time between frames.
            Time.s_Unscaled += Time.FrameSeconds;
            Time.s_Time += Time.FrameSeconds * Time.timeScale;
            Input.BeginFrame();
            RunStarts();
            // FixedUpdate runs exactly once per frame while the time scale is above zero. The
            // engine runs it as many times as its fixed time step fits into the elapsed time,
            // which may be zero or several times.
            if (Time.timeScale > 0f) Broadcast("FixedUpdate");
            // No LateUpdate is ever sent here. The engine sends it to every enabled script after
            // Update each frame.
            Broadcast("Update");
            RunCoroutines(false);
            RunInvokes();
            try { Tick?.Invoke(); } catch (Exception e) { Report(e, null, "Tick"); }
            RunCoroutines(true);
            ProcessDestroys();
            if (s_PendingScene != null) { string n = s_PendingScene; s_PendingScene = null; LoadScene(n); }
        }

        static void RunStarts()
        {
            foreach (var c in s_Components.ToArray())
                if (c.m_OnEnabled && !c.m_Started && !c.m_Destroyed) { c.m_Started = true; Send(c, "Start", null); }
        }

        static void Broadcast(string message)
        {
            foreach (var c in s_Components.ToArray())
                if (c.m_Started && c.m_OnEnabled && !c.m_Destroyed) Send(c, message, null);
        }

        static void RunCoroutines(bool endOfFrame)
        {
            foreach (var co in s_Coroutines.ToArray())
            {
                if (co.m_Owner.m_Destroyed) co.Stop();
                else if (co.Ready(endOfFrame)) co.Advance();
            }
            s_Coroutines.RemoveAll(c => c.m_Done);
        }

        static void RunInvokes()
        {
            foreach (var inv in s_Invokes.ToArray())
            {
                if (!s_Invokes.Contains(inv) || inv.at > Time.s_Time + 1e-6) continue;
                s_Invokes.Remove(inv);
                if (inv.owner.m_Destroyed) continue;
                var m = FindMethod(inv.owner.GetType(), inv.method, 0);
                if (m == null) { Debug.LogError("Trying to Invoke method: " + inv.owner.GetType().Name + "." + inv.method + " couldn't be called."); continue; }
                Call(inv.owner, m, null, inv.method);
            }
        }

        /// <summary>Sends a message by reflection to every active and enabled component of go (private methods too).</summary>
        public static void SendMessage(GameObject go, string method, params object[] args)
        {
            if (go == null || !go.activeInHierarchy) return;
            foreach (var c in go.m_Components.ToArray())
                if (!c.m_Destroyed && c.EnabledSelf && go.activeInHierarchy) Send(c, method, args);
        }

        /// <summary>Sends OnApplicationQuit to every live component and writes PlayerPrefs.</summary>
        public static void Quit()
        {
            if (QuitRequested) return;
            foreach (var c in s_Components.ToArray()) if (c.m_OnEnabled && !c.m_Destroyed) Send(c, "OnApplicationQuit", null);
            PlayerPrefs.Save();
            QuitRequested = true;
        }

        public static void SetPaused(bool paused)
        {
            foreach (var c in s_Components.ToArray()) if (c.m_OnEnabled && !c.m_Destroyed) Send(c, "OnApplicationPause", new object[] { paused });
        }

        // ---- messages ----

        static readonly Dictionary<(Type, string, int), MethodInfo> s_Methods = new Dictionary<(Type, string, int), MethodInfo>();

        /// <summary>The most-derived instance method of that name (any access), preferring one taking argc arguments, else none.</summary>
        internal static MethodInfo FindMethod(Type type, string name, int argc)
        {
            if (s_Methods.TryGetValue((type, name, argc), out var found)) return found;
            for (Type t = type; t != null && t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
            {
                var ms = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .Where(m => m.Name == name && !m.IsGenericMethodDefinition).ToArray();
                found = ms.FirstOrDefault(m => m.GetParameters().Length == argc) ?? ms.FirstOrDefault(m => m.GetParameters().Length == 0);
                if (found != null) break;
            }
            return s_Methods[(type, name, argc)] = found;
        }

        static void Send(Component c, string method, object[] args)
        {
            var m = FindMethod(c.GetType(), method, args?.Length ?? 0);
            if (m != null) Call(c, m, args, method);
        }

        static void Call(Component c, MethodInfo m, object[] args, string what)
        {
            var ps = m.GetParameters();
            object[] a = null;
            if (ps.Length > 0)
            {
                a = new object[ps.Length];
                for (int i = 0; i < ps.Length; i++)
                    a[i] = args != null && i < args.Length ? args[i] : ps[i].HasDefaultValue ? ps[i].DefaultValue : (ps[i].ParameterType.IsValueType ? Activator.CreateInstance(ps[i].ParameterType) : null);
            }
            try
            {
                object r = m.Invoke(c, a);
                if (r is IEnumerator e && c is MonoBehaviour mb) mb.StartCoroutine(e);
            }
            catch (TargetInvocationException e) { Report(e.InnerException, c, what); }
        }

        internal static void Report(Exception e, Component c, string where)
        {
            string head = (c == null ? "" : c.GetType().Name + "(" + c.name + ").") + where + ": " + e.GetType().Name + ": " + e.Message;
            Errors.Add(head);
            if (!Debug.Quiet) Console.Error.WriteLine(head + Environment.NewLine + string.Join(Environment.NewLine, (e.StackTrace ?? "").Split('\n').Take(6)));
        }

        // ---- life cycle ----

        internal static void Register(GameObject go) { s_Objects.Add(go); }

        internal static void Added(Component c)
        {
            s_Components.Add(c);
            Refresh(c);
        }

        /// <summary>Brings a component's messages in line with its state: Awake once when first active, OnEnable/OnDisable on changes.</summary>
        internal static void Refresh(Component c)
        {
            if (c.m_Destroyed || c is Transform) return;
            var go = c.m_GameObject;
            bool act = go.activeInHierarchy;
            if (act && !c.m_Awoken)
            {
                if (s_Hold > 0) return;
                c.m_Awoken = true;
                Send(c, "Awake", null);
                act = go.activeInHierarchy && !c.m_Destroyed;
            }
            bool want = act && c.EnabledSelf;
            if (want && !c.m_OnEnabled)
            {
                if (s_Hold > 0) return;
                c.m_OnEnabled = true;
                Send(c, "OnEnable", null);
            }
            else if (!want && c.m_OnEnabled)
            {
                c.m_OnEnabled = false;
                Send(c, "OnDisable", null);
            }
            if (!act && c is MonoBehaviour mb) StopCoroutines(mb);
        }

        internal static void RefreshTree(GameObject go)
        {
            foreach (var t in go.transform.Subtree().ToArray())
                foreach (var c in t.gameObject.m_Components.ToArray()) Refresh(c);
        }

        internal static void StopCoroutines(MonoBehaviour owner)
        {
            foreach (var co in s_Coroutines) if (co.m_Owner == (object)owner) co.Stop();
        }

        internal static void QueueDestroy(Object obj, float delay)
        {
            if (ReferenceEquals(obj, null) || obj.m_Destroyed) return;
            s_Destroys.Add(new KeyValuePair<Object, double>(obj, Time.s_Time + delay));
        }

        static void ProcessDestroys()
        {
            for (int guard = 0; guard < 100; guard++)
            {
                var due = s_Destroys.Where(d => d.Value <= Time.s_Time + 1e-6).ToArray();
                if (due.Length == 0) break;
                s_Destroys.RemoveAll(d => due.Contains(d));
                foreach (var d in due) DestroyNow(d.Key);
            }
            Compact();
        }

        static void Compact()
        {
            s_Objects.RemoveAll(g => g.m_Destroyed);
            s_Components.RemoveAll(c => c.m_Destroyed);
            s_Coroutines.RemoveAll(c => c.m_Done);
        }

        internal static void DestroyNow(Object obj)
        {
            if (ReferenceEquals(obj, null) || obj.m_Destroyed) return;
            if (obj is GameObject go)
            {
                var tree = go.transform.Subtree().Select(t => t.gameObject).ToArray();
                var comps = tree.SelectMany(g => g.m_Components).Where(c => !(c is Transform)).ToArray();
                foreach (var c in comps) if (c.m_OnEnabled) { c.m_OnEnabled = false; Send(c, "OnDisable", null); }
                foreach (var c in comps) if (c.m_Awoken && !c.m_Destroyed) Send(c, "OnDestroy", null);
                foreach (var g in tree) { g.m_Destroyed = true; foreach (var c in g.m_Components) Forget(c); }
                go.transform.m_Parent?.m_Children.Remove(go.transform);
            }
            else if (obj is Component comp)
            {
                if (comp is Transform) return;
                if (comp.m_OnEnabled) { comp.m_OnEnabled = false; Send(comp, "OnDisable", null); }
                if (comp.m_Awoken) Send(comp, "OnDestroy", null);
                Forget(comp);
                comp.m_GameObject.m_Components.Remove(comp);
            }
            else obj.m_Destroyed = true;
        }

        static void Forget(Component c)
        {
            c.m_Destroyed = true;
            if (c is MonoBehaviour mb) { StopCoroutines(mb); s_Invokes.RemoveAll(i => i.owner == (object)mb); }
        }

        // ---- Instantiate ----

        internal static Object Clone(Object original, Transform parent, bool worldPositionStays)
        {
            if (ReferenceEquals(original, null)) throw new ArgumentException("The Object you want to instantiate is null.");
            GameObject srcGo = original as GameObject ?? (original as Component)?.gameObject;
            if (srcGo == null) return original.CloneAsset();
            var map = new Dictionary<Object, Object>();
            var pairs = new List<KeyValuePair<Component, Component>>();
            s_Hold++;
            GameObject root;
            try
            {
                root = CloneTree(srcGo, null, map, pairs);
                root.name = srcGo.name + "(Clone)";
                foreach (var p in pairs) CopyFields(p.Key, p.Value, map);
                if (parent != null) root.transform.SetParent(parent, worldPositionStays);
                else if (srcGo.transform.m_Parent != null) { root.transform.position = srcGo.transform.position; root.transform.rotation = srcGo.transform.rotation; }
            }
            finally { s_Hold--; }
            if (s_Hold == 0) foreach (var p in pairs) Refresh(p.Value);
            return map[original];
        }

        static GameObject CloneTree(GameObject src, Transform parent, Dictionary<Object, Object> map, List<KeyValuePair<Component, Component>> pairs)
        {
            var g = new GameObject(src.name) { tag = src.tag, layer = src.layer };
            g.m_ActiveSelf = src.m_ActiveSelf;
            if (src.m_Transform is RectTransform srt) { var rt = g.EnsureRectTransform(); rt.sizeDelta = srt.sizeDelta; rt.anchorMin = srt.anchorMin; rt.anchorMax = srt.anchorMax; rt.pivot = srt.pivot; }
            g.m_Transform.CopyFrom(src.m_Transform);
            if (parent != null) { g.m_Transform.m_Parent = parent; parent.m_Children.Add(g.m_Transform); }
            map[src] = g; map[src.m_Transform] = g.m_Transform;
            foreach (var c in src.m_Components)
            {
                if (c is Transform || c.m_Destroyed) continue;
                var n = (Component)Activator.CreateInstance(c.GetType(), true);
                g.Attach(n);
                s_Components.Add(n);
                map[c] = n;
                pairs.Add(new KeyValuePair<Component, Component>(c, n));
            }
            foreach (var ch in src.m_Transform.m_Children.ToArray()) CloneTree(ch.gameObject, g.m_Transform, map, pairs);
            return g;
        }

        /// <summary>Game types copy their serialized fields only (public or [SerializeField], not [NonSerialized]); stand-ins copy all.</summary>
        static void CopyFields(object src, object dst, Dictionary<Object, Object> map, int depth = 0)
        {
            for (Type t = src.GetType(); t != null && t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component) && t != typeof(Object); t = t.BaseType)
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (t.Assembly != typeof(Object).Assembly && (f.IsDefined(typeof(NonSerializedAttribute)) || !(f.IsPublic || f.IsDefined(typeof(SerializeField))))) continue;
                    Type ft = f.FieldType;
                    if (typeof(Delegate).IsAssignableFrom(ft)) continue;
                    if (ft.IsGenericType && typeof(IEnumerable).IsAssignableFrom(ft) && ft.GetGenericTypeDefinition() != typeof(List<>)) continue;
                    f.SetValue(dst, Remap(f.GetValue(src), map, depth));
                }
            if (src is Behaviour b) ((Behaviour)dst).m_Enabled = b.enabled;
        }

        /// <summary>References into the cloned hierarchy point at the clone; arrays, lists and [Serializable] objects are copied.</summary>
        static object Remap(object v, Dictionary<Object, Object> map, int depth)
        {
            if (v == null || v is string || depth > 8) return v;
            if (v is Object o) return map.TryGetValue(o, out var m) ? m : v;
            Type vt = v.GetType();
            if (v is Array a)
            {
                var copy = (Array)a.Clone();
                if (!vt.GetElementType().IsPrimitive) for (int i = 0; i < a.Length; i++) copy.SetValue(Remap(a.GetValue(i), map, depth + 1), i);
                return copy;
            }
            if (vt.IsGenericType && vt.GetGenericTypeDefinition() == typeof(List<>))
            {
                var copy = (IList)Activator.CreateInstance(vt);
                foreach (var item in (IList)v) copy.Add(Remap(item, map, depth + 1));
                return copy;
            }
            if (vt.IsClass && vt.IsDefined(typeof(SerializableAttribute), false) && !vt.Assembly.Equals(typeof(object).Assembly))
            {
                var copy = System.Runtime.CompilerServices.RuntimeHelpers.GetUninitializedObject(vt);
                CopyFields(v, copy, map, depth + 1);
                return copy;
            }
            // Any other value is kept as the same reference in the clone, including an instance of
            // a class without [Serializable]. The engine does not serialize such a field, so its
            // clone does not get that object.
            return v;
        }
    }
}
