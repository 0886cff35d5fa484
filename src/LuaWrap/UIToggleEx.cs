using System.Collections.Generic;
using AnimationOrTween;
using UnityEngine;

// the game's toggle: a checkbox or, in a group, a radio button, that shows one sprite and animation when on
// and another when off
public class UIToggleEx : UIWidgetContainer
{
    public static BetterList<UIToggleEx> list = new BetterList<UIToggleEx>();
    public static UIToggleEx current;

    public int group;
    public UIWidget activeSprite;
    public Animation activeAnimation;
    public UIWidget inactiveSprite;
    public Animation inactiveAnimation;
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
            else if (group == 0 || value || optionCanBeNone)
                Set(value);
        }
    }

    public bool isChecked { get { return value; } set { this.value = value; } }

    public static UIToggleEx GetActiveToggle(int group)
    {
        for (int i = 0; i < list.size; ++i)
        {
            UIToggleEx toggle = list[i];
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

    void Set(bool state)
    {
        if (!mStarted)
        {
            mIsActive = state;
            startsActive = state;
            ShowSprites(true);
            return;
        }
        if (mIsActive == state)
            return;
        if (group != 0 && state)
        {
            for (int i = 0; i < list.size;)
            {
                UIToggleEx cb = list[i];
                if (cb != this && cb.group == group)
                    cb.Set(false);
                if (list.size != 0 && list[i] != cb)
                    continue;
                ++i;
            }
        }
        mIsActive = state;
        ShowSprites(instantTween || !NGUITools.GetActive(this));
        if (current == null)
        {
            current = this;
            EventDelegate.Execute(onChange);
            current = null;
        }
        PlayAnimation(activeAnimation, state);
        PlayAnimation(inactiveAnimation, !state);
    }

    void ShowSprites(bool instant)
    {
        ShowSprite(activeSprite, mIsActive, instant);
        ShowSprite(inactiveSprite, !mIsActive, instant);
    }

    static void ShowSprite(UIWidget sprite, bool show, bool instant)
    {
        if (sprite == null)
            return;
        if (instant)
            sprite.alpha = show ? 1f : 0f;
        else
            TweenAlpha.Begin(sprite.gameObject, 0.15f, show ? 1f : 0f);
    }

    void PlayAnimation(Animation anim, bool forward)
    {
        if (anim == null)
            return;
        ActiveAnimation aa = ActiveAnimation.Play(anim, null, forward ? Direction.Forward : Direction.Reverse, EnableCondition.EnableThenPlay, DisableCondition.DoNotDisable);
        if (aa != null && (instantTween || !NGUITools.GetActive(this)))
            aa.Finish();
    }
}
