/*
 * Forwards trigger enter and exit to a stored Lua callback, passing the other collider and 1 for
 * enter or 0 for exit; events are ignored until a callback is set.
 */
using UnityEngine;
using LuaInterface;

public class ECMonoEventBehavor : MonoBehaviour {
    LUACALLBACKFUNC m_cbref;

    void OnTriggerEnter(Collider other)
    {
        CallLuaFunc(other, 1, "Collider");
    }

    void OnTriggerExit(Collider other)
    {
        CallLuaFunc(other, 0, "Collider");
    }

    void CallLuaFunc(UnityEngine.Object obj, int state, string mt)
    {
        if (m_cbref != null && wLua.L != null)
        {
            // The function is pushed before its arguments, collider then state.
            LuaDLL.lua_rawgeti(wLua.L.L, LuaIndexes.LUA_REGISTRYINDEX, m_cbref.funcRef);
            LuaStatic.addGameObject2Lua(wLua.L.L, obj, mt);
            LuaDLL.lua_pushinteger(wLua.L.L, state);
            wLua.L.Call(2);
        }
    }

    public void SetCallBack(LUACALLBACKFUNC cbref = null)
    {
        if (m_cbref != null)
        {
            // Frees the old registry reference; calling with no argument just clears the callback.
            LuaDLL.luaL_unref(wLua.L.L, LuaIndexes.LUA_REGISTRYINDEX, m_cbref.funcRef);
            m_cbref = null;
        }
        m_cbref = cbref;
    }
}
