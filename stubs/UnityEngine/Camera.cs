// Stand-in for Unity's engine API (UnityEngine): Unity is the host and is not rebuilt here.
// Camera: nothing is drawn; projections between world, viewport and screen are computed
// (perspective or orthographic over Screen.width/height or the target texture).
using System.Collections.Generic;

namespace UnityEngine
{
    public enum CameraClearFlags
    {
        Skybox = 1,
        Color = 2,
        SolidColor = 2,
        Depth = 3,
        Nothing = 4
    }

    [System.Flags]
    public enum DepthTextureMode
    {
        None = 0,
        Depth = 1,
        DepthNormals = 2
    }

    public enum RenderingPath
    {
        UsePlayerSettings = -1,
        VertexLit = 0,
        Forward = 1,
        DeferredLighting = 2
    }

    public enum TransparencySortMode
    {
        Default = 0,
        Perspective = 1,
        Orthographic = 2
    }

    public sealed class Camera : Behaviour
    {
        float? m_aspect;
        Matrix4x4? m_projection;
        Matrix4x4? m_worldToCamera;

        public float fieldOfView { get; set; } = 60f;
        public float nearClipPlane { get; set; } = 0.3f;
        public float farClipPlane { get; set; } = 1000f;
        public bool orthographic { get; set; }
        public float orthographicSize { get; set; } = 5f;
        public float depth { get; set; }
        public int cullingMask { get; set; } = -1;
        public int eventMask { get; set; } = -1;
        public CameraClearFlags clearFlags { get; set; } = CameraClearFlags.Skybox;
        public Color backgroundColor { get; set; } = new Color(0.192f, 0.302f, 0.475f, 0f);
        public Rect rect { get; set; } = new Rect(0f, 0f, 1f, 1f);
        public RenderTexture targetTexture { get; set; }
        public DepthTextureMode depthTextureMode { get; set; }
        public RenderingPath renderingPath { get; set; } = RenderingPath.UsePlayerSettings;
        public RenderingPath actualRenderingPath { get { return renderingPath == RenderingPath.UsePlayerSettings ? RenderingPath.Forward : renderingPath; } }
        public TransparencySortMode transparencySortMode { get; set; }
        public bool useOcclusionCulling { get; set; } = true;
        public bool hdr { get; set; }
        public float[] layerCullDistances { get; set; } = new float[32];
        public bool layerCullSpherical { get; set; }
        public bool stereoEnabled { get { return false; } }
        public float stereoSeparation { get; set; } = 0.022f;
        public float stereoConvergence { get; set; } = 10f;
        public Vector3 velocity { get { return Vector3.zero; } }

        public static Camera current { get { return null; } }

        public static Camera main
        {
            get
            {
                foreach (Camera c in allCameras)
                {
                    if (c.CompareTag("MainCamera"))
                        return c;
                }
                return null;
            }
        }

        public static Camera[] allCameras
        {
            get
            {
                List<Camera> found = new List<Camera>();
                foreach (GameObject go in GameObject.s_all)
                {
                    Camera c = go.activeInHierarchy ? go.GetComponent<Camera>() : null;
                    if (c != null && c.enabled)
                        found.Add(c);
                }
                return found.ToArray();
            }
        }

        float TargetWidth { get { return targetTexture != null ? targetTexture.width : Screen.width; } }
        float TargetHeight { get { return targetTexture != null ? targetTexture.height : Screen.height; } }

        public Rect pixelRect
        {
            get { return new Rect(rect.x * TargetWidth, rect.y * TargetHeight, rect.width * TargetWidth, rect.height * TargetHeight); }
            set { rect = new Rect(value.x / TargetWidth, value.y / TargetHeight, value.width / TargetWidth, value.height / TargetHeight); }
        }

        public float pixelWidth { get { return pixelRect.width; } }
        public float pixelHeight { get { return pixelRect.height; } }

        public float aspect
        {
            get { return m_aspect ?? (pixelHeight > 0f ? pixelWidth / pixelHeight : 1f); }
            set { m_aspect = value; }
        }

        public void ResetAspect() { m_aspect = null; }

        public Matrix4x4 projectionMatrix
        {
            get
            {
                if (m_projection.HasValue)
                    return m_projection.Value;
                if (orthographic)
                    return Matrix4x4.Ortho(-orthographicSize * aspect, orthographicSize * aspect, -orthographicSize, orthographicSize, nearClipPlane, farClipPlane);
                return Matrix4x4.Perspective(fieldOfView, aspect, nearClipPlane, farClipPlane);
            }
            set { m_projection = value; }
        }

        public void ResetProjectionMatrix() { m_projection = null; }

        public Matrix4x4 worldToCameraMatrix
        {
            get { return m_worldToCamera ?? Matrix4x4.Scale(new Vector3(1f, 1f, -1f)) * transform.worldToLocalMatrix; }
            set { m_worldToCamera = value; }
        }

        public Matrix4x4 cameraToWorldMatrix { get { return worldToCameraMatrix.inverse; } }

        public void ResetWorldToCameraMatrix() { m_worldToCamera = null; }

        public Vector3 WorldToViewportPoint(Vector3 position)
        {
            Vector3 v = worldToCameraMatrix.MultiplyPoint(position);
            Vector3 ndc = projectionMatrix.MultiplyPoint(v);
            return new Vector3((ndc.x + 1f) * 0.5f, (ndc.y + 1f) * 0.5f, -v.z);
        }

        public Vector3 ViewportToWorldPoint(Vector3 position)
        {
            Matrix4x4 invProj = projectionMatrix.inverse;
            Vector3 near = invProj.MultiplyPoint(new Vector3(position.x * 2f - 1f, position.y * 2f - 1f, -1f));
            Vector3 v = IsPerspective()
                ? near * (position.z / -near.z)
                : new Vector3(near.x, near.y, -position.z);
            return cameraToWorldMatrix.MultiplyPoint(v);
        }

        bool IsPerspective()
        {
            return projectionMatrix.m32 != 0f;
        }

        public Vector3 ViewportToScreenPoint(Vector3 position)
        {
            Rect r = pixelRect;
            return new Vector3(r.x + position.x * r.width, r.y + position.y * r.height, position.z);
        }

        public Vector3 ScreenToViewportPoint(Vector3 position)
        {
            Rect r = pixelRect;
            return new Vector3((position.x - r.x) / r.width, (position.y - r.y) / r.height, position.z);
        }

        public Vector3 WorldToScreenPoint(Vector3 position) { return ViewportToScreenPoint(WorldToViewportPoint(position)); }
        public Vector3 ScreenToWorldPoint(Vector3 position) { return ViewportToWorldPoint(ScreenToViewportPoint(position)); }

        public Ray ViewportPointToRay(Vector3 position)
        {
            Vector3 from = ViewportToWorldPoint(new Vector3(position.x, position.y, nearClipPlane));
            Vector3 to = ViewportToWorldPoint(new Vector3(position.x, position.y, farClipPlane));
            return new Ray(from, to - from);
        }

        public Ray ScreenPointToRay(Vector3 position) { return ViewportPointToRay(ScreenToViewportPoint(position)); }

        // the projection whose near plane is the given camera-space plane
        public Matrix4x4 CalculateObliqueMatrix(Vector4 clipPlane)
        {
            Matrix4x4 m = projectionMatrix;
            Vector4 q = m.inverse * new Vector4(Mathf.Sign(clipPlane.x), Mathf.Sign(clipPlane.y), 1f, 1f);
            Vector4 c = clipPlane * (2f / Vector4.Dot(clipPlane, q));
            m.SetRow(2, c - m.GetRow(3));
            return m;
        }

        public void CopyFrom(Camera other)
        {
            fieldOfView = other.fieldOfView;
            nearClipPlane = other.nearClipPlane;
            farClipPlane = other.farClipPlane;
            orthographic = other.orthographic;
            orthographicSize = other.orthographicSize;
            depth = other.depth;
            cullingMask = other.cullingMask;
            eventMask = other.eventMask;
            clearFlags = other.clearFlags;
            backgroundColor = other.backgroundColor;
            rect = other.rect;
            targetTexture = other.targetTexture;
            depthTextureMode = other.depthTextureMode;
            renderingPath = other.renderingPath;
            transparencySortMode = other.transparencySortMode;
            useOcclusionCulling = other.useOcclusionCulling;
            hdr = other.hdr;
            layerCullDistances = (float[])other.layerCullDistances.Clone();
            layerCullSpherical = other.layerCullSpherical;
            m_aspect = other.m_aspect;
            m_projection = other.m_projection;
            m_worldToCamera = other.m_worldToCamera;
            transform.position = other.transform.position;
            transform.rotation = other.transform.rotation;
        }

        public void Render() { }
        public bool RenderToCubemap(Cubemap cubemap) { return RenderToCubemap(cubemap, 63); }
        // cube map rendering is not supported (SystemInfo.supportsRenderToCubemap)
        public bool RenderToCubemap(Cubemap cubemap, int faceMask) { return false; }
        public void ResetReplacementShader() { }
        public void SetReplacementShader(Shader shader, string replacementTag) { }
    }
}
