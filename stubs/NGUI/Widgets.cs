// Stand-in for NGUI (Tasharen's UI library for Unity): called members only, written from this game's callers.
// UIRect, UIWidget and the widgets that draw images: UISprite, UITexture, UI2DSprite, their atlas and animations.
// Nothing is drawn: widgets keep their size, pivot, depth, colour and alpha and compute their corners from them.
using System;
using System.Collections.Generic;
using UnityEngine;

public abstract class UIRect : MonoBehaviour
{
    public enum AnchorUpdate
    {
        OnEnable,
        OnUpdate,
        OnStart,
    }

    [Serializable]
    public class AnchorPoint
    {
        public Transform target;
        public float relative;
        public int absolute;
        [NonSerialized] public UIRect rect;
        [NonSerialized] public Camera targetCam;

        public AnchorPoint() { }
        public AnchorPoint(float relative) { this.relative = relative; }

        public void Set(float relative, float absolute)
        {
            this.relative = relative;
            this.absolute = Mathf.FloorToInt(absolute + 0.5f);
        }

        public void Set(Transform target, float relative, float absolute)
        {
            this.target = target;
            this.relative = relative;
            this.absolute = Mathf.FloorToInt(absolute + 0.5f);
        }

        public void SetToNearest(float abs0, float abs1, float abs2) { SetToNearest(0f, 0.5f, 1f, abs0, abs1, abs2); }

        public void SetToNearest(float rel0, float rel1, float rel2, float abs0, float abs1, float abs2)
        {
            float a0 = Mathf.Abs(abs0), a1 = Mathf.Abs(abs1), a2 = Mathf.Abs(abs2);
            if (a0 < a1 && a0 < a2)
                Set(rel0, abs0);
            else if (a1 < a0 && a1 < a2)
                Set(rel1, abs1);
            else
                Set(rel2, abs2);
        }

        // relative 0 and the distance from the parent's centre, so the side stays where it is
        public void SetHorizontal(Transform parent, float localPos)
        {
            Vector3[] sides = GetSides(parent);
            if (sides != null)
            {
                float l = sides[0].x, r = sides[2].x;
                relative = 0f;
                absolute = Mathf.FloorToInt(localPos - l + 0.5f);
                if (Mathf.Abs(localPos - r) < Mathf.Abs(localPos - l))
                {
                    relative = 1f;
                    absolute = Mathf.FloorToInt(localPos - r + 0.5f);
                }
            }
            else
            {
                Vector3 pos = target != null ? target.position : Vector3.zero;
                if (parent != null)
                    pos = parent.InverseTransformPoint(pos);
                absolute = Mathf.FloorToInt(localPos - pos.x + 0.5f);
            }
        }

        public void SetVertical(Transform parent, float localPos)
        {
            Vector3[] sides = GetSides(parent);
            if (sides != null)
            {
                float b = sides[3].y, t = sides[1].y;
                relative = 0f;
                absolute = Mathf.FloorToInt(localPos - b + 0.5f);
                if (Mathf.Abs(localPos - t) < Mathf.Abs(localPos - b))
                {
                    relative = 1f;
                    absolute = Mathf.FloorToInt(localPos - t + 0.5f);
                }
            }
            else
            {
                Vector3 pos = target != null ? target.position : Vector3.zero;
                if (parent != null)
                    pos = parent.InverseTransformPoint(pos);
                absolute = Mathf.FloorToInt(localPos - pos.y + 0.5f);
            }
        }

        public Vector3[] GetSides(Transform relativeTo)
        {
            if (target == null)
                return null;
            if (rect == null)
                rect = target.GetComponent<UIRect>();
            if (rect != null)
                return rect.GetSides(relativeTo);
            if (targetCam == null)
                targetCam = target.GetComponent<Camera>();
            return targetCam != null ? NGUITools.GetSides(targetCam, relativeTo) : null;
        }
    }

    public AnchorPoint leftAnchor = new AnchorPoint();
    public AnchorPoint rightAnchor = new AnchorPoint(1f);
    public AnchorPoint bottomAnchor = new AnchorPoint();
    public AnchorPoint topAnchor = new AnchorPoint(1f);
    public AnchorUpdate updateAnchors = AnchorUpdate.OnUpdate;

    [NonSerialized] public float finalAlpha = 1f;
    protected int mUpdateFrame = -1;
    UIRect mParent;
    bool mParentFound;
    Camera mAnchorCamera;

    public GameObject cachedGameObject { get { return gameObject; } }
    public Transform cachedTransform { get { return transform; } }

    public Camera anchorCamera
    {
        get
        {
            if (mAnchorCamera == null)
                mAnchorCamera = NGUITools.FindCameraForLayer(gameObject.layer);
            return mAnchorCamera;
        }
    }

    public bool isFullyAnchored { get { return leftAnchor.target && rightAnchor.target && topAnchor.target && bottomAnchor.target; } }
    public virtual bool isAnchoredHorizontally { get { return leftAnchor.target || rightAnchor.target; } }
    public virtual bool isAnchoredVertically { get { return bottomAnchor.target || topAnchor.target; } }
    public virtual bool canBeAnchored { get { return true; } }
    public bool isAnchored { get { return (leftAnchor.target || rightAnchor.target || topAnchor.target || bottomAnchor.target) && canBeAnchored; } }

    public UIRect parent
    {
        get
        {
            if (!mParentFound)
            {
                mParentFound = true;
                mParent = transform.parent == null ? null : NGUITools.FindInParents<UIRect>(transform.parent);
            }
            return mParent;
        }
    }

    public UIRoot root
    {
        get
        {
            UIRect p = parent;
            return p != null ? p.root : NGUITools.FindInParents<UIRoot>(gameObject);
        }
    }

    public abstract float alpha { get; set; }
    public abstract float CalculateFinalAlpha(int frameID);
    public abstract Vector3[] localCorners { get; }
    public abstract Vector3[] worldCorners { get; }
    public abstract void SetRect(float x, float y, float width, float height);

    public virtual void Invalidate(bool includeChildren)
    {
        mUpdateFrame = -1;
        if (includeChildren)
        {
            foreach (UIRect child in GetComponentsInChildren<UIRect>())
            {
                if (child != this)
                    child.Invalidate(false);
            }
        }
    }

    public virtual Vector3[] GetSides(Transform relativeTo)
    {
        Vector3[] c = worldCorners;
        Vector3[] sides = new Vector3[4];
        sides[0] = Vector3.Lerp(c[0], c[1], 0.5f);
        sides[1] = Vector3.Lerp(c[1], c[2], 0.5f);
        sides[2] = Vector3.Lerp(c[2], c[3], 0.5f);
        sides[3] = Vector3.Lerp(c[3], c[0], 0.5f);
        if (relativeTo != null)
        {
            for (int i = 0; i < 4; ++i)
                sides[i] = relativeTo.InverseTransformPoint(sides[i]);
        }
        return sides;
    }

    public virtual void ParentHasChanged()
    {
        mParentFound = false;
        mAnchorCamera = null;
        Invalidate(false);
    }

    public void ResetAnchors()
    {
        foreach (AnchorPoint ap in new[] { leftAnchor, rightAnchor, bottomAnchor, topAnchor })
        {
            ap.rect = ap.target != null ? ap.target.GetComponent<UIRect>() : null;
            ap.targetCam = ap.target != null ? ap.target.GetComponent<Camera>() : null;
        }
    }

    public void SetAnchor(Transform t)
    {
        leftAnchor.target = t;
        rightAnchor.target = t;
        topAnchor.target = t;
        bottomAnchor.target = t;
        ResetAnchors();
        UpdateAnchors();
    }

    public void SetAnchor(GameObject go) { SetAnchor(go != null ? go.transform : null); }

    public void SetAnchor(GameObject go, int left, int bottom, int right, int top)
    {
        Transform t = go != null ? go.transform : null;
        leftAnchor.Set(t, 0f, left);
        rightAnchor.Set(t, 1f, right);
        bottomAnchor.Set(t, 0f, bottom);
        topAnchor.Set(t, 1f, top);
        ResetAnchors();
        UpdateAnchors();
    }

    // puts the rectangle where its anchors say: each side at relative * target's extent + absolute
    public void UpdateAnchors()
    {
        if (!isAnchored)
            return;
        mUpdateFrame = Time.frameCount;
        Transform p = transform.parent;
        Vector3[] lc = localCorners;
        float l = lc[0].x, b = lc[0].y, r = lc[2].x, t = lc[2].y;
        Vector3 pos = transform.localPosition;
        l += pos.x; r += pos.x; b += pos.y; t += pos.y;
        l = AnchorValue(leftAnchor, p, true, l);
        r = AnchorValue(rightAnchor, p, true, r);
        b = AnchorValue(bottomAnchor, p, false, b);
        t = AnchorValue(topAnchor, p, false, t);
        SetRect(l, b, r - l, t - b);
    }

    static float AnchorValue(AnchorPoint ap, Transform parent, bool horizontal, float current)
    {
        if (ap.target == null)
            return current;
        Vector3[] sides = ap.GetSides(parent);
        if (sides != null)
        {
            float from = horizontal ? sides[0].x : sides[3].y;
            float to = horizontal ? sides[2].x : sides[1].y;
            return Mathf.Lerp(from, to, ap.relative) + ap.absolute;
        }
        Vector3 pos = ap.target.position;
        if (parent != null)
            pos = parent.InverseTransformPoint(pos);
        return (horizontal ? pos.x : pos.y) + ap.absolute;
    }

    public void Update()
    {
        if (updateAnchors == AnchorUpdate.OnUpdate && mUpdateFrame != Time.frameCount)
            UpdateAnchors();
        OnUpdate();
    }

    protected virtual void OnUpdate() { }

    protected virtual void OnEnable()
    {
        if (updateAnchors == AnchorUpdate.OnEnable)
            UpdateAnchors();
    }

    protected virtual void Start()
    {
        if (updateAnchors == AnchorUpdate.OnStart)
            UpdateAnchors();
    }
}

// the vertices a widget would send to the GPU: kept as lists, filled by OnFill
public class UIGeometry
{
    public BetterList<Vector3> verts = new BetterList<Vector3>();
    public BetterList<Vector2> uvs = new BetterList<Vector2>();
    public BetterList<Color32> cols = new BetterList<Color32>();

    public bool hasVertices { get { return verts.size > 0; } }
    public void Clear() { verts.Clear(); uvs.Clear(); cols.Clear(); }
}

// one batch of widgets of a panel; nothing is rendered
public class UIDrawCall : MonoBehaviour
{
    public enum Clipping
    {
        None = 0,
        TextureMask = 1,
        SoftClip = 3,
        ConstrainButDontClip = 4,
    }

    static readonly List<UIDrawCall> s_inactive = new List<UIDrawCall>();

    public UIPanel panel;
    public Material baseMaterial;
    public Texture mainTexture;
    public int depthStart;
    public int depthEnd;
    public int renderQueue;

    // destroys the pooled inactive draw calls beyond maxSize
    public static void ReleaseInactive(int maxSize)
    {
        while (s_inactive.Count > Math.Max(0, maxSize))
        {
            UIDrawCall dc = s_inactive[s_inactive.Count - 1];
            s_inactive.RemoveAt(s_inactive.Count - 1);
            if (dc != null)
                Destroy(dc.gameObject);
        }
    }

    internal static void Recycle(UIDrawCall dc)
    {
        if (dc != null && !s_inactive.Contains(dc))
        {
            dc.gameObject.SetActive(false);
            s_inactive.Add(dc);
        }
    }
}

public class UIWidget : UIRect
{
    public enum Pivot
    {
        TopLeft,
        Top,
        TopRight,
        Left,
        Center,
        Right,
        BottomLeft,
        Bottom,
        BottomRight,
    }

    public enum AspectRatioSource
    {
        Free,
        BasedOnWidth,
        BasedOnHeight,
    }

    [SerializeField] protected Color mColor = Color.white;
    [SerializeField] protected Pivot mPivot = Pivot.Center;
    [SerializeField] protected int mWidth = 100;
    [SerializeField] protected int mHeight = 100;
    [SerializeField] protected int mDepth;
    protected Material mMat;
    protected Texture mTex;
    protected Shader mShader;
    protected bool mChanged = true;
    UIPanel mPanel;

    public AspectRatioSource keepAspectRatio = AspectRatioSource.Free;
    public float aspectRatio = 1f;
    public bool autoResizeBoxCollider;
    public bool hideIfOffScreen;
    public bool fillGeometry = true;
    public UIGeometry geometry = new UIGeometry();
    public UIDrawCall drawCall;
    public Vector4 drawRegion = new Vector4(0f, 0f, 1f, 1f);
    public GameObject modelGameObject;

    public UIPanel panel
    {
        get
        {
            if (mPanel == null)
                CreatePanel();
            return mPanel;
        }
        set { mPanel = value; }
    }

    public int width
    {
        get { return mWidth; }
        set
        {
            int w = Math.Max(value, minWidth);
            if (mWidth == w)
                return;
            mWidth = w;
            if (keepAspectRatio == AspectRatioSource.BasedOnWidth)
                mHeight = Math.Max(Mathf.RoundToInt(mWidth / aspectRatio), minHeight);
            MarkAsChanged();
        }
    }

    public int height
    {
        get { return mHeight; }
        set
        {
            int h = Math.Max(value, minHeight);
            if (mHeight == h)
                return;
            mHeight = h;
            if (keepAspectRatio == AspectRatioSource.BasedOnHeight)
                mWidth = Math.Max(Mathf.RoundToInt(mHeight * aspectRatio), minWidth);
            MarkAsChanged();
        }
    }

    public virtual int minWidth { get { return 2; } }
    public virtual int minHeight { get { return 2; } }

    public Color color
    {
        get { return mColor; }
        set
        {
            if (mColor == value)
                return;
            mColor = value;
            Invalidate(true);
        }
    }

    public override float alpha
    {
        get { return mColor.a; }
        set
        {
            if (mColor.a == value)
                return;
            mColor.a = value;
            Invalidate(true);
        }
    }

    public int depth
    {
        get { return mDepth; }
        set
        {
            if (mDepth == value)
                return;
            mDepth = value;
            if (mPanel != null)
                mPanel.SortWidgets();
            MarkAsChanged();
        }
    }

    // the pivot moves the widget so that its corners stay where they were
    public Pivot pivot
    {
        get { return mPivot; }
        set
        {
            if (mPivot == value)
                return;
            Vector3 before = worldCorners[0];
            mPivot = value;
            Vector3 after = worldCorners[0];
            transform.position = transform.position + before - after;
            MarkAsChanged();
        }
    }

    public Pivot rawPivot
    {
        get { return mPivot; }
        set { mPivot = value; MarkAsChanged(); }
    }

    public Vector2 pivotOffset { get { return GetPivotOffset(mPivot); } }

    public static Vector2 GetPivotOffset(Pivot pv)
    {
        Vector2 v = Vector2.zero;
        if (pv == Pivot.Top || pv == Pivot.Center || pv == Pivot.Bottom)
            v.x = 0.5f;
        else if (pv == Pivot.TopRight || pv == Pivot.Right || pv == Pivot.BottomRight)
            v.x = 1f;
        if (pv == Pivot.Left || pv == Pivot.Center || pv == Pivot.Right)
            v.y = 0.5f;
        else if (pv == Pivot.TopLeft || pv == Pivot.Top || pv == Pivot.TopRight)
            v.y = 1f;
        return v;
    }

    public int raycastDepth
    {
        get
        {
            UIPanel p = panel;
            return p != null ? mDepth + p.depth * 1000 : mDepth;
        }
    }

    public override bool canBeAnchored { get { return true; } }

    public virtual Material material
    {
        get { return mMat; }
        set { mMat = value; MarkAsChanged(); }
    }

    public virtual Texture mainTexture
    {
        get { return mTex != null ? mTex : (mMat != null ? mMat.mainTexture : null); }
        set { mTex = value; MarkAsChanged(); }
    }

    public virtual Shader shader
    {
        get { return mShader != null ? mShader : (mMat != null ? mMat.shader : null); }
        set { mShader = value; MarkAsChanged(); }
    }

    public virtual Vector4 border { get; set; }

    [Obsolete("Use width and height instead")]
    public Vector2 relativeSize { get { return Vector2.one; } }

    public bool hasBoxCollider { get { return GetComponent<BoxCollider>() != null; } }
    public bool isVisible { get { return enabled && gameObject.activeInHierarchy && finalAlpha > 0.001f; } }
    public bool hasVertices { get { return geometry != null && geometry.hasVertices; } }

    public Vector2 localSize { get { return new Vector2(mWidth, mHeight); } }

    public Vector3 localCenter
    {
        get
        {
            Vector3[] c = localCorners;
            return Vector3.Lerp(c[0], c[2], 0.5f);
        }
    }

    public Vector3 worldCenter { get { return transform.TransformPoint(localCenter); } }

    // left, bottom, right, top of the rectangle in local space, from the size and the pivot
    public virtual Vector4 drawingDimensions
    {
        get
        {
            Vector2 po = pivotOffset;
            float x0 = -po.x * mWidth, y0 = -po.y * mHeight;
            return new Vector4(x0, y0, x0 + mWidth, y0 + mHeight);
        }
    }

    public override Vector3[] localCorners
    {
        get
        {
            Vector2 po = pivotOffset;
            float x0 = -po.x * mWidth, y0 = -po.y * mHeight, x1 = x0 + mWidth, y1 = y0 + mHeight;
            return new[] { new Vector3(x0, y0, 0f), new Vector3(x0, y1, 0f), new Vector3(x1, y1, 0f), new Vector3(x1, y0, 0f) };
        }
    }

    public override Vector3[] worldCorners
    {
        get
        {
            Vector3[] c = localCorners;
            for (int i = 0; i < 4; ++i)
                c[i] = transform.TransformPoint(c[i]);
            return c;
        }
    }

    public static int FullCompareFunc(UIWidget left, UIWidget right)
    {
        int val = UIPanel.CompareFunc(left.panel, right.panel);
        return val == 0 ? PanelCompareFunc(left, right) : val;
    }

    public static int PanelCompareFunc(UIWidget left, UIWidget right)
    {
        if (left.mDepth < right.mDepth)
            return -1;
        if (left.mDepth > right.mDepth)
            return 1;
        return 0;
    }

    public Bounds CalculateBounds() { return CalculateBounds(null); }

    public Bounds CalculateBounds(Transform relativeParent)
    {
        Vector3[] c = relativeParent == null ? localCorners : worldCorners;
        if (relativeParent != null)
        {
            for (int i = 0; i < 4; ++i)
                c[i] = relativeParent.InverseTransformPoint(c[i]);
        }
        Bounds b = new Bounds(c[0], Vector3.zero);
        for (int i = 1; i < 4; ++i)
            b.Encapsulate(c[i]);
        return b;
    }

    public float CalculateCumulativeAlpha(int frameID)
    {
        UIRect p = parent;
        return p != null ? p.CalculateFinalAlpha(frameID) * mColor.a : mColor.a;
    }

    public override float CalculateFinalAlpha(int frameID)
    {
        finalAlpha = CalculateCumulativeAlpha(frameID);
        return finalAlpha;
    }

    public override void Invalidate(bool includeChildren)
    {
        mChanged = true;
        finalAlpha = CalculateCumulativeAlpha(Time.frameCount);
        base.Invalidate(includeChildren);
    }

    public override void ParentHasChanged()
    {
        base.ParentHasChanged();
        mPanel = null;
        CreatePanel();
    }

    // the layer of a widget follows its panel's
    public void CheckLayer()
    {
        if (mPanel != null && mPanel.gameObject.layer != gameObject.layer)
            gameObject.layer = mPanel.gameObject.layer;
    }

    // the game's own: whether the widget's layer may differ from its panel's
    public bool IsLayerChanglable { get { return mPanel == null || mPanel.gameObject.layer == gameObject.layer; } }

    public UIPanel CreatePanel()
    {
        if (mPanel == null && gameObject != null)
        {
            mPanel = UIPanel.Find(transform, true);
            if (mPanel != null)
            {
                CheckLayer();
                mPanel.AddWidget(this);
                Invalidate(false);
            }
        }
        return mPanel;
    }

    public virtual void MakePixelPerfect()
    {
        Vector3 pos = transform.localPosition;
        pos.x = Mathf.Round(pos.x);
        pos.y = Mathf.Round(pos.y);
        pos.z = Mathf.Round(pos.z);
        transform.localPosition = pos;
        int w = mWidth, h = mHeight;
        if ((w & 1) == 1)
            ++w;
        if ((h & 1) == 1)
            ++h;
        SetDimensions(w, h);
    }

    public virtual void MarkAsChanged()
    {
        mChanged = true;
        if (autoResizeBoxCollider)
            ResizeCollider();
        if (mPanel != null)
            mPanel.SetDirty();
    }

    public void ResizeCollider()
    {
        if (GetComponent<BoxCollider>() != null)
            NGUITools.UpdateWidgetCollider(gameObject, true);
    }

    public void SetDimensions(int w, int h)
    {
        if (mWidth == w && mHeight == h)
            return;
        mWidth = Math.Max(w, minWidth);
        mHeight = Math.Max(h, minHeight);
        if (keepAspectRatio == AspectRatioSource.BasedOnWidth)
            mHeight = Math.Max(Mathf.RoundToInt(mWidth / aspectRatio), minHeight);
        else if (keepAspectRatio == AspectRatioSource.BasedOnHeight)
            mWidth = Math.Max(Mathf.RoundToInt(mHeight * aspectRatio), minWidth);
        MarkAsChanged();
    }

    public void SetDirty() { MarkAsChanged(); }

    // x, y: the bottom-left corner in the parent's space; the pivot decides where the transform goes
    public override void SetRect(float x, float y, float width, float height)
    {
        Vector2 po = pivotOffset;
        float fx = Mathf.Lerp(x, x + width, po.x);
        float fy = Mathf.Lerp(y, y + height, po.y);
        int finalWidth = Mathf.FloorToInt(width + 0.5f);
        int finalHeight = Mathf.FloorToInt(height + 0.5f);
        if (po.x == 0.5f)
            finalWidth = (finalWidth >> 1) << 1;
        if (po.y == 0.5f)
            finalHeight = (finalHeight >> 1) << 1;
        Vector3 pos = transform.localPosition;
        pos.x = Mathf.Floor(fx + 0.5f);
        pos.y = Mathf.Floor(fy + 0.5f);
        if (finalWidth < minWidth)
            finalWidth = minWidth;
        if (finalHeight < minHeight)
            finalHeight = minHeight;
        transform.localPosition = pos;
        SetDimensions(finalWidth, finalHeight);
    }

    // rebuilds the vertices when something changed; true when they were rebuilt
    public bool UpdateGeometry(int frame)
    {
        CalculateFinalAlpha(frame);
        if (!mChanged)
            return false;
        mChanged = false;
        geometry.Clear();
        if (fillGeometry && isVisible)
            OnFill(geometry.verts, geometry.uvs, geometry.cols);
        return true;
    }

    public bool UpdateTransform(int frame)
    {
        mUpdateFrame = frame;
        return mChanged;
    }

    public bool UpdateVisibility(bool visibleByAlpha, bool visibleByPanel)
    {
        bool visible = visibleByAlpha && visibleByPanel;
        if (visible != (geometry != null && geometry.hasVertices))
        {
            mChanged = true;
            return true;
        }
        return false;
    }

    // the four corners of the drawing rectangle, in the widget's colour
    public virtual void OnFill(BetterList<Vector3> verts, BetterList<Vector2> uvs, BetterList<Color32> cols)
    {
        Vector4 v = drawingDimensions;
        verts.Add(new Vector3(v.x, v.y));
        verts.Add(new Vector3(v.x, v.w));
        verts.Add(new Vector3(v.z, v.w));
        verts.Add(new Vector3(v.z, v.y));
        uvs.Add(new Vector2(0f, 0f));
        uvs.Add(new Vector2(0f, 1f));
        uvs.Add(new Vector2(1f, 1f));
        uvs.Add(new Vector2(1f, 0f));
        Color c = mColor;
        c.a = finalAlpha;
        for (int i = 0; i < 4; ++i)
            cols.Add(c);
    }

    protected override void OnEnable()
    {
        CreatePanel();
        base.OnEnable();
    }

    protected virtual void OnDisable()
    {
        if (mPanel != null)
        {
            mPanel.RemoveWidget(this);
            mPanel = null;
        }
    }
}

// a game object that widgets sit on; NGUI's base of buttons, tables and grids
public abstract class UIWidgetContainer : MonoBehaviour
{
}

public class UISpriteData
{
    public string name = "Sprite";
    public int x;
    public int y;
    public int width;
    public int height;
    public int borderLeft;
    public int borderRight;
    public int borderTop;
    public int borderBottom;
    public int paddingLeft;
    public int paddingRight;
    public int paddingTop;
    public int paddingBottom;

    public bool hasBorder { get { return (borderLeft | borderRight | borderTop | borderBottom) != 0; } }
    public bool hasPadding { get { return (paddingLeft | paddingRight | paddingTop | paddingBottom) != 0; } }

    public void SetRect(int x, int y, int width, int height)
    {
        this.x = x;
        this.y = y;
        this.width = width;
        this.height = height;
    }

    public void SetPadding(int left, int bottom, int right, int top)
    {
        paddingLeft = left;
        paddingBottom = bottom;
        paddingRight = right;
        paddingTop = top;
    }

    public void SetBorder(int left, int bottom, int right, int top)
    {
        borderLeft = left;
        borderBottom = bottom;
        borderRight = right;
        borderTop = top;
    }

    public void CopyFrom(UISpriteData sd)
    {
        name = sd.name;
        x = sd.x;
        y = sd.y;
        width = sd.width;
        height = sd.height;
        CopyBorderFrom(sd);
        paddingLeft = sd.paddingLeft;
        paddingRight = sd.paddingRight;
        paddingTop = sd.paddingTop;
        paddingBottom = sd.paddingBottom;
    }

    public void CopyBorderFrom(UISpriteData sd)
    {
        borderLeft = sd.borderLeft;
        borderRight = sd.borderRight;
        borderTop = sd.borderTop;
        borderBottom = sd.borderBottom;
    }
}

public class UIAtlas : MonoBehaviour
{
    [SerializeField] List<UISpriteData> mSprites = new List<UISpriteData>();
    Material mMaterial;
    UIAtlas mReplacement;
    float mPixelSize = 1f;

    public bool alone;
    public string externalMaterialImagePath;

    public Material spriteMaterial
    {
        get { return mReplacement != null ? mReplacement.spriteMaterial : mMaterial; }
        set
        {
            if (mReplacement != null)
                mReplacement.spriteMaterial = value;
            else
                mMaterial = value;
            MarkAsChanged();
        }
    }

    public bool premultipliedAlpha
    {
        get
        {
            Material mat = spriteMaterial;
            return mat != null && mat.shader != null && mat.shader.name.Contains("Premultiplied");
        }
    }

    public List<UISpriteData> spriteList
    {
        get { return mReplacement != null ? mReplacement.spriteList : mSprites; }
        set
        {
            if (mReplacement != null)
                mReplacement.spriteList = value;
            else
                mSprites = value ?? new List<UISpriteData>();
        }
    }

    public Texture texture
    {
        get
        {
            Material mat = spriteMaterial;
            return mat != null ? mat.mainTexture : null;
        }
    }

    public float pixelSize
    {
        get { return mReplacement != null ? mReplacement.pixelSize : mPixelSize; }
        set
        {
            if (mReplacement != null)
                mReplacement.pixelSize = value;
            else
                mPixelSize = Mathf.Clamp(value, 0.25f, 4f);
            MarkAsChanged();
        }
    }

    public UIAtlas replacement
    {
        get { return mReplacement; }
        set
        {
            UIAtlas rep = value;
            if (rep == this)
                rep = null;
            if (mReplacement != rep)
            {
                if (rep != null && rep.replacement == this)
                    rep.replacement = null;
                mReplacement = rep;
                MarkAsChanged();
            }
        }
    }

    public UISpriteData GetSprite(string name)
    {
        if (mReplacement != null)
            return mReplacement.GetSprite(name);
        if (string.IsNullOrEmpty(name))
            return null;
        foreach (UISpriteData s in mSprites)
        {
            if (s.name == name)
                return s;
        }
        return null;
    }

    public void SortAlphabetically()
    {
        mSprites.Sort((a, b) => string.CompareOrdinal(a.name, b.name));
    }

    // the game's own hook: a material whose texture is loaded from a path outside the atlas
    public void SetExternalMaterial(Material material, string path)
    {
        externalMaterialImagePath = path;
        spriteMaterial = material;
    }

    public static bool CheckIfRelated(UIAtlas a, UIAtlas b)
    {
        if (a == null || b == null)
            return false;
        return a == b || a.References(b) || b.References(a);
    }

    bool References(UIAtlas atlas)
    {
        if (atlas == null)
            return false;
        if (atlas == this)
            return true;
        return mReplacement != null && mReplacement.References(atlas);
    }

    // every sprite and label using this atlas (or a font on it) is rebuilt
    public void MarkAsChanged()
    {
        foreach (UISprite sp in (UISprite[])FindObjectsOfType(typeof(UISprite)))
        {
            if (CheckIfRelated(this, sp.atlas))
                sp.MarkAsChanged();
        }
        foreach (UIFont font in (UIFont[])FindObjectsOfType(typeof(UIFont)))
        {
            if (CheckIfRelated(this, font.atlas))
                font.MarkAsChanged();
        }
    }
}

public class UISprite : UIWidget
{
    public enum Type
    {
        Simple,
        Sliced,
        Tiled,
        Filled,
        Advanced,
    }

    UIAtlas mAtlas;
    string mSpriteName;
    public Type type = Type.Simple;
    public bool fillCenter = true;
    public bool invert;
    float mFillAmount = 1f;
    public bool isCustomUV;
    public float customUOffset;
    public float customVOffset;
    public float customUScale = 1f;
    public float customVScale = 1f;

    public UIAtlas atlas
    {
        get { return mAtlas; }
        set
        {
            if (mAtlas == value)
                return;
            mAtlas = value;
            if (string.IsNullOrEmpty(mSpriteName) && mAtlas != null && mAtlas.spriteList.Count > 0)
                mSpriteName = mAtlas.spriteList[0].name;
            MarkAsChanged();
        }
    }

    public string spriteName
    {
        get { return mSpriteName; }
        set
        {
            if (mSpriteName == value)
                return;
            mSpriteName = value;
            MarkAsChanged();
        }
    }

    public bool isValid { get { return GetAtlasSprite() != null; } }

    public float fillAmount
    {
        get { return mFillAmount; }
        set
        {
            float val = Mathf.Clamp01(value);
            if (mFillAmount == val)
                return;
            mFillAmount = val;
            MarkAsChanged();
        }
    }

    public UISpriteData GetAtlasSprite()
    {
        return mAtlas != null ? mAtlas.GetSprite(mSpriteName) : null;
    }

    public override Material material
    {
        get { return mAtlas != null ? mAtlas.spriteMaterial : base.material; }
        set { base.material = value; }
    }

    public bool premultipliedAlpha { get { return mAtlas != null && mAtlas.premultipliedAlpha; } }
    public float pixelSize { get { return mAtlas != null ? mAtlas.pixelSize : 1f; } }

    public override Vector4 border
    {
        get
        {
            UISpriteData sp = GetAtlasSprite();
            return sp == null ? Vector4.zero : new Vector4(sp.borderLeft, sp.borderBottom, sp.borderRight, sp.borderTop);
        }
        set { }
    }

    public override int minWidth
    {
        get
        {
            Vector4 b = border;
            return type == Type.Sliced || type == Type.Advanced ? Math.Max(2, Mathf.RoundToInt((b.x + b.z) * pixelSize)) : 2;
        }
    }

    public override int minHeight
    {
        get
        {
            Vector4 b = border;
            return type == Type.Sliced || type == Type.Advanced ? Math.Max(2, Mathf.RoundToInt((b.y + b.w) * pixelSize)) : 2;
        }
    }

    // the size of the sprite in the atlas, padding included
    public override void MakePixelPerfect()
    {
        UISpriteData sp = GetAtlasSprite();
        if (sp != null && (type == Type.Simple || type == Type.Filled || !sp.hasBorder))
        {
            int w = Mathf.RoundToInt(pixelSize * (sp.width + sp.paddingLeft + sp.paddingRight));
            int h = Mathf.RoundToInt(pixelSize * (sp.height + sp.paddingTop + sp.paddingBottom));
            if ((w & 1) == 1)
                ++w;
            if ((h & 1) == 1)
                ++h;
            width = w;
            height = h;
        }
        base.MakePixelPerfect();
    }
}

public class UITexture : UIWidget
{
    public Rect uvRect = new Rect(0f, 0f, 1f, 1f);
    public bool premultipliedAlpha;
}

public class UI2DSprite : UIWidget
{
    Sprite mSprite;
    public bool premultipliedAlpha;

    public Sprite sprite2D
    {
        get { return mSprite; }
        set
        {
            if (mSprite == value)
                return;
            mSprite = value;
            MarkAsChanged();
        }
    }
}

// cycles a sprite through the atlas sprites whose names start with namePrefix
public class UISpriteAnimation : MonoBehaviour
{
    [SerializeField] protected int mFPS = 30;
    [SerializeField] protected string mPrefix = "";
    [SerializeField] protected bool mLoop = true;
    protected UISprite mSprite;
    protected float mDelta;
    protected int mIndex;
    protected bool mActive = true;
    protected List<string> mSpriteNames = new List<string>();

    public int frames { get { return mSpriteNames.Count; } }
    public int framesPerSecond { get { return mFPS; } set { mFPS = value; } }
    public string namePrefix { get { return mPrefix; } set { if (mPrefix != value) { mPrefix = value; RebuildSpriteList(); } } }
    public bool loop { get { return mLoop; } set { mLoop = value; } }
    public bool isPlaying { get { return mActive; } }

    protected virtual void Start() { RebuildSpriteList(); }

    protected virtual void Update()
    {
        if (!mActive || mSpriteNames.Count < 2 || mFPS <= 0)
            return;
        mDelta += RealTime.deltaTime;
        float rate = 1f / mFPS;
        while (rate < mDelta)
        {
            mDelta = rate > 0f ? mDelta - rate : 0f;
            if (++mIndex >= mSpriteNames.Count)
            {
                mIndex = 0;
                mActive = mLoop;
            }
            if (mActive)
                mSprite.spriteName = mSpriteNames[mIndex];
        }
    }

    public void RebuildSpriteList()
    {
        if (mSprite == null)
            mSprite = GetComponent<UISprite>();
        mSpriteNames.Clear();
        if (mSprite != null && mSprite.atlas != null)
        {
            foreach (UISpriteData sd in mSprite.atlas.spriteList)
            {
                if (string.IsNullOrEmpty(mPrefix) || sd.name.StartsWith(mPrefix))
                    mSpriteNames.Add(sd.name);
            }
            mSpriteNames.Sort();
        }
    }

    public void Play() { mActive = true; }
    public void Pause() { mActive = false; }

    public void ResetToBeginning()
    {
        mActive = true;
        mIndex = 0;
        if (mSprite != null && mSpriteNames.Count > 0)
            mSprite.spriteName = mSpriteNames[mIndex];
    }

    public void Reset() { ResetToBeginning(); }
}

// cycles a UI2DSprite through its frames
public class UI2DSpriteAnimation : MonoBehaviour
{
    public int framerate = 20;
    public bool ignoreTimeScale = true;
    public bool loop = true;
    public Sprite[] frames;
    UI2DSprite mNguiSprite;
    int mIndex;
    float mUpdate;

    public bool isPlaying { get { return enabled; } }

    public void Play()
    {
        if (frames != null && frames.Length > 0)
        {
            if (!enabled && !loop)
            {
                int newIndex = framerate > 0 ? mIndex + 1 : mIndex - 1;
                if (newIndex < 0 || newIndex >= frames.Length)
                    mIndex = framerate < 0 ? frames.Length - 1 : 0;
            }
            enabled = true;
            UpdateSprite();
        }
    }

    public void Pause() { enabled = false; }

    public void ResetToBeginning()
    {
        mIndex = framerate < 0 ? (frames != null ? frames.Length - 1 : 0) : 0;
        UpdateSprite();
    }

    void Start() { Play(); }

    void Update()
    {
        if (frames == null || frames.Length == 0)
        {
            enabled = false;
            return;
        }
        if (framerate == 0)
            return;
        float time = ignoreTimeScale ? RealTime.time : Time.time;
        if (mUpdate < time)
        {
            mUpdate = time;
            int newIndex = framerate > 0 ? mIndex + 1 : mIndex - 1;
            if (!loop && (newIndex < 0 || newIndex >= frames.Length))
            {
                enabled = false;
                return;
            }
            mIndex = (newIndex + frames.Length) % frames.Length;
            UpdateSprite();
            mUpdate = time + Mathf.Abs(1f / framerate);
        }
    }

    void UpdateSprite()
    {
        if (mNguiSprite == null)
            mNguiSprite = GetComponent<UI2DSprite>();
        if (mNguiSprite != null && frames != null && mIndex < frames.Length)
            mNguiSprite.sprite2D = frames[mIndex];
    }
}
