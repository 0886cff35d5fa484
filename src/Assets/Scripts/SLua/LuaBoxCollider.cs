/*
 * Exposes a Unity BoxCollider's center and size to Lua as C functions, plus a check for whether
 * the wrapped collider is gone. Each function takes the collider as Lua argument 1 and resolves it
 * to the Unity object. Register builds the method table and publishes it as mtBoxCollider, with a
 * proxy mtpBoxCollider whose __index points to it. SetMtLink must run afterwards, once the globals
 * mtpCollider and createcstable exist, to chain lookups to the Collider methods and publish the
 * global BoxCollider.
 */
using UnityEngine;
using System;
namespace LuaInterface
{
    public class LuaBoxCollider
    {
        /// <summary>
        /// Same dictionary instance as LuaStatic.objs, keyed by the userdata pointer converted to a
        /// long.
        /// </summary>
        public static readonly System.Collections.Generic.Dictionary<long, object> objs = LuaStatic.objs;
        public LuaBoxCollider()
        {
        }
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int get_center(IntPtr L)
        {
            // A missing object and an object of another type both give null, which raises a Lua
            // error with a traceback.
            BoxCollider self = Funcs.GetObj(L, 1) as BoxCollider;
            if(self == null)
            {
                LuaStatic.traceback(L,"nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            LuaStatic.WriteVector3ToLua(L, self.center);
            return 1;
        }
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int set_center(IntPtr L)
        {
            BoxCollider self = Funcs.GetObj(L, 1) as BoxCollider;
            if(self == null)
            {
                LuaStatic.traceback(L,"nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            Vector3 argv0;
            argv0 = default(Vector3);
            // Argument 2 holds the new value; returning 0 tells Lua that no results were pushed.
            argv0 = LuaStatic.ReadVector3FromLua(L, 2);
            self.center= argv0;
            return 0;
        }
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int get_size(IntPtr L)
        {
            BoxCollider self = Funcs.GetObj(L, 1) as BoxCollider;
            if(self == null)
            {
                LuaStatic.traceback(L,"nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            LuaStatic.WriteVector3ToLua(L, self.size);
            return 1;
        }
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int set_size(IntPtr L)
        {
            BoxCollider self = Funcs.GetObj(L, 1) as BoxCollider;
            if(self == null)
            {
                LuaStatic.traceback(L,"nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            Vector3 argv0;
            argv0 = default(Vector3);
            argv0 = LuaStatic.ReadVector3FromLua(L, 2);
            self.size= argv0;
            return 0;
        }
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int get_isnil(IntPtr L)
        {
            IntPtr userData = LuaDLL.lua_touserdata(L, 1);
            UnityEngine.BoxCollider obj = null;
            object ob = null;
            // A key that is absent counts as nil; a present entry reports true when Unity's
            // overloaded null comparison treats the collider as destroyed.
            if (objs.TryGetValue(userData.ToInt64(), out ob))
                {
                    obj = (UnityEngine.BoxCollider)ob;
                    LuaDLL.lua_pushboolean(L,obj == null);
                }
                else
                {
                    LuaDLL.lua_pushboolean(L,true);
                }
            return 1;
        }
        public static void Register(IntPtr L)
        {
            LuaDLL.lua_newtable(L);
            LuaDLL.lua_pushstdcallcfunction(L, get_center);
            LuaDLL.lua_setfield(L, -2, "get_center");
            LuaDLL.lua_pushstdcallcfunction(L, set_center);
            LuaDLL.lua_setfield(L, -2, "set_center");
            LuaDLL.lua_pushstdcallcfunction(L, get_size);
            LuaDLL.lua_setfield(L, -2, "get_size");
            LuaDLL.lua_pushstdcallcfunction(L, set_size);
            LuaDLL.lua_setfield(L, -2, "set_size");
            LuaDLL.lua_pushstdcallcfunction(L, get_isnil);
            LuaDLL.lua_setfield(L, -2, "get_isnil");
            LuaDLL.lua_pushstdcallcfunction(L, LuaStatic.removeGameObjectFrameCache);
            LuaDLL.lua_setfield(L, -2, "unbind");
            // Only the method table is on the stack here; setglobal consumes the copy, so the
            // original stays for the proxy table.
            LuaDLL.lua_pushvalue(L, -1);
            LuaDLL.lua_setglobal(L, "mtBoxCollider");
            LuaDLL.lua_newtable(L);
            LuaDLL.lua_pushvalue(L, -2);
            LuaDLL.lua_setfield(L, -2, "__index");
            // mtpBoxCollider's __index is the method table, so lookups through it find these
            // functions by name; the final pop leaves the stack as it was on entry.
            LuaDLL.lua_setglobal(L, "mtpBoxCollider");
            LuaDLL.lua_pop(L, 1);
        }
        public static void SetMtLink(IntPtr L)
        {
            LuaDLL.lua_getglobal(L, "mtBoxCollider");
            LuaDLL.lua_getglobal(L, "mtpCollider");
            // The method table's metatable becomes mtpCollider, so names not found here are looked
            // up through the Collider table.
            LuaDLL.lua_setmetatable(L, -2);
            LuaDLL.lua_newtable(L);
            LuaDLL.lua_pushstring(L, "BoxCollider");
            LuaDLL.lua_setfield(L, -2, "name");
            LuaDLL.lua_pushstdcallcfunction(L, LuaStatic.GameObjectGC);
            LuaDLL.lua_setfield(L, -2, "__gc");
            LuaDLL.lua_newtable(L);
            LuaDLL.lua_getglobal(L, "createcstable");
            // The three pushvalue -4 calls copy, in order, the method table, the name/__gc table
            // and the fresh table; createcstable receives them as its three arguments, and pcall
            // keeps no results.
            LuaDLL.lua_pushvalue(L, -4);
            LuaDLL.lua_pushvalue(L, -4);
            LuaDLL.lua_pushvalue(L, -4);
            LuaDLL.lua_pcall(L, 3, 0, 0);
            // The fresh table becomes the metatable of the name/__gc table, which is then stored
            // as the global BoxCollider; the pop removes the method table left at the bottom.
            LuaDLL.lua_setmetatable(L, -2);
            LuaDLL.lua_setglobal(L, "BoxCollider");
            LuaDLL.lua_pop(L, 1);
        }
    }
}
