/*
 * Exposes FxOne effect objects to Lua. Each instance callback takes the FxOne at stack slot 1 and
 * raises a Lua error if slot 1 does not resolve to one. It then reads or writes Stable or id, or
 * forwards a Play, Play2, Stop or IsPlaying call. Register publishes the method table as mtFxOne
 * and a prototype mtpFxOne whose __index points to it. SetMtLink, run afterwards, makes
 * mtpMonoBehaviour that table's metatable and creates the global FxOne table through
 * createcstable. LuaFxCacheMan.RequestFx is one place that hands FxOne objects to Lua.
 */
using System;

using LuaInterface;
using UnityEngine;
using System.Collections.Generic;
using Object = UnityEngine.Object;
using System.Security.Cryptography;


namespace LuaInterface
{
    public class LuaFxOne
    {
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int get_Stable(IntPtr L)
        {
            // As in the FxCacheMan bindings, a missing object and an object of another type both
            // give null and end in a Lua error.
            FxOne self = (Funcs.GetObj(L, 1) as FxOne);
            if (self == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            bool Stable = self.Stable;
            LuaDLL.lua_pushboolean(L, Stable);
            return 1;
        }
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int set_Stable(IntPtr L)
        {
            FxOne self = (Funcs.GetObj(L, 1) as FxOne);
            if (self == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            // Only nil, false or an absent slot 2 clear Stable; any other value, including 0, sets
            // it.
            self.Stable = LuaDLL.lua_toboolean(L, 2);
            return 0;
        }
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int get_id(IntPtr L)
        {
            FxOne self = (Funcs.GetObj(L, 1) as FxOne);
            if (self == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            int id = self.id;
            LuaDLL.lua_pushinteger(L, id);
            return 1;
        }
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int set_id(IntPtr L)
        {
            FxOne self = (Funcs.GetObj(L, 1) as FxOne);
            if (self == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            // A non-numeric or missing slot 2 stores 0.
            self.id = LuaDLL.lua_tointeger(L, 2);
            return 0;
        }
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int Play(IntPtr L)
        {
            FxOne self = (Funcs.GetObj(L, 1) as FxOne);
            if (self == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            float time = 0;
            // lua_tonumber returns 0 for a non-number, so Play with no time passes 0. The double
            // is narrowed to float.
            time = (float)LuaDLL.lua_tonumber(L, 2);
            self.Play(time);
            return 0;
        }
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int Play2(IntPtr L)
        {
            FxOne self = (Funcs.GetObj(L, 1) as FxOne);
            if (self == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            float time = 0;
            time = (float)LuaDLL.lua_tonumber(L, 2);
            bool lod = false;
            // lod is false only for nil, false or an absent slot 3.
            lod = LuaDLL.lua_toboolean(L, 3);
            self.Play2(time, lod);
            return 0;
        }
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int Stop(IntPtr L)
        {
            FxOne self = (Funcs.GetObj(L, 1) as FxOne);
            if (self == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            self.Stop();
            return 0;
        }
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int IsPlaying(IntPtr L)
        {
            FxOne self = (Funcs.GetObj(L, 1) as FxOne);
            if (self == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            // Pushes the boolean result, so the Lua call returns exactly one value.
            bool o = self.IsPlaying();
            LuaDLL.lua_pushboolean(L, o);
            return 1;
        }

        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int get_isnil(IntPtr L)
        {
            // Same address lookup as LuaFxCacheMan.get_isnil: unknown addresses and null entries
            // both report true.
            IntPtr ip = LuaDLL.lua_touserdata(L, 1);
            FxOne ud = null;
            object o = null;
            if (objs.TryGetValue(ip.ToInt64(), out o))
            {
                ud = (FxOne)o;
                LuaDLL.lua_pushboolean(L, ud == null);
            }
            else
            {
                LuaDLL.lua_pushboolean(L, true);
            }
            return 1;
        }

        /// <summary>
        /// Alias of LuaStatic.objs, the same dictionary the other wrappers read.
        /// </summary>
        public static readonly Dictionary<long, object> objs = LuaStatic.objs;
        

        public static void Register(IntPtr L)
        {
            // Builds the method table in the same way as LuaFxCacheMan.Register, leaving the stack
            // as it found it.
            LuaDLL.lua_newtable(L);

            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(LuaFxOne.get_Stable));
            LuaDLL.lua_setfield(L, -2, "get_Stable");

            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(LuaFxOne.set_Stable));
            LuaDLL.lua_setfield(L, -2, "set_Stable");

            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(LuaFxOne.get_id));
            LuaDLL.lua_setfield(L, -2, "get_id");

            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(LuaFxOne.set_id));
            LuaDLL.lua_setfield(L, -2, "set_id");
            
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(LuaFxOne.Play));
            LuaDLL.lua_setfield(L,-2, "Play");
            
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(LuaFxOne.Play2));
            LuaDLL.lua_setfield(L,-2, "Play2");
            
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(LuaFxOne.Stop));
            LuaDLL.lua_setfield(L,-2, "Stop");
            
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(LuaFxOne.IsPlaying));
            LuaDLL.lua_setfield(L,-2, "IsPlaying");


            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(LuaFxOne.get_isnil));
            LuaDLL.lua_setfield(L,-2, "get_isnil");
            
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(LuaStatic.removeGameObjectFrameCache));
            LuaDLL.lua_setfield(L,-2, "unbind");
            
            // Publishes the table as mtFxOne and a prototype mtpFxOne with __index set to it, then
            // pops the table.
            LuaDLL.lua_pushvalue(L, -1);
            LuaDLL.lua_setglobal(L, "mtFxOne");

            LuaDLL.lua_newtable(L);
            LuaDLL.lua_pushvalue(L, -2);
            LuaDLL.lua_setfield(L, -2, "__index");
            LuaDLL.lua_setglobal(L, "mtpFxOne");
            
            LuaDLL.lua_pop(L, 1);
        }
        /// <summary>
        /// Must run after Register. Lookups of keys missing from mtFxOne then go through
        /// mtpMonoBehaviour.
        /// </summary>
        public static void SetMtLink(IntPtr L)
        {
            LuaDLL.lua_getglobal(L, "mtFxOne");
            LuaDLL.lua_getglobal(L, "mtpMonoBehaviour");
            LuaDLL.lua_setmetatable(L, -2);

            LuaDLL.lua_newtable(L);
            LuaDLL.lua_pushstring(L, "FxOne");
            LuaDLL.lua_setfield(L, -2, "name");

            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(LuaStatic.GameObjectGC));
            LuaDLL.lua_setfield(L, -2, "__gc");

            // Same stack trace as in LuaFxCacheMan.SetMtLink: the three pushvalue(-4) calls copy
            // the method table, the name table and the new table, then pcall runs createcstable
            // with them.
            LuaDLL.lua_newtable(L);
            LuaDLL.lua_getglobal(L, "createcstable");
            LuaDLL.lua_pushvalue(L, -4);
            LuaDLL.lua_pushvalue(L, -4);
            LuaDLL.lua_pushvalue(L, -4);
            LuaDLL.lua_pcall(L, 3, 0, 0);
            LuaDLL.lua_setmetatable(L, -2);
            
            LuaDLL.lua_setglobal(L, "FxOne");

            LuaDLL.lua_pop(L, 1);
        }
    }
}
