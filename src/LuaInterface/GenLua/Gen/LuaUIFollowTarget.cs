/*
 * Exposes the UIFollowTarget component's target, its two camera references and its
 * disableIfInvisible flag to Lua as getter and setter callbacks. Each callback takes the component
 * from stack slot 1, raises a Lua error when it is missing or of another type, and returns the
 * number of values pushed. Register publishes the function table as mtUIFollowTarget and an
 * __index proxy as mtpUIFollowTarget. SetMtLink, run after Register and after mtpMonoBehaviour
 * exists, chains to that proxy and publishes the global UIFollowTarget. get_isnil checks a handle
 * against the objs dictionary shared with LuaStatic.
 */
using System;
using System.Collections.Generic;

namespace LuaInterface
{
    public class LuaUIFollowTarget
    {
		public LuaUIFollowTarget()
        {
        }
		/// <summary>
		/// This is the same instance as LuaStatic.objs, keyed by userdata address, and get_isnil
		/// reads it.
		/// </summary>
		public static readonly Dictionary<long, object> objs = LuaStatic.objs;
		[MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int get_target(IntPtr L)
        {
            // A missing object and one of another type both become null here. Both then trigger
            // the "nullobj call" traceback and a Lua error, as in every callback of this class.
            UIFollowTarget obj = Funcs.GetObj(L, 1) as UIFollowTarget;
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            // A null target is still pushed, with an empty type name, so Lua always receives
            // exactly the one value the return count promises.
            if (obj.target == null)
            {
                LuaStatic.addGameObject2Lua(L, null, string.Empty);
            }
            else
            {
			    LuaStatic.addGameObject2Lua(L, obj.target, "Transform");
			}
			return 1;
        }
		[MonoPInvokeCallback(typeof(LuaCSFunction))]
		public static int set_target(IntPtr L)
        {
            UIFollowTarget obj = Funcs.GetObj(L, 1) as UIFollowTarget;
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            // nil clears the target. Any other value is cast directly, so an object that is not a
            // Transform throws InvalidCastException.
            if (!LuaDLL.lua_isnil(L, 2))
			{
			    obj.target = (UnityEngine.Transform)Funcs.GetObj(L,2);
			}
			else
			{
			    obj.target = null;
			}
			return 0;
        }
		[MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int get_gameCamera(IntPtr L)
        {
            UIFollowTarget obj = Funcs.GetObj(L, 1) as UIFollowTarget;
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            if (obj.gameCamera == null)
            {
                LuaStatic.addGameObject2Lua(L, null, string.Empty);
            }
            else
            {
			    // The type name passed here differs per field: Transform for target and Camera for
			    // both camera fields.
			    LuaStatic.addGameObject2Lua(L, obj.gameCamera, "Camera");
			}
			return 1;
        }
		[MonoPInvokeCallback(typeof(LuaCSFunction))]
		public static int set_gameCamera(IntPtr L)
        {
            UIFollowTarget obj = Funcs.GetObj(L, 1) as UIFollowTarget;
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            if (!LuaDLL.lua_isnil(L, 2))
			{
			    // The same rule holds for both camera setters: nil clears the field, and a
			    // non-Camera object makes the cast throw.
			    obj.gameCamera = (UnityEngine.Camera)Funcs.GetObj(L,2);
			}
			else
			{
			    obj.gameCamera = null;
			}
			return 0;
        }
		[MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int get_uiCamera(IntPtr L)
        {
            UIFollowTarget obj = Funcs.GetObj(L, 1) as UIFollowTarget;
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            if (obj.uiCamera == null)
            {
                LuaStatic.addGameObject2Lua(L, null, string.Empty);
            }
            else
            {
			    LuaStatic.addGameObject2Lua(L, obj.uiCamera, "Camera");
			}
			return 1;
        }
		[MonoPInvokeCallback(typeof(LuaCSFunction))]
		public static int set_uiCamera(IntPtr L)
        {
            UIFollowTarget obj = Funcs.GetObj(L, 1) as UIFollowTarget;
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            if (!LuaDLL.lua_isnil(L, 2))
			{
			    obj.uiCamera = (UnityEngine.Camera)Funcs.GetObj(L,2);
			}
			else
			{
			    obj.uiCamera = null;
			}
			return 0;
        }
		[MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int get_disableIfInvisible(IntPtr L)
        {
            UIFollowTarget obj = Funcs.GetObj(L, 1) as UIFollowTarget;
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            LuaDLL.lua_pushboolean(L, obj.disableIfInvisible);
            return 1;
        }
		[MonoPInvokeCallback(typeof(LuaCSFunction))]
		public static int set_disableIfInvisible(IntPtr L)
        {
            UIFollowTarget obj = Funcs.GetObj(L, 1) as UIFollowTarget;
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            // Only nil and false read as false, so a numeric 0 turns the flag on.
            obj.disableIfInvisible = LuaDLL.lua_toboolean(L, 2);
			return 0;
        }
		[MonoPInvokeCallback(typeof(LuaCSFunction))]
		public static int get_isnil(IntPtr L)
		{
            // An address missing from objs reports true. A stored entry reports obj == null
            // through the typed reference, and a stored value of another type makes the cast
            // throw.
            IntPtr p = LuaDLL.lua_touserdata(L, 1);
			UIFollowTarget obj = null;
			object tmpObj = null;
			if (objs.TryGetValue(((Int64)p), out tmpObj)) 
			{
				obj = (UIFollowTarget)tmpObj;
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
		    // Each function is stored into the table at -2, and setfield pops it. The copy made at
		    // the end is consumed by setglobal, so the function table stays on the stack for the
		    // proxy below.
		    LuaDLL.lua_newtable(L);
		    LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(get_target));
			LuaDLL.lua_setfield(L, -2, "get_target");
			LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(set_target));
			LuaDLL.lua_setfield(L, -2, "set_target");
			LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(get_gameCamera));
			LuaDLL.lua_setfield(L, -2, "get_gameCamera");
			LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(set_gameCamera));
			LuaDLL.lua_setfield(L, -2, "set_gameCamera");
			LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(get_uiCamera));
			LuaDLL.lua_setfield(L, -2, "get_uiCamera");
			LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(set_uiCamera));
			LuaDLL.lua_setfield(L, -2, "set_uiCamera");
			LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(get_disableIfInvisible));
			LuaDLL.lua_setfield(L, -2, "get_disableIfInvisible");
			LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(set_disableIfInvisible));
			LuaDLL.lua_setfield(L, -2, "set_disableIfInvisible");
			LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(get_isnil));
			LuaDLL.lua_setfield(L, -2, "get_isnil");
			LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(LuaStatic.removeGameObjectFrameCache));
			LuaDLL.lua_setfield(L, -2, "unbind");
			LuaDLL.lua_pushvalue(L, -1);
			LuaDLL.lua_setglobal(L, "mtUIFollowTarget");

			LuaDLL.lua_newtable(L);
			LuaDLL.lua_pushvalue(L, -2);
			LuaDLL.lua_setfield(L, -2, "__index");
			LuaDLL.lua_setglobal(L, "mtpUIFollowTarget");
			// The pop removes the function table, so the stack is back to its size on entry.
			LuaDLL.lua_pop(L, 1);
        }

		public static void SetMtLink(IntPtr L)
		{
			// If mtpMonoBehaviour is not yet set, nil is installed, leaving mtUIFollowTarget with
			// no metatable and no fallback lookup.
			LuaDLL.lua_getglobal(L, "mtUIFollowTarget");
			LuaDLL.lua_getglobal(L, "mtpMonoBehaviour");
			LuaDLL.lua_setmetatable(L, -2);
			LuaDLL.lua_newtable(L);
			LuaDLL.lua_pushstring(L, "UIFollowTarget");
			LuaDLL.lua_setfield(L, -2, "name");
			LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(LuaStatic.GameObjectGC));
			LuaDLL.lua_setfield(L, -2, "__gc");
			
			// The three pushvalue(-4) calls copy functions, info and class in that order.
			// createcstable receives them through a pcall with no results, then class becomes
			// info's metatable.
			LuaDLL.lua_newtable(L);
			LuaDLL.lua_getglobal(L,"createcstable");
			LuaDLL.lua_pushvalue(L,-4);
			LuaDLL.lua_pushvalue(L,-4);
			LuaDLL.lua_pushvalue(L,-4);
			LuaDLL.lua_pcall(L, 3, 0, 0);
			LuaDLL.lua_setmetatable(L, -2);
			
			LuaDLL.lua_setglobal(L, "UIFollowTarget");
			LuaDLL.lua_pop(L, 1);
		}

	}
}
