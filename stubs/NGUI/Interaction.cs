// Stand-in for NGUI (Tasharen's UI library for Unity): called members only, written from this game's callers.
// Interaction: buttons (UIButtonColor, UIButton, UIButtonMessage/Offset/Rotation/Scale, UIImageButton), toggles,
// the popup list, drag and drop (UIDrag*, UIDraggableCamera) and UIPlaySound. They act on UICamera's messages.
using System;
using System.Collections.Generic;
using AnimationOrTween;
using UnityEngine;

// tints a target widget by the button's state
public class UIButtonColor : UIWidgetContainer
{
    public enum State
    {
        Normal,
        Hover,
        Pressed,
        Disabled,
    }

    public GameObject tweenTarget;
    public Color hover = new Color(225f / 255f, 200f / 255f, 150f / 255f, 1f);
    public Color pressed = new Color(183f / 255f, 163f / 255f, 123f / 255f, 1f);
    public Color disabledColor = Color.grey;
    public float duration = 0.2f;

    protected Color mDefaultColor;
    protected bool mInitDone;
    protected UIWidget mWidget;
    protected State mState = State.Normal;

    public State state { get { return mState; } set { SetState(value, false); } }

    public Color defaultColor
    {
        get
        {
            if (!mInitDone)
                OnInit();
            return mDefaultColor;
        }
        set
        {
            if (!mInitDone)
                OnInit();
            mDefaultColor = value;
            if (mState == State.Normal)
                UpdateColor(true);
        }
    }

    public virtual bool isEnabled
    {
        get
        {
            if (!enabled)
                return false;
            Collider col = GetComponent<Collider>();
            return col == null || col.enabled;
        }
        set { enabled = value; }
    }

    public void ResetDefaultColor() { defaultColor = mDefaultColor; }

    protected virtual void OnInit()
    {
        mInitDone = true;
        if (tweenTarget == null)
            tweenTarget = gameObject;
        mWidget = tweenTarget.GetComponent<UIWidget>();
        if (mWidget != null)
            mDefaultColor = mWidget.color;
    }

    protected virtual void OnEnable()
    {
        if (mInitDone)
            UpdateColor(true);
    }

    protected virtual void OnHover(bool isOver)
    {
        if (isEnabled)
            SetState(isOver ? State.Hover : State.Normal, false);
    }

    protected virtual void OnPress(bool isPressed)
    {
        if (isEnabled)
            SetState(isPressed ? State.Pressed : (UICamera.IsHighlighted(gameObject) ? State.Hover : State.Normal), false);
    }

    protected virtual void OnDragOver() { if (isEnabled) SetState(State.Pressed, false); }
    protected virtual void OnDragOut() { if (isEnabled) SetState(State.Normal, false); }

    public virtual void SetState(State state, bool instant)
    {
        if (!mInitDone)
            OnInit();
        if (mState == state)
            return;
        mState = state;
        UpdateColor(instant);
    }

    Color StateColor()
    {
        switch (mState)
        {
            case State.Hover: return hover;
            case State.Pressed: return pressed;
            case State.Disabled: return disabledColor;
            default: return mDefaultColor;
        }
    }

    public void UpdateColor(bool instant)
    {
        if (!mInitDone)
            OnInit();
        if (tweenTarget == null)
            return;
        TweenColor tc = TweenColor.Begin(tweenTarget, duration, StateColor());
        if (instant && tc != null)
        {
            tc.value = tc.to;
            tc.enabled = false;
        }
    }
}

// a button: click runs onClick, a disabled one shows disabledColor
public class UIButton : UIButtonColor
{
    public static UIButton current;

    public bool dragHighlight;
    public string hoverSprite;
    public string pressedSprite;
    public string disabledSprite;
    public List<EventDelegate> onClick = new List<EventDelegate>();

    public override bool isEnabled
    {
        get { return base.isEnabled; }
        set
        {
            if (isEnabled == value)
                return;
            Collider col = GetComponent<Collider>();
            if (col != null)
                col.enabled = value;
            else
                enabled = value;
            SetState(value ? State.Normal : State.Disabled, false);
        }
    }

    protected virtual void OnClick()
    {
        if (current == null && isEnabled)
        {
            current = this;
            EventDelegate.Execute(onClick);
            current = null;
        }
    }
}

// sends a message to a target on a trigger
public class UIButtonMessage : MonoBehaviour
{
    public enum Trigger
    {
        OnClick,
        OnMouseOver,
        OnMouseOut,
        OnPress,
        OnRelease,
        OnDoubleClick,
    }

    public GameObject target;
    public string functionName;
    public Trigger trigger = Trigger.OnClick;
    public bool includeChildren;

    void OnHover(bool isOver)
    {
        if ((isOver && trigger == Trigger.OnMouseOver) || (!isOver && trigger == Trigger.OnMouseOut))
            Send();
    }

    void OnPress(bool isPressed)
    {
        if ((isPressed && trigger == Trigger.OnPress) || (!isPressed && trigger == Trigger.OnRelease))
            Send();
    }

    void OnClick() { if (trigger == Trigger.OnClick) Send(); }
    void OnDoubleClick() { if (trigger == Trigger.OnDoubleClick) Send(); }

    void Send()
    {
        if (string.IsNullOrEmpty(functionName))
            return;
        GameObject t = target != null ? target : gameObject;
        if (includeChildren)
        {
            foreach (Transform child in t.GetComponentsInChildren<Transform>())
                child.gameObject.SendMessage(functionName, gameObject, SendMessageOptions.DontRequireReceiver);
        }
        else
        {
            t.SendMessage(functionName, gameObject, SendMessageOptions.DontRequireReceiver);
        }
    }
}

// moves a target by an offset while hovered or pressed
public class UIButtonOffset : MonoBehaviour
{
    public Transform tweenTarget;
    public Vector3 hover = Vector3.zero;
    public Vector3 pressed = new Vector3(2f, -2f);
    public float duration = 0.2f;
    Vector3 mPos;
    bool mStarted;

    void Init()
    {
        mStarted = true;
        if (tweenTarget == null)
            tweenTarget = transform;
        mPos = tweenTarget.localPosition;
    }

    void OnPress(bool isPressed)
    {
        if (!enabled)
            return;
        if (!mStarted)
            Init();
        TweenPosition.Begin(tweenTarget.gameObject, duration, isPressed ? mPos + pressed : (UICamera.IsHighlighted(gameObject) ? mPos + hover : mPos)).method = UITweener.Method.EaseInOut;
    }

    void OnHover(bool isOver)
    {
        if (!enabled)
            return;
        if (!mStarted)
            Init();
        TweenPosition.Begin(tweenTarget.gameObject, duration, isOver ? mPos + hover : mPos).method = UITweener.Method.EaseInOut;
    }
}

// turns a target while hovered or pressed
public class UIButtonRotation : MonoBehaviour
{
    public Transform tweenTarget;
    public Vector3 hover = Vector3.zero;
    public Vector3 pressed = Vector3.zero;
    public float duration = 0.2f;
    Quaternion mRot;
    bool mStarted;

    void Init()
    {
        mStarted = true;
        if (tweenTarget == null)
            tweenTarget = transform;
        mRot = tweenTarget.localRotation;
    }

    void OnPress(bool isPressed)
    {
        if (!enabled)
            return;
        if (!mStarted)
            Init();
        Quaternion rot = isPressed ? mRot * Quaternion.Euler(pressed) : (UICamera.IsHighlighted(gameObject) ? mRot * Quaternion.Euler(hover) : mRot);
        TweenRotation.Begin(tweenTarget.gameObject, duration, rot).method = UITweener.Method.EaseInOut;
    }

    void OnHover(bool isOver)
    {
        if (!enabled)
            return;
        if (!mStarted)
            Init();
        TweenRotation.Begin(tweenTarget.gameObject, duration, isOver ? mRot * Quaternion.Euler(hover) : mRot).method = UITweener.Method.EaseInOut;
    }
}

// scales a target while hovered or pressed
public class UIButtonScale : MonoBehaviour
{
    public Transform tweenTarget;
    public Vector3 hover = new Vector3(1.1f, 1.1f, 1.1f);
    public Vector3 pressed = new Vector3(1.05f, 1.05f, 1.05f);
    public float duration = 0.2f;
    Vector3 mScale;
    bool mStarted;

    void Init()
    {
        mStarted = true;
        if (tweenTarget == null)
            tweenTarget = transform;
        mScale = tweenTarget.localScale;
    }

    void OnPress(bool isPressed)
    {
        if (!enabled)
            return;
        if (!mStarted)
            Init();
        Vector3 s = isPressed ? Vector3.Scale(mScale, pressed) : (UICamera.IsHighlighted(gameObject) ? Vector3.Scale(mScale, hover) : mScale);
        TweenScale.Begin(tweenTarget.gameObject, duration, s).method = UITweener.Method.EaseInOut;
    }

    void OnHover(bool isOver)
    {
        if (!enabled)
            return;
        if (!mStarted)
            Init();
        TweenScale.Begin(tweenTarget.gameObject, duration, isOver ? Vector3.Scale(mScale, hover) : mScale).method = UITweener.Method.EaseInOut;
    }
}

// swaps the sprite of a target by the button's state
public class UIImageButton : MonoBehaviour
{
    public UISprite target;
    public string normalSprite;
    public string hoverSprite;
    public string pressedSprite;
    public string disabledSprite;
    public bool pixelSnap = true;

    public bool isEnabled
    {
        get
        {
            Collider col = GetComponent<Collider>();
            return col != null && col.enabled;
        }
        set
        {
            Collider col = GetComponent<Collider>();
            if (col == null)
                return;
            if (col.enabled != value)
            {
                col.enabled = value;
                UpdateImage();
            }
        }
    }

    void OnEnable()
    {
        if (target == null)
            target = GetComponentInChildren<UISprite>();
        UpdateImage();
    }

    void UpdateImage()
    {
        if (target == null)
            return;
        SetSprite(isEnabled ? (UICamera.IsHighlighted(gameObject) ? hoverSprite : normalSprite) : disabledSprite);
    }

    void OnHover(bool isOver)
    {
        if (isEnabled && target != null)
            SetSprite(isOver ? hoverSprite : normalSprite);
    }

    void OnPress(bool pressed)
    {
        if (pressed)
            SetSprite(pressedSprite);
        else
            UpdateImage();
    }

    void SetSprite(string sprite)
    {
        if (target == null || string.IsNullOrEmpty(sprite))
            return;
        target.spriteName = sprite;
        if (pixelSnap)
            target.MakePixelPerfect();
    }
}

// a checkbox or, in a group, a radio button
public class UIToggle : UIWidgetContainer
{
    public static BetterList<UIToggle> list = new BetterList<UIToggle>();
    public static UIToggle current;

    public int group;
    public UIWidget activeSprite;
    public Animation activeAnimation;
    public bool startsActive;
    public bool instantTween;
    public bool optionCanBeNone;
    public List<EventDelegate> onChange = new List<EventDelegate>();

    bool mIsActive = true;
    bool mStarted;

    public bool value
    {
        get { return mStarted ? mIsActive : startsActive; }
        set
        {
            if (!mStarted)
                startsActive = value;
            else if (group == 0 || value || optionCanBeNone || !mStarted)
                Set(value);
        }
    }

    [Obsolete("Use 'value' instead")]
    public bool isChecked { get { return value; } set { this.value = value; } }

    public static UIToggle GetActiveToggle(int group)
    {
        for (int i = 0; i < list.size; ++i)
        {
            UIToggle toggle = list[i];
            if (toggle != null && toggle.group == group && toggle.mIsActive)
                return toggle;
        }
        return null;
    }

    void OnEnable() { list.Add(this); }
    void OnDisable() { list.Remove(this); }

    void Start()
    {
        if (mStarted)
            return;
        mIsActive = !startsActive;
        mStarted = true;
        bool instant = instantTween;
        instantTween = true;
        Set(startsActive);
        instantTween = instant;
    }

    void OnClick()
    {
        if (enabled)
            value = !value;
    }

    // sets the state, turns the others of the group off, shows the active sprite and runs onChange
    void Set(bool state)
    {
        if (!mStarted)
        {
            mIsActive = state;
            startsActive = state;
            if (activeSprite != null)
                activeSprite.alpha = state ? 1f : 0f;
            return;
        }
        if (mIsActive == state)
            return;
        if (group != 0 && state)
        {
            for (int i = 0; i < list.size;)
            {
                UIToggle cb = list[i];
                if (cb != this && cb.group == group)
                    cb.Set(false);
                if (list.size != 0 && list[i] != cb)
                    continue;
                ++i;
            }
        }
        mIsActive = state;
        if (activeSprite != null)
        {
            if (instantTween || !NGUITools.GetActive(this))
                activeSprite.alpha = mIsActive ? 1f : 0f;
            else
                TweenAlpha.Begin(activeSprite.gameObject, 0.15f, mIsActive ? 1f : 0f);
        }
        if (current == null)
        {
            UIToggle tog = current;
            current = this;
            EventDelegate.Execute(onChange);
            current = tog;
        }
        if (activeAnimation != null)
        {
            ActiveAnimation aa = ActiveAnimation.Play(activeAnimation, null, state ? Direction.Forward : Direction.Reverse, EnableCondition.EnableThenPlay, DisableCondition.DoNotDisable);
            if (aa != null && (instantTween || !NGUITools.GetActive(this)))
                aa.Finish();
        }
    }
}

// turns objects on and off with the toggle on its object
public class UIToggledObjects : MonoBehaviour
{
    public List<GameObject> activate = new List<GameObject>();
    public List<GameObject> deactivate = new List<GameObject>();

    void Awake()
    {
        UIToggle toggle = GetComponent<UIToggle>();
        if (toggle != null)
            EventDelegate.Add(toggle.onChange, Toggle);
    }

    public void Toggle()
    {
        UIToggle toggle = UIToggle.current ?? GetComponent<UIToggle>();
        if (toggle == null || !enabled)
            return;
        bool val = toggle.value;
        foreach (GameObject go in activate)
        {
            if (go != null)
                NGUITools.SetActive(go, val);
        }
        foreach (GameObject go in deactivate)
        {
            if (go != null)
                NGUITools.SetActive(go, !val);
        }
    }
}

// enables and disables components with the toggle on its object
public class UIToggledComponents : MonoBehaviour
{
    public List<MonoBehaviour> activate = new List<MonoBehaviour>();
    public List<MonoBehaviour> deactivate = new List<MonoBehaviour>();

    void Awake()
    {
        UIToggle toggle = GetComponent<UIToggle>();
        if (toggle != null)
            EventDelegate.Add(toggle.onChange, Toggle);
    }

    public void Toggle()
    {
        UIToggle toggle = UIToggle.current ?? GetComponent<UIToggle>();
        if (toggle == null || !enabled)
            return;
        foreach (MonoBehaviour comp in activate)
        {
            if (comp != null)
                comp.enabled = toggle.value;
        }
        foreach (MonoBehaviour comp in deactivate)
        {
            if (comp != null)
                comp.enabled = !toggle.value;
        }
    }
}

// a drop-down list: items, the selected value and its index; choosing one runs onChange
public class UIPopupList : UIWidgetContainer
{
    public enum Position
    {
        Auto,
        Above,
        Below,
    }

    public static UIPopupList current;

    public UIAtlas atlas;
    public UIFont bitmapFont;
    public Font trueTypeFont;
    public int fontSize = 16;
    public FontStyle fontStyle = FontStyle.Normal;
    public string backgroundSprite;
    public string highlightSprite;
    public Position position = Position.Auto;
    public NGUIText.Alignment alignment = NGUIText.Alignment.Left;
    public List<string> items = new List<string>();
    public Vector2 padding = new Vector3(4f, 4f);
    public Color textColor = Color.white;
    public Color backgroundColor = Color.white;
    public Color highlightColor = new Color(225f / 255f, 200f / 255f, 150f / 255f, 1f);
    public bool isAnimated = true;
    public bool isLocalized;
    public List<EventDelegate> onChange = new List<EventDelegate>();

    string mSelectedItem;
    bool mOpen;

    public UnityEngine.Object ambigiousFont
    {
        get { return bitmapFont != null ? (UnityEngine.Object)bitmapFont : trueTypeFont; }
        set
        {
            bitmapFont = value as UIFont;
            if (bitmapFont == null)
                trueTypeFont = value as Font;
        }
    }

    public bool isOpen { get { return mOpen; } }

    public string value
    {
        get { return mSelectedItem; }
        set
        {
            if (mSelectedItem == value)
                return;
            mSelectedItem = value;
            if (mSelectedItem != null && current == null)
            {
                current = this;
                EventDelegate.Execute(onChange);
                current = null;
            }
        }
    }

    [Obsolete("Use 'value' instead")]
    public string selection { get { return value; } set { this.value = value; } }

    // the game's own: the index of the value among the items (-1 when none)
    public int selectIndex
    {
        get { return mSelectedItem == null ? -1 : items.IndexOf(mSelectedItem); }
        set { this.value = value >= 0 && value < items.Count ? items[value] : null; }
    }

    public void AddItem(string text) { items.Add(text); }

    void OnClick()
    {
        if (enabled && !mOpen && items.Count > 0)
            mOpen = true;
        else if (mOpen)
            Close();
    }

    void OnSelect(bool isSelected)
    {
        if (!isSelected)
            Close();
    }

    void OnKey(KeyCode key)
    {
        if (!enabled || !mOpen)
            return;
        int index = items.IndexOf(mSelectedItem);
        if (key == KeyCode.UpArrow && index > 0)
            value = items[index - 1];
        else if (key == KeyCode.DownArrow && index + 1 < items.Count)
            value = items[index + 1];
        else if (key == KeyCode.Escape)
            Close();
    }

    public void Close() { mOpen = false; }

    void Start()
    {
        if (string.IsNullOrEmpty(mSelectedItem) && items.Count > 0)
            value = items[0];
    }
}

// a sound played on a trigger
public class UIPlaySound : MonoBehaviour
{
    public enum Trigger
    {
        OnClick,
        OnMouseOver,
        OnMouseOut,
        OnPress,
        OnRelease,
        Custom,
        OnEnable,
        OnDisable,
    }

    public AudioClip audioClip;
    public Trigger trigger = Trigger.OnClick;
    public float volume = 1f;
    public float pitch = 1f;

    bool canPlay { get { return enabled && (UICamera.currentTouch == null || UICamera.currentTouch.pressed == null || UICamera.currentTouch.current == gameObject); } }

    void OnEnable() { if (trigger == Trigger.OnEnable) NGUITools.PlaySound(audioClip, volume, pitch); }
    void OnDisable() { if (trigger == Trigger.OnDisable) NGUITools.PlaySound(audioClip, volume, pitch); }

    void OnHover(bool isOver)
    {
        if (trigger == Trigger.OnMouseOver && isOver && canPlay)
            NGUITools.PlaySound(audioClip, volume, pitch);
        else if (trigger == Trigger.OnMouseOut && !isOver && canPlay)
            NGUITools.PlaySound(audioClip, volume, pitch);
    }

    void OnPress(bool isPressed)
    {
        if (trigger == Trigger.OnPress && isPressed && canPlay)
            NGUITools.PlaySound(audioClip, volume, pitch);
        else if (trigger == Trigger.OnRelease && !isPressed && canPlay)
            NGUITools.PlaySound(audioClip, volume, pitch);
    }

    void OnClick()
    {
        if (trigger == Trigger.OnClick && canPlay)
            NGUITools.PlaySound(audioClip, volume, pitch);
    }

    public void Play() { NGUITools.PlaySound(audioClip, volume, pitch); }
}

// drags a target by the touch, kept within its panel when asked
public class UIDragObject : MonoBehaviour
{
    public enum DragEffect
    {
        None,
        Momentum,
        MomentumAndSpring,
    }

    public Transform target;
    public UIRect contentRect;
    public Vector3 dragMovement = Vector3.one;
    public Vector3 scrollMomentum = Vector3.zero;
    public bool restrictWithinPanel;
    public DragEffect dragEffect = DragEffect.MomentumAndSpring;
    public float momentumAmount = 35f;

    Vector3 mMomentum = Vector3.zero;
    bool mPressed;
    UIPanel mPanel;

    void OnPress(bool pressed)
    {
        if (!enabled || !NGUITools.GetActive(gameObject) || target == null)
            return;
        mPressed = pressed;
        if (pressed)
        {
            mMomentum = Vector3.zero;
            CancelSpring();
        }
        else if (restrictWithinPanel)
        {
            if (mPanel == null)
                mPanel = NGUITools.FindInParents<UIPanel>(target.gameObject);
            if (mPanel != null)
                mPanel.ConstrainTargetToBounds(target, dragEffect == DragEffect.None);
        }
    }

    void OnDrag(Vector2 delta)
    {
        if (!mPressed || target == null || !enabled)
            return;
        Vector3 offset = Vector3.Scale(new Vector3(delta.x, delta.y, 0f), dragMovement);
        offset *= UIRoot.GetPixelSizeAdjustment(gameObject);
        target.localPosition = target.localPosition + offset;
        mMomentum = Vector3.Lerp(mMomentum, mMomentum + offset * (0.01f * momentumAmount), 0.67f);
    }

    void OnScroll(float delta)
    {
        if (enabled && NGUITools.GetActive(gameObject))
            mMomentum -= scrollMomentum * (delta * 0.05f);
    }

    void Update()
    {
        if (target == null || mPressed || dragEffect == DragEffect.None)
            return;
        if (mMomentum.sqrMagnitude > 0.0001f)
        {
            Vector3 step = mMomentum * Mathf.Min(1f, 9f * RealTime.deltaTime);
            mMomentum -= step;
            target.localPosition = target.localPosition + step;
        }
    }

    public void CancelMovement()
    {
        mMomentum = Vector3.zero;
        mPressed = false;
    }

    public void CancelSpring()
    {
        if (target == null)
            return;
        SpringPosition sp = target.GetComponent<SpringPosition>();
        if (sp != null)
            sp.enabled = false;
    }
}

// resizes a target widget by dragging one of its corners or sides
public class UIDragResize : MonoBehaviour
{
    public UIWidget target;
    public UIWidget.Pivot pivot = UIWidget.Pivot.BottomRight;
    public int minWidth = 100;
    public int minHeight = 100;
    public int maxWidth = 100000;
    public int maxHeight = 100000;

    void OnDrag(Vector2 delta)
    {
        if (target == null)
            return;
        delta *= UIRoot.GetPixelSizeAdjustment(gameObject);
        Vector2 po = UIWidget.GetPivotOffset(pivot);
        int dx = Mathf.RoundToInt(po.x == 0f ? -delta.x : (po.x == 1f ? delta.x : 0f));
        int dy = Mathf.RoundToInt(po.y == 0f ? -delta.y : (po.y == 1f ? delta.y : 0f));
        target.width = Mathf.Clamp(target.width + dx, minWidth, maxWidth);
        target.height = Mathf.Clamp(target.height + dy, minHeight, maxHeight);
    }
}

// hands presses, drags and wheel scrolls on its object to a scroll view
public class UIDragScrollView : MonoBehaviour
{
    public UIScrollView scrollView;

    void OnEnable()
    {
        if (scrollView == null)
            scrollView = NGUITools.FindInParents<UIScrollView>(gameObject);
    }

    void OnPress(bool pressed)
    {
        if (scrollView != null && enabled && NGUITools.GetActive(gameObject))
            scrollView.Press(pressed);
    }

    void OnDrag(Vector2 delta)
    {
        if (scrollView != null && NGUITools.GetActive(this))
            scrollView.Drag();
    }

    void OnScroll(float delta)
    {
        if (scrollView != null && NGUITools.GetActive(this))
            scrollView.Scroll(delta);
    }
}

// moves a camera by drags, kept over the bounds of a root
public class UIDraggableCamera : MonoBehaviour
{
    public Transform rootForBounds;
    public Vector2 scale = Vector2.one;
    public float scrollWheelFactor;
    public UIDragObject.DragEffect dragEffect = UIDragObject.DragEffect.MomentumAndSpring;
    public bool smoothDragStart = true;
    public float momentumAmount = 35f;

    Vector2 mMomentum = Vector2.zero;
    bool mPressed;
    float mScroll;
    Camera mCam;

    public Vector2 currentMomentum { get { return mMomentum; } set { mMomentum = value; } }

    Camera Cam()
    {
        if (mCam == null)
            mCam = GetComponent<Camera>();
        return mCam;
    }

    // the camera moves back so that its view stays over the root's bounds
    public bool ConstrainToBounds(bool immediate)
    {
        if (rootForBounds == null || Cam() == null)
            return false;
        Bounds b = NGUIMath.CalculateRelativeWidgetBounds(transform, rootForBounds);
        float half = mCam.orthographicSize, halfW = half * (mCam.aspect > 0f ? mCam.aspect : 1f);
        Vector2 offset = UIPanel.ConstrainRect(new Vector2(-halfW, -half), new Vector2(halfW, half), new Vector2(b.min.x, b.min.y), new Vector2(b.max.x, b.max.y));
        offset = -offset;
        if (offset.sqrMagnitude <= 0f)
            return false;
        Vector3 pos = transform.localPosition + new Vector3(offset.x, offset.y, 0f);
        if (immediate)
            transform.localPosition = pos;
        else
            SpringPosition.Begin(gameObject, pos, 13f).worldSpace = false;
        return true;
    }

    public void Press(bool isPressed)
    {
        if (isPressed)
        {
            mPressed = true;
            mMomentum = Vector2.zero;
            mScroll = 0f;
            SpringPosition sp = GetComponent<SpringPosition>();
            if (sp != null)
                sp.enabled = false;
        }
        else
        {
            mPressed = false;
            if (rootForBounds != null && dragEffect == UIDragObject.DragEffect.MomentumAndSpring)
                ConstrainToBounds(false);
        }
    }

    public void Drag(Vector2 delta)
    {
        delta = Vector2.Scale(delta, -scale) * UIRoot.GetPixelSizeAdjustment(gameObject);
        transform.localPosition = transform.localPosition + new Vector3(delta.x, delta.y, 0f);
        mMomentum = Vector2.Lerp(mMomentum, mMomentum + delta * (0.01f * momentumAmount), 0.67f);
        if (dragEffect != UIDragObject.DragEffect.MomentumAndSpring && ConstrainToBounds(true))
            mMomentum = Vector2.zero;
    }

    public void Scroll(float delta)
    {
        if (enabled && NGUITools.GetActive(gameObject))
        {
            if (Mathf.Sign(mScroll) != Mathf.Sign(delta))
                mScroll = 0f;
            mScroll += delta * scrollWheelFactor;
        }
    }

    void Update()
    {
        if (mPressed)
            return;
        float delta = RealTime.deltaTime;
        mMomentum += scale * (mScroll * 20f);
        mScroll = Mathf.Abs(mScroll) < 0.0001f ? 0f : mScroll * (1f - Mathf.Min(1f, 9f * delta));
        if (mMomentum.sqrMagnitude > 0.0001f)
        {
            Vector2 step = mMomentum * Mathf.Min(1f, 9f * delta);
            mMomentum -= step;
            transform.localPosition = transform.localPosition + new Vector3(step.x, step.y, 0f);
        }
    }
}

// hands drags on its object to a draggable camera
public class UIDragCamera : MonoBehaviour
{
    public UIDraggableCamera draggableCamera;

    void Awake()
    {
        if (draggableCamera == null)
            draggableCamera = NGUITools.FindInParents<UIDraggableCamera>(gameObject);
    }

    void OnPress(bool isPressed)
    {
        if (enabled && NGUITools.GetActive(gameObject) && draggableCamera != null)
            draggableCamera.Press(isPressed);
    }

    void OnDrag(Vector2 delta)
    {
        if (enabled && NGUITools.GetActive(gameObject) && draggableCamera != null)
            draggableCamera.Drag(delta);
    }

    void OnScroll(float delta)
    {
        if (enabled && NGUITools.GetActive(gameObject) && draggableCamera != null)
            draggableCamera.Scroll(delta);
    }
}

// where dragged items go while dragged
public class UIDragDropRoot : MonoBehaviour
{
    public static Transform root;

    void OnEnable() { root = transform; }

    void OnDisable()
    {
        if (root == transform)
            root = null;
    }
}

// an area that takes dropped items; they become children of reparentTarget (or of it)
public class UIDragDropContainer : MonoBehaviour
{
    public Transform reparentTarget;

    protected virtual void Start()
    {
        if (reparentTarget == null)
            reparentTarget = transform;
    }
}

// an item that can be dragged (or a copy of it) and dropped on a container
public class UIDragDropItem : MonoBehaviour
{
    public enum Restriction
    {
        None,
        Horizontal,
        Vertical,
        PressAndHold,
    }

    public Restriction restriction = Restriction.None;
    public bool cloneOnDrag;
    public float pressAndHoldDelay = 1f;

    Transform mParent;
    float mPressTime;
    bool mDragging;

    void OnPress(bool isPressed)
    {
        if (isPressed)
            mPressTime = RealTime.time;
    }

    void OnDragStart()
    {
        if (!enabled)
            return;
        if (restriction == Restriction.PressAndHold && mPressTime + pressAndHoldDelay > RealTime.time)
            return;
        if (restriction == Restriction.Horizontal || restriction == Restriction.Vertical)
        {
            Vector2 delta = UICamera.currentTouch != null ? UICamera.currentTouch.totalDelta : Vector2.zero;
            if (restriction == Restriction.Horizontal && Mathf.Abs(delta.x) < Mathf.Abs(delta.y))
                return;
            if (restriction == Restriction.Vertical && Mathf.Abs(delta.x) > Mathf.Abs(delta.y))
                return;
        }
        if (cloneOnDrag)
        {
            GameObject clone = NGUITools.AddChild(transform.parent.gameObject, gameObject);
            clone.transform.localPosition = transform.localPosition;
            UIDragDropItem item = clone.GetComponent<UIDragDropItem>();
            item.cloneOnDrag = false;
            item.mDragging = true;
            item.mParent = transform.parent;
            if (UICamera.currentTouch != null)
                UICamera.currentTouch.dragged = clone;
            if (UIDragDropRoot.root != null)
                clone.transform.parent = UIDragDropRoot.root;
            return;
        }
        mDragging = true;
        mParent = transform.parent;
        if (UIDragDropRoot.root != null)
            transform.parent = UIDragDropRoot.root;
    }

    void OnDrag(Vector2 delta)
    {
        if (!mDragging || !enabled)
            return;
        Vector3 offset = new Vector3(delta.x, delta.y, 0f) * UIRoot.GetPixelSizeAdjustment(gameObject);
        transform.localPosition = transform.localPosition + offset;
    }

    void OnDragEnd()
    {
        if (!mDragging)
            return;
        mDragging = false;
        GameObject surface = UICamera.hoveredObject;
        UIDragDropContainer container = surface != null ? NGUITools.FindInParents<UIDragDropContainer>(surface) : null;
        if (container != null)
        {
            transform.parent = container.reparentTarget != null ? container.reparentTarget : container.transform;
            Vector3 pos = transform.localPosition;
            pos.z = 0f;
            transform.localPosition = pos;
        }
        else if (mParent != null)
        {
            transform.parent = mParent;
        }
        UIGrid grid = NGUITools.FindInParents<UIGrid>(gameObject);
        if (grid != null)
            grid.repositionNow = true;
        UITable table = NGUITools.FindInParents<UITable>(gameObject);
        if (table != null)
            table.repositionNow = true;
    }
}
