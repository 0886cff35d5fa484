/*
 * Exposes the color field of AnimatedColor objects to Lua, with getter, setter and nil check as C
 * callbacks that read the object from stack slot 1. Register stores the method table as global
 * mtAnimatedColor and a wrapper mtpAnimatedColor whose __index is that table. SetMtLink, which
 * needs mtAnimatedColor and reads mtpMonoBehaviour, chains the two and builds the global
 * AnimatedColor table named "AnimatedColor" with LuaStatic.GameObjectGC as __gc.
 */
namespace LuaInterface
{
    using System;
    using System.Collections.Generic;
    using UnityEngine;

    public class LuaAnimatedColor
    {
        /// <summary>
        /// Shares the LuaStatic.objs instance, so get_isnil sees every registration made there.
        /// </summary>
        public static readonly Dictionary<long, object> objs = LuaStatic.objs;

        [MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
        public static int get_color(IntPtr L)
        {
            AnimatedColor color = Funcs.GetObj(L, 1) as AnimatedColor;
            object returnValue = null;
            if (color == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                returnValue = 1;
            }
            else
            {
                // The Color value is handed to LuaStatic under the type name "Color" rather than
                // pushed as numbers; the call returns one result.
                LuaStatic.addGameObject2Lua(L, color.color, "Color");
                returnValue = 1;
            }
            return (int) returnValue;
        }

        [MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
        public static int get_isnil(IntPtr L)
        {
            IntPtr ptr = LuaDLL.lua_touserdata(L, 1);
            AnimatedColor color = null;
            object val = null;
            // A userdata address not in objs reports true, the same as a stored null.
            if (objs.TryGetValue(ptr.ToInt64(), out val))
            {
                color = (AnimatedColor) val;
                LuaDLL.lua_pushboolean(L, color == null);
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
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(LuaAnimatedColor.get_color));
            LuaDLL.lua_setfield(L, -2, "get_color");
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(LuaAnimatedColor.set_color));
            LuaDLL.lua_setfield(L, -2, "set_color");
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(LuaAnimatedColor.get_isnil));
            LuaDLL.lua_setfield(L, -2, "get_isnil");
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(LuaStatic.removeGameObjectFrameCache));
            LuaDLL.lua_setfield(L, -2, "unbind");
            // Duplicate of the method table, consumed by setglobal so the original stays for the
            // __index link.
            LuaDLL.lua_pushvalue(L, -1);
            LuaDLL.lua_setglobal(L, "mtAnimatedColor");
            LuaDLL.lua_newtable(L);
            LuaDLL.lua_pushvalue(L, -2);
            LuaDLL.lua_setfield(L, -2, "__index");
            LuaDLL.lua_setglobal(L, "mtpAnimatedColor");
            LuaDLL.lua_pop(L, 1);
        }

        public static void SetMtLink(IntPtr L)
        {
            LuaDLL.lua_getglobal(L, "mtAnimatedColor");
            LuaDLL.lua_getglobal(L, "mtpMonoBehaviour");
            // Keys not found in mtAnimatedColor are then looked up through mtpMonoBehaviour's
            // __index.
            LuaDLL.lua_setmetatable(L, -2);
            LuaDLL.lua_newtable(L);
            LuaDLL.lua_pushstring(L, "AnimatedColor");
            LuaDLL.lua_setfield(L, -2, "name");
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(LuaStatic.GameObjectGC));
            LuaDLL.lua_setfield(L, -2, "__gc");
            LuaDLL.lua_newtable(L);
            LuaDLL.lua_getglobal(L, "createcstable");
            // Three pushvalue -4 calls copy the method table, name table and fresh table in that
            // order as createcstable's three arguments, since each push shifts the next slot to
            // -4.
            LuaDLL.lua_pushvalue(L, -4);
            LuaDLL.lua_pushvalue(L, -4);
            LuaDLL.lua_pushvalue(L, -4);
            LuaDLL.lua_pcall(L, 3, 0, 0);
            // After the call, this pops the fresh table into the name table's metatable; setglobal
            // then pops the name table.
            LuaDLL.lua_setmetatable(L, -2);
            LuaDLL.lua_setglobal(L, "AnimatedColor");
            LuaDLL.lua_pop(L, 1);
        }

        [MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
        public static int set_color(IntPtr L)
        {
            AnimatedColor color = Funcs.GetObj(L, 1) as AnimatedColor;
            object returnValue = null;
            if (color == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                returnValue = 1;
            }
            else
            {
                if (!LuaDLL.lua_isnil(L, 2))
                {
                    // Unboxing cast: a non-Color value from GetObj throws instead of assigning.
                    color.color = (UnityEngine.Color) Funcs.GetObj(L, 2);
                }
                else
                {
                    // Nil resets the color to the default struct, all four components 0.
                    color.color = new UnityEngine.Color();
                }
                returnValue = 0;
            }
            return (int) returnValue;
        }
    }
}
