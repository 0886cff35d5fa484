/*
 * Exposes the fields of three button components (UIButtonMessage, UIButtonOffset and
 * UIButtonRotation) to Lua, with one binding class each made of static callbacks that read their
 * arguments off the Lua stack. Each accessor takes the wrapped component at stack index 1, and
 * setters take the new value at index 2. Getters report one result and setters report none.
 * Register builds a class's table of accessors and publishes it as the globals mt<Name> and
 * mtp<Name>. SetMtLink later reads mt<Name> back, chains it to mtpMonoBehaviour and passes it to
 * the Lua function createcstable, so Register must run first. All three classes share the object
 * map LuaStatic.objs.
 */
namespace LuaInterface
{
	using System;
    using System.Collections.Generic;
	public class LuaUIButtonMessage
	{
		/// <summary>
		/// Alias of the shared map from userdata address (as a long) to the bound object; in this
		/// class only get_isnil reads it.
		/// </summary>
		static public readonly Dictionary<long, System.Object> objs = LuaStatic.objs;
		
		[MonoPInvokeCallback(typeof(LuaCSFunction))]
		static public int get_target(IntPtr L)
		{
			// The `as` cast turns both a missing object and one of another type into null, so
			// either case takes the error branch below.
			UIButtonMessage self = Funcs.GetObj(L, 1) as UIButtonMessage;
			
			if (self == null)
			{
				// Builds the traceback message before lua_error raises it to the Lua caller.
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			
			if (self.target == null)
			{
				// A null target is still handed to addGameObject2Lua, with an empty type name, and
				// the method returns 1, so that call is relied on to leave one value for Lua even
				// for null.
				LuaStatic.addGameObject2Lua(L, null, string.Empty);
			}
			else
			{
				LuaStatic.addGameObject2Lua(L, self.target, "GameObject");
			}
			
			return 1;
		}
		
		[MonoPInvokeCallback(typeof(LuaCSFunction))]
		static public int set_target(IntPtr L)
		{
			UIButtonMessage self = Funcs.GetObj(L, 1) as UIButtonMessage;
			
			if (self == null)
			{
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			
			// Nil clears the field. Any other value must resolve through Funcs.GetObj to a
			// GameObject or to null, since the explicit cast throws InvalidCastException for any
			// other type.
			if (!LuaDLL.lua_isnil(L, 2))
			{
				self.target = (UnityEngine.GameObject)Funcs.GetObj(L, 2);
			}
			else
			{
				self.target = null;
			}
			
			return 0;
		}
		
		[MonoPInvokeCallback(typeof(LuaCSFunction))]
		static public int get_functionName(IntPtr L)
		{
			UIButtonMessage self = Funcs.GetObj(L, 1) as UIButtonMessage;
			
			if (self == null)
			{
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			
			LuaDLL.lua_pushstring(L, self.functionName);
			return 1;
		}
		
		[MonoPInvokeCallback(typeof(LuaCSFunction))]
		static public int set_functionName(IntPtr L)
		{
			UIButtonMessage self = Funcs.GetObj(L, 1) as UIButtonMessage;
			
			if (self == null)
			{
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			
			// Returns 0 because a setter pushes nothing back to Lua.
			self.functionName = LuaDLL.lua_tostring(L, 2);
			return 0;
		}
		
		[MonoPInvokeCallback(typeof(LuaCSFunction))]
		static public int get_trigger(IntPtr L)
		{
			UIButtonMessage self = Funcs.GetObj(L, 1) as UIButtonMessage;
			
			if (self == null)
			{
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			
			// The enum crosses to Lua as its underlying integer, so Lua code compares trigger
			// against numbers, not names.
			LuaDLL.lua_pushinteger(L, (int)self.trigger);
			return 1;
		}
		
		[MonoPInvokeCallback(typeof(LuaCSFunction))]
		static public int set_trigger(IntPtr L)
		{
			UIButtonMessage self = Funcs.GetObj(L, 1) as UIButtonMessage;
			
			if (self == null)
			{
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			
			// The integer is cast back without checking it against the enum's defined members, so
			// any number is stored as it is.
			self.trigger = (UIButtonMessage.Trigger)LuaDLL.lua_tointeger(L, 2);
			return 0;
		}
		
		[MonoPInvokeCallback(typeof(LuaCSFunction))]
		static public int get_includeChildren(IntPtr L)
		{
			UIButtonMessage self = Funcs.GetObj(L, 1) as UIButtonMessage;
			
			if (self == null)
			{
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			
			LuaDLL.lua_pushboolean(L, self.includeChildren);
			return 1;
		}
		
		[MonoPInvokeCallback(typeof(LuaCSFunction))]
		static public int set_includeChildren(IntPtr L)
		{
			UIButtonMessage self = Funcs.GetObj(L, 1) as UIButtonMessage;
			
			if (self == null)
			{
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			
			// Lua truthiness applies: only nil and false give false, so passing 0 or an empty
			// string sets includeChildren to true.
			self.includeChildren = LuaDLL.lua_toboolean(L, 2);
			return 0;
		}
		
		[MonoPInvokeCallback(typeof(LuaCSFunction))]
		static public int get_isnil(IntPtr L)
		{
			// Unlike the accessors, this does not call Funcs.GetObj. It uses the raw userdata
			// address at index 1 as the key into objs, so it can answer for a handle whose object
			// is gone.
			IntPtr objPtr = LuaDLL.lua_touserdata(L, 1);
			UIButtonMessage obj = null;
			System.Object outobj = null;
			
			// A missing key reports true. For example, a handle whose entry has been removed from
			// objs yields true without touching any component.
			if (objs.TryGetValue(objPtr.ToInt64(), out outobj))
			{
				obj = (UIButtonMessage)outobj;
				// A found entry reports whether the stored component compares equal to null.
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
			// Stack after this call: [accessors]. Each push/setfield pair below adds one function
			// and pops it again, so the table stays at -1.
			LuaDLL.lua_newtable(L);
			LuaDLL.lua_pushstdcallcfunction(L, get_target);
			LuaDLL.lua_setfield(L, -2, "get_target");
			LuaDLL.lua_pushstdcallcfunction(L, set_target);
			LuaDLL.lua_setfield(L, -2, "set_target");
			LuaDLL.lua_pushstdcallcfunction(L, get_functionName);
			LuaDLL.lua_setfield(L, -2, "get_functionName");
			LuaDLL.lua_pushstdcallcfunction(L, set_functionName);
			LuaDLL.lua_setfield(L, -2, "set_functionName");
			LuaDLL.lua_pushstdcallcfunction(L, get_trigger);
			LuaDLL.lua_setfield(L, -2, "get_trigger");
			LuaDLL.lua_pushstdcallcfunction(L, set_trigger);
			LuaDLL.lua_setfield(L, -2, "set_trigger");
			LuaDLL.lua_pushstdcallcfunction(L, get_includeChildren);
			LuaDLL.lua_setfield(L, -2, "get_includeChildren");
			LuaDLL.lua_pushstdcallcfunction(L, set_includeChildren);
			LuaDLL.lua_setfield(L, -2, "set_includeChildren");
			LuaDLL.lua_pushstdcallcfunction(L, get_isnil);
			LuaDLL.lua_setfield(L, -2, "get_isnil");
			LuaDLL.lua_pushstdcallcfunction(L, LuaStatic.removeGameObjectFrameCache);
			// The field "unbind" maps to the shared LuaStatic.removeGameObjectFrameCache rather
			// than a class-specific callback.
			LuaDLL.lua_setfield(L, -2, "unbind");
			// The copy is needed because lua_setglobal pops its value, and the original must stay
			// on the stack for the proxy below.
			LuaDLL.lua_pushvalue(L, -1);
			LuaDLL.lua_setglobal(L, "mtUIButtonMessage");
			
			// Builds the proxy table whose __index is the accessor table, so lookups through
			// mtpUIButtonMessage fall back to the accessors. SetMtLink chains to another class's
			// proxy in the same way through mtpMonoBehaviour.
			LuaDLL.lua_newtable(L);
			LuaDLL.lua_pushvalue(L, -2);
			LuaDLL.lua_setfield(L, -2, "__index");
			LuaDLL.lua_setglobal(L, "mtpUIButtonMessage");
			
			// Pops the accessor table, so Register leaves the stack as it found it.
			LuaDLL.lua_pop(L, 1);
		}
		
		public static void SetMtLink(IntPtr L)
		{
			// Makes mtpMonoBehaviour the metatable of the accessor table, so a key missing here
			// continues to that table's __index.
			LuaDLL.lua_getglobal(L, "mtUIButtonMessage");
			LuaDLL.lua_getglobal(L, "mtpMonoBehaviour");
			LuaDLL.lua_setmetatable(L, -2);
			
			// Stack here: [accessors, info], where info is the table that gets the name and the
			// __gc handler.
			LuaDLL.lua_newtable(L);
			LuaDLL.lua_pushstring(L, "UIButtonMessage");
			LuaDLL.lua_setfield(L, -2, "name");
			LuaDLL.lua_pushstdcallcfunction(L, LuaStatic.GameObjectGC);
			LuaDLL.lua_setfield(L, -2, "__gc");
			// Stack: [accessors, info, extra], with the third table still empty at this point.
			LuaDLL.lua_newtable(L);
			
			LuaDLL.lua_getglobal(L, "createcstable");
			
			// After createcstable is pushed, index -4 is in turn the accessors, info and extra
			// tables, so the three identical pushes pass them in that order.
			LuaDLL.lua_pushvalue(L, -4);
			LuaDLL.lua_pushvalue(L, -4);
			LuaDLL.lua_pushvalue(L, -4);
			// Asks for zero results, and the pcall status is not examined here.
			LuaDLL.lua_pcall(L, 3, 0, 0);
			
			// Sets extra as the metatable of info and publishes info as the global
			// UIButtonMessage. The final pop then removes the accessor table, leaving the stack
			// balanced.
			LuaDLL.lua_setmetatable(L, -2);
			LuaDLL.lua_setglobal(L, "UIButtonMessage");
			LuaDLL.lua_pop(L, 1);
		}
	}
	
	/// <summary>
	/// Same binding pattern for UIButtonOffset: a Transform tweenTarget, two Vector3 fields and a
	/// float duration.
	/// </summary>
	public class LuaUIButtonOffset
	{
		static public readonly Dictionary<long, System.Object> objs = LuaStatic.objs;
		
		[MonoPInvokeCallback(typeof(LuaCSFunction))]
		static public int get_tweenTarget(IntPtr L)
		{
			UIButtonOffset self = Funcs.GetObj(L, 1) as UIButtonOffset;
			
			if (self == null)
			{
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			
			if (self.tweenTarget == null)
			{
				LuaStatic.addGameObject2Lua(L, null, string.Empty);
			}
			else
			{
				// Same as the GameObject getter, but passes the type name "Transform".
				LuaStatic.addGameObject2Lua(L, self.tweenTarget, "Transform");
			}
			
			return 1;
		}
		
		[MonoPInvokeCallback(typeof(LuaCSFunction))]
		static public int set_tweenTarget(IntPtr L)
		{
			UIButtonOffset self = Funcs.GetObj(L, 1) as UIButtonOffset;
			
			if (self == null)
			{
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			
			if (!LuaDLL.lua_isnil(L, 2))
			{
				// The value must resolve to a Transform or to null, or the explicit cast throws.
				self.tweenTarget = (UnityEngine.Transform)Funcs.GetObj(L, 2);
			}
			else
			{
				self.tweenTarget = null;
			}
			
			return 0;
		}
		
		[MonoPInvokeCallback(typeof(LuaCSFunction))]
		static public int get_hover(IntPtr L)
		{
			UIButtonOffset self = Funcs.GetObj(L, 1) as UIButtonOffset;
			
			if (self == null)
			{
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			
			// Vector3 marshalling is delegated to LuaStatic, and returning 1 relies on
			// WriteVector3ToLua pushing exactly one value.
			LuaStatic.WriteVector3ToLua(L, self.hover);
			return 1;
		}
		
		[MonoPInvokeCallback(typeof(LuaCSFunction))]
		static public int set_hover(IntPtr L)
		{
			UIButtonOffset self = Funcs.GetObj(L, 1) as UIButtonOffset;
			
			if (self == null)
			{
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			
			UnityEngine.Vector3 tempValue = new UnityEngine.Vector3();
			// Reads the vector from argument index 2 and overwrites the default-constructed value
			// above.
			tempValue = LuaStatic.ReadVector3FromLua(L, 2);
			self.hover = tempValue;
			
			return 0;
		}
		
		[MonoPInvokeCallback(typeof(LuaCSFunction))]
		static public int get_pressed(IntPtr L)
		{
			UIButtonOffset self = Funcs.GetObj(L, 1) as UIButtonOffset;
			
			if (self == null)
			{
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			
			LuaStatic.WriteVector3ToLua(L, self.pressed);
			return 1;
		}
		
		[MonoPInvokeCallback(typeof(LuaCSFunction))]
		static public int set_pressed(IntPtr L)
		{
			UIButtonOffset self = Funcs.GetObj(L, 1) as UIButtonOffset;
			
			if (self == null)
			{
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			
			UnityEngine.Vector3 tempValue = new UnityEngine.Vector3();
			tempValue = LuaStatic.ReadVector3FromLua(L, 2);
			self.pressed = tempValue;
			
			return 0;
		}
		
		[MonoPInvokeCallback(typeof(LuaCSFunction))]
		static public int get_duration(IntPtr L)
		{
			UIButtonOffset self = Funcs.GetObj(L, 1) as UIButtonOffset;
			
			if (self == null)
			{
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			
			LuaDLL.lua_pushnumber(L, self.duration);
			return 1;
		}
		
		[MonoPInvokeCallback(typeof(LuaCSFunction))]
		static public int set_duration(IntPtr L)
		{
			UIButtonOffset self = Funcs.GetObj(L, 1) as UIButtonOffset;
			
			if (self == null)
			{
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			
			// lua_tonumber yields a double that is narrowed to float, so 0.1 from Lua is stored as
			// the nearest float, about 0.100000001.
			self.duration = (float)LuaDLL.lua_tonumber(L, 2);
			return 0;
		}
		
		[MonoPInvokeCallback(typeof(LuaCSFunction))]
		static public int get_isnil(IntPtr L)
		{
			IntPtr objPtr = LuaDLL.lua_touserdata(L, 1);
			UIButtonOffset obj = null;
			System.Object outobj = null;
			
			// Same address lookup as in the message binding: a missing entry or a null object
			// reports true.
			if (objs.TryGetValue(objPtr.ToInt64(), out outobj))
			{
				obj = (UIButtonOffset)outobj;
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
			// Same table layout as the message binding, published as mtUIButtonOffset and
			// mtpUIButtonOffset.
			LuaDLL.lua_newtable(L);
			LuaDLL.lua_pushstdcallcfunction(L, get_tweenTarget);
			LuaDLL.lua_setfield(L, -2, "get_tweenTarget");
			LuaDLL.lua_pushstdcallcfunction(L, set_tweenTarget);
			LuaDLL.lua_setfield(L, -2, "set_tweenTarget");
			LuaDLL.lua_pushstdcallcfunction(L, get_hover);
			LuaDLL.lua_setfield(L, -2, "get_hover");
			LuaDLL.lua_pushstdcallcfunction(L, set_hover);
			LuaDLL.lua_setfield(L, -2, "set_hover");
			LuaDLL.lua_pushstdcallcfunction(L, get_pressed);
			LuaDLL.lua_setfield(L, -2, "get_pressed");
			LuaDLL.lua_pushstdcallcfunction(L, set_pressed);
			LuaDLL.lua_setfield(L, -2, "set_pressed");
			LuaDLL.lua_pushstdcallcfunction(L, get_duration);
			LuaDLL.lua_setfield(L, -2, "get_duration");
			LuaDLL.lua_pushstdcallcfunction(L, set_duration);
			LuaDLL.lua_setfield(L, -2, "set_duration");
			LuaDLL.lua_pushstdcallcfunction(L, get_isnil);
			LuaDLL.lua_setfield(L, -2, "get_isnil");
			LuaDLL.lua_pushstdcallcfunction(L, LuaStatic.removeGameObjectFrameCache);
			LuaDLL.lua_setfield(L, -2, "unbind");
			LuaDLL.lua_pushvalue(L, -1);
			LuaDLL.lua_setglobal(L, "mtUIButtonOffset");
			
			LuaDLL.lua_newtable(L);
			LuaDLL.lua_pushvalue(L, -2);
			LuaDLL.lua_setfield(L, -2, "__index");
			LuaDLL.lua_setglobal(L, "mtpUIButtonOffset");
			
			LuaDLL.lua_pop(L, 1);
		}
		
		public static void SetMtLink(IntPtr L)
		{
			LuaDLL.lua_getglobal(L, "mtUIButtonOffset");
			// Also chained under mtpMonoBehaviour, so SetMtLink needs that global already in
			// place.
			LuaDLL.lua_getglobal(L, "mtpMonoBehaviour");
			LuaDLL.lua_setmetatable(L, -2);
			
			LuaDLL.lua_newtable(L);
			LuaDLL.lua_pushstring(L, "UIButtonOffset");
			LuaDLL.lua_setfield(L, -2, "name");
			LuaDLL.lua_pushstdcallcfunction(L, LuaStatic.GameObjectGC);
			LuaDLL.lua_setfield(L, -2, "__gc");
			LuaDLL.lua_newtable(L);
			
			LuaDLL.lua_getglobal(L, "createcstable");
			
			// Same argument order for createcstable: accessors, info table, then the extra table.
			LuaDLL.lua_pushvalue(L, -4);
			LuaDLL.lua_pushvalue(L, -4);
			LuaDLL.lua_pushvalue(L, -4);
			LuaDLL.lua_pcall(L, 3, 0, 0);
			
			LuaDLL.lua_setmetatable(L, -2);
			LuaDLL.lua_setglobal(L, "UIButtonOffset");
			LuaDLL.lua_pop(L, 1);
		}
	}
	
	/// <summary>
	/// UIButtonRotation exposes the same field set as UIButtonOffset, and its binding repeats that
	/// class callback for callback.
	/// </summary>
	public class LuaUIButtonRotation
	{
		static public readonly Dictionary<long, System.Object> objs = LuaStatic.objs;
		
		[MonoPInvokeCallback(typeof(LuaCSFunction))]
		static public int get_tweenTarget(IntPtr L)
		{
			UIButtonRotation self = Funcs.GetObj(L, 1) as UIButtonRotation;
			
			if (self == null)
			{
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			
			if (self.tweenTarget == null)
			{
				LuaStatic.addGameObject2Lua(L, null, string.Empty);
			}
			else
			{
				// As in the offset binding, a non-null target goes to Lua tagged "Transform".
				LuaStatic.addGameObject2Lua(L, self.tweenTarget, "Transform");
			}
			
			return 1;
		}
		
		[MonoPInvokeCallback(typeof(LuaCSFunction))]
		static public int set_tweenTarget(IntPtr L)
		{
			UIButtonRotation self = Funcs.GetObj(L, 1) as UIButtonRotation;
			
			if (self == null)
			{
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			
			if (!LuaDLL.lua_isnil(L, 2))
			{
				// The explicit cast accepts only a Transform or null.
				self.tweenTarget = (UnityEngine.Transform)Funcs.GetObj(L, 2);
			}
			else
			{
				self.tweenTarget = null;
			}
			
			return 0;
		}
		
		[MonoPInvokeCallback(typeof(LuaCSFunction))]
		static public int get_hover(IntPtr L)
		{
			UIButtonRotation self = Funcs.GetObj(L, 1) as UIButtonRotation;
			
			if (self == null)
			{
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			
			LuaStatic.WriteVector3ToLua(L, self.hover);
			return 1;
		}
		
		[MonoPInvokeCallback(typeof(LuaCSFunction))]
		static public int set_hover(IntPtr L)
		{
			UIButtonRotation self = Funcs.GetObj(L, 1) as UIButtonRotation;
			
			if (self == null)
			{
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			
			UnityEngine.Vector3 tempValue = new UnityEngine.Vector3();
			// hover is taken as a Vector3 from index 2, just like pressed below.
			tempValue = LuaStatic.ReadVector3FromLua(L, 2);
			self.hover = tempValue;
			
			return 0;
		}
		
		[MonoPInvokeCallback(typeof(LuaCSFunction))]
		static public int get_pressed(IntPtr L)
		{
			UIButtonRotation self = Funcs.GetObj(L, 1) as UIButtonRotation;
			
			if (self == null)
			{
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			
			LuaStatic.WriteVector3ToLua(L, self.pressed);
			return 1;
		}
		
		[MonoPInvokeCallback(typeof(LuaCSFunction))]
		static public int set_pressed(IntPtr L)
		{
			UIButtonRotation self = Funcs.GetObj(L, 1) as UIButtonRotation;
			
			if (self == null)
			{
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			
			UnityEngine.Vector3 tempValue = new UnityEngine.Vector3();
			tempValue = LuaStatic.ReadVector3FromLua(L, 2);
			self.pressed = tempValue;
			
			return 0;
		}
		
		[MonoPInvokeCallback(typeof(LuaCSFunction))]
		static public int get_duration(IntPtr L)
		{
			UIButtonRotation self = Funcs.GetObj(L, 1) as UIButtonRotation;
			
			if (self == null)
			{
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			
			LuaDLL.lua_pushnumber(L, self.duration);
			return 1;
		}
		
		[MonoPInvokeCallback(typeof(LuaCSFunction))]
		static public int set_duration(IntPtr L)
		{
			UIButtonRotation self = Funcs.GetObj(L, 1) as UIButtonRotation;
			
			if (self == null)
			{
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			
			// Narrowed from double to float as in the offset binding.
			self.duration = (float)LuaDLL.lua_tonumber(L, 2);
			return 0;
		}
		
		[MonoPInvokeCallback(typeof(LuaCSFunction))]
		static public int get_isnil(IntPtr L)
		{
			IntPtr objPtr = LuaDLL.lua_touserdata(L, 1);
			UIButtonRotation obj = null;
			System.Object outobj = null;
			
			// A missing key reports true without casting anything.
			if (objs.TryGetValue(objPtr.ToInt64(), out outobj))
			{
				obj = (UIButtonRotation)outobj;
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
			// Builds the accessor table for UIButtonRotation with the same stack discipline.
			LuaDLL.lua_newtable(L);
			LuaDLL.lua_pushstdcallcfunction(L, get_tweenTarget);
			LuaDLL.lua_setfield(L, -2, "get_tweenTarget");
			LuaDLL.lua_pushstdcallcfunction(L, set_tweenTarget);
			LuaDLL.lua_setfield(L, -2, "set_tweenTarget");
			LuaDLL.lua_pushstdcallcfunction(L, get_hover);
			LuaDLL.lua_setfield(L, -2, "get_hover");
			LuaDLL.lua_pushstdcallcfunction(L, set_hover);
			LuaDLL.lua_setfield(L, -2, "set_hover");
			LuaDLL.lua_pushstdcallcfunction(L, get_pressed);
			LuaDLL.lua_setfield(L, -2, "get_pressed");
			LuaDLL.lua_pushstdcallcfunction(L, set_pressed);
			LuaDLL.lua_setfield(L, -2, "set_pressed");
			LuaDLL.lua_pushstdcallcfunction(L, get_duration);
			LuaDLL.lua_setfield(L, -2, "get_duration");
			LuaDLL.lua_pushstdcallcfunction(L, set_duration);
			LuaDLL.lua_setfield(L, -2, "set_duration");
			LuaDLL.lua_pushstdcallcfunction(L, get_isnil);
			LuaDLL.lua_setfield(L, -2, "get_isnil");
			LuaDLL.lua_pushstdcallcfunction(L, LuaStatic.removeGameObjectFrameCache);
			LuaDLL.lua_setfield(L, -2, "unbind");
			LuaDLL.lua_pushvalue(L, -1);
			// Keeps the accessor table on the stack after this global is set, for the proxy's
			// __index.
			LuaDLL.lua_setglobal(L, "mtUIButtonRotation");
			
			LuaDLL.lua_newtable(L);
			LuaDLL.lua_pushvalue(L, -2);
			LuaDLL.lua_setfield(L, -2, "__index");
			LuaDLL.lua_setglobal(L, "mtpUIButtonRotation");
			
			LuaDLL.lua_pop(L, 1);
		}
		
		public static void SetMtLink(IntPtr L)
		{
			LuaDLL.lua_getglobal(L, "mtUIButtonRotation");
			// Inherits lookups through mtpMonoBehaviour, like the other two bindings.
			LuaDLL.lua_getglobal(L, "mtpMonoBehaviour");
			LuaDLL.lua_setmetatable(L, -2);
			
			LuaDLL.lua_newtable(L);
			LuaDLL.lua_pushstring(L, "UIButtonRotation");
			LuaDLL.lua_setfield(L, -2, "name");
			LuaDLL.lua_pushstdcallcfunction(L, LuaStatic.GameObjectGC);
			LuaDLL.lua_setfield(L, -2, "__gc");
			LuaDLL.lua_newtable(L);
			
			LuaDLL.lua_getglobal(L, "createcstable");
			
			LuaDLL.lua_pushvalue(L, -4);
			LuaDLL.lua_pushvalue(L, -4);
			LuaDLL.lua_pushvalue(L, -4);
			// Runs createcstable with the accessors, info and extra tables, asking for no results.
			LuaDLL.lua_pcall(L, 3, 0, 0);
			
			LuaDLL.lua_setmetatable(L, -2);
			// Publishes the info table as the global UIButtonRotation once its metatable is set.
			LuaDLL.lua_setglobal(L, "UIButtonRotation");
			LuaDLL.lua_pop(L, 1);
		}
	}
}
