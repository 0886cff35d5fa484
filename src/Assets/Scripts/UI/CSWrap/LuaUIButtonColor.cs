/*
 * Exposes a UIButtonColor component to Lua as C callbacks that work on the Lua stack. Each
 * callback takes the wrapped component as argument 1. Getters push one value and return 1, while
 * setters and forwarded methods read argument 2 onward and return 0. Register must run first: it
 * gathers the callbacks into a method table stored as global mtUIButtonColor, plus a proxy
 * mtpUIButtonColor whose __index is that table. SetMtLink then chains the method table to
 * mtpUIWidgetContainer, so names not found here resolve to the parent binding, and publishes the
 * class table UIButtonColor through the Lua function createcstable.
 */
using System;
using System.Collections.Generic;

namespace LuaInterface
{
	public class LuaUIButtonColor
	{
		public LuaUIButtonColor()
		{
		}

		/// <summary>
		/// Holds the same dictionary instance as LuaStatic.objs, not a copy; keys are Lua userdata
		/// addresses as longs, which is how get_isnil looks objects up.
		/// </summary>
		public static readonly Dictionary<long, object> objs = LuaStatic.objs;

		/// <summary>
		/// Getter pattern: argument 1 is the wrapped object, one value is pushed, and the return of
		/// 1 is the number of results Lua receives.
		/// </summary>
		[MonoPInvokeCallback(typeof(LuaCSFunction))]
		public static int get_state(IntPtr L)
		{
			// The as-cast gives null both when GetObj returns null and when it returns an object
			// of another type, and either case produces a traceback and a Lua error instead of
			// going on.
			UIButtonColor self = Funcs.GetObj(L, 1) as UIButtonColor;
			if (null == self)
			{
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			// The enum travels as its underlying integer, so Lua sees numbers, not names;
			// set_state and SetState do the reverse cast.
			LuaDLL.lua_pushinteger(L, (int)self.state);
			return 1;
		}

		/// <summary>
		/// Setter pattern: argument 1 is the object and argument 2 the new value; nothing is
		/// pushed, so it returns 0.
		/// </summary>
		[MonoPInvokeCallback(typeof(LuaCSFunction))]
		public static int set_state(IntPtr L)
		{
			UIButtonColor self = Funcs.GetObj(L, 1) as UIButtonColor;
			if (null == self)
			{
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			// The integer is cast straight to the enum with no range check, so any integer is
			// stored even if no named State has that value.
			self.state = (UIButtonColor.State)LuaDLL.lua_tointeger(L, 2);
			return 0;
		}

		[MonoPInvokeCallback(typeof(LuaCSFunction))]
		public static int get_defaultColor(IntPtr L)
		{
			UIButtonColor self = Funcs.GetObj(L, 1) as UIButtonColor;
			if (null == self)
			{
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			// Colors go through addGameObject2Lua with the type name "Color", the same route the
			// GameObject getters use.
			LuaStatic.addGameObject2Lua(L, self.defaultColor, "Color");
			return 1;
		}

		[MonoPInvokeCallback(typeof(LuaCSFunction))]
		public static int set_defaultColor(IntPtr L)
		{
			UIButtonColor self = Funcs.GetObj(L, 1) as UIButtonColor;
			if (null == self)
			{
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			// A nil argument 2 resets the color to default(Color), with all four components 0,
			// rather than keeping the old value.
			if (!LuaDLL.lua_isnil(L, 2))
			{
				// This is an unboxing cast, so GetObj must return a boxed Color; any other object
				// type throws InvalidCastException.
				self.defaultColor = (global::UnityEngine.Color)Funcs.GetObj(L, 2);
			}
			else
			{
				self.defaultColor = new global::UnityEngine.Color();
			}
			return 0;
		}

		[MonoPInvokeCallback(typeof(LuaCSFunction))]
		public static int get_isEnabled(IntPtr L)
		{
			UIButtonColor self = Funcs.GetObj(L, 1) as UIButtonColor;
			if (null == self)
			{
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			LuaDLL.lua_pushboolean(L, self.isEnabled);
			return 1;
		}

		[MonoPInvokeCallback(typeof(LuaCSFunction))]
		public static int set_isEnabled(IntPtr L)
		{
			UIButtonColor self = Funcs.GetObj(L, 1) as UIButtonColor;
			if (null == self)
			{
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			// lua_toboolean follows Lua truthiness, where only nil and false are false, so a
			// missing argument 2 disables and a 0 enables.
			self.isEnabled = LuaDLL.lua_toboolean(L, 2);
			return 0;
		}

		[MonoPInvokeCallback(typeof(LuaCSFunction))]
		public static int get_tweenTarget(IntPtr L)
		{
			UIButtonColor self = Funcs.GetObj(L, 1) as UIButtonColor;
			if (null == self)
			{
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			// tweenTarget is a GameObject, so this comparison uses Unity's overloaded equality and
			// also treats a destroyed object as null, which is pushed with an empty type name.
			if(null== self.tweenTarget)
			{
				LuaStatic.addGameObject2Lua(L, null, "");
			}
			else
			{
				LuaStatic.addGameObject2Lua(L, self.tweenTarget, "GameObject");
			}
			return 1;
		}

		[MonoPInvokeCallback(typeof(LuaCSFunction))]
		public static int set_tweenTarget(IntPtr L)
		{
			UIButtonColor self = Funcs.GetObj(L, 1) as UIButtonColor;
			if (null == self)
			{
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			// nil clears the reference; any other value must be a GameObject or the explicit cast
			// throws.
			if (!LuaDLL.lua_isnil(L, 2))
			{
				self.tweenTarget = (global::UnityEngine.GameObject)Funcs.GetObj(L, 2);
			}
			else
			{
				self.tweenTarget = null;
			}
			return 0;
		}

		[MonoPInvokeCallback(typeof(LuaCSFunction))]
		public static int get_hover(IntPtr L)
		{
			UIButtonColor self = Funcs.GetObj(L, 1) as UIButtonColor;
			if (null == self)
			{
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			LuaStatic.addGameObject2Lua(L, self.hover, "Color");
			return 1;
		}

		[MonoPInvokeCallback(typeof(LuaCSFunction))]
		public static int set_hover(IntPtr L)
		{
			UIButtonColor self = Funcs.GetObj(L, 1) as UIButtonColor;
			if (null == self)
			{
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			if (!LuaDLL.lua_isnil(L, 2))
			{
				self.hover = (global::UnityEngine.Color)Funcs.GetObj(L, 2);
			}
			else
			{
				self.hover = new global::UnityEngine.Color();
			}
			return 0;
		}

		[MonoPInvokeCallback(typeof(LuaCSFunction))]
		public static int get_pressed(IntPtr L)
		{
			UIButtonColor self = Funcs.GetObj(L, 1) as UIButtonColor;
			if (null == self)
			{
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			LuaStatic.addGameObject2Lua(L, self.pressed, "Color");
			return 1;
		}

		[MonoPInvokeCallback(typeof(LuaCSFunction))]
		public static int set_pressed(IntPtr L)
		{
			UIButtonColor self = Funcs.GetObj(L, 1) as UIButtonColor;
			if (null == self)
			{
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			if (!LuaDLL.lua_isnil(L, 2))
			{
				self.pressed = (global::UnityEngine.Color)Funcs.GetObj(L, 2);
			}
			else
			{
				self.pressed = new global::UnityEngine.Color();
			}
			return 0;
		}

		[MonoPInvokeCallback(typeof(LuaCSFunction))]
		public static int get_disabledColor(IntPtr L)
		{
			UIButtonColor self = Funcs.GetObj(L, 1) as UIButtonColor;
			if (null == self)
			{
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			LuaStatic.addGameObject2Lua(L, self.disabledColor, "Color");
			return 1;
		}

		[MonoPInvokeCallback(typeof(LuaCSFunction))]
		public static int set_disabledColor(IntPtr L)
		{
			UIButtonColor self = Funcs.GetObj(L, 1) as UIButtonColor;
			if (null == self)
			{
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			if (!LuaDLL.lua_isnil(L, 2))
			{
				self.disabledColor = (global::UnityEngine.Color)Funcs.GetObj(L, 2);
			}
			else
			{
				self.disabledColor = new global::UnityEngine.Color();
			}
			return 0;
		}

		[MonoPInvokeCallback(typeof(LuaCSFunction))]
		public static int get_duration(IntPtr L)
		{
			UIButtonColor self = Funcs.GetObj(L, 1) as UIButtonColor;
			if (null == self)
			{
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			// duration is a float widened to a Lua number, and set_duration narrows it back, so
			// values float cannot hold exactly, such as 0.1, read back slightly different.
			LuaDLL.lua_pushnumber(L, self.duration);
			return 1;
		}

		[MonoPInvokeCallback(typeof(LuaCSFunction))]
		public static int set_duration(IntPtr L)
		{
			UIButtonColor self = Funcs.GetObj(L, 1) as UIButtonColor;
			if (null == self)
			{
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			self.duration = (float)LuaDLL.lua_tonumber(L, 2);
			return 0;
		}

		/// <summary>
		/// Methods with no return value push nothing and return 0 after forwarding the call.
		/// </summary>
		[MonoPInvokeCallback(typeof(LuaCSFunction))]
		public static int ResetDefaultColor(IntPtr L)
		{
			UIButtonColor self = Funcs.GetObj(L, 1) as UIButtonColor;
			if (null == self)
			{
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			self.ResetDefaultColor();
			return 0;
		}

		[MonoPInvokeCallback(typeof(LuaCSFunction))]
		public static int SetState(IntPtr L)
		{
			UIButtonColor self = Funcs.GetObj(L, 1) as UIButtonColor;
			if (null == self)
			{
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			// Argument 2 is the state as an integer and argument 3 a Lua truthy flag; the initial
			// Normal and false are always replaced by the reads that follow.
			global::UIButtonColor.State arg0 = global::UIButtonColor.State.Normal;
			arg0 = (global::UIButtonColor.State)LuaDLL.lua_tointeger(L, 2);
			bool arg1 = false;
			arg1 = LuaDLL.lua_toboolean(L, 3);
			self.SetState(arg0, arg1);
			return 0;
		}

		[MonoPInvokeCallback(typeof(LuaCSFunction))]
		public static int UpdateColor(IntPtr L)
		{
			UIButtonColor self = Funcs.GetObj(L, 1) as UIButtonColor;
			if (null == self)
			{
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			bool arg0 = false;
			// A missing argument 2 reads as false.
			arg0 = LuaDLL.lua_toboolean(L, 2);
			self.UpdateColor(arg0);
			return 0;
		}

		[MonoPInvokeCallback(typeof(LuaCSFunction))]
		public static int get_isnil(IntPtr L)
		{
			// Reads argument 1 as a raw userdata address and checks it against the shared objs
			// table instead of calling GetObj, so a missing object comes back as a boolean rather
			// than a nullobj error.
			IntPtr ptr = LuaDLL.lua_touserdata(L, 1);
			global::UIButtonColor self = null;
			object o = null;
			// Pushes true when the address has no entry, and otherwise whether the stored entry
			// compares equal to null.
			if (objs.TryGetValue(ptr.ToInt64(), out o))
			{
				self = (global::UIButtonColor)o;
				LuaDLL.lua_pushboolean(L, null == self);
			}
			else
			{
				LuaDLL.lua_pushboolean(L, true);
			}
			return 1;
		}

		/// <summary>
		/// Builds the method table whose keys are the names Lua calls, with properties as
		/// get_x/set_x pairs and unbind mapped to LuaStatic.removeGameObjectFrameCache; the stack
		/// ends as it started.
		/// </summary>
		public static void Register(IntPtr L)
		{
			LuaDLL.lua_newtable(L);
			LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(get_state));
			LuaDLL.lua_setfield(L, -2, "get_state");
			LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(set_state));
			LuaDLL.lua_setfield(L, -2, "set_state");
			LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(get_defaultColor));
			LuaDLL.lua_setfield(L, -2, "get_defaultColor");
			LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(set_defaultColor));
			LuaDLL.lua_setfield(L, -2, "set_defaultColor");
			LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(get_isEnabled));
			LuaDLL.lua_setfield(L, -2, "get_isEnabled");
			LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(set_isEnabled));
			LuaDLL.lua_setfield(L, -2, "set_isEnabled");
			LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(get_tweenTarget));
			LuaDLL.lua_setfield(L, -2, "get_tweenTarget");
			LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(set_tweenTarget));
			LuaDLL.lua_setfield(L, -2, "set_tweenTarget");
			LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(get_hover));
			LuaDLL.lua_setfield(L, -2, "get_hover");
			LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(set_hover));
			LuaDLL.lua_setfield(L, -2, "set_hover");
			LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(get_pressed));
			LuaDLL.lua_setfield(L, -2, "get_pressed");
			LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(set_pressed));
			LuaDLL.lua_setfield(L, -2, "set_pressed");
			LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(get_disabledColor));
			LuaDLL.lua_setfield(L, -2, "get_disabledColor");
			LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(set_disabledColor));
			LuaDLL.lua_setfield(L, -2, "set_disabledColor");
			LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(get_duration));
			LuaDLL.lua_setfield(L, -2, "get_duration");
			LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(set_duration));
			LuaDLL.lua_setfield(L, -2, "set_duration");
			LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(ResetDefaultColor));
			LuaDLL.lua_setfield(L, -2, "ResetDefaultColor");
			LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(SetState));
			LuaDLL.lua_setfield(L, -2, "SetState");
			LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(UpdateColor));
			LuaDLL.lua_setfield(L, -2, "UpdateColor");
			LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(get_isnil));
			LuaDLL.lua_setfield(L, -2, "get_isnil");
			LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(LuaStatic.removeGameObjectFrameCache));
			LuaDLL.lua_setfield(L, -2, "unbind");
			// Stack: [T] after the fields, pushvalue gives [T, T], and setglobal stores one copy
			// as mtUIButtonColor. A new proxy P then gets P.__index = T and becomes
			// mtpUIButtonColor, and the final pop removes T.
			LuaDLL.lua_pushvalue(L, -1);
			LuaDLL.lua_setglobal(L, "mtUIButtonColor");
			LuaDLL.lua_newtable(L);
			LuaDLL.lua_pushvalue(L, -2);
			LuaDLL.lua_setfield(L, -2, "__index");
			LuaDLL.lua_setglobal(L, "mtpUIButtonColor");
			LuaDLL.lua_pop(L, 1);
		}

		/// <summary>
		/// Must run after this class's Register and after the parent binding has set
		/// mtpUIWidgetContainer, since both globals are read here.
		/// </summary>
		public static void SetMtLink(IntPtr L)
		{
			LuaDLL.lua_getglobal(L, "mtUIButtonColor");
			LuaDLL.lua_getglobal(L, "mtpUIWidgetContainer");
			// Makes the parent's proxy the method table's metatable, so a lookup that misses here
			// goes through its __index to the parent method table; a nil global leaves the method
			// table with no metatable.
			LuaDLL.lua_setmetatable(L, -2);
			// Stack is now [T, M]: M is the class table, given the name UIButtonColor and
			// GameObjectGC as its __gc.
			LuaDLL.lua_newtable(L);
			LuaDLL.lua_pushstring(L, "UIButtonColor");
			LuaDLL.lua_setfield(L, -2, "name");
			LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(LuaStatic.GameObjectGC));
			LuaDLL.lua_setfield(L, -2, "__gc");
			// Stack becomes [T, M, N, createcstable], and each pushvalue(-4) copies the next of T,
			// M, N, so the call is createcstable(T, M, N) with no results kept.
			LuaDLL.lua_newtable(L);
			LuaDLL.lua_getglobal(L, "createcstable");
			LuaDLL.lua_pushvalue(L, -4);
			LuaDLL.lua_pushvalue(L, -4);
			LuaDLL.lua_pushvalue(L, -4);
			LuaDLL.lua_pcall(L, 3, 0, 0);
			// Pops N as M's metatable and stores M as global UIButtonColor; the last pop removes T
			// and restores the stack.
			LuaDLL.lua_setmetatable(L, -2);
			LuaDLL.lua_setglobal(L, "UIButtonColor");
			LuaDLL.lua_pop(L, 1);
		}
	}
}
