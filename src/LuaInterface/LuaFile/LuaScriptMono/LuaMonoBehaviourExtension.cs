/*
 * Binds a Motor component to Lua. Besides the get_isnil and unbind entries, its method table
 * carries Fly, which reads its arguments off the Lua stack and forwards them to Motor.Fly. Each
 * entry finds its C# object by looking up the userdata address in the shared LuaStatic.objs map.
 * Register publishes the method table as mtMotor and a proxy with __index as mtpMotor. SetMtLink
 * must run after it, because it chains mtMotor under the global mtpMonoBehaviour and publishes the
 * class table as the global Motor.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace LuaInterface {
    public class LuaMotor {

        /// <summary>
        /// The same dictionary instance as LuaStatic.objs, keyed by userdata address as a long, so
        /// objects registered elsewhere are found here.
        /// </summary>
        public static readonly Dictionary<long, object> objs = LuaStatic.objs;

        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int get_isnil(IntPtr L) {
            IntPtr ptr = LuaDLL.lua_touserdata(L, 1);
            Motor self = null;
            object o = null;

            if (objs.TryGetValue(ptr.ToInt64(), out o)) {
                self = (Motor)o;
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

            LuaDLL.lua_pushstdcallcfunction(L, Fly);
            LuaDLL.lua_setfield(L, -2, "Fly");

            LuaDLL.lua_pushvalue(L, -1);
            LuaDLL.lua_setglobal(L, "mtMotor");

            LuaDLL.lua_newtable(L);
            LuaDLL.lua_pushvalue(L, -2);
            LuaDLL.lua_setfield(L, -2, "__index");
            LuaDLL.lua_setglobal(L, "mtpMotor");

            LuaDLL.lua_pop(L, 1);
        }

        public static void SetMtLink(IntPtr L) {

            // Makes the global mtpMonoBehaviour the metatable of mtMotor, so keys missing from
            // mtMotor fall back to it when it has an __index.
            LuaDLL.lua_getglobal(L, "mtMotor");
            LuaDLL.lua_getglobal(L, "mtpMonoBehaviour");
            LuaDLL.lua_setmetatable(L, -2);

            LuaDLL.lua_newtable(L);
            LuaDLL.lua_pushstring(L, "Motor");
            LuaDLL.lua_setfield(L, -2, "name");
            LuaDLL.lua_pushstdcallcfunction(L, LuaStatic.GameObjectGC);
            LuaDLL.lua_setfield(L, -2, "__gc");

            LuaDLL.lua_newtable(L);
            LuaDLL.lua_getglobal(L, "createcstable");
            LuaDLL.lua_pushvalue(L, -4);
            LuaDLL.lua_pushvalue(L, -4);
            LuaDLL.lua_pushvalue(L, -4);
            LuaDLL.lua_pcall(L, 3, 0, 0);

            // Pops the empty table and sets it as the metatable of the class table carrying name
            // and __gc. That class table becomes the global Motor.
            LuaDLL.lua_setmetatable(L, -2);
            LuaDLL.lua_setglobal(L, "Motor");

            LuaDLL.lua_pop(L, 1);
        }

        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int Fly(IntPtr L) {

            IntPtr self_ptr = LuaDLL.lua_touserdata(L, 1);
            Motor self = null;
            object o;
            // The first argument must be a userdata whose address is in objs; otherwise a
            // traceback is raised as a Lua error.
            if (objs.TryGetValue(self_ptr.ToInt64(), out o))
                self = (Motor)o;
            else {
                LuaStatic.traceback(L, "Lua traceback:");
                LuaDLL.lua_error(L);
                return 1;
            }

            Vector3 from = LuaStatic.ReadVector3FromLua(L, 2);

            GameObject target = null;
            Vector3 destPos = default(Vector3);
            bool usePos = false;
            // A table in argument 3 is read as a destination point. A userdata is looked up in
            // objs and cast to GameObject. Any other type raises an error.
            if (LuaDLL.lua_istable(L, 3)) {
                usePos = true;
                destPos = LuaStatic.ReadVector3FromLua(L, 3);
            }
            else if (LuaDLL.lua_isuserdata(L, 3)) {
                IntPtr addr = LuaDLL.lua_touserdata(L, 3);
                object o1;
                if (!objs.TryGetValue(addr.ToInt64(), out o1)) {
                    LuaStatic.traceback(L, "Motor.Fly #3 must be EC.Vector3 or GameObject");
                    LuaDLL.lua_error(L);
                    return 1;
                }
                target = (GameObject)o1;
            }
            else {
                LuaStatic.traceback(L, "Motor.Fly #3 must be EC.Vector3 or GameObject");
                LuaDLL.lua_error(L);
                return 1;
            }

            float speed = 0;
            // lua_tonumber yields 0 for a missing or non-numeric value, so speed, duration and
            // tolerance are never validated.
            speed = (float)LuaDLL.lua_tonumber(L, 4);

            float duration = 0;
            duration = (float)LuaDLL.lua_tonumber(L, 5);

            float tolerance = 0;
            tolerance = (float)LuaDLL.lua_tonumber(L, 6);


            if (LuaDLL.lua_isfunction(L, 7) == false) {
                LuaStatic.traceback(L, "Motor.Fly #7 must be function");
                LuaDLL.lua_error(L);
                return 1;
            }
            // The callback is referenced only after every check has passed, so a failed call
            // leaves no registry entry. luaL_ref pops the pushed copy and returns the integer key
            // that Motor.Fly receives.
            LuaDLL.lua_pushvalue(L, 7);
            int functionRef = LuaDLL.luaL_ref(L, LuaIndexes.LUA_REGISTRYINDEX);

            // For example, Fly(from, go, 5, 2, 0.1, cb) follows the GameObject overload with
            // go.transform. A table in place of go takes the Vector3 overload instead.
            if (!usePos) {
                self.Fly(from, target.transform, speed, duration, tolerance, functionRef);
            }
            else {
                self.Fly(from, destPos, speed, duration, tolerance, functionRef);
            }

            return 0;
        }

    }
}
