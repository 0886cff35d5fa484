/*
 * Exposes ECMall to Lua in the same pattern as the session binding. Register fills a method table,
 * publishes it as mtECMall and sets it as the __index of mtpECMall. SetMtLink, run after Register,
 * builds the global ECMall. Instance callbacks take the mall at stack index 1 and raise a Lua
 * error when it is not an ECMall, while Create needs no self and wraps a new ECMall. Returned
 * objects go through LuaStatic.addGameObject2Lua, and booleans are pushed directly.
 */
namespace LuaInterface
{
	using System;
	using System.Collections.Generic;

	public class LuaECMall
	{
		#region lua exports
		public readonly static System.Collections.Generic.Dictionary<long, object> objs = LuaStatic.objs;

		[MonoPInvokeCallback(typeof(LuaCSFunction))]
		static public int GetItem(IntPtr L)
		{
			var obj = Funcs.GetObj(L, 1) as ECMall;
			if (obj == null)
			{
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			int arg0 = 0;
			arg0 = LuaDLL.lua_tointeger(L, 2);
			var ret = obj.GetItem(arg0);
			// The class name defaults to the returned object's runtime type. A string at slot 3
			// overrides it, and so does a number, since lua_isstring accepts numbers. A null
			// result is pushed with an empty name.
			var className = (ret == null) ? string.Empty : ret.GetType().Name;
			if (LuaDLL.lua_isstring(L, 3))
			{
				className = LuaDLL.lua_tostring(L, 3);
			}
			if (ret == null)
			{
				LuaStatic.addGameObject2Lua(L, null, string.Empty);
			}
			else
			{
				LuaStatic.addGameObject2Lua(L, ret, className);
			}
			return 1;
		}

		[MonoPInvokeCallback(typeof(LuaCSFunction))]
		static public int FindItemByTid(IntPtr L)
		{
			var obj = Funcs.GetObj(L, 1) as ECMall;
			if (obj == null)
			{
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			int arg0 = 0;
			arg0 = LuaDLL.lua_tointeger(L, 2);
			// Follows the same wrap-and-name rules as GetItem, with the integer at slot 2 as the
			// lookup key.
			var ret = obj.FindItemByTid(arg0);
			var className = (ret == null) ? string.Empty : ret.GetType().Name;
			if (LuaDLL.lua_isstring(L, 3))
			{
				className = LuaDLL.lua_tostring(L, 3);
			}
			if (ret == null)
			{
				LuaStatic.addGameObject2Lua(L, null, string.Empty);
			}
			else
			{
				LuaStatic.addGameObject2Lua(L, ret, className);
			}
			return 1;
		}

		[MonoPInvokeCallback(typeof(LuaCSFunction))]
		static public int GetCatalogList(IntPtr L)
		{
			var obj = Funcs.GetObj(L, 1) as ECMall;
			if (obj == null)
			{
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			var ret = obj.GetCatalogList();
			var i = 0;
			//PushVarList
			LuaDLL.lua_newtable(L);
			// Fills a 1-based array. For the first element the stack goes from [table, obj] to
			// [table, obj, 1], lua_insert makes it [table, 1, obj], and lua_settable at -3 stores
			// table[1] = obj and pops both. Null entries still take an index.
			foreach (var obj2 in ret)
			{
				if (obj2 == null)
				{
					LuaStatic.addGameObject2Lua(L, null, string.Empty);
				}
				else
				{
					// Every element is wrapped under the fixed class name ECMallCatalog, not its
					// runtime type.
					LuaStatic.addGameObject2Lua(L, obj2, "ECMallCatalog");
				}
				++i;
				LuaDLL.lua_pushnumber(L, i);
				LuaDLL.lua_insert(L, -2);
				LuaDLL.lua_settable(L, -3);
			}

			return 1;
		}

		[MonoPInvokeCallback(typeof(LuaCSFunction))]
		static public int LoadMallData(IntPtr L)
		{
			var obj = Funcs.GetObj(L, 1) as ECMall;
			if (obj == null)
			{
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			var ret = obj.LoadMallData();
			LuaDLL.lua_pushboolean(L, ret);
			return 1;
		}

		[MonoPInvokeCallback(typeof(LuaCSFunction))]
		static public int Init(IntPtr L)
		{
			var obj = Funcs.GetObj(L, 1) as ECMall;
			if (obj == null)
			{
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			var ret = obj.Init();
			LuaDLL.lua_pushboolean(L, ret);
			return 1;
		}
		
		public static void Register(IntPtr L)
		{
			LuaDLL.lua_newtable(L);
			LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(GetItem));
			LuaDLL.lua_setfield(L, -2, "GetItem");
			LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(FindItemByTid));
			LuaDLL.lua_setfield(L, -2, "FindItemByTid");
			LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(GetCatalogList));
			LuaDLL.lua_setfield(L, -2, "GetCatalogList");
			LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(LoadMallData));
			LuaDLL.lua_setfield(L, -2, "LoadMallData");
			LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(Init));
			LuaDLL.lua_setfield(L, -2, "Init");
			
			LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(LuaStatic.removeGameObjectFrameCache));
			LuaDLL.lua_setfield(L, -2, "unbind");
			// Create is registered alongside the instance callbacks even though it reads no self
			// argument.
			LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(Create));
			LuaDLL.lua_setfield(L, -2, "Create");
			LuaDLL.lua_pushvalue(L, -1);
			LuaDLL.lua_setglobal(L, "mtECMall");
			LuaDLL.lua_newtable(L);
			LuaDLL.lua_pushvalue(L, -2);
			LuaDLL.lua_setfield(L, -2, "__index");
			LuaDLL.lua_setglobal(L, "mtpECMall");

			LuaDLL.lua_pop(L, 1);
		}

		/// <summary>
		/// Uses the same stack layout as the session binding. After createcstable runs, the third
		/// table becomes the metatable of the name/__gc table, which is stored as the global
		/// ECMall.
		/// </summary>
		public static void SetMtLink(IntPtr L)
		{
			LuaDLL.lua_getglobal(L, "mtECMall");
			LuaDLL.lua_newtable(L);
			LuaDLL.lua_pushstring(L, "ECMall");
			LuaDLL.lua_setfield(L, -2, "name");
			LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(LuaStatic.GameObjectGC));
			LuaDLL.lua_setfield(L, -2, "__gc");
			LuaDLL.lua_newtable(L);

			LuaDLL.lua_getglobal(L, "createcstable");
			LuaDLL.lua_pushvalue(L, -4);
			LuaDLL.lua_pushvalue(L, -4);
			LuaDLL.lua_pushvalue(L, -4);
			LuaDLL.lua_pcall(L, 3, 0, 0);

			LuaDLL.lua_setmetatable(L, -2);
			LuaDLL.lua_setglobal(L, "ECMall");
			LuaDLL.lua_pop(L, 1);
		}
		#endregion

		[MonoPInvokeCallback(typeof(LuaCSFunction))]
		public static int Create(IntPtr L)
		{
			// Ignores all Lua arguments. Each call allocates a new ECMall and returns it as its
			// single result.
			LuaStatic.addGameObject2Lua(L, new ECMall(), "ECMall");
			return 1;
		}
	} // class LuaECMall
}//namespace LuaInterface
