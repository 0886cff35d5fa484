// Stand-in for Unity's engine API (UnityEngine): Unity is the host and is not rebuilt here.
// Renderers, Material, Shader, textures, render settings, lights, sprites and terrains: they keep what they are given;
// nothing is drawn.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Renderer : Component
    {
        Material[] m_materials = new Material[0];
        bool m_instanced;

        public bool enabled { get; set; } = true;
        public bool castShadows { get; set; } = true;
        public bool receiveShadows { get; set; } = true;
        public int lightmapIndex { get; set; } = -1;
        public Vector4 lightmapTilingOffset { get; set; } = new Vector4(1f, 1f, 0f, 0f);
        public bool useLightProbes { get; set; }
        public Transform lightProbeAnchor { get; set; }
        public bool isPartOfStaticBatch { get; internal set; }
        public int sortingLayerID { get; set; }
        public string sortingLayerName { get; set; } = "Default";
        public int sortingOrder { get; set; }
        public Matrix4x4 localToWorldMatrix { get { return transform.localToWorldMatrix; } }
        public Matrix4x4 worldToLocalMatrix { get { return transform.worldToLocalMatrix; } }

        public Material[] sharedMaterials
        {
            get { return (Material[])m_materials.Clone(); }
            set { m_materials = value == null ? new Material[0] : (Material[])value.Clone(); m_instanced = false; }
        }

        public Material sharedMaterial
        {
            get { return m_materials.Length > 0 ? m_materials[0] : null; }
            set { sharedMaterials = new Material[] { value }; }
        }

        // the renderer's own copies of its materials, made on first use as in Unity
        public Material[] materials
        {
            get
            {
                if (!m_instanced)
                {
                    for (int i = 0; i < m_materials.Length; ++i)
                    {
                        if (m_materials[i] != null)
                            m_materials[i] = new Material(m_materials[i]) { name = m_materials[i].name + " (Instance)" };
                    }
                    m_instanced = true;
                }
                return (Material[])m_materials.Clone();
            }
            set { sharedMaterials = value; m_instanced = true; }
        }

        public Material material
        {
            get { Material[] m = materials; return m.Length > 0 ? m[0] : null; }
            set { materials = new Material[] { value }; }
        }

        protected virtual Bounds LocalBounds
        {
            get
            {
                MeshFilter filter = GetComponent<MeshFilter>();
                return filter != null && filter.sharedMesh != null ? filter.sharedMesh.bounds : new Bounds();
            }
        }

        // the world-space box around the local bounds
        public Bounds bounds
        {
            get
            {
                Bounds local = LocalBounds;
                Matrix4x4 m = transform.localToWorldMatrix;
                Bounds b = new Bounds(m.MultiplyPoint3x4(local.center), Vector3.zero);
                for (int i = 0; i < 8; ++i)
                {
                    Vector3 e = local.extents;
                    Vector3 corner = local.center + new Vector3((i & 1) == 0 ? -e.x : e.x, (i & 2) == 0 ? -e.y : e.y, (i & 4) == 0 ? -e.z : e.z);
                    b.Encapsulate(m.MultiplyPoint3x4(corner));
                }
                return b;
            }
        }

        // whether some enabled camera has the centre of the bounds in its view
        public bool isVisible
        {
            get
            {
                if (!enabled || !gameObject.activeInHierarchy)
                    return false;
                foreach (Camera cam in Camera.allCameras)
                {
                    if ((cam.cullingMask & (1 << gameObject.layer)) == 0)
                        continue;
                    Vector3 v = cam.WorldToViewportPoint(bounds.center);
                    if (v.x >= 0f && v.x <= 1f && v.y >= 0f && v.y <= 1f && v.z >= cam.nearClipPlane && v.z <= cam.farClipPlane)
                        return true;
                }
                return false;
            }
        }
    }

    public class MeshRenderer : Renderer
    {
    }

    public class Terrain : Behaviour
    {
        public float heightmapPixelError { get; set; } = 5f;
    }

    public enum SkinQuality
    {
        Auto = 0,
        Bone1 = 1,
        Bone2 = 2,
        Bone4 = 4
    }

    public class SkinnedMeshRenderer : Renderer
    {
        readonly Dictionary<int, float> m_blendShapeWeights = new Dictionary<int, float>();

        public Mesh sharedMesh { get; set; }
        public Transform[] bones { get; set; } = new Transform[0];
        public SkinQuality quality { get; set; }
        public bool updateWhenOffscreen { get; set; }
        public Bounds localBounds { get; set; }

        protected override Bounds LocalBounds { get { return sharedMesh != null ? sharedMesh.bounds : localBounds; } }

        public float GetBlendShapeWeight(int index)
        {
            float w;
            return m_blendShapeWeights.TryGetValue(index, out w) ? w : 0f;
        }

        public void SetBlendShapeWeight(int index, float value)
        {
            m_blendShapeWeights[index] = value;
        }

        // the mesh as it stands: no skinning is computed, so the shared mesh is copied
        public void BakeMesh(Mesh mesh)
        {
            mesh.Clear();
            if (sharedMesh != null)
                mesh.CopyFrom(sharedMesh);
        }
    }

    public enum ParticleSystemRenderMode
    {
        Billboard = 0,
        Stretch = 1,
        HorizontalBillboard = 2,
        VerticalBillboard = 3,
        Mesh = 4
    }

    public class ParticleSystemRenderer : Renderer
    {
        public ParticleSystemRenderMode renderMode { get; set; }
        public float lengthScale { get; set; } = 2f;
        public float velocityScale { get; set; }
        public float cameraVelocityScale { get; set; }
        public float maxParticleSize { get; set; } = 0.5f;
        public Mesh mesh { get; set; }
    }

    public sealed class LineRenderer : Renderer
    {
        Vector3[] m_positions = new Vector3[2];

        public bool useWorldSpace { get; set; } = true;
        public float startWidth { get; private set; } = 1f;
        public float endWidth { get; private set; } = 1f;
        public Color startColor { get; private set; } = Color.white;
        public Color endColor { get; private set; } = Color.white;
        public int positionCount { get { return m_positions.Length; } }

        public void SetVertexCount(int count) { Array.Resize(ref m_positions, Math.Max(count, 0)); }
        public void SetPosition(int index, Vector3 position) { m_positions[index] = position; }
        public Vector3 GetPosition(int index) { return m_positions[index]; }
        public void SetWidth(float start, float end) { startWidth = start; endWidth = end; }
        public void SetColors(Color start, Color end) { startColor = start; endColor = end; }
    }

    public sealed class Sprite : Object
    {
        public Texture2D texture { get; set; }
        public Rect rect { get; set; }
    }

    public sealed class SpriteRenderer : Renderer
    {
        public Sprite sprite { get; set; }
        public Color color { get; set; } = Color.white;
    }

    public class GUIElement : Behaviour
    {
    }

    public sealed class GUIText : GUIElement
    {
    }

    public sealed class GUITexture : GUIElement
    {
    }

    public sealed class Light : Behaviour
    {
    }

    public sealed class ParticleSystem : Component
    {
    }

    public sealed class ParticleEmitter : Component
    {
    }

    public static class StaticBatchingUtility
    {
        // nothing is drawn, so batching only marks the renderers under the root
        public static void Combine(GameObject staticBatchRoot)
        {
            foreach (MeshRenderer r in staticBatchRoot.GetComponentsInChildren<MeshRenderer>())
                r.isPartOfStaticBatch = true;
        }

        public static void Combine(GameObject[] gos, GameObject staticBatchRoot)
        {
            foreach (GameObject go in gos)
            {
                MeshRenderer r = go.GetComponent<MeshRenderer>();
                if (r != null)
                    r.isPartOfStaticBatch = true;
            }
        }
    }

    public enum TexGenMode
    {
        None = 0,
        SphereMap = 1,
        Object = 2,
        EyeLinear = 3,
        CubeReflect = 4,
        CubeNormal = 5
    }

    public sealed class ComputeBuffer : IDisposable
    {
        public ComputeBuffer(int count, int stride)
        {
            this.count = count;
            this.stride = stride;
        }

        public int count { get; private set; }
        public int stride { get; private set; }
        public void Release() { }
        public void Dispose() { }
    }

    // Shader.Find gives the same shader for a name each time; global properties are kept by name.
    public sealed class Shader : Object
    {
        static readonly Dictionary<string, Shader> s_shaders = new Dictionary<string, Shader>();
        static readonly List<string> s_propertyNames = new List<string>();
        internal static readonly Dictionary<string, object> s_globals = new Dictionary<string, object>();
        static readonly HashSet<string> s_keywords = new HashSet<string>();

        public bool isSupported { get { return true; } }
        public int maximumLOD { get; set; } = -1;
        public int renderQueue { get; set; } = 2000;
        public static int globalMaximumLOD { get; set; } = -1;

        public static Shader Find(string name)
        {
            Shader s;
            if (name == null)
                return null;
            if (!s_shaders.TryGetValue(name, out s))
            {
                s = new Shader { name = name };
                s_shaders[name] = s;
            }
            return s;
        }

        public static int PropertyToID(string name)
        {
            int id = s_propertyNames.IndexOf(name);
            if (id < 0)
            {
                s_propertyNames.Add(name);
                id = s_propertyNames.Count - 1;
            }
            return id;
        }

        internal static string IDToProperty(int id)
        {
            return id >= 0 && id < s_propertyNames.Count ? s_propertyNames[id] : "#" + id;
        }

        internal static T GetGlobal<T>(string name)
        {
            object v;
            return s_globals.TryGetValue(name, out v) && v is T ? (T)v : default(T);
        }

        public static bool IsKeywordEnabled(string keyword) { return s_keywords.Contains(keyword); }
        public static void EnableKeyword(string keyword) { s_keywords.Add(keyword); }
        public static void DisableKeyword(string keyword) { s_keywords.Remove(keyword); }
        public static void SetGlobalColor(string propertyName, Color color) { s_globals[propertyName] = color; }
        public static void SetGlobalVector(string propertyName, Vector4 vec) { s_globals[propertyName] = vec; }
        public static void SetGlobalFloat(string propertyName, float value) { s_globals[propertyName] = value; }
        public static void SetGlobalInt(string propertyName, int value) { s_globals[propertyName] = value; }
        public static void SetGlobalTexture(string propertyName, Texture tex) { s_globals[propertyName] = tex; }
        public static void SetGlobalMatrix(string propertyName, Matrix4x4 mat) { s_globals[propertyName] = mat; }
        public static void SetGlobalBuffer(string propertyName, ComputeBuffer buffer) { s_globals[propertyName] = buffer; }
        public static void SetGlobalTexGenMode(string propertyName, TexGenMode mode) { s_globals[propertyName] = mode; }
        public static void SetGlobalTextureMatrixName(string propertyName, string matrixName) { s_globals[propertyName] = matrixName; }
        public static void SetGlobalColor(int nameID, Color color) { SetGlobalColor(IDToProperty(nameID), color); }
        public static void SetGlobalVector(int nameID, Vector4 vec) { SetGlobalVector(IDToProperty(nameID), vec); }
        public static void SetGlobalFloat(int nameID, float value) { SetGlobalFloat(IDToProperty(nameID), value); }
        public static void SetGlobalInt(int nameID, int value) { SetGlobalInt(IDToProperty(nameID), value); }
        public static void SetGlobalTexture(int nameID, Texture tex) { SetGlobalTexture(IDToProperty(nameID), tex); }
        public static void SetGlobalMatrix(int nameID, Matrix4x4 mat) { SetGlobalMatrix(IDToProperty(nameID), mat); }
        public static void WarmupAllShaders() { }
    }

    // A material keeps its properties by name; HasProperty answers for the properties set on it.
    public class Material : Object
    {
        readonly Dictionary<string, object> m_props = new Dictionary<string, object>();
        readonly HashSet<string> m_keywords = new HashSet<string>();
        readonly Dictionary<string, string> m_tags = new Dictionary<string, string>();
        int m_renderQueue = -1;

        public Material(Shader shader)
        {
            this.shader = shader;
        }

        public Material(Material source)
        {
            name = source.name;
            CopyPropertiesFromMaterial(source);
        }

        public Material(string contents)
        {
            shader = new Shader { name = contents };
        }

        public static Material Create(string scriptContents)
        {
            return new Material(scriptContents);
        }

        protected override Object CloneObject()
        {
            return new Material(this);
        }

        public Shader shader { get; set; }
        public int passCount { get { return 1; } }

        public int renderQueue
        {
            get { return m_renderQueue >= 0 ? m_renderQueue : shader != null ? shader.renderQueue : 2000; }
            set { m_renderQueue = value; }
        }

        public string[] shaderKeywords
        {
            get { return new List<string>(m_keywords).ToArray(); }
            set { m_keywords.Clear(); if (value != null) m_keywords.UnionWith(value); }
        }

        public Color color { get { return GetColor("_Color"); } set { SetColor("_Color", value); } }
        public Texture mainTexture { get { return GetTexture("_MainTex"); } set { SetTexture("_MainTex", value); } }
        public Vector2 mainTextureOffset { get { return GetTextureOffset("_MainTex"); } set { SetTextureOffset("_MainTex", value); } }
        public Vector2 mainTextureScale { get { return GetTextureScale("_MainTex"); } set { SetTextureScale("_MainTex", value); } }

        T Get<T>(string name, T fallback)
        {
            object v;
            return m_props.TryGetValue(name, out v) && v is T ? (T)v : fallback;
        }

        public bool HasProperty(string propertyName) { return m_props.ContainsKey(propertyName); }
        public bool HasProperty(int nameID) { return HasProperty(Shader.IDToProperty(nameID)); }

        public void SetColor(string propertyName, Color color) { m_props[propertyName] = color; }
        public void SetColor(int nameID, Color color) { SetColor(Shader.IDToProperty(nameID), color); }

        public Color GetColor(string propertyName)
        {
            object v;
            if (m_props.TryGetValue(propertyName, out v) && (v is Color || v is Vector4))
                return v is Color ? (Color)v : (Color)(Vector4)v;
            return Color.clear;
        }

        public Color GetColor(int nameID) { return GetColor(Shader.IDToProperty(nameID)); }
        public void SetVector(string propertyName, Vector4 vector) { m_props[propertyName] = vector; }
        public void SetVector(int nameID, Vector4 vector) { SetVector(Shader.IDToProperty(nameID), vector); }
        public Vector4 GetVector(string propertyName) { return GetColor(propertyName); }
        public Vector4 GetVector(int nameID) { return GetVector(Shader.IDToProperty(nameID)); }
        public void SetFloat(string propertyName, float value) { m_props[propertyName] = value; }
        public void SetFloat(int nameID, float value) { SetFloat(Shader.IDToProperty(nameID), value); }
        public float GetFloat(string propertyName) { return Get(propertyName, 0f); }
        public float GetFloat(int nameID) { return GetFloat(Shader.IDToProperty(nameID)); }
        public void SetInt(string propertyName, int value) { SetFloat(propertyName, value); }
        public void SetInt(int nameID, int value) { SetFloat(nameID, value); }
        public int GetInt(string propertyName) { return (int)GetFloat(propertyName); }
        public int GetInt(int nameID) { return (int)GetFloat(nameID); }
        public void SetMatrix(string propertyName, Matrix4x4 matrix) { m_props[propertyName] = matrix; }
        public void SetMatrix(int nameID, Matrix4x4 matrix) { SetMatrix(Shader.IDToProperty(nameID), matrix); }
        public Matrix4x4 GetMatrix(string propertyName) { return Get(propertyName, Matrix4x4.identity); }
        public Matrix4x4 GetMatrix(int nameID) { return GetMatrix(Shader.IDToProperty(nameID)); }
        public void SetTexture(string propertyName, Texture texture) { m_props[propertyName] = texture; }
        public void SetTexture(int nameID, Texture texture) { SetTexture(Shader.IDToProperty(nameID), texture); }
        public Texture GetTexture(string propertyName) { return Get<Texture>(propertyName, null); }
        public Texture GetTexture(int nameID) { return GetTexture(Shader.IDToProperty(nameID)); }
        public void SetBuffer(string propertyName, ComputeBuffer buffer) { m_props[propertyName] = buffer; }
        public void SetTextureOffset(string propertyName, Vector2 offset) { m_props[propertyName + "_ST.offset"] = offset; }
        public Vector2 GetTextureOffset(string propertyName) { return Get(propertyName + "_ST.offset", Vector2.zero); }
        public void SetTextureScale(string propertyName, Vector2 scale) { m_props[propertyName + "_ST.scale"] = scale; }
        public Vector2 GetTextureScale(string propertyName) { return Get(propertyName + "_ST.scale", Vector2.one); }

        public void SetOverrideTag(string tag, string val) { m_tags[tag] = val; }
        public string GetTag(string tag, bool searchFallbacks) { return GetTag(tag, searchFallbacks, string.Empty); }

        public string GetTag(string tag, bool searchFallbacks, string defaultValue)
        {
            string v;
            return m_tags.TryGetValue(tag, out v) ? v : defaultValue;
        }

        public void EnableKeyword(string keyword) { m_keywords.Add(keyword); }
        public void DisableKeyword(string keyword) { m_keywords.Remove(keyword); }
        public bool SetPass(int pass) { return pass >= 0 && pass < passCount; }

        public void CopyPropertiesFromMaterial(Material mat)
        {
            shader = mat.shader;
            m_renderQueue = mat.m_renderQueue;
            m_props.Clear();
            foreach (KeyValuePair<string, object> p in mat.m_props)
                m_props[p.Key] = p.Value;
            shaderKeywords = mat.shaderKeywords;
            m_tags.Clear();
            foreach (KeyValuePair<string, string> t in mat.m_tags)
                m_tags[t.Key] = t.Value;
        }

        // colours, vectors and floats of both materials blended; other properties taken from end
        public void Lerp(Material start, Material end, float t)
        {
            CopyPropertiesFromMaterial(end);
            foreach (KeyValuePair<string, object> p in start.m_props)
            {
                object e;
                if (!end.m_props.TryGetValue(p.Key, out e))
                    continue;
                if (p.Value is Color && e is Color)
                    m_props[p.Key] = Color.Lerp((Color)p.Value, (Color)e, t);
                else if (p.Value is Vector4 && e is Vector4)
                    m_props[p.Key] = Vector4.Lerp((Vector4)p.Value, (Vector4)e, t);
                else if (p.Value is float && e is float)
                    m_props[p.Key] = Mathf.Lerp((float)p.Value, (float)e, t);
            }
        }
    }

    public enum FogMode
    {
        Linear = 1,
        Exponential = 2,
        ExponentialSquared = 3
    }

    public sealed class RenderSettings : Object
    {
        public static bool fog { get; set; }
        public static FogMode fogMode { get; set; } = FogMode.ExponentialSquared;
        public static Color fogColor { get; set; } = new Color(0.5f, 0.5f, 0.5f, 1f);
        public static float fogDensity { get; set; } = 0.01f;
        public static float fogStartDistance { get; set; }
        public static float fogEndDistance { get; set; } = 300f;
        public static Color ambientLight { get; set; } = new Color(0.2f, 0.2f, 0.2f, 1f);
        public static float haloStrength { get; set; } = 0.5f;
        public static float flareStrength { get; set; } = 1f;
        public static float flareFadeSpeed { get; set; } = 3f;
        public static Material skybox { get; set; }
    }

    public sealed class LightmapData
    {
        public Texture2D lightmapFar { get; set; }
        public Texture2D lightmapNear { get; set; }
    }

    public static class LightmapSettings
    {
        public static LightmapData[] lightmaps { get; set; } = new LightmapData[0];
    }

    public sealed class Font : Object
    {
        readonly HashSet<char> m_requested = new HashSet<char>();

        public Material material { get; set; }
        public bool dynamic { get { return true; } }

        public void RequestCharactersInTexture(string characters, int size, FontStyle style)
        {
            if (characters != null)
                m_requested.UnionWith(characters);
        }

        public bool HasCharacter(char c) { return m_requested.Contains(c); }
    }
}
