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
        // the sides are UIAnchor's, in the same order
        Vector3 anchor;
        if (!UIAnchor.SidePoint(container, uiCamera, (UIAnchor.Side)side, relativeOffset, out anchor))
            return;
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
}
