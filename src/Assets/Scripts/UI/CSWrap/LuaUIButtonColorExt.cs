/*
 * Exposes a UIButtonColorExt component to Lua with the same callback scheme as the UIButtonColor
 * binding. Argument 1 is the wrapped component; getters push one value and return 1, and setters
 * and forwarded methods return 0. Unlike that binding, it also converts tweenTargets between a C#
 * List of GameObjects and a 1-based Lua array table. Register builds the method table and proxy
 * globals, and SetMtLink, which must follow, chains them to mtpMonoBehaviour and publishes the
 * UIButtonColorExt class table.
 */
using System;
using System.Collections.Generic;

namespace LuaInterface
{
	public class LuaUIButtonColorExt
	{
		public LuaUIButtonColorExt()
		{
		}

		/// <summary>
		/// The same dictionary instance as LuaStatic.objs, keyed by userdata address; in this class
		/// only get_isnil reads it.
		/// </summary>
		public static readonly Dictionary<long, object> objs = LuaStatic.objs;

		[MonoPInvokeCallback(typeof(LuaCSFunction))]
		public static int get_defaultColor(IntPtr L)
		{
			// If GetObj returns null or an object that is not a UIButtonColorExt, the call ends in
			// a traceback and a Lua error.
			UIButtonColorExt self = Funcs.GetObj(L, 1) as UIButtonColorExt;
			if (null == self)
			{
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			LuaStatic.addGameObject2Lua(L, self.defaultColor, "Color");
			return 1;
		}

		[MonoPInvokeCallback(typeof(LuaCSFunction))]
		public static int set_defaultColor(IntPtr L)
		{
			UIButtonColorExt self = Funcs.GetObj(L, 1) as UIButtonColorExt;
			if (null == self)
			{
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			// nil stores default(Color) with all components 0; any other value must be a boxed
			// Color or the unboxing cast throws.
			if (!LuaDLL.lua_isnil(L, 2))
			{
				self.defaultColor = (global::UnityEngine.Color)Funcs.GetObj(L, 2);
			}
			else
			{
				self.defaultColor = new global::UnityEngine.Color();
			}
			return 0;
		}

		[MonoPInvokeCallback(typeof(LuaCSFunction))]
		public static int get_tweenTargets(IntPtr L)
		{
			UIButtonColorExt self = Funcs.GetObj(L, 1) as UIButtonColorExt;
			if (null == self)
			{
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			// Each call builds a new Lua table, so edits to the returned table do not reach
			// tweenTargets; self.tweenTargets must be non-null or GetEnumerator throws.
			int count = 0;
			LuaDLL.lua_newtable(L);
			global::System.Collections.Generic.List<global::UnityEngine.GameObject>.Enumerator iter = self.tweenTargets.GetEnumerator();
			try
			{
				while (iter.MoveNext())
				{
					global::UnityEngine.GameObject l_iter = iter.Current;
					// A null or destroyed GameObject takes the null branch with an empty type
					// name.
					if(null== l_iter)
					{
						LuaStatic.addGameObject2Lua(L, null, "");
					}
					else
					{
						LuaStatic.addGameObject2Lua(L, l_iter, "GameObject");
					}
					// Keys start at 1: with targets a and b, count becomes 1 then 2. Per element
					// the stack goes [t, v], then [t, v, k], then lua_insert gives [t, k, v], and
					// lua_settable stores t[k] = v and pops both back to [t].
					++count;
					LuaDLL.lua_pushnumber(L, count);
					LuaDLL.lua_insert(L, -2);
					LuaDLL.lua_settable(L, -3);
				}
			}
			finally
			{
				// The finally disposes the list enumerator even if a push throws partway.
				iter.Dispose();
			}
			return 1;
		}

		[MonoPInvokeCallback(typeof(LuaCSFunction))]
		public static int set_tweenTargets(IntPtr L)
		{
			UIButtonColorExt self = Funcs.GetObj(L, 1) as UIButtonColorExt;
			if (null == self)
			{
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			// A fresh list replaces the old one, so any other holder of the previous list keeps
			// its old contents.
			self.tweenTargets = new global::System.Collections.Generic.List<global::UnityEngine.GameObject>();
			// The length comes from lua_objlen of argument 2, and the loop reads that table at
			// stack index -2, which is argument 2 only when exactly two arguments were passed.
			int len = LuaDLL.lua_objlen(L, 2);
			for (int i = 0; i < len; ++i)
			{
				global::UnityEngine.GameObject a1;
				// Pushing key i+1 gives [.., tbl, k], lua_gettable swaps the key for tbl[k], and
				// the pop restores the stack. For {a, b}, len is 2 and the list becomes [a, b]; a
				// nil entry is stored as null and a non-GameObject throws at the cast.
				LuaDLL.lua_pushinteger(L, i + 1);
				LuaDLL.lua_gettable(L, -2);
				if (!LuaDLL.lua_isnil(L, -1))
				{
					a1 = (global::UnityEngine.GameObject)Funcs.GetObj(L, -1);
				}
				else 
				{ 
					a1 = null;
				}
				LuaDLL.lua_pop(L, 1);
				self.tweenTargets.Add(a1);
			}
			return 0;
		}

		[MonoPInvokeCallback(typeof(LuaCSFunction))]
		public static int get_hover(IntPtr L)
		{
			UIButtonColorExt self = Funcs.GetObj(L, 1) as UIButtonColorExt;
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
			UIButtonColorExt self = Funcs.GetObj(L, 1) as UIButtonColorExt;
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
			UIButtonColorExt self = Funcs.GetObj(L, 1) as UIButtonColorExt;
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
			UIButtonColorExt self = Funcs.GetObj(L, 1) as UIButtonColorExt;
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
		public static int get_duration(IntPtr L)
		{
			UIButtonColorExt self = Funcs.GetObj(L, 1) as UIButtonColorExt;
			if (null == self)
			{
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			LuaDLL.lua_pushnumber(L, self.duration);
			return 1;
		}

		[MonoPInvokeCallback(typeof(LuaCSFunction))]
		public static int set_duration(IntPtr L)
		{
			UIButtonColorExt self = Funcs.GetObj(L, 1) as UIButtonColorExt;
			if (null == self)
			{
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			// Narrows the Lua double to float.
			self.duration = (float)LuaDLL.lua_tonumber(L, 2);
			return 0;
		}

		[MonoPInvokeCallback(typeof(LuaCSFunction))]
		public static int OnPress(IntPtr L)
		{
			UIButtonColorExt self = Funcs.GetObj(L, 1) as UIButtonColorExt;
			if (null == self)
			{
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			// By Lua truthiness, a missing argument 2 passes false.
			bool arg0 = false;
			arg0 = LuaDLL.lua_toboolean(L, 2);
			self.OnPress(arg0);
			return 0;
		}

		[MonoPInvokeCallback(typeof(LuaCSFunction))]
		public static int OnHover(IntPtr L)
		{
			UIButtonColorExt self = Funcs.GetObj(L, 1) as UIButtonColorExt;
			if (null == self)
			{
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			bool arg0 = false;
			arg0 = LuaDLL.lua_toboolean(L, 2);
			self.OnHover(arg0);
			return 0;
		}

		[MonoPInvokeCallback(typeof(LuaCSFunction))]
		public static int get_isnil(IntPtr L)
		{
			// Checks the raw userdata address against objs and pushes true when there is no entry
			// or the entry compares equal to null, without raising the nullobj error.
			IntPtr ptr = LuaDLL.lua_touserdata(L, 1);
			UIButtonColorExt self = null;
			object o = null;
			if (objs.TryGetValue(ptr.ToInt64(), out o))
			{
				self = (UIButtonColorExt)o;
				LuaDLL.lua_pushboolean(L, (null == self));
			}
			else
			{
				LuaDLL.lua_pushboolean(L, true);
			}
			return 1;
		}

		/// <summary>
		/// Same layout as the UIButtonColor Register: the method table becomes mtUIButtonColorExt,
		/// a proxy with __index pointing to it becomes mtpUIButtonColorExt, and the stack ends
		/// balanced.
		/// </summary>
		public static void Register(IntPtr L)
		{
			LuaDLL.lua_newtable(L);
			LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(get_defaultColor));
			LuaDLL.lua_setfield(L, -2, "get_defaultColor");
			LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(set_defaultColor));
			LuaDLL.lua_setfield(L, -2, "set_defaultColor");
			LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(get_tweenTargets));
			LuaDLL.lua_setfield(L, -2, "get_tweenTargets");
			LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(set_tweenTargets));
			LuaDLL.lua_setfield(L, -2, "set_tweenTargets");
			LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(get_hover));
			LuaDLL.lua_setfield(L, -2, "get_hover");
			LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(set_hover));
			LuaDLL.lua_setfield(L, -2, "set_hover");
			LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(get_pressed));
			LuaDLL.lua_setfield(L, -2, "get_pressed");
			LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(set_pressed));
			LuaDLL.lua_setfield(L, -2, "set_pressed");
			LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(get_duration));
			LuaDLL.lua_setfield(L, -2, "get_duration");
			LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(set_duration));
			LuaDLL.lua_setfield(L, -2, "set_duration");
			LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(OnPress));
			LuaDLL.lua_setfield(L, -2, "OnPress");
			LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(OnHover));
			LuaDLL.lua_setfield(L, -2, "OnHover");
			LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(get_isnil));
			LuaDLL.lua_setfield(L, -2, "get_isnil");
			LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(LuaStatic.removeGameObjectFrameCache));
			LuaDLL.lua_setfield(L, -2, "unbind");
			LuaDLL.lua_pushvalue(L, -1);
			LuaDLL.lua_setglobal(L, "mtUIButtonColorExt");
			LuaDLL.lua_newtable(L);
			LuaDLL.lua_pushvalue(L, -2);
			LuaDLL.lua_setfield(L, -2, "__index");
			LuaDLL.lua_setglobal(L, "mtpUIButtonColorExt");
			LuaDLL.lua_pop(L, 1);
		}

		public static void SetMtLink(IntPtr L)
		{
			LuaDLL.lua_getglobal(L, "mtUIButtonColorExt");
			// The parent here is mtpMonoBehaviour, so names missing from this method table resolve
			// through the MonoBehaviour binding; that global must already be set.
			LuaDLL.lua_getglobal(L, "mtpMonoBehaviour");
			LuaDLL.lua_setmetatable(L, -2);
			LuaDLL.lua_newtable(L);
			LuaDLL.lua_pushstring(L, "UIButtonColorExt");
			LuaDLL.lua_setfield(L, -2, "name");
			LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(LuaStatic.GameObjectGC));
			LuaDLL.lua_setfield(L, -2, "__gc");
			LuaDLL.lua_newtable(L);
			// createcstable receives the method table, the class table and a new table N; N then
			// becomes the class table's metatable before the class table is stored as global
			// UIButtonColorExt.
			LuaDLL.lua_getglobal(L, "createcstable");
			LuaDLL.lua_pushvalue(L, -4);
			LuaDLL.lua_pushvalue(L, -4);
			LuaDLL.lua_pushvalue(L, -4);
			LuaDLL.lua_pcall(L, 3, 0, 0);
			LuaDLL.lua_setmetatable(L, -2);
			LuaDLL.lua_setglobal(L, "UIButtonColorExt");
			LuaDLL.lua_pop(L, 1);
		}
	}
}
