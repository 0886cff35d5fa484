/*
 * Exposes Unity's WWW URL escaping and unescaping to Lua. Register builds a table holding both
 * functions plus unbind, publishes it as mtWWW and as the __index of mtpWWW, and leaves the stack
 * as it found it. SetMtLink reads mtWWW, so it must run after Register; it then builds the global
 * WWW table.
 */
namespace LuaInterface
{
	using System;
	using System.Collections.Generic;

	public class LuaWWW
	{
		public static readonly Dictionary<long, object> objs = LuaStatic.objs;

		[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
		public static int EscapeURL(IntPtr L)
		{
			string str = null;
			str = LuaDLL.lua_tostring(L, 1);
			string o = UnityEngine.WWW.EscapeURL(str);
			LuaDLL.lua_pushstring(L, o);
			return 1;
		}

		[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
		public static int UnEscapeURL(IntPtr L)
		{
			string str = null;
			str = LuaDLL.lua_tostring(L, 1);
			string o = UnityEngine.WWW.UnEscapeURL(str);
			LuaDLL.lua_pushstring(L, o);
			return 1;
		}

		public static void Register(System.IntPtr L)
		{
			LuaDLL.lua_newtable(L);
			LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(LuaWWW.EscapeURL));
			LuaDLL.lua_setfield(L, -2, "EscapeURL");
			LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(LuaWWW.UnEscapeURL));
			LuaDLL.lua_setfield(L, -2, "UnEscapeURL");
			LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(LuaStatic.removeGameObjectFrameCache));
			LuaDLL.lua_setfield(L, -2, "unbind");
			// The copy is consumed by setglobal, leaving the original on the stack to become
			// mtpWWW.__index.
			LuaDLL.lua_pushvalue(L, -1);
			LuaDLL.lua_setglobal(L, "mtWWW");
			LuaDLL.lua_newtable(L);
			LuaDLL.lua_pushvalue(L, -2);
			LuaDLL.lua_setfield(L, -2, "__index");
			LuaDLL.lua_setglobal(L, "mtpWWW");
			LuaDLL.lua_pop(L, 1);
		}

		public static void SetMtLink(System.IntPtr L)
		{
			LuaDLL.lua_getglobal(L, "mtWWW");
			LuaDLL.lua_newtable(L);
			LuaDLL.lua_pushstring(L, "WWW");
			LuaDLL.lua_setfield(L, -2, "name");
			LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(LuaStatic.GameObjectGC));
			LuaDLL.lua_setfield(L, -2, "__gc");
			LuaDLL.lua_newtable(L);
			// createcstable gets mtWWW, the class table and a fresh table, in that order; it keeps
			// no results, so only those three stay on the stack.
			LuaDLL.lua_getglobal(L, "createcstable");
			LuaDLL.lua_pushvalue(L, -4);
			LuaDLL.lua_pushvalue(L, -4);
			LuaDLL.lua_pushvalue(L, -4);
			LuaDLL.lua_pcall(L, 3, 0, 0);
			// The fresh table becomes the class table's metatable, the class table is published as
			// WWW, and the pop removes mtWWW.
			LuaDLL.lua_setmetatable(L, -2);
			LuaDLL.lua_setglobal(L, "WWW");
			LuaDLL.lua_pop(L, 1);
		}
	}
}
