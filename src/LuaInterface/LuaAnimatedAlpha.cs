/*
 * Exposes the alpha field of AnimatedAlpha objects to Lua through C callbacks that take the object
 * from stack slot 1. Register publishes the method table as global mtAnimatedAlpha, plus a wrapper
 * mtpAnimatedAlpha whose __index is that table. SetMtLink must run after Register because it reads
 * mtAnimatedAlpha back, chains it to mtpMonoBehaviour and creates the global AnimatedAlpha table.
 */
namespace LuaInterface
{
    using System;
    using System.Collections.Generic;
    using UnityEngine;

    public class LuaAnimatedAlpha
    {
        /// <summary>
        /// Same dictionary instance as LuaStatic.objs, keyed by userdata address as a 64-bit
        /// integer.
        /// </summary>
        public static readonly Dictionary<long, object> objs = LuaStatic.objs;

        [MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
        public static int get_alpha(IntPtr L)
        {
            AnimatedAlpha obj = Funcs.GetObj(L, 1) as AnimatedAlpha;
            object returnValue = null;
            // A missing or wrong-typed object raises a Lua error with a traceback instead of
            // pushing a value.
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                returnValue = 1;
            }
            else
            {
                LuaDLL.lua_pushnumber(L, obj.alpha);
                returnValue = 1;
            }
            return (int) returnValue;
        }

        [MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
        public static int get_isnil(IntPtr L)
        {
            IntPtr ptr = LuaDLL.lua_touserdata(L, 1);
            AnimatedAlpha anim = null;
            object val = null;
            // An address absent from objs counts as nil.
            if (objs.TryGetValue(ptr.ToInt64(), out val))
            {
                anim = (AnimatedAlpha) val;
                LuaDLL.lua_pushboolean(L, anim == null);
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
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(LuaAnimatedAlpha.get_alpha));
            LuaDLL.lua_setfield(L, -2, "get_alpha");
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(LuaAnimatedAlpha.set_alpha));
            LuaDLL.lua_setfield(L, -2, "set_alpha");
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(LuaAnimatedAlpha.get_isnil));
            LuaDLL.lua_setfield(L, -2, "get_isnil");
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(LuaStatic.removeGameObjectFrameCache));
            LuaDLL.lua_setfield(L, -2, "unbind");
            // Copy kept so the method table can become __index of the wrapper below; the final pop
            // restores the stack.
            LuaDLL.lua_pushvalue(L, -1);
            LuaDLL.lua_setglobal(L, "mtAnimatedAlpha");
            LuaDLL.lua_newtable(L);
            LuaDLL.lua_pushvalue(L, -2);
            LuaDLL.lua_setfield(L, -2, "__index");
            LuaDLL.lua_setglobal(L, "mtpAnimatedAlpha");
            LuaDLL.lua_pop(L, 1);
        }

        public static void SetMtLink(IntPtr L)
        {
            LuaDLL.lua_getglobal(L, "mtAnimatedAlpha");
            LuaDLL.lua_getglobal(L, "mtpMonoBehaviour");
            // Pops mtpMonoBehaviour and makes it mtAnimatedAlpha's metatable, so keys absent here
            // go through its __index.
            LuaDLL.lua_setmetatable(L, -2);
            LuaDLL.lua_newtable(L);
            LuaDLL.lua_pushstring(L, "AnimatedAlpha");
            LuaDLL.lua_setfield(L, -2, "name");
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(LuaStatic.GameObjectGC));
            LuaDLL.lua_setfield(L, -2, "__gc");
            LuaDLL.lua_newtable(L);
            LuaDLL.lua_getglobal(L, "createcstable");
            // Each pushvalue -4 copies the next slot up. From method table, name table, new table,
            // createcstable, the three pushes pass those three tables in order.
            LuaDLL.lua_pushvalue(L, -4);
            LuaDLL.lua_pushvalue(L, -4);
            LuaDLL.lua_pushvalue(L, -4);
            LuaDLL.lua_pcall(L, 3, 0, 0);
            // Makes the third table the metatable of the name table, which becomes global
            // AnimatedAlpha.
            LuaDLL.lua_setmetatable(L, -2);
            LuaDLL.lua_setglobal(L, "AnimatedAlpha");
            LuaDLL.lua_pop(L, 1);
        }

        [MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
        public static int set_alpha(IntPtr L)
        {
            AnimatedAlpha obj = Funcs.GetObj(L, 1) as AnimatedAlpha;
            object returnValue = null;
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                returnValue = 1;
            }
            else
            {
                // lua_tonumber yields 0 for a non-numeric argument, so alpha becomes 0.
                obj.alpha = (float) LuaDLL.lua_tonumber(L, 2);
                returnValue = 0;
            }
            return (int) returnValue;
        }
    }
}
