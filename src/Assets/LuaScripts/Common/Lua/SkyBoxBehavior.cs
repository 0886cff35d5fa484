using UnityEngine;

//天空盒跟着主摄像机走, 看起来总在无穷远处
public class SkyBoxBehavior : MonoBehaviour
{
    void LateUpdate()
    {
        Camera cam = Camera.main;
        if (cam != null)
            transform.position = cam.transform.position;
    }
}
