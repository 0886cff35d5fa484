using UnityEngine;
using LuaInterface;
using WDE;

//剧情事件交给 lua 处理: 开始时调用 lua 的 Drama_Event(剧情 identity, 事件, 数据表),
//数据表里有 type = GetEventType(), 其余字段由子类的 PushDataToLua 填
public class CGLuaEvent : WEvent
{
    protected override void OnEventStart()
    {
        if (wLua.L == null)
            return;
        nint l = wLua.L.L;
        WDrama drama = Drama;
        LuaDLL.lua_getglobal(l, "Drama_Event");
        LuaDLL.lua_pushstring(l, drama != null ? drama.identity : string.Empty);
        LuaStatic.addGameObject2Lua(l, this, GetType().Name);
        LuaDLL.lua_newtable(l);
        LuaDLL.lua_pushstring(l, GetEventType());
        LuaDLL.lua_setfield(l, -2, "type");
        PushDataToLua(l);
        wLua.L.Call(3);
    }

    protected virtual void PushDataToLua(nint L)
    {
    }

    public virtual string GetEventType()
    {
        return "CGLuaEvent";
    }
}

//播放动作: 到 endTime 秒时结束
public class CGLuaEventPlayAni : CGLuaEvent
{
    public string hostid;
    public string aniName;
    public float endTime = -1.0f;

    public void SetEndTime(float time)
    {
        endTime = time;
    }

    protected override void OnEventUpdate(float dt)
    {
        if (endTime >= 0.0f && mElapse >= endTime)
            Finish();
    }

    protected override void PushDataToLua(nint L)
    {
        LuaDLL.lua_pushstring(L, hostid);
        LuaDLL.lua_setfield(L, -2, "hostid");
        LuaDLL.lua_pushstring(L, aniName);
        LuaDLL.lua_setfield(L, -2, "aniName");
        LuaDLL.lua_pushnumber(L, endTime);
        LuaDLL.lua_setfield(L, -2, "endTime");
    }

    public override string GetEventType()
    {
        return "CGLuaEventPlayAni";
    }
}

//启用另一个事件对象, 它结束时本事件结束
public class CGLuaEventPlayOther : CGLuaEvent
{
    GameObject m_other;

    public void SetEvent(GameObject go)
    {
        m_other = go;
        if (go != null)
            go.SetActive(true);
    }

    protected override void OnEventUpdate(float dt)
    {
        if (m_other == null)
            return;
        foreach (WEvent e in m_other.GetComponentsInChildren<WEvent>(true))
        {
            if (!e.IsFinish())
                return;
        }
        Finish();
    }

    public override string GetEventType()
    {
        return "CGLuaEventPlayOther";
    }
}

//在 time 秒内把对象缩放到 scale 倍
public class CGLuaEventScale : CGLuaEvent
{
    Transform m_target;
    Vector3 m_from;
    Vector3 m_to;
    float m_time;
    float m_start;

    public void Scale(GameObject go, float scale, float time)
    {
        m_target = go != null ? go.transform : null;
        if (m_target == null)
            return;
        m_from = m_target.localScale;
        m_to = Vector3.one * scale;
        m_time = time;
        m_start = mElapse;
        if (time <= 0.0f)
            m_target.localScale = m_to;
    }

    protected override void OnEventUpdate(float dt)
    {
        if (m_target == null || m_time <= 0.0f)
            return;
        float t = Mathf.Clamp01((mElapse - m_start) / m_time);
        m_target.localScale = Vector3.Lerp(m_from, m_to, t);
        if (t >= 1.0f)
            m_time = 0.0f;
    }

    public override string GetEventType()
    {
        return "CGLuaEventScale";
    }
}

//屏幕染色: 全屏 UISprite 在 duration 秒内渐变到 tintColor
public class CGLuaEventScreenTint : CGLuaEvent
{
    public Color tintColor = Color.black;
    public float duration = 1.0f;

    UISprite m_sprite;
    Color m_from;
    float m_start;

    public void SetUISprite(UISprite sprite)
    {
        m_sprite = sprite;
        if (sprite == null)
            return;
        m_from = sprite.color;
        m_start = mElapse;
    }

    protected override void OnEventUpdate(float dt)
    {
        if (m_sprite == null)
            return;
        float t = duration > 0.0f ? Mathf.Clamp01((mElapse - m_start) / duration) : 1.0f;
        m_sprite.color = Color.Lerp(m_from, tintColor, t);
    }

    public override string GetEventType()
    {
        return "CGLuaEventScreenTint";
    }
}

//震动: duration 秒内目标在原位置附近按 offset * amount 的幅度抖动, 幅度渐弱, 结束后回原位
public class CGLuaEventShake : CGLuaEvent
{
    public float duration = 0.5f;

    Transform m_target;
    Vector3 m_origin;
    Vector3 m_offset;
    float m_amount;
    float m_start;

    public void Shake(GameObject target, Vector3 offset, float amount)
    {
        if (m_target != null)
            m_target.localPosition = m_origin;
        m_target = target != null ? target.transform : null;
        if (m_target == null)
            return;
        m_origin = m_target.localPosition;
        m_offset = offset;
        m_amount = amount;
        m_start = mElapse;
    }

    protected override void OnEventUpdate(float dt)
    {
        if (m_target == null)
            return;
        float t = duration > 0.0f ? (mElapse - m_start) / duration : 1.0f;
        if (t >= 1.0f)
        {
            m_target.localPosition = m_origin;
            m_target = null;
            return;
        }
        Vector3 r = new Vector3(Random.Range(-1.0f, 1.0f), Random.Range(-1.0f, 1.0f), Random.Range(-1.0f, 1.0f));
        m_target.localPosition = m_origin + Vector3.Scale(m_offset, r) * m_amount * (1.0f - t);
    }

    public override string GetEventType()
    {
        return "CGLuaEventShake";
    }
}

//界面移动: duration 秒内把 UI 节点从 from 移到 to (本地坐标)
public class CGLuaEventUITween : CGLuaEvent
{
    public Vector3 from;
    public Vector3 to;
    public float duration = 1.0f;

    Transform m_tween;
    float m_start;

    public void SetTweenTransform(Transform tween)
    {
        m_tween = tween;
        m_start = mElapse;
        if (tween != null)
            tween.localPosition = from;
    }

    protected override void OnEventUpdate(float dt)
    {
        if (m_tween == null)
            return;
        float t = duration > 0.0f ? Mathf.Clamp01((mElapse - m_start) / duration) : 1.0f;
        m_tween.localPosition = Vector3.Lerp(from, to, t);
        if (t >= 1.0f)
            m_tween = null;
    }

    public override string GetEventType()
    {
        return "CGLuaEventUITween";
    }
}
