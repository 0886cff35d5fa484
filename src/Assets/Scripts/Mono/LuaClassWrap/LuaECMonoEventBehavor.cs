/*
 * Gives Lua two functions for an ECMonoEventBehavor object: get_isnil reports whether no live
 * object stands behind a userdata, and SetCallBack hands a Lua function to the object. Register
 * and SetMtLink use the same stack sequence as the ECMallItem wrapper. SetMtLink also chains the
 * method table to mtpMonoBehaviour, so that global must exist first.
 */
namespace LuaInterface
{
    using System;
    using System.Collections.Generic;
    using UnityEngine;

    public class LuaECMonoEventBehavor
    {
        public static readonly Dictionary<long, object> objs = LuaStatic.objs;

        /// <summary>
        /// Looks the userdata address up in the shared objs dictionary. An address with no entry
        /// pushes true, and a found entry pushes whether it compares equal to null. The hard cast
        /// throws if the stored object is of another type.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int get_isnil(IntPtr L)
        {
            IntPtr x = LuaDLL.lua_touserdata(L, 1);
            ECMonoEventBehavor item = null;
            object t;
            if (objs.TryGetValue(x.ToInt64(), out t))
            {
                item = (ECMonoEventBehavor) t;
                LuaDLL.lua_pushboolean(L, item == null);
                return 1;
            }
            LuaDLL.lua_pushboolean(L, true);
            return 1;
        }

        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int SetCallBack(IntPtr L)
        {
            ECMonoEventBehavor item = Funcs.GetObj(L, 1) as ECMonoEventBehavor;
            if (item == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            // Any non-function argument, including nil, leaves func null, so
            // item.SetCallBack(null) runs. A function is copied to the top, and luaL_ref pops it
            // into the registry, keeping it alive under the integer reference that LUACALLBACKFUNC
            // is built from; this method does not release that reference.
            LUACALLBACKFUNC func = null;
            if (LuaDLL.lua_isfunction(L, 2))
            {
                LuaDLL.lua_pushvalue(L, 2);
                func = new LUACALLBACKFUNC(LuaDLL.luaL_ref(L, LuaIndexes.LUA_REGISTRYINDEX));
            }
            item.SetCallBack(func);
            return 0;
        }
        public static void Register(IntPtr L)
        {
            LuaDLL.lua_newtable(L);
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(LuaECMonoEventBehavor.SetCallBack));
            LuaDLL.lua_setfield(L, -2, "SetCallBack");
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(LuaECMonoEventBehavor.get_isnil));
            LuaDLL.lua_setfield(L, -2, "get_isnil");
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(LuaStatic.removeGameObjectFrameCache));
            LuaDLL.lua_setfield(L, -2, "unbind");
            LuaDLL.lua_pushvalue(L, -1);
            LuaDLL.lua_setglobal(L, "mtECMonoEventBehavor");
            LuaDLL.lua_newtable(L);
            LuaDLL.lua_pushvalue(L, -2);
            LuaDLL.lua_setfield(L, -2, "__index");
            LuaDLL.lua_setglobal(L, "mtpECMonoEventBehavor");
            LuaDLL.lua_pop(L, 1);
        }

        public static void SetMtLink(IntPtr L)
        {
            LuaDLL.lua_getglobal(L, "mtECMonoEventBehavor");
            // Makes mtpMonoBehaviour the metatable of the method table, so a name missing from it
            // is looked up through that table's __index when one is set.
            LuaDLL.lua_getglobal(L, "mtpMonoBehaviour");
            LuaDLL.lua_setmetatable(L, -2);
            // From here the steps match LuaECMallItem.SetMtLink, and each pushvalue(-4) still
            // reaches T, M and C because setmetatable already popped the extra table.
            LuaDLL.lua_newtable(L);
            LuaDLL.lua_pushstring(L, "ECMonoEventBehavor");
            LuaDLL.lua_setfield(L, -2, "name");
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(LuaStatic.GameObjectGC));
            LuaDLL.lua_setfield(L, -2, "__gc");
            LuaDLL.lua_newtable(L);
            LuaDLL.lua_getglobal(L, "createcstable");
            LuaDLL.lua_pushvalue(L, -4);
            LuaDLL.lua_pushvalue(L, -4);
            LuaDLL.lua_pushvalue(L, -4);
            LuaDLL.lua_pcall(L, 3, 0, 0);
            LuaDLL.lua_setmetatable(L, -2);
            LuaDLL.lua_setglobal(L, "ECMonoEventBehavor");
            LuaDLL.lua_pop(L, 1);
        }
    }
}
