/*
 * Binds AnimEvent to Lua with an isnil check and SetMsgTable, which hands two Lua tables to the
 * component as registry references. Register must run before SetMtLink, which reads mtAnimEvent,
 * chains it to mtpMonoBehaviour and creates the global AnimEvent table. Objects are looked up by
 * userdata address in the shared objs dictionary.
 */
using System;
using LuaInterface;

namespace LuaInterface
{
public class LuaAnimEvent
{
    public static readonly System.Collections.Generic.Dictionary<long, object> objs = LuaStatic.objs;

    /// <summary>
    /// Returns true when the userdata is unknown to objs; otherwise it returns whether the stored
    /// AnimEvent compares equal to null.
    /// </summary>
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
	public static int get_isnil(IntPtr L)
	{
		IntPtr ptr = LuaDLL.lua_touserdata(L, 1);

		AnimEvent obj = null;
		object o = null;
		if (objs.TryGetValue(ptr.ToInt64(), out o)) {
			obj = (AnimEvent)o;
			LuaDLL.lua_pushboolean(L, obj == null);
		}
		else
			LuaDLL.lua_pushboolean(L, true);
		return 1;
	}

	public static void Register(IntPtr L)
	{
		LuaDLL.lua_newtable(L);
		LuaDLL.lua_pushstdcallcfunction(L, get_isnil);
		LuaDLL.lua_setfield(L, -2, "get_isnil");
		LuaDLL.lua_pushstdcallcfunction(L, LuaStatic.removeGameObjectFrameCache);
		LuaDLL.lua_setfield(L, -2, "unbind");
		LuaDLL.lua_pushstdcallcfunction(L, SetMsgTable);
		LuaDLL.lua_setfield(L, -2, "SetMsgTable");
		LuaDLL.lua_pushvalue(L, -1);
		LuaDLL.lua_setglobal(L, "mtAnimEvent");
		LuaDLL.lua_newtable(L);
		LuaDLL.lua_pushvalue(L, -2);
		LuaDLL.lua_setfield(L, -2, "__index");
		LuaDLL.lua_setglobal(L, "mtpAnimEvent");
		LuaDLL.lua_pop(L, 1);
	}

	public static void SetMtLink(IntPtr L)
	{
		LuaDLL.lua_getglobal(L, "mtAnimEvent");
		LuaDLL.lua_getglobal(L, "mtpMonoBehaviour");
		LuaDLL.lua_setmetatable(L, -2);
		LuaDLL.lua_newtable(L);
		LuaDLL.lua_pushstring(L, "AnimEvent");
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
		LuaDLL.lua_setglobal(L, "AnimEvent");
		LuaDLL.lua_pop(L, 1);
	}

	/// <summary>
	/// Lua SetMsgTable(event, msgTable, instance) requires arguments 2 and 3 to be tables, and
	/// otherwise raises a Lua error naming the bad position. Any .NET exception, such as a failed
	/// cast of the stored object, is turned into a Lua error carrying the exception's text.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	public static int SetMsgTable(IntPtr L)
	{
		string error = "";
		try{
			IntPtr ptr = LuaDLL.lua_touserdata(L, 1);

			AnimEvent objRef = null;
			object o = null;
			if (objs.TryGetValue(ptr.ToInt64(), out o)) {
				objRef = (AnimEvent)o;
			} else {
				LuaStatic.traceback(L, "Lua traceback:");
				LuaDLL.lua_error(L);
				return 1;
			}

			if (!LuaDLL.lua_istable(L, 2)) {
				LuaStatic.traceback(L, "SetMsgTable #2 must be a table");
				LuaDLL.lua_error(L);
				return 1;
			}
			if (!LuaDLL.lua_istable(L, 3)) {
				LuaStatic.traceback(L, "SetMsgTable #3 must be a table");
				LuaDLL.lua_error(L);
				return 1;
			}
			// luaL_ref pops the copied table and returns an integer key into the registry, so the
			// copies keep the original arguments in place. Each reference keeps its table alive
			// until it is released with luaL_unref.
			LuaDLL.lua_pushvalue(L, 2);
			int msgTableRef = LuaDLL.luaL_ref(L, LuaIndexes.LUA_REGISTRYINDEX);
			LuaDLL.lua_pushvalue(L, 3);
			int instanceRef = LuaDLL.luaL_ref(L, LuaIndexes.LUA_REGISTRYINDEX);

			objRef.SetMsgTable(msgTableRef, instanceRef);
			return 0;
		}catch(Exception ex){
			error = ex.ToString();
		}
		LuaStatic.traceback(L, error);
		LuaDLL.lua_error(L);
		return 1;
	}
}
}
