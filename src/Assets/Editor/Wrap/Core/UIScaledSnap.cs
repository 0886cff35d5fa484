using UnityEngine;

// scales its object so that its widgets fit the container (a widget or a panel, else the screen), keeping their
// aspect, and centres them on it
public class UIScaledSnap : MonoBehaviour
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
        Vector3[] c = UIResizedSnap.ContainerCorners(container, gameObject);
        if (c == null)
            return;
        Transform parent = transform.parent;
        Vector3 bl = parent != null ? parent.InverseTransformPoint(c[0]) : c[0];
        Vector3 tr = parent != null ? parent.InverseTransformPoint(c[2]) : c[2];
        Bounds b = NGUIMath.CalculateRelativeWidgetBounds(transform, transform);
        if (b.size.x <= 0f || b.size.y <= 0f)
            return;
        float scale = Mathf.Min((tr.x - bl.x) / b.size.x, (tr.y - bl.y) / b.size.y);
        transform.localScale = new Vector3(scale, scale, 1f);
        Vector3 centre = (bl + tr) * 0.5f;
        transform.localPosition = new Vector3(centre.x - b.center.x * scale, centre.y - b.center.y * scale, transform.localPosition.z);
        if (runOnlyOnce)
            enabled = false;
    }
}
