using UnityEngine;

//技能图标上的冷却遮罩: 按 ECTimeManager 里 CDIndex 号冷却填充 UISprite, 冷却结束时隐藏自己并调用 onOver
public class CoolDownComponent : MonoBehaviour
{
    public delegate void OnOver();

    public int CDIndex;
    public bool IsForward;
    public UISprite GraySprite;
    public OnOver onOver;

    UISprite m_sprite;

    void Awake()
    {
        m_sprite = GetComponent<UISprite>();
    }

    void Update()
    {
        CoolDownItem item = ECGame.Instance.TimeMgr.GetCoolDownData(CDIndex);
        float cur = item == null ? 0.0f : item.CurTime;
        float max = item == null ? 0.0f : item.MaxTime;
        if (cur > 0.0f && max > 0.0f)
        {
            float left = Mathf.Clamp01(cur / max);
            if (m_sprite != null)
                m_sprite.fillAmount = IsForward ? 1.0f - left : left;
            if (GraySprite != null)
                GraySprite.enabled = true;
            return;
        }
        if (m_sprite != null)
            m_sprite.fillAmount = IsForward ? 1.0f : 0.0f;
        if (GraySprite != null)
            GraySprite.enabled = false;
        gameObject.SetActive(false);
        OnOver over = onOver;
        onOver = null;
        if (over != null)
            over();
    }
}
