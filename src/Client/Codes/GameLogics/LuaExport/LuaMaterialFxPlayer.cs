/*
 * Lets Lua scripts drive a MaterialFxPlayer. Each callback takes the instance from stack slot 1
 * and forwards the remaining arguments to the matching method. Register builds the method table
 * and publishes it as the global mtMaterialFxPlayer, plus a proxy mtpMaterialFxPlayer whose
 * __index points at that table. SetMtLink must run after Register, and after mtpMonoBehaviour
 * exists, to chain lookups to MonoBehaviour and build the global MaterialFxPlayer table.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

namespace LuaInterface
{
	public class LuaMaterialFxPlayer
	{
		/// <summary>
		/// The same dictionary instance as LuaStatic.objs, keyed by userdata address; get_isnil
		/// reads it.
		/// </summary>
		public static readonly Dictionary<long, object> objs = LuaStatic.objs;
		[MonoPInvokeCallback(typeof(LuaCSFunction))]
		
		public static int SetMaterialToOris(IntPtr L)
		{
			MaterialFxPlayer obj = Funcs.GetObj(L, 1) as MaterialFxPlayer;
			if (obj == null)
			{
				// A nil or non-MaterialFxPlayer self raises a Lua error carrying this traceback
				// text.
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			bool isToOri = false;
			// Only nil and false read as false, so an omitted argument also gives false.
			isToOri = LuaDLL.lua_toboolean(L, 2);
			obj.SetMaterialToOris(isToOri);
			return 0;
		}
		[MonoPInvokeCallback(typeof(LuaCSFunction))]
		public static int Play(IntPtr L)
		{
			MaterialFxPlayer obj = Funcs.GetObj(L, 1) as MaterialFxPlayer;
			if (obj == null)
			{
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			MaterialFxV2 fxData = null;
			// A nil or absent argument passes null; any other value must be a MaterialFxV2 or the
			// cast throws InvalidCastException.
			if (!LuaDLL.lua_isnil(L, 2))
			{
				fxData = (MaterialFxV2)Funcs.GetObj(L, 2);
			}
			else
			{
                fxData = null;
			}
			obj.Play(fxData);
			return 0;
		}
		[MonoPInvokeCallback(typeof(LuaCSFunction))]
		public static int Stop(IntPtr L)
		{
			MaterialFxPlayer obj = Funcs.GetObj(L, 1) as MaterialFxPlayer;
			if (obj == null)
			{
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
            MaterialFxV2 fxData = null;
			if (!LuaDLL.lua_isnil(L, 2))
			{
                fxData = (MaterialFxV2)Funcs.GetObj(L, 2);
			}
			else
			{
				fxData = null;
			}
			obj.Stop(fxData);
			return 0;
		}
		[MonoPInvokeCallback(typeof(LuaCSFunction))]
		public static int OnModelChanged(IntPtr L)
		{
			MaterialFxPlayer obj = Funcs.GetObj(L, 1) as MaterialFxPlayer;
			if (obj == null)
			{
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			obj.OnModelChanged();
			return 0;
		}
		[MonoPInvokeCallback(typeof(LuaCSFunction))]
		
		public static int get_isnil(IntPtr L)
		{
			IntPtr ptr = LuaDLL.lua_touserdata(L, 1);
			MaterialFxPlayer obj = null;
			object value2;
			// Reports nil both when the address is absent from objs and when its entry is null.
			if (objs.TryGetValue(ptr.ToInt64(),out value2))
			{
				obj = (MaterialFxPlayer)value2;
				LuaDLL.lua_pushboolean(L, obj == null);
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
			LuaDLL.lua_pushstdcallcfunction(L, SetMaterialToOris);
			LuaDLL.lua_setfield(L, -2, "SetMaterialToOris");
			LuaDLL.lua_pushstdcallcfunction(L, Play);
			LuaDLL.lua_setfield(L, -2, "Play");
			LuaDLL.lua_pushstdcallcfunction(L, Stop);
			LuaDLL.lua_setfield(L, -2, "Stop");
			LuaDLL.lua_pushstdcallcfunction(L, OnModelChanged);
			LuaDLL.lua_setfield(L, -2, "OnModelChanged");
			LuaDLL.lua_pushstdcallcfunction(L, get_isnil);
			LuaDLL.lua_setfield(L, -2, "get_isnil");
			LuaDLL.lua_pushstdcallcfunction(L, LuaStatic.removeGameObjectFrameCache);
			LuaDLL.lua_setfield(L, -2, "unbind");
			// A copy is published, so the original stays on the stack as the __index target and is
			// popped at the end.
			LuaDLL.lua_pushvalue(L, -1);
			LuaDLL.lua_setglobal(L, "mtMaterialFxPlayer");
			LuaDLL.lua_newtable(L);
			LuaDLL.lua_pushvalue(L, -2);
			LuaDLL.lua_setfield(L, -2, "__index");
			LuaDLL.lua_setglobal(L, "mtpMaterialFxPlayer");
			LuaDLL.lua_pop(L, 1);
		}
		public static void SetMtLink(IntPtr L)
		{
			LuaDLL.lua_getglobal(L, "mtMaterialFxPlayer");
			LuaDLL.lua_getglobal(L, "mtpMonoBehaviour");
			// Methods missing here fall through to mtpMonoBehaviour.
			LuaDLL.lua_setmetatable(L, -2);
			LuaDLL.lua_newtable(L);
			LuaDLL.lua_pushstring(L, "MaterialFxPlayer");
			LuaDLL.lua_setfield(L, -2, "name");
			LuaDLL.lua_pushstdcallcfunction(L, LuaStatic.GameObjectGC);
			LuaDLL.lua_setfield(L, -2, "__gc");
			LuaDLL.lua_newtable(L);
			LuaDLL.lua_getglobal(L, "createcstable");
			// Each -4 reaches one slot deeper as the stack grows, passing the method table, the
			// name/__gc table and the new table to createcstable.
			LuaDLL.lua_pushvalue(L, -4);
			LuaDLL.lua_pushvalue(L, -4);
			LuaDLL.lua_pushvalue(L, -4);
			LuaDLL.lua_pcall(L, 3, 0, 0);
			// Makes the createcstable table the metatable of the name/__gc table, which becomes
			// the global MaterialFxPlayer.
			LuaDLL.lua_setmetatable(L, -2);
			LuaDLL.lua_setglobal(L, "MaterialFxPlayer");
			LuaDLL.lua_pop(L, 1);
		}
	}
}
