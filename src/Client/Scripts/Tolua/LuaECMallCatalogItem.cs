/*
 * Binds ECMallCatalogItem's ID, ItemTID and ShowModel to Lua through getter and setter functions
 * that each expect the wrapped object in stack slot 1 and, for setters, the new value in slot 2.
 * Register fills a method table, publishes it as mtECMallCatalogItem and creates
 * mtpECMallCatalogItem with that table as __index. SetMtLink then looks up mtECMallCatalogItem, so
 * it only works after Register has run. The list getter in the catalog binding wraps each item
 * under the ECMallCatalogItem name.
 */
namespace LuaInterface
{
	using System;
	using System.Collections.Generic;

	public class LuaECMallCatalogItem
	{
		#region lua exports
		/// <summary>
		/// Aliases the registry shared with the other binding classes and adds no storage of its
		/// own.
		/// </summary>
		public readonly static System.Collections.Generic.Dictionary<long, object> objs = LuaStatic.objs;

		[MonoPInvokeCallback(typeof(LuaCSFunction))]
		static public int get_ID(IntPtr L)
		{
			// Each accessor repeats this null check, so a stale or foreign handle fails with a
			// traceback instead of a C# null dereference.
			var obj = Funcs.GetObj(L, 1) as ECMallCatalogItem;
			if (obj == null)
			{
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			// The getter pushes one value and returns 1 so Lua receives exactly one result.
			LuaDLL.lua_pushinteger(L, obj.ID);
			return 1;
		}

		[MonoPInvokeCallback(typeof(LuaCSFunction))]
		static public int set_ID(IntPtr L)
		{
			var obj = Funcs.GetObj(L, 1) as ECMallCatalogItem;
			if (obj == null)
			{
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			// Setters return 0 because they leave no results for Lua.
			obj.ID = LuaDLL.lua_tointeger(L, 2);
			return 0;
		}

		[MonoPInvokeCallback(typeof(LuaCSFunction))]
		static public int get_ItemTID(IntPtr L)
		{
			var obj = Funcs.GetObj(L, 1) as ECMallCatalogItem;
			if (obj == null)
			{
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			// ItemTID is pushed as a Lua integer, the same way as ID.
			LuaDLL.lua_pushinteger(L, obj.ItemTID);
			return 1;
		}

		[MonoPInvokeCallback(typeof(LuaCSFunction))]
		static public int set_ItemTID(IntPtr L)
		{
			var obj = Funcs.GetObj(L, 1) as ECMallCatalogItem;
			if (obj == null)
			{
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			obj.ItemTID = LuaDLL.lua_tointeger(L, 2);
			return 0;
		}

		[MonoPInvokeCallback(typeof(LuaCSFunction))]
		static public int get_ShowModel(IntPtr L)
		{
			var obj = Funcs.GetObj(L, 1) as ECMallCatalogItem;
			if (obj == null)
			{
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			// Pushes the C# boolean directly, so Lua sees true or false rather than a number.
			LuaDLL.lua_pushboolean(L, obj.ShowModel);
			return 1;
		}

		[MonoPInvokeCallback(typeof(LuaCSFunction))]
		static public int set_ShowModel(IntPtr L)
		{
			var obj = Funcs.GetObj(L, 1) as ECMallCatalogItem;
			if (obj == null)
			{
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			// Uses Lua truthiness, so nil or false clear the flag and any other value, including
			// 0, sets it.
			obj.ShowModel = LuaDLL.lua_toboolean(L, 2);
			return 0;
		}
		
		public static void Register(IntPtr L)
		{
			LuaDLL.lua_newtable(L);
			LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(get_ID));
			LuaDLL.lua_setfield(L, -2, "get_ID");
			LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(set_ID));
			LuaDLL.lua_setfield(L, -2, "set_ID");
			LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(get_ItemTID));
			LuaDLL.lua_setfield(L, -2, "get_ItemTID");
			LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(set_ItemTID));
			LuaDLL.lua_setfield(L, -2, "set_ItemTID");
			LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(get_ShowModel));
			LuaDLL.lua_setfield(L, -2, "get_ShowModel");
			LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(set_ShowModel));
			LuaDLL.lua_setfield(L, -2, "set_ShowModel");
			// Lua code calls unbind to release the object's cached entry through the shared
			// LuaStatic handler.
			LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(LuaStatic.removeGameObjectFrameCache));
			LuaDLL.lua_setfield(L, -2, "unbind");
			// Duplicates the method table so one copy becomes the global and the other stays on
			// the stack for the __index link.
			LuaDLL.lua_pushvalue(L, -1);
			LuaDLL.lua_setglobal(L, "mtECMallCatalogItem");
			LuaDLL.lua_newtable(L);
			LuaDLL.lua_pushvalue(L, -2);
			LuaDLL.lua_setfield(L, -2, "__index");
			LuaDLL.lua_setglobal(L, "mtpECMallCatalogItem");

			// Leaves the stack balanced after both globals are set.
			LuaDLL.lua_pop(L, 1);
		}

		public static void SetMtLink(IntPtr L)
		{
			LuaDLL.lua_getglobal(L, "mtECMallCatalogItem");
			LuaDLL.lua_newtable(L);
			LuaDLL.lua_pushstring(L, "ECMallCatalogItem");
			LuaDLL.lua_setfield(L, -2, "name");
			LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(LuaStatic.GameObjectGC));
			LuaDLL.lua_setfield(L, -2, "__gc");
			LuaDLL.lua_newtable(L);

			LuaDLL.lua_getglobal(L, "createcstable");
			// Passes copies of the method table, the metatable and the class table to
			// createcstable.
			LuaDLL.lua_pushvalue(L, -4);
			LuaDLL.lua_pushvalue(L, -4);
			LuaDLL.lua_pushvalue(L, -4);
			// Any error from the protected call is discarded because its status is not examined.
			LuaDLL.lua_pcall(L, 3, 0, 0);

			// The class table becomes the metatable of the table holding name and __gc.
			LuaDLL.lua_setmetatable(L, -2);
			LuaDLL.lua_setglobal(L, "ECMallCatalogItem");
			// Removes the method table that the opening getglobal pushed.
			LuaDLL.lua_pop(L, 1);
		}
		#endregion
	} // class LuaECMallCatalogItem
}//namespace LuaInterface
