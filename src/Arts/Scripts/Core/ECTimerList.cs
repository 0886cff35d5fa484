using System.Collections.Generic;
using System.Text;
using UnityEngine;
using LuaInterface;

// timers that call a Lua function (a registry ref) after their time, once or again and again
public class ECTimerList
{
    class Timer
    {
        public int id;
        public float ttl;
        public bool once;
        public int cb;
        public int cbparam;
        public float start;
        public bool enabled;
    }

    // ids are unique over all lists: EntryPoint removes an id from both of its lists
    static int s_nextId = 0;
    static readonly List<KeyValuePair<ECTimerList, GameObject>> s_registered = new List<KeyValuePair<ECTimerList, GameObject>>();

    public static int total_count = 0;

    List<Timer> m_timers = new List<Timer>();
    Dictionary<int, Timer> m_byId = new Dictionary<int, Timer>();

    public static void RegisterTimerList(ECTimerList list, GameObject owner)
    {
        s_registered.Add(new KeyValuePair<ECTimerList, GameObject>(list, owner));
    }

    public static string GetAllDebugInfo()
    {
        StringBuilder sb = new StringBuilder();
        sb.AppendFormat("total timers: {0}\n", total_count);
        foreach (KeyValuePair<ECTimerList, GameObject> pair in s_registered)
        {
            sb.AppendFormat("{0}: {1} timers\n", pair.Value != null ? pair.Value.name : "(destroyed)", pair.Key.GetEnableCount());
            foreach (Timer t in pair.Key.m_timers)
            {
                if (t.enabled)
                {
                    sb.AppendFormat("  id={0} ttl={1} once={2} left={3:0.###}\n", t.id, t.ttl, t.once, t.start + t.ttl - Time.time);
                }
            }
        }
        return sb.ToString();
    }

    public int AddTimer(float ttl, bool bOnce, int cb, int cbparam)
    {
        Timer t = new Timer();
        t.id = ++s_nextId;
        t.ttl = ttl;
        t.once = bOnce;
        t.cb = cb;
        t.cbparam = cbparam;
        t.start = Time.time;
        t.enabled = true;
        m_timers.Add(t);
        m_byId[t.id] = t;
        total_count++;
        return t.id;
    }

    public void RemoveTimer(int id)
    {
        Timer t;
        if (m_byId.TryGetValue(id, out t))
        {
            Disable(t);
        }
    }

    public void ResetTimer(int id)
    {
        Timer t;
        if (m_byId.TryGetValue(id, out t))
        {
            t.start = Time.time;
        }
    }

    public int GetEnableCount()
    {
        return m_byId.Count;
    }

    public void Tick()
    {
        float now = Time.time;
        // timers added by a callback wait for the next tick
        int count = m_timers.Count;
        for (int i = 0; i < count; i++)
        {
            Timer t = m_timers[i];
            if (!t.enabled || now < t.start + t.ttl)
            {
                continue;
            }
            if (t.once)
            {
                m_byId.Remove(t.id);
                t.enabled = false;
                total_count--;
            }
            else
            {
                t.start = now;
            }
            Fire(t);
            if (t.once)
            {
                Unref(t);
            }
        }
        m_timers.RemoveAll(x => !x.enabled);
    }

    void Fire(Timer t)
    {
        if (wLua.L == null)
        {
            return;
        }
        System.IntPtr L = wLua.L.L;
        LuaDLL.lua_rawgeti(L, LuaIndexes.LUA_REGISTRYINDEX, t.cb);
        int nArgs = 0;
        if (t.cbparam != LUAREF.LUA_NOREF)
        {
            LuaDLL.lua_rawgeti(L, LuaIndexes.LUA_REGISTRYINDEX, t.cbparam);
            nArgs = 1;
        }
        wLua.L.Call(nArgs);
    }

    void Disable(Timer t)
    {
        m_byId.Remove(t.id);
        t.enabled = false;
        total_count--;
        Unref(t);
    }

    void Unref(Timer t)
    {
        if (wLua.L == null)
        {
            return;
        }
        LuaDLL.luaL_unref(wLua.L.L, LuaIndexes.LUA_REGISTRYINDEX, t.cb);
        if (t.cbparam != LUAREF.LUA_NOREF)
        {
            LuaDLL.luaL_unref(wLua.L.L, LuaIndexes.LUA_REGISTRYINDEX, t.cbparam);
        }
    }
}
