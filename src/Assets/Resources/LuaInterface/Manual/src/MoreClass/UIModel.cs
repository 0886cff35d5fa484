using UnityEngine;

// shows a model in the UI through a render texture: a camera of its own (under root2attachCamera, at cameraDepth)
// looks at the model from (mOffsetX, mOffsetY, mOffsetZ) and draws the model's layer into texture, which this
// widget shows; the model, with its fx, keeps its own layer and place
public class UIModel : UIParticle
{
    public static int cameraDepth = 10;
    public static Camera uiCamera;
    static GameObject mRoot;

    public Camera modelCamera;
    public GameObject fx;
    public float mOffsetX;
    public float mOffsetY = 1f;
    public float mOffsetZ = 5f;
    public float mFov = 30f;
    public float mFarClipPlane = 100f;
    public bool mOrthographic;
    RenderTexture mTexture;

    public static GameObject root2attachCamera
    {
        get
        {
            if (mRoot == null)
                mRoot = new GameObject("UIModelCameras");
            return mRoot;
        }
    }

    public override bool IsLayerChanglable { get { return false; } }

    public RenderTexture texture { get { return mTexture; } }

    protected override void Attach(Transform model)
    {
        mModel = model;
        if (fx != null)
            fx.transform.parent = model;
    }

    protected override void LateUpdate()
    {
        base.LateUpdate();
        if (mModel == null)
            return;
        if (modelCamera == null)
        {
            GameObject go = new GameObject(name + "Camera");
            go.transform.parent = root2attachCamera.transform;
            modelCamera = go.AddComponent<Camera>();
            modelCamera.clearFlags = CameraClearFlags.SolidColor;
            modelCamera.backgroundColor = Color.clear;
        }
        if (mTexture == null || mTexture.width != width || mTexture.height != height)
        {
            mTexture = new RenderTexture(width, height, 24);
            mainTexture = mTexture;
        }
        modelCamera.targetTexture = mTexture;
        modelCamera.depth = cameraDepth;
        modelCamera.cullingMask = 1 << mModel.gameObject.layer;
        modelCamera.fieldOfView = mFov;
        modelCamera.farClipPlane = mFarClipPlane;
        modelCamera.orthographic = mOrthographic;
        Vector3 look = mModel.position + new Vector3(0f, mOffsetY, 0f);
        modelCamera.transform.position = mModel.position + new Vector3(mOffsetX, mOffsetY, mOffsetZ);
        modelCamera.transform.LookAt(look);
    }

    void OnDestroy()
    {
        if (modelCamera != null)
            Destroy(modelCamera.gameObject);
    }
}
