// Stand-in for the Unity engine (UnityEngine.GameObject): components, activity, lookups, messages,
// and the placeholder objects that stand where the game's prefabs would be.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        internal List<Component> m_Components = new List<Component>();
        internal bool m_ActiveSelf = true;
        /// <summary>Stands for a prefab the project doesn't have: lookups into it make what they ask for.</summary>
        internal bool m_Placeholder;
        /// <summary>A loaded asset (prefab) that is not part of the running scene.</summary>
        internal bool m_Asset;
        Transform m_Transform;

        public int layer;
        public string tag = "Untagged";

        public GameObject() : this("New Game Object") { }
        public GameObject(string name) : this(name, true) { }
        internal GameObject(string name, bool inScene)
        {
            this.name = name;
            m_Transform = new Transform();
            m_Transform.m_GameObject = this;
            m_Components.Add(m_Transform);
            m_Asset = !inScene;
            if (inScene) PlayerLoop.s_Roots.Add(this);
        }

        public GameObject gameObject { get { return this; } }
        public Transform transform { get { return m_Transform; } }
        public bool activeSelf { get { return m_ActiveSelf; } }
        public bool activeInHierarchy
        {
            get
            {
                if (m_Destroyed || m_Asset || !m_ActiveSelf) return false;
                Transform p = m_Transform.parent;
                return p == null || p.gameObject.activeInHierarchy;
            }
        }

        public void SetActive(bool value)
        {
            if (m_ActiveSelf == value) return;
            bool was = activeInHierarchy;
            m_ActiveSelf = value;
            if (was != activeInHierarchy) PlayerLoop.ActivityChanged(this, !was);
        }

        public Renderer renderer { get { return GetComponent<Renderer>(); } }
        public Animation animation { get { return GetComponent<Animation>(); } }
        public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
        public Collider collider { get { return GetComponent<Collider>(); } }
        public Camera camera { get { return GetComponent<Camera>(); } }

        // ---- components ----
        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
        public Component AddComponent(string className)
        {
            Type type = PlayerLoop.FindType(className);
            if (type == null) { Debug.LogError("AddComponent asking for invalid class name: " + className); return null; }
            return AddComponent(type);
        }
        public Component AddComponent(Type type)
        {
            Component c = (Component)Activator.CreateInstance(type, true);
            c.m_GameObject = this;
            m_Components.Add(c);
            if (m_Placeholder) FillEditorFields(c);
            if (c is MonoBehaviour) PlayerLoop.Created((MonoBehaviour)c);
            return c;
        }

        /// <summary>What the prefab would have set in the editor: null public GameObject and engine or
        /// plug-in component fields get placeholder children named after the field.</summary>
        void FillEditorFields(Component c)
        {
            if (!(c is MonoBehaviour)) return;
            foreach (FieldInfo f in c.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public))
            {
                string asm = f.FieldType.Assembly.GetName().Name;
                bool engine = asm == "UnityEngine" || asm == "Plugins";
                if (!engine || f.GetValue(c) != null) continue;
                if (f.FieldType == typeof(GameObject))
                    f.SetValue(c, m_Transform.FindOrMake(f.Name).gameObject);
                else if (typeof(Component).IsAssignableFrom(f.FieldType))
                    f.SetValue(c, m_Transform.FindOrMake(f.Name).gameObject.GetComponent(f.FieldType));
            }
        }

        Component Lookup(Type type)
        {
            foreach (Component c in m_Components)
                if (type.IsInstanceOfType(c) && !c.m_Destroyed) return c;
            return null;
        }

        public Component GetComponent(Type type)
        {
            Component c = Lookup(type);
            // On a placeholder, a missing concrete component is added and returned. Unity's
            // GetComponent returns null instead.
            if (c == null && m_Placeholder && !type.IsAbstract && typeof(Component).IsAssignableFrom(type))
                c = AddComponent(type);
            return c;
        }
        public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }
        public Component GetComponent(string type)
        {
            foreach (Component c in m_Components)
                if (c.GetType().Name == type && !c.m_Destroyed) return c;
            return null;
        }

        public T[] GetComponents<T>()
        {
            return m_Components.Where(c => c is T && !c.m_Destroyed).Cast<T>().ToArray();
        }

        public T GetComponentInChildren<T>()
        {
            foreach (GameObject go in SelfAndChildren(false))
            {
                Component c = go.Lookup(typeof(T));
                if (c != null) return (T)(object)c;
            }
            // Only a placeholder falls back to GetComponent here, which adds the component. Any
            // other object gives null or default, as Unity does.
            return m_Placeholder ? GetComponent<T>() : default(T);
        }
        public T[] GetComponentsInChildren<T>() { return GetComponentsInChildren<T>(false); }
        public T[] GetComponentsInChildren<T>(bool includeInactive)
        {
            List<T> list = new List<T>();
            foreach (GameObject go in SelfAndChildren(includeInactive))
                foreach (Component c in go.m_Components)
                    if (c is T && !c.m_Destroyed) list.Add((T)(object)c);
            return list.ToArray();
        }

        internal IEnumerable<GameObject> SelfAndChildren(bool includeInactive)
        {
            if (!includeInactive && !m_ActiveSelf) yield break;
            yield return this;
            foreach (Transform t in m_Transform.m_Children.ToArray())
                foreach (GameObject go in t.gameObject.SelfAndChildren(includeInactive))
                    yield return go;
        }

        // ---- messages ----
        public void SendMessage(string method) { SendMessage(method, null); }
        public void SendMessage(string method, object value)
        {
            foreach (Component c in m_Components.ToArray())
                if (c is MonoBehaviour && !c.m_Destroyed) PlayerLoop.Call(c, method, value);
        }

        // ---- lookups ----
        public static GameObject Find(string path)
        {
            string[] parts = path.Trim('/').Split('/');
            foreach (GameObject go in PlayerLoop.LiveObjects())
            {
                if (!go.activeInHierarchy || go.name != parts[0]) continue;
                Transform t = go.m_Transform;
                for (int i = 1; i < parts.Length && t != null; i++) t = t.Find(parts[i]);
                if (t != null && t.gameObject.activeInHierarchy) return t.gameObject;
            }
            // When no live object matches, this stub makes or finds a child by the trimmed path
            // under the newest placeholder. Unity's Find returns null. The result is null only
            // when there is no placeholder.
            GameObject newest = PlayerLoop.NewestPlaceholder();
            return newest == null ? null : newest.transform.FindOrMake(path.Trim('/')).gameObject;
        }

        public static GameObject FindWithTag(string tag)
        {
            return PlayerLoop.LiveObjects().FirstOrDefault(g => g.activeInHierarchy && g.tag == tag);
        }
    }
}
