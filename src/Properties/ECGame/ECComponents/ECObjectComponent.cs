using System;
using System.Collections.Generic;
using UnityEngine;
using LuaInterface;

//服务器移动通知(PTC_OBJECTMOVE)的 move_mode 标志
public enum MoveFlag
{
    MOVE_INCLUDE_SPEED = 0x0400,
}

//主角移动同步的公共数据
public static class ECHostComponentInfo
{
    public static float m_fSyncPushMoveTimer = 0.0f;

    public static void ResetHostComponentInfo()
    {
        m_fSyncPushMoveTimer = 0.0f;
    }
}

//场景可行走图: 没有载入时处处可走
public static class AutoMove
{
    public static byte[] Pixels;
    public static int Width;
    public static int Height;
    public static float CellSize = 1.0f;

    public static bool exp_GetPixel(float x, float z)
    {
        if (Pixels == null)
            return true;
        int ix = Mathf.FloorToInt(x / CellSize);
        int iz = Mathf.FloorToInt(z / CellSize);
        if (ix < 0 || iz < 0 || ix >= Width || iz >= Height)
            return false;
        return Pixels[iz * Width + ix] != 0;
    }
}

/************************  ECMoveBehavior  **************************/
//非主角对象直线移动到某点
public class ECMoveBehavior : ECBehavior
{
    Vector3 m_vDest;
    float m_fSpeed;

    public ECMoveBehavior(Vector3 vDest, float s)
    {
        m_Type = BehaviorType.Move;
        m_vDest = vDest;
        m_fSpeed = s;
    }

    public override bool Tick(float dt)
    {
        Transform trans = m_ECObj.transform;
        Vector3 vDir = m_vDest - trans.position;
        float fDist = vDir.magnitude;
        if (m_fSpeed <= 0.0f || fDist <= m_fSpeed * dt)
        {
            trans.position = m_vDest;
            return true;
        }
        vDir.y = 0;
        if (vDir != Vector3.zero)
            trans.forward = vDir;
        trans.position = Vector3.MoveTowards(trans.position, m_vDest, m_fSpeed * dt);
        return false;
    }
}

/************************  ECTurnBehavior  **************************/
//在 time 秒内转向面对某点
public class ECTurnBehavior : ECBehavior
{
    Vector3 m_vTarget;
    float m_fTime;
    float m_fElapse;
    Quaternion m_qFrom;

    public ECTurnBehavior(Vector3 vTarget, float time)
    {
        m_Type = BehaviorType.Turn;
        m_vTarget = vTarget;
        m_fTime = time;
    }

    public override bool Tick(float dt)
    {
        Transform trans = m_ECObj.transform;
        Vector3 vDir = m_vTarget - trans.position;
        vDir.y = 0;
        if (vDir == Vector3.zero)
            return true;
        if (m_fElapse == 0.0f)
            m_qFrom = trans.rotation;
        m_fElapse += dt;
        Quaternion qTo = Quaternion.LookRotation(vDir);
        if (m_fTime <= 0.0f || m_fElapse >= m_fTime)
        {
            trans.rotation = qTo;
            return true;
        }
        trans.rotation = Quaternion.Slerp(m_qFrom, qTo, m_fElapse / m_fTime);
        return false;
    }
}

/************************  ECObjectComponent  **************************/
//场景对象的 C# 部分: 行为(每种类型一个)、计时器、区域, 以及对应的 lua 对象
public class ECObjectComponent : MonoBehaviour
{
    public static bool EnableHudText = true;

    class BehaviorEntry
    {
        public ECBehavior beh;
        public OnBehaviorFinish onFinish;
    }

    //区域: type 0 为圆 (a, b) 半径 c; type 1 为矩形 (a, b) - (c, d); 平面为 xz
    struct Region
    {
        public int type;
        public float a, b, c, d;

        public bool Contains(Vector3 p)
        {
            if (type == 0)
                return (p.x - a) * (p.x - a) + (p.z - b) * (p.z - b) <= c * c;
            return p.x >= Mathf.Min(a, c) && p.x <= Mathf.Max(a, c) && p.z >= Mathf.Min(b, d) && p.z <= Mathf.Max(b, d);
        }
    }

    int m_objRef = LUAREF.LUA_NOREF;
    bool m_monoControl = true;
    bool m_positionLocked = false;
    Dictionary<BehaviorType, BehaviorEntry> m_behaviors = new Dictionary<BehaviorType, BehaviorEntry>();
    List<BehaviorEntry> m_tickList = new List<BehaviorEntry>();
    ECTimerList m_TimerList = new ECTimerList();
    List<Region> m_regions = new List<Region>();
    Vector3 m_lastPos;

    public int ObjRef { get { return m_objRef; } }
    public bool MonoControl { get { return m_monoControl; } }
    public bool PositionLocked { get { return m_positionLocked; } }

    //objref: lua 对象的引用; mono_control: 行为由 C# 驱动移动; positionlocked: 位置不离开所加区域
    public void InitObjRef(int objref, bool mono_control, bool positionlocked)
    {
        ReleaseObjRef();
        m_objRef = objref;
        m_monoControl = mono_control;
        m_positionLocked = positionlocked;
        m_lastPos = transform.position;
    }

    void Awake()
    {
        ECTimerList.RegisterTimerList(m_TimerList, gameObject);
        m_lastPos = transform.position;
    }

    void Update()
    {
        m_TimerList.Tick();
        if (m_monoControl)
            TickBehaviors(Time.deltaTime);
        if (m_positionLocked && m_regions.Count > 0)
        {
            if (!IsInRegions(transform.position))
                transform.position = m_lastPos;
        }
        m_lastPos = transform.position;
    }

    void OnDestroy()
    {
        foreach (BehaviorEntry e in new List<BehaviorEntry>(m_behaviors.Values))
            EndBehavior(e, BehaviorFinishState.Clear);
        m_behaviors.Clear();
        ReleaseObjRef();
    }

    void ReleaseObjRef()
    {
        if (m_objRef != LUAREF.LUA_NOREF && wLua.L != null)
            LuaDLL.luaL_unref(wLua.L.L, LuaIndexes.LUA_REGISTRYINDEX, m_objRef);
        m_objRef = LUAREF.LUA_NOREF;
    }

    #region behaviors
    void TickBehaviors(float dt)
    {
        m_tickList.Clear();
        m_tickList.AddRange(m_behaviors.Values);
        foreach (BehaviorEntry e in m_tickList)
        {
            BehaviorEntry cur;
            if (!m_behaviors.TryGetValue(e.beh.Type, out cur) || cur != e)
                continue;
            if (e.beh.Tick(dt))
            {
                m_behaviors.Remove(e.beh.Type);
                EndBehavior(e, BehaviorFinishState.Success);
            }
        }
    }

    void EndBehavior(BehaviorEntry e, BehaviorFinishState state)
    {
        e.beh.IsValid = false;
        ECBehaviorCache.Instance.CacheBehavior(e.beh);
        if (e.onFinish != null)
            e.onFinish(state);
    }

    void StartBehavior(ECBehavior beh, OnBehaviorFinish onFinish)
    {
        BehaviorEntry old;
        if (m_behaviors.TryGetValue(beh.Type, out old))
        {
            m_behaviors.Remove(beh.Type);
            old.beh.OnRemoved(true);
            EndBehavior(old, BehaviorFinishState.Cancel);
        }
        BehaviorEntry e = new BehaviorEntry();
        e.beh = beh;
        e.onFinish = onFinish;
        m_behaviors[beh.Type] = e;
    }

    ECBehavior GetBehavior(BehaviorType tp)
    {
        BehaviorEntry e;
        return m_behaviors.TryGetValue(tp, out e) ? e.beh : null;
    }

    public void RemoveBehavior(BehaviorType tp)
    {
        BehaviorEntry e;
        if (!m_behaviors.TryGetValue(tp, out e))
            return;
        m_behaviors.Remove(tp);
        e.beh.OnRemoved(false);
        EndBehavior(e, BehaviorFinishState.Cancel);
    }

    public void AddMoveBehavior(Vector3 vDest, float speed, OnBehaviorFinish onFinish)
    {
        ECMoveBehavior beh = new ECMoveBehavior(vDest, speed);
        beh.ECObj = this;
        StartBehavior(beh, onFinish);
    }

    public void AddTurnBehavior(Vector3 vTarget, float time, OnBehaviorFinish onFinish)
    {
        ECTurnBehavior beh = new ECTurnBehavior(vTarget, time);
        beh.ECObj = this;
        StartBehavior(beh, onFinish);
    }

    public void AddChargeBehavior(Vector3 vDest, float time, OnBehaviorFinish onFinish)
    {
        ECChargeBehavior beh = ECChargeBehavior.Create();
        beh.ECObj = this;
        beh.SetData(vDest, time, onFinish);
        StartBehavior(beh, onFinish);
    }

    //返回从当前位置到新目标点的距离, 没有冲锋行为时为 -1
    public int ChangeChargeTargetPos(Vector3 vDest)
    {
        ECChargeBehavior beh = GetBehavior(BehaviorType.Charge) as ECChargeBehavior;
        if (beh == null)
            return -1;
        beh.ChangeTargetPos(vDest);
        Vector3 v = vDest - transform.position;
        v.y = 0;
        return Mathf.RoundToInt(v.magnitude);
    }

    public void AddHPArcMoveBehavior(Vector3 vDest, Vector3 vO, float speed, OnBehaviorFinish onFinish)
    {
        ECHPArcMoveBehavior beh = ECHPArcMoveBehavior.Create();
        beh.ECObj = this;
        beh.SetData(vDest, vO, speed, onFinish);
        StartBehavior(beh, onFinish);
    }

    public void ChangeHPArcMoveSpeed(float speed)
    {
        ECHPArcMoveBehavior beh = GetBehavior(BehaviorType.HPArcMove) as ECHPArcMoveBehavior;
        if (beh != null)
            beh.ChangeSpeed(speed);
    }

    public void AddHPAutoMoveBehavior(Vector3 vDest, float speed, OnBehaviorFinish onFinish)
    {
        ECHPAutoMoveBehavior beh = ECHPAutoMoveBehavior.Create();
        beh.ECObj = this;
        beh.SetData(vDest, speed, onFinish);
        StartBehavior(beh, onFinish);
    }

    public void AddHPJoystickMoveBehavior(float speed, bool bSkillMove, OnBehaviorFinish onFinish)
    {
        ECHPJoystickMoveBehavior beh = ECHPJoystickMoveBehavior.Create();
        beh.ECObj = this;
        beh.SetData(speed, onFinish, bSkillMove);
        StartBehavior(beh, onFinish);
    }

    public void AddHPMoveBehavior(Vector3 vDest, float speed, bool bSkillMove, OnBehaviorFinish onFinish)
    {
        ECHPMoveBehavior beh = ECHPMoveBehavior.Create();
        beh.ECObj = this;
        beh.SetData(vDest, speed, onFinish, bSkillMove);
        StartBehavior(beh, onFinish);
    }
    #endregion

    #region timers
    public int AddTimer(float ttl, bool bOnce, int callbackRef, int endCallbackRef)
    {
        return m_TimerList.AddTimer(ttl, bOnce, callbackRef, endCallbackRef);
    }

    public void RemoveTimer(int id)
    {
        m_TimerList.RemoveTimer(id);
    }

    public void ResetTimer(int id)
    {
        m_TimerList.ResetTimer(id);
    }
    #endregion

    #region regions
    public void AddRegion(int type, float a, float b, float c, float d)
    {
        Region r = new Region();
        r.type = type;
        r.a = a;
        r.b = b;
        r.c = c;
        r.d = d;
        m_regions.Add(r);
    }

    public void ClearRegions()
    {
        m_regions.Clear();
    }

    public bool IsInRegions(Vector3 pos)
    {
        foreach (Region r in m_regions)
        {
            if (r.Contains(pos))
                return true;
        }
        return false;
    }
    #endregion

    public void SetHudTextString(string text, string fontName, int color, float height, Vector3 offset, bool zoom, bool gravity)
    {
        if (!EnableHudText)
            return;
        HUDText2 hud = gameObject.GetComponent<HUDText2>();
        if (hud == null)
            hud = gameObject.AddComponent<HUDText2>();
        hud.Add(text, fontName, color, height, offset, zoom, gravity);
    }
}
