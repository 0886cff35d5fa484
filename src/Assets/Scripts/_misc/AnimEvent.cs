/*
 * Relays Event_Common and Event_Common_Int calls to a Lua function of the same name, found on a
 * table held in the Lua registry. The function is called with a second registry-held value first
 * and the event parameter second. SetMsgTable must be called first; this component then owns both
 * registry references and releases them when they are replaced or when it is destroyed. Calls do
 * nothing while the Lua state is null or either reference is unset.
 */
using UnityEngine;
using LuaInterface;

public class AnimEvent : MonoBehaviour {

    private int m_luaTableRef = LUAREF.LUA_NOREF;
    private int m_luaInstanceRef = LUAREF.LUA_NOREF;

    public void SetMsgTable(int msgTableRef, int instanceRef) {

        if (wLua.L == null) {
            return;
        }

        nint l = wLua.L.L;

        if (m_luaTableRef != LUAREF.LUA_NOREF) {
            LuaDLL.luaL_unref(l, LuaIndexes.LUA_REGISTRYINDEX, m_luaTableRef);
        }

        // Both references may point at the same registry slot, so the second one is released only
        // when it differs from the first, which avoids freeing that slot twice.
        if (m_luaInstanceRef != m_luaTableRef && m_luaInstanceRef != LUAREF.LUA_NOREF) {
            LuaDLL.luaL_unref(l, LuaIndexes.LUA_REGISTRYINDEX, m_luaInstanceRef);
        }

        m_luaTableRef = msgTableRef;
        m_luaInstanceRef = instanceRef;
    }

    public void Event_Common(string eventParam) {
        CallLua("Event_Common", eventParam);
    }

    public void Event_Common_Int(int eventParam) {
        CallLua("Event_Common_Int", eventParam);
    }

    private void CallLua(string luafunc, object param) {

        if (wLua.L == null) {
            return;
        }

        if (m_luaTableRef == LUAREF.LUA_NOREF || m_luaInstanceRef == LUAREF.LUA_NOREF) {
            return;
        }

        nint l = wLua.L.L;
        // Saving the stack top lets every exit path restore it with settop, popping the table,
        // function and results.
        int top = LuaDLL.lua_gettop(l);

        LuaDLL.lua_rawgeti(l, LuaIndexes.LUA_REGISTRYINDEX, m_luaTableRef);
        LuaDLL.lua_getfield(l, -1, luafunc);

        // A table without this handler is skipped quietly.
        if (LuaDLL.lua_isnil(l, -1)) {
            LuaDLL.lua_settop(l, top);
            return;
        }

        // Stack is now table, function, instance, param; Call(2) passes the last two as arguments.
        LuaDLL.lua_rawgeti(l, LuaIndexes.LUA_REGISTRYINDEX, m_luaInstanceRef);
        // Any non-string param is unboxed as int, so callers may pass only string or int.
        if (param.GetType().Equals(typeof(string)))
        {
            LuaDLL.lua_pushstring(l, (string)param);
        }
        else
        {
            LuaDLL.lua_pushinteger(l, (int)param);
        }

        wLua.L.Call(2);
        LuaDLL.lua_settop(l, top);
    }

    void OnDestroy() {

        if (wLua.L == null) {
            return;
        }

        nint l = wLua.L.L;

        if (m_luaTableRef != LUAREF.LUA_NOREF) {
            LuaDLL.luaL_unref(l, LuaIndexes.LUA_REGISTRYINDEX, m_luaTableRef);
        }

        if (m_luaInstanceRef != m_luaTableRef && m_luaInstanceRef != LUAREF.LUA_NOREF) {
            LuaDLL.luaL_unref(l, LuaIndexes.LUA_REGISTRYINDEX, m_luaInstanceRef);
        }

        m_luaInstanceRef = m_luaTableRef = LUAREF.LUA_NOREF;
    }
}
