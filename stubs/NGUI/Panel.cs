// Stand-in for NGUI (Tasharen's UI library for Unity): called members only, written from this game's callers.
// Panels and layout: UIPanel, UIRoot, UIScrollView, UIProgressBar, UIScrollBar, SpringPanel, UIGrid, UITable,
// UIWrapContent, UICenterOnChild/OnClick, UIAnchor, UIStretch, UIFollowTarget, UIOrthoCamera, UIViewport.
using System;
using System.Collections.Generic;
using UnityEngine;

public class UIPanel : UIRect
{
    public enum RenderQueue
    {
        Automatic,
        StartAt,
        Explicit,
    }

    public static List<UIPanel> list = new List<UIPanel>();

    public bool showInPanelTool = true;
    public bool generateNormals;
    public bool widgetsAreStatic;
    public bool cullWhileDragging = true;
    public bool alwaysOnScreen;
    public bool anchorOffset;
    public bool softBorderPadding = true;
    public bool usedForUI = true;
    public RenderQueue renderQueue = RenderQueue.Automatic;
    public int startingRenderQueue = 3000;
    public List<UIWidget> widgets = new List<UIWidget>();
    public List<UIDrawCall> drawCalls = new List<UIDrawCall>();
    public Vector3 drawCallOffset = Vector3.zero;
    public bool halfPixelOffset;

    float mAlpha = 1f;
    int mDepth;
    int mSortingOrder;
    UIDrawCall.Clipping mClipping = UIDrawCall.Clipping.None;
    Vector4 mClipRange = new Vector4(0f, 0f, 300f, 200f);
    Vector2 mClipSoftness = new Vector2(4f, 4f);
    Vector2 mClipOffset = Vector2.zero;
    bool mRebuild;
    UIPanel mParentPanel;

    public static int nextUnusedDepth
    {
        get
        {
            int highest = int.MinValue;
            foreach (UIPanel p in list)
                highest = Math.Max(highest, p.depth);
            return highest == int.MinValue ? 0 : highest + 1;
        }
    }

    public static int CompareFunc(UIPanel a, UIPanel b)
    {
        if (a == b)
            return 0;
        if (a == null)
            return -1;
        if (b == null)
            return 1;
        if (a.mDepth < b.mDepth)
            return -1;
        if (a.mDepth > b.mDepth)
            return 1;
        return a.GetInstanceID() < b.GetInstanceID() ? -1 : 1;
    }

    public override bool canBeAnchored { get { return mClipping != UIDrawCall.Clipping.None; } }

    public override float alpha
    {
        get { return mAlpha; }
        set
        {
            float val = Mathf.Clamp01(value);
            if (mAlpha == val)
                return;
            mAlpha = val;
            SetDirty();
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
            list.Sort(CompareFunc);
        }
    }

    public int sortingOrder
    {
        get { return mSortingOrder; }
        set { mSortingOrder = value; }
    }

    public float width { get { return GetViewSize().x; } }
    public float height { get { return GetViewSize().y; } }

    public UIPanel parentPanel { get { return mParentPanel; } }

    public int clipCount
    {
        get
        {
            int count = 0;
            for (UIPanel p = this; p != null; p = p.mParentPanel)
            {
                if (p.mClipping == UIDrawCall.Clipping.SoftClip || p.mClipping == UIDrawCall.Clipping.TextureMask)
                    ++count;
            }
            return count;
        }
    }

    public bool hasClipping { get { return mClipping == UIDrawCall.Clipping.SoftClip || mClipping == UIDrawCall.Clipping.TextureMask; } }
    public bool hasCumulativeClipping { get { return clipCount != 0; } }

    public UIDrawCall.Clipping clipping
    {
        get { return mClipping; }
        set
        {
            if (mClipping == value)
                return;
            mClipping = value;
            SetDirty();
        }
    }

    public Vector2 clipOffset
    {
        get { return mClipOffset; }
        set
        {
            if (mClipOffset == value)
                return;
            mClipOffset = value;
            SetDirty();
        }
    }

    // centre x, y and size z, w of the clip rectangle before clipOffset
    public Vector4 baseClipRegion
    {
        get { return mClipRange; }
        set
        {
            if (mClipRange == value)
                return;
            mClipRange = value;
            SetDirty();
        }
    }

    public Vector4 finalClipRegion
    {
        get
        {
            Vector2 size = GetViewSize();
            if (mClipping != UIDrawCall.Clipping.None)
                return new Vector4(mClipRange.x + mClipOffset.x, mClipRange.y + mClipOffset.y, size.x, size.y);
            return new Vector4(0f, 0f, size.x, size.y);
        }
    }

    public Vector2 clipSoftness
    {
        get { return mClipSoftness; }
        set { mClipSoftness = value; SetDirty(); }
    }

    public override Vector3[] localCorners
    {
        get
        {
            Vector4 cr = finalClipRegion;
            float x0 = cr.x - 0.5f * cr.z, y0 = cr.y - 0.5f * cr.w, x1 = x0 + cr.z, y1 = y0 + cr.w;
            return new[] { new Vector3(x0, y0), new Vector3(x0, y1), new Vector3(x1, y1), new Vector3(x1, y0) };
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

    // the clip size, or the screen in UI units when the panel does not clip
    public Vector2 GetViewSize()
    {
        if (mClipping != UIDrawCall.Clipping.None)
            return new Vector2(mClipRange.z, mClipRange.w);
        Vector2 size = NGUITools.screenSize;
        UIRoot rt = root;
        if (rt != null)
            size *= rt.GetPixelSizeAdjustment(Mathf.RoundToInt(size.y));
        return size;
    }

    public override float CalculateFinalAlpha(int frameID)
    {
        UIRect pt = parent;
        finalAlpha = pt != null ? pt.CalculateFinalAlpha(frameID) * mAlpha : mAlpha;
        return finalAlpha;
    }

    public override void SetRect(float x, float y, float width, float height)
    {
        int w = Mathf.FloorToInt(width + 0.5f);
        int h = Mathf.FloorToInt(height + 0.5f);
        w = (w >> 1) << 1;
        h = (h >> 1) << 1;
        Transform t = transform;
        Vector3 pos = t.localPosition;
        pos.x = Mathf.Floor(x + 0.5f);
        pos.y = Mathf.Floor(y + 0.5f);
        if (w < 2)
            w = 2;
        if (h < 2)
            h = 2;
        baseClipRegion = new Vector4(pos.x + w * 0.5f - t.localPosition.x, pos.y + h * 0.5f - t.localPosition.y, w, h);
    }

    public override Vector3[] GetSides(Transform relativeTo)
    {
        return base.GetSides(relativeTo);
    }

    public override void Invalidate(bool includeChildren)
    {
        base.Invalidate(includeChildren);
        SetDirty();
    }

    public override void ParentHasChanged()
    {
        base.ParentHasChanged();
        FindParent();
    }

    void FindParent()
    {
        Transform p = transform.parent;
        mParentPanel = p != null ? NGUITools.FindInParents<UIPanel>(p.gameObject) : null;
    }

    // the panel that the transform belongs to, made on the topmost object when asked and missing
    public static UIPanel Find(Transform trans) { return Find(trans, false, -1); }
    public static UIPanel Find(Transform trans, bool createIfMissing) { return Find(trans, createIfMissing, -1); }

    public static UIPanel Find(Transform trans, bool createIfMissing, int layer)
    {
        if (trans == null)
            return null;
        UIPanel panel = NGUITools.FindInParents<UIPanel>(trans);
        if (panel == null && createIfMissing)
            panel = NGUITools.CreateUI(trans, false, layer);
        return panel;
    }

    public void AddWidget(UIWidget w)
    {
        if (w == null || widgets.Contains(w))
            return;
        widgets.Add(w);
        w.panel = this;
        SortWidgets();
        SetDirty();
    }

    public void RemoveWidget(UIWidget w)
    {
        if (widgets.Remove(w))
        {
            if (w.drawCall != null)
                w.drawCall = null;
            SetDirty();
        }
    }

    public void SortWidgets()
    {
        widgets.Sort(UIWidget.PanelCompareFunc);
        mRebuild = true;
    }

    public bool Affects(UIWidget w)
    {
        if (w == null)
            return false;
        UIPanel expected = w.panel;
        for (UIPanel p = this; expected != null;)
        {
            if (p == expected)
                return true;
            expected = expected.mParentPanel;
        }
        return false;
    }

    public void SetDirty()
    {
        foreach (UIWidget w in widgets)
        {
            if (w != null)
                w.Invalidate(false);
        }
        mRebuild = true;
    }

    public void Refresh()
    {
        mRebuild = true;
        LateUpdate();
    }

    public UIDrawCall FindDrawCall(UIWidget w)
    {
        foreach (UIDrawCall dc in drawCalls)
        {
            if (dc != null && w.depth >= dc.depthStart && w.depth <= dc.depthEnd && dc.baseMaterial == w.material)
                return dc;
        }
        return null;
    }

    // widgets in depth order, one draw call per run of the same material
    void LateUpdate()
    {
        if (!mRebuild)
        {
            foreach (UIWidget w in widgets)
            {
                if (w != null && w.enabled && w.UpdateGeometry(Time.frameCount))
                    mRebuild = true;
            }
            if (!mRebuild)
                return;
        }
        mRebuild = false;
        foreach (UIDrawCall dc in drawCalls)
            UIDrawCall.Recycle(dc);
        drawCalls.Clear();
        UIDrawCall current = null;
        int rq = startingRenderQueue;
        foreach (UIWidget w in widgets)
        {
            if (w == null || !w.enabled)
                continue;
            w.UpdateGeometry(Time.frameCount);
            if (current == null || current.baseMaterial != w.material)
            {
                GameObject go = new GameObject("_UIDrawCall");
                go.hideFlags = HideFlags.DontSave;
                current = go.AddComponent<UIDrawCall>();
                current.panel = this;
                current.baseMaterial = w.material;
                current.mainTexture = w.mainTexture;
                current.depthStart = w.depth;
                current.renderQueue = renderQueue == RenderQueue.Explicit ? startingRenderQueue : rq++;
                drawCalls.Add(current);
            }
            current.depthEnd = w.depth;
            w.drawCall = current;
        }
    }

    public bool IsVisible(Vector3 a, Vector3 b, Vector3 c, Vector3 d)
    {
        if (mClipping == UIDrawCall.Clipping.None || mClipping == UIDrawCall.Clipping.ConstrainButDontClip)
            return true;
        Vector4 cr = finalClipRegion;
        float x0 = cr.x - cr.z * 0.5f, x1 = cr.x + cr.z * 0.5f, y0 = cr.y - cr.w * 0.5f, y1 = cr.y + cr.w * 0.5f;
        Vector3 la = transform.InverseTransformPoint(a), lb = transform.InverseTransformPoint(b);
        Vector3 lc = transform.InverseTransformPoint(c), ld = transform.InverseTransformPoint(d);
        float minX = Mathf.Min(Mathf.Min(la.x, lb.x), Mathf.Min(lc.x, ld.x)), maxX = Mathf.Max(Mathf.Max(la.x, lb.x), Mathf.Max(lc.x, ld.x));
        float minY = Mathf.Min(Mathf.Min(la.y, lb.y), Mathf.Min(lc.y, ld.y)), maxY = Mathf.Max(Mathf.Max(la.y, lb.y), Mathf.Max(lc.y, ld.y));
        return maxX >= x0 && minX <= x1 && maxY >= y0 && minY <= y1;
    }

    public bool IsVisible(Vector3 worldPos)
    {
        if (mAlpha < 0.001f)
            return false;
        return IsVisible(worldPos, worldPos, worldPos, worldPos);
    }

    public bool IsVisible(UIWidget w)
    {
        if (w == null || !w.enabled || w.alpha < 0.001f || mAlpha < 0.001f)
            return false;
        Vector3[] c = w.worldCorners;
        return IsVisible(c[0], c[1], c[2], c[3]);
    }

    public Vector3 CalculateConstrainOffset(Vector2 min, Vector2 max)
    {
        Vector4 cr = finalClipRegion;
        float ox = cr.z * 0.5f, oy = cr.w * 0.5f;
        Vector2 minArea = new Vector2(cr.x - ox, cr.y - oy);
        Vector2 maxArea = new Vector2(cr.x + ox, cr.y + oy);
        if (softBorderPadding && mClipping == UIDrawCall.Clipping.SoftClip)
        {
            minArea += mClipSoftness;
            maxArea -= mClipSoftness;
        }
        return ConstrainRect(min, max, minArea, maxArea);
    }

    // how far the rectangle must move to stand inside the area (or, when larger, to cover it)
    public static Vector2 ConstrainRect(Vector2 minRect, Vector2 maxRect, Vector2 minArea, Vector2 maxArea)
    {
        Vector2 offset = Vector2.zero;
        float contentX = maxRect.x - minRect.x, contentY = maxRect.y - minRect.y;
        float areaX = maxArea.x - minArea.x, areaY = maxArea.y - minArea.y;
        if (contentX > areaX)
        {
            float diff = contentX - areaX;
            minArea.x -= diff;
            maxArea.x += diff;
        }
        if (contentY > areaY)
        {
            float diff = contentY - areaY;
            minArea.y -= diff;
            maxArea.y += diff;
        }
        if (minRect.x < minArea.x)
            offset.x += minArea.x - minRect.x;
        if (maxRect.x > maxArea.x)
            offset.x -= maxRect.x - maxArea.x;
        if (minRect.y < minArea.y)
            offset.y += minArea.y - minRect.y;
        if (maxRect.y > maxArea.y)
            offset.y -= maxRect.y - maxArea.y;
        return offset;
    }

    public bool ConstrainTargetToBounds(Transform target, ref Bounds targetBounds, bool immediate)
    {
        Vector3 offset = CalculateConstrainOffset(targetBounds.min, targetBounds.max);
        if (offset.sqrMagnitude <= 0f)
            return false;
        if (immediate)
        {
            target.localPosition = target.localPosition + offset;
            targetBounds.center = targetBounds.center + offset;
            SpringPosition sp = target.GetComponent<SpringPosition>();
            if (sp != null)
                sp.enabled = false;
        }
        else
        {
            SpringPosition sp = SpringPosition.Begin(target.gameObject, target.localPosition + offset, 13f);
            sp.ignoreTimeScale = true;
            sp.worldSpace = false;
        }
        return true;
    }

    public bool ConstrainTargetToBounds(Transform target, bool immediate)
    {
        Bounds bounds = NGUIMath.CalculateRelativeWidgetBounds(transform, target);
        return ConstrainTargetToBounds(target, ref bounds, immediate);
    }

    void Awake()
    {
        FindParent();
    }

    protected override void OnEnable()
    {
        if (!list.Contains(this))
        {
            list.Add(this);
            list.Sort(CompareFunc);
        }
        mRebuild = true;
        base.OnEnable();
    }

    void OnDisable()
    {
        list.Remove(this);
        foreach (UIDrawCall dc in drawCalls)
            UIDrawCall.Recycle(dc);
        drawCalls.Clear();
    }
}

public class UIRoot : MonoBehaviour
{
    public enum Scaling
    {
        PixelPerfect,
        FixedSize,
        FixedSizeOnMobiles,
    }

    public static List<UIRoot> list = new List<UIRoot>();

    public Scaling scalingStyle = Scaling.PixelPerfect;
    public int manualHeight = 720;
    public int minimumHeight = 320;
    public int maximumHeight = 1536;
    public bool adjustByDPI;
    public bool shrinkPortraitUI;

    // the height the UI is laid out for
    public int activeHeight
    {
        get
        {
            int height = Math.Max(2, Screen.height);
            if (scalingStyle == Scaling.FixedSize)
                return manualHeight;
            if (shrinkPortraitUI && Screen.height > Screen.width)
                height = Mathf.RoundToInt(height * ((float)Screen.height / Math.Max(1, Screen.width)));
            if (height < minimumHeight)
                return minimumHeight;
            if (height > maximumHeight)
                return maximumHeight;
            return height;
        }
    }

    public float pixelSizeAdjustment { get { return GetPixelSizeAdjustment(Screen.height); } }

    public static float GetPixelSizeAdjustment(GameObject go)
    {
        UIRoot root = NGUITools.FindInParents<UIRoot>(go);
        return root != null ? root.pixelSizeAdjustment : 1f;
    }

    public float GetPixelSizeAdjustment(int height)
    {
        height = Math.Max(2, height);
        if (scalingStyle == Scaling.FixedSize)
            return (float)manualHeight / height;
        if (height < minimumHeight)
            return (float)minimumHeight / height;
        if (height > maximumHeight)
            return (float)maximumHeight / height;
        return 1f;
    }

    public static void Broadcast(string funcName)
    {
        foreach (UIRoot root in list.ToArray())
        {
            if (root != null)
                root.BroadcastMessage(funcName, null, SendMessageOptions.DontRequireReceiver);
        }
    }

    public static void Broadcast(string funcName, object param)
    {
        if (param == null)
        {
            Debug.LogError("SendMessage is bugged when you try to pass 'null' in the parameter field. It behaves as if no parameter was specified.");
            return;
        }
        foreach (UIRoot root in list.ToArray())
        {
            if (root != null)
                root.BroadcastMessage(funcName, param, SendMessageOptions.DontRequireReceiver);
        }
    }

    void OnEnable() { list.Add(this); }
    void OnDisable() { list.Remove(this); }
    void Start() { UpdateScale(); }
    void Update() { UpdateScale(); }

    // one UI unit a pixel of activeHeight: the root scales to 2 / activeHeight
    void UpdateScale()
    {
        float size = 2f / activeHeight;
        Vector3 ls = transform.localScale;
        if (Mathf.Abs(ls.x - size) > float.Epsilon || Mathf.Abs(ls.y - size) > float.Epsilon || Mathf.Abs(ls.z - size) > float.Epsilon)
            transform.localScale = new Vector3(size, size, size);
    }
}

public class UIProgressBar : UIWidgetContainer
{
    public enum FillDirection
    {
        LeftToRight,
        RightToLeft,
        BottomToTop,
        TopToBottom,
    }

    public static UIProgressBar current;

    public Transform thumb;
    public UIWidget foregroundWidget;
    public UIWidget backgroundWidget;
    public FillDirection fillDirection = FillDirection.LeftToRight;
    public int numberOfSteps;
    public List<EventDelegate> onChange = new List<EventDelegate>();
    public float MinValue;
    public float MaxValue = 1f;
    public bool autoprogress;

    protected float mValue = 1f;
    bool mAutoSign;
    float mAutoSpeed;
    float mAutoLeft;

    public Transform cachedTransform { get { return transform; } }
    public Camera cachedCamera { get { return NGUITools.FindCameraForLayer(gameObject.layer); } }

    public float value
    {
        get
        {
            if (numberOfSteps > 1)
                return Mathf.Round(mValue * (numberOfSteps - 1)) / (numberOfSteps - 1);
            return mValue;
        }
        set { Set(value, true); }
    }

    public float normalizedValue { get { return value; } set { this.value = value; } }

    public float alpha
    {
        get
        {
            if (foregroundWidget != null)
                return foregroundWidget.alpha;
            if (backgroundWidget != null)
                return backgroundWidget.alpha;
            return 1f;
        }
        set
        {
            if (foregroundWidget != null)
                foregroundWidget.alpha = value;
            if (backgroundWidget != null)
                backgroundWidget.alpha = value;
            if (thumb != null)
            {
                UIWidget w = thumb.GetComponent<UIWidget>();
                if (w != null)
                    w.alpha = value;
            }
        }
    }

    protected void Set(float input, bool notify)
    {
        float val = Mathf.Clamp01(input);
        if (mValue == val)
            return;
        float before = value;
        mValue = val;
        if (notify && before != value)
        {
            ForceUpdate();
            if (current == null)
            {
                current = this;
                EventDelegate.Execute(onChange);
                current = null;
            }
        }
    }

    // the foreground widget shows the share of the value along the fill direction; the thumb sits at its end
    public virtual void ForceUpdate()
    {
        float v = value;
        bool horizontal = fillDirection == FillDirection.LeftToRight || fillDirection == FillDirection.RightToLeft;
        if (foregroundWidget != null)
        {
            UISprite sprite = foregroundWidget as UISprite;
            if (sprite != null && sprite.type == UISprite.Type.Filled)
            {
                sprite.fillAmount = v;
            }
            else if (backgroundWidget != null)
            {
                Vector4 bg = backgroundWidget.drawingDimensions;
                if (horizontal)
                    foregroundWidget.width = Mathf.Max(2, Mathf.RoundToInt((bg.z - bg.x) * v));
                else
                    foregroundWidget.height = Mathf.Max(2, Mathf.RoundToInt((bg.w - bg.y) * v));
            }
            foregroundWidget.enabled = v > 0.001f || sprite == null || sprite.type != UISprite.Type.Filled;
        }
        if (thumb != null && (foregroundWidget != null || backgroundWidget != null))
        {
            Vector3[] c = (backgroundWidget != null ? backgroundWidget : foregroundWidget).worldCorners;
            float f = fillDirection == FillDirection.RightToLeft || fillDirection == FillDirection.TopToBottom ? 1f - v : v;
            Vector3 pos = horizontal ? Vector3.Lerp(Vector3.Lerp(c[0], c[1], 0.5f), Vector3.Lerp(c[2], c[3], 0.5f), f)
                : Vector3.Lerp(Vector3.Lerp(c[0], c[3], 0.5f), Vector3.Lerp(c[1], c[2], 0.5f), f);
            thumb.position = pos;
        }
    }

    // the game's own addition: the value runs from autostart up (sign) or down by progressPerStep in all,
    // progressPerSecond a second, wrapping between MinValue and MaxValue
    public void AutoProgress(bool sign, float autostart, float progressPerSecond, float progressPerStep)
    {
        mAutoSign = sign;
        mAutoSpeed = Mathf.Abs(progressPerSecond);
        mAutoLeft = Mathf.Abs(progressPerStep);
        autoprogress = mAutoSpeed > 0f && mAutoLeft > 0f;
        value = Mathf.InverseLerp(MinValue, MaxValue, autostart);
    }

    protected virtual void Update()
    {
        if (!autoprogress)
            return;
        float range = MaxValue - MinValue;
        if (range <= 0f)
        {
            autoprogress = false;
            return;
        }
        float step = Mathf.Min(mAutoSpeed * Time.deltaTime, mAutoLeft);
        mAutoLeft -= step;
        float v = Mathf.Lerp(MinValue, MaxValue, mValue) + (mAutoSign ? step : -step);
        if (v > MaxValue)
            v = MinValue + (v - MaxValue);
        else if (v < MinValue)
            v = MaxValue - (MinValue - v);
        value = (v - MinValue) / range;
        if (mAutoLeft <= 0f)
            autoprogress = false;
    }

    protected virtual void Start() { ForceUpdate(); }
}

public class UISlider : UIProgressBar
{
}

public class UIScrollBar : UISlider
{
    protected float mSize = 1f;

    [Obsolete("Use 'value' instead")]
    public float scrollValue { get { return value; } set { this.value = value; } }

    public float barSize
    {
        get { return mSize; }
        set
        {
            float val = Mathf.Clamp01(value);
            if (mSize == val)
                return;
            mSize = val;
            ForceUpdate();
            if (current == null)
            {
                current = this;
                EventDelegate.Execute(onChange);
                current = null;
            }
        }
    }

    // the foreground is barSize of the background, placed along it by the value
    public override void ForceUpdate()
    {
        if (foregroundWidget == null || backgroundWidget == null)
        {
            base.ForceUpdate();
            return;
        }
        bool horizontal = fillDirection == FillDirection.LeftToRight || fillDirection == FillDirection.RightToLeft;
        Vector4 bg = backgroundWidget.drawingDimensions;
        float full = horizontal ? bg.z - bg.x : bg.w - bg.y;
        float size = Mathf.Clamp01(mSize) * full;
        float pos = (full - size) * value;
        if (horizontal)
        {
            foregroundWidget.width = Mathf.Max(2, Mathf.RoundToInt(size));
            foregroundWidget.SetRect(bg.x + pos, bg.y, size, bg.w - bg.y);
        }
        else
        {
            foregroundWidget.height = Mathf.Max(2, Mathf.RoundToInt(size));
            foregroundWidget.SetRect(bg.x, bg.w - pos - size, bg.z - bg.x, size);
        }
    }
}

public class UIScrollView : MonoBehaviour
{
    public enum Movement
    {
        Horizontal,
        Vertical,
        Unrestricted,
        Custom,
    }

    public enum DragEffect
    {
        None,
        Momentum,
        MomentumAndSpring,
    }

    public enum ShowCondition
    {
        Always,
        OnlyIfNeeded,
        WhenDragging,
    }

    public static BetterList<UIScrollView> list = new BetterList<UIScrollView>();

    public Movement movement = Movement.Horizontal;
    public DragEffect dragEffect = DragEffect.MomentumAndSpring;
    public bool restrictWithinPanel = true;
    public bool disableDragIfFits;
    public bool smoothDragStart = true;
    public bool iOSDragEmulation = true;
    public float scrollWheelFactor = 0.25f;
    public float momentumAmount = 35f;
    public UIProgressBar horizontalScrollBar;
    public UIProgressBar verticalScrollBar;
    public ShowCondition showScrollBars = ShowCondition.OnlyIfNeeded;
    public Vector2 customMovement = new Vector2(1f, 0f);
    public UIWidget.Pivot contentPivot = UIWidget.Pivot.TopLeft;
    public Vector3 currentMomentum = Vector3.zero;
    public GameObject horizontalTipLeft;
    public GameObject horizontalTipRight;
    public GameObject verticalTipTop;
    public GameObject verticalTipBottom;

    UIPanel mPanel;
    Bounds mBounds;
    bool mCalculatedBounds;
    bool mPressed;
    bool mDragStarted;
    bool mHasOuterBounds;
    Bounds mOuterBounds;
    float mScroll;

    public UIPanel panel
    {
        get
        {
            if (mPanel == null)
                mPanel = GetComponent<UIPanel>();
            return mPanel;
        }
    }

    public bool isDragging { get { return mPressed && mDragStarted; } }

    // what the content covers, relative to the panel (or the bounds the game set from outside)
    public virtual Bounds bounds
    {
        get
        {
            if (mHasOuterBounds)
                return mOuterBounds;
            if (!mCalculatedBounds)
            {
                mCalculatedBounds = true;
                mBounds = NGUIMath.CalculateRelativeWidgetBounds(transform, transform);
            }
            return mBounds;
        }
    }

    public bool canMoveHorizontally
    {
        get { return movement == Movement.Horizontal || movement == Movement.Unrestricted || (movement == Movement.Custom && customMovement.x != 0f); }
    }

    public bool canMoveVertically
    {
        get { return movement == Movement.Vertical || movement == Movement.Unrestricted || (movement == Movement.Custom && customMovement.y != 0f); }
    }

    public virtual bool shouldMoveHorizontally
    {
        get
        {
            float size = bounds.size.x;
            if (panel != null && panel.clipping == UIDrawCall.Clipping.SoftClip)
                size += panel.clipSoftness.x * 2f;
            return Mathf.RoundToInt(size - (panel != null ? panel.width : 0f)) > 0;
        }
    }

    public virtual bool shouldMoveVertically
    {
        get
        {
            float size = bounds.size.y;
            if (panel != null && panel.clipping == UIDrawCall.Clipping.SoftClip)
                size += panel.clipSoftness.y * 2f;
            return Mathf.RoundToInt(size - (panel != null ? panel.height : 0f)) > 0;
        }
    }

    protected virtual bool shouldMove
    {
        get
        {
            if (!disableDragIfFits)
                return true;
            return (canMoveHorizontally && shouldMoveHorizontally) || (canMoveVertically && shouldMoveVertically);
        }
    }

    void OnEnable() { list.Add(this); }
    void OnDisable() { list.Remove(this); }

    public void InvalidateBounds() { mCalculatedBounds = false; }

    // the game's own: bounds set from outside replace the content's bounds
    public void SetOuterBounds(Vector3 outerCenter, Vector3 scale)
    {
        mHasOuterBounds = true;
        mOuterBounds = new Bounds(outerCenter, scale);
    }

    public void ResetOuterBounds() { mHasOuterBounds = false; }

    // the clip rectangle in the panel's space
    public Bounds GetClipBounds()
    {
        Vector4 cr = panel != null ? panel.finalClipRegion : Vector4.zero;
        return new Bounds(new Vector3(cr.x, cr.y, 0f), new Vector3(cr.z, cr.w, 0f));
    }

    public bool RestrictWithinBounds(bool instant) { return RestrictWithinBounds(instant, true, true); }

    public bool RestrictWithinBounds(bool instant, bool horizontal, bool vertical)
    {
        if (panel == null)
            return false;
        Bounds b = bounds;
        Vector3 constraint = panel.CalculateConstrainOffset(b.min, b.max);
        if (!horizontal)
            constraint.x = 0f;
        if (!vertical)
            constraint.y = 0f;
        if (constraint.sqrMagnitude > 0.1f)
        {
            if (!instant && dragEffect == DragEffect.MomentumAndSpring)
            {
                Vector3 pos = transform.localPosition + constraint;
                pos.x = Mathf.Round(pos.x);
                pos.y = Mathf.Round(pos.y);
                SpringPanel.Begin(panel.gameObject, pos, 13f).strength = 8f;
            }
            else
            {
                MoveRelative(constraint);
                if (Mathf.Abs(constraint.x) > 0.01f)
                    currentMomentum.x = 0;
                if (Mathf.Abs(constraint.y) > 0.01f)
                    currentMomentum.y = 0;
            }
            return true;
        }
        return false;
    }

    public void DisableSpring()
    {
        SpringPanel sp = GetComponent<SpringPanel>();
        if (sp != null)
            sp.enabled = false;
    }

    // the game's own: stops any drag momentum and spring at once
    public void stopScroll()
    {
        currentMomentum = Vector3.zero;
        mPressed = false;
        mDragStarted = false;
        DisableSpring();
    }

    public void UpdateScrollbars() { UpdateScrollbars(true); }

    public virtual void UpdateScrollbars(bool recalculateBounds)
    {
        if (panel == null)
            return;
        if (recalculateBounds)
            mCalculatedBounds = false;
        if (horizontalScrollBar == null && verticalScrollBar == null && horizontalTipLeft == null && horizontalTipRight == null && verticalTipTop == null && verticalTipBottom == null)
            return;
        Bounds b = bounds;
        Vector4 clip = panel.finalClipRegion;
        float hx = clip.z * 0.5f, hy = clip.w * 0.5f;
        float left = clip.x - hx - b.min.x, right = b.max.x - (clip.x + hx);
        float bottom = clip.y - hy - b.min.y, top = b.max.y - (clip.y + hy);
        if (horizontalScrollBar != null)
            UpdateScrollbar(horizontalScrollBar, left, right, b.size.x, clip.z, false);
        if (verticalScrollBar != null)
            UpdateScrollbar(verticalScrollBar, top, bottom, b.size.y, clip.w, true);
        if (horizontalTipLeft != null)
            horizontalTipLeft.SetActive(left > 1f);
        if (horizontalTipRight != null)
            horizontalTipRight.SetActive(right > 1f);
        if (verticalTipTop != null)
            verticalTipTop.SetActive(top > 1f);
        if (verticalTipBottom != null)
            verticalTipBottom.SetActive(bottom > 1f);
    }

    static void UpdateScrollbar(UIProgressBar bar, float contentMin, float contentMax, float contentSize, float viewSize, bool inverted)
    {
        float contentPadding = contentMin + contentMax;
        float val = contentPadding > 0.001f ? Mathf.Clamp01(contentMin / contentPadding) : 0f;
        UIScrollBar sb = bar as UIScrollBar;
        if (sb != null)
            sb.barSize = contentSize > 0f ? Mathf.Clamp01(viewSize / contentSize) : 1f;
        bar.value = inverted ? 1f - val : val;
    }

    // the content position for a drag amount (0..1 each way), without moving it
    public Vector3 CalcPosByDragAmount(float x, float y)
    {
        if (panel == null)
            return transform.localPosition;
        Bounds b = bounds;
        Vector4 clip = panel.finalClipRegion;
        float hx = clip.z * 0.5f, hy = clip.w * 0.5f;
        float left = b.min.x + hx, right = b.max.x - hx;
        float bottom = b.min.y + hy, top = b.max.y - hy;
        if (panel.clipping == UIDrawCall.Clipping.SoftClip)
        {
            left -= panel.clipSoftness.x;
            right += panel.clipSoftness.x;
            bottom -= panel.clipSoftness.y;
            top += panel.clipSoftness.y;
        }
        float ox = Mathf.Lerp(left, right, x);
        float oy = Mathf.Lerp(top, bottom, y);
        Vector3 pos = transform.localPosition;
        Vector2 co = panel.clipOffset;
        if (canMoveHorizontally)
            pos.x += clip.x - ox;
        if (canMoveVertically)
            pos.y += clip.y - oy;
        pos.x = Mathf.Round(pos.x);
        pos.y = Mathf.Round(pos.y);
        return pos;
    }

    // the content position for a drag distance in UI units from the start (left / top)
    public Vector3 CalcPosByDragDistance(float x, float y)
    {
        Bounds b = bounds;
        Vector4 clip = panel != null ? panel.finalClipRegion : Vector4.zero;
        float rangeX = Mathf.Max(0f, b.size.x - clip.z), rangeY = Mathf.Max(0f, b.size.y - clip.w);
        return CalcPosByDragAmount(rangeX > 0f ? x / rangeX : 0f, rangeY > 0f ? y / rangeY : 0f);
    }

    public virtual void SetDragAmount(float x, float y, bool updateScrollbars)
    {
        if (panel == null)
            return;
        DisableSpring();
        MoveAbsolute(CalcPosByDragAmount(x, y) - transform.localPosition);
        if (updateScrollbars)
            UpdateScrollbars(false);
    }

    public void SetDragDistance(float x, float y, bool updateScrollbars)
    {
        if (panel == null)
            return;
        DisableSpring();
        MoveAbsolute(CalcPosByDragDistance(x, y) - transform.localPosition);
        if (updateScrollbars)
            UpdateScrollbars(false);
    }

    // scrolls so that the child (with padding around it) is in view
    public void DragToMakeVisible(Transform child, float padding)
    {
        if (child == null || panel == null)
            return;
        Bounds cb = NGUIMath.CalculateRelativeWidgetBounds(panel.transform, child);
        Vector3 min = cb.min - new Vector3(padding, padding, 0f), max = cb.max + new Vector3(padding, padding, 0f);
        Vector3 offset = panel.CalculateConstrainOffset(min, max);
        if (!canMoveHorizontally)
            offset.x = 0f;
        if (!canMoveVertically)
            offset.y = 0f;
        if (offset.sqrMagnitude > 0.001f)
            MoveRelative(offset);
    }

    public virtual void ResetPosition()
    {
        mCalculatedBounds = false;
        Vector2 pv = UIWidget.GetPivotOffset(contentPivot);
        SetDragAmount(pv.x, 1f - pv.y, false);
        SetDragAmount(pv.x, 1f - pv.y, true);
    }

    public void UpdatePosition()
    {
        mCalculatedBounds = false;
        Vector2 pv = UIWidget.GetPivotOffset(contentPivot);
        SetDragAmount(pv.x, 1f - pv.y, false);
        UpdateScrollbars(true);
    }

    // the scroll bars moved: the content follows them
    public void OnScrollBar()
    {
        float x = horizontalScrollBar != null ? horizontalScrollBar.value : 0f;
        float y = verticalScrollBar != null ? verticalScrollBar.value : 0f;
        SetDragAmount(x, y, false);
    }

    // moves the content and the clip window together, so the view slides over it
    public virtual void MoveRelative(Vector3 relative)
    {
        transform.localPosition = transform.localPosition + relative;
        if (panel != null)
        {
            Vector2 co = panel.clipOffset;
            co.x -= relative.x;
            co.y -= relative.y;
            panel.clipOffset = co;
        }
        UpdateScrollbars(false);
    }

    public void MoveAbsolute(Vector3 absolute)
    {
        Vector3 a = transform.InverseTransformPoint(absolute);
        Vector3 b = transform.InverseTransformPoint(Vector3.zero);
        MoveRelative(a - b);
    }

    public void Press(bool pressed)
    {
        if (!enabled || !gameObject.activeInHierarchy)
            return;
        if (pressed)
        {
            if (!shouldMove)
                return;
            mPressed = true;
            mDragStarted = false;
            currentMomentum = Vector3.zero;
            DisableSpring();
        }
        else if (mPressed)
        {
            mPressed = false;
            mDragStarted = false;
            if (restrictWithinPanel && panel != null && panel.clipping != UIDrawCall.Clipping.None)
                RestrictWithinBounds(dragEffect == DragEffect.None, canMoveHorizontally, canMoveVertically);
        }
    }

    // follows the current touch's delta, limited to the allowed movement
    public void Drag()
    {
        if (!enabled || !mPressed || !shouldMove || UICamera.currentTouch == null)
            return;
        mDragStarted = true;
        Vector2 delta = UICamera.currentTouch.delta;
        Vector3 offset = new Vector3(delta.x, delta.y, 0f);
        UIRoot rt = NGUITools.FindInParents<UIRoot>(gameObject);
        if (rt != null)
            offset *= rt.pixelSizeAdjustment;
        if (movement == Movement.Horizontal)
            offset.y = 0f;
        else if (movement == Movement.Vertical)
            offset.x = 0f;
        else if (movement == Movement.Custom)
            offset = new Vector3(offset.x * customMovement.x, offset.y * customMovement.y, 0f);
        currentMomentum = Vector3.Lerp(currentMomentum, currentMomentum + offset * (0.01f * momentumAmount), 0.67f);
        MoveRelative(offset);
        if (restrictWithinPanel && panel != null && panel.clipping != UIDrawCall.Clipping.None && dragEffect != DragEffect.MomentumAndSpring)
            RestrictWithinBounds(true, canMoveHorizontally, canMoveVertically);
    }

    public void Scroll(float delta)
    {
        if (!enabled || !gameObject.activeInHierarchy || scrollWheelFactor == 0f)
            return;
        DisableSpring();
        if (Mathf.Sign(mScroll) != Mathf.Sign(delta))
            mScroll = 0f;
        mScroll += delta * scrollWheelFactor;
    }

    // momentum and wheel scrolling decay over the frames
    void LateUpdate()
    {
        float delta = RealTime.deltaTime;
        if (!mPressed)
        {
            if (mScroll != 0f)
            {
                currentMomentum -= new Vector3(canMoveHorizontally ? mScroll * 0.05f : 0f, canMoveVertically ? mScroll * 0.05f : 0f, 0f);
                mScroll = Mathf.Abs(mScroll) < 0.0001f ? 0f : mScroll * (1f - Mathf.Min(1f, 9f * delta));
            }
            if (currentMomentum.sqrMagnitude > 0.0001f && dragEffect != DragEffect.None)
            {
                Vector3 step = currentMomentum * Mathf.Min(1f, 9f * delta);
                currentMomentum -= step;
                MoveRelative(step);
                if (restrictWithinPanel && panel != null && panel.clipping != UIDrawCall.Clipping.None)
                    RestrictWithinBounds(false, canMoveHorizontally, canMoveVertically);
            }
            else
            {
                currentMomentum = Vector3.zero;
            }
        }
    }
}

// springs a panel (with its clip offset) to a position
public class SpringPanel : MonoBehaviour
{
    public delegate void OnFinished();
    public delegate void OnFinishedEx(int type, Vector3 pos);

    public static SpringPanel current;

    public Vector3 target = Vector3.zero;
    public float strength = 10f;
    public OnFinished onFinished;
    public OnFinishedEx onFinishedEx;

    UIPanel mPanel;
    UIScrollView mDrag;

    void Start()
    {
        mPanel = GetComponent<UIPanel>();
        mDrag = GetComponent<UIScrollView>();
    }

    void Update() { AdvanceTowardsPosition(); }

    protected virtual void AdvanceTowardsPosition()
    {
        if (mPanel == null)
            mPanel = GetComponent<UIPanel>();
        float delta = RealTime.deltaTime;
        bool trigger = false;
        Vector3 before = transform.localPosition;
        Vector3 after = NGUIMath.SpringLerp(before, target, strength, delta);
        if ((after - target).sqrMagnitude < 0.01f)
        {
            after = target;
            enabled = false;
            trigger = true;
        }
        transform.localPosition = after;
        Vector3 offset = after - before;
        if (mPanel != null)
        {
            Vector2 cr = mPanel.clipOffset;
            cr.x -= offset.x;
            cr.y -= offset.y;
            mPanel.clipOffset = cr;
        }
        if (mDrag != null)
            mDrag.UpdateScrollbars(false);
        if (trigger)
        {
            current = this;
            if (onFinished != null)
                onFinished();
            if (onFinishedEx != null)
                onFinishedEx(0, target);
            current = null;
        }
    }

    public static SpringPanel Begin(GameObject go, Vector3 pos, float strength)
    {
        SpringPanel sp = go.GetComponent<SpringPanel>();
        if (sp == null)
            sp = go.AddComponent<SpringPanel>();
        sp.target = pos;
        sp.strength = strength;
        sp.onFinished = null;
        sp.enabled = true;
        return sp;
    }
}

public class UIGrid : UIWidgetContainer
{
    public enum Arrangement
    {
        Horizontal,
        Vertical,
        CellSnap,
    }

    public enum Sorting
    {
        None,
        Alphabetic,
        Horizontal,
        Vertical,
        Custom,
    }

    public Arrangement arrangement = Arrangement.Horizontal;
    public Sorting sorting = Sorting.None;
    public UIWidget.Pivot pivot = UIWidget.Pivot.TopLeft;
    public int maxPerLine;
    public float cellWidth = 200f;
    public float cellHeight = 200f;
    public bool animateSmoothly;
    public bool hideInactive = true;
    public bool keepWithinPanel;
    public Comparison<Transform> onCustomSort;
    protected bool mReposition;
    protected UIPanel mPanel;

    public bool repositionNow { set { if (value) { mReposition = true; enabled = true; } } }

    public static int SortByName(Transform a, Transform b) { return string.Compare(a.name, b.name); }
    public static int SortHorizontal(Transform a, Transform b) { return a.localPosition.x.CompareTo(b.localPosition.x); }
    public static int SortVertical(Transform a, Transform b) { return b.localPosition.y.CompareTo(a.localPosition.y); }

    // the children that take part, sorted as the grid sorts
    public BetterList<Transform> GetChildList()
    {
        Transform myTrans = transform;
        BetterList<Transform> list = new BetterList<Transform>();
        for (int i = 0; i < myTrans.childCount; ++i)
        {
            Transform t = myTrans.GetChild(i);
            if (!hideInactive || t.gameObject.activeSelf)
                list.Add(t);
        }
        if (sorting != Sorting.None && arrangement != Arrangement.CellSnap)
        {
            if (sorting == Sorting.Alphabetic)
                list.Sort(SortByName);
            else if (sorting == Sorting.Horizontal)
                list.Sort(SortHorizontal);
            else if (sorting == Sorting.Vertical)
                list.Sort(SortVertical);
            else if (onCustomSort != null)
                list.Sort(onCustomSort);
        }
        return list;
    }

    public int GetChildListCount() { return GetChildList().size; }

    public Transform GetChild(int index)
    {
        BetterList<Transform> list = GetChildList();
        return index < list.size ? list[index] : null;
    }

    public int GetIndex(Transform trans) { return GetChildList().IndexOf(trans); }

    public void AddChild(Transform trans) { AddChild(trans, true); }

    public void AddChild(Transform trans, bool sort)
    {
        if (trans == null)
            return;
        trans.parent = transform;
        ResetPosition(GetChildList());
        if (sort)
            Reposition();
    }

    public bool RemoveChild(Transform t)
    {
        BetterList<Transform> list = GetChildList();
        if (list.Remove(t))
        {
            ResetPosition(list);
            return true;
        }
        return false;
    }

    protected virtual void Start()
    {
        Reposition();
        enabled = false;
    }

    protected virtual void Update()
    {
        Reposition();
        enabled = false;
    }

    // lays the children out in cells from the pivot corner
    public virtual void Reposition()
    {
        mReposition = false;
        ResetPosition(GetChildList());
        if (keepWithinPanel)
            ConstrainWithinPanel();
    }

    protected void ResetPosition(BetterList<Transform> list)
    {
        mReposition = false;
        int x = 0, y = 0, maxX = 0, maxY = 0;
        for (int i = 0; i < list.size; ++i)
        {
            Transform t = list[i];
            Vector3 pos = t.localPosition;
            float depth = pos.z;
            if (arrangement == Arrangement.CellSnap)
            {
                if (cellWidth > 0)
                    pos.x = Mathf.Round(pos.x / cellWidth) * cellWidth;
                if (cellHeight > 0)
                    pos.y = Mathf.Round(pos.y / cellHeight) * cellHeight;
            }
            else
            {
                pos = arrangement == Arrangement.Horizontal ? new Vector3(cellWidth * x, -cellHeight * y, depth) : new Vector3(cellWidth * y, -cellHeight * x, depth);
            }
            t.localPosition = pos;
            maxX = Math.Max(maxX, x);
            maxY = Math.Max(maxY, y);
            if (++x >= maxPerLine && maxPerLine > 0)
            {
                x = 0;
                ++y;
            }
        }
        if (pivot != UIWidget.Pivot.TopLeft)
        {
            Vector2 po = UIWidget.GetPivotOffset(pivot);
            float fx, fy;
            if (arrangement == Arrangement.Horizontal)
            {
                fx = Mathf.Lerp(0f, maxX * cellWidth, po.x);
                fy = Mathf.Lerp(-maxY * cellHeight, 0f, po.y);
            }
            else
            {
                fx = Mathf.Lerp(0f, maxY * cellWidth, po.x);
                fy = Mathf.Lerp(-maxX * cellHeight, 0f, po.y);
            }
            for (int i = 0; i < list.size; ++i)
            {
                Transform t = list[i];
                Vector3 pos = t.localPosition;
                pos.x -= fx;
                pos.y -= fy;
                t.localPosition = pos;
            }
        }
    }

    public void ConstrainWithinPanel()
    {
        if (mPanel == null)
            mPanel = NGUITools.FindInParents<UIPanel>(gameObject);
        if (mPanel != null)
            mPanel.ConstrainTargetToBounds(transform, true);
        UIScrollView sv = mPanel != null ? mPanel.GetComponent<UIScrollView>() : null;
        if (sv != null)
            sv.UpdateScrollbars(true);
    }

    // the game's own: scrolls the panel so that the child at index is in view
    public void DragToMakeVisible(int index, float padding)
    {
        Transform child = GetChild(index);
        if (mPanel == null)
            mPanel = NGUITools.FindInParents<UIPanel>(gameObject);
        UIScrollView sv = mPanel != null ? mPanel.GetComponent<UIScrollView>() : null;
        if (sv != null)
            sv.DragToMakeVisible(child, padding);
    }
}

public class UITable : UIWidgetContainer
{
    public enum Direction
    {
        Down,
        Up,
    }

    public enum Sorting
    {
        None,
        Alphabetic,
        Horizontal,
        Vertical,
        Custom,
    }

    public int columns;
    public Direction direction = Direction.Down;
    public Sorting sorting = Sorting.None;
    public bool hideInactive = true;
    public bool keepWithinPanel;
    public Vector2 padding = Vector2.zero;
    public bool center;
    public Bounds mTotalBounds;
    public bool mTotalBoundsValid;
    // the game's own switch: children's bounds taken from all their widgets, not only the child's own
    public bool RecursiveCalcBounds = true;
    protected bool mReposition;

    public bool repositionNow { set { if (value) { mReposition = true; enabled = true; } } }

    public List<Transform> children
    {
        get
        {
            List<Transform> list = new List<Transform>();
            for (int i = 0; i < transform.childCount; ++i)
            {
                Transform t = transform.GetChild(i);
                if (!hideInactive || t.gameObject.activeSelf)
                    list.Add(t);
            }
            if (sorting == Sorting.Alphabetic)
                list.Sort(UIGrid.SortByName);
            else if (sorting == Sorting.Horizontal)
                list.Sort(UIGrid.SortHorizontal);
            else if (sorting == Sorting.Vertical)
                list.Sort(UIGrid.SortVertical);
            return list;
        }
    }

    // the bounds of a child's widgets (or its own widget only) in the child's own space
    Bounds ChildBounds(Transform t)
    {
        if (!RecursiveCalcBounds)
        {
            UIWidget w = t.GetComponent<UIWidget>();
            return w != null ? w.CalculateBounds() : new Bounds(Vector3.zero, Vector3.zero);
        }
        return NGUIMath.CalculateRelativeWidgetBounds(t, t, !hideInactive);
    }

    protected virtual void Start()
    {
        Reposition();
        enabled = false;
    }

    protected virtual void LateUpdate()
    {
        if (mReposition)
            Reposition();
        enabled = false;
    }

    // rows and columns sized by their largest child, padding between
    public virtual void Reposition()
    {
        mReposition = false;
        List<Transform> list = children;
        int cols = columns > 0 ? columns : list.Count;
        int rows = cols > 0 ? (list.Count + cols - 1) / cols : 0;
        Bounds[] bounds = new Bounds[list.Count];
        float[] colWidth = new float[Math.Max(cols, 1)];
        float[] rowHeight = new float[Math.Max(rows, 1)];
        for (int i = 0; i < list.Count; ++i)
        {
            Bounds b = ChildBounds(list[i]);
            Vector3 scale = list[i].localScale;
            b.min = Vector3.Scale(b.min, scale);
            b.max = Vector3.Scale(b.max, scale);
            bounds[i] = b;
            int c = i % Math.Max(cols, 1), r = i / Math.Max(cols, 1);
            colWidth[c] = Math.Max(colWidth[c], b.size.x);
            rowHeight[r] = Math.Max(rowHeight[r], b.size.y);
        }
        float y = 0f;
        bool any = false;
        for (int r = 0; r < rows; ++r)
        {
            float x = 0f;
            for (int c = 0; c < cols; ++c)
            {
                int i = r * cols + c;
                if (i >= list.Count)
                    break;
                Bounds b = bounds[i];
                Vector3 pos = list[i].localPosition;
                pos.x = x + padding.x - b.min.x + (center ? (colWidth[c] - b.size.x) * 0.5f : 0f);
                if (direction == Direction.Down)
                    pos.y = -y - padding.y - b.max.y;
                else
                    pos.y = y + padding.y - b.min.y;
                list[i].localPosition = pos;
                Bounds placed = new Bounds(pos + b.center, b.size);
                if (!any)
                    mTotalBounds = placed;
                else
                    mTotalBounds.Encapsulate(placed);
                any = true;
                x += colWidth[c] + padding.x * 2f;
            }
            y += rowHeight[r] + padding.y * 2f;
        }
        mTotalBoundsValid = any;
        if (keepWithinPanel)
        {
            UIPanel panel = NGUITools.FindInParents<UIPanel>(gameObject);
            if (panel != null)
                panel.ConstrainTargetToBounds(transform, true);
        }
    }
}

// keeps only as many children as fill the scroll view and moves them round as it scrolls
public class UIWrapContent : MonoBehaviour
{
    public int itemSize = 100;
    public bool cullContent = true;
    protected UIPanel mPanel;
    protected UIScrollView mScroll;
    protected bool mHorizontal;
    protected List<Transform> mChildren = new List<Transform>();

    protected virtual void Start()
    {
        SortBasedOnScrollMovement();
        WrapContent();
    }

    bool CacheScrollView()
    {
        mPanel = NGUITools.FindInParents<UIPanel>(gameObject);
        mScroll = mPanel != null ? mPanel.GetComponent<UIScrollView>() : null;
        if (mScroll == null)
            return false;
        mHorizontal = mScroll.movement == UIScrollView.Movement.Horizontal;
        return true;
    }

    public void SortBasedOnScrollMovement()
    {
        if (!CacheScrollView())
            return;
        Collect();
        if (mHorizontal)
            mChildren.Sort(UIGrid.SortHorizontal);
        else
            mChildren.Sort(UIGrid.SortVertical);
        ResetChildPositions();
    }

    public void SortAlphabetically()
    {
        if (!CacheScrollView())
            return;
        Collect();
        mChildren.Sort(UIGrid.SortByName);
        ResetChildPositions();
    }

    void Collect()
    {
        mChildren.Clear();
        for (int i = 0; i < transform.childCount; ++i)
            mChildren.Add(transform.GetChild(i));
    }

    void ResetChildPositions()
    {
        for (int i = 0; i < mChildren.Count; ++i)
            mChildren[i].localPosition = mHorizontal ? new Vector3(i * itemSize, 0f, 0f) : new Vector3(0f, -i * itemSize, 0f);
    }

    // a child that left the view on one side moves over to the other
    public void WrapContent()
    {
        if (mPanel == null && !CacheScrollView())
            return;
        float extents = itemSize * mChildren.Count * 0.5f;
        Vector3[] corners = mPanel.worldCorners;
        for (int i = 0; i < 4; ++i)
            corners[i] = transform.InverseTransformPoint(corners[i]);
        Vector3 center = Vector3.Lerp(corners[0], corners[2], 0.5f);
        float ext2 = extents * 2f;
        foreach (Transform t in mChildren)
        {
            Vector3 pos = t.localPosition;
            float distance = mHorizontal ? pos.x - center.x : pos.y - center.y;
            if (distance < -extents)
            {
                if (mHorizontal)
                    pos.x += ext2;
                else
                    pos.y += ext2;
                t.localPosition = pos;
            }
            else if (distance > extents)
            {
                if (mHorizontal)
                    pos.x -= ext2;
                else
                    pos.y -= ext2;
                t.localPosition = pos;
            }
            if (cullContent)
            {
                float d = mHorizontal ? t.localPosition.x - center.x : t.localPosition.y - center.y;
                float half = mHorizontal ? (corners[2].x - corners[0].x) * 0.5f : (corners[2].y - corners[0].y) * 0.5f;
                t.gameObject.SetActive(Mathf.Abs(d) <= half + itemSize);
            }
        }
    }
}

// springs the scroll view so that the child nearest the centre stands in the middle
public class UICenterOnChild : MonoBehaviour
{
    public float springStrength = 8f;
    public float nextPageThreshold;
    public SpringPanel.OnFinished onFinished;
    GameObject mCenteredObject;
    UIScrollView mScrollView;

    public GameObject centeredObject { get { return mCenteredObject; } }

    void Start() { Recenter(); }

    UIScrollView ScrollView()
    {
        if (mScrollView == null)
            mScrollView = NGUITools.FindInParents<UIScrollView>(gameObject);
        return mScrollView;
    }

    public void Recenter()
    {
        UIScrollView sv = ScrollView();
        if (sv == null || sv.panel == null)
            return;
        Vector3[] corners = sv.panel.worldCorners;
        Vector3 center = (corners[2] + corners[0]) * 0.5f;
        float min = float.MaxValue;
        Transform closest = null;
        for (int i = 0; i < transform.childCount; ++i)
        {
            Transform t = transform.GetChild(i);
            if (!t.gameObject.activeInHierarchy)
                continue;
            float sqr = (t.position - center).sqrMagnitude;
            if (sqr < min)
            {
                min = sqr;
                closest = t;
            }
        }
        CenterOn(closest, center);
    }

    void CenterOn(Transform target, Vector3 panelCenter)
    {
        UIScrollView sv = ScrollView();
        if (target == null || sv == null || sv.panel == null)
            return;
        Transform panelTrans = sv.panel.transform;
        mCenteredObject = target.gameObject;
        Vector3 cp = panelTrans.InverseTransformPoint(target.position);
        Vector3 cc = panelTrans.InverseTransformPoint(panelCenter);
        Vector3 localOffset = cp - cc;
        if (!sv.canMoveHorizontally)
            localOffset.x = 0f;
        if (!sv.canMoveVertically)
            localOffset.y = 0f;
        localOffset.z = 0f;
        SpringPanel sp = SpringPanel.Begin(sv.panel.gameObject, panelTrans.localPosition - localOffset, springStrength);
        sp.onFinished = onFinished;
    }

    public void CenterOn(Transform target)
    {
        UIScrollView sv = ScrollView();
        if (sv != null && sv.panel != null)
        {
            Vector3[] corners = sv.panel.worldCorners;
            CenterOn(target, (corners[2] + corners[0]) * 0.5f);
        }
    }
}

// a click on the object centres its scroll view on it
public class UICenterOnClick : MonoBehaviour
{
    void OnClick()
    {
        UICenterOnChild center = NGUITools.FindInParents<UICenterOnChild>(gameObject);
        if (center != null && center.enabled)
        {
            center.CenterOn(transform);
            return;
        }
        UIPanel panel = NGUITools.FindInParents<UIPanel>(gameObject);
        if (panel != null && panel.clipping != UIDrawCall.Clipping.None)
        {
            Vector3 offset = -panel.transform.InverseTransformPoint(transform.position);
            UIScrollView sv = panel.GetComponent<UIScrollView>();
            if (sv != null)
            {
                if (!sv.canMoveHorizontally)
                    offset.x = panel.transform.localPosition.x;
                if (!sv.canMoveVertically)
                    offset.y = panel.transform.localPosition.y;
            }
            SpringPanel.Begin(panel.gameObject, offset, 6f);
        }
    }
}

// places the object at a side of a container (a widget or the camera's view)
public class UIAnchor : MonoBehaviour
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
    public bool runOnlyOnce = true;
    public Vector2 relativeOffset = Vector2.zero;
    public Vector2 pixelOffset = Vector2.zero;

    void Start() { Update(); }

    // the world point at the side of the container (its widget, its panel, or else the camera's view), moved by
    // relativeOffset in shares of the container's size; false when there is no container to anchor to
    internal static bool SidePoint(GameObject container, Camera uiCamera, Side side, Vector2 relativeOffset, out Vector3 pos)
    {
        pos = Vector3.zero;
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
            return false;
        float fx = 0.5f, fy = 0.5f;
        if (side == Side.BottomLeft || side == Side.Left || side == Side.TopLeft)
            fx = 0f;
        else if (side == Side.TopRight || side == Side.Right || side == Side.BottomRight)
            fx = 1f;
        if (side == Side.BottomLeft || side == Side.Bottom || side == Side.BottomRight)
            fy = 0f;
        else if (side == Side.TopLeft || side == Side.Top || side == Side.TopRight)
            fy = 1f;
        fx += relativeOffset.x;
        fy += relativeOffset.y;
        Vector3 bottom = Vector3.Lerp(c[0], c[3], fx), top = Vector3.Lerp(c[1], c[2], fx);
        pos = Vector3.Lerp(bottom, top, fy);
        return true;
    }

    void Update()
    {
        Vector3 pos;
        if (!SidePoint(container, uiCamera, side, relativeOffset, out pos))
            return;
        Transform parentT = transform.parent;
        Vector3 local = parentT != null ? parentT.InverseTransformPoint(pos) : pos;
        local.x += pixelOffset.x;
        local.y += pixelOffset.y;
        local.z = transform.localPosition.z;
        transform.localPosition = local;
        if (runOnlyOnce && Application.isPlaying)
            enabled = false;
    }
}

// sizes the object's widget to a share of a container (a widget or the screen)
public class UIStretch : MonoBehaviour
{
    public enum Style
    {
        None,
        Horizontal,
        Vertical,
        Both,
        BasedOnHeight,
        FillKeepingRatio,
        FitInternalKeepingRatio,
    }

    public Camera uiCamera;
    public GameObject container;
    public Style style = Style.None;
    public bool runOnlyOnce = true;
    public Vector2 relativeSize = Vector2.one;
    public Vector2 initialSize = Vector2.one;
    public Vector2 borderPadding = Vector2.zero;

    void Start() { Update(); }

    void Update()
    {
        if (style == Style.None)
            return;
        Vector2 size;
        UIWidget cw = container != null ? container.GetComponent<UIWidget>() : null;
        UIPanel cp = container != null ? container.GetComponent<UIPanel>() : null;
        if (cw != null)
            size = cw.localSize;
        else if (cp != null)
            size = cp.GetViewSize();
        else
            size = NGUITools.screenSize * UIRoot.GetPixelSizeAdjustment(gameObject);
        float w = size.x * relativeSize.x - borderPadding.x * 2f;
        float h = size.y * relativeSize.y - borderPadding.y * 2f;
        if (style == Style.BasedOnHeight)
            w = h * (initialSize.y != 0f ? initialSize.x / initialSize.y : 1f);
        else if (style == Style.FillKeepingRatio || style == Style.FitInternalKeepingRatio)
        {
            float ratio = initialSize.y != 0f ? initialSize.x / initialSize.y : 1f;
            bool fill = style == Style.FillKeepingRatio;
            if ((w / Math.Max(h, 0.001f) > ratio) == fill)
                h = w / ratio;
            else
                w = h * ratio;
        }
        UIWidget widget = GetComponent<UIWidget>();
        if (widget != null)
        {
            if (style != Style.Vertical)
                widget.width = Mathf.RoundToInt(w);
            if (style != Style.Horizontal)
                widget.height = Mathf.RoundToInt(h);
        }
        else
        {
            Vector3 s = transform.localScale;
            if (style != Style.Vertical)
                s.x = w;
            if (style != Style.Horizontal)
                s.y = h;
            transform.localScale = s;
        }
        if (runOnlyOnce && Application.isPlaying)
            enabled = false;
    }
}

// keeps a UI object over a 3D object, through the game camera and the UI camera
public class UIFollowTarget : MonoBehaviour
{
    public Transform target;
    public Camera gameCamera;
    public Camera uiCamera;
    public bool disableIfInvisible = true;
    bool mIsVisible;

    void Start()
    {
        if (target != null)
        {
            if (gameCamera == null)
                gameCamera = NGUITools.FindCameraForLayer(target.gameObject.layer);
            if (uiCamera == null)
                uiCamera = NGUITools.FindCameraForLayer(gameObject.layer);
        }
        else
        {
            Debug.LogError("Expected to have 'target' set to a valid transform", this);
            enabled = false;
        }
    }

    void Update()
    {
        if (target == null || gameCamera == null || uiCamera == null)
            return;
        Vector3 pos = gameCamera.WorldToViewportPoint(target.position);
        bool isVisible = (gameCamera.orthographic || pos.z > 0f) && pos.x > 0f && pos.x < 1f && pos.y > 0f && pos.y < 1f;
        if (disableIfInvisible && mIsVisible != isVisible)
        {
            mIsVisible = isVisible;
            for (int i = 0; i < transform.childCount; ++i)
                transform.GetChild(i).gameObject.SetActive(isVisible);
        }
        if (isVisible)
        {
            Vector3 world = uiCamera.ViewportToWorldPoint(pos);
            Transform p = transform.parent;
            Vector3 local = p != null ? p.InverseTransformPoint(world) : world;
            local.z = 0f;
            transform.localPosition = local;
        }
    }
}

// an orthographic UI camera whose size follows the screen height
public class UIOrthoCamera : MonoBehaviour
{
    Camera mCam;

    void Start()
    {
        mCam = GetComponent<Camera>();
        if (mCam != null)
            mCam.orthographic = true;
    }

    void Update()
    {
        if (mCam == null)
            return;
        float y0 = mCam.rect.yMin * Screen.height, y1 = mCam.rect.yMax * Screen.height;
        float size = (y1 - y0) * 0.5f * transform.lossyScale.y;
        if (!Mathf.Approximately(mCam.orthographicSize, size))
            mCam.orthographicSize = size;
    }
}

// sets a camera's viewport to the screen rectangle between two transforms seen by another camera
public class UIViewport : MonoBehaviour
{
    public Camera sourceCamera;
    public Transform topLeft;
    public Transform bottomRight;
    public float fullSize = 1f;
    Camera mCam;

    void Start()
    {
        mCam = GetComponent<Camera>();
        if (sourceCamera == null)
            sourceCamera = Camera.main;
    }

    void LateUpdate()
    {
        if (topLeft == null || bottomRight == null || sourceCamera == null || mCam == null)
            return;
        Vector3 tl = sourceCamera.WorldToScreenPoint(topLeft.position);
        Vector3 br = sourceCamera.WorldToScreenPoint(bottomRight.position);
        Rect rect = new Rect(tl.x / Screen.width, br.y / Screen.height, (br.x - tl.x) / Screen.width, (tl.y - br.y) / Screen.height);
        float size = fullSize * rect.height;
        if (rect != mCam.rect)
            mCam.rect = rect;
        if (mCam.orthographicSize != size)
            mCam.orthographicSize = size;
    }
}
