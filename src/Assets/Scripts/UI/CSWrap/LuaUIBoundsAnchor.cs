/*
 * Exposes a UIBoundsAnchor component's fields to Lua as get_/set_ callback pairs that read
 * arguments from the Lua stack and push results back. Each callback resolves the anchor from stack
 * slot 1 and raises a Lua error if it is absent or of another type; getters return 1 value and
 * setters 0. Register collects the callbacks into global mtUIBoundsAnchor and wraps it as the
 * __index of global mtpUIBoundsAnchor. SetMtLink, run after Register, links that table to
 * mtpMonoBehaviour and publishes a global UIBoundsAnchor class table.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace LuaInterface
{
    public class LuaUIBoundsAnchor
    {

	    /// <summary>
	    /// Refers to the same dictionary instance as LuaStatic.objs, keyed by userdata address;
	    /// only get_isnil reads it.
	    /// </summary>
	    public static readonly Dictionary<long, object> objs = LuaStatic.objs;
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int get_uiCamera(IntPtr L)
        {
            // The as cast makes both a missing object and one of another type null, sending both
            // to the error path; every callback here repeats this guard.
            UIBoundsAnchor obj = Funcs.GetObj(L, 1) as UIBoundsAnchor;
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            // A missing camera is still pushed as one value, with an empty type name, so Lua
            // always gets a result.
            if (obj.uiCamera == null)
            {
                LuaStatic.addGameObject2Lua(L, null, string.Empty);
            }
            else
            {
                // The wrapper is named Camera, not the object's runtime type name.
                LuaStatic.addGameObject2Lua(L, obj.uiCamera, "Camera");
            }
            return 1;
        }
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int set_uiCamera(IntPtr L)
        {
            UIBoundsAnchor obj = Funcs.GetObj(L, 1) as UIBoundsAnchor;
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
			// Nil clears the field; any other value is cast directly, so a non-Camera object
			// throws InvalidCastException rather than raising a Lua error.
			if (!LuaDLL.lua_isnil(L, 2))
			{
				obj.uiCamera = (UnityEngine.Camera)Funcs.GetObj(L, 2);
			}else{
				obj.uiCamera = null;
			}
            return 0;
        }
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int get_container(IntPtr L)
        {
            UIBoundsAnchor obj = Funcs.GetObj(L, 1) as UIBoundsAnchor;
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            // Same pattern as get_uiCamera, with the wrapper named GameObject.
            if (obj.container == null)
            {
                LuaStatic.addGameObject2Lua(L, null, string.Empty);
            }
            else
            {
                LuaStatic.addGameObject2Lua(L, obj.container, "GameObject");
            }
            return 1;
        }
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int set_container(IntPtr L)
        {
            UIBoundsAnchor obj = Funcs.GetObj(L, 1) as UIBoundsAnchor;
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
			if (!LuaDLL.lua_isnil(L, 2))
			{
				// Direct cast as in set_uiCamera: a wrapped object that is not a GameObject
				// throws.
				obj.container = (UnityEngine.GameObject)Funcs.GetObj(L, 2);
			}else{
				obj.container = null;
			}
            return 0;
        }
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int get_side(IntPtr L)
        {
            UIBoundsAnchor obj = Funcs.GetObj(L, 1) as UIBoundsAnchor;
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
           // The enum travels to Lua as its integer value.
           LuaDLL.lua_pushinteger(L, (int)obj.side);
            return 1;
        }
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int set_side(IntPtr L)
        {
            UIBoundsAnchor obj = Funcs.GetObj(L, 1) as UIBoundsAnchor;
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            // The integer is cast straight to the enum with no range check: a missing or
            // non-numeric argument gives 0, and an integer with no named member is stored as is.
            obj.side = (UIBoundsAnchor.Side)LuaDLL.lua_tointeger(L, 2);
            return 0;
        }
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int get_boundsPivot(IntPtr L)
        {
            UIBoundsAnchor obj = Funcs.GetObj(L, 1) as UIBoundsAnchor;
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
           LuaDLL.lua_pushinteger(L, (int)obj.boundsPivot);
            return 1;
        }
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int set_boundsPivot(IntPtr L)
        {
            UIBoundsAnchor obj = Funcs.GetObj(L, 1) as UIBoundsAnchor;
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            // Same conversion as side: the pivot's integer value, 0 when missing or non-numeric.
            obj.boundsPivot = (UIWidget.Pivot)LuaDLL.lua_tointeger(L, 2);
            return 0;
        }
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int get_runOnlyOnce(IntPtr L)
        {
            UIBoundsAnchor obj = Funcs.GetObj(L, 1) as UIBoundsAnchor;
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
           LuaDLL.lua_pushboolean(L, obj.runOnlyOnce);
            return 1;
        }
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int set_runOnlyOnce(IntPtr L)
        {
            UIBoundsAnchor obj = Funcs.GetObj(L, 1) as UIBoundsAnchor;
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            // Only nil and false read as false, so omitting the argument turns runOnlyOnce off and
            // a 0 turns it on.
            obj.runOnlyOnce = LuaDLL.lua_toboolean(L, 2);
            return 0;
        }
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int get_relativeOffset(IntPtr L)
        {
            UIBoundsAnchor obj = Funcs.GetObj(L, 1) as UIBoundsAnchor;
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            // The Vector2 goes through LuaStatic's helper, which leaves the single value this
            // getter returns.
            LuaStatic.WriteVector2ToLua(L, obj.relativeOffset);
            return 1;
        }
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int set_relativeOffset(IntPtr L)
        {
            UIBoundsAnchor obj = Funcs.GetObj(L, 1) as UIBoundsAnchor;
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            UnityEngine.Vector2 v = new Vector2();
            // The default Vector2 is overwritten; since Vector2 is a struct the field gets a copy,
            // so later edits to the Lua value do not reach the anchor.
            v = LuaStatic.ReadVector2FromLua(L, 2);
            obj.relativeOffset = v;
            return 0;
        }
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int get_pixelOffset(IntPtr L)
        {
            UIBoundsAnchor obj = Funcs.GetObj(L, 1) as UIBoundsAnchor;
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            LuaStatic.WriteVector2ToLua(L, obj.pixelOffset);
            return 1;
        }
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int set_pixelOffset(IntPtr L)
        {
            UIBoundsAnchor obj = Funcs.GetObj(L, 1) as UIBoundsAnchor;
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            UnityEngine.Vector2 v = new Vector2();
            // Same read path as relativeOffset.
            v = LuaStatic.ReadVector2FromLua(L, 2);
            obj.pixelOffset = v;
            return 0;
        }
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int get_isnil(IntPtr L)
        {
            // Reads the userdata address in slot 1 directly, so an address absent from objs yields
            // true instead of a Lua error.
            var intPtr = LuaDLL.lua_touserdata(L, 1);
            UIBoundsAnchor obj = null;
            object data = null;
            if (objs.TryGetValue(intPtr.ToInt64(), out data))
            {
                // A direct cast, so an entry of another type throws InvalidCastException; a found
                // entry reports true only when it compares equal to null.
                obj = (UIBoundsAnchor)data;
                LuaDLL.lua_pushboolean(L, obj == null);
            }
            else
            {
                LuaDLL.lua_pushboolean(L, true);
            }
            return 1;
        }
        /// <summary>
        /// Leaves the stack as it found it: the method table is created, published twice and popped
        /// at the end.
        /// </summary>
        public static void Register(IntPtr L)
        {
            LuaDLL.lua_newtable(L);
            LuaDLL.lua_pushstdcallcfunction(L,new LuaCSFunction(get_uiCamera));
            LuaDLL.lua_setfield(L, -2,"get_uiCamera");
            LuaDLL.lua_pushstdcallcfunction(L,new LuaCSFunction(set_uiCamera));
            LuaDLL.lua_setfield(L, -2,"set_uiCamera");
            LuaDLL.lua_pushstdcallcfunction(L,new LuaCSFunction(get_container));
            LuaDLL.lua_setfield(L, -2,"get_container");
            LuaDLL.lua_pushstdcallcfunction(L,new LuaCSFunction(set_container));
            LuaDLL.lua_setfield(L, -2,"set_container");
            LuaDLL.lua_pushstdcallcfunction(L,new LuaCSFunction(get_side));
            LuaDLL.lua_setfield(L, -2,"get_side");
            LuaDLL.lua_pushstdcallcfunction(L,new LuaCSFunction(set_side));
            LuaDLL.lua_setfield(L, -2,"set_side");
            LuaDLL.lua_pushstdcallcfunction(L,new LuaCSFunction(get_boundsPivot));
            LuaDLL.lua_setfield(L, -2,"get_boundsPivot");
            LuaDLL.lua_pushstdcallcfunction(L,new LuaCSFunction(set_boundsPivot));
            LuaDLL.lua_setfield(L, -2,"set_boundsPivot");
            LuaDLL.lua_pushstdcallcfunction(L,new LuaCSFunction(get_runOnlyOnce));
            LuaDLL.lua_setfield(L, -2,"get_runOnlyOnce");
            LuaDLL.lua_pushstdcallcfunction(L,new LuaCSFunction(set_runOnlyOnce));
            LuaDLL.lua_setfield(L, -2,"set_runOnlyOnce");
            LuaDLL.lua_pushstdcallcfunction(L,new LuaCSFunction(get_relativeOffset));
            LuaDLL.lua_setfield(L, -2,"get_relativeOffset");
            LuaDLL.lua_pushstdcallcfunction(L,new LuaCSFunction(set_relativeOffset));
            LuaDLL.lua_setfield(L, -2,"set_relativeOffset");
            LuaDLL.lua_pushstdcallcfunction(L,new LuaCSFunction(get_pixelOffset));
            LuaDLL.lua_setfield(L, -2,"get_pixelOffset");
            LuaDLL.lua_pushstdcallcfunction(L,new LuaCSFunction(set_pixelOffset));
            LuaDLL.lua_setfield(L, -2,"set_pixelOffset");
            LuaDLL.lua_pushstdcallcfunction(L,new LuaCSFunction(get_isnil));
            LuaDLL.lua_setfield(L, -2,"get_isnil");
            // unbind is routed to LuaStatic.removeGameObjectFrameCache rather than to a
            // UIBoundsAnchor member.
            LuaDLL.lua_pushstdcallcfunction(L,new LuaCSFunction(LuaStatic.removeGameObjectFrameCache));
            LuaDLL.lua_setfield(L, -2,"unbind");
	        // setglobal consumes the copy, so the method table stays on the stack for the next
	        // step.
	        LuaDLL.lua_pushvalue(L, -1);
	        LuaDLL.lua_setglobal(L, "mtUIBoundsAnchor");
	        // The new table gets the method table as __index, so used as a metatable it resolves
	        // these callbacks; it becomes mtpUIBoundsAnchor, and the pop removes the method table.
	        LuaDLL.lua_newtable(L);
	        LuaDLL.lua_pushvalue(L, -2);
	        LuaDLL.lua_setfield(L, -2, "__index");
	        LuaDLL.lua_setglobal(L, "mtpUIBoundsAnchor");
	        LuaDLL.lua_pop(L, 1);
        }
        /// <summary>
        /// Reads globals mtUIBoundsAnchor and mtpMonoBehaviour, so Register for this class must run
        /// first and mtpMonoBehaviour must already exist.
        /// </summary>
        public static void SetMtLink(IntPtr L)
        {
	        LuaDLL.lua_getglobal(L, "mtUIBoundsAnchor");
            LuaDLL.lua_getglobal(L, "mtpMonoBehaviour");
	        // Keys missing from mtUIBoundsAnchor fall through to mtpMonoBehaviour's __index;
	        // setmetatable pops it, leaving the method table on top.
	        LuaDLL.lua_setmetatable(L, -2);
            // Class table carrying the type name and a __gc handler bound to
            // LuaStatic.GameObjectGC.
            LuaDLL.lua_newtable(L);
	        LuaDLL.lua_pushstring(L, "UIBoundsAnchor");
	        LuaDLL.lua_setfield(L, -2, "name");
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(LuaStatic.GameObjectGC));
	        LuaDLL.lua_setfield(L, -2, "__gc");
            LuaDLL.lua_newtable(L);
	        LuaDLL.lua_getglobal(L, "createcstable");
	        // Each -4 reaches the next of method table, class table and new table, so
	        // createcstable receives all three in that order.
	        LuaDLL.lua_pushvalue(L, -4);
	        LuaDLL.lua_pushvalue(L, -4);
	        LuaDLL.lua_pushvalue(L, -4);
	        // Protected call keeping no results; afterwards the new table becomes the class
	        // table's metatable and the class table is stored as global UIBoundsAnchor.
	        LuaDLL.lua_pcall(L, 3, 0, 0);
	        LuaDLL.lua_setmetatable(L, -2);
            LuaDLL.lua_setglobal(L, "UIBoundsAnchor");
	        // Pops the method table fetched at the start.
	        LuaDLL.lua_pop(L, 1);
        }
    }
}
