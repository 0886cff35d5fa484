/*
 * Exposes UISpriteData objects to Lua scripts through native callbacks that read and write the
 * object's rectangle, border, padding and name, and that call its SetRect, SetPadding, SetBorder
 * and copy methods. Each callback takes its target object from Lua stack slot 1 through
 * Funcs.GetObj and raises a Lua error with a traceback when that slot does not yield a
 * UISpriteData. Register collects every callback in one table, publishes it as the global
 * mtUISpriteData, and publishes a wrapper table whose __index points at it. SetMtLink must run
 * after Register, because it reads mtUISpriteData back and passes it to the Lua function
 * createcstable.
 */
using System;
using System.Collections.Generic;

namespace LuaInterface
{
	public class LuaUISpriteData
	{
		/// <summary>
		/// Holds the same dictionary instance as LuaStatic.objs, not a copy, so entries added
		/// through either name are visible through both.
		/// </summary>
		public static readonly Dictionary<long, object> objs = LuaStatic.objs;  
		/// <summary>
		/// The attribute lets this static method be handed to native Lua as a C function pointer on
		/// ahead-of-time compiled platforms. Every callback below returns the number of values it
		/// left on the Lua stack as results.
		/// </summary>
		[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
		public static int get_name(IntPtr L)
		{
			// The "as" cast turns both a missing object and an object of another type into null,
			// so either case takes the error path below.
			UISpriteData obj = Funcs.GetObj(L, 1) as UISpriteData;
			// The traceback is built with the "nullobj call" message, and lua_error then raises it
			// as a Lua error in the calling script.
			if(obj == null) { LuaStatic.traceback(L, "nullobj call"); LuaDLL.lua_error(L); return 1;}
			// Exactly one value is pushed, which matches the return value of 1.
			LuaDLL.lua_pushstring(L, obj.name);
			return 1;
		}
		[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
		public static int set_name(IntPtr L)
		{
			UISpriteData obj = Funcs.GetObj(L, 1) as UISpriteData;
			if(obj == null) { LuaStatic.traceback(L, "nullobj call"); LuaDLL.lua_error(L); return 1;}
			// Slot 2 holds the value being assigned. Under standard lua_tostring a number argument
			// is converted to its text form, so assigning 5 stores "5".
			obj.name = LuaDLL.lua_tostring(L, 2);
			// A setter leaves nothing on the stack, so it reports zero results.
			return 0;
		}
		[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
		public static int get_x(IntPtr L)
		{
			UISpriteData obj = Funcs.GetObj(L, 1) as UISpriteData;
			if(obj == null) { LuaStatic.traceback(L, "nullobj call"); LuaDLL.lua_error(L); return 1;}
			LuaDLL.lua_pushinteger(L, obj.x);
			return 1;
		}
		[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
		public static int set_x(IntPtr L)
		{
			UISpriteData obj = Funcs.GetObj(L, 1) as UISpriteData;
			if(obj == null) { LuaStatic.traceback(L, "nullobj call"); LuaDLL.lua_error(L); return 1;}
			// Under standard lua_tointeger a non-numeric or missing slot 2 reads as 0, so
			// set_x(obj) with no value stores x = 0 instead of failing.
			obj.x = LuaDLL.lua_tointeger(L, 2);
			return 0;
		}
		[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
		public static int get_y(IntPtr L)
		{
			UISpriteData obj = Funcs.GetObj(L, 1) as UISpriteData;
			if(obj == null) { LuaStatic.traceback(L, "nullobj call"); LuaDLL.lua_error(L); return 1;}
			LuaDLL.lua_pushinteger(L, obj.y);
			return 1;
		}
		[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
		public static int set_y(IntPtr L)
		{
			UISpriteData obj = Funcs.GetObj(L, 1) as UISpriteData;
			if(obj == null) { LuaStatic.traceback(L, "nullobj call"); LuaDLL.lua_error(L); return 1;}
			obj.y = LuaDLL.lua_tointeger(L, 2);
			return 0;
		}
		[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
		public static int get_width(IntPtr L)
		{
			UISpriteData obj = Funcs.GetObj(L, 1) as UISpriteData;
			if(obj == null) { LuaStatic.traceback(L, "nullobj call"); LuaDLL.lua_error(L); return 1;}
			LuaDLL.lua_pushinteger(L, obj.width);
			return 1;
		}
		[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
		public static int set_width(IntPtr L)
		{
			UISpriteData obj = Funcs.GetObj(L, 1) as UISpriteData;
			if(obj == null) { LuaStatic.traceback(L, "nullobj call"); LuaDLL.lua_error(L); return 1;}
			obj.width = LuaDLL.lua_tointeger(L, 2);
			return 0;
		}
		[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
		public static int get_height(IntPtr L)
		{
			UISpriteData obj = Funcs.GetObj(L, 1) as UISpriteData;
			if(obj == null) { LuaStatic.traceback(L, "nullobj call"); LuaDLL.lua_error(L); return 1;}
			LuaDLL.lua_pushinteger(L, obj.height);
			return 1;
		}
		[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
		public static int set_height(IntPtr L)
		{
			UISpriteData obj = Funcs.GetObj(L, 1) as UISpriteData;
			if(obj == null) { LuaStatic.traceback(L, "nullobj call"); LuaDLL.lua_error(L); return 1;}
			obj.height = LuaDLL.lua_tointeger(L, 2);
			return 0;
		}
		[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
		public static int get_borderLeft(IntPtr L)
		{
			UISpriteData obj = Funcs.GetObj(L, 1) as UISpriteData;
			if(obj == null) { LuaStatic.traceback(L, "nullobj call"); LuaDLL.lua_error(L); return 1;}
			LuaDLL.lua_pushinteger(L, obj.borderLeft);
			return 1;
		}
		[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
		public static int set_borderLeft(IntPtr L)
		{
			UISpriteData obj = Funcs.GetObj(L, 1) as UISpriteData;
			if(obj == null) { LuaStatic.traceback(L, "nullobj call"); LuaDLL.lua_error(L); return 1;}
			obj.borderLeft = LuaDLL.lua_tointeger(L, 2);
			return 0;
		}
		[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
		public static int get_borderRight(IntPtr L)
		{
			UISpriteData obj = Funcs.GetObj(L, 1) as UISpriteData;
			if(obj == null) { LuaStatic.traceback(L, "nullobj call"); LuaDLL.lua_error(L); return 1;}
			LuaDLL.lua_pushinteger(L, obj.borderRight);
			return 1;
		}
		[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
		public static int set_borderRight(IntPtr L)
		{
			UISpriteData obj = Funcs.GetObj(L, 1) as UISpriteData;
			if(obj == null) { LuaStatic.traceback(L, "nullobj call"); LuaDLL.lua_error(L); return 1;}
			obj.borderRight = LuaDLL.lua_tointeger(L, 2);
			return 0;
		}
		[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
		public static int get_borderTop(IntPtr L)
		{
			UISpriteData obj = Funcs.GetObj(L, 1) as UISpriteData;
			if(obj == null) { LuaStatic.traceback(L, "nullobj call"); LuaDLL.lua_error(L); return 1;}
			LuaDLL.lua_pushinteger(L, obj.borderTop);
			return 1;
		}
		[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
		public static int set_borderTop(IntPtr L)
		{
			UISpriteData obj = Funcs.GetObj(L, 1) as UISpriteData;
			if(obj == null) { LuaStatic.traceback(L, "nullobj call"); LuaDLL.lua_error(L); return 1;}
			obj.borderTop = LuaDLL.lua_tointeger(L, 2);
			return 0;
		}
		[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
		public static int get_borderBottom(IntPtr L)
		{
			UISpriteData obj = Funcs.GetObj(L, 1) as UISpriteData;
			if(obj == null) { LuaStatic.traceback(L, "nullobj call"); LuaDLL.lua_error(L); return 1;}
			LuaDLL.lua_pushinteger(L, obj.borderBottom);
			return 1;
		}
		[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
		public static int set_borderBottom(IntPtr L)
		{
			UISpriteData obj = Funcs.GetObj(L, 1) as UISpriteData;
			if(obj == null) { LuaStatic.traceback(L, "nullobj call"); LuaDLL.lua_error(L); return 1;}
			obj.borderBottom = LuaDLL.lua_tointeger(L, 2);
			return 0;
		}
		[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
		public static int get_paddingLeft(IntPtr L)
		{
			UISpriteData obj = Funcs.GetObj(L, 1) as UISpriteData;
			if(obj == null) { LuaStatic.traceback(L, "nullobj call"); LuaDLL.lua_error(L); return 1;}
			LuaDLL.lua_pushinteger(L, obj.paddingLeft);
			return 1;
		}
		[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
		public static int set_paddingLeft(IntPtr L)
		{
			UISpriteData obj = Funcs.GetObj(L, 1) as UISpriteData;
			if(obj == null) { LuaStatic.traceback(L, "nullobj call"); LuaDLL.lua_error(L); return 1;}
			obj.paddingLeft = LuaDLL.lua_tointeger(L, 2);
			return 0;
		}
		[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
		public static int get_paddingRight(IntPtr L)
		{
			UISpriteData obj = Funcs.GetObj(L, 1) as UISpriteData;
			if(obj == null) { LuaStatic.traceback(L, "nullobj call"); LuaDLL.lua_error(L); return 1;}
			LuaDLL.lua_pushinteger(L, obj.paddingRight);
			return 1;
		}
		[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
		public static int set_paddingRight(IntPtr L)
		{
			UISpriteData obj = Funcs.GetObj(L, 1) as UISpriteData;
			if(obj == null) { LuaStatic.traceback(L, "nullobj call"); LuaDLL.lua_error(L); return 1;}
			obj.paddingRight = LuaDLL.lua_tointeger(L, 2);
			return 0;
		}
		[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
		public static int get_paddingTop(IntPtr L)
		{
			UISpriteData obj = Funcs.GetObj(L, 1) as UISpriteData;
			if(obj == null) { LuaStatic.traceback(L, "nullobj call"); LuaDLL.lua_error(L); return 1;}
			LuaDLL.lua_pushinteger(L, obj.paddingTop);
			return 1;
		}
		[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
		public static int set_paddingTop(IntPtr L)
		{
			UISpriteData obj = Funcs.GetObj(L, 1) as UISpriteData;
			if(obj == null) { LuaStatic.traceback(L, "nullobj call"); LuaDLL.lua_error(L); return 1;}
			obj.paddingTop = LuaDLL.lua_tointeger(L, 2);
			return 0;
		}
		[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
		public static int get_paddingBottom(IntPtr L)
		{
			UISpriteData obj = Funcs.GetObj(L, 1) as UISpriteData;
			if(obj == null) { LuaStatic.traceback(L, "nullobj call"); LuaDLL.lua_error(L); return 1;}
			LuaDLL.lua_pushinteger(L, obj.paddingBottom);
			return 1;
		}
		[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
		public static int set_paddingBottom(IntPtr L)
		{
			UISpriteData obj = Funcs.GetObj(L, 1) as UISpriteData;
			if(obj == null) { LuaStatic.traceback(L, "nullobj call"); LuaDLL.lua_error(L); return 1;}
			obj.paddingBottom = LuaDLL.lua_tointeger(L, 2);
			return 0;
		}
		[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
		public static int get_hasBorder(IntPtr L)
		{
			UISpriteData obj = Funcs.GetObj(L, 1) as UISpriteData;
			if(obj == null) { LuaStatic.traceback(L, "nullobj call"); LuaDLL.lua_error(L); return 1;}
			// hasBorder and hasPadding are pushed as Lua booleans. Only getters exist for these
			// two, and Register adds no setter for either.
			LuaDLL.lua_pushboolean(L, obj.hasBorder);
			return 1;
		}
		[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
		public static int get_hasPadding(IntPtr L)
		{
			UISpriteData obj = Funcs.GetObj(L, 1) as UISpriteData;
			if(obj == null) { LuaStatic.traceback(L, "nullobj call"); LuaDLL.lua_error(L); return 1;}
			LuaDLL.lua_pushboolean(L, obj.hasPadding);
			return 1;
		}
		[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
		public static int SetRect(IntPtr L)
		{
			UISpriteData obj = Funcs.GetObj(L, 1) as UISpriteData;
			if(obj == null) { LuaStatic.traceback(L, "nullobj call"); LuaDLL.lua_error(L); return 1;}
			// Slots 2 to 5 map to x, y, width and height in that order. A missing slot reads as 0,
			// so SetRect(obj, 4, 8) passes (4, 8, 0, 0).
			int x = 0;
			x = LuaDLL.lua_tointeger(L, 2);
			int y = 0;
			y = LuaDLL.lua_tointeger(L, 3);
			int width = 0;
			width = LuaDLL.lua_tointeger(L, 4);
			int height = 0;
			height = LuaDLL.lua_tointeger(L, 5);
			// The four values go to the object's own SetRect unchanged. No range or sign check
			// happens on this side.
			obj.SetRect(x, y, width, height);
			return 0;
		}
		[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
		public static int SetPadding(IntPtr L)
		{
			UISpriteData obj = Funcs.GetObj(L, 1) as UISpriteData;
			if(obj == null) { LuaStatic.traceback(L, "nullobj call"); LuaDLL.lua_error(L); return 1;}
			// Slots 2 to 5 map to left, right, top and bottom in that order. Lua callers must use
			// this order, not the top-before-sides order some APIs use.
			int left = 0;
			left = LuaDLL.lua_tointeger(L, 2);
			int right = 0;
			right = LuaDLL.lua_tointeger(L, 3);
			int top = 0;
			top = LuaDLL.lua_tointeger(L, 4);
			int bottom = 0;
			bottom = LuaDLL.lua_tointeger(L, 5);
			// Arguments are forwarded in the same left, right, top, bottom order in which they
			// were read.
			obj.SetPadding(left, right, top, bottom);
			return 0;
		}
		[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
		public static int SetBorder(IntPtr L)
		{
			UISpriteData obj = Funcs.GetObj(L, 1) as UISpriteData;
			if(obj == null) { LuaStatic.traceback(L, "nullobj call"); LuaDLL.lua_error(L); return 1;}
			// Same slot layout as SetPadding: slots 2 to 5 are left, right, top and bottom, and
			// any missing slot becomes 0.
			int left = 0;
			left = LuaDLL.lua_tointeger(L, 2);
			int right = 0;
			right = LuaDLL.lua_tointeger(L, 3);
			int top = 0;
			top = LuaDLL.lua_tointeger(L, 4);
			int bottom = 0;
			bottom = LuaDLL.lua_tointeger(L, 5);
			obj.SetBorder(left, right, top, bottom);
			return 0;
		}
		[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
		public static int CopyFrom(IntPtr L)
		{
			UISpriteData obj = Funcs.GetObj(L, 1) as UISpriteData;
			if(obj == null) { LuaStatic.traceback(L, "nullobj call"); LuaDLL.lua_error(L); return 1;}
			UISpriteData sd = null;
		    // A nil argument is passed on as null. Any other value goes through a hard cast, which
		    // throws InvalidCastException if the object is not a UISpriteData, unlike the soft
		    // "as" check used for slot 1.
		    if (!LuaDLL.lua_isnil(L, 2))
			sd = (UISpriteData)(Funcs.GetObj(L, 2));
			else 
			sd = null;
			// The object in slot 1 is the one that receives the copied values, and the object in
			// slot 2 is the source.
			obj.CopyFrom(sd);
			return 0;
		}
		[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
		public static int CopyBorderFrom(IntPtr L)
		{
			UISpriteData obj = Funcs.GetObj(L, 1) as UISpriteData;
			if(obj == null) { LuaStatic.traceback(L, "nullobj call"); LuaDLL.lua_error(L); return 1;}
			UISpriteData sd = null;
		    // The argument is handled the same way as in CopyFrom: nil becomes null, and a non-nil
		    // value must be a UISpriteData or the cast throws.
		    if (!LuaDLL.lua_isnil(L, 2))
			sd = (UISpriteData)(Funcs.GetObj(L, 2));
			else 
			sd = null;
			obj.CopyBorderFrom(sd);
			return 0;
		}
		[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
		public static int UISpriteData(IntPtr L)
		{
			UISpriteData obj;
			// This constructor callback takes no object from slot 1, so it has no null-object
			// check.
			obj = new UISpriteData();
			// Binds the new object to Lua under the type name "UISpriteData". The return of 1
			// relies on this call leaving the wrapped object on the stack as the single result.
			LuaStatic.addGameObject2Lua(L, obj, "UISpriteData");
			return 1;
		}
		public static void Register(IntPtr L)
		{
			// The new table stays at stack index -1 while each function is pushed above it. Index
			// -2 in each lua_setfield call therefore names this table, and setfield pops the
			// function, so the table returns to the top after every pair.
			LuaDLL.lua_newtable(L);
			LuaDLL.lua_pushstdcallcfunction(L, get_name);
			LuaDLL.lua_setfield(L, -2, "get_name");
			LuaDLL.lua_pushstdcallcfunction(L, set_name);
			LuaDLL.lua_setfield(L, -2, "set_name");
			LuaDLL.lua_pushstdcallcfunction(L, get_x);
			LuaDLL.lua_setfield(L, -2, "get_x");
			LuaDLL.lua_pushstdcallcfunction(L, set_x);
			LuaDLL.lua_setfield(L, -2, "set_x");
			LuaDLL.lua_pushstdcallcfunction(L, get_y);
			LuaDLL.lua_setfield(L, -2, "get_y");
			LuaDLL.lua_pushstdcallcfunction(L, set_y);
			LuaDLL.lua_setfield(L, -2, "set_y");
			LuaDLL.lua_pushstdcallcfunction(L, get_width);
			LuaDLL.lua_setfield(L, -2, "get_width");
			LuaDLL.lua_pushstdcallcfunction(L, set_width);
			LuaDLL.lua_setfield(L, -2, "set_width");
			LuaDLL.lua_pushstdcallcfunction(L, get_height);
			LuaDLL.lua_setfield(L, -2, "get_height");
			LuaDLL.lua_pushstdcallcfunction(L, set_height);
			LuaDLL.lua_setfield(L, -2, "set_height");
			LuaDLL.lua_pushstdcallcfunction(L, get_borderLeft);
			LuaDLL.lua_setfield(L, -2, "get_borderLeft");
			LuaDLL.lua_pushstdcallcfunction(L, set_borderLeft);
			LuaDLL.lua_setfield(L, -2, "set_borderLeft");
			LuaDLL.lua_pushstdcallcfunction(L, get_borderRight);
			LuaDLL.lua_setfield(L, -2, "get_borderRight");
			LuaDLL.lua_pushstdcallcfunction(L, set_borderRight);
			LuaDLL.lua_setfield(L, -2, "set_borderRight");
			LuaDLL.lua_pushstdcallcfunction(L, get_borderTop);
			LuaDLL.lua_setfield(L, -2, "get_borderTop");
			LuaDLL.lua_pushstdcallcfunction(L, set_borderTop);
			LuaDLL.lua_setfield(L, -2, "set_borderTop");
			LuaDLL.lua_pushstdcallcfunction(L, get_borderBottom);
			LuaDLL.lua_setfield(L, -2, "get_borderBottom");
			LuaDLL.lua_pushstdcallcfunction(L, set_borderBottom);
			LuaDLL.lua_setfield(L, -2, "set_borderBottom");
			LuaDLL.lua_pushstdcallcfunction(L, get_paddingLeft);
			LuaDLL.lua_setfield(L, -2, "get_paddingLeft");
			LuaDLL.lua_pushstdcallcfunction(L, set_paddingLeft);
			LuaDLL.lua_setfield(L, -2, "set_paddingLeft");
			LuaDLL.lua_pushstdcallcfunction(L, get_paddingRight);
			LuaDLL.lua_setfield(L, -2, "get_paddingRight");
			LuaDLL.lua_pushstdcallcfunction(L, set_paddingRight);
			LuaDLL.lua_setfield(L, -2, "set_paddingRight");
			LuaDLL.lua_pushstdcallcfunction(L, get_paddingTop);
			LuaDLL.lua_setfield(L, -2, "get_paddingTop");
			LuaDLL.lua_pushstdcallcfunction(L, set_paddingTop);
			LuaDLL.lua_setfield(L, -2, "set_paddingTop");
			LuaDLL.lua_pushstdcallcfunction(L, get_paddingBottom);
			LuaDLL.lua_setfield(L, -2, "get_paddingBottom");
			LuaDLL.lua_pushstdcallcfunction(L, set_paddingBottom);
			LuaDLL.lua_setfield(L, -2, "set_paddingBottom");
			LuaDLL.lua_pushstdcallcfunction(L, get_hasBorder);
			LuaDLL.lua_setfield(L, -2, "get_hasBorder");
			LuaDLL.lua_pushstdcallcfunction(L, get_hasPadding);
			LuaDLL.lua_setfield(L, -2, "get_hasPadding");
			LuaDLL.lua_pushstdcallcfunction(L, SetRect);
			LuaDLL.lua_setfield(L, -2, "SetRect");
			LuaDLL.lua_pushstdcallcfunction(L, SetPadding);
			LuaDLL.lua_setfield(L, -2, "SetPadding");
			LuaDLL.lua_pushstdcallcfunction(L, SetBorder);
			LuaDLL.lua_setfield(L, -2, "SetBorder");
			LuaDLL.lua_pushstdcallcfunction(L, CopyFrom);
			LuaDLL.lua_setfield(L, -2, "CopyFrom");
			LuaDLL.lua_pushstdcallcfunction(L, CopyBorderFrom);
			LuaDLL.lua_setfield(L, -2, "CopyBorderFrom");
			LuaDLL.lua_pushstdcallcfunction(L, UISpriteData);
			LuaDLL.lua_setfield(L, -2, "UISpriteData");
			// Exposes the shared LuaStatic.removeGameObjectFrameCache callback under the name
			// "unbind", so this type uses the common removal routine rather than a callback of its
			// own.
			LuaDLL.lua_pushstdcallcfunction(L, LuaStatic.removeGameObjectFrameCache);
			LuaDLL.lua_setfield(L, -2, "unbind");
			// The table is duplicated because lua_setglobal pops its argument. The original stays
			// on the stack for the __index link below.
			LuaDLL.lua_pushvalue(L, -1);
			LuaDLL.lua_setglobal(L, "mtUISpriteData");
			// A second table is created whose __index field refers to the callback table. It is
			// stored as mtpUISpriteData and can serve as a metatable through which keys such as
			// "get_x" resolve.
			LuaDLL.lua_newtable(L);
			LuaDLL.lua_pushvalue(L, -2);
			LuaDLL.lua_setfield(L, -2, "__index");
			LuaDLL.lua_setglobal(L, "mtpUISpriteData");
			// Pops the callback table, leaving the stack at the height it had before Register ran.
			LuaDLL.lua_pop(L, 1);
		}
		public static void SetMtLink(IntPtr L)
		{
			// The global is read back here, so it is nil unless Register has already run on this
			// state. Stack after this step and the next: [mt, T], where T is the new table that
			// receives the name and __gc fields.
			LuaDLL.lua_getglobal(L, "mtUISpriteData");
			LuaDLL.lua_newtable(L);
			LuaDLL.lua_pushstring(L, "UISpriteData");
			LuaDLL.lua_setfield(L, -2, "name");
			LuaDLL.lua_pushstdcallcfunction(L, LuaStatic.GameObjectGC);
			LuaDLL.lua_setfield(L, -2, "__gc");
			// Pushes a third table M and then the createcstable function. Each pushvalue(-4) then
			// copies, in turn, mt, T and M, because every push shifts the earlier entries down by
			// one.
			LuaDLL.lua_newtable(L);
			LuaDLL.lua_getglobal(L, "createcstable");
			LuaDLL.lua_pushvalue(L, -4);
			LuaDLL.lua_pushvalue(L, -4);
			LuaDLL.lua_pushvalue(L, -4);
			// Calls createcstable(mt, T, M) with no results requested. The function and its three
			// arguments are removed, leaving [mt, T, M].
			LuaDLL.lua_pcall(L, 3, 0, 0);
			// Pops M and installs it as the metatable of T, so whatever createcstable placed in M
			// governs lookups on T.
			LuaDLL.lua_setmetatable(L, -2);
			// Publishes T, which carries the name field and the __gc hook pointing at
			// LuaStatic.GameObjectGC, as the global UISpriteData, and leaves [mt] on the stack.
			LuaDLL.lua_setglobal(L, "UISpriteData");
			// Pops the mtUISpriteData copy read at the start, so SetMtLink leaves the stack
			// balanced.
			LuaDLL.lua_pop(L, 1);
		}}
}
