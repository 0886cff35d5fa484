/*
 * Exposes the HUDFollowTarget component to Lua using the same callback pattern. Instance accessors
 * and methods read self from stack slot 1, check its type, and raise a Lua error with a traceback
 * when it is not a HUDFollowTarget. gameCamera, uiCamera, cullDistance, cullZDepth and extraScale
 * are static on HUDFollowTarget. Their accessors skip the self check, read any new value from slot
 * 1, and change the value seen by every instance. Register publishes the method table as
 * mtHUDFollowTarget and mtpHUDFollowTarget, and SetMtLink, run afterwards, chains it to
 * mtpMonoBehaviour and publishes the global HUDFollowTarget table.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace LuaInterface
{
	public class LuaHUDFollowTarget
	{
		public LuaHUDFollowTarget()
		{
		}

		
		/// <summary>
		/// Holds the same dictionary instance as LuaStatic.objs, not a copy. get_isnil uses it to
		/// map a userdata address, converted to a long, to the wrapped object.
		/// </summary>
		public static readonly Dictionary<long, object> objs = LuaStatic.objs;

		/// <summary>
		/// Wraps target under the Transform type name, or pushes a null wrapper with an empty type
		/// name. Either way one value is pushed, matching the return of 1. A self that is null or
		/// of another type falls through to the error path.
		/// </summary>
		[MonoPInvokeCallback (typeof (LuaCSFunction))]
		public static int get_target(IntPtr L)
		{
			HUDFollowTarget here;
			if (Funcs.GetObj(L, 1) is HUDFollowTarget)
			{
				here = (HUDFollowTarget)Funcs.GetObj(L, 1);
				if (here != null)
				{
					if (here.target != null)
					{
						LuaStatic.addGameObject2Lua(L, here.target, "Transform");
					}
					else
					{
						LuaStatic.addGameObject2Lua(L, null, string.Empty);
					}
					return 1;
				}
			}
			else
			{
				here = null;
			}
			// Reached when slot 1 is not a HUDFollowTarget. The traceback carries the text nullobj
			// call and lua_error raises it, so the final return is not expected to run.
			LuaStatic.traceback(L, "nullobj call");
			LuaDLL.lua_error(L);
			return 1;
		}

		/// <summary>
		/// Slot 2 must be nil or a Transform: nil clears target, and any other object type makes
		/// the cast throw InvalidCastException. Returns 0 because nothing is pushed.
		/// </summary>
		[MonoPInvokeCallback (typeof (LuaCSFunction))]
		public static int set_target(IntPtr L)
		{
			HUDFollowTarget here;
			if (Funcs.GetObj(L, 1) is HUDFollowTarget)
			{
				here = (HUDFollowTarget)Funcs.GetObj(L, 1);
				if (here != null)
				{
					if (!LuaDLL.lua_isnil(L, 2))
					{
						here.target = (Transform)Funcs.GetObj(L, 2);
					}
					else
					{
						here.target = null;
					}
					return 0;
				}
			}
			else
			{
				here = null;
			}
			LuaStatic.traceback(L, "nullobj call");
			LuaDLL.lua_error(L);
			return 1;
		}
		
		/// <summary>
		/// gameCamera is static, so no self is read and no type check can fail. A null camera still
		/// pushes one wrapper with an empty type name.
		/// </summary>
		[MonoPInvokeCallback (typeof (LuaCSFunction))]
		public static int get_gameCamera(IntPtr L)
		{
			if (HUDFollowTarget.gameCamera != null)
			{
				LuaStatic.addGameObject2Lua(L, HUDFollowTarget.gameCamera, "Camera");
			}
			else
			{
				LuaStatic.addGameObject2Lua(L, null, string.Empty);
			}
			return 1;
		}

		/// <summary>
		/// The new camera comes from slot 1, not slot 2, because there is no self argument. Nil
		/// clears the camera shared by all instances, and a non-Camera object makes the cast throw.
		/// </summary>
		[MonoPInvokeCallback (typeof (LuaCSFunction))]
		public static int set_gameCamera(IntPtr L)
		{
			if (!LuaDLL.lua_isnil(L, 1))
			{
				HUDFollowTarget.gameCamera = (Camera)Funcs.GetObj(L, 1);
			}
			else
			{
				HUDFollowTarget.gameCamera = null;
			}
			return 0;
		}
		
		/// <summary>
		/// Same rules as get_gameCamera, applied to the shared uiCamera.
		/// </summary>
		[MonoPInvokeCallback (typeof (LuaCSFunction))]
		public static int get_uiCamera(IntPtr L)
		{
			if (HUDFollowTarget.uiCamera != null)
			{
				LuaStatic.addGameObject2Lua(L, HUDFollowTarget.uiCamera, "Camera");
			}
			else
			{
				LuaStatic.addGameObject2Lua(L, null, string.Empty);
			}
			return 1;
		}

		/// <summary>
		/// Same rules as set_gameCamera: the value is read from slot 1, and nil clears the shared
		/// uiCamera.
		/// </summary>
		[MonoPInvokeCallback (typeof (LuaCSFunction))]
		public static int set_uiCamera(IntPtr L)
		{
			if (!LuaDLL.lua_isnil(L, 1))
			{
				HUDFollowTarget.uiCamera = (Camera)Funcs.GetObj(L, 1);
			}
			else
			{
				HUDFollowTarget.uiCamera = null;
			}
			return 0;
		}
		
		/// <summary>
		/// Pushes the instance flag as a Lua boolean.
		/// </summary>
		[MonoPInvokeCallback (typeof (LuaCSFunction))]
		public static int get_disableIfInvisible(IntPtr L)
		{
			HUDFollowTarget here;
			if (Funcs.GetObj(L, 1) is HUDFollowTarget)
			{
				here = (HUDFollowTarget)Funcs.GetObj(L, 1);
				if (here != null)
				{
					LuaDLL.lua_pushboolean(L, here.disableIfInvisible);
					return 1;
				}
			}
			else
			{
				here = null;
			}
			LuaStatic.traceback(L, "nullobj call");
			LuaDLL.lua_error(L);
			return 1;
		}

		[MonoPInvokeCallback (typeof (LuaCSFunction))]
		public static int set_disableIfInvisible(IntPtr L)
		{
			HUDFollowTarget here;
			if (Funcs.GetObj(L, 1) is HUDFollowTarget)
			{
				here = (HUDFollowTarget)Funcs.GetObj(L, 1);
				if (here != null)
				{
					// lua_toboolean gives false only for nil and false. So 0 or an empty string
					// sets the flag to true, and a missing slot 2 sets it to false.
					here.disableIfInvisible = LuaDLL.lua_toboolean(L, 2);
					return 0;
				}
			}
			else
			{
				here = null;
			}
			LuaStatic.traceback(L, "nullobj call");
			LuaDLL.lua_error(L);
			return 1;
		}
		
		[MonoPInvokeCallback (typeof (LuaCSFunction))]
		public static int get_enableAll(IntPtr L)
		{
			HUDFollowTarget here;
			if (Funcs.GetObj(L, 1) is HUDFollowTarget)
			{
				here = (HUDFollowTarget)Funcs.GetObj(L, 1);
				if (here != null)
				{
					LuaDLL.lua_pushboolean(L, here.enableAll);
					return 1;
				}
			}
			else
			{
				here = null;
			}
			LuaStatic.traceback(L, "nullobj call");
			LuaDLL.lua_error(L);
			return 1;
		}

		/// <summary>
		/// Same boolean rules as set_disableIfInvisible, applied to enableAll.
		/// </summary>
		[MonoPInvokeCallback (typeof (LuaCSFunction))]
		public static int set_enableAll(IntPtr L)
		{
			HUDFollowTarget here;
			if (Funcs.GetObj(L, 1) is HUDFollowTarget)
			{
				here = (HUDFollowTarget)Funcs.GetObj(L, 1);
				if (here != null)
				{
					here.enableAll = LuaDLL.lua_toboolean(L, 2);
					return 0;
				}
			}
			else
			{
				here = null;
			}
			LuaStatic.traceback(L, "nullobj call");
			LuaDLL.lua_error(L);
			return 1;
		}
		
		/// <summary>
		/// Pushes the static float without reading any stack slot; the value is shared by all
		/// instances.
		/// </summary>
		[MonoPInvokeCallback (typeof (LuaCSFunction))]
		public static int get_cullDistance(IntPtr L)
		{
			LuaDLL.lua_pushnumber(L, HUDFollowTarget.cullDistance);
			return 1;
		}

		[MonoPInvokeCallback (typeof (LuaCSFunction))]
		public static int set_cullDistance(IntPtr L)
		{
			// Reads slot 1 because there is no self. 12.5 narrows to 12.5f, while a non-number or
			// missing argument gives 0 from lua_tonumber, resetting the shared distance for every
			// instance.
			HUDFollowTarget.cullDistance = (float)LuaDLL.lua_tonumber(L, 1);
			return 0;
		}
		
		[MonoPInvokeCallback (typeof (LuaCSFunction))]
		public static int get_cullZDepth(IntPtr L)
		{
			LuaDLL.lua_pushnumber(L, HUDFollowTarget.cullZDepth);
			return 1;
		}

		/// <summary>
		/// Same rules as set_cullDistance: a missing or non-numeric slot 1 sets the shared
		/// cullZDepth to 0.
		/// </summary>
		[MonoPInvokeCallback (typeof (LuaCSFunction))]
		public static int set_cullZDepth(IntPtr L)
		{
			HUDFollowTarget.cullZDepth = (float)LuaDLL.lua_tonumber(L, 1);
			return 0;
		}
		
		[MonoPInvokeCallback (typeof (LuaCSFunction))]
		public static int get_extraScale(IntPtr L)
		{
			LuaDLL.lua_pushnumber(L, HUDFollowTarget.extraScale);
			return 1;
		}

		/// <summary>
		/// Same rules again: a missing argument sets the shared extraScale to 0, not 1.
		/// </summary>
		[MonoPInvokeCallback (typeof (LuaCSFunction))]
		public static int set_extraScale(IntPtr L)
		{
			HUDFollowTarget.extraScale = (float)LuaDLL.lua_tonumber(L, 1);
			return 0;
		}
		
		[MonoPInvokeCallback (typeof (LuaCSFunction))]
		public static int get_offset(IntPtr L)
		{
			HUDFollowTarget here;
			if (Funcs.GetObj(L, 1) is HUDFollowTarget)
			{
				here = (HUDFollowTarget)Funcs.GetObj(L, 1);
				if (here != null)
				{
					// The Vector3 goes out through WriteVector3ToLua, and set_offset reads it back
					// through ReadVector3FromLua from slot 2.
					LuaStatic.WriteVector3ToLua(L, here.offset);
					return 1;
				}
			}
			else
			{
				here = null;
			}
			LuaStatic.traceback(L, "nullobj call");
			LuaDLL.lua_error(L);
			return 1;
		}

		[MonoPInvokeCallback (typeof (LuaCSFunction))]
		public static int set_offset(IntPtr L)
		{
			HUDFollowTarget here;
			if (Funcs.GetObj(L, 1) is HUDFollowTarget)
			{
				here = (HUDFollowTarget)Funcs.GetObj(L, 1);
				if (here != null)
				{
					Vector3 v0 = default(Vector3);
					v0 = LuaStatic.ReadVector3FromLua(L, 2);
					here.offset = v0;
					return 0;
				}
			}
			else
			{
				here = null;
			}
			LuaStatic.traceback(L, "nullobj call");
			LuaDLL.lua_error(L);
			return 1;
		}
		
		[MonoPInvokeCallback (typeof (LuaCSFunction))]
		public static int get_callbackRef(IntPtr L)
		{
			HUDFollowTarget here;
			if (Funcs.GetObj(L, 1) is HUDFollowTarget)
			{
				here = (HUDFollowTarget)Funcs.GetObj(L, 1);
				if (here != null)
				{
					// Exposes callbackRef as a plain integer pushed with lua_pushinteger.
					LuaDLL.lua_pushinteger(L, here.callbackRef);
					return 1;
				}
			}
			else
			{
				here = null;
			}
			LuaStatic.traceback(L, "nullobj call");
			LuaDLL.lua_error(L);
			return 1;
		}

		[MonoPInvokeCallback (typeof (LuaCSFunction))]
		public static int set_callbackRef(IntPtr L)
		{
			HUDFollowTarget here;
			if (Funcs.GetObj(L, 1) is HUDFollowTarget)
			{
				here = (HUDFollowTarget)Funcs.GetObj(L, 1);
				if (here != null)
				{
					// Stores slot 2 directly into callbackRef, bypassing SetCBWhenVisible.
					// lua_tointeger gives 0 for a non-number or missing argument.
					here.callbackRef = LuaDLL.lua_tointeger(L, 2);
					return 0;
				}
			}
			else
			{
				here = null;
			}
			LuaStatic.traceback(L, "nullobj call");
			LuaDLL.lua_error(L);
			return 1;
		}

		/// <summary>
		/// Passes slot 2 as an int to HUDFollowTarget.SetCBWhenVisible, rather than writing
		/// callbackRef as set_callbackRef does.
		/// </summary>
		[MonoPInvokeCallback (typeof (LuaCSFunction))]
		public static int SetCBWhenVisible(IntPtr L)
		{
			HUDFollowTarget here;
			if (Funcs.GetObj(L, 1) is HUDFollowTarget)
			{
				here = (HUDFollowTarget)Funcs.GetObj(L, 1);
				if (here != null)
				{
					int v0 = 0;
					v0 = LuaDLL.lua_tointeger(L, 2);
					here.SetCBWhenVisible(v0);
					return 0;
				}
			}
			else
			{
				here = null;
			}
			LuaStatic.traceback(L, "nullobj call");
			LuaDLL.lua_error(L);
			return 1;
		}

		/// <summary>
		/// Passes slot 2 as a bool: a missing argument is false, while 0 counts as true under
		/// lua_toboolean.
		/// </summary>
		[MonoPInvokeCallback (typeof (LuaCSFunction))]
		public static int SetVisible(IntPtr L)
		{
			HUDFollowTarget here;
			if (Funcs.GetObj(L, 1) is HUDFollowTarget)
			{
				here = (HUDFollowTarget)Funcs.GetObj(L, 1);
				if (here != null)
				{
					bool v0 = false;
					v0 = LuaDLL.lua_toboolean(L, 2);
					here.SetVisible(v0);
					return 0;
				}
			}
			else
			{
				here = null;
			}
			LuaStatic.traceback(L, "nullobj call");
			LuaDLL.lua_error(L);
			return 1;
		}
		
		/// <summary>
		/// Reports whether the handle at slot 1 still maps to a HUDFollowTarget. Its userdata
		/// address keys objs: an unknown address pushes true, and a known entry pushes whether it
		/// is null. No lua_error call is made here.
		/// </summary>
		[MonoPInvokeCallback (typeof (LuaCSFunction))]
		public static int get_isnil(IntPtr L)
		{
			IntPtr tid = LuaDLL.lua_touserdata(L, 1);
			HUDFollowTarget here = null;
			object obj = null;
			if (objs.TryGetValue((tid).ToInt64(), out obj))
			{
				here = (HUDFollowTarget)obj;
				LuaDLL.lua_pushboolean(L, here == null);
				return 1;
			}
			LuaDLL.lua_pushboolean(L, true);
			return 1;
		}

		/// <summary>
		/// Leaves the stack balanced. The method table stays at -1 while each lua_setfield pops one
		/// function into it.
		/// </summary>
		public static void Register(IntPtr L)
		{
			LuaDLL.lua_newtable(L);
			LuaDLL.lua_pushstdcallcfunction(L, get_target);
			LuaDLL.lua_setfield(L, -2, "get_target");
			LuaDLL.lua_pushstdcallcfunction(L, set_target);
			LuaDLL.lua_setfield(L, -2, "set_target");
			LuaDLL.lua_pushstdcallcfunction(L, get_gameCamera);
			LuaDLL.lua_setfield(L, -2, "get_gameCamera");
			LuaDLL.lua_pushstdcallcfunction(L, set_gameCamera);
			LuaDLL.lua_setfield(L, -2, "set_gameCamera");
			LuaDLL.lua_pushstdcallcfunction(L, get_uiCamera);
			LuaDLL.lua_setfield(L, -2, "get_uiCamera");
			LuaDLL.lua_pushstdcallcfunction(L, set_uiCamera);
			LuaDLL.lua_setfield(L, -2, "set_uiCamera");
			LuaDLL.lua_pushstdcallcfunction(L, get_disableIfInvisible);
			LuaDLL.lua_setfield(L, -2, "get_disableIfInvisible");
			LuaDLL.lua_pushstdcallcfunction(L, set_disableIfInvisible);
			LuaDLL.lua_setfield(L, -2, "set_disableIfInvisible");
			LuaDLL.lua_pushstdcallcfunction(L, get_enableAll);
			LuaDLL.lua_setfield(L, -2, "get_enableAll");
			LuaDLL.lua_pushstdcallcfunction(L, set_enableAll);
			LuaDLL.lua_setfield(L, -2, "set_enableAll");
			LuaDLL.lua_pushstdcallcfunction(L, get_cullDistance);
			LuaDLL.lua_setfield(L, -2, "get_cullDistance");
			LuaDLL.lua_pushstdcallcfunction(L, set_cullDistance);
			LuaDLL.lua_setfield(L, -2, "set_cullDistance");
			LuaDLL.lua_pushstdcallcfunction(L, get_cullZDepth);
			LuaDLL.lua_setfield(L, -2, "get_cullZDepth");
			LuaDLL.lua_pushstdcallcfunction(L, set_cullZDepth);
			LuaDLL.lua_setfield(L, -2, "set_cullZDepth");
			LuaDLL.lua_pushstdcallcfunction(L, get_extraScale);
			LuaDLL.lua_setfield(L, -2, "get_extraScale");
			LuaDLL.lua_pushstdcallcfunction(L, set_extraScale);
			LuaDLL.lua_setfield(L, -2, "set_extraScale");
			LuaDLL.lua_pushstdcallcfunction(L, get_offset);
			LuaDLL.lua_setfield(L, -2, "get_offset");
			LuaDLL.lua_pushstdcallcfunction(L, set_offset);
			LuaDLL.lua_setfield(L, -2, "set_offset");
			LuaDLL.lua_pushstdcallcfunction(L, get_callbackRef);
			LuaDLL.lua_setfield(L, -2, "get_callbackRef");
			LuaDLL.lua_pushstdcallcfunction(L, set_callbackRef);
			LuaDLL.lua_setfield(L, -2, "set_callbackRef");
			LuaDLL.lua_pushstdcallcfunction(L, SetCBWhenVisible);
			LuaDLL.lua_setfield(L, -2, "SetCBWhenVisible");
			LuaDLL.lua_pushstdcallcfunction(L, SetVisible);
			LuaDLL.lua_setfield(L, -2, "SetVisible");
			LuaDLL.lua_pushstdcallcfunction(L, get_isnil);
			LuaDLL.lua_setfield(L, -2, "get_isnil");
			// unbind uses the shared LuaStatic.removeGameObjectFrameCache rather than a
			// HUDFollowTarget-specific function.
			LuaDLL.lua_pushstdcallcfunction(L, LuaStatic.removeGameObjectFrameCache);
			LuaDLL.lua_setfield(L, -2, "unbind");
			// A copy of the method table becomes mtHUDFollowTarget. A second table with __index
			// set to it becomes mtpHUDFollowTarget, and the pop drops the original.
			LuaDLL.lua_pushvalue(L, -1);
			LuaDLL.lua_setglobal(L, "mtHUDFollowTarget");
			LuaDLL.lua_newtable(L);
			LuaDLL.lua_pushvalue(L, -2);
			LuaDLL.lua_setfield(L, -2, "__index");
			LuaDLL.lua_setglobal(L, "mtpHUDFollowTarget");
			LuaDLL.lua_pop(L, 1);
		}

		/// <summary>
		/// Needs Register to have run for this type and for MonoBehaviour. Giving the method table
		/// mtpMonoBehaviour as its metatable forwards missing keys to MonoBehaviour's methods.
		/// </summary>
		public static void SetMtLink(IntPtr L)
		{
			LuaDLL.lua_getglobal(L, "mtHUDFollowTarget");
			LuaDLL.lua_getglobal(L, "mtpMonoBehaviour");
			LuaDLL.lua_setmetatable(L, -2);
			LuaDLL.lua_newtable(L);
			LuaDLL.lua_pushstring(L, "HUDFollowTarget");
			LuaDLL.lua_setfield(L, -2, "name");
			LuaDLL.lua_pushstdcallcfunction(L, LuaStatic.GameObjectGC);
			LuaDLL.lua_setfield(L, -2, "__gc");
			// The stack holds the method table, class table t1 with name and __gc, and new table
			// t2. The three pushvalue(-4) calls copy them in order, so createcstable is called
			// with (methods, t1, t2).
			LuaDLL.lua_newtable(L);
			LuaDLL.lua_getglobal(L, "createcstable");
			LuaDLL.lua_pushvalue(L, -4);
			LuaDLL.lua_pushvalue(L, -4);
			LuaDLL.lua_pushvalue(L, -4);
			LuaDLL.lua_pcall(L, 3, 0, 0);
			// After pcall pops its function and arguments, t2 becomes t1's metatable and t1
			// becomes the global HUDFollowTarget. The pop removes the method table.
			LuaDLL.lua_setmetatable(L, -2);
			LuaDLL.lua_setglobal(L, "HUDFollowTarget");
			LuaDLL.lua_pop(L, 1);
		}
	}
}
