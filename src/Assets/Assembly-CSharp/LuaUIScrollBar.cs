/*
 * Exposes a UIScrollBar's scrollValue and barSize as getter/setter pairs, together with
 * ForceUpdate and a liveness check, to Lua as C functions. Register stores them in a method table
 * published as mtUIScrollBar and, through __index, as mtpUIScrollBar. SetMtLink then chains that
 * table to mtpUISlider and publishes the global UIScrollBar table, so Register and the UISlider
 * registration must run before it. Each accessor and ForceUpdate takes the component as Lua
 * argument 1 and raises a Lua error when that argument does not resolve to a UIScrollBar.
 */
using System;
using System.Collections.Generic;
namespace LuaInterface
{
	public class LuaUIScrollBar
	{
		/// <summary>
		/// Holds the same dictionary instance as LuaStatic.objs, keyed by userdata address. In this
		/// class only get_isnil reads it directly.
		/// </summary>
		public static readonly Dictionary<long, object> objs = LuaStatic.objs;
		[MonoPInvokeCallback(typeof(LuaCSFunction))]
		public static int get_scrollValue(IntPtr L)
		{
			UIScrollBar uIScrollBar = Funcs.GetObj(L, 1) as UIScrollBar;
			if (uIScrollBar == null)
			{
				// Attaches a traceback with the message before raising the Lua error.
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			// The float is widened to double for lua_pushnumber. Returning 1 tells Lua that one
			// value was pushed.
			LuaDLL.lua_pushnumber(L, (double)uIScrollBar.scrollValue);
			return 1;
		}
		[MonoPInvokeCallback(typeof(LuaCSFunction))]
		public static int set_scrollValue(IntPtr L)
		{
			UIScrollBar uIScrollBar = Funcs.GetObj(L, 1) as UIScrollBar;
			if (uIScrollBar == null)
			{
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			// Argument 2 is narrowed from double to float, and under Lua's tonumber a non-numeric
			// argument reads as 0. Returning 0 means the call yields no values.
			uIScrollBar.scrollValue = (float)LuaDLL.lua_tonumber(L, 2);
			return 0;
		}
		[MonoPInvokeCallback(typeof(LuaCSFunction))]
		public static int get_barSize(IntPtr L)
		{
			UIScrollBar uIScrollBar = Funcs.GetObj(L, 1) as UIScrollBar;
			if (uIScrollBar == null)
			{
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			LuaDLL.lua_pushnumber(L, (double)uIScrollBar.barSize);
			return 1;
		}
		[MonoPInvokeCallback(typeof(LuaCSFunction))]
		public static int set_barSize(IntPtr L)
		{
			UIScrollBar uIScrollBar = Funcs.GetObj(L, 1) as UIScrollBar;
			if (uIScrollBar == null)
			{
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			// Narrows the same way as set_scrollValue: 0.25 passes through unchanged, while 0.1
			// becomes the nearest float.
			uIScrollBar.barSize = (float)LuaDLL.lua_tonumber(L, 2);
			return 0;
		}
		[MonoPInvokeCallback(typeof(LuaCSFunction))]
		public static int ForceUpdate(IntPtr L)
		{
			UIScrollBar uIScrollBar = Funcs.GetObj(L, 1) as UIScrollBar;
			if (uIScrollBar == null)
			{
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			uIScrollBar.ForceUpdate();
			return 0;
		}
		[MonoPInvokeCallback(typeof(LuaCSFunction))]
		public static int get_isnil(IntPtr L)
		{
			IntPtr value = LuaDLL.lua_touserdata(L, 1);
			UIScrollBar uIScrollBar = null;
			object obj = null;
			// Reports true for an address that was never bound or whose entry is null.
			if (objs.TryGetValue(value.ToInt64(), out obj))
			{
				uIScrollBar = (UIScrollBar)obj;
				LuaDLL.lua_pushboolean(L, uIScrollBar == null);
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
			LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(LuaUIScrollBar.get_scrollValue));
			LuaDLL.lua_setfield(L, -2, "get_scrollValue");
			LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(LuaUIScrollBar.set_scrollValue));
			LuaDLL.lua_setfield(L, -2, "set_scrollValue");
			LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(LuaUIScrollBar.get_barSize));
			LuaDLL.lua_setfield(L, -2, "get_barSize");
			LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(LuaUIScrollBar.set_barSize));
			LuaDLL.lua_setfield(L, -2, "set_barSize");
			LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(LuaUIScrollBar.ForceUpdate));
			LuaDLL.lua_setfield(L, -2, "ForceUpdate");
			LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(LuaUIScrollBar.get_isnil));
			LuaDLL.lua_setfield(L, -2, "get_isnil");
			// unbind maps to LuaStatic.removeGameObjectFrameCache, the same function bound as
			// unbind for UIScreenShot.
			LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(LuaStatic.removeGameObjectFrameCache));
			LuaDLL.lua_setfield(L, -2, "unbind");
			LuaDLL.lua_pushvalue(L, -1);
			LuaDLL.lua_setglobal(L, "mtUIScrollBar");
			LuaDLL.lua_newtable(L);
			LuaDLL.lua_pushvalue(L, -2);
			LuaDLL.lua_setfield(L, -2, "__index");
			LuaDLL.lua_setglobal(L, "mtpUIScrollBar");
			LuaDLL.lua_pop(L, 1);
		}
		public static void SetMtLink(IntPtr L)
		{
			LuaDLL.lua_getglobal(L, "mtUIScrollBar");
			// mtpUISlider must already be a global. Otherwise lua_getglobal pushes nil, and
			// setmetatable leaves the method table without a metatable.
			LuaDLL.lua_getglobal(L, "mtpUISlider");
			LuaDLL.lua_setmetatable(L, -2);
			LuaDLL.lua_newtable(L);
			LuaDLL.lua_pushstring(L, "UIScrollBar");
			LuaDLL.lua_setfield(L, -2, "name");
			LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(LuaStatic.GameObjectGC));
			LuaDLL.lua_setfield(L, -2, "__gc");
			LuaDLL.lua_newtable(L);
			LuaDLL.lua_getglobal(L, "createcstable");
			LuaDLL.lua_pushvalue(L, -4);
			LuaDLL.lua_pushvalue(L, -4);
			LuaDLL.lua_pushvalue(L, -4);
			// pcall pops createcstable and its three arguments, which leaves the method, name/__gc
			// and empty tables for the steps below.
			LuaDLL.lua_pcall(L, 3, 0, 0);
			LuaDLL.lua_setmetatable(L, -2);
			// The name/__gc table, now carrying the empty table as its metatable, becomes the
			// global UIScrollBar. The final pop removes the method table.
			LuaDLL.lua_setglobal(L, "UIScrollBar");
			LuaDLL.lua_pop(L, 1);
		}
	}
}
