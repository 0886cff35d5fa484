// Stand-in for NGUI (Tasharen's UI library for Unity): called members only, written from this game's callers.
// Tweens and springs: EventDelegate, UITweener and the Tween* family (advanced by the frame driver with
// Time.deltaTime), SpringPosition, UIPlayTween, UIPlayAnimation, ActiveAnimation, AnimatedAlpha, AnimatedColor.
using System;
using System.Collections.Generic;
using System.Reflection;
using AnimationOrTween;
using UnityEngine;

// a callback kept in NGUI's lists: a delegate, or a method named on a MonoBehaviour
[Serializable]
public class EventDelegate
{
    public delegate void Callback();

    MonoBehaviour mTarget;
    string mMethodName;
    Callback mCachedCallback;
    public bool oneShot;

    public EventDelegate() { }
    public EventDelegate(Callback call) { Set(call); }
    public EventDelegate(MonoBehaviour target, string methodName) { Set(target, methodName); }

    public MonoBehaviour target { get { return mTarget; } set { mTarget = value; mCachedCallback = null; } }
    public string methodName { get { return mMethodName; } set { mMethodName = value; mCachedCallback = null; } }

    public bool isValid { get { return mCachedCallback != null || (mTarget != null && !string.IsNullOrEmpty(mMethodName)); } }

    public bool isEnabled
    {
        get
        {
            if (mCachedCallback != null)
            {
                MonoBehaviour mb = mCachedCallback.Target as MonoBehaviour;
                return mb == null || mb.enabled;
            }
            return mTarget != null && mTarget.enabled;
        }
    }

    void Set(Callback call)
    {
        mCachedCallback = call;
        mTarget = call != null ? call.Target as MonoBehaviour : null;
        mMethodName = call != null ? call.Method.Name : null;
    }

    public void Set(MonoBehaviour target, string methodName)
    {
        mTarget = target;
        mMethodName = methodName;
        mCachedCallback = null;
    }

    // calls the delegate, or the named method on the target by reflection
    public bool Execute()
    {
        if (mCachedCallback != null)
        {
            mCachedCallback();
            return true;
        }
        if (mTarget == null || string.IsNullOrEmpty(mMethodName))
            return false;
        MethodInfo m = mTarget.GetType().GetMethod(mMethodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
        if (m == null)
            return false;
        m.Invoke(mTarget, null);
        return true;
    }

    public bool Equals(Callback call)
    {
        if (call == null)
            return false;
        if (mCachedCallback != null)
            return mCachedCallback == call;
        return mTarget == call.Target as MonoBehaviour && mMethodName == call.Method.Name;
    }

    public override string ToString()
    {
        if (mCachedCallback != null)
            return mCachedCallback.Method.DeclaringType + "/" + mCachedCallback.Method.Name;
        return mTarget != null ? mTarget.GetType() + "/" + mMethodName : null;
    }

    // runs every delegate of the list in order; one-shot ones leave the list once run
    public static void Execute(List<EventDelegate> list)
    {
        if (list == null)
            return;
        for (int i = 0; i < list.Count;)
        {
            EventDelegate del = list[i];
            if (del == null)
            {
                list.RemoveAt(i);
                continue;
            }
            try
            {
                del.Execute();
            }
            catch (Exception ex)
            {
                Debug.LogException(ex.InnerException ?? ex);
            }
            if (i >= list.Count)
                break;
            if (list[i] != del)
                continue;
            if (del.oneShot)
            {
                list.RemoveAt(i);
                continue;
            }
            ++i;
        }
    }

    public static bool IsValid(List<EventDelegate> list)
    {
        if (list == null)
            return false;
        foreach (EventDelegate del in list)
        {
            if (del != null && del.isValid)
                return true;
        }
        return false;
    }

    public static EventDelegate Set(List<EventDelegate> list, Callback callback)
    {
        if (list == null)
            return null;
        EventDelegate del = new EventDelegate(callback);
        list.Clear();
        list.Add(del);
        return del;
    }

    public static void Set(List<EventDelegate> list, EventDelegate del)
    {
        if (list == null)
            return;
        list.Clear();
        list.Add(del);
    }

    public static EventDelegate Add(List<EventDelegate> list, Callback callback) { return Add(list, callback, false); }

    public static EventDelegate Add(List<EventDelegate> list, Callback callback, bool oneShot)
    {
        if (list == null)
            return null;
        foreach (EventDelegate del in list)
        {
            if (del != null && del.Equals(callback))
                return del;
        }
        EventDelegate ed = new EventDelegate(callback);
        ed.oneShot = oneShot;
        list.Add(ed);
        return ed;
    }

    public static void Add(List<EventDelegate> list, EventDelegate ev) { Add(list, ev, ev != null && ev.oneShot); }

    public static void Add(List<EventDelegate> list, EventDelegate ev, bool oneShot)
    {
        if (list == null || ev == null)
            return;
        foreach (EventDelegate del in list)
        {
            if (del != null && del.mTarget == ev.mTarget && del.mMethodName == ev.mMethodName && del.mCachedCallback == ev.mCachedCallback)
                return;
        }
        EventDelegate copy = new EventDelegate();
        copy.mTarget = ev.mTarget;
        copy.mMethodName = ev.mMethodName;
        copy.mCachedCallback = ev.mCachedCallback;
        copy.oneShot = oneShot;
        list.Add(copy);
    }

    public static bool Remove(List<EventDelegate> list, Callback callback)
    {
        if (list == null)
            return false;
        for (int i = 0; i < list.Count; ++i)
        {
            if (list[i] != null && list[i].Equals(callback))
            {
                list.RemoveAt(i);
                return true;
            }
        }
        return false;
    }

    public static bool Remove(List<EventDelegate> list, EventDelegate ev)
    {
        return list != null && list.Remove(ev);
    }
}

public abstract class UITweener : MonoBehaviour
{
    public enum Method
    {
        Linear,
        EaseIn,
        EaseOut,
        EaseInOut,
        BounceIn,
        BounceOut,
    }

    public enum Style
    {
        Once,
        Loop,
        PingPong,
    }

    public static UITweener current;

    public Method method = Method.Linear;
    public Style style = Style.Once;
    public AnimationCurve animationCurve;
    public bool ignoreTimeScale = true;
    public float delay;
    public float duration = 1f;
    public bool steeperCurves;
    public int tweenGroup;
    public List<EventDelegate> onFinished = new List<EventDelegate>();
    // the game's own: a name its Lua code gives the tween, handed back when it finishes
    public string identity;

    bool mStarted;
    float mStartTime;
    float mDuration;
    float mAmountPerDelta = 1000f;
    float mFactor;
    List<EventDelegate> mTemp;

    public float amountPerDelta
    {
        get
        {
            if (mDuration != duration)
            {
                mDuration = duration;
                mAmountPerDelta = Mathf.Abs(duration > 0f ? 1f / duration : 1000f) * Mathf.Sign(mAmountPerDelta);
            }
            return mAmountPerDelta;
        }
        set { mAmountPerDelta = value; }
    }

    public float tweenFactor { get { return mFactor; } set { mFactor = Mathf.Clamp01(value); } }

    public Direction direction { get { return amountPerDelta < 0f ? Direction.Reverse : Direction.Forward; } }

    protected virtual void Reset()
    {
        if (!mStarted)
        {
            SetStartToCurrentValue();
            SetEndToCurrentValue();
        }
    }

    protected virtual void Start() { Update(); }

    // advances the factor by the frame's time and applies it; a finished Once tween disables itself and
    // runs onFinished
    protected void Update()
    {
        float delta = ignoreTimeScale ? RealTime.deltaTime : Time.deltaTime;
        float time = ignoreTimeScale ? RealTime.time : Time.time;
        if (!mStarted)
        {
            mStarted = true;
            mStartTime = time + delay;
        }
        if (time < mStartTime)
            return;
        mFactor += amountPerDelta * delta;
        if (style == Style.Loop)
        {
            if (mFactor > 1f)
                mFactor -= Mathf.Floor(mFactor);
        }
        else if (style == Style.PingPong)
        {
            if (mFactor > 1f)
            {
                mFactor = 1f - (mFactor - Mathf.Floor(mFactor));
                mAmountPerDelta = -mAmountPerDelta;
            }
            else if (mFactor < 0f)
            {
                mFactor = -mFactor;
                mFactor -= Mathf.Floor(mFactor);
                mAmountPerDelta = -mAmountPerDelta;
            }
        }
        if (style == Style.Once && (duration == 0f || mFactor > 1f || mFactor < 0f))
        {
            mFactor = Mathf.Clamp01(mFactor);
            Sample(mFactor, true);
            enabled = false;
            if (current == null)
            {
                UITweener before = current;
                current = this;
                if (onFinished != null)
                {
                    mTemp = onFinished;
                    onFinished = new List<EventDelegate>();
                    EventDelegate.Execute(mTemp);
                    foreach (EventDelegate ed in mTemp)
                    {
                        if (ed != null && !ed.oneShot)
                            EventDelegate.Add(onFinished, ed, ed.oneShot);
                    }
                    mTemp = null;
                }
                current = before;
            }
        }
        else
        {
            Sample(mFactor, false);
        }
    }

    void OnDisable() { mStarted = false; }

    // the curve of the method applied to the factor, then the value set
    public void Sample(float factor, bool isFinished)
    {
        float val = Mathf.Clamp01(factor);
        if (method == Method.EaseIn)
        {
            val = 1f - Mathf.Sin(0.5f * Mathf.PI * (1f - val));
            if (steeperCurves)
                val *= val;
        }
        else if (method == Method.EaseOut)
        {
            val = Mathf.Sin(0.5f * Mathf.PI * val);
            if (steeperCurves)
            {
                val = 1f - val;
                val = 1f - val * val;
            }
        }
        else if (method == Method.EaseInOut)
        {
            const float pi2 = Mathf.PI * 2f;
            val = val - Mathf.Sin(val * pi2) / pi2;
            if (steeperCurves)
            {
                val = val * 2f - 1f;
                float sign = Mathf.Sign(val);
                val = 1f - Mathf.Abs(val);
                val = 1f - val * val;
                val = sign * val * 0.5f + 0.5f;
            }
        }
        else if (method == Method.BounceIn)
        {
            val = BounceLogic(val);
        }
        else if (method == Method.BounceOut)
        {
            val = 1f - BounceLogic(1f - val);
        }
        OnUpdate(val, isFinished);
    }

    static float BounceLogic(float val)
    {
        if (val < 0.363636f)
            return 7.5685f * val * val;
        if (val < 0.727272f)
        {
            val -= 0.545454f;
            return 7.5625f * val * val + 0.75f;
        }
        if (val < 0.90909f)
        {
            val -= 0.818181f;
            return 7.5625f * val * val + 0.9375f;
        }
        val -= 0.9545454f;
        return 7.5625f * val * val + 0.984375f;
    }

    public void Play() { Play(true); }
    public void PlayForward() { Play(true); }
    public void PlayReverse() { Play(false); }

    public void Play(bool forward)
    {
        mAmountPerDelta = Mathf.Abs(amountPerDelta);
        if (!forward)
            mAmountPerDelta = -mAmountPerDelta;
        enabled = true;
        Update();
    }

    public void ResetToBeginning()
    {
        mStarted = false;
        mFactor = amountPerDelta < 0f ? 1f : 0f;
        Sample(mFactor, false);
    }

    public void Toggle()
    {
        if (mFactor > 0f)
            mAmountPerDelta = -amountPerDelta;
        else
            mAmountPerDelta = Mathf.Abs(amountPerDelta);
        enabled = true;
    }

    protected abstract void OnUpdate(float factor, bool isFinished);

    public static T Begin<T>(GameObject go, float duration) where T : UITweener
    {
        T comp = go.GetComponent<T>();
        if (comp != null && comp.tweenGroup != 0)
        {
            comp = null;
            foreach (T t in go.GetComponents<T>())
            {
                if (t != null && t.tweenGroup == 0)
                {
                    comp = t;
                    break;
                }
            }
        }
        if (comp == null)
            comp = go.AddComponent<T>();
        comp.mStarted = false;
        comp.duration = duration;
        comp.mFactor = 0f;
        comp.mAmountPerDelta = Mathf.Abs(comp.amountPerDelta);
        comp.style = Style.Once;
        comp.enabled = true;
        return comp;
    }

    public virtual void SetStartToCurrentValue() { }
    public virtual void SetEndToCurrentValue() { }
}

public class TweenPosition : UITweener
{
    public Vector3 from;
    public Vector3 to;
    public bool worldSpace;

    Transform mTrans;
    public Transform cachedTransform { get { if (mTrans == null) mTrans = transform; return mTrans; } set { mTrans = value; } }

    [Obsolete("Use 'value' instead")]
    public Vector3 position { get { return value; } set { this.value = value; } }

    public Vector3 value
    {
        get { return worldSpace ? cachedTransform.position : cachedTransform.localPosition; }
        set
        {
            if (worldSpace)
                cachedTransform.position = value;
            else
                cachedTransform.localPosition = value;
        }
    }

    protected override void OnUpdate(float factor, bool isFinished) { value = from * (1f - factor) + to * factor; }

    public static TweenPosition Begin(GameObject go, float duration, Vector3 pos)
    {
        TweenPosition comp = Begin<TweenPosition>(go, duration);
        comp.from = comp.value;
        comp.to = pos;
        if (duration <= 0f)
        {
            comp.Sample(1f, true);
            comp.enabled = false;
        }
        return comp;
    }

    public static TweenPosition Begin(GameObject go, float duration, Vector3 pos, bool worldSpace)
    {
        TweenPosition comp = Begin<TweenPosition>(go, duration);
        comp.worldSpace = worldSpace;
        comp.from = comp.value;
        comp.to = pos;
        if (duration <= 0f)
        {
            comp.Sample(1f, true);
            comp.enabled = false;
        }
        return comp;
    }

    public override void SetStartToCurrentValue() { from = value; }
    public override void SetEndToCurrentValue() { to = value; }
}

public class TweenAlpha : UITweener
{
    public float from = 1f;
    public float to = 1f;
    UIRect mRect;

    public UIRect cachedRect
    {
        get
        {
            if (mRect == null)
            {
                mRect = GetComponent<UIRect>();
                if (mRect == null)
                    mRect = GetComponentInChildren<UIRect>();
            }
            return mRect;
        }
    }

    [Obsolete("Use 'value' instead")]
    public float alpha { get { return value; } set { this.value = value; } }

    public float value
    {
        get { return cachedRect != null ? cachedRect.alpha : 1f; }
        set
        {
            if (cachedRect != null)
                cachedRect.alpha = value;
        }
    }

    protected override void OnUpdate(float factor, bool isFinished) { value = Mathf.Lerp(from, to, factor); }

    public static TweenAlpha Begin(GameObject go, float duration, float alpha)
    {
        TweenAlpha comp = Begin<TweenAlpha>(go, duration);
        comp.from = comp.value;
        comp.to = alpha;
        if (duration <= 0f)
        {
            comp.Sample(1f, true);
            comp.enabled = false;
        }
        return comp;
    }

    public override void SetStartToCurrentValue() { from = value; }
    public override void SetEndToCurrentValue() { to = value; }
}

public class TweenColor : UITweener
{
    public Color from = Color.white;
    public Color to = Color.white;
    UIWidget mWidget;

    UIWidget Widget
    {
        get
        {
            if (mWidget == null)
                mWidget = GetComponentInChildren<UIWidget>();
            return mWidget;
        }
    }

    [Obsolete("Use 'value' instead")]
    public Color color { get { return value; } set { this.value = value; } }

    public Color value
    {
        get { return Widget != null ? Widget.color : Color.black; }
        set
        {
            if (Widget != null)
                Widget.color = value;
        }
    }

    protected override void OnUpdate(float factor, bool isFinished) { value = Color.Lerp(from, to, factor); }

    public static TweenColor Begin(GameObject go, float duration, Color color)
    {
        TweenColor comp = Begin<TweenColor>(go, duration);
        comp.from = comp.value;
        comp.to = color;
        if (duration <= 0f)
        {
            comp.Sample(1f, true);
            comp.enabled = false;
        }
        return comp;
    }

    public override void SetStartToCurrentValue() { from = value; }
    public override void SetEndToCurrentValue() { to = value; }
}

public class TweenScale : UITweener
{
    public Vector3 from = Vector3.one;
    public Vector3 to = Vector3.one;
    public bool updateTable;
    UITable mTable;

    Transform mTrans;
    public Transform cachedTransform { get { if (mTrans == null) mTrans = transform; return mTrans; } set { mTrans = value; } }

    public Vector3 value { get { return cachedTransform.localScale; } set { cachedTransform.localScale = value; } }

    [Obsolete("Use 'value' instead")]
    public Vector3 scale { get { return value; } set { this.value = value; } }

    protected override void OnUpdate(float factor, bool isFinished)
    {
        value = from * (1f - factor) + to * factor;
        if (updateTable)
        {
            if (mTable == null)
            {
                mTable = NGUITools.FindInParents<UITable>(gameObject);
                if (mTable == null)
                    updateTable = false;
            }
            if (mTable != null)
                mTable.repositionNow = true;
        }
    }

    public static TweenScale Begin(GameObject go, float duration, Vector3 scale)
    {
        TweenScale comp = Begin<TweenScale>(go, duration);
        comp.from = comp.value;
        comp.to = scale;
        if (duration <= 0f)
        {
            comp.Sample(1f, true);
            comp.enabled = false;
        }
        return comp;
    }

    public override void SetStartToCurrentValue() { from = value; }
    public override void SetEndToCurrentValue() { to = value; }
}

public class TweenRotation : UITweener
{
    public Vector3 from;
    public Vector3 to;

    Transform mTrans;
    public Transform cachedTransform { get { if (mTrans == null) mTrans = transform; return mTrans; } set { mTrans = value; } }

    [Obsolete("Use 'value' instead")]
    public Quaternion rotation { get { return value; } set { this.value = value; } }

    public Quaternion value { get { return cachedTransform.localRotation; } set { cachedTransform.localRotation = value; } }

    protected override void OnUpdate(float factor, bool isFinished)
    {
        value = Quaternion.Euler(new Vector3(
            Mathf.Lerp(from.x, to.x, factor),
            Mathf.Lerp(from.y, to.y, factor),
            Mathf.Lerp(from.z, to.z, factor)));
    }

    public static TweenRotation Begin(GameObject go, float duration, Quaternion rot)
    {
        TweenRotation comp = Begin<TweenRotation>(go, duration);
        comp.from = comp.value.eulerAngles;
        comp.to = rot.eulerAngles;
        if (duration <= 0f)
        {
            comp.Sample(1f, true);
            comp.enabled = false;
        }
        return comp;
    }

    public override void SetStartToCurrentValue() { from = value.eulerAngles; }
    public override void SetEndToCurrentValue() { to = value.eulerAngles; }
}

// the game's own tween: a whole turn about z each cycle
public class TweenRotation360 : UITweener
{
    protected override void OnUpdate(float factor, bool isFinished)
    {
        transform.localRotation = Quaternion.Euler(0f, 0f, -360f * factor);
    }
}

public class TweenTransform : UITweener
{
    public Transform from;
    public Transform to;
    public bool parentWhenFinished;
    Vector3 mPos;
    Quaternion mRot;
    Vector3 mScale;

    protected override void OnUpdate(float factor, bool isFinished)
    {
        if (to == null)
            return;
        if (from == null)
        {
            from = new GameObject(name + " From").transform;
            from.position = transform.position;
            from.rotation = transform.rotation;
            from.localScale = transform.localScale;
        }
        transform.position = from.position * (1f - factor) + to.position * factor;
        transform.localScale = from.localScale * (1f - factor) + to.localScale * factor;
        transform.rotation = Quaternion.Slerp(from.rotation, to.rotation, factor);
        if (parentWhenFinished && isFinished)
            transform.parent = to;
    }

    public static TweenTransform Begin(GameObject go, float duration, Transform to) { return Begin(go, duration, null, to); }

    public static TweenTransform Begin(GameObject go, float duration, Transform from, Transform to)
    {
        TweenTransform comp = Begin<TweenTransform>(go, duration);
        comp.from = from;
        comp.to = to;
        if (duration <= 0f)
        {
            comp.Sample(1f, true);
            comp.enabled = false;
        }
        return comp;
    }
}

public class TweenWidth : UITweener
{
    public int from = 100;
    public int to = 100;
    public bool updateTable;
    UIWidget mWidget;
    UITable mTable;

    public UIWidget cachedWidget { get { if (mWidget == null) mWidget = GetComponent<UIWidget>(); return mWidget; } }

    [Obsolete("Use 'value' instead")]
    public int width { get { return value; } set { this.value = value; } }

    public int value { get { return cachedWidget.width; } set { cachedWidget.width = value; } }

    protected override void OnUpdate(float factor, bool isFinished)
    {
        value = Mathf.RoundToInt(from * (1f - factor) + to * factor);
        if (updateTable)
        {
            if (mTable == null)
                mTable = NGUITools.FindInParents<UITable>(gameObject);
            if (mTable != null)
                mTable.repositionNow = true;
        }
    }

    public static TweenWidth Begin(UIWidget widget, float duration, int width)
    {
        TweenWidth comp = Begin<TweenWidth>(widget.gameObject, duration);
        comp.from = widget.width;
        comp.to = width;
        if (duration <= 0f)
        {
            comp.Sample(1f, true);
            comp.enabled = false;
        }
        return comp;
    }

    public override void SetStartToCurrentValue() { from = value; }
    public override void SetEndToCurrentValue() { to = value; }
}

public class TweenHeight : UITweener
{
    public int from = 100;
    public int to = 100;
    public bool updateTable;
    UIWidget mWidget;
    UITable mTable;

    public UIWidget cachedWidget { get { if (mWidget == null) mWidget = GetComponent<UIWidget>(); return mWidget; } }

    [Obsolete("Use 'value' instead")]
    public int height { get { return value; } set { this.value = value; } }

    public int value { get { return cachedWidget.height; } set { cachedWidget.height = value; } }

    protected override void OnUpdate(float factor, bool isFinished)
    {
        value = Mathf.RoundToInt(from * (1f - factor) + to * factor);
        if (updateTable)
        {
            if (mTable == null)
                mTable = NGUITools.FindInParents<UITable>(gameObject);
            if (mTable != null)
                mTable.repositionNow = true;
        }
    }

    public static TweenHeight Begin(UIWidget widget, float duration, int height)
    {
        TweenHeight comp = Begin<TweenHeight>(widget.gameObject, duration);
        comp.from = widget.height;
        comp.to = height;
        if (duration <= 0f)
        {
            comp.Sample(1f, true);
            comp.enabled = false;
        }
        return comp;
    }

    public override void SetStartToCurrentValue() { from = value; }
    public override void SetEndToCurrentValue() { to = value; }
}

public class TweenFOV : UITweener
{
    public float from = 45f;
    public float to = 45f;
    Camera mCam;

    public Camera cachedCamera { get { if (mCam == null) mCam = GetComponent<Camera>(); return mCam; } }

    [Obsolete("Use 'value' instead")]
    public float fov { get { return value; } set { this.value = value; } }

    public float value { get { return cachedCamera.fieldOfView; } set { cachedCamera.fieldOfView = value; } }

    protected override void OnUpdate(float factor, bool isFinished) { value = from * (1f - factor) + to * factor; }

    public static TweenFOV Begin(GameObject go, float duration, float to)
    {
        TweenFOV comp = Begin<TweenFOV>(go, duration);
        comp.from = comp.value;
        comp.to = to;
        if (duration <= 0f)
        {
            comp.Sample(1f, true);
            comp.enabled = false;
        }
        return comp;
    }

    public override void SetStartToCurrentValue() { from = value; }
    public override void SetEndToCurrentValue() { to = value; }
}

public class TweenOrthoSize : UITweener
{
    public float from = 1f;
    public float to = 1f;
    Camera mCam;

    public Camera cachedCamera { get { if (mCam == null) mCam = GetComponent<Camera>(); return mCam; } }

    [Obsolete("Use 'value' instead")]
    public float orthoSize { get { return value; } set { this.value = value; } }

    public float value { get { return cachedCamera.orthographicSize; } set { cachedCamera.orthographicSize = value; } }

    protected override void OnUpdate(float factor, bool isFinished) { value = from * (1f - factor) + to * factor; }

    public static TweenOrthoSize Begin(GameObject go, float duration, float to)
    {
        TweenOrthoSize comp = Begin<TweenOrthoSize>(go, duration);
        comp.from = comp.value;
        comp.to = to;
        if (duration <= 0f)
        {
            comp.Sample(1f, true);
            comp.enabled = false;
        }
        return comp;
    }

    public override void SetStartToCurrentValue() { from = value; }
    public override void SetEndToCurrentValue() { to = value; }
}

public class TweenVolume : UITweener
{
    public float from = 1f;
    public float to = 1f;
    AudioSource mSource;

    public AudioSource audioSource
    {
        get
        {
            if (mSource == null)
            {
                mSource = GetComponent<AudioSource>();
                if (mSource == null)
                {
                    mSource = GetComponentInChildren<AudioSource>();
                    if (mSource == null)
                        enabled = false;
                }
            }
            return mSource;
        }
    }

    [Obsolete("Use 'value' instead")]
    public float volume { get { return value; } set { this.value = value; } }

    public float value
    {
        get { return audioSource != null ? mSource.volume : 0f; }
        set
        {
            if (audioSource != null)
                mSource.volume = value;
        }
    }

    protected override void OnUpdate(float factor, bool isFinished)
    {
        value = from * (1f - factor) + to * factor;
        if (mSource != null)
            mSource.enabled = mSource.volume > 0.01f;
    }

    public static TweenVolume Begin(GameObject go, float duration, float targetVolume)
    {
        TweenVolume comp = Begin<TweenVolume>(go, duration);
        comp.from = comp.value;
        comp.to = targetVolume;
        return comp;
    }

    public override void SetStartToCurrentValue() { from = value; }
    public override void SetEndToCurrentValue() { to = value; }
}

// springs a transform to a position
public class SpringPosition : MonoBehaviour
{
    public delegate void OnFinished();

    public static SpringPosition current;

    public Vector3 target = Vector3.zero;
    public float strength = 10f;
    public bool worldSpace;
    public bool ignoreTimeScale;
    public bool updateScrollView;
    public OnFinished onFinished;
    float mThreshold;
    UIScrollView mSv;

    void Start()
    {
        if (updateScrollView)
            mSv = NGUITools.FindInParents<UIScrollView>(gameObject);
    }

    void Update()
    {
        float delta = ignoreTimeScale ? RealTime.deltaTime : Time.deltaTime;
        Vector3 pos = worldSpace ? transform.position : transform.localPosition;
        if (mThreshold == 0f)
            mThreshold = (target - pos).sqrMagnitude * 0.00001f;
        pos = NGUIMath.SpringLerp(pos, target, strength, delta);
        bool done = mThreshold >= (target - pos).sqrMagnitude;
        if (done)
            pos = target;
        if (worldSpace)
            transform.position = pos;
        else
            transform.localPosition = pos;
        if (done)
        {
            enabled = false;
            current = this;
            if (onFinished != null)
                onFinished();
            current = null;
        }
        if (mSv != null)
            mSv.UpdateScrollbars(true);
    }

    public static SpringPosition Begin(GameObject go, Vector3 pos, float strength)
    {
        SpringPosition sp = go.GetComponent<SpringPosition>();
        if (sp == null)
            sp = go.AddComponent<SpringPosition>();
        sp.target = pos;
        sp.strength = strength;
        sp.onFinished = null;
        sp.mThreshold = 0f;
        sp.enabled = true;
        return sp;
    }
}

// plays the tweens of a target (and its children) on a trigger, calling onFinished when all are done
public class UIPlayTween : MonoBehaviour
{
    public static UIPlayTween current;

    public GameObject tweenTarget;
    public int tweenGroup;
    public Trigger trigger = Trigger.OnClick;
    public Direction playDirection = Direction.Forward;
    public bool resetOnPlay;
    public bool resetIfDisabled;
    public EnableCondition ifDisabledOnPlay = EnableCondition.DoNothing;
    public DisableCondition disableWhenFinished = DisableCondition.DoNotDisable;
    public bool includeChildren;
    public List<EventDelegate> onFinished = new List<EventDelegate>();

    int mActive;

    void OnHover(bool isOver)
    {
        if (trigger == Trigger.OnHover || (trigger == Trigger.OnHoverTrue && isOver) || (trigger == Trigger.OnHoverFalse && !isOver))
            Play(isOver);
    }

    void OnPress(bool isPressed)
    {
        if (trigger == Trigger.OnPress || (trigger == Trigger.OnPressTrue && isPressed) || (trigger == Trigger.OnPressFalse && !isPressed))
            Play(isPressed);
    }

    void OnClick()
    {
        if (trigger == Trigger.OnClick)
            Play(true);
    }

    void OnDoubleClick()
    {
        if (trigger == Trigger.OnDoubleClick)
            Play(true);
    }

    void OnSelect(bool isSelected)
    {
        if (trigger == Trigger.OnSelect || (trigger == Trigger.OnSelectTrue && isSelected) || (trigger == Trigger.OnSelectFalse && !isSelected))
            Play(isSelected);
    }

    void OnToggle()
    {
        UIToggle toggle = UIToggle.current;
        if (toggle == null || !enabled)
            return;
        if (trigger == Trigger.OnActivate || (trigger == Trigger.OnActivateTrue && toggle.value) || (trigger == Trigger.OnActivateFalse && !toggle.value))
            Play(toggle.value);
    }

    public void Play(bool forward)
    {
        mActive = 0;
        GameObject go = tweenTarget == null ? gameObject : tweenTarget;
        if (!NGUITools.GetActive(go))
        {
            if (ifDisabledOnPlay != EnableCondition.EnableThenPlay)
                return;
            NGUITools.SetActive(go, true);
        }
        UITweener[] tweens = includeChildren ? go.GetComponentsInChildren<UITweener>() : go.GetComponents<UITweener>();
        if (tweens.Length == 0)
        {
            if (disableWhenFinished != DisableCondition.DoNotDisable)
                NGUITools.SetActive(go, false);
            return;
        }
        if (playDirection == Direction.Reverse)
            forward = !forward;
        foreach (UITweener tw in tweens)
        {
            if (tw.tweenGroup != tweenGroup)
                continue;
            if (!NGUITools.GetActive(tw.gameObject) && ifDisabledOnPlay != EnableCondition.EnableThenPlay)
                continue;
            ++mActive;
            if (!NGUITools.GetActive(tw.gameObject))
                NGUITools.SetActive(tw.gameObject, true);
            if (playDirection == Direction.Toggle)
            {
                EventDelegate.Add(tw.onFinished, OnFinished, true);
                tw.Toggle();
            }
            else
            {
                if (resetOnPlay || (resetIfDisabled && !tw.enabled))
                {
                    tw.Play(forward);
                    tw.ResetToBeginning();
                }
                EventDelegate.Add(tw.onFinished, OnFinished, true);
                tw.Play(forward);
            }
        }
    }

    void OnFinished()
    {
        if (--mActive != 0 || current != null)
            return;
        current = this;
        EventDelegate.Execute(onFinished);
        UITweener tw = UITweener.current;
        if (tw != null)
        {
            Direction dir = tw.direction;
            if ((disableWhenFinished == DisableCondition.DisableAfterForward && dir == Direction.Forward) || (disableWhenFinished == DisableCondition.DisableAfterReverse && dir == Direction.Reverse))
                NGUITools.SetActive(tweenTarget == null ? gameObject : tweenTarget, false);
        }
        current = null;
    }
}

// plays an Animation clip (or an Animator state) and tells when it is done
public class ActiveAnimation : MonoBehaviour
{
    public static ActiveAnimation current;

    public List<EventDelegate> onFinished = new List<EventDelegate>();
    Animation mAnim;
    Animator mAnimator;
    string mClip = "";
    Direction mLastDirection = Direction.Toggle;
    Direction mDisableDirection = Direction.Toggle;
    bool mNotify;
    float mStateTime;
    float mLength = 1f;

    public bool isPlaying
    {
        get
        {
            if (mAnim != null)
                return mAnim.isPlaying;
            if (mAnimator != null)
                return mStateTime < mLength;
            return false;
        }
    }

    // the animation goes straight to its end
    public void Finish()
    {
        if (mAnim != null)
            mAnim.Stop();
        mStateTime = mLength;
        if (mNotify)
            Finished();
    }

    // the animation goes back to its start
    public void Reset()
    {
        if (mAnim != null)
        {
            mAnim.Stop();
            if (!string.IsNullOrEmpty(mClip))
                mAnim.Play(mClip);
        }
        mStateTime = 0f;
    }

    void Update()
    {
        float delta = RealTime.deltaTime;
        if (delta == 0f)
            return;
        if (mAnimator != null)
            mStateTime += delta;
        if (isPlaying)
            return;
        if (mNotify)
            Finished();
        else
            enabled = false;
    }

    void Finished()
    {
        mNotify = false;
        enabled = false;
        if (current != null)
            return;
        current = this;
        EventDelegate.Execute(onFinished);
        current = null;
        if (mDisableDirection != Direction.Toggle && mLastDirection == mDisableDirection)
            NGUITools.SetActive(gameObject, false);
    }

    void Play(string clipName, Direction playDirection)
    {
        if (playDirection == Direction.Toggle)
            playDirection = mLastDirection != Direction.Forward ? Direction.Forward : Direction.Reverse;
        if (mAnim != null)
        {
            enabled = true;
            if (string.IsNullOrEmpty(clipName))
                mAnim.Play();
            else
                mAnim.Play(clipName);
        }
        else if (mAnimator != null)
        {
            enabled = true;
            mStateTime = 0f;
            if (!string.IsNullOrEmpty(clipName))
                mAnimator.Play(clipName);
        }
        mClip = clipName ?? "";
        mLastDirection = playDirection;
        mNotify = true;
    }

    public static ActiveAnimation Play(Animation anim, string clipName, Direction playDirection, EnableCondition enableBeforePlay, DisableCondition disableCondition)
    {
        if (anim == null)
            return null;
        if (!NGUITools.GetActive(anim.gameObject))
        {
            if (enableBeforePlay != EnableCondition.EnableThenPlay)
                return null;
            NGUITools.SetActive(anim.gameObject, true);
        }
        ActiveAnimation aa = anim.GetComponent<ActiveAnimation>();
        if (aa == null)
            aa = anim.gameObject.AddComponent<ActiveAnimation>();
        aa.mAnim = anim;
        aa.mDisableDirection = (Direction)(int)disableCondition;
        aa.onFinished.Clear();
        aa.Play(clipName, playDirection);
        return aa;
    }

    public static ActiveAnimation Play(Animation anim, string clipName, Direction playDirection)
    {
        return Play(anim, clipName, playDirection, EnableCondition.DoNothing, DisableCondition.DoNotDisable);
    }

    public static ActiveAnimation Play(Animation anim, Direction playDirection)
    {
        return Play(anim, null, playDirection, EnableCondition.DoNothing, DisableCondition.DoNotDisable);
    }

    public static ActiveAnimation Play(Animator anim, string clipName, Direction playDirection, EnableCondition enableBeforePlay, DisableCondition disableCondition)
    {
        if (anim == null)
            return null;
        if (!NGUITools.GetActive(anim.gameObject))
        {
            if (enableBeforePlay != EnableCondition.EnableThenPlay)
                return null;
            NGUITools.SetActive(anim.gameObject, true);
        }
        ActiveAnimation aa = anim.GetComponent<ActiveAnimation>();
        if (aa == null)
            aa = anim.gameObject.AddComponent<ActiveAnimation>();
        aa.mAnimator = anim;
        aa.mDisableDirection = (Direction)(int)disableCondition;
        aa.onFinished.Clear();
        aa.Play(clipName, playDirection);
        return aa;
    }
}

// plays an animation on a trigger
public class UIPlayAnimation : MonoBehaviour
{
    public static UIPlayAnimation current;

    public Animation target;
    public Animator animator;
    public string clipName;
    public Trigger trigger = Trigger.OnClick;
    public Direction playDirection = Direction.Forward;
    public bool resetOnPlay;
    public bool clearSelection;
    public EnableCondition ifDisabledOnPlay = EnableCondition.DoNothing;
    public DisableCondition disableWhenFinished = DisableCondition.DoNotDisable;
    public List<EventDelegate> onFinished = new List<EventDelegate>();

    void Start()
    {
        if (target == null && animator == null)
        {
            animator = GetComponentInChildren<Animator>();
            if (animator == null)
                target = GetComponentInChildren<Animation>();
        }
    }

    void OnHover(bool isOver)
    {
        if (trigger == Trigger.OnHover || (trigger == Trigger.OnHoverTrue && isOver) || (trigger == Trigger.OnHoverFalse && !isOver))
            Play(isOver, false);
    }

    void OnPress(bool isPressed)
    {
        if (trigger == Trigger.OnPress || (trigger == Trigger.OnPressTrue && isPressed) || (trigger == Trigger.OnPressFalse && !isPressed))
            Play(isPressed, false);
    }

    void OnClick()
    {
        if (trigger == Trigger.OnClick)
            Play(true, false);
    }

    void OnDoubleClick()
    {
        if (trigger == Trigger.OnDoubleClick)
            Play(true, false);
    }

    void OnSelect(bool isSelected)
    {
        if (trigger == Trigger.OnSelect || (trigger == Trigger.OnSelectTrue && isSelected) || (trigger == Trigger.OnSelectFalse && !isSelected))
            Play(true, false);
    }

    public void Play(bool forward) { Play(forward, true); }

    public void Play(bool forward, bool onlyIfDifferent)
    {
        if (target == null && animator == null)
            return;
        if (clearSelection && UICamera.selectedObject == gameObject)
            UICamera.selectedObject = null;
        int pd = -(int)playDirection;
        Direction dir = forward ? playDirection : (Direction)pd;
        ActiveAnimation anim = target != null
            ? ActiveAnimation.Play(target, clipName, dir, ifDisabledOnPlay, disableWhenFinished)
            : ActiveAnimation.Play(animator, clipName, dir, ifDisabledOnPlay, disableWhenFinished);
        if (anim == null)
            return;
        if (resetOnPlay)
            anim.Reset();
        if (onFinished.Count > 0)
            EventDelegate.Add(anim.onFinished, OnFinished, true);
    }

    void OnFinished()
    {
        if (current != null)
            return;
        current = this;
        EventDelegate.Execute(onFinished);
        current = null;
    }
}

// sets the alpha of the widget or panel on its object to its own alpha each frame (for Unity animations)
public class AnimatedAlpha : MonoBehaviour
{
    public float alpha = 1f;
    UIWidget mWidget;
    UIPanel mPanel;

    void OnEnable()
    {
        mWidget = GetComponent<UIWidget>();
        mPanel = GetComponent<UIPanel>();
        LateUpdate();
    }

    void LateUpdate()
    {
        if (mWidget != null)
            mWidget.alpha = alpha;
        if (mPanel != null)
            mPanel.alpha = alpha;
    }
}

// sets the colour of the widget on its object to its own colour each frame (for Unity animations)
public class AnimatedColor : MonoBehaviour
{
    public Color color = Color.white;
    UIWidget mWidget;

    void OnEnable()
    {
        mWidget = GetComponent<UIWidget>();
        LateUpdate();
    }

    void LateUpdate()
    {
        if (mWidget != null)
            mWidget.color = color;
    }
}
