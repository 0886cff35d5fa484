/*
 * Hooks the change and finish callbacks of NGUI components on the same object to private relays in
 * Awake. Each relay forwards the event to subscribers of a matching public event, passing the
 * component that raised it: NGUI's static current for most, or the cached UIInput for submit and
 * change. With no subscribers, a relay does nothing. Only components present when Awake runs are
 * hooked.
 */
using UnityEngine;

//The GUI framework uses the NGUI API; this class delivers NGUI events to it.
public class GUIKeyInputDeliver : MonoBehaviour { 
    /// <summary>
    /// Cached in Awake and passed to submit and change subscribers.
    /// </summary>
    private UIInput mInput = null;

    public delegate void KeyDeliverHandler(UIInput textControl);
    private KeyDeliverHandler m_onSubmit;
    private KeyDeliverHandler m_onChange;
    private ToggleDeliverHandler m_onToggle;
    private ToggleExDeliverHandler m_onToggleEx;
    private ProgressBarDeliverHandler m_onProgressBar;
    private PopupListDeliverHandler m_onPopupList;
    private SpringPanelDeliverHandler m_onSpringPanel;
    private TweenerDeliverHandler m_onTweener;
    private PlayerTweenDeliverHandler m_onPlayTween;

    public delegate void ToggleDeliverHandler(UIToggle toggle);
    public delegate void ToggleExDeliverHandler(UIToggleEx toggle);

    public delegate void ProgressBarDeliverHandler(UIProgressBar progressBar);

    public delegate void PopupListDeliverHandler(UIPopupList list);

    public delegate void SpringPanelDeliverHandler(SpringPanel spring,int type,Vector3 pos);

    public delegate void TweenerDeliverHandler(UITweener tweener);

    public delegate void PlayerTweenDeliverHandler(UIPlayTween playTween);

    /// <summary>
    /// The explicit add and remove accessors store handlers in private fields; only the relays
    /// below invoke them.
    /// </summary>
    public event KeyDeliverHandler OnSubmitHandle {
        add {
            m_onSubmit += value;
        }
        remove {
            m_onSubmit -= value;
        }
    }

    public event KeyDeliverHandler OnChangeHandle {
        add {
            m_onChange += value;
        }
        remove {
            m_onChange -= value;
        }
    }

    public event ToggleDeliverHandler OnToggleHandle {
        add {
            m_onToggle += value;
        }
        remove {
            m_onToggle -= value;
        }
    }
    public event ToggleExDeliverHandler OnToggleExHandle {
        add {
            m_onToggleEx += value;
        }
        remove {
            m_onToggleEx -= value;
        }
    }
    public event ProgressBarDeliverHandler OnProgressBarHandle {
        add {
            m_onProgressBar += value;
        }
        remove {
            m_onProgressBar -= value;
        }
    }
    public event PopupListDeliverHandler OnPopupListHandle {
        add {
            m_onPopupList += value;
        }
        remove {
            m_onPopupList -= value;
        }
    }
    public event SpringPanelDeliverHandler OnSpringPanelHandle {
        add {
            m_onSpringPanel += value;
        }
        remove {
            m_onSpringPanel -= value;
        }
    }

    public event TweenerDeliverHandler OnTweenerHandle
    {
        add
        {
            m_onTweener += value;
        }
        remove
        {
            m_onTweener -= value;
        }
    }
    public event PlayerTweenDeliverHandler OnPlayTweenHandle
    {
        add
        {
            m_onPlayTween += value;
        }
        remove
        {
            m_onPlayTween -= value;
        }
    }

    /// <summary>
    /// Components added after Awake are never hooked.
    /// </summary>
    void Awake() {
        mInput = GetComponent<UIInput>();
        if (mInput != null) {
            EventDelegate.Add(mInput.onSubmit, OnSubmit);
            EventDelegate.Add(mInput.onChange, OnChange);
        }

        UIToggle toggle = GetComponent<UIToggle>();
        if (toggle != null)
        {
            EventDelegate.Add(toggle.onChange, OnToggle);
        }

        UIToggleEx toggleEx = GetComponent<UIToggleEx>();
        if (toggleEx != null) {
            EventDelegate.Add(toggleEx.onChange, OnToggleEx);
        }

        UIProgressBar progressBar = GetComponent<UIProgressBar>();
        if (progressBar != null)
        {
            EventDelegate.Add(progressBar.onChange, OnProgressBar);
        }

        UIPopupList popup = GetComponent<UIPopupList>();
        if (popup != null)
        {
            EventDelegate.Add(popup.onChange, OnPopupList);
        }

        SpringPanel spring = GetComponent<SpringPanel>();
        if (spring != null)
        {
            // Plain assignment replaces any existing onFinishedEx, unlike the additive
            // EventDelegate.Add used elsewhere.
            spring.onFinishedEx = OnSpringPanel;
        }

        UITweener tween = GetComponent<UITweener>();
        if (tween != null)
        {

            // Hooks every UITweener on the object, not just the first one found.
            UITweener[] Tweens = GetComponents<UITweener>();
            foreach (UITweener item in Tweens)
            {
                EventDelegate.Add(item.onFinished, OnTweenerFinish);
            }
        }

        UIPlayTween playTween = GetComponent<UIPlayTween>();
        if (playTween != null)
        {
            EventDelegate.Add(playTween.onFinished, OnPlayTweenFinish);
        }
    }

    /// <summary>
    /// Passes the cached UIInput rather than a current value.
    /// </summary>
    void OnSubmit() {
        if (m_onSubmit != null) {
            m_onSubmit(mInput);
        }
    }

    void OnChange() {
        if (m_onChange != null) {
            m_onChange(mInput);
        }
    }

    void OnToggle() {
        if (m_onToggle != null)
        {
            // UIToggle.current is the toggle that NGUI is notifying during this callback.
            m_onToggle(UIToggle.current);
        }
    }

    void OnToggleEx() {
        if (m_onToggleEx != null) {
            m_onToggleEx(UIToggleEx.current);
        }
    }

    void OnProgressBar()
    {
        if (m_onProgressBar != null)
        {
            m_onProgressBar(UIProgressBar.current);
        }
    }

    void OnPopupList()
    {
        if (m_onPopupList != null)
        {
            m_onPopupList(UIPopupList.current);
        }
    }

    /// <summary>
    /// type and pos come from the SpringPanel's onFinishedEx call unchanged.
    /// </summary>
    void OnSpringPanel(int type ,Vector3 pos)
    {
        if (m_onSpringPanel != null)
        {
            m_onSpringPanel(SpringPanel.current,type,pos);
        }
    }

    void OnTweenerFinish()
    {
        if (m_onTweener != null)
        {
            m_onTweener(UITweener.current);
        }
    }

    /// <summary>
    /// Forwards the UIPlayTween that finished to the subscribers.
    /// </summary>
    void OnPlayTweenFinish()
    {
        if (m_onPlayTween != null)
        {
            m_onPlayTween(UIPlayTween.current);
        }
    }
}
