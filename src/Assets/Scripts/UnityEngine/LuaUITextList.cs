/*
 * Binds the UITextList component to Lua as static callbacks. Each callback takes the target object
 * from Lua stack slot 1, reads or writes one member, and pushes any result back onto the stack.
 * Register builds the method table, stores it as the global mtUITextList, and builds a proxy table
 * mtpUITextList whose __index points at it. SetMtLink reads mtUITextList and mtpMonoBehaviour, so
 * it must run after Register and after the MonoBehaviour binding is registered.
 */
namespace LuaInterface
{
	using System;
	using System.Collections.Generic;
	using UnityEngine;

	public class LuaUITextList
	{
		/// <summary>
		/// This is the same dictionary instance as LuaStatic.objs, not a copy. get_isnil looks up
		/// userdata addresses in it, using them as Int64 keys.
		/// </summary>
		public static readonly Dictionary<Int64,object> objs = LuaStatic.objs;

		#region methods
		[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
		public static int get_textLabel(IntPtr L)
		{
			// Every callback starts this way: if slot 1 is not a UITextList, it writes a traceback
			// and raises a Lua error instead of touching the component.
			UITextList o=Funcs.GetObj(L, 1) as UITextList;
			if(o==null)
			{
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			if(o.textLabel==null)
			{
			// A missing label is still pushed through addGameObject2Lua, with a null object and an
			// empty type name, rather than with lua_pushnil.
			LuaStatic.addGameObject2Lua(L, null, string.Empty);
			}
			else
			{
				// The type name UILabel is passed along with the object.
				LuaStatic.addGameObject2Lua(L, o.textLabel, "UILabel");
			}
			return 1;
		}

		[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
		public static int set_textLabel(IntPtr L)
		{
			UITextList o=Funcs.GetObj(L, 1) as UITextList;
			if(o==null)
			{
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			// A nil second argument clears the reference. Any other value goes through the
			// explicit cast, so an object of another type throws InvalidCastException.
			if(!LuaDLL.lua_isnil(L,2))
			{
			o.textLabel=(UILabel)Funcs.GetObj(L,2);
			}
			else{
			o.textLabel=null;
			}
			return 0;
		}

		[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
		public static int get_scrollBar(IntPtr L)
		{
			UITextList o=Funcs.GetObj(L, 1) as UITextList;
			if(o==null)
			{
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			if(o.scrollBar==null)
			{
			LuaStatic.addGameObject2Lua(L, null, string.Empty);
			}
			else
			{
				LuaStatic.addGameObject2Lua(L, o.scrollBar, "UIProgressBar");
			}
			return 1;
		}

		[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
		public static int set_scrollBar(IntPtr L)
		{
			UITextList o=Funcs.GetObj(L, 1) as UITextList;
			if(o==null)
			{
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			// Same nil-or-cast rule as set_textLabel, but the target type is UIProgressBar.
			if(!LuaDLL.lua_isnil(L,2))
			{
			o.scrollBar=(UIProgressBar)Funcs.GetObj(L,2);
			}
			else{
			o.scrollBar=null;
			}
			return 0;
		}

		[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
		public static int get_style(IntPtr L)
		{
			UITextList o=Funcs.GetObj(L, 1) as UITextList;
			if(o==null)
			{
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			// The Style enum crosses into Lua as its integer value.
			LuaDLL.lua_pushinteger(L, (int)o.style);
			return 1;
		}

		[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
		public static int set_style(IntPtr L)
		{
			UITextList o=Funcs.GetObj(L, 1) as UITextList;
			if(o==null)
			{
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			// The integer is cast back to Style without a range check, so a number such as 7
			// stores a value that matches no named Style member.
			o.style=(UITextList.Style)LuaDLL.lua_tointeger(L,2);
			return 0;
		}

		[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
		public static int get_paragraphHistory(IntPtr L)
		{
			UITextList o=Funcs.GetObj(L, 1) as UITextList;
			if(o==null)
			{
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			LuaDLL.lua_pushinteger(L, o.paragraphHistory);
			return 1;
		}

		[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
		public static int set_paragraphHistory(IntPtr L)
		{
			UITextList o=Funcs.GetObj(L, 1) as UITextList;
			if(o==null)
			{
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			// The integer from slot 2 is assigned as is, with no clamping in this wrapper.
			o.paragraphHistory=LuaDLL.lua_tointeger(L,2);
			return 0;
		}

		[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
		public static int get_scrollValue(IntPtr L)
		{
			UITextList o=Funcs.GetObj(L, 1) as UITextList;
			if(o==null)
			{
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			LuaDLL.lua_pushnumber(L, o.scrollValue);
			return 1;
		}

		[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
		public static int set_scrollValue(IntPtr L)
		{
			UITextList o=Funcs.GetObj(L, 1) as UITextList;
			if(o==null)
			{
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			// Lua numbers are doubles, so the value is narrowed to float here.
			o.scrollValue=(float)LuaDLL.lua_tonumber(L,2);
			return 0;
		}

		[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
		public static int get_isValid(IntPtr L)
		{
			UITextList o=Funcs.GetObj(L, 1) as UITextList;
			if(o==null)
			{
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			// Register adds no matching setter, so isValid is read-only from Lua.
			LuaDLL.lua_pushboolean(L, o.isValid);
			return 1;
		}

		[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
		public static int Clear(IntPtr L)
		{
			UITextList o=Funcs.GetObj(L, 1) as UITextList;
			if(o==null)
			{
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			o.Clear();
			return 0;
		}

		[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
		public static int Add(IntPtr L)
		{
			UITextList o=Funcs.GetObj(L, 1) as UITextList;
			if(o==null)
			{
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			string text;
			// Whatever lua_tostring returns for slot 2 is passed to Add unchanged.
			text=LuaDLL.lua_tostring(L,2);
			o.Add(text);
			return 0;
		}
		#endregion

		#region register

		[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
		public static int get_isnil(IntPtr L)
		{
			// This callback bypasses Funcs.GetObj and looks up the raw userdata address in objs.
			// An address that is not registered reports true.
			IntPtr iptr=LuaDLL.lua_touserdata(L, 1);
			UITextList o=null;
			object obj=null;
			if(objs.TryGetValue(iptr.ToInt64(), out obj))
			{
				o=(UITextList)obj;
				// The comparison uses UnityEngine.Object's overloaded ==, so a destroyed component
				// also reports nil. If the entry holds another type, the cast on the line above
				// throws.
				LuaDLL.lua_pushboolean(L,o==null);
			}
			else
			{
				LuaDLL.lua_pushboolean(L,true);
			}
			return 1;
		}

		public static void Register(IntPtr L)
		{
			// Each push/setfield pair below stores one callback in the new table. Index -2 refers
			// to that table while the function sits on top.
			LuaDLL.lua_newtable(L);
			LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(get_textLabel));
			LuaDLL.lua_setfield(L, -2, "get_textLabel");
			LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(set_textLabel));
			LuaDLL.lua_setfield(L, -2, "set_textLabel");
			LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(get_scrollBar));
			LuaDLL.lua_setfield(L, -2, "get_scrollBar");
			LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(set_scrollBar));
			LuaDLL.lua_setfield(L, -2, "set_scrollBar");
			LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(get_style));
			LuaDLL.lua_setfield(L, -2, "get_style");
			LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(set_style));
			LuaDLL.lua_setfield(L, -2, "set_style");
			LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(get_paragraphHistory));
			LuaDLL.lua_setfield(L, -2, "get_paragraphHistory");
			LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(set_paragraphHistory));
			LuaDLL.lua_setfield(L, -2, "set_paragraphHistory");
			LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(get_scrollValue));
			LuaDLL.lua_setfield(L, -2, "get_scrollValue");
			LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(set_scrollValue));
			LuaDLL.lua_setfield(L, -2, "set_scrollValue");
			LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(get_isValid));
			LuaDLL.lua_setfield(L, -2, "get_isValid");
			LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(Clear));
			LuaDLL.lua_setfield(L, -2, "Clear");
			LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(Add));
			LuaDLL.lua_setfield(L, -2, "Add");
			LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(get_isnil));
			LuaDLL.lua_setfield(L, -2, "get_isnil");
			// The key unbind is mapped to the shared LuaStatic.removeGameObjectFrameCache, not to
			// a method of this class.
			LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(LuaStatic.removeGameObjectFrameCache));
			LuaDLL.lua_setfield(L, -2, "unbind");
			// The method table is duplicated so that setglobal consumes the copy and the original
			// stays on the stack for the proxy table.
			LuaDLL.lua_pushvalue(L,-1);
			LuaDLL.lua_setglobal(L,"mtUITextList");

			// The proxy's __index is the method table, so lookups through mtpUITextList reach the
			// callbacks above. The final pop leaves the stack as it was on entry.
			LuaDLL.lua_newtable(L);
			LuaDLL.lua_pushvalue(L, -2);
			LuaDLL.lua_setfield(L, -2, "__index");
			LuaDLL.lua_setglobal(L,"mtpUITextList");
			LuaDLL.lua_pop(L,1);
		}

		public static void SetMtLink(IntPtr L)
		{
			LuaDLL.lua_getglobal(L,"mtUITextList");
			LuaDLL.lua_getglobal(L,"mtpMonoBehaviour");
			// Giving mtUITextList the metatable mtpMonoBehaviour lets keys that are missing here
			// fall through to the MonoBehaviour binding.
			LuaDLL.lua_setmetatable(L, -2);
			// This table gets name and __gc fields and ends up as the global UITextList.
			LuaDLL.lua_newtable(L);
			LuaDLL.lua_pushstring(L,"UITextList");
			LuaDLL.lua_setfield(L,-2,"name");
			LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(LuaStatic.GameObjectGC));
			LuaDLL.lua_setfield(L, -2, "__gc");
			LuaDLL.lua_newtable(L);
			// createcstable receives mtUITextList, the name/__gc table, and the empty table at
			// slot -3. Each pushvalue -4 reaches the next one down because the stack grows by one
			// after each push.
			LuaDLL.lua_getglobal(L,"createcstable");
			LuaDLL.lua_pushvalue(L, -4);
			LuaDLL.lua_pushvalue(L, -4);
			LuaDLL.lua_pushvalue(L, -4);
			// The pcall takes three arguments and returns no results, and its status is not read
			// here. Afterwards the stack holds the method table, the name table, and the third
			// table.
			LuaDLL.lua_pcall(L, 3, 0, 0);
			// The top table becomes the metatable of the name table. setglobal then pops the name
			// table into UITextList, and the last pop removes mtUITextList.
			LuaDLL.lua_setmetatable(L,-2);
			LuaDLL.lua_setglobal(L,"UITextList");
			LuaDLL.lua_pop(L,1);
		}
		#endregion
	}
}
