/*
 * Exposes CGLuaDrama's Stop to Lua and builds its method and member metatables. The method table
 * is chained to the WDrama member metatable, so names missing here resolve there.
 */
namespace LuaInterface
{
	using LuaInterface;
	using System;
	using UnityEngine;
	using System.Collections.Generic;
	using Object = UnityEngine.Object;


	public class LuaCGLuaDrama
	{
		/// <summary>
		/// Shares the LuaStatic.objs instance, whose keys are userdata addresses converted to long.
		/// </summary>
		public static readonly Dictionary<long, object> objs = LuaStatic.objs;

		[MonoPInvokeCallback(typeof(LuaCSFunction))]
		public static int Stop(IntPtr L)
		{
			CGLuaDrama cGLuaDrama = Funcs.GetObj(L, 1) as CGLuaDrama;
			// A receiver that is not a CGLuaDrama raises a Lua error with a traceback rather than
			// calling Stop.
			if (cGLuaDrama == null)
			{
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);

				return 1;
			}

			cGLuaDrama.Stop();
			return 0;
		}

		[MonoPInvokeCallback(typeof(LuaCSFunction))]
		public static int get_isnil(IntPtr L)
		{
			var ud = LuaDLL.lua_touserdata(L, 1);

			CGLuaDrama una = null;
			object o = null;

			// Answers true for a handle absent from objs. Otherwise the type's own == operator
			// decides whether the stored object counts as null.
			if (objs.TryGetValue(ud.ToInt64(), out o))
			{
				una = (CGLuaDrama)o;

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

			LuaDLL.lua_pushstdcallcfunction(L, Stop);
			LuaDLL.lua_setfield(L, -2, "Stop");

			LuaDLL.lua_pushstdcallcfunction(L, get_isnil);
			LuaDLL.lua_setfield(L, -2, "get_isnil");

			LuaDLL.lua_pushstdcallcfunction(L, LuaStatic.removeGameObjectFrameCache);
			LuaDLL.lua_setfield(L, -2, "unbind");

			LuaDLL.lua_pushvalue(L, -1);/* dup methods table */
			LuaDLL.lua_setglobal(L, "mtCGLuaDrama");
			LuaDLL.lua_newtable(L);/* create metatable for class members */
			LuaDLL.lua_pushvalue(L, -2);
			LuaDLL.lua_setfield(L, -2, "__index");
			LuaDLL.lua_setglobal(L, "mtpCGLuaDrama");
			LuaDLL.lua_pop(L, 1);
		}

		public static void SetMtLink(IntPtr L)
		{

			LuaDLL.lua_getglobal(L, "mtCGLuaDrama");
			// setmetatable pops the WDrama member metatable and attaches it to mtCGLuaDrama,
			// leaving only the method table on the stack for the steps below.
			LuaDLL.lua_getglobal(L, "mtpWDrama");
			LuaDLL.lua_setmetatable(L, -2);

			LuaDLL.lua_newtable(L);
			LuaDLL.lua_pushstring(L, "CGLuaDrama");
			LuaDLL.lua_setfield(L, -2, "name");

			LuaDLL.lua_pushstdcallcfunction(L, LuaStatic.GameObjectGC);
			LuaDLL.lua_setfield(L, -2, "__gc");

			LuaDLL.lua_newtable(L);

			LuaDLL.lua_getglobal(L, "createcstable");
			LuaDLL.lua_pushvalue(L, -4);
			LuaDLL.lua_pushvalue(L, -4);
			LuaDLL.lua_pushvalue(L, -4);
			LuaDLL.lua_pcall(L, 3, 0, 0);
			LuaDLL.lua_setmetatable(L, -2);

			LuaDLL.lua_setglobal(L, "CGLuaDrama");
			LuaDLL.lua_pop(L, 1);
		}
	}
}
