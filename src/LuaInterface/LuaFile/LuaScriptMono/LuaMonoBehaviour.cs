/*
 * Exposes Unity MonoBehaviour to Lua through metatables and globals. Register must run first: it
 * builds a method table (get_isnil, unbind), publishes it as mtMonoBehaviour, and a proxy
 * mtpMonoBehaviour whose __index reads from it. SetMtLink then chains that table to the
 * mtpBehaviour global and builds the MonoBehaviour global.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace LuaInterface {
    public class LuaMonoBehaviour {

        public static readonly Dictionary<long, object> objs = LuaStatic.objs;

        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int get_isnil(IntPtr L) {
            IntPtr ptr = LuaDLL.lua_touserdata(L, 1);
            UnityEngine.MonoBehaviour self = null;
            object o = null;

            // The userdata address is the key into the shared objs map; an address not found there
            // reads as nil.
            if (objs.TryGetValue(ptr.ToInt64(), out o)) {
                self = (UnityEngine.MonoBehaviour)o;
                // Unity's overloaded == makes a destroyed component compare equal to null too.
                LuaDLL.lua_pushboolean(L, self == null);
            }
            else {
                LuaDLL.lua_pushboolean(L, true);
            }

            return 1;
        }

        public static void Register(IntPtr L) {
            LuaDLL.lua_newtable(L);

            LuaDLL.lua_pushstdcallcfunction(L, get_isnil);
            LuaDLL.lua_setfield(L, -2, "get_isnil");

            LuaDLL.lua_pushstdcallcfunction(L, LuaStatic.removeGameObjectFrameCache);
            LuaDLL.lua_setfield(L, -2, "unbind");

            LuaDLL.lua_pushvalue(L, -1);
            LuaDLL.lua_setglobal(L, "mtMonoBehaviour");

            LuaDLL.lua_newtable(L);
            LuaDLL.lua_pushvalue(L, -2);
            LuaDLL.lua_setfield(L, -2, "__index");
            LuaDLL.lua_setglobal(L, "mtpMonoBehaviour");

            LuaDLL.lua_pop(L, 1);
        }

        public static void SetMtLink(IntPtr L) {

            LuaDLL.lua_getglobal(L, "mtMonoBehaviour");
            LuaDLL.lua_getglobal(L, "mtpBehaviour");
            LuaDLL.lua_setmetatable(L, -2);

            LuaDLL.lua_newtable(L);
            LuaDLL.lua_pushstring(L, "MonoBehaviour");
            LuaDLL.lua_setfield(L, -2, "name");
            LuaDLL.lua_pushstdcallcfunction(L, LuaStatic.GameObjectGC);
            LuaDLL.lua_setfield(L, -2, "__gc");

            LuaDLL.lua_newtable(L);
            LuaDLL.lua_getglobal(L, "createcstable");
            // Each -4 reaches the same depth as values are pushed, so createcstable receives
            // mtMonoBehaviour, the new metatable and the empty table, in that order.
            LuaDLL.lua_pushvalue(L, -4);
            LuaDLL.lua_pushvalue(L, -4);
            LuaDLL.lua_pushvalue(L, -4);
            LuaDLL.lua_pcall(L, 3, 0, 0);

            // The empty table becomes the metatable of the __gc table, which is then published as
            // MonoBehaviour.
            LuaDLL.lua_setmetatable(L, -2);
            LuaDLL.lua_setglobal(L, "MonoBehaviour");

            LuaDLL.lua_pop(L, 1);
        }
    }
}
