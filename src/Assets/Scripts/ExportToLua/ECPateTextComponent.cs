using UnityEngine;

//头顶文字(名字、称号)的挂点: 每帧算出头顶点 (对象位置 + delatPos) 是否在 gameCamera 视野内,
//在的话把本对象下的文字节点放到 hudRoot 下对应的 UI 位置
public class ECPateTextComponent : MonoBehaviour
{
    public static Camera gameCamera;
    public static Camera uiCamera;
    public static Transform hudRoot;
    public static Vector3 delatPos = new Vector3(0.0f, 2.0f, 0.0f);
    public static float extraScale = 1.0f;

    public bool _isVisible = true;
    public Transform pateText;

    void LateUpdate()
    {
        if (gameCamera == null)
            return;
        Vector3 vp = gameCamera.WorldToViewportPoint(transform.position + delatPos);
        _isVisible = vp.z > 0.0f && vp.x >= 0.0f && vp.x <= 1.0f && vp.y >= 0.0f && vp.y <= 1.0f;
        if (pateText == null)
            return;
        pateText.gameObject.SetActive(_isVisible);
        if (!_isVisible || uiCamera == null || hudRoot == null)
            return;
        if (pateText.parent != hudRoot)
            pateText.parent = hudRoot;
        Vector3 pos = uiCamera.ViewportToWorldPoint(vp);
        pos.z = hudRoot.position.z;
        pateText.position = pos;
        pateText.localScale = Vector3.one * extraScale;
    }

    void OnDestroy()
    {
        if (pateText != null && pateText.parent == hudRoot)
            Destroy(pateText.gameObject);
    }
}
