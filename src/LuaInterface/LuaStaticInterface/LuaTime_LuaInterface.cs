/*
 * Exposes UnityEngine.Time's static properties to Lua as get_ and set_ callbacks. Getters push the
 * current value and return 1. Setters read the new value from slot 1 and return 0, because there
 * is no self argument. Register publishes the method table as mtTime, plus a table mtpTime whose
 * __index points at it. SetMtLink, which needs mtTime from Register, builds the global Time class
 * table around it.
 */
using System;
using System.Collections.Generic;
using LuaInterface;
namespace LuaInterface
{
	public class LuaTime
	{
		public static readonly Dictionary<long, object> objs = LuaStatic.objs;
		[MonoPInvokeCallback(typeof(LuaCSFunction))]
		static public int get_time(IntPtr L)
		{
			// Time values are floats and widen to Lua doubles when pushed. A 0.02 step therefore
			// shows up in Lua as 0.0199999995529652.
			LuaDLL.lua_pushnumber(L, UnityEngine.Time.time);
			return 1;
		}
		[MonoPInvokeCallback(typeof(LuaCSFunction))]
		static public int get_timeSinceLevelLoad(IntPtr L)
		{
			LuaDLL.lua_pushnumber(L, UnityEngine.Time.timeSinceLevelLoad);
			return 1;
		}
		[MonoPInvokeCallback(typeof(LuaCSFunction))]
		static public int get_deltaTime(IntPtr L)
		{
			LuaDLL.lua_pushnumber(L, UnityEngine.Time.deltaTime);
			return 1;
		}
		[MonoPInvokeCallback(typeof(LuaCSFunction))]
		static public int get_fixedTime(IntPtr L)
		{
			LuaDLL.lua_pushnumber(L, UnityEngine.Time.fixedTime);
			return 1;
		}
		[MonoPInvokeCallback(typeof(LuaCSFunction))]
		static public int get_unscaledTime(IntPtr L)
		{
			LuaDLL.lua_pushnumber(L, UnityEngine.Time.unscaledTime);
			return 1;
		}
		[MonoPInvokeCallback(typeof(LuaCSFunction))]
		static public int get_unscaledDeltaTime(IntPtr L)
		{
			LuaDLL.lua_pushnumber(L, UnityEngine.Time.unscaledDeltaTime);
			return 1;
		}
		[MonoPInvokeCallback(typeof(LuaCSFunction))]
		static public int get_fixedDeltaTime(IntPtr L)
		{
			LuaDLL.lua_pushnumber(L, UnityEngine.Time.fixedDeltaTime);
			return 1;
		}
		[MonoPInvokeCallback(typeof(LuaCSFunction))]
		static public int set_fixedDeltaTime(IntPtr L)
		{
			// lua_tonumber gives 0 for a missing or non-numeric value, and that 0 is assigned as
			// is.
			UnityEngine.Time.fixedDeltaTime = (float)LuaDLL.lua_tonumber(L, 1);
			return 0;
		}
		[MonoPInvokeCallback(typeof(LuaCSFunction))]
		static public int get_maximumDeltaTime(IntPtr L)
		{
			LuaDLL.lua_pushnumber(L, UnityEngine.Time.maximumDeltaTime);
			return 1;
		}
		[MonoPInvokeCallback(typeof(LuaCSFunction))]
		static public int set_maximumDeltaTime(IntPtr L)
		{
			UnityEngine.Time.maximumDeltaTime = (float)LuaDLL.lua_tonumber(L, 1);
			return 0;
		}
		[MonoPInvokeCallback(typeof(LuaCSFunction))]
		static public int get_smoothDeltaTime(IntPtr L)
		{
			LuaDLL.lua_pushnumber(L, UnityEngine.Time.smoothDeltaTime);
			return 1;
		}
		[MonoPInvokeCallback(typeof(LuaCSFunction))]
		static public int get_timeScale(IntPtr L)
		{
			LuaDLL.lua_pushnumber(L, UnityEngine.Time.timeScale);
			return 1;
		}
		[MonoPInvokeCallback(typeof(LuaCSFunction))]
		static public int set_timeScale(IntPtr L)
		{
			// Assigning 0 pauses scaled time: deltaTime becomes 0 while unscaledTime keeps
			// advancing.
			UnityEngine.Time.timeScale = (float)LuaDLL.lua_tonumber(L, 1);
			return 0;
		}
		[MonoPInvokeCallback(typeof(LuaCSFunction))]
		static public int get_frameCount(IntPtr L)
		{
			// Frame counters are ints, so they are pushed with lua_pushinteger rather than as
			// numbers.
			LuaDLL.lua_pushinteger(L, UnityEngine.Time.frameCount);
			return 1;
		}
		[MonoPInvokeCallback(typeof(LuaCSFunction))]
		static public int get_renderedFrameCount(IntPtr L)
		{
			LuaDLL.lua_pushinteger(L, UnityEngine.Time.renderedFrameCount);
			return 1;
		}
		[MonoPInvokeCallback(typeof(LuaCSFunction))]
		static public int get_realtimeSinceStartup(IntPtr L)
		{
			LuaDLL.lua_pushnumber(L, UnityEngine.Time.realtimeSinceStartup);
			return 1;
		}
		[MonoPInvokeCallback(typeof(LuaCSFunction))]
		static public int get_captureFramerate(IntPtr L)
		{
			LuaDLL.lua_pushinteger(L, UnityEngine.Time.captureFramerate);
			return 1;
		}
		[MonoPInvokeCallback(typeof(LuaCSFunction))]
		static public int set_captureFramerate(IntPtr L)
		{
			// The value is read as an integer, so a fractional Lua number such as 30.5 does not
			// pass through unchanged.
			UnityEngine.Time.captureFramerate = LuaDLL.lua_tointeger(L, 1);
			return 0;
		}
		public static void Register(IntPtr L)
		{
			// This builds the same flat method table as the other bindings, with accessor names
			// used directly as keys.
			LuaDLL.lua_newtable(L);
			LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(LuaTime.get_time));
			LuaDLL.lua_setfield(L, -2, "get_time");
			LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(LuaTime.get_timeSinceLevelLoad));
			LuaDLL.lua_setfield(L, -2, "get_timeSinceLevelLoad");
			LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(LuaTime.get_deltaTime));
			LuaDLL.lua_setfield(L, -2, "get_deltaTime");
			LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(LuaTime.get_fixedTime));
			LuaDLL.lua_setfield(L, -2, "get_fixedTime");
			LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(LuaTime.get_unscaledTime));
			LuaDLL.lua_setfield(L, -2, "get_unscaledTime");
			LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(LuaTime.get_unscaledDeltaTime));
			LuaDLL.lua_setfield(L, -2, "get_unscaledDeltaTime");
			LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(LuaTime.get_fixedDeltaTime));
			LuaDLL.lua_setfield(L, -2, "get_fixedDeltaTime");
			LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(LuaTime.set_fixedDeltaTime));
			LuaDLL.lua_setfield(L, -2, "set_fixedDeltaTime");
			LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(LuaTime.get_maximumDeltaTime));
			LuaDLL.lua_setfield(L, -2, "get_maximumDeltaTime");
			LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(LuaTime.set_maximumDeltaTime));
			LuaDLL.lua_setfield(L, -2, "set_maximumDeltaTime");
			LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(LuaTime.get_smoothDeltaTime));
			LuaDLL.lua_setfield(L, -2, "get_smoothDeltaTime");
			LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(LuaTime.get_timeScale));
			LuaDLL.lua_setfield(L, -2, "get_timeScale");
			LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(LuaTime.set_timeScale));
			LuaDLL.lua_setfield(L, -2, "set_timeScale");
			LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(LuaTime.get_frameCount));
			LuaDLL.lua_setfield(L, -2, "get_frameCount");
			LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(LuaTime.get_renderedFrameCount));
			LuaDLL.lua_setfield(L, -2, "get_renderedFrameCount");
			LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(LuaTime.get_realtimeSinceStartup));
			LuaDLL.lua_setfield(L, -2, "get_realtimeSinceStartup");
			LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(LuaTime.get_captureFramerate));
			LuaDLL.lua_setfield(L, -2, "get_captureFramerate");
			LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(LuaTime.set_captureFramerate));
			LuaDLL.lua_setfield(L, -2, "set_captureFramerate");
			// unbind is served by the shared LuaStatic.removeGameObjectFrameCache.
			LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(LuaStatic.removeGameObjectFrameCache));
			LuaDLL.lua_setfield(L, -2, "unbind");
			// A copy of the table becomes mtTime. A new table whose __index is the method table
			// becomes mtpTime. The final pop restores the stack depth on entry.
			LuaDLL.lua_pushvalue(L, -1);
			LuaDLL.lua_setglobal(L, "mtTime");
			LuaDLL.lua_newtable(L);
			LuaDLL.lua_pushvalue(L, -2);
			LuaDLL.lua_setfield(L, -2, "__index");
			LuaDLL.lua_setglobal(L, "mtpTime");
			LuaDLL.lua_pop(L, 1);
		}
		public static void SetMtLink(IntPtr L)
		{
			// Time links to no parent, so no metatable is set on mtTime, and the stack starts as
			// [mtTime].
			LuaDLL.lua_getglobal(L, "mtTime");
			// The new class table T gets its name and LuaStatic.GameObjectGC as __gc.
			LuaDLL.lua_newtable(L);
			LuaDLL.lua_pushstring(L, "Time");
			LuaDLL.lua_setfield(L, -2, "name");
			LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(LuaStatic.GameObjectGC));
			LuaDLL.lua_setfield(L, -2, "__gc");

			// The stack is [mtTime, T, N, createcstable]. The three pushes copy mtTime, T and N as
			// arguments, and the pcall leaves [mtTime, T, N]. N then becomes T's metatable.
			LuaDLL.lua_newtable(L);
			LuaDLL.lua_getglobal(L, "createcstable");
			LuaDLL.lua_pushvalue(L, -4);
			LuaDLL.lua_pushvalue(L, -4);
			LuaDLL.lua_pushvalue(L, -4);
			LuaDLL.lua_pcall(L, 3, 0, 0);
			LuaDLL.lua_setmetatable(L, -2);

// T becomes the global Time, and mtTime is popped.
LuaDLL.lua_setglobal(L, "Time");
			LuaDLL.lua_pop(L, 1);
		}
	}
}
