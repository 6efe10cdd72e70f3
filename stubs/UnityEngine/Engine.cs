// Stand-in for the Unity engine's player loop: the world of objects, lifecycle messages, coroutines, Invoke, destruction, scene loading and the frame clock the host drives.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    // The host's side of the stand-in engine: it registers scene builders, runs frames and reads the output.
    public static class Engine
    {
        /// <summary>
        /// Each Step advances time by exactly this, so deltaTime is always 1/60 s times timeScale,
        /// whereas Unity measures each real frame.
        /// </summary>
        public const float FrameTime = 1f / 60f;
        static readonly List<GameObject> s_Objects = new List<GameObject>();
        static readonly List<Behaviour> s_Behaviours = new List<Behaviour>();
        static readonly List<Behaviour> s_PendingStart = new List<Behaviour>();
        static readonly List<Coroutine> s_Coroutines = new List<Coroutine>();
        static readonly List<Invocation> s_Invokes = new List<Invocation>();
        static readonly List<(Object obj, float time)> s_Destroys = new List<(Object, float)>();
        static readonly Dictionary<string, Action> s_Scenes = new Dictionary<string, Action>();
        static readonly Dictionary<(Type, string, int), MethodInfo> s_Methods = new Dictionary<(Type, string, int), MethodInfo>();
        static bool s_Loading, s_InFrame;
        static string s_PendingScene;
        static float s_FixedAccumulator;

        public static Action<string> Output = Console.WriteLine;
        public static bool QuitRequested { get; internal set; }
        public static string SceneName { get; private set; } = "";
        public static IReadOnlyList<GameObject> Objects => s_Objects;

        public static void Write(string line) => Output?.Invoke(line);

        public static void RegisterScene(string name, Action builder) => s_Scenes[name] = builder;

        // A prefab: an object kept out of the world, that only Instantiate brings to life.
        public static GameObject MakeAsset(GameObject go)
        {
            var before = ActiveStates(go);
            go.m_IsAsset = true;
            ApplyActiveChange(before);
            return go;
        }
        public static bool HasScene(string name) => s_Scenes.ContainsKey(name);

        public static void LoadScene(string name)
        {
            if (!s_Scenes.ContainsKey(name)) { Debug.LogError("Scene '" + name + "' couldn't be loaded because it has not been added to the build settings"); return; }
            if (s_InFrame) s_PendingScene = name;
            else DoLoadScene(name);
        }

        static void DoLoadScene(string name)
        {
            foreach (var go in s_Objects.Where(g => g.transform.m_Parent == null && !g.m_KeepOnLoad).ToList()) DestroyNow(go);
            SceneName = name;
            RenderSettings.fog = false; // each scene brings its own render settings
            RenderSettings.fogDensity = 0f;
            s_Loading = true;
            try { s_Scenes[name](); }
            finally { s_Loading = false; }
            foreach (var go in s_Objects.ToList()) RefreshObject(go);
        }

        // The program ends: every object is destroyed, as the player does on quitting.
        public static void Shutdown()
        {
            // No OnApplicationQuit is sent in this stub; Unity sends it to the scripts before
            // tearing the objects down.
            foreach (var go in s_Objects.Where(g => g.transform.m_Parent == null).ToList()) DestroyNow(go);
        }

        // Runs one frame of 1/60 s: Start, FixedUpdate and physics, Update, Invoke, coroutines, animation, audio, LateUpdate, destruction, OnGUI, scene change.
        public static void Step()
        {
            s_InFrame = true;
            try
            {
                Input.BeginFrame();
                Time.Advance(FrameTime);
                RunStarts();
                s_FixedAccumulator += FrameTime * Time.timeScale;
                while (Time.timeScale > 0f && s_FixedAccumulator >= Time.fixedDeltaTime - 1E-6f)
                {
                    s_FixedAccumulator -= Time.fixedDeltaTime;
                    Time.s_InFixed = true;
                    Broadcast("FixedUpdate");
                    Physics.Step(Time.fixedDeltaTime);
                    Time.s_InFixed = false;
                }
                Broadcast("Update");
                RunInvokes();
                RunCoroutines(false);
                foreach (var c in AllComponents<IFrameUpdate>()) c.FrameUpdate();
                RunStarts();
                Broadcast("LateUpdate");
                RunDestroys(); // after the update loop, before rendering and OnGUI
                GUI.BeginFrame();
                Broadcast("OnGUI");
                RunCoroutines(true);
                Input.EndFrame();
            }
            finally { s_InFrame = false; }
            if (s_PendingScene != null) { var n = s_PendingScene; s_PendingScene = null; DoLoadScene(n); }
        }

        internal static IEnumerable<T> AllComponents<T>()
        {
            foreach (var go in s_Objects.ToList())
            {
                if (go.m_Destroyed || !go.activeInHierarchy) continue;
                foreach (var c in go.m_Components.ToList())
                    if (!c.m_Destroyed && c is T t && (!(c is Behaviour b) || b.m_Enabled)) yield return t;
            }
        }

        static void Broadcast(string message)
        {
            foreach (var b in s_Behaviours.ToList())
                if (b.m_Live && !b.m_Destroyed) Call(b, message);
        }

        static void RunStarts()
        {
            while (s_PendingStart.Count > 0)
            {
                var list = s_PendingStart.ToList();
                s_PendingStart.Clear();
                foreach (var b in list)
                {
                    if (b.m_Started || b.m_Destroyed) continue;
                    if (!b.m_Live) continue;
                    b.m_Started = true;
                    Call(b, "Start");
                }
            }
        }

        internal static void Register(GameObject go) => s_Objects.Add(go);

        internal static void OnComponentAdded(Component c)
        {
            if (c is MonoBehaviour mb) s_Behaviours.Add(mb);
            if (c is Behaviour b) Refresh(b);
        }

        internal static void OnEnabledChanged(Behaviour b) => Refresh(b);

        internal static Dictionary<GameObject, bool> ActiveStates(GameObject root)
        {
            var d = new Dictionary<GameObject, bool>();
            Walk(root.transform, t => d[t.m_GameObject] = t.m_GameObject.activeInHierarchy);
            return d;
        }

        internal static void ApplyActiveChange(Dictionary<GameObject, bool> before)
        {
            foreach (var kv in before)
            {
                var go = kv.Key;
                if (go.m_Destroyed || go.activeInHierarchy == kv.Value) continue;
                if (!go.activeInHierarchy) StopCoroutines(go);
                RefreshObject(go);
            }
        }

        static void Walk(Transform t, Action<Transform> a)
        {
            a(t);
            foreach (var c in t.m_Children.ToList()) Walk(c, a);
        }

        static void RefreshObject(GameObject go)
        {
            foreach (var c in go.m_Components.ToList())
                if (c is Behaviour b) Refresh(b);
        }

        // Brings a behaviour's Awake/OnEnable/OnDisable in line with its object's state.
        static void Refresh(Behaviour b)
        {
            if (b.m_Destroyed || s_Loading) return;
            var go = b.m_GameObject;
            if (!b.m_Awoken && go.activeInHierarchy)
            {
                b.m_Awoken = true;
                Call(b, "Awake");
            }
            bool live = !b.m_Destroyed && b.m_Awoken && b.m_Enabled && go.activeInHierarchy;
            if (live && !b.m_Live)
            {
                b.m_Live = true;
                Call(b, "OnEnable");
                if (!b.m_Started && !s_PendingStart.Contains(b)) s_PendingStart.Add(b);
            }
            else if (!live && b.m_Live)
            {
                b.m_Live = false;
                Call(b, "OnDisable");
            }
        }

        internal static MethodInfo FindMethod(Type type, string name, int paramCount = 0)
        {
            var key = (type, name, paramCount);
            if (s_Methods.TryGetValue(key, out var m)) return m;
            for (var t = type; t != null && t != typeof(MonoBehaviour) && t != typeof(object); t = t.BaseType)
            {
                m = t.GetMethods(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                    .FirstOrDefault(x => x.Name == name && (paramCount < 0 || x.GetParameters().Length == paramCount));
                if (m != null) break;
            }
            s_Methods[key] = m;
            return m;
        }

        internal static object Call(Component target, string message, params object[] args)
        {
            var m = FindMethod(target.GetType(), message, args.Length);
            if (m == null) return null;
            try
            {
                var r = m.Invoke(target, args.Length == 0 ? null : args);
                if (r is IEnumerator e && target is MonoBehaviour mb) StartCoroutine(mb, e);
                return r;
            }
            catch (TargetInvocationException e) { Report(e.InnerException ?? e, target, message); }
            return null;
        }

        public static void Report(Exception e, Object context, string where)
        {
            var frame = new System.Diagnostics.StackTrace(e, false).GetFrames()?.FirstOrDefault(f => f.GetMethod()?.DeclaringType?.Assembly.GetName().Name == "Assembly-CSharp")
                ?? new System.Diagnostics.StackTrace(e, false).GetFrame(0);
            var at = frame?.GetMethod();
            // One line per exception, naming the first frame in game code, without the stack trace
            // that Unity's console keeps with it.
            Write("exception: " + e.GetType().Name + ": " + e.Message + " (in " + (at == null ? where : at.DeclaringType?.Name + "." + at.Name) + " on " + context?.name + ")");
        }

        /// <summary>
        /// A message that no component has is dropped silently in this stub, whereas Unity's
        /// SendMessage requires a receiver by default and logs an error.
        /// </summary>
        internal static void SendMessage(GameObject go, string method, object value)
        {
            foreach (var c in go.m_Components.ToList())
            {
                if (!(c is MonoBehaviour) || c.m_Destroyed) continue;
                if (value != null && FindMethod(c.GetType(), method, 1) != null) Call(c, method, value);
                else Call(c, method);
            }
        }

        public static bool PathMatches(GameObject go, string path)
        {
            var parts = path.Split('/');
            var t = go.transform;
            for (int i = parts.Length - 1; i >= 0; i--)
            {
                if (t == null || t.m_GameObject.name != parts[i]) return false;
                t = t.m_Parent;
            }
            return true;
        }

        // ---- destruction ----
        internal static void Destroy(Object obj, float t)
        {
            if (obj == null) return;
            s_Destroys.Add((obj, Time.time + t));
        }

        static void RunDestroys()
        {
            var due = s_Destroys.Where(d => d.time <= Time.time).ToList();
            s_Destroys.RemoveAll(d => d.time <= Time.time);
            foreach (var d in due) DestroyNow(d.obj);
        }

        internal static void DestroyNow(Object obj)
        {
            if (obj == null) return;
            if (obj is GameObject go)
            {
                var all = new List<GameObject>();
                Walk(go.transform, t => all.Add(t.m_GameObject));
                var behaviours = all.SelectMany(g => g.m_Components.OfType<Behaviour>()).ToList();
                foreach (var b in behaviours) if (b.m_Live) { b.m_Live = false; Call(b, "OnDisable"); }
                foreach (var b in behaviours) if (b.m_Awoken && !b.m_Destroyed) Call(b, "OnDestroy");
                go.transform.m_Parent?.m_Children.Remove(go.transform);
                foreach (var g in all)
                {
                    foreach (var c in g.m_Components) Forget(c);
                    g.m_Destroyed = true;
                    s_Objects.Remove(g);
                }
            }
            else if (obj is Component c)
            {
                // Destroying a Transform is ignored silently in this stub; Unity refuses it too
                // but logs an error.
                if (c is Transform) return;
                if (c is Behaviour b)
                {
                    if (b.m_Live) { b.m_Live = false; Call(b, "OnDisable"); }
                    if (b.m_Awoken) Call(b, "OnDestroy");
                }
                c.m_GameObject.m_Components.Remove(c);
                Forget(c);
            }
            else obj.m_Destroyed = true;
        }

        static void Forget(Component c)
        {
            c.m_Destroyed = true;
            if (c is Behaviour b)
            {
                b.m_Live = false;
                s_Behaviours.Remove(b);
                s_PendingStart.Remove(b);
            }
            if (c is MonoBehaviour mb)
            {
                StopCoroutines(mb, x => true);
                s_Invokes.RemoveAll(i => i.owner == mb);
            }
        }

        // ---- coroutines ----
        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            if (routine == null) return null;
            if (!owner.gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
                return null;
            }
            var c = new Coroutine { m_Owner = owner, m_Routine = routine, m_Method = routine.GetType().Name.Split('>')[0].TrimStart('<') };
            c.m_Stack.Push(routine);
            s_Coroutines.Add(c);
            Advance(c);
            return c;
        }

        static void Advance(Coroutine c)
        {
            while (!c.m_Done)
            {
                if (c.m_Stack.Count == 0) { Finish(c); return; }
                var top = c.m_Stack.Peek();
                bool moved;
                try { moved = top.MoveNext(); }
                catch (Exception e) { Report(e, c.m_Owner, "coroutine " + c.m_Method); Finish(c); return; }
                if (!moved) { c.m_Stack.Pop(); continue; }
                var cur = top.Current;
                if (cur is IEnumerator nested) { c.m_Stack.Push(nested); continue; }
                c.m_Wait = cur;
                c.m_WaitFrame = Time.frameCount;
                if (cur is WaitForSeconds w) c.m_ResumeTime = Time.time + w.m_Seconds;
                return;
            }
        }

        static void Finish(Coroutine c)
        {
            c.m_Done = true;
            s_Coroutines.Remove(c);
        }

        static void RunCoroutines(bool endOfFrame)
        {
            foreach (var c in s_Coroutines.ToList())
            {
                if (c.m_Done || c.m_Owner.m_Destroyed) continue;
                bool ready;
                if (endOfFrame) ready = c.m_Wait is WaitForEndOfFrame;
                else if (c.m_Wait is WaitForEndOfFrame) ready = false;
                else if (c.m_Wait is Coroutine other) ready = other.m_Done;
                else if (c.m_Wait is WaitForSeconds) ready = Time.frameCount > c.m_WaitFrame && Time.time >= c.m_ResumeTime - 1E-5f;
                else ready = Time.frameCount > c.m_WaitFrame;
                if (ready) Advance(c);
            }
        }

        internal static void StopCoroutines(MonoBehaviour owner, Func<Coroutine, bool> which)
        {
            foreach (var c in s_Coroutines.Where(c => c.m_Owner == owner && which(c)).ToList()) Finish(c);
        }

        static void StopCoroutines(GameObject go)
        {
            foreach (var c in s_Coroutines.Where(c => c.m_Owner.m_GameObject == go).ToList()) Finish(c);
        }

        // ---- Invoke ----
        class Invocation { public MonoBehaviour owner; public string method; public float time; public float repeat; public int frame; }

        internal static void AddInvoke(MonoBehaviour owner, string method, float time, float repeat) =>
            s_Invokes.Add(new Invocation { owner = owner, method = method, time = Time.time + time, repeat = repeat, frame = Time.frameCount });
        internal static void CancelInvoke(MonoBehaviour owner, string method) =>
            s_Invokes.RemoveAll(i => i.owner == owner && (method == null || i.method == method));
        internal static bool IsInvoking(MonoBehaviour owner, string method) =>
            s_Invokes.Any(i => i.owner == owner && i.method == method);

        static void RunInvokes()
        {
            foreach (var i in s_Invokes.OrderBy(i => i.time).ToList())
            {
                if (!s_Invokes.Contains(i) || i.time > Time.time + 1E-5f || i.frame >= Time.frameCount) continue;
                if (i.owner.m_Destroyed) { s_Invokes.Remove(i); continue; }
                if (i.repeat > 0f) i.time += i.repeat;
                else s_Invokes.Remove(i);
                if (FindMethod(i.owner.GetType(), i.method) == null)
                    Debug.LogError("Trying to Invoke method: " + i.owner.GetType().Name + "." + i.method + " couldn't be called.");
                else Call(i.owner, i.method);
            }
        }
    }

    // Components the frame loop advances after Update: animators, agents, audio.
    internal interface IFrameUpdate { void FrameUpdate(); }

    // Instantiate: copies a GameObject and its children with the serialized field values of their components.
    internal static class Cloner
    {
        internal static Object Clone(Object original, Transform parent, Vector3? position, Quaternion? rotation, bool worldStays)
        {
            if (original == null) throw new ArgumentException("The Object you want to instantiate is null.");
            if (original is ScriptableObject so)
            {
                var copy = (ScriptableObject)Activator.CreateInstance(so.GetType(), true);
                CopyFields(so, copy, new Dictionary<Object, Object>());
                copy.m_Name = so.m_Name + "(Clone)";
                return copy;
            }
            var srcGo = original as GameObject ?? ((Component)original).gameObject;
            var map = new Dictionary<Object, Object>();
            var cloneGo = CloneTree(srcGo.transform, map);
            cloneGo.m_Name = srcGo.m_Name + "(Clone)";
            foreach (var kv in map.ToList())
                if (kv.Key is Component src && !(src is Transform)) CopyFields(src, kv.Value, map);
            var t = cloneGo.transform;
            if (parent != null) t.SetParent(parent, false);
            if (position.HasValue) { t.position = position.Value; t.rotation = rotation.Value; }
            else if (parent != null && worldStays) { t.position = srcGo.transform.position; t.rotation = srcGo.transform.rotation; }
            var all = new List<GameObject>();
            Collect(t, all);
            foreach (var go in all)
                foreach (var c in go.m_Components.ToList())
                    if (!(c is Transform)) Engine.OnComponentAdded(c);
            return original is GameObject ? (Object)cloneGo : map[original];
        }

        static void Collect(Transform t, List<GameObject> all)
        {
            all.Add(t.m_GameObject);
            foreach (var c in t.m_Children) Collect(c, all);
        }

        static GameObject CloneTree(Transform src, Dictionary<Object, Object> map)
        {
            var go = new GameObject(src.m_GameObject.m_Name, src is RectTransform ? new[] { typeof(RectTransform) } : new Type[0]);
            go.m_Active = src.m_GameObject.m_Active;
            go.tag = src.m_GameObject.tag;
            go.layer = src.m_GameObject.layer;
            var t = go.transform;
            t.m_LocalPosition = src.m_LocalPosition;
            t.m_LocalRotation = src.m_LocalRotation;
            t.m_LocalScale = src.m_LocalScale;
            if (src is RectTransform rs && t is RectTransform rt) { rt.offsetMin = rs.offsetMin; rt.offsetMax = rs.offsetMax; }
            map[src.m_GameObject] = go;
            map[src] = t;
            foreach (var c in src.m_GameObject.m_Components)
            {
                if (c is Transform || c.m_Destroyed) continue;
                var copy = (Component)Activator.CreateInstance(c.GetType(), true);
                copy.m_GameObject = go;
                if (c is Behaviour b) ((Behaviour)copy).m_Enabled = b.m_Enabled;
                go.m_Components.Add(copy);
                map[c] = copy;
            }
            foreach (var child in src.m_Children)
            {
                var cg = CloneTree(child, map);
                cg.transform.m_Parent = t;
                t.m_Children.Add(cg.transform);
            }
            return go;
        }

        internal static bool IsSerialized(FieldInfo f) =>
            !f.IsStatic && !f.IsInitOnly && !f.IsNotSerialized && !typeof(Delegate).IsAssignableFrom(f.FieldType)
            && (f.IsPublic || f.IsDefined(typeof(SerializeField), true));

        static IEnumerable<FieldInfo> Fields(Type type)
        {
            for (var t = type; t != null && t != typeof(object) && t.Assembly != typeof(Engine).Assembly; t = t.BaseType)
                foreach (var f in t.GetFields(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
                    if (IsSerialized(f)) yield return f;
        }

        static void CopyFields(object src, object dst, Dictionary<Object, Object> map)
        {
            // The engine's own components copy every field; the game's copy what is serialized.
            if (src.GetType().Assembly == typeof(Engine).Assembly)
            {
                for (var t = src.GetType(); t != null && t != typeof(Component) && t != typeof(Object); t = t.BaseType)
                    foreach (var f in t.GetFields(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
                        if (!f.Name.StartsWith("m_Awoken") && f.Name != "m_Started" && f.Name != "m_Live" && f.Name != "m_Enabled")
                            f.SetValue(dst, Copy(f.GetValue(src), map, true));
                return;
            }
            foreach (var f in Fields(src.GetType())) f.SetValue(dst, Copy(f.GetValue(src), map, false));
        }

        static object Copy(object v, Dictionary<Object, Object> map, bool engineOwned)
        {
            if (v == null) return null;
            if (v is Object o) return map.TryGetValue(o, out var m) ? m : o;
            var type = v.GetType();
            if (type.IsPrimitive || type.IsEnum || v is string || type.IsValueType || v is Delegate) return v;
            if (v is Array a)
            {
                var na = Array.CreateInstance(type.GetElementType(), a.Length);
                for (int i = 0; i < a.Length; i++) na.SetValue(Copy(a.GetValue(i), map, engineOwned), i);
                return na;
            }
            if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
            {
                var nl = (IList)Activator.CreateInstance(type);
                foreach (var item in (IList)v) nl.Add(Copy(item, map, engineOwned));
                return nl;
            }
            if (type.IsDefined(typeof(SerializableAttribute), false) && !engineOwned)
            {
                var n = Activator.CreateInstance(type, true);
                foreach (var f in Fields(type)) f.SetValue(n, Copy(f.GetValue(v), map, false));
                return n;
            }
            // Anything else, such as a Dictionary or an object of a class without [Serializable],
            // is handed over as the same instance in this stub, so clone and original share it.
            // Unity does not serialize these, so its clone keeps what its own field initializers
            // give.
            return v;
        }
    }
}
