using System.Collections.Generic;
using UnityEngine;

// tints several targets by the button's state: hover and pressed colours, defaultColor when neither
public class UIButtonColorExt : MonoBehaviour
{
    public List<GameObject> tweenTargets = new List<GameObject>();
    public Color hover = new Color(225f / 255f, 200f / 255f, 150f / 255f, 1f);
    public Color pressed = new Color(183f / 255f, 163f / 255f, 123f / 255f, 1f);
    public float duration = 0.2f;
    Color mDefaultColor = Color.white;
    bool mInitDone;
    bool mHovered;

    public Color defaultColor
    {
        get
        {
            Init();
            return mDefaultColor;
        }
        set
        {
            Init();
            mDefaultColor = value;
            Tint(mDefaultColor, true);
        }
    }

    void Init()
    {
        if (mInitDone)
            return;
        mInitDone = true;
        if (tweenTargets.Count == 0)
            tweenTargets.Add(gameObject);
        UIWidget w = tweenTargets[0] != null ? tweenTargets[0].GetComponent<UIWidget>() : null;
        if (w != null)
            mDefaultColor = w.color;
    }

    void OnDisable()
    {
        if (mInitDone)
            Tint(mDefaultColor, true);
    }

    public void OnHover(bool isOver)
    {
        if (!enabled)
            return;
        Init();
        mHovered = isOver;
        Tint(isOver ? hover : mDefaultColor, false);
    }

    public void OnPress(bool isPressed)
    {
        if (!enabled)
            return;
        Init();
        Tint(isPressed ? pressed : (mHovered ? hover : mDefaultColor), false);
    }

    void Tint(Color c, bool instant)
    {
        foreach (GameObject go in tweenTargets)
        {
            if (go == null)
                continue;
            TweenColor tc = TweenColor.Begin(go, duration, c);
            if (instant && tc != null)
            {
                tc.value = tc.to;
                tc.enabled = false;
            }
        }
    }
}
