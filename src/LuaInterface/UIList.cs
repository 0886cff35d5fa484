using System.Collections.Generic;
using UnityEngine;

// a list of items made from a template: itemCount copies laid out in lines of `columns` cells, each cell the size
// of the template plus padding; lines run down (Vertical) or to the right (Horizontal)
public class UIList : UILayout
{
    public enum Direction
    {
        Vertical,
        Horizontal,
    }

    public GameObject template;
    public int columns = 1;
    public Direction direction = Direction.Vertical;
    public bool renameControl = true;
    public bool keepWithinPanel;
    public List<GameObject> children = new List<GameObject>();
    int mItemCount;

    public int itemCount
    {
        get { return mItemCount; }
        set
        {
            mItemCount = Mathf.Max(0, value);
            Resize();
        }
    }

    public GameObject GetItem(int index)
    {
        return index >= 0 && index < children.Count ? children[index] : null;
    }

    // makes or destroys items until there are itemCount of them, then lays them out
    public void Resize()
    {
        if (template == null)
            return;
        while (children.Count > mItemCount)
        {
            GameObject last = children[children.Count - 1];
            children.RemoveAt(children.Count - 1);
            NGUITools.Destroy(last);
        }
        while (children.Count < mItemCount)
        {
            GameObject go = NGUITools.AddChild(gameObject, template);
            go.SetActive(true);
            children.Add(go);
        }
        if (renameControl)
        {
            for (int i = 0; i < children.Count; ++i)
                children[i].name = i.ToString();
        }
        Reposition();
    }

    public override void Reposition()
    {
        mReposition = false;
        if (template == null)
            return;
        Bounds cell = NGUIMath.CalculateRelativeWidgetBounds(template.transform, template.transform, true);
        float w = cell.size.x + padding.x, h = cell.size.y + padding.y;
        int perLine = columns > 0 ? columns : int.MaxValue;
        for (int i = 0; i < children.Count; ++i)
        {
            int line = i / perLine, pos = i % perLine;
            Vector3 p = direction == Direction.Vertical ? new Vector3(pos * w, -line * h, 0f) : new Vector3(line * w, -pos * h, 0f);
            children[i].transform.localPosition = p;
        }
        if (keepWithinPanel)
        {
            UIScrollView sv = NGUITools.FindInParents<UIScrollView>(gameObject);
            if (sv != null)
                sv.RestrictWithinBounds(true);
        }
    }

    public void DragToMakeVisible(int index, float strength)
    {
        GameObject go = GetItem(index);
        if (go != null)
            DragToMakeVisible(go.transform, strength);
    }
}
