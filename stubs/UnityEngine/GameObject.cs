// Stand-in for Unity's engine API (UnityEngine): Unity is the host and is not rebuilt here.
// A GameObject keeps its components (a Transform first), its active state, layer and tag, and its place in the scene.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public enum PrimitiveType
    {
        Sphere = 0,
        Capsule = 1,
        Cylinder = 2,
        Cube = 3,
        Plane = 4,
        Quad = 5
    }

    public enum SendMessageOptions
    {
        RequireReceiver = 0,
        DontRequireReceiver = 1
    }

    public sealed class GameObject : Object
    {
        internal static readonly List<GameObject> s_all = new List<GameObject>();
        internal readonly List<Component> m_components = new List<Component>();
        bool m_activeSelf = true;
        bool m_isAsset;
        Transform m_transform;

        public GameObject() : this("New Game Object")
        {
        }

        public GameObject(string name)
        {
            this.name = name;
            m_transform = new Transform();
            m_transform.m_gameObject = this;
            m_components.Add(m_transform);
            s_all.Add(this);
        }

        public GameObject(string name, params Type[] components) : this(name)
        {
            foreach (Type t in components)
                AddComponent(t);
        }

        public Transform transform { get { return m_transform; } }
        public GameObject gameObject { get { return this; } }
        public int layer { get; set; }
        public bool isStatic { get; set; }

        string m_tag = "Untagged";
        public string tag
        {
            get { return m_tag; }
            set { m_tag = value; }
        }

        public bool activeSelf { get { return m_activeSelf; } }

        public bool activeInHierarchy
        {
            get
            {
                if (!m_activeSelf || m_destroyed || m_isAsset)
                    return false;
                Transform parent = m_transform.parent;
                return ReferenceEquals(parent, null) || parent.gameObject.activeInHierarchy;
            }
        }

        public bool active
        {
            get { return activeInHierarchy; }
            set { SetActive(value); }
        }

        public void SetActive(bool value)
        {
            if (m_activeSelf == value)
                return;
            bool before = activeInHierarchy;
            m_activeSelf = value;
            bool after = activeInHierarchy;
            if (before != after)
                PropagateActive(after);
        }

        // Awake/OnEnable when an object becomes active in the hierarchy, OnDisable when it stops being
        internal void PropagateActive(bool nowActive)
        {
            foreach (Component c in m_components.ToArray())
            {
                Behaviour b = c as Behaviour;
                if (b != null)
                    b.HierarchyActiveChanged(nowActive);
            }
            foreach (Transform child in m_transform.m_children.ToArray())
            {
                if (child.gameObject.m_activeSelf)
                    child.gameObject.PropagateActive(nowActive);
            }
        }

        public bool CompareTag(string tag)
        {
            return m_tag == tag;
        }

        public Component AddComponent(Type componentType)
        {
            if (componentType == typeof(Transform))
                return m_transform;
            Component c = (Component)Activator.CreateInstance(componentType, true);
            c.m_gameObject = this;
            m_components.Add(c);
            Behaviour b = c as Behaviour;
            if (b != null && activeInHierarchy)
                b.HierarchyActiveChanged(true);
            return c;
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        public Component AddComponent(string className)
        {
            Type t = FindType(className);
            return t == null ? null : AddComponent(t);
        }

        internal static Type FindType(string typeName)
        {
            Type t = Type.GetType(typeName);
            if (t != null)
                return t;
            foreach (Assembly asm in AppDomain.CurrentDomain.GetAssemblies())
            {
                t = asm.GetType(typeName) ?? asm.GetType("UnityEngine." + typeName);
                if (t != null)
                    return t;
            }
            return null;
        }

        public Component GetComponent(Type type)
        {
            if (type == null)
                return null;
            foreach (Component c in m_components)
            {
                if (type.IsInstanceOfType(c) && c)
                    return c;
            }
            return null;
        }

        public T GetComponent<T>()
        {
            foreach (Component c in m_components)
            {
                if (c is T && c)
                    return (T)(object)c;
            }
            return default(T);
        }

        public Component GetComponent(string type)
        {
            foreach (Component c in m_components)
            {
                if (c && (c.GetType().Name == type || c.GetType().FullName == type))
                    return c;
            }
            return null;
        }

        public Component[] GetComponents(Type type)
        {
            List<Component> found = new List<Component>();
            foreach (Component c in m_components)
            {
                if (type.IsInstanceOfType(c) && c)
                    found.Add(c);
            }
            return found.ToArray();
        }

        public T[] GetComponents<T>()
        {
            List<T> found = new List<T>();
            foreach (Component c in m_components)
            {
                if (c is T && c)
                    found.Add((T)(object)c);
            }
            return found.ToArray();
        }

        public Component GetComponentInChildren(Type type)
        {
            Component[] found = GetComponentsInChildren(type, false);
            return found.Length > 0 ? found[0] : null;
        }

        public T GetComponentInChildren<T>()
        {
            T[] found = GetComponentsInChildren<T>(false);
            return found.Length > 0 ? found[0] : default(T);
        }

        public Component GetComponentInParent(Type type)
        {
            for (Transform t = m_transform; !ReferenceEquals(t, null); t = t.parent)
            {
                Component c = t.gameObject.GetComponent(type);
                if (c != null && t.gameObject.activeInHierarchy)
                    return c;
            }
            return null;
        }

        public T GetComponentInParent<T>()
        {
            return (T)(object)GetComponentInParent(typeof(T));
        }

        public Component[] GetComponentsInChildren(Type type)
        {
            return GetComponentsInChildren(type, false);
        }

        public Component[] GetComponentsInChildren(Type type, bool includeInactive)
        {
            List<Component> found = new List<Component>();
            CollectInChildren(type, includeInactive, found);
            return found.ToArray();
        }

        public T[] GetComponentsInChildren<T>()
        {
            return GetComponentsInChildren<T>(false);
        }

        public T[] GetComponentsInChildren<T>(bool includeInactive)
        {
            List<Component> found = new List<Component>();
            CollectInChildren(typeof(T), includeInactive, found);
            T[] result = new T[found.Count];
            for (int i = 0; i < result.Length; ++i)
                result[i] = (T)(object)found[i];
            return result;
        }

        void CollectInChildren(Type type, bool includeInactive, List<Component> found)
        {
            if (!includeInactive && !activeInHierarchy)
                return;
            foreach (Component c in m_components)
            {
                if (type.IsInstanceOfType(c) && c)
                    found.Add(c);
            }
            foreach (Transform child in m_transform.m_children)
                child.gameObject.CollectInChildren(type, includeInactive, found);
        }

        public void SendMessage(string methodName)
        {
            SendMessage(methodName, null, SendMessageOptions.RequireReceiver);
        }

        public void SendMessage(string methodName, object value)
        {
            SendMessage(methodName, value, SendMessageOptions.RequireReceiver);
        }

        public void SendMessage(string methodName, SendMessageOptions options)
        {
            SendMessage(methodName, null, options);
        }

        // calls methodName on every MonoBehaviour of this object that has it
        public void SendMessage(string methodName, object value, SendMessageOptions options)
        {
            bool received = false;
            foreach (Component c in m_components.ToArray())
            {
                if (!(c is MonoBehaviour) || !c)
                    continue;
                if (MonoBehaviour.CallMethod(c, methodName, value))
                    received = true;
            }
            if (!received && options == SendMessageOptions.RequireReceiver)
                Debug.LogError("SendMessage " + methodName + " has no receiver!");
        }

        public void BroadcastMessage(string methodName, object parameter, SendMessageOptions options)
        {
            SendMessage(methodName, parameter, SendMessageOptions.DontRequireReceiver);
            foreach (Transform child in m_transform.m_children.ToArray())
                child.gameObject.BroadcastMessage(methodName, parameter, options);
        }

        public void SampleAnimation(AnimationClip clip, float time)
        {
            clip.SampleAnimation(this, time);
        }

        public static GameObject Find(string name)
        {
            if (string.IsNullOrEmpty(name))
                return null;
            if (name.IndexOf('/') >= 0)
            {
                string path = name.TrimStart('/');
                string rootName = path.Split('/')[0];
                foreach (GameObject go in s_all)
                {
                    if (go.activeInHierarchy && ReferenceEquals(go.transform.parent, null) && go.name == rootName)
                    {
                        Transform t = path.Length == rootName.Length ? go.transform : go.transform.Find(path.Substring(rootName.Length + 1));
                        if (t != null && t.gameObject.activeInHierarchy)
                            return t.gameObject;
                    }
                }
                return null;
            }
            foreach (GameObject go in s_all)
            {
                if (go.name == name && go.activeInHierarchy)
                    return go;
            }
            return null;
        }

        public static GameObject FindWithTag(string tag)
        {
            foreach (GameObject go in s_all)
            {
                if (go.m_tag == tag && go.activeInHierarchy)
                    return go;
            }
            return null;
        }

        public static GameObject FindGameObjectWithTag(string tag)
        {
            return FindWithTag(tag);
        }

        public static GameObject[] FindGameObjectsWithTag(string tag)
        {
            return s_all.FindAll(go => go.m_tag == tag && go.activeInHierarchy).ToArray();
        }

        public static GameObject CreatePrimitive(PrimitiveType type)
        {
            GameObject go = new GameObject(type.ToString());
            go.AddComponent<MeshFilter>().sharedMesh = new Mesh();
            go.AddComponent<MeshRenderer>();
            if (type == PrimitiveType.Sphere)
                go.AddComponent<SphereCollider>();
            else if (type == PrimitiveType.Capsule)
                go.AddComponent<CapsuleCollider>();
            else if (type == PrimitiveType.Plane || type == PrimitiveType.Quad)
                go.AddComponent<MeshCollider>();
            else
                go.AddComponent<BoxCollider>();
            return go;
        }

        // the components of the old API that GameObject and Component hand out as properties
        public Animation animation { get { return GetComponent<Animation>(); } }
        public AudioSource audio { get { return GetComponent<AudioSource>(); } }
        public Camera camera { get { return GetComponent<Camera>(); } }
        public Collider collider { get { return GetComponent<Collider>(); } }
        public Collider2D collider2D { get { return GetComponent<Collider2D>(); } }
        public ConstantForce constantForce { get { return GetComponent<ConstantForce>(); } }
        public GUIText guiText { get { return GetComponent<GUIText>(); } }
        public GUITexture guiTexture { get { return GetComponent<GUITexture>(); } }
        public HingeJoint hingeJoint { get { return GetComponent<HingeJoint>(); } }
        public Light light { get { return GetComponent<Light>(); } }
        public ParticleEmitter particleEmitter { get { return GetComponent<ParticleEmitter>(); } }
        public ParticleSystem particleSystem { get { return GetComponent<ParticleSystem>(); } }
        public Renderer renderer { get { return GetComponent<Renderer>(); } }
        public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
        public Rigidbody2D rigidbody2D { get { return GetComponent<Rigidbody2D>(); } }

        internal override void OnDestroyObject()
        {
            if (activeInHierarchy)
                PropagateActive(false);
            foreach (Transform child in m_transform.m_children.ToArray())
                child.gameObject.DestroyNow();
            foreach (Component c in m_components.ToArray())
                c.DestroyNow();
            m_transform.DetachFromParent();
            s_all.Remove(this);
        }

        // a loaded prefab: a template outside the scene, which Instantiate copies into it
        internal static GameObject CreateAsset(string name)
        {
            GameObject go = new GameObject(name);
            go.m_isAsset = true;
            s_all.Remove(go);
            return go;
        }

        internal void RemoveComponent(Component c)
        {
            m_components.Remove(c);
        }

        protected override Object CloneObject()
        {
            return CloneHierarchy(null);
        }

        GameObject CloneHierarchy(Transform parent)
        {
            GameObject copy = new GameObject(ReferenceEquals(parent, null) ? name + "(Clone)" : name);
            copy.m_activeSelf = false;
            copy.layer = layer;
            copy.m_tag = m_tag;
            copy.isStatic = isStatic;
            copy.m_transform.CopyLocalFrom(m_transform);
            if (!ReferenceEquals(parent, null))
                copy.m_transform.SetParent(parent, false);
            foreach (Component c in m_components)
            {
                if (c is Transform || !c)
                    continue;
                Component cc = c.CloneInto(copy);
                copy.m_components.Add(cc);
            }
            foreach (Transform child in m_transform.m_children)
                child.gameObject.CloneHierarchy(copy.m_transform);
            copy.m_activeSelf = m_activeSelf;
            if (ReferenceEquals(parent, null) && copy.activeInHierarchy)
                copy.PropagateActive(true);
            return copy;
        }
    }
}
