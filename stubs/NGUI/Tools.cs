// Stand-in for NGUI (Tasharen's UI library for Unity): called members only, written from this game's callers.
// NGUITools, NGUIMath, BetterList, ByteReader, PropertyReference, PropertyBinding, RealTime.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Text;
using UnityEngine;
using Object = UnityEngine.Object;

public static class NGUITools
{
    static readonly System.Random s_random = new System.Random();
    public static bool mGlobalSoundToggle = true;
    public static float soundVolume { get; set; } = 1f;
    public static bool fileAccess { get { return true; } }
    public static string clipboard { get; set; } = "";
    public static Vector2 screenSize { get { return new Vector2(Screen.width, Screen.height); } }

    // a sound is not played here: the clip goes to an AudioSource on the listener-less host, as NGUI hands it back
    public static AudioSource PlaySound(AudioClip clip) { return PlaySound(clip, 1f, 1f); }
    public static AudioSource PlaySound(AudioClip clip, float volume) { return PlaySound(clip, volume, 1f); }
    public static AudioSource PlaySound(AudioClip clip, float volume, float pitch)
    {
        volume *= soundVolume;
        if (clip == null || volume <= 0.01f || !mGlobalSoundToggle)
            return null;
        Camera cam = Camera.main;
        GameObject host = cam != null ? cam.gameObject : null;
        if (host == null)
            return null;
        AudioSource source = host.GetComponent<AudioSource>();
        if (source == null)
            source = host.AddComponent<AudioSource>();
        source.pitch = pitch;
        source.PlayOneShot(clip, volume);
        return source;
    }

    public static int RandomRange(int min, int max)
    {
        if (min == max)
            return min;
        return s_random.Next(min, max + 1);
    }

    public static string GetHierarchy(GameObject obj)
    {
        if (obj == null)
            return "";
        string path = obj.name;
        for (Transform t = obj.transform.parent; t != null; t = t.parent)
            path = t.name + "\\" + path;
        return path;
    }

    public static Camera FindCameraForLayer(int layer)
    {
        int mask = 1 << layer;
        for (int i = 0; i < UICamera.list.size; ++i)
        {
            Camera cam = UICamera.list[i].cachedCamera;
            if (cam != null && (cam.cullingMask & mask) != 0)
                return cam;
        }
        Camera main = Camera.main;
        if (main != null && (main.cullingMask & mask) != 0)
            return main;
        foreach (Camera cam in Camera.allCameras)
        {
            if ((cam.cullingMask & mask) != 0)
                return cam;
        }
        return null;
    }

    public static void AddWidgetCollider(GameObject go) { AddWidgetCollider(go, false); }

    public static void AddWidgetCollider(GameObject go, bool considerInactive)
    {
        if (go == null)
            return;
        BoxCollider box = go.GetComponent<BoxCollider>();
        if (box == null)
            box = go.AddComponent<BoxCollider>();
        UpdateWidgetCollider(box, considerInactive);
    }

    public static void UpdateWidgetCollider(GameObject go) { UpdateWidgetCollider(go, false); }

    public static void UpdateWidgetCollider(GameObject go, bool considerInactive)
    {
        if (go == null)
            return;
        BoxCollider box = go.GetComponent<BoxCollider>();
        if (box != null)
            UpdateWidgetCollider(box, considerInactive);
    }

    public static void UpdateWidgetCollider(BoxCollider box, bool considerInactive)
    {
        if (box == null)
            return;
        UIWidget w = box.GetComponent<UIWidget>();
        if (w != null)
        {
            Vector4 dr = w.drawingDimensions;
            box.center = new Vector3((dr.x + dr.z) * 0.5f, (dr.y + dr.w) * 0.5f, 0f);
            box.size = new Vector3(dr.z - dr.x, dr.w - dr.y, 0f);
        }
        else
        {
            Bounds b = NGUIMath.CalculateRelativeWidgetBounds(box.transform, box.transform, considerInactive);
            box.center = b.center;
            box.size = new Vector3(b.size.x, b.size.y, 0f);
        }
    }

    public static void UpdateWidgetCollider(BoxCollider2D box, bool considerInactive)
    {
        if (box == null)
            return;
        Bounds b = NGUIMath.CalculateRelativeWidgetBounds(box.transform, box.transform, considerInactive);
        box.center = new Vector2(b.center.x, b.center.y);
        box.size = new Vector2(b.size.x, b.size.y);
    }

    public static string GetTypeName(Object obj)
    {
        if (obj == null)
            return "Null";
        string s = obj.GetType().ToString();
        if (s.StartsWith("UI"))
            s = s.Substring(2);
        else if (s.StartsWith("UnityEngine."))
            s = s.Substring(12);
        return s;
    }

    public static int CalculateRaycastDepth(GameObject go)
    {
        UIWidget w = go.GetComponent<UIWidget>();
        if (w != null)
            return w.raycastDepth;
        UIWidget[] widgets = go.GetComponentsInChildren<UIWidget>();
        if (widgets.Length == 0)
            return 0;
        int depth = int.MaxValue;
        foreach (UIWidget c in widgets)
        {
            if (c.enabled)
                depth = Math.Min(depth, c.raycastDepth);
        }
        return depth;
    }

    public static int CalculateNextDepth(GameObject go) { return CalculateNextDepth(go, false); }

    public static int CalculateNextDepth(GameObject go, bool ignoreChildrenWithColliders)
    {
        int depth = -1;
        foreach (UIWidget w in go.GetComponentsInChildren<UIWidget>())
        {
            if (ignoreChildrenWithColliders && w.GetComponent<Collider>() != null)
                continue;
            depth = Math.Max(depth, w.depth);
        }
        return depth + 1;
    }

    // raises the depth of the panel (or, without one, of the widgets) under go by adjustment
    public static int AdjustDepth(GameObject go, int adjustment)
    {
        if (go == null)
            return 0;
        UIPanel panel = go.GetComponent<UIPanel>();
        if (panel != null)
        {
            foreach (UIPanel p in go.GetComponentsInChildren<UIPanel>(true))
                p.depth = p.depth + adjustment;
            return 1;
        }
        foreach (UIWidget w in go.GetComponentsInChildren<UIWidget>(true))
            w.depth = w.depth + adjustment;
        return 2;
    }

    public static void BringForward(GameObject go)
    {
        int val = AdjustDepth(go, 1000);
        if (val == 1)
            NormalizePanelDepths();
        else if (val == 2)
            NormalizeWidgetDepths();
    }

    public static void PushBack(GameObject go)
    {
        int val = AdjustDepth(go, -1000);
        if (val == 1)
            NormalizePanelDepths();
        else if (val == 2)
            NormalizeWidgetDepths();
    }

    public static void NormalizeDepths()
    {
        NormalizeWidgetDepths();
        NormalizePanelDepths();
    }

    // renumbers depths 0, 1, 2 ... in their order, equal depths staying equal
    public static void NormalizeWidgetDepths()
    {
        List<UIWidget> list = new List<UIWidget>((UIWidget[])Object.FindObjectsOfType(typeof(UIWidget)));
        list.Sort((a, b) => a.depth.CompareTo(b.depth));
        int start = 0;
        int current = list.Count > 0 ? list[0].depth : 0;
        foreach (UIWidget w in list)
        {
            if (w.depth != current)
            {
                current = w.depth;
                ++start;
            }
            w.depth = start;
        }
    }

    public static void NormalizePanelDepths()
    {
        List<UIPanel> list = new List<UIPanel>(UIPanel.list);
        list.Sort((a, b) => a.depth.CompareTo(b.depth));
        int start = 0;
        int current = list.Count > 0 ? list[0].depth : 0;
        foreach (UIPanel p in list)
        {
            if (p.depth != current)
            {
                current = p.depth;
                ++start;
            }
            p.depth = start;
        }
    }

    public static UIPanel CreateUI(bool advanced3D) { return CreateUI(null, advanced3D, -1); }
    public static UIPanel CreateUI(bool advanced3D, int layer) { return CreateUI(null, advanced3D, layer); }

    public static UIPanel CreateUI(Transform trans, bool advanced3D, int layer)
    {
        UIRoot root = trans != null ? FindInParents<UIRoot>(trans.gameObject) : null;
        if (root == null && UIRoot.list.Count > 0)
            root = UIRoot.list[0];
        if (root == null)
        {
            GameObject go = new GameObject(advanced3D ? "UI Root (3D)" : "UI Root");
            if (layer >= 0)
                go.layer = layer;
            root = go.AddComponent<UIRoot>();
            GameObject camGo = AddChild(go);
            camGo.name = "Camera";
            camGo.layer = go.layer;
            Camera cam = camGo.AddComponent<Camera>();
            cam.orthographic = !advanced3D;
            cam.cullingMask = 1 << go.layer;
            camGo.AddComponent<UICamera>();
        }
        UIPanel panel = root.GetComponent<UIPanel>();
        if (panel == null)
            panel = root.gameObject.AddComponent<UIPanel>();
        if (trans != null)
        {
            Transform t = trans;
            while (t.parent != null && t.parent != root.transform)
                t = t.parent;
            if (t != root.transform)
            {
                t.parent = root.transform;
                t.gameObject.layer = root.gameObject.layer;
            }
        }
        return panel;
    }

    public static void SetChildLayer(Transform t, int layer)
    {
        for (int i = 0; i < t.childCount; ++i)
        {
            Transform child = t.GetChild(i);
            child.gameObject.layer = layer;
            SetChildLayer(child, layer);
        }
    }

    public static GameObject AddChild(GameObject parent) { return AddChild(parent, true); }

    public static GameObject AddChild(GameObject parent, bool undo)
    {
        GameObject go = new GameObject();
        if (parent != null)
        {
            Transform t = go.transform;
            t.parent = parent.transform;
            t.localPosition = Vector3.zero;
            t.localRotation = Quaternion.identity;
            t.localScale = Vector3.one;
            go.layer = parent.layer;
        }
        return go;
    }

    public static GameObject AddChild(GameObject parent, GameObject prefab)
    {
        GameObject go = (GameObject)Object.Instantiate(prefab);
        if (go != null && parent != null)
        {
            Transform t = go.transform;
            t.parent = parent.transform;
            t.localPosition = Vector3.zero;
            t.localRotation = Quaternion.identity;
            t.localScale = Vector3.one;
            go.layer = parent.layer;
        }
        return go;
    }

    public static T AddChild<T>(GameObject parent) where T : Component
    {
        GameObject go = AddChild(parent);
        go.name = typeof(T).Name;
        return go.AddComponent<T>();
    }

    // a widget on a new child, one depth above what the parent already holds
    public static T AddWidget<T>(GameObject go) where T : UIWidget
    {
        int depth = CalculateNextDepth(go);
        T widget = AddChild<T>(go);
        widget.width = 100;
        widget.height = 100;
        widget.depth = depth;
        return widget;
    }

    public static UISprite AddSprite(GameObject go, UIAtlas atlas, string spriteName)
    {
        UISpriteData sp = atlas != null ? atlas.GetSprite(spriteName) : null;
        UISprite sprite = AddWidget<UISprite>(go);
        sprite.type = (sp == null || !sp.hasBorder) ? UISprite.Type.Simple : UISprite.Type.Sliced;
        sprite.atlas = atlas;
        sprite.spriteName = spriteName;
        return sprite;
    }

    public static GameObject GetRoot(GameObject go)
    {
        if (go == null)
            return null;
        Transform t = go.transform;
        while (t.parent != null)
            t = t.parent;
        return t.gameObject;
    }

    public static T FindInParents<T>(GameObject go) where T : Component
    {
        if (go == null)
            return null;
        for (Transform t = go.transform; t != null; t = t.parent)
        {
            T comp = t.GetComponent<T>();
            if (comp != null)
                return comp;
        }
        return null;
    }

    public static T FindInParents<T>(Transform trans) where T : Component
    {
        return trans == null ? null : FindInParents<T>(trans.gameObject);
    }

    public static void Destroy(Object obj)
    {
        if (obj == null)
            return;
        GameObject go = obj as GameObject;
        if (go != null)
            go.transform.parent = null;
        Object.Destroy(obj);
    }

    public static void DestroyImmediate(Object obj)
    {
        if (obj != null)
            Object.DestroyImmediate(obj);
    }

    public static void Broadcast(string funcName) { Broadcast(funcName, null); }

    public static void Broadcast(string funcName, object param)
    {
        foreach (GameObject go in (GameObject[])Object.FindObjectsOfType(typeof(GameObject)))
        {
            if (go.transform.parent == null)
                go.BroadcastMessage(funcName, param, SendMessageOptions.DontRequireReceiver);
        }
    }

    public static bool IsChild(Transform parent, Transform child)
    {
        if (parent == null || child == null)
            return false;
        for (Transform t = child; t != null; t = t.parent)
        {
            if (t == parent)
                return true;
        }
        return false;
    }

    public static void SetActive(GameObject go, bool state) { SetActive(go, state, true); }

    public static void SetActive(GameObject go, bool state, bool compatibilityMode)
    {
        if (go == null)
            return;
        go.SetActive(state);
        if (state)
            CallCreatePanel(go.transform);
    }

    static void CallCreatePanel(Transform t)
    {
        UIWidget w = t.GetComponent<UIWidget>();
        if (w != null)
            w.CreatePanel();
        for (int i = 0; i < t.childCount; ++i)
            CallCreatePanel(t.GetChild(i));
    }

    public static void SetActiveChildren(GameObject go, bool state)
    {
        Transform t = go.transform;
        for (int i = 0; i < t.childCount; ++i)
            SetActive(t.GetChild(i).gameObject, state);
    }

    public static bool GetActive(Behaviour mb) { return mb != null && mb.enabled && mb.gameObject.activeInHierarchy; }
    public static bool GetActive(GameObject go) { return go != null && go.activeInHierarchy; }

    public static void SetActiveSelf(GameObject go, bool state) { go.SetActive(state); }

    public static void SetLayer(GameObject go, int layer)
    {
        go.layer = layer;
        Transform t = go.transform;
        for (int i = 0; i < t.childCount; ++i)
            SetLayer(t.GetChild(i).gameObject, layer);
    }

    public static Vector3 Round(Vector3 v)
    {
        return new Vector3(Mathf.Round(v.x), Mathf.Round(v.y), Mathf.Round(v.z));
    }

    public static void MakePixelPerfect(Transform t)
    {
        UIWidget w = t.GetComponent<UIWidget>();
        if (w != null)
            w.MakePixelPerfect();
        for (int i = 0; i < t.childCount; ++i)
            MakePixelPerfect(t.GetChild(i));
    }

    static string FilePath(string fileName)
    {
        return Path.Combine(Application.persistentDataPath, fileName);
    }

    public static bool Save(string fileName, byte[] bytes)
    {
        try
        {
            string path = FilePath(fileName);
            if (bytes == null)
            {
                if (File.Exists(path))
                    File.Delete(path);
                return true;
            }
            File.WriteAllBytes(path, bytes);
            return true;
        }
        catch (Exception e)
        {
            Debug.LogError(e.Message);
            return false;
        }
    }

    public static bool Save(string fileName, string text)
    {
        return Save(fileName, text == null ? null : Encoding.UTF8.GetBytes(text));
    }

    public static byte[] Load(string fileName)
    {
        string path = FilePath(fileName);
        return File.Exists(path) ? File.ReadAllBytes(path) : null;
    }

    public static Color ApplyPMA(Color c)
    {
        if (c.a != 1f)
        {
            c.r *= c.a;
            c.g *= c.a;
            c.b *= c.a;
        }
        return c;
    }

    public static void MarkParentAsChanged(GameObject go)
    {
        foreach (UIRect rect in go.GetComponentsInChildren<UIRect>())
            rect.ParentHasChanged();
    }

    // the sides (left, top, right, bottom) and corners (bottom-left, top-left, top-right, bottom-right) of what a
    // camera sees at a depth, from its size, aspect and transform
    static Vector3[] CameraPoints(Camera cam, float depth, Transform relativeTo, bool sides)
    {
        if (cam == null)
            return new Vector3[4];
        float halfH, halfW;
        if (cam.orthographic)
        {
            halfH = cam.orthographicSize;
        }
        else
        {
            halfH = Mathf.Tan(cam.fieldOfView * 0.5f * Mathf.Deg2Rad) * depth;
        }
        halfW = halfH * (cam.aspect > 0f ? cam.aspect : 1f);
        Vector3[] p = new Vector3[4];
        if (sides)
        {
            p[0] = new Vector3(-halfW, 0f, depth);
            p[1] = new Vector3(0f, halfH, depth);
            p[2] = new Vector3(halfW, 0f, depth);
            p[3] = new Vector3(0f, -halfH, depth);
        }
        else
        {
            p[0] = new Vector3(-halfW, -halfH, depth);
            p[1] = new Vector3(-halfW, halfH, depth);
            p[2] = new Vector3(halfW, halfH, depth);
            p[3] = new Vector3(halfW, -halfH, depth);
        }
        Transform ct = cam.transform;
        for (int i = 0; i < 4; ++i)
        {
            p[i] = ct.TransformPoint(p[i]);
            if (relativeTo != null)
                p[i] = relativeTo.InverseTransformPoint(p[i]);
        }
        return p;
    }

    static float MidDepth(Camera cam) { return cam == null ? 0f : Mathf.Lerp(cam.nearClipPlane, cam.farClipPlane, 0.5f); }

    public static Vector3[] GetSides(Camera cam) { return CameraPoints(cam, MidDepth(cam), null, true); }
    public static Vector3[] GetSides(Camera cam, float depth) { return CameraPoints(cam, depth, null, true); }
    public static Vector3[] GetSides(Camera cam, Transform relativeTo) { return CameraPoints(cam, MidDepth(cam), relativeTo, true); }
    public static Vector3[] GetSides(Camera cam, float depth, Transform relativeTo) { return CameraPoints(cam, depth, relativeTo, true); }
    public static Vector3[] GetWorldCorners(Camera cam) { return CameraPoints(cam, MidDepth(cam), null, false); }
    public static Vector3[] GetWorldCorners(Camera cam, float depth) { return CameraPoints(cam, depth, null, false); }
    public static Vector3[] GetWorldCorners(Camera cam, Transform relativeTo) { return CameraPoints(cam, MidDepth(cam), relativeTo, false); }
    public static Vector3[] GetWorldCorners(Camera cam, float depth, Transform relativeTo) { return CameraPoints(cam, depth, relativeTo, false); }

    public static string GetFuncName(object obj, string method)
    {
        if (obj == null)
            return "<null>";
        string type = obj.GetType().ToString();
        int period = type.LastIndexOf('/');
        if (period > 0)
            type = type.Substring(period + 1);
        return string.IsNullOrEmpty(method) ? type : type + "/" + method;
    }

    public static void ImmediatelyCreateDrawCalls(GameObject root)
    {
        foreach (UIPanel panel in root.GetComponentsInChildren<UIPanel>())
            panel.Refresh();
    }
}

public static class NGUIMath
{
    // the bounds of every widget under content, in the space of relativeTo, from each widget's corners
    public static Bounds CalculateRelativeWidgetBounds(Transform relativeTo, Transform content, bool considerInactive)
    {
        if (content == null || relativeTo == null)
            return new Bounds(Vector3.zero, Vector3.zero);
        bool any = false;
        Vector3 min = new Vector3(float.MaxValue, float.MaxValue, float.MaxValue);
        Vector3 max = new Vector3(float.MinValue, float.MinValue, float.MinValue);
        foreach (UIWidget w in content.GetComponentsInChildren<UIWidget>(considerInactive))
        {
            if (!considerInactive && !w.enabled)
                continue;
            foreach (Vector3 corner in w.worldCorners)
            {
                Vector3 v = relativeTo.InverseTransformPoint(corner);
                min = Vector3.Min(min, v);
                max = Vector3.Max(max, v);
                any = true;
            }
        }
        if (!any)
            return new Bounds(Vector3.zero, Vector3.zero);
        Bounds b = new Bounds(min, Vector3.zero);
        b.Encapsulate(max);
        return b;
    }

    public static Bounds CalculateRelativeWidgetBounds(Transform relativeTo, Transform content)
    {
        return CalculateRelativeWidgetBounds(relativeTo, content, false);
    }

    public static Bounds CalculateRelativeWidgetBounds(Transform trans)
    {
        return CalculateRelativeWidgetBounds(trans, trans, false);
    }

    // the share of the way a spring covers in deltaTime: NGUI's per-millisecond lerp in closed form
    public static float SpringLerp(float strength, float deltaTime)
    {
        if (deltaTime > 1f)
            deltaTime = 1f;
        int ms = Mathf.RoundToInt(deltaTime * 1000f);
        float step = Mathf.Clamp01(0.001f * strength);
        return 1f - (float)Math.Pow(1f - step, ms);
    }

    public static Vector3 SpringLerp(Vector3 from, Vector3 to, float strength, float deltaTime)
    {
        return Vector3.Lerp(from, to, SpringLerp(strength, deltaTime));
    }

    public static Vector2 SpringLerp(Vector2 from, Vector2 to, float strength, float deltaTime)
    {
        return Vector2.Lerp(from, to, SpringLerp(strength, deltaTime));
    }
}

public class BetterList<T> : IEnumerable<T>
{
    public T[] buffer;
    public int size;

    public T this[int i]
    {
        get { return buffer[i]; }
        set { buffer[i] = value; }
    }

    public void Add(T item)
    {
        if (buffer == null || size == buffer.Length)
            Array.Resize(ref buffer, Math.Max(size * 2, 32));
        buffer[size++] = item;
    }

    public void Insert(int index, T item)
    {
        Add(item);
        for (int i = size - 1; i > index; --i)
            buffer[i] = buffer[i - 1];
        buffer[index] = item;
    }

    public bool Contains(T item) { return IndexOf(item) >= 0; }
    public int IndexOf(T item) { return buffer == null ? -1 : Array.IndexOf(buffer, item, 0, size); }

    public bool Remove(T item)
    {
        int i = IndexOf(item);
        if (i < 0)
            return false;
        RemoveAt(i);
        return true;
    }

    public void RemoveAt(int index)
    {
        --size;
        for (int i = index; i < size; ++i)
            buffer[i] = buffer[i + 1];
        buffer[size] = default(T);
    }

    public void Clear() { size = 0; if (buffer != null) Array.Clear(buffer, 0, buffer.Length); }
    public void Release() { size = 0; buffer = null; }

    public T[] ToArray()
    {
        T[] a = new T[size];
        if (size > 0)
            Array.Copy(buffer, a, size);
        return a;
    }

    public void Sort(Comparison<T> comparer)
    {
        if (size > 0)
            Array.Sort(buffer, 0, size, Comparer<T>.Create(comparer));
    }

    public IEnumerator<T> GetEnumerator()
    {
        for (int i = 0; i < size; ++i)
            yield return buffer[i];
    }

    IEnumerator IEnumerable.GetEnumerator() { return GetEnumerator(); }
}

// reads text line by line from bytes (NGUI's reader of its text assets)
public class ByteReader
{
    readonly byte[] mBuffer;
    int mOffset;

    public ByteReader(byte[] bytes) { mBuffer = bytes; }
    public ByteReader(TextAsset asset) { mBuffer = asset.bytes; }

    public static ByteReader Open(string path)
    {
        if (!File.Exists(path))
            return null;
        return new ByteReader(File.ReadAllBytes(path));
    }

    public bool canRead { get { return mBuffer != null && mOffset < mBuffer.Length; } }

    public string ReadLine() { return ReadLine(true); }

    public string ReadLine(bool skipEmptyLines)
    {
        int max = mBuffer == null ? 0 : mBuffer.Length;
        if (skipEmptyLines)
        {
            while (mOffset < max && mBuffer[mOffset] < 32)
                ++mOffset;
        }
        int end = mOffset;
        if (end >= max)
        {
            mOffset = max;
            return null;
        }
        while (end < max)
        {
            int ch = mBuffer[end++];
            if (ch == '\n' || ch == '\r')
                break;
        }
        int len = end - mOffset;
        if (end < max || (end == max && (mBuffer[end - 1] == '\n' || mBuffer[end - 1] == '\r')))
            --len;
        string line = Encoding.UTF8.GetString(mBuffer, mOffset, Math.Max(0, len));
        mOffset = end;
        return line;
    }
}

// a field or property of a component, read and written by reflection
[Serializable]
public class PropertyReference
{
    public Component target { get; set; }
    public string name { get; set; }

    public PropertyReference() { }

    public PropertyReference(Component target, string fieldName)
    {
        this.target = target;
        name = fieldName;
    }

    const BindingFlags Flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

    public bool isValid { get { return target != null && !string.IsNullOrEmpty(name); } }

    public bool isEnabled
    {
        get
        {
            if (target == null)
                return false;
            Behaviour b = target as Behaviour;
            return b == null || b.enabled;
        }
    }

    FieldInfo Field { get { return isValid ? target.GetType().GetField(name, Flags) : null; } }
    PropertyInfo Property { get { return isValid ? target.GetType().GetProperty(name, Flags) : null; } }

    public Type GetPropertyType()
    {
        FieldInfo f = Field;
        if (f != null)
            return f.FieldType;
        PropertyInfo p = Property;
        return p != null ? p.PropertyType : typeof(void);
    }

    public object Get()
    {
        FieldInfo f = Field;
        if (f != null)
            return f.GetValue(target);
        PropertyInfo p = Property;
        return p != null && p.CanRead ? p.GetValue(target, null) : null;
    }

    public bool Set(object value)
    {
        Type to = GetPropertyType();
        if (to == typeof(void))
            return false;
        if (value != null && !to.IsInstanceOfType(value))
        {
            try
            {
                value = System.Convert.ChangeType(value, to);
            }
            catch (Exception)
            {
                if (to == typeof(string))
                    value = value.ToString();
                else
                    return false;
            }
        }
        FieldInfo f = Field;
        if (f != null)
        {
            f.SetValue(target, value);
            return true;
        }
        PropertyInfo p = Property;
        if (p != null && p.CanWrite)
        {
            p.SetValue(target, value, null);
            return true;
        }
        return false;
    }

    public void Set(Component target, string fieldName)
    {
        this.target = target;
        name = fieldName;
    }

    public void Clear()
    {
        target = null;
        name = null;
    }

    public void Reset() { }

    public override string ToString()
    {
        return target == null ? "[None]" : target.GetType().Name + "." + name;
    }

    public static bool Convert(Type from, Type to)
    {
        if (from == null || to == null)
            return false;
        if (to.IsAssignableFrom(from) || to == typeof(string))
            return true;
        return typeof(IConvertible).IsAssignableFrom(from) && typeof(IConvertible).IsAssignableFrom(to);
    }

    public static bool Convert(object value, Type to)
    {
        return value == null ? !to.IsValueType : Convert(value.GetType(), to);
    }
}

// copies one property to another each frame (or when told)
public class PropertyBinding : MonoBehaviour
{
    public enum UpdateCondition
    {
        OnStart,
        OnUpdate,
        OnLateUpdate,
        OnFixedUpdate,
    }

    public enum Direction
    {
        SourceUpdatesTarget,
        TargetUpdatesSource,
        BiDirectional,
    }

    public PropertyReference source = new PropertyReference();
    public PropertyReference target = new PropertyReference();
    public Direction direction = Direction.SourceUpdatesTarget;
    public UpdateCondition update = UpdateCondition.OnUpdate;
    public bool editMode = true;
    object mLastValue;

    void Start()
    {
        UpdateTarget();
        if (update == UpdateCondition.OnStart)
            enabled = false;
    }

    void Update()
    {
        if (update == UpdateCondition.OnUpdate)
            UpdateTarget();
    }

    void LateUpdate()
    {
        if (update == UpdateCondition.OnLateUpdate)
            UpdateTarget();
    }

    public void UpdateTarget()
    {
        if (source == null || target == null || !source.isValid || !target.isValid)
            return;
        if (direction == Direction.SourceUpdatesTarget)
        {
            target.Set(source.Get());
        }
        else if (direction == Direction.TargetUpdatesSource)
        {
            source.Set(target.Get());
        }
        else
        {
            object current = source.Get();
            if (!Equals(mLastValue, current))
            {
                mLastValue = current;
                target.Set(current);
            }
            else
            {
                current = target.Get();
                if (!Equals(mLastValue, current))
                {
                    mLastValue = current;
                    source.Set(current);
                }
            }
        }
    }
}

// time that ignores Time.timeScale: the frame driver's unscaled clock
public class RealTime : MonoBehaviour
{
    public static float time { get { return Time.unscaledTime; } }
    public static float deltaTime { get { return Time.unscaledDeltaTime; } }
}
