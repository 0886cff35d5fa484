// Stand-in for Unity's engine API (UnityEngine): Unity is the host and is not rebuilt here.
// Object keeps its name and identity; Destroy takes effect at the end of the frame, as in Unity,
// after which the object compares equal to null.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Object
    {
        static int s_nextId = 1;
        readonly int m_id = s_nextId++;
        string m_name = string.Empty;
        internal bool m_destroyed;
        internal bool m_destroyPending;

        public virtual string name
        {
            get { return m_name; }
            set { m_name = value; }
        }

        public HideFlags hideFlags { get; set; }

        public int GetInstanceID()
        {
            return m_id;
        }

        public override int GetHashCode()
        {
            return m_id;
        }

        public override bool Equals(object other)
        {
            Object o = other as Object;
            if (o == null && other != null && !(other is Object))
                return false;
            return this == o;
        }

        public override string ToString()
        {
            return name + " (" + GetType().FullName + ")";
        }

        static bool IsAlive(Object o)
        {
            return !ReferenceEquals(o, null) && !o.m_destroyed;
        }

        public static bool operator ==(Object x, Object y)
        {
            bool xa = IsAlive(x), ya = IsAlive(y);
            if (!xa || !ya)
                return xa == ya;
            return ReferenceEquals(x, y);
        }

        public static bool operator !=(Object x, Object y)
        {
            return !(x == y);
        }

        public static implicit operator bool(Object exists)
        {
            return IsAlive(exists);
        }

        // called once when the object is really destroyed
        internal virtual void OnDestroyObject()
        {
        }

        internal void DestroyNow()
        {
            if (m_destroyed)
                return;
            OnDestroyObject();
            m_destroyed = true;
        }

        public static void Destroy(Object obj)
        {
            Destroy(obj, 0f);
        }

        public static void Destroy(Object obj, float t)
        {
            if (!IsAlive(obj) || obj.m_destroyPending)
                return;
            obj.m_destroyPending = true;
            FrameDriver.ScheduleDestroy(obj, Time.time + t);
        }

        public static void DestroyImmediate(Object obj)
        {
            if (IsAlive(obj))
                obj.DestroyNow();
        }

        public static void DestroyImmediate(Object obj, bool allowDestroyingAssets)
        {
            DestroyImmediate(obj);
        }

        public static void DontDestroyOnLoad(Object target)
        {
        }

        protected virtual Object CloneObject()
        {
            Object copy = (Object)MemberwiseClone();
            return copy;
        }

        internal static void AssignNewId(Object copy)
        {
            typeof(Object).GetField("m_id", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance)
                .SetValue(copy, s_nextId++);
        }

        public static Object Instantiate(Object original)
        {
            if (!IsAlive(original))
                throw new ArgumentException("The Object you want to instantiate is null.");
            Object copy = original.CloneObject();
            if (!(original is GameObject) && !(original is Component))
            {
                AssignNewId(copy);
                copy.name = original.name + "(Clone)";
            }
            return copy;
        }

        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            Object copy = Instantiate(original);
            GameObject go = copy as GameObject;
            if (go == null && copy is Component)
                go = ((Component)copy).gameObject;
            if (go != null)
            {
                go.transform.position = position;
                go.transform.rotation = rotation;
            }
            return copy;
        }

        public static T Instantiate<T>(T original) where T : Object
        {
            return (T)Instantiate((Object)original);
        }

        public static Object FindObjectOfType(Type type)
        {
            foreach (Object o in FindObjectsOfType(type))
                return o;
            return null;
        }

        public static T FindObjectOfType<T>() where T : Object
        {
            return (T)FindObjectOfType(typeof(T));
        }

        public static Object[] FindObjectsOfType(Type type)
        {
            List<Object> found = new List<Object>();
            foreach (GameObject go in GameObject.s_all)
            {
                if (!go.activeInHierarchy)
                    continue;
                if (type.IsInstanceOfType(go))
                    found.Add(go);
                foreach (Component c in go.m_components)
                {
                    if (type.IsInstanceOfType(c) && c)
                        found.Add(c);
                }
            }
            // as in Unity, the array's element type is the type asked for
            Object[] result = (Object[])Array.CreateInstance(type, found.Count);
            found.CopyTo(result);
            return result;
        }
    }

    [Flags]
    public enum HideFlags
    {
        None = 0,
        HideInHierarchy = 1,
        HideInInspector = 2,
        DontSaveInEditor = 4,
        NotEditable = 8,
        DontSaveInBuild = 16,
        DontUnloadUnusedAsset = 32,
        DontSave = 52,
        HideAndDontSave = 61
    }
}
