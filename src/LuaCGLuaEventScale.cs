/*
 * Exposes CGLuaEventScale's GetEventType and Scale to Lua, converting Lua arguments to a
 * GameObject and two floats. Registration uses two phases, Register then SetMtLink, and the method
 * table is chained to the CGLuaEvent member metatable.
 */
namespace LuaInterface
{
	using LuaInterface;
	using System;
	using UnityEngine;
	using System.Collections.Generic;
	using Object = UnityEngine.Object;


	public class LuaCGLuaEventScale
	{
		public static readonly Dictionary<long, object> objs = LuaStatic.objs;

		[MonoPInvokeCallback(typeof(LuaCSFunction))]
		public static int GetEventType(IntPtr L)
		{
			CGLuaEventScale cGLuaEventScale = Funcs.GetObj(L, 1) as CGLuaEventScale;
			if (cGLuaEventScale == null)
			{
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);

				return 1;
			}

			string ret;
			ret = cGLuaEventScale.GetEventType();

			// Returns one result, the event type string pushed onto the Lua stack.
			LuaDLL.lua_pushstring(L, ret);
			return 1;
		}

		[MonoPInvokeCallback(typeof(LuaCSFunction))]
		public static int Scale(IntPtr L)
		{
			CGLuaEventScale cGLuaEventScale = Funcs.GetObj(L, 1) as CGLuaEventScale;
			if (cGLuaEventScale == null)
			{
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);

				return 1;
			}

			GameObject go = null;
			// A nil second argument passes a null GameObject; any other value is cast and throws
			// if it is not a GameObject.
			if (!LuaDLL.lua_isnil(L, 2))
			{
				go = (GameObject)Funcs.GetObj(L, 2);
			}
			else
			{
				go = null;
			}

			float scale = 0;
			// lua_tonumber yields a double, which is narrowed to float. A value Lua cannot convert
			// becomes 0, so Scale(go, "abc", 2) scales to 0 over 2, while the string "1.5"
			// converts to 1.5.
			scale = (float)LuaDLL.lua_tonumber(L, 3);

			float time = 0;
			time = (float)LuaDLL.lua_tonumber(L, 4);

			cGLuaEventScale.Scale(go,scale, time );
			return 0;
		}

		[MonoPInvokeCallback(typeof(LuaCSFunction))]
		public static int get_isnil(IntPtr L)
		{
			var ud = LuaDLL.lua_touserdata(L, 1);

			CGLuaEventScale una = null;
			object o = null;

			if (objs.TryGetValue(ud.ToInt64(), out o))
			{
                una = (CGLuaEventScale)o;

				LuaDLL.lua_pushboolean(L, una == null);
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

			LuaDLL.lua_pushstdcallcfunction(L, GetEventType);
			LuaDLL.lua_setfield(L, -2, "GetEventType");

			LuaDLL.lua_pushstdcallcfunction(L, Scale);
			LuaDLL.lua_setfield(L, -2, "Scale");

			LuaDLL.lua_pushstdcallcfunction(L, get_isnil);
			LuaDLL.lua_setfield(L, -2, "get_isnil");

			LuaDLL.lua_pushstdcallcfunction(L, LuaStatic.removeGameObjectFrameCache);
			LuaDLL.lua_setfield(L, -2, "unbind");

			// Register leaves the stack balanced: the duplicate and the metatable are popped by
			// their setglobal calls, and the final pop removes the method table.
			LuaDLL.lua_pushvalue(L, -1);/* dup methods table */
			LuaDLL.lua_setglobal(L, "mtCGLuaEventScale");
			LuaDLL.lua_newtable(L);/* create metatable for class members */
			LuaDLL.lua_pushvalue(L, -2);
			LuaDLL.lua_setfield(L, -2, "__index");
			LuaDLL.lua_setglobal(L, "mtpCGLuaEventScale");
			LuaDLL.lua_pop(L, 1);
		}

		public static void SetMtLink(IntPtr L)
		{

			LuaDLL.lua_getglobal(L, "mtCGLuaEventScale");
			LuaDLL.lua_getglobal(L, "mtpCGLuaEvent");
			LuaDLL.lua_setmetatable(L, -2);

			LuaDLL.lua_newtable(L);
			LuaDLL.lua_pushstring(L, "CGLuaEventScale");
			LuaDLL.lua_setfield(L, -2, "name");

			LuaDLL.lua_pushstdcallcfunction(L, LuaStatic.GameObjectGC);
			LuaDLL.lua_setfield(L, -2, "__gc");

			LuaDLL.lua_newtable(L);

			LuaDLL.lua_getglobal(L, "createcstable");
			LuaDLL.lua_pushvalue(L, -4);
			LuaDLL.lua_pushvalue(L, -4);
			LuaDLL.lua_pushvalue(L, -4);
			// createcstable receives methods, info and meta and returns nothing. meta then becomes
			// info's metatable before info is stored as the global CGLuaEventScale.
			LuaDLL.lua_pcall(L, 3, 0, 0);
			LuaDLL.lua_setmetatable(L, -2);

			LuaDLL.lua_setglobal(L, "CGLuaEventScale");
			LuaDLL.lua_pop(L, 1);
		}
	}
}
