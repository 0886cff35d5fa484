/*
 * Exposes the ShowQuitTips component's ShowQuitHint method to Lua in the same way as the other
 * bindings. Register builds the method table mtShowQuitTips and its __index wrapper
 * mtpShowQuitTips, and SetMtLink, run afterwards, chains that table to mtpMonoBehaviour and
 * publishes the global ShowQuitTips table.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using LuaInterface;

namespace LuaInterface
{

public class LuaShowQuitTips {
	
	static public  readonly Dictionary<Int64, object> objs = LuaStatic.objs;
	//void ShowQuitHint()
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static public int ShowQuitHint(IntPtr L)
	{
		// Slot 1 must resolve to a ShowQuitTips component; anything else, including a missing
		// object, raises a Lua error.
		ShowQuitTips self = Funcs.GetObj(L, 1) as ShowQuitTips;
		if (self == null)
		{
			LuaStatic.traceback(L, "nullobj call");
			LuaDLL.lua_error(L);
			return 1;
		}
		self.ShowQuitHint();
		// Returns 0 because ShowQuitHint produces no result.
		return 0;
	}


	//bool get_isnil(ShowQuitTips self)
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static public int get_isnil(IntPtr L)
	{
		IntPtr par1 = LuaDLL.lua_touserdata(L, 1);
		ShowQuitTips self = null;
		object obj = null;
		
		// An unknown handle reports true, and so does a destroyed component under
		// UnityEngine.Object equality.
		if (objs.TryGetValue(par1.ToInt64(), out obj))
		{
			self = (ShowQuitTips)obj;
			LuaDLL.lua_pushboolean(L, self == null);
		}
		else
		{
			LuaDLL.lua_pushboolean(L, true);
		}
		return 1;
	}
	
	
	static public void Register(IntPtr L)
	{
		LuaDLL.lua_newtable(L);
		LuaDLL.lua_pushstdcallcfunction(L, ShowQuitHint);
		LuaDLL.lua_setfield(L, -2, "ShowQuitHint");
		LuaDLL.lua_pushstdcallcfunction(L, get_isnil);
		LuaDLL.lua_setfield(L, -2, "get_isnil");
		LuaDLL.lua_pushstdcallcfunction(L, LuaStatic.removeGameObjectFrameCache);
		LuaDLL.lua_setfield(L, -2, "unbind");
		LuaDLL.lua_pushvalue(L, -1);
		LuaDLL.lua_setglobal(L, "mtShowQuitTips");
		LuaDLL.lua_newtable(L);
		LuaDLL.lua_pushvalue(L, -2);
		LuaDLL.lua_setfield(L, -2, "__index");
		LuaDLL.lua_setglobal(L, "mtpShowQuitTips");
		LuaDLL.lua_pop(L, 1);
	}

	static public void SetMtLink(IntPtr L)
	{
		LuaDLL.lua_getglobal(L, "mtShowQuitTips");
		// The parent here is mtpMonoBehaviour, so names missing from mtShowQuitTips are resolved
		// through it.
		LuaDLL.lua_getglobal(L, "mtpMonoBehaviour");
		LuaDLL.lua_setmetatable(L, -2);


		LuaDLL.lua_newtable(L);
		LuaDLL.lua_pushstring(L, "ShowQuitTips");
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
		LuaDLL.lua_setglobal(L, "ShowQuitTips");

		LuaDLL.lua_pop(L, 1);
	}
}

}
