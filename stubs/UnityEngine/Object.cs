// Stand-in for the Unity engine (UnityEngine.Object, Component, Behaviour, MonoBehaviour):
// only the members the game calls, with Unity's lifetime rules (destroyed objects are null).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        string m_Name;
        internal bool m_Destroyed;
        internal float m_DestroyAt = -1f;

        public virtual string name { get { return m_Name; } set { m_Name = value; } }

        public static bool operator ==(Object a, Object b)
        {
            bool aNull = ReferenceEquals(a, null) || a.m_Destroyed;
            bool bNull = ReferenceEquals(b, null) || b.m_Destroyed;
            if (aNull || bNull) return aNull && bNull;
            return ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public static implicit operator bool(Object o) { return o != null; }
        public override bool Equals(object o) { return o is Object && this == (Object)o; }
        public override int GetHashCode() { return base.GetHashCode(); }
        public override string ToString() { return name + " (" + GetType().Name + ")"; }

        internal Object CloneShallow() { return (Object)MemberwiseClone(); }

        public static Object Instantiate(Object original) { return PlayerLoop.Clone(original); }
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            Object o = PlayerLoop.Clone(original);
            Transform t = o is GameObject ? ((GameObject)o).transform : ((Component)o).transform;
            t.position = position;
            t.rotation = rotation;
            return o;
        }

        public static void Destroy(Object obj) { Destroy(obj, 0f); }
        public static void Destroy(Object obj, float t)
        {
            if (obj == null) return;
            obj.m_DestroyAt = Time.time + t;
            PlayerLoop.s_PendingDestroy.Add(obj);
        }
        public static void DestroyImmediate(Object obj) { PlayerLoop.DestroyNow(obj); }

        public static Object FindObjectOfType(Type type)
        {
            foreach (GameObject go in PlayerLoop.LiveObjects())
                if (go.activeInHierarchy)
                    foreach (Component c in go.m_Components)
                        if (type.IsInstanceOfType(c) && c) return c;
            return null;
        }
    }

    public class Component : Object
    {
        internal GameObject m_GameObject;
        public GameObject gameObject { get { return m_GameObject; } }
        public Transform transform { get { return m_GameObject.transform; } }
        public override string name { get { return m_GameObject.name; } set { m_GameObject.name = value; } }

        public Renderer renderer { get { return GetComponent<Renderer>(); } }
        public Animation animation { get { return GetComponent<Animation>(); } }
        public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
        public Collider collider { get { return GetComponent<Collider>(); } }
        public Camera camera { get { return GetComponent<Camera>(); } }

        public T GetComponent<T>() { return m_GameObject.GetComponent<T>(); }
        public T[] GetComponents<T>() { return m_GameObject.GetComponents<T>(); }
        public T GetComponentInChildren<T>() { return m_GameObject.GetComponentInChildren<T>(); }
        public T[] GetComponentsInChildren<T>(bool includeInactive) { return m_GameObject.GetComponentsInChildren<T>(includeInactive); }
    }

    public class Behaviour : Component
    {
        bool m_Enabled = true;
        public bool enabled
        {
            get { return m_Enabled; }
            set
            {
                if (m_Enabled == value) return;
                m_Enabled = value;
                if (m_GameObject != null && m_GameObject.activeInHierarchy) PlayerLoop.Call(this, value ? "OnEnable" : "OnDisable");
            }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool m_Started;

        public void Invoke(string method, float time) { InvokeRepeating(method, time, -1f); }
        public void InvokeRepeating(string method, float time, float repeatRate)
        {
            PlayerLoop.s_Invokes.Add(new PlayerLoop.Invocation { m_Owner = this, m_Method = method, m_Due = Time.time + time, m_Rate = repeatRate });
        }
        public void CancelInvoke(string method)
        {
            PlayerLoop.s_Invokes.RemoveAll(i => i.m_Owner == (object)this && i.m_Method == method);
        }

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            Coroutine c = new Coroutine(this, routine);
            PlayerLoop.s_Coroutines.Add(c);
            c.Step();
            return c;
        }
    }

    public class YieldInstruction { }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal float m_Seconds;
        public WaitForSeconds(float seconds) { m_Seconds = seconds; }
    }

    /// <summary>A running coroutine: a stack of iterators stepped once a frame by the frame loop.</summary>
    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour m_Owner;
        internal Stack<IEnumerator> m_Stack = new Stack<IEnumerator>();
        internal float m_WaitUntil;
        internal Coroutine m_WaitFor;
        internal bool m_Done;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine) { m_Owner = owner; m_Stack.Push(routine); }

        internal void Step()
        {
            while (m_Stack.Count > 0)
            {
                IEnumerator top = m_Stack.Peek();
                if (!top.MoveNext()) { m_Stack.Pop(); continue; }
                object y = top.Current;
                if (y is WaitForSeconds) m_WaitUntil = Time.time + ((WaitForSeconds)y).m_Seconds;
                else if (y is Coroutine) m_WaitFor = (Coroutine)y;
                else if (y is IEnumerator) { m_Stack.Push((IEnumerator)y); continue; }
                return;
            }
            m_Done = true;
        }

        internal bool Ready { get { return Time.time >= m_WaitUntil - 1e-4f && (m_WaitFor == null || m_WaitFor.m_Done); } }
    }
}
