/*
 * Exposes a UIScreenShot component's two capture methods and a liveness check to Lua as C
 * functions, and builds the Lua tables through which scripts reach them. Register fills a method
 * table, publishes it as mtUIScreenShot, and wraps it as the __index of mtpUIScreenShot. SetMtLink
 * chains that table to mtpMonoBehaviour and publishes the global UIScreenShot table, so Register
 * and the MonoBehaviour registration must run before it. Each call takes the component as Lua
 * argument 1 and reads its other arguments by fixed stack position.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
namespace LuaInterface
{
	public class LuaUIScreenShot
	{
		/// <summary>
		/// Holds the same dictionary instance as LuaStatic.objs, keyed by userdata address;
		/// get_isnil looks objects up here.
		/// </summary>
		public static readonly Dictionary<long, object> objs = LuaStatic.objs;
		[MonoPInvokeCallback(typeof(LuaCSFunction))]
		public static int SnapFullScreen(IntPtr L)
		{
			UIScreenShot uIScreenShot = Funcs.GetObj(L, 1) as UIScreenShot;
			if (uIScreenShot == null)
			{
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			string path = null;
			// Arguments are positional: 2 is the path, 3 the integer, 4 the optional callback.
			// Under Lua's tointeger, a missing or non-numeric argument 3 reads as 0.
			path = LuaDLL.lua_tostring(L, 2);
			int value = 0;
			value = LuaDLL.lua_tointeger(L, 3);
			UIScreenShot.CallbackDelegate callback = null;
			// A nil argument 4 runs the capture without a callback.
			if (!LuaDLL.lua_isnil(L, 4))
			{
				callback = (UIScreenShot.CallbackDelegate)Funcs.GetObj(L, 4);
			}
			else
			{
				callback = null;
			}
			string result = uIScreenShot.SnapFullScreen(path, value, callback);
			LuaDLL.lua_pushstring(L, result);
			return 1;
		}
		[MonoPInvokeCallback(typeof(LuaCSFunction))]
		public static int SnapScreen(IntPtr L)
		{
			UIScreenShot uIScreenShot = Funcs.GetObj(L, 1) as UIScreenShot;
			if (uIScreenShot == null)
			{
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			string path = null;
			path = LuaDLL.lua_tostring(L, 2);
			Rect region = default(Rect);
			Rect region2 = default(Rect);
			// The region at argument 3 goes through LuaStatic.ReadRectFromLua, which moves the
			// integer and callback to positions 4 and 5.
			region2 = LuaStatic.ReadRectFromLua(L, 3);
			region = region2;
			int value = 0;
			value = LuaDLL.lua_tointeger(L, 4);
			UIScreenShot.CallbackDelegate callback = null;
			if (!LuaDLL.lua_isnil(L, 5))
			{
				callback = (UIScreenShot.CallbackDelegate)Funcs.GetObj(L, 5);
			}
			else
			{
				callback = null;
			}
			bool result = uIScreenShot.SnapScreen(path, region, value, callback);
			LuaDLL.lua_pushboolean(L, result);
			return 1;
		}
		[MonoPInvokeCallback(typeof(LuaCSFunction))]
		public static int get_isnil(IntPtr L)
		{
			IntPtr value = LuaDLL.lua_touserdata(L, 1);
			UIScreenShot uIScreenShot = null;
			object obj = null;
			// The userdata pointer itself is the key. An unknown key and a null entry both report
			// true.
			if (objs.TryGetValue(value.ToInt64(), out obj))
			{
				uIScreenShot = (UIScreenShot)obj;
				LuaDLL.lua_pushboolean(L, uIScreenShot == null);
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
			LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(LuaUIScreenShot.SnapFullScreen));
			LuaDLL.lua_setfield(L, -2, "SnapFullScreen");
			LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(LuaUIScreenShot.SnapScreen));
			LuaDLL.lua_setfield(L, -2, "SnapScreen");
			LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(LuaUIScreenShot.get_isnil));
			LuaDLL.lua_setfield(L, -2, "get_isnil");
			LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(LuaStatic.removeGameObjectFrameCache));
			LuaDLL.lua_setfield(L, -2, "unbind");
			// Keeps a copy of the method table on the stack after setglobal consumes one, so the
			// same table can also become __index of mtpUIScreenShot. The final pop leaves the
			// stack as it was.
			LuaDLL.lua_pushvalue(L, -1);
			LuaDLL.lua_setglobal(L, "mtUIScreenShot");
			LuaDLL.lua_newtable(L);
			LuaDLL.lua_pushvalue(L, -2);
			LuaDLL.lua_setfield(L, -2, "__index");
			LuaDLL.lua_setglobal(L, "mtpUIScreenShot");
			LuaDLL.lua_pop(L, 1);
		}
		public static void SetMtLink(IntPtr L)
		{
			LuaDLL.lua_getglobal(L, "mtUIScreenShot");
			LuaDLL.lua_getglobal(L, "mtpMonoBehaviour");
			// Makes mtpMonoBehaviour the metatable of the method table, so names missing here are
			// looked up through that metatable's __index.
			LuaDLL.lua_setmetatable(L, -2);
			LuaDLL.lua_newtable(L);
			LuaDLL.lua_pushstring(L, "UIScreenShot");
			LuaDLL.lua_setfield(L, -2, "name");
			LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(LuaStatic.GameObjectGC));
			LuaDLL.lua_setfield(L, -2, "__gc");
			LuaDLL.lua_newtable(L);
			LuaDLL.lua_getglobal(L, "createcstable");
			// Each push of index -4 copies the next of the method table, the name/__gc table and
			// the empty table in turn, so createcstable receives those three in that order.
			LuaDLL.lua_pushvalue(L, -4);
			LuaDLL.lua_pushvalue(L, -4);
			LuaDLL.lua_pushvalue(L, -4);
			LuaDLL.lua_pcall(L, 3, 0, 0);
			// Pops the empty table and makes it the metatable of the name/__gc table, which then
			// becomes the global UIScreenShot. The last pop drops the method table.
			LuaDLL.lua_setmetatable(L, -2);
			LuaDLL.lua_setglobal(L, "UIScreenShot");
			LuaDLL.lua_pop(L, 1);
		}
	}
}
