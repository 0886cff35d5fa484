/*
 * Exposes CGLuaEventUITween to Lua through C functions stored in a method table. Register builds
 * that table and publishes it as global mtCGLuaEventUITween, plus a proxy mtpCGLuaEventUITween
 * whose __index points to it. SetMtLink must run after Register, and after mtpCGLuaEvent exists,
 * because it reads those globals and chains the method table to the base proxy so base methods
 * resolve. Objects are found by userdata pointer in the shared objs dictionary.
 */
using LuaInterface;

using System;
using System.Collections.Generic;

namespace LuaInterface
{
	public class LuaCGLuaEventUITween
	{

		public LuaCGLuaEventUITween()
		{
		}
		public static readonly Dictionary<long, System.Object> objs = LuaStatic.objs;


		[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
		public static int SetTweenTransform( IntPtr L)
		{
			// Argument 1 is the receiver; a missing or wrong-typed object logs a traceback and
			// raises a Lua error.
			CGLuaEventUITween _CGLuaEventUITween = Funcs.GetObj(L, 1) as CGLuaEventUITween;
			if (_CGLuaEventUITween == null)
			{
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			UnityEngine.Transform tweenTransform = null;
			// Lua nil becomes a null Transform; any other non-Transform value makes the cast
			// throw.
			if (!LuaDLL.lua_isnil(L, 2))
			{
				tweenTransform = (UnityEngine.Transform)Funcs.GetObj(L,2);
			}
			else
			{
				tweenTransform = null;
			}
			_CGLuaEventUITween.SetTweenTransform(tweenTransform);
			return 0;
		}


		[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
		public static int get_isnil(IntPtr L)
		{
			IntPtr p = LuaDLL.lua_touserdata(L, 1);
			CGLuaEventUITween temp = null;
			System.Object cached = null;
			// Reports true when the pointer is not in objs or maps to null.
			if (objs.TryGetValue(p.ToInt64(), out cached))
			{
				temp = (CGLuaEventUITween)cached;
				LuaDLL.lua_pushboolean(L, temp == null);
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
			LuaDLL.lua_pushstdcallcfunction(L, SetTweenTransform);
			LuaDLL.lua_setfield(L, -2, "SetTweenTransform");
			LuaDLL.lua_pushstdcallcfunction(L, get_isnil);
			LuaDLL.lua_setfield(L, -2, "get_isnil");
			LuaDLL.lua_pushstdcallcfunction(L, LuaStatic.removeGameObjectFrameCache);
			LuaDLL.lua_setfield(L, -2, "unbind");
			// The copy is consumed by setglobal, keeping the table on the stack for __index.
			LuaDLL.lua_pushvalue(L, -1);
			LuaDLL.lua_setglobal(L, "mtCGLuaEventUITween");
			LuaDLL.lua_newtable(L);
			LuaDLL.lua_pushvalue(L, -2);
			LuaDLL.lua_setfield(L, -2, "__index");
			LuaDLL.lua_setglobal(L, "mtpCGLuaEventUITween");
			LuaDLL.lua_pop(L, 1);
		}


		public static void SetMtLink(IntPtr L)
		{
			LuaDLL.lua_getglobal(L, "mtCGLuaEventUITween");
			LuaDLL.lua_getglobal(L, "mtpCGLuaEvent");
			LuaDLL.lua_setmetatable(L, -2);

			LuaDLL.lua_newtable(L);
			LuaDLL.lua_pushstring(L, "CGLuaEventUITween");
			LuaDLL.lua_setfield(L, -2, "name");

			LuaDLL.lua_pushstdcallcfunction(L, LuaStatic.GameObjectGC);
			LuaDLL.lua_setfield(L, -2, "__gc");

			LuaDLL.lua_newtable(L);
			LuaDLL.lua_getglobal(L, "createcstable");
			// Each -4 reaches the next of the method table, info table and class table, so
			// createcstable receives them in that order.
			LuaDLL.lua_pushvalue(L, -4);
			LuaDLL.lua_pushvalue(L, -4);
			LuaDLL.lua_pushvalue(L, -4);
			LuaDLL.lua_pcall(L, 3, 0, 0);
			// The info table, holding name and __gc, becomes the class table's metatable; the
			// final pop removes the method table.
			LuaDLL.lua_setmetatable(L, -2);
			LuaDLL.lua_setglobal(L, "CGLuaEventUITween");

			LuaDLL.lua_pop(L, 1);
		}
	}
}
