using UnityEngine;

//记下一个控件的事件由哪个 GUIMsgHandler 接管
public class GUITouch : MonoBehaviour
{
    public GUIMsgHandler msgHandler;
}
