using UnityEngine;

// a grid that also inserts and removes children, scrolls its scroll view to one of them and, with cullContent,
// hides the widgets of the children that lie outside its panel's view
public class UIBetterGrid : UIGrid
{
    public bool cullContent;

    public void Remove(Transform child)
    {
        if (child != null && child.parent == transform)
        {
            NGUITools.Destroy(child.gameObject);
            child.parent = null;
            Reposition();
        }
    }

    public void RemoveAt(int index)
    {
        Remove(GetChild(index));
    }

    public void RemoveAll()
    {
        while (transform.childCount > 0)
        {
            Transform child = transform.GetChild(transform.childCount - 1);
            NGUITools.Destroy(child.gameObject);
            child.parent = null;
        }
        Reposition();
    }

    public void InsertChild(Transform child, int index)
    {
        if (child == null)
            return;
        Transform before = GetChild(index);
        child.parent = transform;
        child.SetSiblingIndex(before != null ? before.GetSiblingIndex() : transform.childCount);
        Reposition();
    }

    public void AddChildList(Transform[] list)
    {
        foreach (Transform child in list)
        {
            if (child != null)
                child.parent = transform;
        }
        Reposition();
    }

    public override void Reposition()
    {
        base.Reposition();
        Cull();
    }

    public void DragToMakeVisible(int childIndex, float strength)
    {
        Transform child = GetChild(childIndex);
        if (child == null)
            return;
        UILayout.DragToMakeVisible(child, strength);
        Cull();
    }

    // shows the last child, as a chat log scrolls down to its newest line
    public void AutoScrollDown()
    {
        DragToMakeVisible(GetChildListCount() - 1, 0f);
    }

    void Cull()
    {
        if (!cullContent)
            return;
        UIPanel panel = UIPanel.Find(transform);
        if (panel == null)
            return;
        BetterList<Transform> list = GetChildList();
        for (int i = 0; i < list.size; ++i)
        {
            Bounds b = NGUIMath.CalculateRelativeWidgetBounds(list[i], list[i], true);
            Vector3 a = list[i].TransformPoint(b.min), c = list[i].TransformPoint(b.max);
            bool visible = panel.IsVisible(a, new Vector3(a.x, c.y, a.z), c, new Vector3(c.x, a.y, a.z));
            foreach (UIWidget w in list[i].GetComponentsInChildren<UIWidget>(true))
                w.enabled = visible;
        }
    }
}
