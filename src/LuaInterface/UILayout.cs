using UnityEngine;

// lays its active children out one under the other, each as tall as its widgets, padding.y apart
public class UILayout : UIWidgetContainer
{
    public Vector2 padding = Vector2.zero;
    protected bool mReposition;

    public bool repositionNow { set { if (value) { mReposition = true; enabled = true; } } }

    protected virtual void Start()
    {
        Reposition();
    }

    protected virtual void Update()
    {
        if (mReposition)
            Reposition();
    }

    public virtual void Reposition()
    {
        mReposition = false;
        float y = 0f;
        for (int i = 0; i < transform.childCount; ++i)
        {
            Transform t = transform.GetChild(i);
            if (!t.gameObject.activeSelf)
                continue;
            Bounds b = NGUIMath.CalculateRelativeWidgetBounds(t, t);
            t.localPosition = new Vector3(t.localPosition.x, y - b.max.y, t.localPosition.z);
            y -= b.size.y + padding.y;
        }
    }

    // scrolls the scroll view above child until child is in its panel's view; springs there when strength > 0
    public static void DragToMakeVisible(Transform child, float strength)
    {
        UIScrollView sv = child != null ? NGUITools.FindInParents<UIScrollView>(child.parent) : null;
        if (sv == null || sv.panel == null)
            return;
        Bounds cb = NGUIMath.CalculateRelativeWidgetBounds(sv.panel.transform, child);
        Vector3 offset = sv.panel.CalculateConstrainOffset(cb.min, cb.max);
        if (!sv.canMoveHorizontally)
            offset.x = 0f;
        if (!sv.canMoveVertically)
            offset.y = 0f;
        if (offset.sqrMagnitude < 0.001f)
            return;
        if (strength > 0f)
            SpringPanel.Begin(sv.gameObject, sv.transform.localPosition + offset, strength);
        else
            sv.MoveRelative(offset);
    }
}
