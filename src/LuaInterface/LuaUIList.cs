/*
 * Exposes members of UILayout and UIList to Lua as static C callbacks. Each callback reads its
 * target from stack slot 1 through Funcs.GetObj, reads any arguments from slots 2 and up, and
 * returns the count of values it pushed. Register builds one method table per class, stores it in
 * the global mt<Name>, and stores a proxy table mtp<Name> whose __index is that method table.
 * SetMtLink reads those globals, so it must run after Register has run for the class and its
 * parent. It chains mtUIList to mtpUILayout and mtUILayout to mtpUIWidgetContainer, so a lookup
 * that misses falls through to the parent's methods.
 */
namespace LuaInterface
{
    using UnityEngine;
    using System;
    using System.Collections.Generic;

    public class LuaUILayout
    {		
		/// <summary>
		/// This is the same dictionary instance as LuaStatic.objs, keyed by the userdata address as
		/// Int64, so get_isnil sees every object registered there.
		/// </summary>
		public static readonly Dictionary<Int64, object> objs = LuaStatic.objs;

		[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
		public static int set_repositionNow(IntPtr L)
		{
			// The cast uses as, so both a nil and an object of another type end in the error
			// branch below.
			UILayout obj = Funcs.GetObj(L, 1) as UILayout;
			if (obj == null)
			{
				// Attaches a traceback message, and lua_error raises it as a Lua error; every
				// callback in this file uses this same guard.
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			
			// Uses Lua truthiness: only nil and false give false, so the number 0 sets true.
			obj.repositionNow = LuaDLL.lua_toboolean(L, 2);			
			return 0;
		}

		[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
		public static int Reposition(IntPtr L)
		{
			UILayout obj = Funcs.GetObj(L, 1) as UILayout;
			if (obj == null)
			{
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			
			obj.Reposition();
			return 0;
		}

		[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
		public static int get_isnil(IntPtr L)
		{
			// Unlike the other callbacks, this one uses the raw userdata address as the key and
			// never raises an error.
			System.IntPtr ptr = LuaDLL.lua_touserdata(L, 1);
			UILayout obj = null;
			object luaObj = null;
			// The result is true if the address is not in objs or its stored value is null. A
			// stored value of another type makes the cast below throw.
			if (objs.TryGetValue(ptr.ToInt64(), out luaObj))
			{
				obj = (UILayout)luaObj;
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
			// The stack starts as [mt]; each push followed by setfield(-2) adds one entry and
			// leaves only mt on the stack.
			LuaDLL.lua_newtable(L);
			LuaDLL.lua_pushstdcallcfunction(L, set_repositionNow);
			LuaDLL.lua_setfield(L, -2, "set_repositionNow");
			LuaDLL.lua_pushstdcallcfunction(L, Reposition);
			LuaDLL.lua_setfield(L, -2, "Reposition");
			LuaDLL.lua_pushstdcallcfunction(L, get_isnil);
			LuaDLL.lua_setfield(L, -2, "get_isnil");
			// "unbind" lets Lua code call removeGameObjectFrameCache through the same table.
			LuaDLL.lua_pushstdcallcfunction(L, LuaStatic.removeGameObjectFrameCache);
			LuaDLL.lua_setfield(L, -2, "unbind");
			// Duplicates mt because setglobal pops its value, and mt must stay on the stack for
			// the proxy below.
			LuaDLL.lua_pushvalue(L, -1);
			LuaDLL.lua_setglobal(L, "mtUILayout");	
			LuaDLL.lua_newtable(L);
			// Stack is [mt, proxy, mt]. The setfield stores proxy.__index = mt, then setglobal
			// pops the proxy and pop(1) removes mt, so the stack ends as it began.
			LuaDLL.lua_pushvalue(L, -2);
			LuaDLL.lua_setfield(L, -2, "__index");
			LuaDLL.lua_setglobal(L, "mtpUILayout");
			LuaDLL.lua_pop(L, 1);			
		}

		public static void SetMtLink(IntPtr L)
		{
			LuaDLL.lua_getglobal(L, "mtUILayout");			
			LuaDLL.lua_getglobal(L, "mtpUIWidgetContainer");			
			// Pops mtpUIWidgetContainer and makes it the metatable of mtUILayout; missing keys
			// then resolve through that proxy's __index.
			LuaDLL.lua_setmetatable(L, -2);
			// Stack becomes [mt, meta]; meta receives the "name" and "__gc" fields, and
			// GameObjectGC handles collection of the userdata.
			LuaDLL.lua_newtable(L);
			LuaDLL.lua_pushstring(L, "UILayout");
			LuaDLL.lua_setfield(L, -2, "name");
			LuaDLL.lua_pushstdcallcfunction(L, LuaStatic.GameObjectGC);
			LuaDLL.lua_setfield(L, -2, "__gc");
			LuaDLL.lua_newtable(L);
			LuaDLL.lua_getglobal(L, "createcstable");
			// Stack is [mt, meta, cls, createcstable], so each -4 picks the next table in turn,
			// and createcstable receives (mt, meta, cls) in that order.
			LuaDLL.lua_pushvalue(L, -4);
			LuaDLL.lua_pushvalue(L, -4);
			LuaDLL.lua_pushvalue(L, -4);			
			// Calls it with 3 arguments and keeps no results.
			LuaDLL.lua_pcall(L, 3, 0, 0);
			// Pops cls and sets it as the metatable of meta. Setglobal then publishes meta as the
			// global UILayout, and pop(1) drops mt.
			LuaDLL.lua_setmetatable(L, -2);
			LuaDLL.lua_setglobal(L, "UILayout");
			LuaDLL.lua_pop(L, 1);				
		}
    }
    
    public class LuaUIList
    {		
		public static readonly Dictionary<Int64, object> objs = LuaStatic.objs;

		[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
		public static int set_repositionNow(IntPtr L)
		{
			UIList obj = Funcs.GetObj(L, 1) as UIList;
			if (obj == null)
			{
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			
			obj.repositionNow = LuaDLL.lua_toboolean(L, 2);			
			return 0;
		}

		[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
		public static int get_children(IntPtr L)
		{
			UIList obj = Funcs.GetObj(L, 1) as UIList;
			if (obj == null)
			{
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			int index = 0;
			LuaDLL.lua_newtable(L);
			// Builds a 1-based array: for children [A, null], the result is {1 = proxy for A, 2 =
			// whatever addGameObject2Lua pushes for null}.
			foreach (GameObject in_value in obj.children)
			{
				if (in_value == null)
				{
					LuaStatic.addGameObject2Lua(L, null, string.Empty);
				}
				else
				{
					LuaStatic.addGameObject2Lua(L, in_value, "GameObject");
				}
				index++;
				// After the value is pushed the stack is [t, value]; pushing the key and inserting
				// it below gives [t, key, value] for settable(-3), which pops both.
				LuaDLL.lua_pushnumber(L, index);
				LuaDLL.lua_insert(L, -2);
				LuaDLL.lua_settable(L, -3);
			}
			return 1;
		}

		[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
		public static int get_columns(IntPtr L)
		{
			UIList obj = Funcs.GetObj(L, 1) as UIList;
			if (obj == null)
			{
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			
			LuaDLL.lua_pushinteger(L, obj.columns);			
			return 1;
		}

		[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
		public static int set_columns(IntPtr L)
		{
			UIList obj = Funcs.GetObj(L, 1) as UIList;
			if (obj == null)
			{
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			
			// lua_tointeger yields 0 for a value that is not a number.
			obj.columns = LuaDLL.lua_tointeger(L, 2);
			
			return 0;
		}

		[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
		public static int get_direction(IntPtr L)
		{
			UIList obj = Funcs.GetObj(L, 1) as UIList;
			if (obj == null)
			{
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}			
			// Exposes the enum as its underlying integer; set_direction casts an integer back.
			LuaDLL.lua_pushinteger(L, (Int32)obj.direction);			
			return 1;
		}

		[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
		public static int set_direction(IntPtr L)
		{
			UIList obj = Funcs.GetObj(L, 1) as UIList;
			if (obj == null)
			{
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			
			// Any integer is cast without a check, so a value that matches no Direction member is
			// stored as it is.
			obj.direction = (UIList.Direction)LuaDLL.lua_tointeger(L, 2);			
			return 0;
		}

		[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
		public static int get_template(IntPtr L)
		{
			UIList obj = Funcs.GetObj(L, 1) as UIList;
			if (obj == null)
			{
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			if (obj.template == null)
			{
				LuaStatic.addGameObject2Lua(L, null, string.Empty);
			}
			else
			{
				LuaStatic.addGameObject2Lua(L, obj.template, "GameObject");
			}
			return 1;
		}

		[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
		public static int set_template(IntPtr L)
		{
			UIList obj = Funcs.GetObj(L, 1) as UIList;
			if (obj == null)
			{
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			// Nil clears the template. Any other value must resolve to a GameObject, or the
			// explicit cast throws InvalidCastException.
			if (!LuaDLL.lua_isnil(L, 2))
			{
				obj.template = (GameObject)Funcs.GetObj(L, 2);
			}
			else
			{
				obj.template = null;
			}
			return 0;
		}

		[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
		public static int get_itemCount(IntPtr L)
		{
			UIList obj = Funcs.GetObj(L, 1) as UIList;
			if (obj == null)
			{
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			
			LuaDLL.lua_pushinteger(L, obj.itemCount);			
			return 1;
		}

		[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
		public static int set_itemCount(IntPtr L)
		{
			UIList obj = Funcs.GetObj(L, 1) as UIList;
			if (obj == null)
			{
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			
			obj.itemCount = LuaDLL.lua_tointeger(L, 2);
			
			return 0;
		}

		[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
		public static int get_renameControl(IntPtr L)
		{
			UIList obj = Funcs.GetObj(L, 1) as UIList;
			if (obj == null)
			{
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			
			LuaDLL.lua_pushboolean(L, obj.renameControl);			
			return 1;
		}

		[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
		public static int set_renameControl(IntPtr L)
		{
			UIList obj = Funcs.GetObj(L, 1) as UIList;
			if (obj == null)
			{
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			
			obj.renameControl = LuaDLL.lua_toboolean(L, 2);			
			return 0;
		}

		[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
		public static int get_keepWithinPanel(IntPtr L)
		{
			UIList obj = Funcs.GetObj(L, 1) as UIList;
			if (obj == null)
			{
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			
			LuaDLL.lua_pushboolean(L, obj.keepWithinPanel);			
			return 1;
		}

		[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
		public static int set_keepWithinPanel(IntPtr L)
		{
			UIList obj = Funcs.GetObj(L, 1) as UIList;
			if (obj == null)
			{
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			
			obj.keepWithinPanel = LuaDLL.lua_toboolean(L, 2);			
			return 0;
		}

		[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
		public static int get_padding(IntPtr L)
		{
			UIList obj = Funcs.GetObj(L, 1) as UIList;
			if (obj == null)
			{
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			// WriteVector2ToLua pushes the single value that the return count of 1 reports.
			LuaStatic.WriteVector2ToLua(L, obj.padding);			
			return 1;
		}

		[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
		public static int set_padding(IntPtr L)
		{
			UIList obj = Funcs.GetObj(L, 1) as UIList;
			if (obj == null)
			{
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			// The default Vector2 is overwritten at once by the value read from slot 2.
			Vector2 v = new Vector2();
			v = LuaStatic.ReadVector2FromLua(L, 2);			
			obj.padding = v;			
			return 0;
		}

		[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
		public static int GetItem(IntPtr L)
		{
			UIList obj = Funcs.GetObj(L, 1) as UIList;
			if (obj == null)
			{
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			System.Int32 arg0 = 0;
			// Slot 2 is the item index passed unchanged to UIList.GetItem.
			arg0 = LuaDLL.lua_tointeger(L, 2);
			GameObject ret = obj.GetItem(arg0);
			// The Lua type name defaults to the runtime class name of the item, for example
			// "GameObject".
			string type = ret != null ? ret.GetType().Name : string.Empty;
			// An optional string in slot 3 overrides that name; lua_isstring is also true for
			// numbers, so 5 becomes "5".
			if (LuaDLL.lua_isstring(L, 3))
			{
				type = LuaDLL.lua_tostring(L, 3);
			}
			if (ret == null)
			{
				LuaStatic.addGameObject2Lua(L, null, string.Empty);
			}
			else
			{
				LuaStatic.addGameObject2Lua(L, ret, type);
			}
			return 1;
		}

		[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
		public static int Resize(IntPtr L)
		{
			UIList obj = Funcs.GetObj(L, 1) as UIList;
			if (obj == null)
			{
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			
			obj.Resize();
			return 0;
		}

		[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
		public static int Reposition(IntPtr L)
		{
			UIList obj = Funcs.GetObj(L, 1) as UIList;
			if (obj == null)
			{
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			
			obj.Reposition();
			return 0;
		}

		[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
		public static int DragToMakeVisible(IntPtr L)
		{
			UIList obj = Funcs.GetObj(L, 1) as UIList;
			if (obj == null)
			{
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			System.Int32 arg0 = 0;
			// Slot 2 is an integer and slot 3 a Lua number narrowed to float; a missing slot 3
			// gives 0.
			arg0 = LuaDLL.lua_tointeger(L, 2);
			System.Single arg1 = 0;
			arg1 = (float)LuaDLL.lua_tonumber(L, 3);
			obj.DragToMakeVisible(arg0, arg1);
			return 0;
		}

		[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
		public static int get_isnil(IntPtr L)
		{
			System.IntPtr ptr = LuaDLL.lua_touserdata(L, 1);
			UIList obj = null;
			object luaObj = null;
			if (objs.TryGetValue(ptr.ToInt64(), out luaObj))
			{
				obj = (UIList)luaObj;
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
			// Same table layout as LuaUILayout.Register, with one entry per UIList callback.
			LuaDLL.lua_pushstdcallcfunction(L, set_repositionNow);
			LuaDLL.lua_setfield(L, -2, "set_repositionNow");
			LuaDLL.lua_pushstdcallcfunction(L, get_children);
			LuaDLL.lua_setfield(L, -2, "get_children");
			LuaDLL.lua_pushstdcallcfunction(L, get_columns);
			LuaDLL.lua_setfield(L, -2, "get_columns");
			LuaDLL.lua_pushstdcallcfunction(L, set_columns);
			LuaDLL.lua_setfield(L, -2, "set_columns");
			LuaDLL.lua_pushstdcallcfunction(L, get_direction);
			LuaDLL.lua_setfield(L, -2, "get_direction");
			LuaDLL.lua_pushstdcallcfunction(L, set_direction);
			LuaDLL.lua_setfield(L, -2, "set_direction");
			LuaDLL.lua_pushstdcallcfunction(L, get_template);
			LuaDLL.lua_setfield(L, -2, "get_template");
			LuaDLL.lua_pushstdcallcfunction(L, set_template);
			LuaDLL.lua_setfield(L, -2, "set_template");
			LuaDLL.lua_pushstdcallcfunction(L, get_itemCount);
			LuaDLL.lua_setfield(L, -2, "get_itemCount");
			LuaDLL.lua_pushstdcallcfunction(L, set_itemCount);
			LuaDLL.lua_setfield(L, -2, "set_itemCount");
			LuaDLL.lua_pushstdcallcfunction(L, get_renameControl);
			LuaDLL.lua_setfield(L, -2, "get_renameControl");
			LuaDLL.lua_pushstdcallcfunction(L, set_renameControl);
			LuaDLL.lua_setfield(L, -2, "set_renameControl");
			LuaDLL.lua_pushstdcallcfunction(L, get_keepWithinPanel);
			LuaDLL.lua_setfield(L, -2, "get_keepWithinPanel");
			LuaDLL.lua_pushstdcallcfunction(L, set_keepWithinPanel);
			LuaDLL.lua_setfield(L, -2, "set_keepWithinPanel");
			LuaDLL.lua_pushstdcallcfunction(L, get_padding);
			LuaDLL.lua_setfield(L, -2, "get_padding");
			LuaDLL.lua_pushstdcallcfunction(L, set_padding);
			LuaDLL.lua_setfield(L, -2, "set_padding");
			LuaDLL.lua_pushstdcallcfunction(L, GetItem);
			LuaDLL.lua_setfield(L, -2, "GetItem");
			LuaDLL.lua_pushstdcallcfunction(L, Resize);
			LuaDLL.lua_setfield(L, -2, "Resize");
			LuaDLL.lua_pushstdcallcfunction(L, Reposition);
			LuaDLL.lua_setfield(L, -2, "Reposition");
			LuaDLL.lua_pushstdcallcfunction(L, DragToMakeVisible);
			LuaDLL.lua_setfield(L, -2, "DragToMakeVisible");
			LuaDLL.lua_pushstdcallcfunction(L, get_isnil);
			LuaDLL.lua_setfield(L, -2, "get_isnil");
			LuaDLL.lua_pushstdcallcfunction(L, LuaStatic.removeGameObjectFrameCache);
			LuaDLL.lua_setfield(L, -2, "unbind");
			// As in LuaUILayout.Register, the copy keeps mt on the stack for the proxy; the method
			// ends with the stack at its starting height.
			LuaDLL.lua_pushvalue(L, -1);
			LuaDLL.lua_setglobal(L, "mtUIList");	
			LuaDLL.lua_newtable(L);
			LuaDLL.lua_pushvalue(L, -2);
			LuaDLL.lua_setfield(L, -2, "__index");
			LuaDLL.lua_setglobal(L, "mtpUIList");
			LuaDLL.lua_pop(L, 1);			
		}

		public static void SetMtLink(IntPtr L)
		{
			LuaDLL.lua_getglobal(L, "mtUIList");			
			// Chains to the UILayout proxy, so LuaUILayout.Register must already have run. A key
			// missing here is then looked up in mtUILayout and, through its own metatable, in
			// mtpUIWidgetContainer.
			LuaDLL.lua_getglobal(L, "mtpUILayout");			
			LuaDLL.lua_setmetatable(L, -2);
			LuaDLL.lua_newtable(L);
			LuaDLL.lua_pushstring(L, "UIList");
			LuaDLL.lua_setfield(L, -2, "name");
			LuaDLL.lua_pushstdcallcfunction(L, LuaStatic.GameObjectGC);
			LuaDLL.lua_setfield(L, -2, "__gc");
			LuaDLL.lua_newtable(L);
			LuaDLL.lua_getglobal(L, "createcstable");
			// Stack is [mt, meta, cls, createcstable]; the three pushes pass (mt, meta, cls) in
			// that order.
			LuaDLL.lua_pushvalue(L, -4);
			LuaDLL.lua_pushvalue(L, -4);
			LuaDLL.lua_pushvalue(L, -4);			
			LuaDLL.lua_pcall(L, 3, 0, 0);
			// Pops cls and sets it as the metatable of meta, then publishes meta as the global
			// UIList and pops mt.
			LuaDLL.lua_setmetatable(L, -2);
			LuaDLL.lua_setglobal(L, "UIList");
			LuaDLL.lua_pop(L, 1);				
		}
    }
}
