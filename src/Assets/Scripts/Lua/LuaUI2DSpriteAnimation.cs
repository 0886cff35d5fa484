/*
 * Exposes UI2DSpriteAnimation to Lua through the shared objs map, keyed by userdata address.
 * Register builds the method table and a proxy whose __index points to it. SetMtLink must run
 * after Register and after mtpMonoBehaviour exists.
 */
using System;
using System.Collections.Generic;

namespace LuaInterface
{
	public class LuaUI2DSpriteAnimation
	{
		public static readonly Dictionary<long, object> objs = LuaStatic.objs;
		[MonoPInvokeCallback(typeof(LuaCSFunction))]
		public static int get_isnil(IntPtr L)
		{
			IntPtr ud = LuaDLL.lua_touserdata(L, 1);
			UI2DSpriteAnimation val = null;
			object value = null;
			// An address missing from objs, or mapped to null, reports true.
			if (objs.TryGetValue(ud.ToInt64(), out value))
			{
				val = (UI2DSpriteAnimation)value;
				LuaDLL.lua_pushboolean(L, val == null);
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
			LuaDLL.lua_pushstdcallcfunction(L, get_isnil);
			LuaDLL.lua_setfield(L, -2, "get_isnil");
			LuaDLL.lua_pushstdcallcfunction(L, LuaStatic.removeGameObjectFrameCache);
			LuaDLL.lua_setfield(L, -2, "unbind");
			// The copy keeps the method table on the stack for the proxy's __index.
			LuaDLL.lua_pushvalue(L, -1);
			LuaDLL.lua_setglobal(L, "mtUI2DSpriteAnimation");
			LuaDLL.lua_newtable(L);
			LuaDLL.lua_pushvalue(L, -2);
			LuaDLL.lua_setfield(L, -2, "__index");
			LuaDLL.lua_setglobal(L, "mtpUI2DSpriteAnimation");
			LuaDLL.lua_pop(L, 1);
		}
		public static void SetMtLink(IntPtr L)
		{
			LuaDLL.lua_getglobal(L, "mtUI2DSpriteAnimation");
			LuaDLL.lua_getglobal(L, "mtpMonoBehaviour");
			// Lookups missing from the method table fall through to the MonoBehaviour proxy.
			LuaDLL.lua_setmetatable(L, -2);
			LuaDLL.lua_newtable(L);
			LuaDLL.lua_pushstring(L, "UI2DSpriteAnimation");
			LuaDLL.lua_setfield(L, -2, "name");
			LuaDLL.lua_pushstdcallcfunction(L, LuaStatic.GameObjectGC);
			LuaDLL.lua_setfield(L, -2, "__gc");
			LuaDLL.lua_newtable(L);
			LuaDLL.lua_getglobal(L, "createcstable");
			// Each -4 reaches one slot higher as the stack grows, so createcstable receives the
			// method table, the name/__gc table and the new table.
			LuaDLL.lua_pushvalue(L, -4);
			LuaDLL.lua_pushvalue(L, -4);
			LuaDLL.lua_pushvalue(L, -4);
			LuaDLL.lua_pcall(L, 3, 0, 0);
			// The new table becomes the metatable of the name/__gc table, which is published as
			// UI2DSpriteAnimation.
			LuaDLL.lua_setmetatable(L, -2);
			LuaDLL.lua_setglobal(L, "UI2DSpriteAnimation");
			LuaDLL.lua_pop(L, 1);
		}
	}
}
