using UnityEngine;

//摇杆界面 (panel_joystick): 拖动时 JoyStickValue 为摇杆偏移除以半径 (长度不超过 1), 松开归零
public class UIJoystick : MonoBehaviour
{
    public float radius = 100.0f;
    public Transform thumb;

    Vector2 m_offset = Vector2.zero;

    public Vector2 JoyStickValue
    {
        get { return radius > 0.0f ? m_offset / radius : Vector2.zero; }
        set { SetOffset(value * radius); }
    }

    void OnPress(bool pressed)
    {
        if (!pressed)
            SetOffset(Vector2.zero);
    }

    void OnDrag(Vector2 delta)
    {
        Vector2 offset = m_offset + delta;
        if (offset.magnitude > radius)
            offset = offset.normalized * radius;
        SetOffset(offset);
    }

    void SetOffset(Vector2 offset)
    {
        m_offset = offset;
        if (thumb != null)
            thumb.localPosition = new Vector3(offset.x, offset.y, 0.0f);
    }
}
