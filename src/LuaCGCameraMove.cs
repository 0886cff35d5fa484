/*
 * Exposes CGCameraMove methods to Lua as C callbacks. Each callback reads the receiver from stack
 * slot 1, converts the other arguments and forwards the call. Register builds a method table and a
 * member metatable whose __index is that table, and stores both as globals. SetMtLink reads those
 * globals, so it must run after Register, and it chains the methods to the MonoBehaviour member
 * metatable.
 */
namespace LuaInterface
{
	using System;
	using UnityEngine;
	using System.Collections.Generic;
	using Object = UnityEngine.Object;


	public class LuaCGCameraMove
	{
		public static readonly Dictionary<long, object> objs = LuaStatic.objs;

		[MonoPInvokeCallback(typeof(LuaCSFunction))]
		public static int SetGameObject(IntPtr L)
		{
			CGCameraMove cGCameraMove = Funcs.GetObj(L, 1) as CGCameraMove;
			if (cGCameraMove == null)
			{
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);

				return 1;
			}

			GameObject go = null;
			if (!LuaDLL.lua_isnil(L, 2))
			{
				go = (GameObject)Funcs.GetObj(L, 2);
			}
			else
			{
				go = null;
			}

			cGCameraMove.SetGameObject(go);
			return 0;
		}

		[MonoPInvokeCallback(typeof(LuaCSFunction))]
		public static int MoveOnPath(IntPtr L)
		{
			CGCameraMove cGCameraMove = Funcs.GetObj(L, 1) as CGCameraMove;
			if (cGCameraMove == null)
			{
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);

				return 1;
			}

			string path = null;

			path = LuaDLL.lua_tostring(L, 2);
			
			LUACALLBACKFUNC onEndCallback = null;
			// Only a function is kept. It is copied to the top because luaL_ref pops the value it
			// stores in the registry, and the returned reference keeps the callback reachable for
			// the C# side. Any other argument passes null.
			if (LuaDLL.lua_isfunction(L, 3))
			{
				LuaDLL.lua_pushvalue(L, 3);
				onEndCallback = new LUACALLBACKFUNC(LuaDLL.luaL_ref(L, LuaIndexes.LUA_REGISTRYINDEX));
			}

			cGCameraMove.MoveOnPath(path, onEndCallback);
			return 0;
		}
		
		[MonoPInvokeCallback(typeof(LuaCSFunction))]
		public static int get_isnil(IntPtr L)
		{
			var ud = LuaDLL.lua_touserdata(L,1);

			CGCameraMove una = null;
			object o = null;

			if (objs.TryGetValue(ud.ToInt64(),out o))
			{
				una = (CGCameraMove)o;

				LuaDLL.lua_pushboolean(L,una == null);
            }
            else
            {
			   LuaDLL.lua_pushboolean(L,true);
            }

			return 1;
		}

		public static void Register(IntPtr L)
		{
			LuaDLL.lua_newtable(L);

			LuaDLL.lua_pushstdcallcfunction(L, SetGameObject);
			LuaDLL.lua_setfield(L, -2, "SetGameObject");

			LuaDLL.lua_pushstdcallcfunction(L, MoveOnPath);
			LuaDLL.lua_setfield(L, -2, "MoveOnPath"); 
			

			LuaDLL.lua_pushstdcallcfunction(L, get_isnil);
			LuaDLL.lua_setfield(L, -2, "get_isnil");

			LuaDLL.lua_pushstdcallcfunction(L, LuaStatic.removeGameObjectFrameCache);
			LuaDLL.lua_setfield(L, -2, "unbind");

			// The stack goes [methods], then [methods, copy], then back to [methods] once
			// mtCGCameraMove is stored. It then becomes [methods, meta] with meta.__index =
			// methods, and meta is stored as mtpCGCameraMove. The final pop leaves the stack as it
			// was on entry.
			LuaDLL.lua_pushvalue(L, -1);/* dup methods table */
			LuaDLL.lua_setglobal(L, "mtCGCameraMove");
			LuaDLL.lua_newtable(L);/* create metatable for class members */
			LuaDLL.lua_pushvalue(L, -2);
			LuaDLL.lua_setfield(L, -2, "__index");
			LuaDLL.lua_setglobal(L, "mtpCGCameraMove");
			LuaDLL.lua_pop(L, 1);
		}

		public static void SetMtLink(IntPtr L)
		{

			LuaDLL.lua_getglobal(L, "mtCGCameraMove");
			LuaDLL.lua_getglobal(L, "mtpMonoBehaviour");
			LuaDLL.lua_setmetatable(L, -2);

			LuaDLL.lua_newtable(L);
			LuaDLL.lua_pushstring(L, "CGCameraMove");
			LuaDLL.lua_setfield(L, -2, "name");

			LuaDLL.lua_pushstdcallcfunction(L, LuaStatic.GameObjectGC);
			LuaDLL.lua_setfield(L, -2, "__gc");

			LuaDLL.lua_newtable(L);

			// With the stack at [methods, info, meta, createcstable], each pushvalue(-4) reaches
			// one table deeper as the stack grows, so the call is createcstable(methods, info,
			// meta). After that, meta becomes the metatable of info, which is published as
			// CGCameraMove.
			LuaDLL.lua_getglobal(L, "createcstable");
			LuaDLL.lua_pushvalue(L, -4);
			LuaDLL.lua_pushvalue(L, -4);
			LuaDLL.lua_pushvalue(L, -4);
			LuaDLL.lua_pcall(L, 3, 0, 0);
			LuaDLL.lua_setmetatable(L, -2);

			LuaDLL.lua_setglobal(L, "CGCameraMove");
			LuaDLL.lua_pop(L, 1);
		}
	}
}
