/*
 * Exposes NGUIMath.CalculateRelativeWidgetBounds to Lua through a stack-based wrapper and builds
 * the Lua tables that carry it. Register must run before SetMtLink, because SetMtLink reads the
 * global mtNGUIMath that Register creates.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using LuaInterface;

namespace LuaInterface
{
	public class LuaNGUIMath
	{
		public static readonly Dictionary<long, object> objs = LuaStatic.objs;
		[MonoPInvokeCallback(typeof(LuaCSFunction))]
		public static int CalculateRelativeWidgetBounds2t1b(IntPtr L)
		{
			Transform t = null;
			if (!LuaDLL.lua_isnil(L, 1))
			{
				t = (Transform)Funcs.GetObj(L, 1);
			}
			else
			{
				t = null;
			}
			Transform parent = null;
			if (!LuaDLL.lua_isnil(L, 2))
			{
				parent = (Transform)Funcs.GetObj(L, 2);
			}
			else
			{
				parent = null;
			}
			bool considerInactive = false;
			considerInactive = LuaDLL.lua_toboolean(L, 3);
			object s_tmp = NGUIMath.CalculateRelativeWidgetBounds(t, parent, considerInactive);
			string name_tmp = s_tmp.GetType().Name;
			// lua_isstring is also true for numbers, so a numeric fourth argument becomes the
			// name.
			if (LuaDLL.lua_isstring(L, 4))
			{
				name_tmp = LuaDLL.lua_tostring(L, 4);
			}
			LuaStatic.addGameObject2Lua(L, s_tmp, name_tmp);
			return 1;
		}
		public static void Register(IntPtr L)
		{
			LuaDLL.lua_newtable(L);
			LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(CalculateRelativeWidgetBounds2t1b));
			LuaDLL.lua_setfield(L, -2, "CalculateRelativeWidgetBounds2t1b");
			LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(LuaStatic.removeGameObjectFrameCache));
			LuaDLL.lua_setfield(L, -2, "unbind");
			// A copy of the method table is stored as mtNGUIMath and also becomes the __index of
			// the new mtpNGUIMath table. The final pop leaves the stack as it was.
			LuaDLL.lua_pushvalue(L, -1);
			LuaDLL.lua_setglobal(L, "mtNGUIMath");
			LuaDLL.lua_newtable(L);
			LuaDLL.lua_pushvalue(L, -2);
			LuaDLL.lua_setfield(L, -2, "__index");
			LuaDLL.lua_setglobal(L, "mtpNGUIMath");
			LuaDLL.lua_pop(L, 1);
		}
		public static void SetMtLink(IntPtr L)
		{
			LuaDLL.lua_getglobal(L, "mtNGUIMath");
			LuaDLL.lua_newtable(L);
			LuaDLL.lua_pushstring(L, "NGUIMath");
			LuaDLL.lua_setfield(L, -2, "name");
			LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(LuaStatic.GameObjectGC));
			LuaDLL.lua_setfield(L, -2, "__gc");
			LuaDLL.lua_newtable(L);
			LuaDLL.lua_getglobal(L, "createcstable");
			// Each -4 reaches three slots down as the stack grows, so createcstable receives
			// mtNGUIMath, the name/__gc table and the empty table, in that order.
			LuaDLL.lua_pushvalue(L, -4);
			LuaDLL.lua_pushvalue(L, -4);
			LuaDLL.lua_pushvalue(L, -4);
			LuaDLL.lua_pcall(L, 3, 0, 0);
			// Pops the empty table and makes it the metatable of the name/__gc table. That table
			// is then stored as the global NGUIMath.
			LuaDLL.lua_setmetatable(L, -2);
			LuaDLL.lua_setglobal(L, "NGUIMath");
			LuaDLL.lua_pop(L, 1);
		}
	}
}
