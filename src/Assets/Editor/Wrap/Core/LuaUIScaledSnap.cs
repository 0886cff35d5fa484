/*
 * Bridges UIScaledSnap to Lua with the same stack-based callback pattern: getters and setters for
 * container and runOnlyOnce, a Reposition call, and get_isnil. Register stores the callback table
 * as global mtUIScaledSnap, with a proxy mtpUIScaledSnap. SetMtLink must run after Register, once
 * mtpMonoBehaviour exists. It gives that table the metatable mtpMonoBehaviour and publishes the
 * global UIScaledSnap.
 */
namespace LuaInterface
{
	using System;
	using System.Collections.Generic;
	public class LuaUIScaledSnap
	{
        
		public LuaUIScaledSnap()
		{
		}
		public static readonly Dictionary<long, System.Object> objs = LuaStatic.objs;
		[MonoPInvokeCallback(typeof(LuaCSFunction))]
		public static int get_container(IntPtr L)
		{
			// The as-cast turns both a missing object and a wrong type at index 1 into null, which
			// raises a Lua error below.
			UIScaledSnap self=Funcs.GetObj(L,1) as UIScaledSnap;
			if (self == null)
			{
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			UnityEngine.GameObject ret = self.container;
			// A null container is still pushed through addGameObject2Lua, with an empty type name,
			// so the returned count of 1 covers both branches.
			if (ret == null)
			{
				LuaStatic.addGameObject2Lua(L, null, string.Empty);
			}
			else
			{
				LuaStatic.addGameObject2Lua(L, ret, "GameObject");
			}
			return 1;
		}
		[MonoPInvokeCallback(typeof(LuaCSFunction))]
		public static int set_container(IntPtr L)
		{
			UIScaledSnap self=Funcs.GetObj(L,1) as UIScaledSnap;
			if (self == null)
			{
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			// nil clears the container; any other value is cast directly to GameObject, which
			// throws InvalidCastException for other object types.
			if (!LuaDLL.lua_isnil(L, 2) )
			{
				self.container=(UnityEngine.GameObject)Funcs.GetObj(L, 2);
			}else
			{
				self.container=null;
			}
			return 0;
		}
		[MonoPInvokeCallback(typeof(LuaCSFunction))]
		public static int get_runOnlyOnce(IntPtr L)
		{
			UIScaledSnap self=Funcs.GetObj(L,1) as UIScaledSnap;
			if (self == null)
			{
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			bool ret = self.runOnlyOnce;
			LuaDLL.lua_pushboolean(L, ret);
			return 1;
		}
		[MonoPInvokeCallback(typeof(LuaCSFunction))]
		public static int set_runOnlyOnce(IntPtr L)
		{
			UIScaledSnap self=Funcs.GetObj(L,1) as UIScaledSnap;
			if (self == null)
			{
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			self.runOnlyOnce=LuaDLL.lua_toboolean(L, 2);
			return 0;
		}
		[MonoPInvokeCallback(typeof(LuaCSFunction))]
		public static int Reposition(IntPtr L)
		{
			UIScaledSnap self=Funcs.GetObj(L,1) as UIScaledSnap;
			if (self == null)
			{
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			// Reposition pushes nothing, so 0 results are returned to Lua.
			self.Reposition();
			return 0;
		}
		[MonoPInvokeCallback(typeof(LuaCSFunction))]
		public static int get_isnil(System.IntPtr L)
		{
			System.IntPtr v=LuaDLL.lua_touserdata(L,1);
			UIScaledSnap ret=null;
			System.Object value = null;
			// Pushes true unless the userdata address at index 1 is a key in the shared objs
			// dictionary whose value is a non-null UIScaledSnap.
			if(objs.TryGetValue(v.ToInt64(),out value))
			{
				ret=(UIScaledSnap)value;
				LuaDLL.lua_pushboolean(L, ret == null);
			}
			else
			{
				LuaDLL.lua_pushboolean(L, true);
			}
			return 1;
		}
		public static void Register(System.IntPtr L)
		{
			// Leaves the stack as on entry: method table T becomes global mtUIScaledSnap, a new
			// table with __index = T becomes mtpUIScaledSnap, and T is popped.
			LuaDLL.lua_newtable(L);
			LuaDLL.lua_pushstdcallcfunction(L, get_container);
			LuaDLL.lua_setfield(L, -2, "get_container");
			LuaDLL.lua_pushstdcallcfunction(L, set_container);
			LuaDLL.lua_setfield(L, -2, "set_container");
			LuaDLL.lua_pushstdcallcfunction(L, get_runOnlyOnce);
			LuaDLL.lua_setfield(L, -2, "get_runOnlyOnce");
			LuaDLL.lua_pushstdcallcfunction(L, set_runOnlyOnce);
			LuaDLL.lua_setfield(L, -2, "set_runOnlyOnce");
			LuaDLL.lua_pushstdcallcfunction(L, Reposition);
			LuaDLL.lua_setfield(L, -2, "Reposition");
			LuaDLL.lua_pushstdcallcfunction(L, get_isnil);
			LuaDLL.lua_setfield(L, -2, "get_isnil");
			LuaDLL.lua_pushstdcallcfunction(L, LuaStatic.removeGameObjectFrameCache);
			LuaDLL.lua_setfield(L, -2, "unbind");
			LuaDLL.lua_pushvalue (L, -1);
			LuaDLL.lua_setglobal(L, "mtUIScaledSnap");
			LuaDLL.lua_newtable(L);
			LuaDLL.lua_pushvalue (L, -2);
			LuaDLL.lua_setfield(L, -2, "__index");
			LuaDLL.lua_setglobal(L, "mtpUIScaledSnap");
			LuaDLL.lua_pop(L, 1);
		}
		public static void SetMtLink(System.IntPtr L)
		{
			// Same stack steps as the UIRoot version. T gets mtpMonoBehaviour as its metatable. A
			// new table named "UIScaledSnap" with a __gc handler goes to createcstable together
			// with T and a fresh table, and is then published as global UIScaledSnap.
			LuaDLL.lua_getglobal(L, "mtUIScaledSnap");
			LuaDLL.lua_getglobal(L, "mtpMonoBehaviour");
			LuaDLL.lua_setmetatable(L, -2);
			LuaDLL.lua_newtable(L);
			LuaDLL.lua_pushstring(L, "UIScaledSnap");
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
			LuaDLL.lua_setglobal(L, "UIScaledSnap");
			LuaDLL.lua_pop(L, 1);
		}
	}
}
