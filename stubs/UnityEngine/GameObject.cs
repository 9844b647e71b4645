// Stand-in for Unity's GameObject: components, activation, Find, tags, layers and messages. Lookups that find nothing
// make blank placeholder objects (the scenes are not shipped); on those, singular GetComponent* add what is missing.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum SendMessageOptions { RequireReceiver = 0, DontRequireReceiver = 1 }

    public sealed class GameObject : Object
    {
        internal List<Component> m_components = new List<Component>();
        internal bool m_activeSelf = true;
        internal bool m_inScene;
        internal bool m_dontDestroy;
        internal bool m_placeholder;          // blank stand-in for scene content: GetComponent adds, scripts get blank fields
        internal int m_placeholderDepth;
        internal int m_frameMade = Time.frameCount;
        bool m_lookedUp, m_wokeInactive;      // made by a lookup (not a clone); its script deactivated it as it woke
        Transform m_transform;

        public GameObject() : this("New Game Object") { }
        public GameObject(string name) : this(name, true) { }
        public GameObject(string name, params Type[] components) : this(name, true)
        {
            foreach (Type t in components) AddComponent(t);
        }
        internal GameObject(string name, bool inScene)
        {
            m_name = name;
            m_transform = (Transform)Activator.CreateInstance(typeof(Transform), true);
            m_transform.m_gameObject = this;
            m_components.Add(m_transform);
            if (inScene) PlayerLoop.EnterScene(this);
        }

        // Stand-in helper: a blank placeholder object named `name` under `parent` (a root of the current scene when null).
        internal static GameObject Placeholder(string name, Transform parent) { return Placeholder(name, parent, 0, true); }
        internal static GameObject Placeholder(string name, Transform parent, int depth) { return Placeholder(name, parent, depth, true); }
        internal static GameObject Placeholder(string name, Transform parent, int depth, bool inScene)
        {
            GameObject go = new GameObject(name, false);
            go.m_placeholder = true;
            go.m_placeholderDepth = depth;
            go.m_lookedUp = true;
            if (parent != null) go.transform.SetParentRaw(parent, false);
            if (inScene && (parent == null || parent.gameObject.m_inScene)) PlayerLoop.EnterScene(go);
            return go;
        }

        public Transform transform { get { return m_transform; } }
        public GameObject gameObject { get { return this; } }
        public int layer { get; set; }
        string m_tag = "Untagged";
        public string tag { get { return m_tag; } set { m_tag = value; } }
        public bool CompareTag(string tag) { return m_tag == tag; }
        public bool activeSelf { get { return m_activeSelf; } }
        public bool activeInHierarchy
        {
            get { return m_activeSelf && (m_transform.m_parent == null || m_transform.m_parent.gameObject.activeInHierarchy); }
        }

        public void SetActive(bool value)
        {
            // A script that a new placeholder gained on lookup deactivated its object as it woke: the game activating
            // the object in that frame is the activation that woke it (the scene held it inactive), so it stays so.
            bool woken = m_wokeInactive && value && m_frameMade == Time.frameCount;
            m_wokeInactive = false;
            if (woken || m_activeSelf == value) return;
            m_activeSelf = value;
            PlayerLoop.RefreshTree(this);
        }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
        public Component AddComponent(Type type)
        {
            if (type == null || !typeof(Component).IsAssignableFrom(type) || type.IsAbstract)
            {
                Debug.LogError("AddComponent asking for invalid type " + type);
                return null;
            }
            foreach (RequireComponent req in type.GetCustomAttributes(typeof(RequireComponent), true))
                if (GetComponent(req.m_Type0, false) == null) AddComponent(PlayerLoop.PlainKind(req.m_Type0));
            Component c = (Component)Activator.CreateInstance(type, true);
            c.m_gameObject = this;
            m_components.Add(c);
            if (m_placeholder) PlayerLoop.FillFields(c, m_placeholderDepth);
            if (m_inScene) PlayerLoop.Register(c);
            PlayerLoop.Refresh(c);
            return c;
        }

        // Singular lookups: on a placeholder, a missing component is added (the scene would have held it, so it
        // was awoken when the object was loaded, even if the object has been deactivated since, and started if
        // the object has been there since an earlier frame).
        Component AddMissing(Type type)
        {
            if (!m_placeholder || m_destroyed || !typeof(Component).IsAssignableFrom(type)) return null;
            Type plain = PlayerLoop.PlainKind(type);
            bool wasActive = m_activeSelf;
            Component c = plain == null ? null : AddComponent(plain);
            if (c != null && m_inScene && !c.m_awoken)
            {
                c.m_awoken = true;
                PlayerLoop.CallMessage(c, "Awake");
            }
            // On an object there since an earlier frame, the scene's own script would have started too (in the
            // frames it was active, even if it has been deactivated since).
            MonoBehaviour mb = c as MonoBehaviour;
            if (mb != null && m_inScene && mb.enabled && !mb.m_started && m_frameMade < Time.frameCount)
            {
                mb.m_started = true;
                PlayerLoop.CallMessage(mb, "Start");
            }
            m_wokeInactive |= m_lookedUp && wasActive && !m_activeSelf && m_frameMade == Time.frameCount;
            return c;
        }

        internal Component GetComponent(Type type, bool add)
        {
            foreach (Component c in m_components)
                if (!c.m_destroyed && type.IsInstanceOfType(c)) return c;
            return add ? AddMissing(type) : null;
        }
        public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T), true); }
        public Component GetComponent(Type type) { return GetComponent(type, true); }
        public T[] GetComponents<T>() { return Cast<T>(GetComponents(typeof(T))); }
        public Component[] GetComponents(Type type)
        {
            var r = new List<Component>();
            foreach (Component c in m_components)
                if (!c.m_destroyed && type.IsInstanceOfType(c)) r.Add(c);
            return r.ToArray();
        }

        public T GetComponentInChildren<T>() { return (T)(object)GetComponentInChildren(typeof(T), false); }
        public Component GetComponentInChildren(Type type, bool includeInactive)
        {
            Component found = FindInChildren(type, includeInactive);
            return found ?? AddMissing(type);
        }
        Component FindInChildren(Type type, bool includeInactive)
        {
            if (includeInactive || activeInHierarchy)
            {
                Component c = GetComponent(type, false);
                if (c != null) return c;
            }
            foreach (Transform child in m_transform.m_children.ToArray())
            {
                Component c = child.gameObject.FindInChildren(type, includeInactive);
                if (c != null) return c;
            }
            return null;
        }
        public T[] GetComponentsInChildren<T>() { return GetComponentsInChildren<T>(false); }
        public T[] GetComponentsInChildren<T>(bool includeInactive) { return Cast<T>(GetComponentsInChildren(typeof(T), includeInactive)); }
        public Component[] GetComponentsInChildren(Type type, bool includeInactive)
        {
            var r = new List<Component>();
            CollectInChildren(type, includeInactive, r);
            return r.ToArray();
        }
        void CollectInChildren(Type type, bool includeInactive, List<Component> r)
        {
            if (!includeInactive && !activeInHierarchy) return;
            r.AddRange(GetComponents(type));
            foreach (Transform child in m_transform.m_children.ToArray())
                child.gameObject.CollectInChildren(type, includeInactive, r);
        }


        static T[] Cast<T>(Component[] cs)
        {
            T[] r = new T[cs.Length];
            for (int i = 0; i < cs.Length; i++) r[i] = (T)(object)cs[i];
            return r;
        }

        // Find: an active object by name, or by path "a/b/c" from a root. When no object of that name exists at all,
        // a blank placeholder is made at the looked-up place (the scene would have held it).
        public static GameObject Find(string name)
        {
            if (string.IsNullOrEmpty(name)) return null;
            string[] parts = name.TrimStart('/').Split('/');
            if (parts.Length == 1)
            {
                bool exists = false;
                foreach (GameObject go in PlayerLoop.SceneObjects())
                {
                    if (go.m_name != name) continue;
                    if (go.activeInHierarchy) return go;
                    exists = true;
                }
                return exists || name.EndsWith("(Clone)") ? null : Placeholder(name, null);
            }
            GameObject root = null;
            foreach (GameObject go in PlayerLoop.SceneObjects())
                if (go.transform.m_parent == null && go.m_name == parts[0]) { root = go; break; }
            if (root == null) root = Placeholder(parts[0], null);
            Transform t = root.transform.Find(string.Join("/", parts, 1, parts.Length - 1));
            return t != null && t.gameObject.activeInHierarchy ? t.gameObject : null;
        }

        public void SendMessage(string methodName, object value, SendMessageOptions options)
        {
            bool found = PlayerLoop.SendMessageTo(this, methodName, value);
            if (!found && options == SendMessageOptions.RequireReceiver)
                Debug.LogError("SendMessage " + methodName + " has no receiver!");
        }
    }
}
