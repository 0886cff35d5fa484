/*
 * Binds LinearMotor objects to Lua. Register builds a method table holding get_isnil and unbind,
 * publishes it as mtLinearMotor, and publishes a proxy table, mtpLinearMotor, whose __index is
 * that method table. SetMtLink reads mtLinearMotor and mtpMotor back from globals, so it must run
 * after Register.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
namespace LuaInterface
{
    public class LuaLinearMotor
    {
        public LuaLinearMotor()
        {
        }
        /// <summary>
        /// Shares LuaStatic's map from userdata address to C# object.
        /// </summary>
        public static readonly Dictionary<long, object> objs = LuaStatic.objs;
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int get_isnil(IntPtr L)
        {
            IntPtr p = LuaDLL.lua_touserdata(L, 1);
            LinearMotor obj = null;
            object o = null;
            if (objs.TryGetValue(p.ToInt64(), out o))
            {
                obj = (LinearMotor)o;
                LuaDLL.lua_pushboolean(L, obj == null? true : false);
                return 1;
            }
            // Addresses missing from the map also report nil.
            LuaDLL.lua_pushboolean(L, true);
            return 1;
        }
        public static void Register(IntPtr L)
        {
            LuaDLL.lua_newtable(L);
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(get_isnil));
            LuaDLL.lua_setfield(L, -2, "get_isnil");
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(LuaStatic.removeGameObjectFrameCache));
            LuaDLL.lua_setfield(L, -2, "unbind");
            // The method table is copied so it stays on the stack for __index after setglobal pops
            // one copy.
            LuaDLL.lua_pushvalue(L, -1);
            LuaDLL.lua_setglobal(L, "mtLinearMotor");
            LuaDLL.lua_newtable(L);
            LuaDLL.lua_pushvalue(L, -2);
            LuaDLL.lua_setfield(L, -2, "__index");
            LuaDLL.lua_setglobal(L, "mtpLinearMotor");
            LuaDLL.lua_pop(L, 1);
        }
        public static void SetMtLink(IntPtr L)
        {
            LuaDLL.lua_getglobal(L, "mtLinearMotor");
            LuaDLL.lua_getglobal(L, "mtpMotor");
            LuaDLL.lua_setmetatable(L, -2);
            LuaDLL.lua_newtable(L);
            LuaDLL.lua_pushstring(L, "LinearMotor");
            LuaDLL.lua_setfield(L, -2, "name");
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(LuaStatic.GameObjectGC));
            LuaDLL.lua_setfield(L, -2, "__gc");
            LuaDLL.lua_newtable(L);
            LuaDLL.lua_getglobal(L, "createcstable");
            // With the stack growing, each -4 copies the next slot: method table, name/__gc table,
            // then the fresh table.
            LuaDLL.lua_pushvalue(L, -4);
            LuaDLL.lua_pushvalue(L, -4);
            LuaDLL.lua_pushvalue(L, -4);
            LuaDLL.lua_pcall(L, 3, 0, 0);
            // The fresh table becomes the metatable of the name/__gc table, which is then
            // published as the LinearMotor global.
            LuaDLL.lua_setmetatable(L, -2);
            LuaDLL.lua_setglobal(L, "LinearMotor");
            LuaDLL.lua_pop(L, 1);
        }
    }
}
