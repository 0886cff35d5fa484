using UnityEngine;

//死亡击飞: 对象沿 direction 飞出, 受重力落回起飞高度, 身上跟着名为 effectName 的特效
public class DieFlyEffect : MonoBehaviour
{
    const float Gravity = 9.8f;

    Vector3 m_velocity;
    float m_groundY;
    bool m_flying;
    FxOne m_fx;

    public bool IsFlying { get { return m_flying; } }

    public void Play(Vector3 direction, string effectName)
    {
        m_velocity = direction;
        m_groundY = transform.position.y;
        m_flying = true;
        if (!string.IsNullOrEmpty(effectName) && FxCacheMan.Instance != null)
        {
            m_fx = FxCacheMan.Instance.RequestFx(effectName, 0);
            if (m_fx != null)
            {
                m_fx.transform.parent = transform;
                m_fx.transform.localPosition = Vector3.zero;
                m_fx.Play(-1.0f);
            }
        }
    }

    void Update()
    {
        if (!m_flying)
            return;
        float dt = Time.deltaTime;
        m_velocity.y -= Gravity * dt;
        Vector3 pos = transform.position + m_velocity * dt;
        if (pos.y <= m_groundY && m_velocity.y < 0.0f)
        {
            pos.y = m_groundY;
            m_flying = false;
            if (m_fx != null)
            {
                m_fx.Stop();
                m_fx = null;
            }
        }
        transform.position = pos;
    }
}
