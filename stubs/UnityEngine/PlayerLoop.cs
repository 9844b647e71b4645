// Stand-in for Unity's player loop (stand-in-only API: Scenes, DataFolder, Frame, Run, Reset): frames of 1/60 s that
// deliver the MonoBehaviour messages, coroutines, invokes, destroys and scene loads, as Unity's player does.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;

namespace UnityEngine
{
    public static class PlayerLoop
    {
        public const float FrameTime = 1f / 60f;
        const int MaxPlaceholderDepth = 3;

        // Scene table: scene name -> type of the script held by the scene's root object (null: an empty scene).
        public static Dictionary<string, Type> Scenes { get; set; } = new Dictionary<string, Type>();

        static string s_dataFolder;
        // Folder of the PlayerPrefs file, persistentDataPath and streamingAssetsPath.
        public static string DataFolder
        {
            get { if (s_dataFolder == null) s_dataFolder = NewTempFolder(); return s_dataFolder; }
            set { s_dataFolder = value; PlayerPrefs.Forget(); }
        }
        static string NewTempFolder()
        {
            string dir = Path.Combine(Path.GetTempPath(), "unity-standin-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            return dir;
        }

        // Lets the other stand-ins clear their own static state when the loop is reset.
        internal static event Action Resetting;

        static List<GameObject> s_objects = new List<GameObject>();
        static List<MonoBehaviour> s_behaviours = new List<MonoBehaviour>();
        static List<Coroutine> s_coroutines = new List<Coroutine>();
        static List<InvokeEntry> s_invokes = new List<InvokeEntry>();
        static List<KeyValuePair<Object, float>> s_destroys = new List<KeyValuePair<Object, float>>();
        static List<PendingLoad> s_loads = new List<PendingLoad>();
        static string s_loadedLevel = "";

        class InvokeEntry { public MonoBehaviour target; public string method; public float time; public float rate; public bool repeat; }
        class PendingLoad { public string name; public bool additive; public AsyncOperation op; }

        // One frame of game time.
        public static void Frame()
        {
            // Each frame advances game time by exactly 1/60 s, however long the frame really
            // takes, whereas Unity's deltaTime follows the real frame time.
            Time.BeginFrame(FrameTime);
            foreach (MonoBehaviour mb in s_behaviours.ToArray())
                if (!mb.m_destroyed && mb.m_live && !mb.m_started)
                {
                    mb.m_started = true;
                    CallMessage(mb, "Start");
                }
            // Frame delivers only Start, Update and LateUpdate; no FixedUpdate or physics step
            // runs between them as it would in Unity's player.
            foreach (MonoBehaviour mb in s_behaviours.ToArray())
                if (!mb.m_destroyed && mb.m_live && mb.m_started) CallMessage(mb, "Update");
            RunInvokes();
            RunCoroutines();
            foreach (MonoBehaviour mb in s_behaviours.ToArray())
                if (!mb.m_destroyed && mb.m_live && mb.m_started) CallMessage(mb, "LateUpdate");
            foreach (var d in s_destroys.ToArray())
                if (d.Value <= Time.time)
                {
                    s_destroys.Remove(d);
                    DestroyNow(d.Key);
                }
            foreach (PendingLoad load in s_loads.ToArray())
            {
                s_loads.Remove(load);
                DoLoad(load);
            }
            s_objects.RemoveAll(go => go.m_destroyed);
            s_behaviours.RemoveAll(mb => mb.m_destroyed);
            s_coroutines.RemoveAll(c => c.m_done);
        }

        // Frames for that much game time.
        public static void Run(float seconds)
        {
            int frames = (int)Math.Ceiling(seconds / FrameTime - 1e-3);
            for (int i = 0; i < frames; i++) Frame();
        }

        // The scene last opened by a plain load, and the root objects of the loaded scenes (for the start's screen).
        public static string LoadedScene { get { return s_loadedLevel; } }
        public static List<GameObject> RootObjects() { return SceneObjects().FindAll(go => go.transform.parent == null); }

        // Destroys every object (silently), clears the scene, time, pending work, caches; a new temporary DataFolder.
        public static void Reset()
        {
            foreach (GameObject go in s_objects)
            {
                go.m_destroyed = true;
                foreach (Component c in go.m_components) c.m_destroyed = true;
            }
            s_objects.Clear(); s_behaviours.Clear(); s_coroutines.Clear(); s_invokes.Clear(); s_destroys.Clear(); s_loads.Clear();
            s_loadedLevel = "";
            Time.Reset();
            Resources.Forget();
            DataFolder = NewTempFolder();
            if (Resetting != null) Resetting();
        }

        // ---- Objects in the scene ----

        internal static List<GameObject> SceneObjects()
        {
            var r = new List<GameObject>(s_objects.Count);
            foreach (GameObject go in s_objects) if (!go.m_destroyed) r.Add(go);
            return r;
        }

        internal static void EnterScene(GameObject go)
        {
            if (!Enter(go)) return;
            RefreshTree(go);
        }
        static bool Enter(GameObject go)
        {
            if (go.m_inScene) return false;
            go.m_inScene = true;
            s_objects.Add(go);
            foreach (Component c in go.m_components) Register(c);
            foreach (Transform child in go.transform.m_children) Enter(child.gameObject);
            return true;
        }
        internal static void Register(Component c)
        {
            MonoBehaviour mb = c as MonoBehaviour;
            if (mb != null) s_behaviours.Add(mb);
        }

        // Brings a component's Awake/OnEnable/OnDisable state in line with its object's activity and its enabled flag.
        internal static void Refresh(Component c)
        {
            if (c.m_destroyed) return;
            GameObject go = c.m_gameObject;
            bool active = go.m_inScene && !go.m_destroyed && go.activeInHierarchy;
            if (active && !c.m_awoken)
            {
                c.m_awoken = true;
                CallMessage(c, "Awake");
                if (c.m_destroyed) return;
                active = go.m_inScene && !go.m_destroyed && go.activeInHierarchy;
            }
            bool live = active && (!(c is Behaviour) || ((Behaviour)c).m_enabled);
            if (live && !c.m_live)
            {
                c.m_live = true;
                CallMessage(c, "OnEnable");
            }
            else if (!live && c.m_live)
            {
                c.m_live = false;
                CallMessage(c, "OnDisable");
            }
            if (!active && c is MonoBehaviour) StopCoroutines((MonoBehaviour)c, co => true);
        }
        internal static void RefreshTree(GameObject go)
        {
            foreach (Component c in go.m_components.ToArray()) Refresh(c);
            foreach (Transform child in go.transform.m_children.ToArray()) RefreshTree(child.gameObject);
        }

        // ---- Destroy ----

        internal static void ScheduleDestroy(Object obj, float delay)
        {
            s_destroys.Add(new KeyValuePair<Object, float>(obj, Time.time + delay));
        }

        internal static void DestroyNow(Object obj)
        {
            if (obj == null) return;
            GameObject go = obj as GameObject;
            if (go != null) { DestroyGameObject(go); return; }
            if (obj is Transform)
            {
                Debug.LogError("Can't destroy Transform component of '" + obj.name + "'. If you want to destroy the game object, please call 'Destroy' on the game object instead.");
                return;
            }
            Component c = obj as Component;
            if (c != null)
            {
                if (c.m_live) { c.m_live = false; CallMessage(c, "OnDisable"); }
                if (c.m_awoken) CallMessage(c, "OnDestroy");
                c.m_destroyed = true;
                c.m_gameObject.m_components.Remove(c);
                Forget(c);
                return;
            }
            obj.m_destroyed = true;
        }

        static void DestroyGameObject(GameObject go)
        {
            var tree = new List<GameObject>();
            Collect(go, tree);
            foreach (GameObject g in tree)
                foreach (Component c in g.m_components.ToArray())
                    if (c.m_live && !c.m_destroyed) { c.m_live = false; CallMessage(c, "OnDisable"); }
            foreach (GameObject g in tree)
                foreach (Component c in g.m_components.ToArray())
                    if (c.m_awoken && !c.m_destroyed) { c.m_awoken = false; CallMessage(c, "OnDestroy"); }
            if (go.m_destroyed) return;
            Transform parent = go.transform.m_parent;
            if (parent != null) parent.m_children.Remove(go.transform);
            foreach (GameObject g in tree)
            {
                g.m_destroyed = true;
                foreach (Component c in g.m_components) { c.m_destroyed = true; Forget(c); }
            }
        }
        static void Collect(GameObject go, List<GameObject> tree)
        {
            tree.Add(go);
            foreach (Transform child in go.transform.m_children) Collect(child.gameObject, tree);
        }
        static void Forget(Component c)
        {
            MonoBehaviour mb = c as MonoBehaviour;
            if (mb == null) return;
            StopCoroutines(mb, co => true);
            CancelInvokes(mb, null);
        }

        // ---- Messages ----

        static Dictionary<KeyValuePair<Type, string>, MethodInfo> s_messages = new Dictionary<KeyValuePair<Type, string>, MethodInfo>();

        static bool IsCore(Type t) { return t == typeof(MonoBehaviour) || t == typeof(Behaviour) || t == typeof(Component) || t == typeof(Object) || t == typeof(ScriptableObject) || t == typeof(object); }

        static MethodInfo FindMessage(Type type, string name)
        {
            var key = new KeyValuePair<Type, string>(type, name);
            MethodInfo m;
            if (s_messages.TryGetValue(key, out m)) return m;
            for (Type t = type; t != null && !IsCore(t) && m == null; t = t.BaseType)
                m = t.GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
            s_messages[key] = m;
            return m;
        }

        static object Call(MethodInfo m, object target, object[] args)
        {
            try { return m.Invoke(target, args); }
            catch (TargetInvocationException e) { Debug.LogException(e.InnerException ?? e); }
            catch (Exception e) { Debug.LogException(e); }
            return null;
        }

        // Calls a Unity message (Awake, Start, Update...) on a script; IEnumerator Start runs as a coroutine.
        internal static void CallMessage(Object target, string name)
        {
            if (!(target is MonoBehaviour) && !(target is ScriptableObject)) return;
            MethodInfo m = FindMessage(target.GetType(), name);
            if (m == null) return;
            object r = Call(m, target, null);
            IEnumerator routine = r as IEnumerator;
            if (routine != null && target is MonoBehaviour) StartCoroutine((MonoBehaviour)target, routine);
        }

        static MethodInfo FindMethod(Type type, string name, object value, out bool withArg)
        {
            MethodInfo none = null, one = null;
            for (Type t = type; t != null && !IsCore(t); t = t.BaseType)
                foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (m.Name != name) continue;
                    ParameterInfo[] ps = m.GetParameters();
                    if (ps.Length == 0 && none == null) none = m;
                    else if (ps.Length == 1 && one == null && (value == null ? !ps[0].ParameterType.IsValueType : ps[0].ParameterType.IsInstanceOfType(value))) one = m;
                }
            withArg = one != null && (value != null || none == null);
            return withArg ? one : none;
        }

        internal static bool SendMessageTo(GameObject go, string name, object value)
        {
            if (!go.activeInHierarchy) return false;
            bool found = false;
            foreach (Component c in go.m_components.ToArray())
            {
                if (!(c is MonoBehaviour) || c.m_destroyed) continue;
                bool withArg;
                MethodInfo m = FindMethod(c.GetType(), name, value, out withArg);
                if (m == null) continue;
                found = true;
                Call(m, c, withArg ? new[] { value } : null);
            }
            return found;
        }

        // ---- Coroutines ----

        internal static IEnumerator CallCoroutineMethod(MonoBehaviour mb, string name, object value)
        {
            bool withArg;
            MethodInfo m = FindMethod(mb.GetType(), name, value, out withArg);
            if (m == null || !typeof(IEnumerator).IsAssignableFrom(m.ReturnType))
            {
                Debug.LogError("Coroutine '" + name + "' couldn't be started!");
                return null;
            }
            return Call(m, mb, withArg ? new[] { value } : null) as IEnumerator;
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            if (routine == null) return null;
            if (!owner.m_gameObject.m_inScene || !owner.m_gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
                return null;
            }
            var co = new Coroutine { m_owner = owner, m_routine = routine };
            s_coroutines.Add(co);
            Advance(co);
            return co;
        }

        static void Advance(Coroutine co)
        {
            bool more;
            try { more = co.m_routine.MoveNext(); }
            catch (Exception e) { Debug.LogException(e); more = false; }
            if (!more || co.m_done) { co.m_done = true; return; }
            object y = co.m_routine.Current;
            co.m_wait = y;
            co.m_resumeFrame = Time.frameCount + 1;
            if (y is WaitForSeconds) co.m_resumeTime = Time.time + ((WaitForSeconds)y).m_Seconds;
            else if (y is IEnumerator) co.m_wait = StartCoroutine(co.m_owner, (IEnumerator)y);
        }

        static bool Ready(Coroutine co)
        {
            // Any yielded value other than WaitForSeconds, an AsyncOperation, a Coroutine or an
            // IEnumerator simply resumes on the next frame. Unity's WaitForEndOfFrame, by
            // contrast, resumes later in the same frame.
            if (Time.frameCount < co.m_resumeFrame && !(co.m_wait is Coroutine)) return false;
            object w = co.m_wait;
            if (w is Coroutine) return ((Coroutine)w).m_done;
            if (w is AsyncOperation) return ((AsyncOperation)w).isDone;
            if (w is WaitForSeconds) return Time.time >= co.m_resumeTime;
            return true;
        }

        static void RunCoroutines()
        {
            foreach (Coroutine co in s_coroutines.ToArray())
                if (!co.m_done && Ready(co)) Advance(co);
        }

        internal static void StopCoroutines(MonoBehaviour owner, Predicate<Coroutine> match)
        {
            foreach (Coroutine co in s_coroutines)
                if (co.m_owner == (object)owner && match(co)) co.m_done = true;
        }

        // ---- Invoke ----

        internal static void AddInvoke(MonoBehaviour target, string method, float delay, float rate)
        {
            s_invokes.Add(new InvokeEntry { target = target, method = method, time = Time.time + delay, rate = rate, repeat = rate >= 0f });
        }
        internal static void CancelInvokes(MonoBehaviour target, string method)
        {
            s_invokes.RemoveAll(e => e.target == (object)target && (method == null || e.method == method));
        }
        internal static bool IsInvoking(MonoBehaviour target, string method)
        {
            return s_invokes.Exists(e => e.target == (object)target && (method == null || e.method == method));
        }
        static void RunInvokes()
        {
            foreach (InvokeEntry e in s_invokes.ToArray())
            {
                if (e.time > Time.time || !s_invokes.Contains(e)) continue;
                if (e.target.m_destroyed) { s_invokes.Remove(e); continue; }
                if (e.repeat) e.time = e.rate > 0f ? e.time + e.rate : Time.time + 1e-6f;
                else s_invokes.Remove(e);
                MethodInfo m = FindMessage(e.target.GetType(), e.method);
                if (m == null) Debug.LogError("Trying to Invoke method: " + e.target.GetType().Name + "." + e.method + " couldn't be called.");
                else Call(m, e.target, null);
            }
        }

        // ---- Scenes ----

        internal static AsyncOperation QueueLoad(string name, bool additive)
        {
            if (name == null || !Scenes.ContainsKey(name))
            {
                Debug.LogError("Level '" + name + "' (-1) couldn't be loaded because it has not been added to the build settings.");
                return null;
            }
            var op = new AsyncOperation();
            s_loads.Add(new PendingLoad { name = name, additive = additive, op = op });
            return op;
        }

        static void DoLoad(PendingLoad load)
        {
            if (!load.additive)
            {
                foreach (GameObject go in SceneObjects())
                    if (go.transform.m_parent == null && !go.m_dontDestroy) DestroyNow(go);
                s_loadedLevel = load.name;
            }
            // The game's scenes name their root object after the kind of their script (PBase for the
            // PxxxScenes), and their scripts look it up by that name.
            Type script = Scenes[load.name];
            Type kind = script;
            while (kind != null && kind.BaseType != null && kind.BaseType != typeof(MonoBehaviour)) kind = kind.BaseType;
            GameObject root = new GameObject(kind != null ? kind.Name : load.name);
            root.m_placeholder = true;
            if (script != null) root.AddComponent(script);
            load.op.m_done = true;
        }

        // ---- Placeholders ----

        static readonly Dictionary<string, string> s_plainKinds = new Dictionary<string, string>
        {
            { "UnityEngine.Renderer", "UnityEngine.MeshRenderer" },
            { "UnityEngine.Collider", "UnityEngine.BoxCollider" },
            { "UnityEngine.Collider2D", "UnityEngine.BoxCollider2D" },
            { "UnityEngine.Texture", "UnityEngine.Texture2D" },
        };

        // The concrete type a placeholder gets for an asked type (an abstract engine type gets its plain kind).
        internal static Type PlainKind(Type t)
        {
            if (!t.IsAbstract && !t.IsInterface) return t;
            string plain;
            return s_plainKinds.TryGetValue(t.FullName, out plain) ? typeof(Object).Assembly.GetType(plain) : null;
        }

        // Gives a game script added on a placeholder the blank values Unity's loader gives its serialized fields.
        internal static void FillFields(Component c, int depth)
        {
            if (c.GetType().Assembly == typeof(Object).Assembly) return;
            foreach (FieldInfo f in Cloner.Fields(c.GetType(), false))
            {
                if (f.GetValue(c) != null) continue;
                Type ft = f.FieldType;
                if (IsSceneScript(ft))
                {
                    // A scene has one script of its kind (on its root): a field naming it is that one, not a new scene.
                    Object[] found = Object.FindObjectsOfType(ft);
                    if (found.Length > 0) f.SetValue(c, found[0]);
                }
                else if (ft == typeof(GameObject) || typeof(Component).IsAssignableFrom(ft))
                {
                    // Where Unity leaves an unassigned object reference null, a null GameObject or
                    // component field here gets a new child placeholder named after the field,
                    // under this component's transform. Once depth reaches MaxPlaceholderDepth
                    // (3), the field stays null.
                    if (depth >= MaxPlaceholderDepth) continue;
                    GameObject child = GameObject.Placeholder(f.Name, c.transform, depth + 1);
                    f.SetValue(c, ft == typeof(GameObject) ? (object)child : child.GetComponent(ft));
                }
                else f.SetValue(c, BlankValue(ft, depth));
            }
        }
        static bool IsSceneScript(Type t)
        {
            foreach (Type script in Scenes.Values)
                if (script != null && t.IsAssignableFrom(script) && t.IsSubclassOf(typeof(MonoBehaviour))) return true;
            return false;
        }
        // Blank strings, arrays, lists and serializable objects for the null serialized fields (not Object ones).
        internal static void FillBlank(object o, int depth)
        {
            foreach (FieldInfo f in Cloner.Fields(o.GetType(), false))
                if (f.GetValue(o) == null && !typeof(Object).IsAssignableFrom(f.FieldType)) f.SetValue(o, BlankValue(f.FieldType, depth));
        }
        static object BlankValue(Type ft, int depth)
        {
            if (!Cloner.IsSerializable(ft)) return null;
            if (ft == typeof(string)) return "";
            if (ft.IsArray) return Array.CreateInstance(ft.GetElementType(), 0);
            if (ft.IsGenericType && ft.GetGenericTypeDefinition() == typeof(List<>)) return Activator.CreateInstance(ft);
            if (depth < 8 && Cloner.IsSerializableClass(ft))
            {
                object o = Activator.CreateInstance(ft, true);
                FillBlank(o, depth + 1);
                return o;
            }
            return null;
        }
    }
}
