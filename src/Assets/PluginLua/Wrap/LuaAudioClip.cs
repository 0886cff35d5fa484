/*
 * Exposes read-only AudioClip properties to Lua as C functions that take the clip userdata as
 * argument 1 and push one result. Register builds the function table, published as mtAudioClip,
 * and a proxy mtpAudioClip whose __index is that table. SetMtLink runs afterwards, chains the
 * table to mtpObject and publishes the global AudioClip.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using LuaInterface;

namespace LuaInterface
{
    public class LuaAudioClip
    {
		public LuaAudioClip()
		{
		}
		/// <summary>
		/// Same instance as LuaStatic.objs, keyed by the userdata pointer as a 64-bit integer.
		/// </summary>
		public static readonly Dictionary<long, object> objs = LuaStatic.objs;
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int get_channels(IntPtr L)
        {
            // The as cast gives null for a missing or non-AudioClip argument, and Unity equality
            // also treats a destroyed clip as null. Each getter raises a Lua error with a
            // traceback in these cases.
            UnityEngine.AudioClip self = Funcs.GetObj(L, 1) as UnityEngine.AudioClip;
            if(self == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            LuaDLL.lua_pushinteger(L, self.channels);
            return 1;
        }

        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int get_frequency(IntPtr L)
        {
            UnityEngine.AudioClip self = Funcs.GetObj(L, 1) as UnityEngine.AudioClip;
            if(self == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            LuaDLL.lua_pushinteger(L, self.frequency);
            return 1;
        }

        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int get_isReadyToPlay(IntPtr L)
        {
            UnityEngine.AudioClip self = Funcs.GetObj(L, 1) as UnityEngine.AudioClip;
            if(self == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            LuaDLL.lua_pushboolean(L, self.isReadyToPlay);
            return 1;
        }

        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int get_length(IntPtr L)
        {
            UnityEngine.AudioClip self = Funcs.GetObj(L, 1) as UnityEngine.AudioClip;
            if(self == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            // Length is a float in seconds, so it is pushed as a Lua number.
            LuaDLL.lua_pushnumber(L, self.length);
            return 1;
        }

        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int get_samples(IntPtr L)
        {
            UnityEngine.AudioClip self = Funcs.GetObj(L, 1) as UnityEngine.AudioClip;
            if(self == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            LuaDLL.lua_pushinteger(L, self.samples);
            return 1;
        }

        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int get_isnil(IntPtr L)
        {
            // Looks the raw pointer up directly, so an unknown pointer reports true instead of
            // raising an error.
            IntPtr ptr = LuaDLL.lua_touserdata(L, 1);
            UnityEngine.AudioClip self = null;
            object obj = null;
            if (objs.TryGetValue(ptr.ToInt64(), out obj))
            {
                self = (UnityEngine.AudioClip)obj;
                // A registered clip destroyed on the Unity side compares equal to null and also
                // reports true.
                LuaDLL.lua_pushboolean(L, self == null);
            }
            else
            {
                LuaDLL.lua_pushboolean(L, true);
            }
            return 1;
        }
        public static void Register(IntPtr L)
        {
            // The function table T stays on top while each entry is set. A copy of T becomes
            // mtAudioClip, a new table with __index = T becomes mtpAudioClip, and the final pop
            // removes T, leaving the stack as it was on entry.
            LuaDLL.lua_newtable(L);
            LuaDLL.lua_pushstdcallcfunction(L, get_channels);
            LuaDLL.lua_setfield(L, -2, "get_channels");
            LuaDLL.lua_pushstdcallcfunction(L, get_frequency);
            LuaDLL.lua_setfield(L, -2, "get_frequency");
            LuaDLL.lua_pushstdcallcfunction(L, get_isReadyToPlay);
            LuaDLL.lua_setfield(L, -2, "get_isReadyToPlay");
            LuaDLL.lua_pushstdcallcfunction(L, get_length);
            LuaDLL.lua_setfield(L, -2, "get_length");
            LuaDLL.lua_pushstdcallcfunction(L, get_samples);
            LuaDLL.lua_setfield(L, -2, "get_samples");
            LuaDLL.lua_pushstdcallcfunction(L, get_isnil);
            LuaDLL.lua_setfield(L, -2, "get_isnil");
            LuaDLL.lua_pushstdcallcfunction(L, LuaStatic.removeGameObjectFrameCache);
            LuaDLL.lua_setfield(L, -2, "unbind");
            LuaDLL.lua_pushvalue(L, -1);
            LuaDLL.lua_setglobal(L, "mtAudioClip");
            LuaDLL.lua_newtable(L);
            LuaDLL.lua_pushvalue(L, -2);
            LuaDLL.lua_setfield(L, -2, "__index");
            LuaDLL.lua_setglobal(L, "mtpAudioClip");
            LuaDLL.lua_pop(L, 1);
        }

        public static void SetMtLink(IntPtr L)
        {
            LuaDLL.lua_getglobal(L, "mtAudioClip");
            // Making mtpObject the metatable of mtAudioClip routes missing keys through it, so
            // mtpObject must already exist.
            LuaDLL.lua_getglobal(L, "mtpObject");
            LuaDLL.lua_setmetatable(L, -2);
            LuaDLL.lua_newtable(L); /* mt */
            LuaDLL.lua_pushstring(L, "AudioClip");
            LuaDLL.lua_setfield(L, -2, "name");
            LuaDLL.lua_pushstdcallcfunction(L, LuaStatic.GameObjectGC);
            LuaDLL.lua_setfield(L, -2, "__gc");
            LuaDLL.lua_newtable(L); /* cs */
            // With T, mt and cs on the stack, each pushvalue -4 copies the next one, so
            // createcstable(T, mt, cs) is called and no results are kept. Then cs becomes the
            // metatable of mt, mt becomes the global AudioClip, and the pop drops T.
            LuaDLL.lua_getglobal(L, "createcstable");
            LuaDLL.lua_pushvalue(L, -4);
            LuaDLL.lua_pushvalue(L, -4);
            LuaDLL.lua_pushvalue(L, -4);
            LuaDLL.lua_pcall(L, 3, 0, 0);
            LuaDLL.lua_setmetatable(L, -2);
            LuaDLL.lua_setglobal(L, "AudioClip");
            LuaDLL.lua_pop(L, 1);
        }
    }
}
