/*
 * Exposes UIRoot's properties and methods to Lua as static callbacks that read their arguments
 * from the Lua stack and push results back. Register gathers the callbacks into one table stored
 * as the global mtUIRoot, and adds a proxy table mtpUIRoot whose __index points at it. SetMtLink
 * then gives mtUIRoot the metatable mtpMonoBehaviour and publishes the global UIRoot. Register
 * must run before SetMtLink, and mtpMonoBehaviour must already exist, because SetMtLink only reads
 * those globals. Instance callbacks expect the wrapped object at stack index 1 and a new value, if
 * any, at index 2.
 */
namespace LuaInterface
{
	using System;
	using System.Collections.Generic;
	/// <summary>
	/// Holds no instance state; the constructor is empty and all work is done by static members.
	/// </summary>
	public class LuaUIRoot
	{
        
		public LuaUIRoot()
		{
		}
		/// <summary>
		/// Same dictionary instance as LuaStatic.objs, since only the reference is copied;
		/// get_isnil looks up Lua userdata addresses in it.
		/// </summary>
		public static readonly Dictionary<long, System.Object> objs = LuaStatic.objs;
		[MonoPInvokeCallback(typeof(LuaCSFunction))]
		public static int get_scalingStyle(IntPtr L)
		{
			// The as-cast yields null both when nothing is found at index 1 and when the object
			// there is not a UIRoot, so either case takes the error path below; every instance
			// wrapper repeats this guard.
			UIRoot self=Funcs.GetObj(L,1) as UIRoot;
			if (self == null)
			{
				LuaStatic.traceback(L, "nullobj call");
				// Raises a Lua error after the traceback is logged; the following return is
				// reached only if lua_error hands control back.
				LuaDLL.lua_error(L);
				return 1;
			}
			UIRoot.Scaling ret = self.scalingStyle;
			// The enum is pushed as its underlying integer, and set_scalingStyle reverses this
			// with a cast.
			LuaDLL.lua_pushinteger(L, (int)ret);
			// Returning 1 tells Lua that the one value just pushed is the result.
			return 1;
		}
		[MonoPInvokeCallback(typeof(LuaCSFunction))]
		public static int set_scalingStyle(IntPtr L)
		{
			UIRoot self=Funcs.GetObj(L,1) as UIRoot;
			if (self == null)
			{
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			// Any integer at index 2 is cast to the enum without a range check, so values outside
			// the defined members are stored as they are.
			self.scalingStyle=(UIRoot.Scaling)LuaDLL.lua_tointeger(L, 2);
			// Setters push nothing and so report 0 results.
			return 0;
		}
		[MonoPInvokeCallback(typeof(LuaCSFunction))]
		public static int get_manualHeight(IntPtr L)
		{
			UIRoot self=Funcs.GetObj(L,1) as UIRoot;
			if (self == null)
			{
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			int ret = self.manualHeight;
			LuaDLL.lua_pushinteger(L, ret);
			return 1;
		}
		[MonoPInvokeCallback(typeof(LuaCSFunction))]
		public static int set_manualHeight(IntPtr L)
		{
			UIRoot self=Funcs.GetObj(L,1) as UIRoot;
			if (self == null)
			{
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			self.manualHeight=LuaDLL.lua_tointeger(L, 2);
			return 0;
		}
		[MonoPInvokeCallback(typeof(LuaCSFunction))]
		public static int get_minimumHeight(IntPtr L)
		{
			UIRoot self=Funcs.GetObj(L,1) as UIRoot;
			if (self == null)
			{
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			int ret = self.minimumHeight;
			LuaDLL.lua_pushinteger(L, ret);
			return 1;
		}
		[MonoPInvokeCallback(typeof(LuaCSFunction))]
		public static int set_minimumHeight(IntPtr L)
		{
			UIRoot self=Funcs.GetObj(L,1) as UIRoot;
			if (self == null)
			{
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			self.minimumHeight=LuaDLL.lua_tointeger(L, 2);
			return 0;
		}
		[MonoPInvokeCallback(typeof(LuaCSFunction))]
		public static int get_maximumHeight(IntPtr L)
		{
			UIRoot self=Funcs.GetObj(L,1) as UIRoot;
			if (self == null)
			{
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			int ret = self.maximumHeight;
			LuaDLL.lua_pushinteger(L, ret);
			return 1;
		}
		[MonoPInvokeCallback(typeof(LuaCSFunction))]
		public static int set_maximumHeight(IntPtr L)
		{
			UIRoot self=Funcs.GetObj(L,1) as UIRoot;
			if (self == null)
			{
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			self.maximumHeight=LuaDLL.lua_tointeger(L, 2);
			return 0;
		}
		[MonoPInvokeCallback(typeof(LuaCSFunction))]
		public static int get_adjustByDPI(IntPtr L)
		{
			UIRoot self=Funcs.GetObj(L,1) as UIRoot;
			if (self == null)
			{
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			bool ret = self.adjustByDPI;
			LuaDLL.lua_pushboolean(L, ret);
			return 1;
		}
		[MonoPInvokeCallback(typeof(LuaCSFunction))]
		public static int set_adjustByDPI(IntPtr L)
		{
			UIRoot self=Funcs.GetObj(L,1) as UIRoot;
			if (self == null)
			{
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			// lua_toboolean follows Lua truthiness: nil and false give false, and any other value,
			// including 0, gives true.
			self.adjustByDPI=LuaDLL.lua_toboolean(L, 2);
			return 0;
		}
		[MonoPInvokeCallback(typeof(LuaCSFunction))]
		public static int get_shrinkPortraitUI(IntPtr L)
		{
			UIRoot self=Funcs.GetObj(L,1) as UIRoot;
			if (self == null)
			{
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			bool ret = self.shrinkPortraitUI;
			LuaDLL.lua_pushboolean(L, ret);
			return 1;
		}
		[MonoPInvokeCallback(typeof(LuaCSFunction))]
		public static int set_shrinkPortraitUI(IntPtr L)
		{
			UIRoot self=Funcs.GetObj(L,1) as UIRoot;
			if (self == null)
			{
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			self.shrinkPortraitUI=LuaDLL.lua_toboolean(L, 2);
			return 0;
		}
		/// <summary>
		/// Only getters are registered for activeHeight and pixelSizeAdjustment, so Lua can read
		/// but not assign them.
		/// </summary>
		[MonoPInvokeCallback(typeof(LuaCSFunction))]
		public static int get_activeHeight(IntPtr L)
		{
			UIRoot self=Funcs.GetObj(L,1) as UIRoot;
			if (self == null)
			{
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			int ret = self.activeHeight;
			LuaDLL.lua_pushinteger(L, ret);
			return 1;
		}
		[MonoPInvokeCallback(typeof(LuaCSFunction))]
		public static int get_pixelSizeAdjustment(IntPtr L)
		{
			UIRoot self=Funcs.GetObj(L,1) as UIRoot;
			if (self == null)
			{
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			float ret = self.pixelSizeAdjustment;
			LuaDLL.lua_pushnumber(L, ret);
			return 1;
		}
		[MonoPInvokeCallback(typeof(LuaCSFunction))]
		public static int GetPixelSizeAdjustment_GameObject(IntPtr L)
		{
			UnityEngine.GameObject arg0=null;
			// Static overload, so no receiver is read and index 1 holds the GameObject. nil
			// becomes null, while any other object goes through a direct cast, which throws
			// InvalidCastException if it is not a GameObject.
			if (!LuaDLL.lua_isnil(L, 1) )
			{
				arg0=(UnityEngine.GameObject)Funcs.GetObj(L, 1);
			}else
			{
				arg0=null;
			}
			float ret = UIRoot.GetPixelSizeAdjustment(arg0);
			LuaDLL.lua_pushnumber(L, ret);
			return 1;
		}
		[MonoPInvokeCallback(typeof(LuaCSFunction))]
		public static int GetPixelSizeAdjustment_int(IntPtr L)
		{
			// Instance overload, registered under its own name so Lua picks it by name. The
			// receiver is at index 1 and the integer at index 2.
			UIRoot self=Funcs.GetObj(L,1) as UIRoot;
			if (self == null)
			{
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			int arg0=LuaDLL.lua_tointeger(L, 2);
			float ret = self.GetPixelSizeAdjustment(arg0);
			LuaDLL.lua_pushnumber(L, ret);
			return 1;
		}
		[MonoPInvokeCallback(typeof(LuaCSFunction))]
		public static int Broadcast_string(IntPtr L)
		{
			// Static call: the string is read from index 1 and no receiver is looked up.
			string arg0=LuaDLL.lua_tostring(L, 1);
			UIRoot.Broadcast(arg0);
			return 0;
		}
		[MonoPInvokeCallback(typeof(LuaCSFunction))]
		public static int Broadcast_string_object(IntPtr L)
		{
			string arg0=LuaDLL.lua_tostring(L, 1);
			System.Object arg1=null;
			// nil at index 2 is passed on as a null argument; anything else is handed over as
			// whatever object Funcs.GetObj returns.
			if (!LuaDLL.lua_isnil(L, 2) )
			{
				arg1=Funcs.GetObj(L, 2);
			}else
			{
				arg1=null;
			}
			UIRoot.Broadcast(arg0,arg1);
			return 0;
		}
		[MonoPInvokeCallback(typeof(LuaCSFunction))]
		public static int get_isnil(System.IntPtr L)
		{
			// The userdata address itself is the lookup key, converted to long to match the
			// dictionary's key type.
			System.IntPtr v=LuaDLL.lua_touserdata(L,1);
			UIRoot ret=null;
			System.Object value = null;
			// Pushes true when the address is not in objs or maps to a null entry, and false
			// otherwise.
			if(objs.TryGetValue(v.ToInt64(),out value))
			{
				ret=(UIRoot)value;
				LuaDLL.lua_pushboolean(L, ret == null);
			}
			else
			{
				LuaDLL.lua_pushboolean(L, true);
			}
			return 1;
		}
		public static void Register(System.IntPtr L)
		{
			// Stack trace: method table T is built and left on the stack, and a copy becomes
			// global mtUIRoot. A new table P gets P.__index = T and becomes global mtpUIRoot. The
			// final pop removes T, leaving the stack as it was on entry.
			LuaDLL.lua_newtable(L);
			LuaDLL.lua_pushstdcallcfunction(L, get_scalingStyle);
			LuaDLL.lua_setfield(L, -2, "get_scalingStyle");
			LuaDLL.lua_pushstdcallcfunction(L, set_scalingStyle);
			LuaDLL.lua_setfield(L, -2, "set_scalingStyle");
			LuaDLL.lua_pushstdcallcfunction(L, get_manualHeight);
			LuaDLL.lua_setfield(L, -2, "get_manualHeight");
			LuaDLL.lua_pushstdcallcfunction(L, set_manualHeight);
			LuaDLL.lua_setfield(L, -2, "set_manualHeight");
			LuaDLL.lua_pushstdcallcfunction(L, get_minimumHeight);
			LuaDLL.lua_setfield(L, -2, "get_minimumHeight");
			LuaDLL.lua_pushstdcallcfunction(L, set_minimumHeight);
			LuaDLL.lua_setfield(L, -2, "set_minimumHeight");
			LuaDLL.lua_pushstdcallcfunction(L, get_maximumHeight);
			LuaDLL.lua_setfield(L, -2, "get_maximumHeight");
			LuaDLL.lua_pushstdcallcfunction(L, set_maximumHeight);
			LuaDLL.lua_setfield(L, -2, "set_maximumHeight");
			LuaDLL.lua_pushstdcallcfunction(L, get_adjustByDPI);
			LuaDLL.lua_setfield(L, -2, "get_adjustByDPI");
			LuaDLL.lua_pushstdcallcfunction(L, set_adjustByDPI);
			LuaDLL.lua_setfield(L, -2, "set_adjustByDPI");
			LuaDLL.lua_pushstdcallcfunction(L, get_shrinkPortraitUI);
			LuaDLL.lua_setfield(L, -2, "get_shrinkPortraitUI");
			LuaDLL.lua_pushstdcallcfunction(L, set_shrinkPortraitUI);
			LuaDLL.lua_setfield(L, -2, "set_shrinkPortraitUI");
			LuaDLL.lua_pushstdcallcfunction(L, get_activeHeight);
			LuaDLL.lua_setfield(L, -2, "get_activeHeight");
			LuaDLL.lua_pushstdcallcfunction(L, get_pixelSizeAdjustment);
			LuaDLL.lua_setfield(L, -2, "get_pixelSizeAdjustment");
			LuaDLL.lua_pushstdcallcfunction(L, GetPixelSizeAdjustment_GameObject);
			LuaDLL.lua_setfield(L, -2, "GetPixelSizeAdjustment_GameObject");
			LuaDLL.lua_pushstdcallcfunction(L, GetPixelSizeAdjustment_int);
			LuaDLL.lua_setfield(L, -2, "GetPixelSizeAdjustment_int");
			LuaDLL.lua_pushstdcallcfunction(L, Broadcast_string);
			LuaDLL.lua_setfield(L, -2, "Broadcast_string");
			LuaDLL.lua_pushstdcallcfunction(L, Broadcast_string_object);
			LuaDLL.lua_setfield(L, -2, "Broadcast_string_object");
			LuaDLL.lua_pushstdcallcfunction(L, get_isnil);
			LuaDLL.lua_setfield(L, -2, "get_isnil");
			// The unbind key maps to the shared LuaStatic.removeGameObjectFrameCache, not to a
			// UIRoot-specific callback.
			LuaDLL.lua_pushstdcallcfunction(L, LuaStatic.removeGameObjectFrameCache);
			LuaDLL.lua_setfield(L, -2, "unbind");
			LuaDLL.lua_pushvalue (L, -1);
			LuaDLL.lua_setglobal(L, "mtUIRoot");
			LuaDLL.lua_newtable(L);
			LuaDLL.lua_pushvalue (L, -2);
			LuaDLL.lua_setfield(L, -2, "__index");
			LuaDLL.lua_setglobal(L, "mtpUIRoot");
			LuaDLL.lua_pop(L, 1);
		}
		public static void SetMtLink(System.IntPtr L)
		{
			// Stack trace: mtUIRoot (T) gets mtpMonoBehaviour as its metatable. A new table N
			// receives name = "UIRoot" and __gc = LuaStatic.GameObjectGC. A third table C is
			// created, and createcstable is called with (T, N, C).
			LuaDLL.lua_getglobal(L, "mtUIRoot");
			LuaDLL.lua_getglobal(L, "mtpMonoBehaviour");
			LuaDLL.lua_setmetatable(L, -2);
			LuaDLL.lua_newtable(L);
			LuaDLL.lua_pushstring(L, "UIRoot");
			LuaDLL.lua_setfield(L, -2, "name");
			LuaDLL.lua_pushstdcallcfunction(L, LuaStatic.GameObjectGC);
			LuaDLL.lua_setfield(L, -2, "__gc");
			LuaDLL.lua_newtable(L);
			LuaDLL.lua_getglobal(L, "createcstable");
			// Each pushvalue(-4) copies the next table because the stack grows by one per push:
			// first T, then N, then C.
			LuaDLL.lua_pushvalue(L, -4);
			LuaDLL.lua_pushvalue(L, -4);
			LuaDLL.lua_pushvalue(L, -4);
			// Three arguments are passed and no results are kept, so after the call the stack
			// again holds T, N, C.
			LuaDLL.lua_pcall(L, 3, 0, 0);
			// C becomes N's metatable and N is published as global UIRoot. The last pop removes T,
			// so the stack ends balanced.
			LuaDLL.lua_setmetatable(L, -2);
			LuaDLL.lua_setglobal(L, "UIRoot");
			LuaDLL.lua_pop(L, 1);
		}
	}
}
