using UnityEngine;

//"再按一次退出"提示: ShowQuitHint 把子节点显示 ShowTime 秒
public class ShowQuitTips : MonoBehaviour
{
    public const float ShowTime = 2.0f;

    float m_hideTime = -1.0f;

    public bool IsShowing { get { return m_hideTime >= 0.0f; } }

    public void ShowQuitHint()
    {
        SetTipsActive(true);
        m_hideTime = Time.time + ShowTime;
    }

    void Update()
    {
        if (m_hideTime >= 0.0f && Time.time >= m_hideTime)
        {
            m_hideTime = -1.0f;
            SetTipsActive(false);
        }
    }

    void SetTipsActive(bool active)
    {
        for (int i = 0; i < transform.childCount; ++i)
            transform.GetChild(i).gameObject.SetActive(active);
    }
}
