// Stand-in for Unity's engine API (UnityEngine): Unity is the host and is not rebuilt here.
// Component, Behaviour and MonoBehaviour: MonoBehaviour messages and coroutines run from FrameDriver.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class Component : Object
    {
        internal GameObject m_gameObject;

        public GameObject gameObject { get { return m_gameObject; } }
        public Transform transform { get { return m_gameObject == null ? null : m_gameObject.transform; } }

        public override string name
        {
            get { return m_gameObject == null ? base.name : m_gameObject.name; }
            set
            {
                if (m_gameObject == null)
                    base.name = value;
                else
                    m_gameObject.name = value;
            }
        }

        public string tag
        {
            get { return m_gameObject.tag; }
            set { m_gameObject.tag = value; }
        }

        public bool CompareTag(string tag) { return m_gameObject.CompareTag(tag); }

        public Component GetComponent(Type type) { return m_gameObject.GetComponent(type); }
        public T GetComponent<T>() { return m_gameObject.GetComponent<T>(); }
        public Component GetComponent(string type) { return m_gameObject.GetComponent(type); }
        public Component[] GetComponents(Type type) { return m_gameObject.GetComponents(type); }
        public T[] GetComponents<T>() { return m_gameObject.GetComponents<T>(); }
        public Component GetComponentInChildren(Type type) { return m_gameObject.GetComponentInChildren(type); }
        public T GetComponentInChildren<T>() { return m_gameObject.GetComponentInChildren<T>(); }
        public T GetComponentInParent<T>() { return m_gameObject.GetComponentInParent<T>(); }
        public Component GetComponentInParent(Type type) { return m_gameObject.GetComponentInParent(type); }
        public Component[] GetComponentsInChildren(Type type) { return m_gameObject.GetComponentsInChildren(type, false); }
        public Component[] GetComponentsInChildren(Type type, bool includeInactive) { return m_gameObject.GetComponentsInChildren(type, includeInactive); }
        public T[] GetComponentsInChildren<T>() { return m_gameObject.GetComponentsInChildren<T>(false); }
        public T[] GetComponentsInChildren<T>(bool includeInactive) { return m_gameObject.GetComponentsInChildren<T>(includeInactive); }

        public void SendMessage(string methodName) { m_gameObject.SendMessage(methodName); }
        public void SendMessage(string methodName, object value) { m_gameObject.SendMessage(methodName, value); }
        public void SendMessage(string methodName, SendMessageOptions options) { m_gameObject.SendMessage(methodName, options); }
        public void SendMessage(string methodName, object value, SendMessageOptions options) { m_gameObject.SendMessage(methodName, value, options); }
        public void BroadcastMessage(string methodName, object parameter, SendMessageOptions options) { m_gameObject.BroadcastMessage(methodName, parameter, options); }

        public Animation animation { get { return m_gameObject.animation; } }
        public AudioSource audio { get { return m_gameObject.audio; } }
        public Camera camera { get { return m_gameObject.camera; } }
        public Collider collider { get { return m_gameObject.collider; } }
        public Collider2D collider2D { get { return m_gameObject.collider2D; } }
        public ConstantForce constantForce { get { return m_gameObject.constantForce; } }
        public GUIText guiText { get { return m_gameObject.guiText; } }
        public GUITexture guiTexture { get { return m_gameObject.guiTexture; } }
        public HingeJoint hingeJoint { get { return m_gameObject.hingeJoint; } }
        public Light light { get { return m_gameObject.light; } }
        public ParticleEmitter particleEmitter { get { return m_gameObject.particleEmitter; } }
        public ParticleSystem particleSystem { get { return m_gameObject.particleSystem; } }
        public Renderer renderer { get { return m_gameObject.renderer; } }
        public Rigidbody rigidbody { get { return m_gameObject.rigidbody; } }
        public Rigidbody2D rigidbody2D { get { return m_gameObject.rigidbody2D; } }

        internal override void OnDestroyObject()
        {
            Behaviour b = this as Behaviour;
            if (b != null)
                b.OnComponentDestroyed();
            if (m_gameObject != null)
                m_gameObject.RemoveComponent(this);
        }

        // a copy of this component on another object: references to engine objects are kept, lists, arrays and
        // [Serializable] objects are copied, as Unity's serialization copies them
        internal virtual Component CloneInto(GameObject owner)
        {
            Component copy = (Component)MemberwiseClone();
            CopyValues(copy, GetType(), typeof(Component), 0);
            AssignNewId(copy);
            copy.m_gameObject = owner;
            copy.m_destroyed = false;
            copy.m_destroyPending = false;
            return copy;
        }

        // nesting stops at Unity's serialization depth limit
        static void CopyValues(object target, Type type, Type stop, int depth)
        {
            for (Type t = type; t != null && t != stop && t != typeof(object); t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (!f.IsInitOnly)
                        f.SetValue(target, CopyValue(f.GetValue(target), depth));
                }
            }
        }

        static object CopyValue(object value, int depth)
        {
            if (value == null || depth > 10 || value is Object || value is string || value is Delegate || value.GetType().IsPrimitive)
                return value;
            Array array = value as Array;
            if (array != null)
            {
                Array copy = (Array)array.Clone();
                for (int i = 0; i < copy.Length; ++i)
                    copy.SetValue(CopyValue(copy.GetValue(i), depth + 1), i);
                return copy;
            }
            Type type = value.GetType();
            if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
            {
                IList list = (IList)Activator.CreateInstance(type);
                foreach (object item in (IList)value)
                    list.Add(CopyValue(item, depth + 1));
                return list;
            }
            if (!type.IsSerializable)
                return value;
            object clone = typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(value, null);
            CopyValues(clone, type, typeof(object), depth + 1);
            return clone;
        }

        protected override Object CloneObject()
        {
            GameObject copy = (GameObject)Instantiate(m_gameObject);
            int index = m_gameObject.m_components.IndexOf(this);
            return copy.m_components[index];
        }
    }

    public class Behaviour : Component
    {
        bool m_enabled = true;
        internal bool m_awoken;
        internal bool m_started;
        internal bool m_onEnableCalled;

        public bool enabled
        {
            get { return m_enabled; }
            set
            {
                if (m_enabled == value)
                    return;
                m_enabled = value;
                if (m_gameObject != null && m_gameObject.activeInHierarchy && m_awoken)
                {
                    if (value)
                        CallEnable();
                    else
                        CallDisable();
                }
            }
        }

        public bool isActiveAndEnabled
        {
            get { return m_enabled && m_gameObject != null && m_gameObject.activeInHierarchy; }
        }

        internal void HierarchyActiveChanged(bool nowActive)
        {
            if (nowActive)
            {
                if (!m_awoken)
                {
                    m_awoken = true;
                    FrameDriver.Register(this);
                    Message("Awake");
                }
                if (m_enabled && this && m_gameObject.activeInHierarchy)
                    CallEnable();
            }
            else if (m_enabled)
            {
                CallDisable();
            }
        }

        void CallEnable()
        {
            if (m_onEnableCalled)
                return;
            m_onEnableCalled = true;
            Message("OnEnable");
        }

        void CallDisable()
        {
            if (!m_onEnableCalled)
                return;
            m_onEnableCalled = false;
            Message("OnDisable");
            MonoBehaviour mb = this as MonoBehaviour;
            if (mb != null)
                mb.StopAllCoroutines();
        }

        internal void OnComponentDestroyed()
        {
            if (m_onEnableCalled)
                CallDisable();
            if (m_awoken)
                Message("OnDestroy");
            MonoBehaviour mb = this as MonoBehaviour;
            if (mb != null)
            {
                mb.StopAllCoroutines();
                mb.CancelInvoke();
            }
        }

        internal virtual void Message(string name)
        {
        }

        // a copy starts its life anew: Awake, OnEnable and Start come again
        internal override Component CloneInto(GameObject owner)
        {
            Behaviour copy = (Behaviour)base.CloneInto(owner);
            copy.m_awoken = copy.m_started = copy.m_onEnableCalled = false;
            MonoBehaviour mb = copy as MonoBehaviour;
            if (mb != null)
            {
                mb.m_coroutines = new List<Coroutine>();
                mb.m_invokes = new List<FrameDriver.InvokeCall>();
            }
            return copy;
        }
    }

    public class MonoBehaviour : Behaviour
    {
        static readonly Dictionary<Type, Dictionary<string, MethodInfo>> s_messages = new Dictionary<Type, Dictionary<string, MethodInfo>>();
        internal List<Coroutine> m_coroutines = new List<Coroutine>();
        internal List<FrameDriver.InvokeCall> m_invokes = new List<FrameDriver.InvokeCall>();

        public bool useGUILayout { get; set; }

        internal static MethodInfo FindMethod(Type type, string name)
        {
            Dictionary<string, MethodInfo> methods;
            lock (s_messages)
            {
                if (!s_messages.TryGetValue(type, out methods))
                {
                    methods = new Dictionary<string, MethodInfo>();
                    s_messages[type] = methods;
                }
                MethodInfo m;
                if (methods.TryGetValue(name, out m))
                    return m;
                m = null;
                for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
                {
                    foreach (MethodInfo candidate in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        if (candidate.Name == name && candidate.GetParameters().Length <= 1 && !candidate.IsGenericMethod)
                        {
                            m = candidate;
                            break;
                        }
                    }
                    if (m != null)
                        break;
                }
                methods[name] = m;
                return m;
            }
        }

        internal static bool HasMessage(MonoBehaviour mb, string name)
        {
            return FindMethod(mb.GetType(), name) != null;
        }

        // calls the method of that name; a returned IEnumerator runs as a coroutine, as Unity does for Start
        internal static bool CallMethod(Component target, string name, object arg)
        {
            MethodInfo m = FindMethod(target.GetType(), name);
            if (m == null)
                return false;
            object[] args = m.GetParameters().Length == 0 ? null : new object[] { arg };
            object result;
            try
            {
                result = m.Invoke(target, args);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException ?? e);
                return true;
            }
            IEnumerator routine = result as IEnumerator;
            if (routine != null)
                ((MonoBehaviour)target).StartCoroutine(routine);
            return true;
        }

        internal override void Message(string name)
        {
            CallMethod(this, name, null);
        }

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            if (routine == null)
                throw new ArgumentNullException("routine");
            Coroutine co = new Coroutine(this, routine);
            if (!isActiveAndEnabled && !(m_gameObject != null && m_gameObject.activeInHierarchy))
            {
                Debug.LogError("Coroutine couldn't be started because the game object '" + name + "' is inactive!");
                co.m_done = true;
                return co;
            }
            m_coroutines.Add(co);
            co.Step();
            return co;
        }

        public Coroutine StartCoroutine(string methodName)
        {
            return StartCoroutine(methodName, null);
        }

        public Coroutine StartCoroutine(string methodName, object value)
        {
            MethodInfo m = FindMethod(GetType(), methodName);
            if (m == null)
            {
                Debug.LogError("Coroutine '" + methodName + "' couldn't be started!");
                return null;
            }
            object[] args = m.GetParameters().Length == 0 ? null : new object[] { value };
            Coroutine co = StartCoroutine((IEnumerator)m.Invoke(this, args));
            co.m_methodName = methodName;
            return co;
        }

        public void StopCoroutine(Coroutine routine)
        {
            if (routine != null)
                routine.Stop();
        }

        public void StopCoroutine(IEnumerator routine)
        {
            foreach (Coroutine co in m_coroutines.ToArray())
            {
                if (co.m_root == routine)
                    co.Stop();
            }
        }

        public void StopCoroutine(string methodName)
        {
            foreach (Coroutine co in m_coroutines.ToArray())
            {
                if (co.m_methodName == methodName)
                    co.Stop();
            }
        }

        public void StopAllCoroutines()
        {
            foreach (Coroutine co in m_coroutines.ToArray())
                co.Stop();
            m_coroutines.Clear();
        }

        public void Invoke(string methodName, float time)
        {
            m_invokes.Add(new FrameDriver.InvokeCall(methodName, Time.time + time, -1f));
        }

        public void InvokeRepeating(string methodName, float time, float repeatRate)
        {
            m_invokes.Add(new FrameDriver.InvokeCall(methodName, Time.time + time, repeatRate));
        }

        public void CancelInvoke()
        {
            m_invokes.Clear();
        }

        public void CancelInvoke(string methodName)
        {
            m_invokes.RemoveAll(i => i.methodName == methodName);
        }

        public bool IsInvoking()
        {
            return m_invokes.Count > 0;
        }

        public bool IsInvoking(string methodName)
        {
            return m_invokes.Exists(i => i.methodName == methodName);
        }

        public static void print(object message)
        {
            Debug.Log(message);
        }
    }
}
