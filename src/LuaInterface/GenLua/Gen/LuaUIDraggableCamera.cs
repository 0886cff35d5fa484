/*
 * Exposes the UIDraggableCamera component's fields and methods to Lua as static callbacks that
 * take the raw Lua state. Each callback reads the component from stack slot 1 and raises a Lua
 * error if it is missing or of another type. It then converts slot 2 into a C# value or pushes a
 * field's value, and returns how many results it pushed. Register builds the function table and
 * publishes it as mtUIDraggableCamera, plus a proxy table mtpUIDraggableCamera that points to it
 * through __index. SetMtLink must run later, once mtpMonoBehaviour exists; it chains the function
 * table to that proxy and publishes the global UIDraggableCamera. get_isnil answers from the objs
 * dictionary shared with LuaStatic.
 */
using System;
using System.Collections.Generic;

namespace LuaInterface
{
    public class LuaUIDraggableCamera
    {
		public LuaUIDraggableCamera()
        {
        }
		/// <summary>
		/// This is the same dictionary instance as LuaStatic.objs, not a copy. It is keyed by the
		/// address of a Lua userdata, so get_isnil can tell whether a handle held by Lua still maps
		/// to an object.
		/// </summary>
		public static readonly Dictionary<long, object> objs = LuaStatic.objs;
		[MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int get_currentMomentum(IntPtr L)
        {
            // The as-cast turns both a missing object and an object of another type into null.
            // Both cases end in a traceback tagged "nullobj call" and a Lua error. Every callback
            // below opens with this same guard.
            UIDraggableCamera obj = Funcs.GetObj(L, 1) as UIDraggableCamera;
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            // Getters return 1 because they push exactly one value. Setters return 0 because they
            // push nothing.
            LuaStatic.WriteVector2ToLua(L, obj.currentMomentum);
            return 1;
        }
		[MonoPInvokeCallback(typeof(LuaCSFunction))]
		public static int set_currentMomentum(IntPtr L)
        {
            UIDraggableCamera obj = Funcs.GetObj(L, 1) as UIDraggableCamera;
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            UnityEngine.Vector2 res;
			res = new UnityEngine.Vector2();
			// The value stored is whatever ReadVector2FromLua decodes from slot 2. The Vector2
			// built on the line above is replaced by it.
			res = LuaStatic.ReadVector2FromLua(L, 2);
			obj.currentMomentum = res;
			return 0;
        }
		[MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int get_rootForBounds(IntPtr L)
        {
            UIDraggableCamera obj = Funcs.GetObj(L, 1) as UIDraggableCamera;
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            // A null reference is still pushed, through addGameObject2Lua with an empty type name.
            // So Lua always receives one value, which matches the return count of 1.
            if (obj.rootForBounds == null)
            {
                LuaStatic.addGameObject2Lua(L, null, string.Empty);
            }
            else
            {
			    LuaStatic.addGameObject2Lua(L, obj.rootForBounds, "Transform");
			}
			return 1;
        }
		[MonoPInvokeCallback(typeof(LuaCSFunction))]
		public static int set_rootForBounds(IntPtr L)
        {
            UIDraggableCamera obj = Funcs.GetObj(L, 1) as UIDraggableCamera;
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            // Lua nil clears the reference. Any other value goes through a direct cast, so an
            // object in slot 2 that is not a Transform throws InvalidCastException instead of
            // being stored.
            if (!LuaDLL.lua_isnil(L, 2))
			{
			    obj.rootForBounds = (UnityEngine.Transform)Funcs.GetObj(L,2);
			}
			else
			{
			    obj.rootForBounds = null;
			}
			return 0;
        }
		[MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int get_scale(IntPtr L)
        {
            UIDraggableCamera obj = Funcs.GetObj(L, 1) as UIDraggableCamera;
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            LuaStatic.WriteVector2ToLua(L, obj.scale);
            return 1;
        }
		[MonoPInvokeCallback(typeof(LuaCSFunction))]
		public static int set_scale(IntPtr L)
        {
            UIDraggableCamera obj = Funcs.GetObj(L, 1) as UIDraggableCamera;
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            UnityEngine.Vector2 res;
			res = new UnityEngine.Vector2();
			res = LuaStatic.ReadVector2FromLua(L, 2);
			obj.scale = res;
			return 0;
        }
		[MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int get_scrollWheelFactor(IntPtr L)
        {
            UIDraggableCamera obj = Funcs.GetObj(L, 1) as UIDraggableCamera;
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            // The float widens to a Lua number here. The setter narrows it back with a (float)
            // cast, so reading after a write gives the float-rounded value, not the exact number
            // Lua passed.
            LuaDLL.lua_pushnumber(L, obj.scrollWheelFactor);
            return 1;
        }
		[MonoPInvokeCallback(typeof(LuaCSFunction))]
		public static int set_scrollWheelFactor(IntPtr L)
        {
            UIDraggableCamera obj = Funcs.GetObj(L, 1) as UIDraggableCamera;
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            // lua_tonumber reads a non-numeric slot 2 as 0, so a wrong argument sets the factor to
            // 0 without an error.
            obj.scrollWheelFactor = (float)LuaDLL.lua_tonumber(L, 2);
			return 0;
        }
		[MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int get_dragEffect(IntPtr L)
        {
            UIDraggableCamera obj = Funcs.GetObj(L, 1) as UIDraggableCamera;
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            // The enum crosses to Lua as its underlying integer.
            LuaDLL.lua_pushinteger(L, (int)obj.dragEffect);
            return 1;
        }
		[MonoPInvokeCallback(typeof(LuaCSFunction))]
		public static int set_dragEffect(IntPtr L)
        {
            UIDraggableCamera obj = Funcs.GetObj(L, 1) as UIDraggableCamera;
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            // The cast does not check the range. An integer with no matching DragEffect member is
            // stored as is; setting 1 stores whatever member has the value 1.
            obj.dragEffect = (UIDragObject.DragEffect)LuaDLL.lua_tointeger(L, 2);
			return 0;
        }
		[MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int get_smoothDragStart(IntPtr L)
        {
            UIDraggableCamera obj = Funcs.GetObj(L, 1) as UIDraggableCamera;
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            LuaDLL.lua_pushboolean(L, obj.smoothDragStart);
            return 1;
        }
		[MonoPInvokeCallback(typeof(LuaCSFunction))]
		public static int set_smoothDragStart(IntPtr L)
        {
            UIDraggableCamera obj = Funcs.GetObj(L, 1) as UIDraggableCamera;
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            // Lua truthiness applies: only nil and false give false. Passing 0 therefore sets the
            // flag to true.
            obj.smoothDragStart = LuaDLL.lua_toboolean(L, 2);
			return 0;
        }
		[MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int get_momentumAmount(IntPtr L)
        {
            UIDraggableCamera obj = Funcs.GetObj(L, 1) as UIDraggableCamera;
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            LuaDLL.lua_pushnumber(L, obj.momentumAmount);
            return 1;
        }
		[MonoPInvokeCallback(typeof(LuaCSFunction))]
		public static int set_momentumAmount(IntPtr L)
        {
            UIDraggableCamera obj = Funcs.GetObj(L, 1) as UIDraggableCamera;
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            obj.momentumAmount = (float)LuaDLL.lua_tonumber(L, 2);
			return 0;
        }
		[MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int ConstrainToBounds(IntPtr L)
        {
			UIDraggableCamera obj= Funcs.GetObj(L, 1) as UIDraggableCamera;
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
			bool quiet = false;
			// A missing second argument reads as nil, so calling ConstrainToBounds with only self
			// runs it with quiet = false. The component's bool result is pushed back as the single
			// return value.
			quiet = LuaDLL.lua_toboolean(L, 2);
			bool res = obj.ConstrainToBounds(quiet);
			LuaDLL.lua_pushboolean(L, res);
			return 1;
        }
		[MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int Press(IntPtr L)
        {
			UIDraggableCamera obj= Funcs.GetObj(L, 1) as UIDraggableCamera;
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
			bool pressed = false;
			pressed = LuaDLL.lua_toboolean(L, 2);
			// Nothing is pushed, so 0 results are reported to Lua.
			obj.Press(pressed);
			return 0;
        }
		[MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int Drag(IntPtr L)
        {
			UIDraggableCamera obj= Funcs.GetObj(L, 1) as UIDraggableCamera;
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
			UnityEngine.Vector2 delta ;
			delta = new UnityEngine.Vector2();
			UnityEngine.Vector2 tempVar2;
			tempVar2 = new UnityEngine.Vector2();
			// The pair decoded from slot 2 becomes the drag delta. The two fresh Vector2 values
			// above are both replaced by it.
			tempVar2 = LuaStatic.ReadVector2FromLua(L, 2);
			delta = tempVar2;
			obj.Drag(delta);
			return 0;
        }
		[MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int Scroll(IntPtr L)
        {
			UIDraggableCamera obj= Funcs.GetObj(L, 1) as UIDraggableCamera;
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
			float amount = 0f;
			// A non-numeric amount reads as 0, so Scroll still runs, with a zero amount.
			amount = (float)LuaDLL.lua_tonumber(L, 2);
			obj.Scroll(amount);
			return 0;
        }
		[MonoPInvokeCallback(typeof(LuaCSFunction))]
		public static int get_isnil(IntPtr L)
		{
            // The handle's userdata address is the dictionary key. An unknown address reports
            // true, meaning Lua holds a handle with no registered object. A known entry reports
            // obj == null on the typed reference, so any == overload of UIDraggableCamera decides.
            // A stored value of another type makes the cast throw.
            IntPtr p = LuaDLL.lua_touserdata(L, 1);
			UIDraggableCamera obj = null;
			object tmpObj = null;
			if (objs.TryGetValue(((Int64)p), out tmpObj)) 
			{
				obj = (UIDraggableCamera)tmpObj;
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
		    // A new table sits at -1. Each pushed function is stored into it by setfield at index
		    // -2, which pops the function and leaves the table on top. The key unbind is bound to
		    // LuaStatic.removeGameObjectFrameCache.
		    LuaDLL.lua_newtable(L);
		    LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(get_currentMomentum));
			LuaDLL.lua_setfield(L, -2, "get_currentMomentum");
			LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(set_currentMomentum));
			LuaDLL.lua_setfield(L, -2, "set_currentMomentum");
			LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(get_rootForBounds));
			LuaDLL.lua_setfield(L, -2, "get_rootForBounds");
			LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(set_rootForBounds));
			LuaDLL.lua_setfield(L, -2, "set_rootForBounds");
			LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(get_scale));
			LuaDLL.lua_setfield(L, -2, "get_scale");
			LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(set_scale));
			LuaDLL.lua_setfield(L, -2, "set_scale");
			LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(get_scrollWheelFactor));
			LuaDLL.lua_setfield(L, -2, "get_scrollWheelFactor");
			LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(set_scrollWheelFactor));
			LuaDLL.lua_setfield(L, -2, "set_scrollWheelFactor");
			LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(get_dragEffect));
			LuaDLL.lua_setfield(L, -2, "get_dragEffect");
			LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(set_dragEffect));
			LuaDLL.lua_setfield(L, -2, "set_dragEffect");
			LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(get_smoothDragStart));
			LuaDLL.lua_setfield(L, -2, "get_smoothDragStart");
			LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(set_smoothDragStart));
			LuaDLL.lua_setfield(L, -2, "set_smoothDragStart");
			LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(get_momentumAmount));
			LuaDLL.lua_setfield(L, -2, "get_momentumAmount");
			LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(set_momentumAmount));
			LuaDLL.lua_setfield(L, -2, "set_momentumAmount");
			LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(ConstrainToBounds));
			LuaDLL.lua_setfield(L, -2, "ConstrainToBounds");
			LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(Press));
			LuaDLL.lua_setfield(L, -2, "Press");
			LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(Drag));
			LuaDLL.lua_setfield(L, -2, "Drag");
			LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(Scroll));
			LuaDLL.lua_setfield(L, -2, "Scroll");
			LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(get_isnil));
			LuaDLL.lua_setfield(L, -2, "get_isnil");
			LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(LuaStatic.removeGameObjectFrameCache));
			LuaDLL.lua_setfield(L, -2, "unbind");
			// setglobal pops only the copy, so the function table stays on the stack for the next
			// block.
			LuaDLL.lua_pushvalue(L, -1);
			LuaDLL.lua_setglobal(L, "mtUIDraggableCamera");

			// This second table gets __index set to the function table and is published as
			// mtpUIDraggableCamera. The final pop removes the function table, leaving the stack as
			// it was on entry.
			LuaDLL.lua_newtable(L);
			LuaDLL.lua_pushvalue(L, -2);
			LuaDLL.lua_setfield(L, -2, "__index");
			LuaDLL.lua_setglobal(L, "mtpUIDraggableCamera");
			LuaDLL.lua_pop(L, 1);
        }

		public static void SetMtLink(IntPtr L)
		{
			// Register must have run first, or the global read here is nil. If mtpMonoBehaviour is
			// absent, setmetatable receives nil and the function table is left without a
			// metatable. Otherwise keys missing from this table are looked up through
			// mtpMonoBehaviour.
			LuaDLL.lua_getglobal(L, "mtUIDraggableCamera");
			LuaDLL.lua_getglobal(L, "mtpMonoBehaviour");
			LuaDLL.lua_setmetatable(L, -2);
			// The info table carries the class name and __gc, bound to LuaStatic.GameObjectGC.
			LuaDLL.lua_newtable(L);
			LuaDLL.lua_pushstring(L, "UIDraggableCamera");
			LuaDLL.lua_setfield(L, -2, "name");
			LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(LuaStatic.GameObjectGC));
			LuaDLL.lua_setfield(L, -2, "__gc");
			
			// The stack becomes [functions, info, class, createcstable]. Each pushvalue(-4) copies
			// the element four below the current top, and the top shifts after every push. So the
			// three copies are functions, info and class, in that order. The pcall runs
			// createcstable(functions, info, class) and keeps no results.
			LuaDLL.lua_newtable(L);
			LuaDLL.lua_getglobal(L,"createcstable");
			LuaDLL.lua_pushvalue(L,-4);
			LuaDLL.lua_pushvalue(L,-4);
			LuaDLL.lua_pushvalue(L,-4);
			LuaDLL.lua_pcall(L, 3, 0, 0);
			// setmetatable at -2 makes the class table the metatable of info and pops it. info is
			// then published as the global UIDraggableCamera, and the last pop removes the
			// function table.
			LuaDLL.lua_setmetatable(L, -2);
			
			LuaDLL.lua_setglobal(L, "UIDraggableCamera");
			LuaDLL.lua_pop(L, 1);
		}

	}
}
