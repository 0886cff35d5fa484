/*
 * Exposes Unity's UISpriteAnimation component to Lua through stdcall C functions. Each function
 * takes the component from stack slot 1, then reads or writes one of its properties or calls one
 * of its methods. Register builds the method table, stores it as the global mtUISpriteAnimation,
 * and wraps it as the __index of the global mtpUISpriteAnimation. SetMtLink must run after
 * Register and after mtpMonoBehaviour exists, because it chains the method table to that parent
 * and then builds the global UISpriteAnimation table through createcstable.
 */
namespace LuaInterface
{
	public class LuaUISpriteAnimation
	{
		/// <summary>
		/// This is the same dictionary instance as LuaStatic.objs, keyed by userdata address as a
		/// 64-bit integer, so get_isnil sees objects registered anywhere.
		/// </summary>
		public static readonly System.Collections.Generic.Dictionary<long, object> objs = LuaStatic.objs;

		[MonoPInvokeCallback(typeof(LuaCSFunction))]
		public static int get_frames(System.IntPtr L)
		{
			UISpriteAnimation o = Funcs.GetObj(L, 1) as UISpriteAnimation;
			// Casting both sides to UnityEngine.Object uses Unity's equality, so both a wrong type
			// (from the as cast) and a destroyed component count as null.
			if (((UnityEngine.Object)o == (UnityEngine.Object)null))
			{
				LuaStatic.traceback(L, "nullobj call");
				// A missing or destroyed component is reported with a traceback and raised as a
				// Lua error instead of yielding a default value; the same guard opens every
				// accessor below.
				LuaDLL.lua_error(L);
				return 1;
			}
			// Getters push exactly one value and return 1, the count of Lua results.
			LuaDLL.lua_pushinteger(L, o.frames);
			return 1;
		}


		[MonoPInvokeCallback(typeof(LuaCSFunction))]
		public static int get_framesPerSecond(System.IntPtr L)
		{
			UISpriteAnimation o = Funcs.GetObj(L, 1) as UISpriteAnimation;
			if (((UnityEngine.Object)o == (UnityEngine.Object)null))
			{
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			LuaDLL.lua_pushinteger(L, o.framesPerSecond);
			return 1;
		}


		[MonoPInvokeCallback(typeof(LuaCSFunction))]
		public static int set_framesPerSecond(System.IntPtr L)
		{
			UISpriteAnimation o = Funcs.GetObj(L, 1) as UISpriteAnimation;
			if (((UnityEngine.Object)o == (UnityEngine.Object)null))
			{
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			// Setters take the new value from stack slot 2 and return 0 because they push nothing.
			o.framesPerSecond = LuaDLL.lua_tointeger(L, 2);
			return 0;
		}


		[MonoPInvokeCallback(typeof(LuaCSFunction))]
		public static int get_namePrefix(System.IntPtr L)
		{
			UISpriteAnimation o = Funcs.GetObj(L, 1) as UISpriteAnimation;
			if (((UnityEngine.Object)o == (UnityEngine.Object)null))
			{
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			LuaDLL.lua_pushstring(L, o.namePrefix);
			return 1;
		}


		[MonoPInvokeCallback(typeof(LuaCSFunction))]
		public static int set_namePrefix(System.IntPtr L)
		{
			UISpriteAnimation o = Funcs.GetObj(L, 1) as UISpriteAnimation;
			if (((UnityEngine.Object)o == (UnityEngine.Object)null))
			{
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			o.namePrefix = LuaDLL.lua_tostring(L, 2);
			return 0;
		}


		[MonoPInvokeCallback(typeof(LuaCSFunction))]
		public static int get_loop(System.IntPtr L)
		{
			UISpriteAnimation o = Funcs.GetObj(L, 1) as UISpriteAnimation;
			if (((UnityEngine.Object)o == (UnityEngine.Object)null))
			{
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			LuaDLL.lua_pushboolean(L, o.loop);
			return 1;
		}


		[MonoPInvokeCallback(typeof(LuaCSFunction))]
		public static int set_loop(System.IntPtr L)
		{
			UISpriteAnimation o = Funcs.GetObj(L, 1) as UISpriteAnimation;
			if (((UnityEngine.Object)o == (UnityEngine.Object)null))
			{
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			// Lua truthiness applies here: nil and false become false, and any other value becomes
			// true.
			o.loop = LuaDLL.lua_toboolean(L, 2);
			return 0;
		}


		[MonoPInvokeCallback(typeof(LuaCSFunction))]
		public static int get_isPlaying(System.IntPtr L)
		{
			UISpriteAnimation o = Funcs.GetObj(L, 1) as UISpriteAnimation;
			if (((UnityEngine.Object)o == (UnityEngine.Object)null))
			{
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			LuaDLL.lua_pushboolean(L, o.isPlaying);
			return 1;
		}


		[MonoPInvokeCallback(typeof(LuaCSFunction))]
		public static int RebuildSpriteList(System.IntPtr L)
		{
			UISpriteAnimation o = Funcs.GetObj(L, 1) as UISpriteAnimation;
			if (((UnityEngine.Object)o == (UnityEngine.Object)null))
			{
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			o.RebuildSpriteList();
			return 0;
		}


		[MonoPInvokeCallback(typeof(LuaCSFunction))]
		public static int Reset(System.IntPtr L)
		{
			UISpriteAnimation o = Funcs.GetObj(L, 1) as UISpriteAnimation;
			if (((UnityEngine.Object)o == (UnityEngine.Object)null))
			{
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			o.Reset();
			return 0;
		}


		[MonoPInvokeCallback(typeof(LuaCSFunction))]
		public static int get_isnil(System.IntPtr L)
		{
			// Unlike the other functions, this skips Funcs.GetObj and never raises an error; it
			// looks the userdata address up in objs directly.
			System.IntPtr ptr = LuaDLL.lua_touserdata(L, 1);
			UISpriteAnimation o = null;
			object obj = null;
			// An address absent from objs counts as nil, and so does a tracked component that
			// Unity has since destroyed.
			if (objs.TryGetValue(ptr.ToInt64(), out obj))
			{
				o = (UISpriteAnimation)obj;
				LuaDLL.lua_pushboolean(L, (UnityEngine.Object)o == (UnityEngine.Object)null);
			}
			else
			{
				LuaDLL.lua_pushboolean(L, true);
			}
			return 1;
		}


		public static void Register(System.IntPtr L)
		{
			// Each function is pushed above the table and stored with setfield at -2, which pops
			// the function and leaves the table on top.
			LuaDLL.lua_newtable(L);

			LuaDLL.lua_pushstdcallcfunction(L, get_frames);
			LuaDLL.lua_setfield(L, -2, "get_frames");

			LuaDLL.lua_pushstdcallcfunction(L, get_framesPerSecond);
			LuaDLL.lua_setfield(L, -2, "get_framesPerSecond");

			LuaDLL.lua_pushstdcallcfunction(L, set_framesPerSecond);
			LuaDLL.lua_setfield(L, -2, "set_framesPerSecond");

			LuaDLL.lua_pushstdcallcfunction(L, get_namePrefix);
			LuaDLL.lua_setfield(L, -2, "get_namePrefix");

			LuaDLL.lua_pushstdcallcfunction(L, set_namePrefix);
			LuaDLL.lua_setfield(L, -2, "set_namePrefix");

			LuaDLL.lua_pushstdcallcfunction(L, get_loop);
			LuaDLL.lua_setfield(L, -2, "get_loop");

			LuaDLL.lua_pushstdcallcfunction(L, set_loop);
			LuaDLL.lua_setfield(L, -2, "set_loop");

			LuaDLL.lua_pushstdcallcfunction(L, get_isPlaying);
			LuaDLL.lua_setfield(L, -2, "get_isPlaying");

			LuaDLL.lua_pushstdcallcfunction(L, RebuildSpriteList);
			LuaDLL.lua_setfield(L, -2, "RebuildSpriteList");

			LuaDLL.lua_pushstdcallcfunction(L, Reset);
			LuaDLL.lua_setfield(L, -2, "Reset");

			LuaDLL.lua_pushstdcallcfunction(L, get_isnil);
			LuaDLL.lua_setfield(L, -2, "get_isnil");

			// Lua's unbind maps to LuaStatic.removeGameObjectFrameCache rather than to a member of
			// this class.
			LuaDLL.lua_pushstdcallcfunction(L, LuaStatic.removeGameObjectFrameCache);
			LuaDLL.lua_setfield(L, -2, "unbind");

			// The copy is consumed by setglobal, so the method table stays on the stack for the
			// __index step.
			LuaDLL.lua_pushvalue(L, -1);
			LuaDLL.lua_setglobal(L, "mtUISpriteAnimation");

			// The method table sits at -2 beneath the new table, becomes its __index, and the
			// final pop restores the stack to its starting depth.
			LuaDLL.lua_newtable(L);
			LuaDLL.lua_pushvalue(L, -2);
			LuaDLL.lua_setfield(L, -2, "__index");
			LuaDLL.lua_setglobal(L, "mtpUISpriteAnimation");
			LuaDLL.lua_pop(L, 1);
		}

		public static void SetMtLink(System.IntPtr L)
		{
			LuaDLL.lua_getglobal(L, "mtUISpriteAnimation");
			// Making mtpMonoBehaviour the metatable means names missing here fall through to the
			// MonoBehaviour bindings.
			LuaDLL.lua_getglobal(L, "mtpMonoBehaviour");
			LuaDLL.lua_setmetatable(L, -2);

			LuaDLL.lua_newtable(L);

			LuaDLL.lua_pushstring(L, "UISpriteAnimation");
			LuaDLL.lua_setfield(L, -2, "name");

			LuaDLL.lua_pushstdcallcfunction(L, LuaStatic.GameObjectGC);
			LuaDLL.lua_setfield(L, -2, "__gc");

			LuaDLL.lua_newtable(L);
			LuaDLL.lua_getglobal(L, "createcstable");
			// With the stack at method table, named table, new table, createcstable, each
			// pushvalue -4 copies one of the three tables, so they are passed in that order.
			LuaDLL.lua_pushvalue(L, -4);
			LuaDLL.lua_pushvalue(L, -4);
			LuaDLL.lua_pushvalue(L, -4);
			LuaDLL.lua_pcall(L, 3, 0, 0);
			// After pcall consumes the function and its arguments, the new table on top becomes
			// the metatable of the named table below it.
			LuaDLL.lua_setmetatable(L, -2);

			// The table named UISpriteAnimation, which carries __gc, becomes the global, and the
			// pop discards the method table.
			LuaDLL.lua_setglobal(L, "UISpriteAnimation");
			LuaDLL.lua_pop(L, 1);
		}
	}
}
