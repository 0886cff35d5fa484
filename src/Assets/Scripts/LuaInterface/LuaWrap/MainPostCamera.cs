using UnityEngine;

//主摄像机加一个后处理摄像机: CullMask 是主摄像机的层, PostCullMask 是 postCam 的层
public class MainPostCamera : MonoBehaviour
{
    public Camera postCam;
    public Shader postShader;

    int m_postCullMask;

    public int CullMask
    {
        get
        {
            Camera cam = GetComponent<Camera>();
            return cam != null ? cam.cullingMask : 0;
        }
        set
        {
            Camera cam = GetComponent<Camera>();
            if (cam != null)
                cam.cullingMask = value;
        }
    }

    public int PostCullMask
    {
        get { return postCam != null ? postCam.cullingMask : m_postCullMask; }
        set
        {
            m_postCullMask = value;
            if (postCam != null)
                postCam.cullingMask = value;
        }
    }
}
