/*
 * Exposes a RealTime type to Lua. Static callbacks push RealTime.time and RealTime.deltaTime as
 * numbers, and get_isnil reports whether a userdata maps to a live object. Register stores a
 * function table as global mtRealTime, plus a global mtpRealTime whose __index points to it.
 * SetMtLink needs mtRealTime and mtpMonoBehaviour to exist already; it chains the two and builds
 * the global RealTime table.
 */
namespace LuaInterface
{
   public class LuaRealTime
    {
        public LuaRealTime() {}

        /// <summary>
        /// Shares LuaStatic.objs, keyed by a userdata's address as a long.
        /// </summary>
        public static readonly System.Collections.Generic.Dictionary<long, object> objs = LuaStatic.objs;
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int get_time(System.IntPtr L)
        {
            LuaDLL.lua_pushnumber(L, RealTime.time);
            return 1;
        }

        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int get_deltaTime(System.IntPtr L)
        {
            LuaDLL.lua_pushnumber(L, RealTime.deltaTime);
            return 1;
        }

        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int get_isnil(System.IntPtr L)
        {
            System.IntPtr addr = LuaDLL.lua_touserdata(L, 1);
            RealTime ret = null;
            object obj = null;
            // An unknown address counts as nil. A known one yields true only when Unity's
            // overloaded == reports it null, as it does for destroyed objects.
            if (objs.TryGetValue(addr.ToInt64(), out obj))
            {
                ret = (RealTime)obj;
                LuaDLL.lua_pushboolean(L, (UnityEngine.Object)ret == (UnityEngine.Object)null);
            }
            else
            {
                LuaDLL.lua_pushboolean(L, true);
            }
            return 1;
        }

        public static void Register(System.IntPtr L)
        {

            LuaDLL.lua_newtable(L);
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(get_time));
            LuaDLL.lua_setfield(L, -2, "get_time");
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(get_deltaTime));
            LuaDLL.lua_setfield(L, -2, "get_deltaTime");
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(get_isnil));
            LuaDLL.lua_setfield(L, -2, "get_isnil");
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(LuaStatic.removeGameObjectFrameCache));
            LuaDLL.lua_setfield(L, -2, "unbind");
            // The copy is consumed by setglobal, so the original stays on the stack for __index.
            LuaDLL.lua_pushvalue(L, -1);
            LuaDLL.lua_setglobal(L, "mtRealTime");
            LuaDLL.lua_newtable(L);
            LuaDLL.lua_pushvalue(L, -2);
            LuaDLL.lua_setfield(L, -2, "__index");
            LuaDLL.lua_setglobal(L, "mtpRealTime");
            // Pops the original mtRealTime, leaving the stack as it was.
            LuaDLL.lua_pop(L, 1);
        }

        public static void SetMtLink(System.IntPtr L)
        {
            LuaDLL.lua_getglobal(L, "mtRealTime");
            LuaDLL.lua_getglobal(L, "mtpMonoBehaviour");
            LuaDLL.lua_setmetatable(L, -2);

            LuaDLL.lua_newtable(L);
            LuaDLL.lua_pushstring(L, "RealTime");
            LuaDLL.lua_setfield(L, -2, "name");
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(LuaStatic.GameObjectGC));
            LuaDLL.lua_setfield(L, -2, "__gc");
            LuaDLL.lua_newtable(L);
            LuaDLL.lua_getglobal(L, "createcstable");
            // Each push of -4 takes the next slot, so the call is createcstable(mtRealTime,
            // metatable, new table).
            LuaDLL.lua_pushvalue(L, -4);
            LuaDLL.lua_pushvalue(L, -4);
            LuaDLL.lua_pushvalue(L, -4);
            LuaDLL.lua_pcall(L, 3, 0, 0);
            LuaDLL.lua_setmetatable(L, -2);
            LuaDLL.lua_setglobal(L, "RealTime");
            LuaDLL.lua_pop(L, 1);
        }
    }
}
