using UnityEngine;

//渲染到贴图: 本对象上的摄像机画到 pic
public class RTT : MonoBehaviour
{
    RenderTexture m_pic;

    public RenderTexture pic
    {
        get { return m_pic; }
        set
        {
            m_pic = value;
            Camera cam = GetComponent<Camera>();
            if (cam != null)
                cam.targetTexture = value;
        }
    }
}
