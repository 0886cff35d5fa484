/*
 * Exposes an ECMallCatalog's Name and ItemList to Lua as paired get_/set_ functions that take the
 * wrapped object as their first argument. Register builds the method table and must run before
 * SetMtLink, which reads the global mtECMallCatalog it creates. ItemList crosses the boundary by
 * copy: the getter builds a new 1-based Lua table and the setter replaces the C# list with a new
 * one.
 */
namespace LuaInterface
{
	using System;
	using System.Collections.Generic;

	public class LuaECMallCatalog
	{
		#region lua exports
		/// <summary>
		/// Holds the same dictionary instance as LuaStatic.objs, so every binding class that
		/// assigns it shares one object registry.
		/// </summary>
		public readonly static System.Collections.Generic.Dictionary<long, object> objs = LuaStatic.objs;

		[MonoPInvokeCallback(typeof(LuaCSFunction))]
		static public int get_Name(IntPtr L)
		{
			// The object comes from stack slot 1, and a missing or wrongly typed object reports a
			// traceback and raises a Lua error before any member is touched.
			var obj = Funcs.GetObj(L, 1) as ECMallCatalog;
			if (obj == null)
			{
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			LuaDLL.lua_pushstring(L, obj.Name);
			return 1;
		}

		[MonoPInvokeCallback(typeof(LuaCSFunction))]
		static public int set_Name(IntPtr L)
		{
			var obj = Funcs.GetObj(L, 1) as ECMallCatalog;
			if (obj == null)
			{
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			obj.Name = LuaDLL.lua_tostring(L, 2);
			return 0;
		}

		[MonoPInvokeCallback(typeof(LuaCSFunction))]
		static public int get_ItemList(IntPtr L)
		{
			var obj = Funcs.GetObj(L, 1) as ECMallCatalog;
			if (obj == null)
			{
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			// Counts pushed items so Lua keys start at 1, as Lua sequences expect.
			var i = 0;
			//PushList
			LuaDLL.lua_newtable(L);

			foreach (var v in obj.ItemList)
			{
				if (v == null)
				{
					LuaStatic.addGameObject2Lua(L, null, string.Empty);
				}
				else
				{
					LuaStatic.addGameObject2Lua(L, v, "ECMallCatalogItem");
				}
				++i;
				LuaDLL.lua_pushnumber(L, i);
				// For the first item the stack is [table, item, 1], and insert makes it [table, 1,
				// item], so settable stores table[1] = item and pops both.
				LuaDLL.lua_insert(L, -2);
				LuaDLL.lua_settable(L, -3);
			}

			return 1;
		}

		[MonoPInvokeCallback(typeof(LuaCSFunction))]
		static public int set_ItemList(IntPtr L)
		{
			var obj = Funcs.GetObj(L, 1) as ECMallCatalog;
			if (obj == null)
			{
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			//lua table to Set
			obj.ItemList = new List<ECMallCatalogItem>();
			for (int n = LuaDLL.lua_objlen(L, 2), i = 0; i < n; ++i)
			{
				ECMallCatalogItem v = null;
				// Index -2 is the argument table only while the stack holds exactly the object and
				// the table, since each pass pushes one key and pops one value.
				LuaDLL.lua_pushinteger(L, i + 1);
				LuaDLL.lua_gettable(L, -2);
				// A nil element is kept as a null entry, so list positions match the Lua indices.
				if (!LuaDLL.lua_isnil(L, -1))
				{
					// A non-nil element of another type makes this cast throw
					// InvalidCastException.
					v = (ECMallCatalogItem)Funcs.GetObj(L, -1);
				}
				else
				{
					v = null;
				}
				LuaDLL.lua_pop(L, 1);
				obj.ItemList.Add(v);
			}
			return 0;
		}
		
		public static void Register(IntPtr L)
		{
			// Builds the method table, publishes it as mtECMallCatalog, then wraps it as __index
			// of the mtpECMallCatalog table.
			LuaDLL.lua_newtable(L);
			LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(get_Name));
			LuaDLL.lua_setfield(L, -2, "get_Name");
			LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(set_Name));
			LuaDLL.lua_setfield(L, -2, "set_Name");
			LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(get_ItemList));
			LuaDLL.lua_setfield(L, -2, "get_ItemList");
			LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(set_ItemList));
			LuaDLL.lua_setfield(L, -2, "set_ItemList");
			LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(LuaStatic.removeGameObjectFrameCache));
			LuaDLL.lua_setfield(L, -2, "unbind");
			LuaDLL.lua_pushvalue(L, -1);
			LuaDLL.lua_setglobal(L, "mtECMallCatalog");
			LuaDLL.lua_newtable(L);
			LuaDLL.lua_pushvalue(L, -2);
			LuaDLL.lua_setfield(L, -2, "__index");
			LuaDLL.lua_setglobal(L, "mtpECMallCatalog");

			// Pops the method table so the stack ends as it began.
			LuaDLL.lua_pop(L, 1);
		}

		public static void SetMtLink(IntPtr L)
		{
			LuaDLL.lua_getglobal(L, "mtECMallCatalog");
			LuaDLL.lua_newtable(L);
			LuaDLL.lua_pushstring(L, "ECMallCatalog");
			LuaDLL.lua_setfield(L, -2, "name");
			LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(LuaStatic.GameObjectGC));
			LuaDLL.lua_setfield(L, -2, "__gc");
			LuaDLL.lua_newtable(L);

			LuaDLL.lua_getglobal(L, "createcstable");
			// The stack is [mt, meta, cls, createcstable], so each push at -4 copies mt, then
			// meta, then cls as the three arguments.
			LuaDLL.lua_pushvalue(L, -4);
			LuaDLL.lua_pushvalue(L, -4);
			LuaDLL.lua_pushvalue(L, -4);
			LuaDLL.lua_pcall(L, 3, 0, 0);

			// Pops cls and makes it the metatable of meta, leaving meta to be published as the
			// global ECMallCatalog.
			LuaDLL.lua_setmetatable(L, -2);
			LuaDLL.lua_setglobal(L, "ECMallCatalog");
			LuaDLL.lua_pop(L, 1);
		}
		#endregion

		#region custom exports

		#endregion
	} // class LuaECMallCatalog
}//namespace LuaInterface
