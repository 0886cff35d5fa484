/*
 * Exposes the GuaGuaLe component to Lua through static callbacks. Each callback reads its self
 * object from stack slot 1, checks that it is a GuaGuaLe, and then reads or writes one field or
 * forwards one method call, taking arguments from later slots. It returns the number of values it
 * pushed, and when slot 1 is not a GuaGuaLe it raises a Lua error carrying a traceback. Register
 * builds the method table and publishes it as the globals mtGuaGuaLe and mtpGuaGuaLe. SetMtLink
 * must run after it, once mtpMonoBehaviour exists, to chain lookups to MonoBehaviour and publish
 * the global GuaGuaLe table.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace LuaInterface
{
	public class LuaGuaGuaLe
	{
		public LuaGuaGuaLe()
		{
		}

		
		/// <summary>
		/// Holds the same dictionary instance as LuaStatic.objs, not a copy. get_isnil looks up
		/// wrapped objects in it by the userdata address at slot 1, converted to a long.
		/// </summary>
		public static readonly Dictionary<long, object> objs = LuaStatic.objs;

		/// <summary>
		/// Wraps targetObj under the GameObject type name, or pushes a null wrapper with an empty
		/// type name. Both branches push one value, matching the return of 1. The is test already
		/// sends null or non-GuaGuaLe self values to the error path.
		/// </summary>
		[MonoPInvokeCallback (typeof (LuaCSFunction))]
		public static int get_targetObj(IntPtr L)
		{
			GuaGuaLe here;
			if (Funcs.GetObj(L, 1) is GuaGuaLe)
			{
				here = (GuaGuaLe)Funcs.GetObj(L, 1);
				if (here != null)
				{
					if (here.targetObj != null)
					{
						LuaStatic.addGameObject2Lua(L, here.targetObj, "GameObject");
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
			// Reached when slot 1 is not a GuaGuaLe. The traceback carries the text nullobj call
			// and lua_error raises it, so the final return is not expected to run.
			LuaStatic.traceback(L, "nullobj call");
			LuaDLL.lua_error(L);
			return 1;
		}

		/// <summary>
		/// Slot 2 must be nil or a GameObject: nil clears targetObj, and any other object type
		/// makes the cast throw InvalidCastException. Returns 0 because a setter pushes nothing
		/// back to Lua.
		/// </summary>
		[MonoPInvokeCallback (typeof (LuaCSFunction))]
		public static int set_targetObj(IntPtr L)
		{
			GuaGuaLe here;
			if (Funcs.GetObj(L, 1) is GuaGuaLe)
			{
				here = (GuaGuaLe)Funcs.GetObj(L, 1);
				if (here != null)
				{
					if (!LuaDLL.lua_isnil(L, 2))
					{
						here.targetObj = (GameObject)Funcs.GetObj(L, 2);
					}
					else
					{
						here.targetObj = null;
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
		/// Same shape as get_targetObj, wrapping cam under the Camera type name.
		/// </summary>
		[MonoPInvokeCallback (typeof (LuaCSFunction))]
		public static int get_cam(IntPtr L)
		{
			GuaGuaLe here;
			if (Funcs.GetObj(L, 1) is GuaGuaLe)
			{
				here = (GuaGuaLe)Funcs.GetObj(L, 1);
				if (here != null)
				{
					if (here.cam != null)
					{
						LuaStatic.addGameObject2Lua(L, here.cam, "Camera");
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
			LuaStatic.traceback(L, "nullobj call");
			LuaDLL.lua_error(L);
			return 1;
		}

		/// <summary>
		/// Slot 2 must be nil or a Camera; nil clears cam.
		/// </summary>
		[MonoPInvokeCallback (typeof (LuaCSFunction))]
		public static int set_cam(IntPtr L)
		{
			GuaGuaLe here;
			if (Funcs.GetObj(L, 1) is GuaGuaLe)
			{
				here = (GuaGuaLe)Funcs.GetObj(L, 1);
				if (here != null)
				{
					if (!LuaDLL.lua_isnil(L, 2))
					{
						here.cam = (Camera)Funcs.GetObj(L, 2);
					}
					else
					{
						here.cam = null;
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
		/// Same shape as get_targetObj, wrapping brushTexture under the Texture2D type name.
		/// </summary>
		[MonoPInvokeCallback (typeof (LuaCSFunction))]
		public static int get_brushTexture(IntPtr L)
		{
			GuaGuaLe here;
			if (Funcs.GetObj(L, 1) is GuaGuaLe)
			{
				here = (GuaGuaLe)Funcs.GetObj(L, 1);
				if (here != null)
				{
					if (here.brushTexture != null)
					{
						LuaStatic.addGameObject2Lua(L, here.brushTexture, "Texture2D");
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
			LuaStatic.traceback(L, "nullobj call");
			LuaDLL.lua_error(L);
			return 1;
		}

		/// <summary>
		/// Slot 2 must be nil or a Texture2D; nil clears brushTexture.
		/// </summary>
		[MonoPInvokeCallback (typeof (LuaCSFunction))]
		public static int set_brushTexture(IntPtr L)
		{
			GuaGuaLe here;
			if (Funcs.GetObj(L, 1) is GuaGuaLe)
			{
				here = (GuaGuaLe)Funcs.GetObj(L, 1);
				if (here != null)
				{
					if (!LuaDLL.lua_isnil(L, 2))
					{
						here.brushTexture = (Texture2D)Funcs.GetObj(L, 2);
					}
					else
					{
						here.brushTexture = null;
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
		/// Pushes the float field widened to a Lua number, so 0.25f arrives in Lua as 0.25.
		/// </summary>
		[MonoPInvokeCallback (typeof (LuaCSFunction))]
		public static int get_removedRate(IntPtr L)
		{
			GuaGuaLe here;
			if (Funcs.GetObj(L, 1) is GuaGuaLe)
			{
				here = (GuaGuaLe)Funcs.GetObj(L, 1);
				if (here != null)
				{
					LuaDLL.lua_pushnumber(L, here.removedRate);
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
		public static int set_removedRate(IntPtr L)
		{
			GuaGuaLe here;
			if (Funcs.GetObj(L, 1) is GuaGuaLe)
			{
				here = (GuaGuaLe)Funcs.GetObj(L, 1);
				if (here != null)
				{
					// lua_tonumber yields a double, which is narrowed here to float. A non-number,
					// or a missing second argument, gives 0, so calling this with no value resets
					// the rate to 0.
					here.removedRate = (float)LuaDLL.lua_tonumber(L, 2);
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
		public static int PaintAt(IntPtr L)
		{
			GuaGuaLe here;
			if (Funcs.GetObj(L, 1) is GuaGuaLe)
			{
				here = (GuaGuaLe)Funcs.GetObj(L, 1);
				if (here != null)
				{
					// Arguments are read in order: slot 2 as a Vector3, slot 3 as a Vector2, slot
					// 4 as a flag. lua_toboolean treats only nil and false as false, so an omitted
					// flag is false while 0 is true.
					Vector3 v0 = default(Vector3);
					v0 = LuaStatic.ReadVector3FromLua(L, 2);
					Vector2 v1 = default(Vector2);
					v1 = LuaStatic.ReadVector2FromLua(L, 3);
					bool b2 = false;
					b2 = LuaDLL.lua_toboolean(L, 4);
					here.PaintAt(v0, v1, b2);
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
		/// Takes only self; any further Lua arguments are ignored, as in ShowAll.
		/// </summary>
		[MonoPInvokeCallback (typeof (LuaCSFunction))]
		public static int MaskAll(IntPtr L)
		{
			GuaGuaLe here;
			if (Funcs.GetObj(L, 1) is GuaGuaLe)
			{
				here = (GuaGuaLe)Funcs.GetObj(L, 1);
				if (here != null)
				{
					here.MaskAll();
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
		public static int ShowAll(IntPtr L)
		{
			GuaGuaLe here;
			if (Funcs.GetObj(L, 1) is GuaGuaLe)
			{
				here = (GuaGuaLe)Funcs.GetObj(L, 1);
				if (here != null)
				{
					here.ShowAll();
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
		public static int SetUpperTexture(IntPtr L)
		{
			GuaGuaLe here;
			if (Funcs.GetObj(L, 1) is GuaGuaLe)
			{
				here = (GuaGuaLe)Funcs.GetObj(L, 1);
				if (here != null)
				{
					Texture2D v0 = null;
					// Passes null straight to SetUpperTexture when slot 2 is nil, rather than
					// assigning a field as the property setters do.
					if (!LuaDLL.lua_isnil(L, 2))
					{
						v0 = (Texture2D)Funcs.GetObj(L, 2);
					}
					else
					{
						v0 = null;
					}
					here.SetUpperTexture(v0);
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
		/// Reports whether the handle at slot 1 still maps to a GuaGuaLe. The userdata address is
		/// the key into objs: an unregistered address pushes true, and a registered entry pushes
		/// whether it is null. It does not call lua_error, so Lua can test a handle without
		/// raising.
		/// </summary>
		[MonoPInvokeCallback (typeof (LuaCSFunction))]
		public static int get_isnil(IntPtr L)
		{
			IntPtr tid = LuaDLL.lua_touserdata(L, 1);
			GuaGuaLe here = null;
			object obj = null;
			if (objs.TryGetValue((tid).ToInt64(), out obj))
			{
				here = (GuaGuaLe)obj;
				LuaDLL.lua_pushboolean(L, here == null);
				return 1;
			}
			LuaDLL.lua_pushboolean(L, true);
			return 1;
		}

		/// <summary>
		/// Leaves the stack as it found it. The new method table stays at -1 while each
		/// lua_setfield pops one function into it.
		/// </summary>
		public static void Register(IntPtr L)
		{
			LuaDLL.lua_newtable(L);
			LuaDLL.lua_pushstdcallcfunction(L, get_targetObj);
			LuaDLL.lua_setfield(L, -2, "get_targetObj");
			LuaDLL.lua_pushstdcallcfunction(L, set_targetObj);
			LuaDLL.lua_setfield(L, -2, "set_targetObj");
			LuaDLL.lua_pushstdcallcfunction(L, get_cam);
			LuaDLL.lua_setfield(L, -2, "get_cam");
			LuaDLL.lua_pushstdcallcfunction(L, set_cam);
			LuaDLL.lua_setfield(L, -2, "set_cam");
			LuaDLL.lua_pushstdcallcfunction(L, get_brushTexture);
			LuaDLL.lua_setfield(L, -2, "get_brushTexture");
			LuaDLL.lua_pushstdcallcfunction(L, set_brushTexture);
			LuaDLL.lua_setfield(L, -2, "set_brushTexture");
			LuaDLL.lua_pushstdcallcfunction(L, get_removedRate);
			LuaDLL.lua_setfield(L, -2, "get_removedRate");
			LuaDLL.lua_pushstdcallcfunction(L, set_removedRate);
			LuaDLL.lua_setfield(L, -2, "set_removedRate");
			LuaDLL.lua_pushstdcallcfunction(L, PaintAt);
			LuaDLL.lua_setfield(L, -2, "PaintAt");
			LuaDLL.lua_pushstdcallcfunction(L, MaskAll);
			LuaDLL.lua_setfield(L, -2, "MaskAll");
			LuaDLL.lua_pushstdcallcfunction(L, ShowAll);
			LuaDLL.lua_setfield(L, -2, "ShowAll");
			LuaDLL.lua_pushstdcallcfunction(L, SetUpperTexture);
			LuaDLL.lua_setfield(L, -2, "SetUpperTexture");
			LuaDLL.lua_pushstdcallcfunction(L, get_isnil);
			LuaDLL.lua_setfield(L, -2, "get_isnil");
			// unbind maps to the shared LuaStatic.removeGameObjectFrameCache, not to a
			// GuaGuaLe-specific function.
			LuaDLL.lua_pushstdcallcfunction(L, LuaStatic.removeGameObjectFrameCache);
			LuaDLL.lua_setfield(L, -2, "unbind");
			// A copy of the method table becomes mtGuaGuaLe. A second table whose __index is the
			// method table becomes mtpGuaGuaLe, and the final pop drops the original.
			LuaDLL.lua_pushvalue(L, -1);
			LuaDLL.lua_setglobal(L, "mtGuaGuaLe");
			LuaDLL.lua_newtable(L);
			LuaDLL.lua_pushvalue(L, -2);
			LuaDLL.lua_setfield(L, -2, "__index");
			LuaDLL.lua_setglobal(L, "mtpGuaGuaLe");
			LuaDLL.lua_pop(L, 1);
		}

		/// <summary>
		/// Must run after Register for both this type and MonoBehaviour, because it reads the
		/// globals mtGuaGuaLe and mtpMonoBehaviour. Making mtpMonoBehaviour the metatable of the
		/// method table sends missing keys on to MonoBehaviour's methods through its __index.
		/// </summary>
		public static void SetMtLink(IntPtr L)
		{
			LuaDLL.lua_getglobal(L, "mtGuaGuaLe");
			LuaDLL.lua_getglobal(L, "mtpMonoBehaviour");
			LuaDLL.lua_setmetatable(L, -2);
			LuaDLL.lua_newtable(L);
			LuaDLL.lua_pushstring(L, "GuaGuaLe");
			LuaDLL.lua_setfield(L, -2, "name");
			LuaDLL.lua_pushstdcallcfunction(L, LuaStatic.GameObjectGC);
			LuaDLL.lua_setfield(L, -2, "__gc");
			// The stack now holds the method table, a class table t1 with name and __gc, and a new
			// table t2. Each pushvalue(-4) copies the next of those three because the stack grows
			// by one each time, so createcstable receives (methods, t1, t2).
			LuaDLL.lua_newtable(L);
			LuaDLL.lua_getglobal(L, "createcstable");
			LuaDLL.lua_pushvalue(L, -4);
			LuaDLL.lua_pushvalue(L, -4);
			LuaDLL.lua_pushvalue(L, -4);
			LuaDLL.lua_pcall(L, 3, 0, 0);
			// Once pcall has popped the function and its arguments, t2 becomes t1's metatable. t1
			// is then published as the global GuaGuaLe, and the pop removes the method table.
			LuaDLL.lua_setmetatable(L, -2);
			LuaDLL.lua_setglobal(L, "GuaGuaLe");
			LuaDLL.lua_pop(L, 1);
		}
	}
}
