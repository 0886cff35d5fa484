using UnityEngine;

// anchors its object to a side of the container (a widget, a panel, or else the screen of uiCamera) so that the
// boundsPivot point of its own widgets' bounds, not its origin, lands there
public class UIBoundsAnchor : MonoBehaviour
{
    public enum Side
    {
        BottomLeft,
        Left,
        TopLeft,
        Top,
        TopRight,
        Right,
        BottomRight,
        Bottom,
        Center,
    }

    public Camera uiCamera;
    public GameObject container;
    public Side side = Side.Center;
    public UIWidget.Pivot boundsPivot = UIWidget.Pivot.Center;
    public bool runOnlyOnce = true;
    public Vector2 relativeOffset = Vector2.zero;
    public Vector2 pixelOffset = Vector2.zero;

    void Start()
    {
        if (uiCamera == null)
            uiCamera = NGUITools.FindCameraForLayer(gameObject.layer);
        Update();
    }

    void Update()
    {
        Vector3[] c = null;
        UIWidget w = container != null ? container.GetComponent<UIWidget>() : null;
        UIPanel p = container != null ? container.GetComponent<UIPanel>() : null;
        if (w != null)
            c = w.worldCorners;
        else if (p != null)
            c = p.worldCorners;
        else if (uiCamera != null)
            c = NGUITools.GetWorldCorners(uiCamera);
        if (c == null)
            return;
        Vector2 f = SideFactors(side) + relativeOffset;
        Vector3 anchor = Vector3.Lerp(Vector3.Lerp(c[0], c[3], f.x), Vector3.Lerp(c[1], c[2], f.x), f.y);
        Transform parent = transform.parent;
        Vector3 local = parent != null ? parent.InverseTransformPoint(anchor) : anchor;

        Bounds b = NGUIMath.CalculateRelativeWidgetBounds(parent != null ? parent : transform, transform);
        Vector2 po = UIWidget.GetPivotOffset(boundsPivot);
        Vector3 pivotPoint = new Vector3(Mathf.Lerp(b.min.x, b.max.x, po.x), Mathf.Lerp(b.min.y, b.max.y, po.y), 0f);
        Vector3 origin = transform.localPosition;
        local.x += origin.x - pivotPoint.x + pixelOffset.x;
        local.y += origin.y - pivotPoint.y + pixelOffset.y;
        local.z = origin.z;
        transform.localPosition = local;
        if (runOnlyOnce && Application.isPlaying)
            enabled = false;
    }

    static Vector2 SideFactors(Side s)
    {
        float x = 0.5f, y = 0.5f;
        if (s == Side.BottomLeft || s == Side.Left || s == Side.TopLeft)
            x = 0f;
        else if (s == Side.TopRight || s == Side.Right || s == Side.BottomRight)
            x = 1f;
        if (s == Side.BottomLeft || s == Side.Bottom || s == Side.BottomRight)
            y = 0f;
        else if (s == Side.TopLeft || s == Side.Top || s == Side.TopRight)
            y = 1f;
        return new Vector2(x, y);
    }
}
