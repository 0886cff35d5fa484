/*
 * Exposes UIOrthoCamera to Lua through global tables. Register must run first: it builds the
 * method table (get_isnil, unbind) as global mtUIOrthoCamera, plus mtpUIOrthoCamera, whose __index
 * reads that table. SetMtLink then gives the method table mtpMonoBehaviour as its metatable and
 * builds the global UIOrthoCamera table through createcstable.
 */
namespace LuaInterface
{
    using System;
    using System.Collections.Generic;

    public class LuaUIOrthoCamera
    {
        public static readonly Dictionary<long, object> objs = LuaStatic.objs;

        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int get_isnil(IntPtr L)
        {
            IntPtr ptr = LuaDLL.lua_touserdata(L, 1);
            UIOrthoCamera target = null;
            object obj2 = null;
            // The lookup uses the userdata address as a key into the shared LuaStatic.objs map; an
            // address missing from the map reports true.
            if (objs.TryGetValue(ptr.ToInt64(), out obj2))
            {
                target = (UIOrthoCamera) obj2;
                LuaDLL.lua_pushboolean(L, target == null);
            }
            else
            {
                LuaDLL.lua_pushboolean(L, true);
            }
            return 1;
        }

        public static void Register(IntPtr L)
        {
            LuaDLL.lua_newtable(L);
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(LuaUIOrthoCamera.get_isnil));
            LuaDLL.lua_setfield(L, -2, "get_isnil");
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(LuaStatic.removeGameObjectFrameCache));
            LuaDLL.lua_setfield(L, -2, "unbind");
            // This copy keeps the method table on the stack after setglobal pops one, so it can
            // become __index below; the final pop removes it.
            LuaDLL.lua_pushvalue(L, -1);
            LuaDLL.lua_setglobal(L, "mtUIOrthoCamera");
            LuaDLL.lua_newtable(L);
            LuaDLL.lua_pushvalue(L, -2);
            LuaDLL.lua_setfield(L, -2, "__index");
            LuaDLL.lua_setglobal(L, "mtpUIOrthoCamera");
            LuaDLL.lua_pop(L, 1);
        }

        public static void SetMtLink(IntPtr L)
        {
            LuaDLL.lua_getglobal(L, "mtUIOrthoCamera");
            LuaDLL.lua_getglobal(L, "mtpMonoBehaviour");
            LuaDLL.lua_setmetatable(L, -2);
            LuaDLL.lua_newtable(L);
            LuaDLL.lua_pushstring(L, "UIOrthoCamera");
            LuaDLL.lua_setfield(L, -2, "name");
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(LuaStatic.GameObjectGC));
            LuaDLL.lua_setfield(L, -2, "__gc");
            LuaDLL.lua_newtable(L);
            LuaDLL.lua_getglobal(L, "createcstable");
            // Each push at -4 copies the next of the three tables, so createcstable receives the
            // method table, the name/__gc table and the new table, and its results are discarded.
            LuaDLL.lua_pushvalue(L, -4);
            LuaDLL.lua_pushvalue(L, -4);
            LuaDLL.lua_pushvalue(L, -4);
            LuaDLL.lua_pcall(L, 3, 0, 0);
            // The filled new table becomes the metatable of the name/__gc table, which is then
            // stored as global UIOrthoCamera.
            LuaDLL.lua_setmetatable(L, -2);
            LuaDLL.lua_setglobal(L, "UIOrthoCamera");
            LuaDLL.lua_pop(L, 1);
        }
    }
}
