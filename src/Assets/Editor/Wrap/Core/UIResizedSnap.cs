using UnityEngine;

// gives its widget the size of the container (a widget or a panel, else the screen) and centres it there
public class UIResizedSnap : MonoBehaviour
{
    public GameObject container;
    public bool runOnlyOnce = true;

    void Start() { Reposition(); }

    void Update()
    {
        if (!runOnlyOnce)
            Reposition();
    }

    public void Reposition()
    {
        UIWidget w = GetComponent<UIWidget>();
        Vector3[] c = ContainerCorners(container, gameObject);
        if (w == null || c == null)
            return;
        Transform parent = transform.parent;
        Vector3 bl = parent != null ? parent.InverseTransformPoint(c[0]) : c[0];
        Vector3 tr = parent != null ? parent.InverseTransformPoint(c[2]) : c[2];
        Vector3 s = transform.localScale;
        w.SetDimensions(Mathf.RoundToInt((tr.x - bl.x) / s.x), Mathf.RoundToInt((tr.y - bl.y) / s.y));
        Vector2 po = w.pivotOffset;
        transform.localPosition = new Vector3(Mathf.Lerp(bl.x, tr.x, po.x), Mathf.Lerp(bl.y, tr.y, po.y), transform.localPosition.z);
        if (runOnlyOnce)
            enabled = false;
    }

    // world corners of a widget or panel container, or of the screen of the camera drawing self
    public static Vector3[] ContainerCorners(GameObject container, GameObject self)
    {
        UIWidget w = container != null ? container.GetComponent<UIWidget>() : null;
        if (w != null)
            return w.worldCorners;
        UIPanel p = container != null ? container.GetComponent<UIPanel>() : null;
        if (p != null)
            return p.worldCorners;
        Camera cam = NGUITools.FindCameraForLayer(self.layer);
        return cam != null ? NGUITools.GetWorldCorners(cam) : null;
    }
}
