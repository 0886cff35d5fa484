/*
 * Exposes six ID-classification checks from ID_FILTER to Lua as callbacks that each read one
 * numeric argument and push one boolean. Register collects these, plus an "unbind" entry, into a
 * table published as global mtID_FILTER, and a second table whose __index is that table as
 * mtpID_FILTER. SetMtLink looks up mtID_FILTER by name, so it needs Register to have run first; it
 * passes three tables to the Lua function createcstable and stores one of them as global
 * ID_FILTER.
 */
namespace LuaInterface
{
public class LuaID_FILTER
{
    /// <summary>
    /// Refers to the same dictionary instance as LuaStatic.objs, so entries added through either
    /// name are shared.
    /// </summary>
    public static readonly System.Collections.Generic.Dictionary<long, object> objs = LuaStatic.objs;

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int ISPLAYERID(System.IntPtr L)
	{
		double a = 0;
		// A non-numeric argument converts to 0 under the Lua C API.
		a = LuaDLL.lua_tonumber(L, 1);
		bool o = ID_FILTER.ISPLAYERID(a);
		LuaDLL.lua_pushboolean(L, o);
		// Tells Lua that one result, the pushed boolean, is on the stack.
		return 1;
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int ISNPCID(System.IntPtr L)
	{
		double a = 0;
		a = LuaDLL.lua_tonumber(L, 1);
		bool o = ID_FILTER.ISNPCID(a);
		LuaDLL.lua_pushboolean(L, o);
		return 1;
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int ISMATTERID(System.IntPtr L)
	{
		double a = 0;
		a = LuaDLL.lua_tonumber(L, 1);
		bool o = ID_FILTER.ISMATTERID(a);
		LuaDLL.lua_pushboolean(L, o);
		return 1;
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int ISSUBOBJECTID(System.IntPtr L)
	{
		double a = 0;
		a = LuaDLL.lua_tonumber(L, 1);
		bool o = ID_FILTER.ISSUBOBJECTID(a);
		LuaDLL.lua_pushboolean(L, o);
		return 1;
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int ISDYNBLDID(System.IntPtr L)
	{
		double a = 0;
		a = LuaDLL.lua_tonumber(L, 1);
		bool o = ID_FILTER.ISDYNBLDID(a);
		LuaDLL.lua_pushboolean(L, o);
		return 1;
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int ISMODELPROXYRENDERMODEL(System.IntPtr L)
	{
		double a = 0;
		a = LuaDLL.lua_tonumber(L, 1);
		bool o = ID_FILTER.ISMODELPROXYRENDERMODEL(a);
		LuaDLL.lua_pushboolean(L, o);
		return 1;
	}
	static public void Register(System.IntPtr L)
	{
		LuaDLL.lua_newtable(L);
		LuaDLL.lua_pushstdcallcfunction(L, ISPLAYERID);
		LuaDLL.lua_setfield(L, -2, "ISPLAYERID");
		
		LuaDLL.lua_pushstdcallcfunction(L, ISNPCID);
		LuaDLL.lua_setfield(L, -2, "ISNPCID");
		
		LuaDLL.lua_pushstdcallcfunction(L, ISMATTERID);
		LuaDLL.lua_setfield(L, -2, "ISMATTERID");
		
		LuaDLL.lua_pushstdcallcfunction(L, ISSUBOBJECTID);
		LuaDLL.lua_setfield(L, -2, "ISSUBOBJECTID");
		
		LuaDLL.lua_pushstdcallcfunction(L, ISDYNBLDID);
		LuaDLL.lua_setfield(L, -2, "ISDYNBLDID");
		
		LuaDLL.lua_pushstdcallcfunction(L, ISMODELPROXYRENDERMODEL);
		LuaDLL.lua_setfield(L, -2, "ISMODELPROXYRENDERMODEL");
		
		LuaDLL.lua_pushstdcallcfunction(L, LuaStatic.removeGameObjectFrameCache);
		LuaDLL.lua_setfield(L, -2, "unbind");
		// The copy is popped by setglobal, which keeps the method table on the stack so it can
		// become the proxy table's __index below.
		LuaDLL.lua_pushvalue(L, -1);
		LuaDLL.lua_setglobal(L, "mtID_FILTER");
		LuaDLL.lua_newtable(L);
		LuaDLL.lua_pushvalue(L, -2);
		LuaDLL.lua_setfield(L, -2, "__index");
		LuaDLL.lua_setglobal(L, "mtpID_FILTER");
		// Pops the method table, leaving the stack as it was on entry.
		LuaDLL.lua_pop(L, 1);
	}
	
	static public void SetMtLink(System.IntPtr L)
	{
		LuaDLL.lua_getglobal(L, "mtID_FILTER");
		LuaDLL.lua_newtable(L);
		LuaDLL.lua_pushstring(L, "ID_FILTER");
		LuaDLL.lua_setfield(L, -2, "name");
		LuaDLL.lua_pushstdcallcfunction(L, LuaStatic.GameObjectGC);
		LuaDLL.lua_setfield(L, -2, "__gc");
		LuaDLL.lua_newtable(L);
		
		LuaDLL.lua_getglobal(L, "createcstable");
		// Each push grows the stack by one, so repeating -4 passes mtID_FILTER, then the named
		// table, then the empty table.
		LuaDLL.lua_pushvalue(L, -4);
		LuaDLL.lua_pushvalue(L, -4);
		LuaDLL.lua_pushvalue(L, -4);
		LuaDLL.lua_pcall(L, 3, 0, 0);
		// Pops the third table and makes it the named table's metatable. setglobal then stores the
		// named table as ID_FILTER, and the final pop removes mtID_FILTER.
		LuaDLL.lua_setmetatable(L, -2);
		LuaDLL.lua_setglobal(L, "ID_FILTER");
		LuaDLL.lua_pop(L,1);
	}
}
}
