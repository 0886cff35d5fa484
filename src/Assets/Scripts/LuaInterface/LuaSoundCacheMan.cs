/*
 * Exposes SoundCacheMan to Lua with the same pattern: static C functions that take the Lua state,
 * read their self object from slot 1 where they have one, and return how many values they pushed.
 * get_Instance and the goPrefab pair work on static members, so they read no self and set_goPrefab
 * takes its value from slot 1. Register publishes the method table as mtSoundCacheMan with an
 * __index wrapper mtpSoundCacheMan; SetMtLink then chains it to mtpMonoBehaviour and builds the
 * global SoundCacheMan table through createcstable. get_isnil checks the shared objs dictionary by
 * userdata address.
 */
namespace LuaInterface {
    using System;
    using System.Collections.Generic;
    using UnityEngine;

    public class LuaSoundCacheMan {

		public LuaSoundCacheMan() {}

		/// <summary>
		/// Same dictionary instance as LuaStatic.objs.
		/// </summary>
		public static readonly Dictionary<long, object> objs = LuaStatic.objs;

        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int get_Instance(IntPtr L) {
			// Reads no arguments; a null instance still goes through addGameObject2Lua, with an
			// empty type name instead of a class name.
			var _var = SoundCacheMan.Instance;
			if (_var == null) {
				LuaStatic.addGameObject2Lua(L, null, string.Empty);
			} else {
				LuaStatic.addGameObject2Lua(L, _var, "SoundCacheMan");
			}
            return 1;
		}

        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int get_maxUnusedSoundCount(IntPtr L) {
			SoundCacheMan obj = Funcs.GetObj(L, 1) as SoundCacheMan;
            if (obj == null) {
                LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			var _var = obj.maxUnusedSoundCount;
			LuaDLL.lua_pushinteger(L, _var);
            return 1;
		}

        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int set_maxUnusedSoundCount(IntPtr L) {
			SoundCacheMan obj = Funcs.GetObj(L, 1) as SoundCacheMan;
            if (obj == null) {
                LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			// lua_tointeger gives 0 for a value that isn't a number, so such an argument sets the
			// limit to 0.
			obj.maxUnusedSoundCount = LuaDLL.lua_tointeger(L, 2);
            return 0;
		}

        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int get_goPrefab(IntPtr L) {
			var _var = SoundCacheMan.goPrefab;
			if (_var == null) {
				LuaStatic.addGameObject2Lua(L, null, string.Empty);
			} else {
				LuaStatic.addGameObject2Lua(L, _var, "GameObject");
			}
            return 1;
		}

        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int set_goPrefab(IntPtr L) {
            // The value is argument 1, not 2, since there is no self; nil clears the prefab and a
            // non-GameObject makes the cast throw.
            if (!LuaDLL.lua_isnil(L, 1)) {
				SoundCacheMan.goPrefab = (GameObject)Funcs.GetObj(L, 1);
			} else {
				SoundCacheMan.goPrefab = null;
			}
            return 0;
		}

        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int RequestSound(IntPtr L) {
			SoundCacheMan obj = Funcs.GetObj(L, 1) as SoundCacheMan;
            if (obj == null) {
                LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			System.String arg0 = null;
			System.String arg1 = null;
			System.Int32 arg2 = 0;
			// Arguments 2 to 4 map in order to the string, string and int parameters.
			arg0 = LuaDLL.lua_tostring(L, 2);

			arg1 = LuaDLL.lua_tostring(L, 3);

			arg2 = LuaDLL.lua_tointeger(L, 4);

			SoundOne _var = obj.RequestSound(arg0, arg1, arg2);
			// The registered type name defaults to the result's runtime type name; an optional
			// fifth argument replaces it, so RequestSound(a, b, 1, "X") registers the result under
			// "X", and since lua_isstring accepts numbers, a numeric fifth argument is used in
			// string form.
			string tname = _var != null ? _var.GetType().Name : string.Empty;
			if (LuaDLL.lua_isstring(L, 5)) {
				tname = LuaDLL.lua_tostring(L, 5);
			}
			if (_var == null) {
				LuaStatic.addGameObject2Lua(L, null, string.Empty);
			} else {
				LuaStatic.addGameObject2Lua(L, _var, tname);
			}
            return 1;
		}

        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int GiveBack(IntPtr L) {
			SoundCacheMan obj = Funcs.GetObj(L, 1) as SoundCacheMan;
            if (obj == null) {
                LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			SoundOne arg0 = null;
            // nil hands a null SoundOne to GiveBack; any other value must hold a SoundOne or the
            // cast throws.
            if (!LuaDLL.lua_isnil(L, 2)) {
				arg0 = (SoundOne)Funcs.GetObj(L, 2);
			} else {
				arg0 = null;
			}
			obj.GiveBack(arg0);
			return 0;
		}

        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int RemoveSound(IntPtr L) {
			SoundCacheMan obj = Funcs.GetObj(L, 1) as SoundCacheMan;
            if (obj == null) {
                LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			System.String arg0 = null;
			arg0 = LuaDLL.lua_tostring(L, 2);

			obj.RemoveSound(arg0);
			return 0;
		}

        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int GetMute(IntPtr L) {
			SoundCacheMan obj = Funcs.GetObj(L, 1) as SoundCacheMan;
            if (obj == null) {
                LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			System.String arg0 = null;
			arg0 = LuaDLL.lua_tostring(L, 2);

			bool ret = obj.GetMute(arg0);
			LuaDLL.lua_pushboolean(L, ret);
			return 1;
		}

        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int SetMute(IntPtr L) {
			SoundCacheMan obj = Funcs.GetObj(L, 1) as SoundCacheMan;
            if (obj == null) {
                LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			System.String arg0 = null;
			bool arg1 = false;
			bool arg2 = false;
			arg0 = LuaDLL.lua_tostring(L, 2);

			// Both flags go through lua_toboolean, so an omitted argument reads as false.
			arg1 = LuaDLL.lua_toboolean(L, 3);

			arg2 = LuaDLL.lua_toboolean(L, 4);

			obj.SetMute(arg0, arg1, arg2);
			return 0;
		}

        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int SetVolumeMaxCount(IntPtr L) {
			SoundCacheMan obj = Funcs.GetObj(L, 1) as SoundCacheMan;
            if (obj == null) {
                LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			System.String arg0 = null;
			System.Int32 arg1 = 0;
			arg0 = LuaDLL.lua_tostring(L, 2);

			// A value that isn't a number reaches SetVolumeMaxCount as 0.
			arg1 = LuaDLL.lua_tointeger(L, 3);

			obj.SetVolumeMaxCount(arg0, arg1);
			return 0;
		}

        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int get_isnil(IntPtr L) {
			IntPtr udata = LuaDLL.lua_touserdata(L, 1);
            SoundCacheMan obj = null;
            object tmp = null;
            // True when the userdata pointer has no entry or the stored object compares equal to
            // null, which Unity's == also reports for a destroyed object.
            if (objs.TryGetValue(udata.ToInt64(), out tmp)) {
                obj = (SoundCacheMan)tmp;
                LuaDLL.lua_pushboolean(L, obj == null);
            } else {
                LuaDLL.lua_pushboolean(L, true);
            }
            return 1;
		}

        /// <summary>
        /// Leaves the stack unchanged; both tables end up in globals and are popped.
        /// </summary>
        public static void Register(IntPtr L) {
            LuaDLL.lua_newtable(L);

            LuaDLL.lua_pushstdcallcfunction(L, get_Instance);
            LuaDLL.lua_setfield(L, -2, "get_Instance");

            LuaDLL.lua_pushstdcallcfunction(L, get_maxUnusedSoundCount);
            LuaDLL.lua_setfield(L, -2, "get_maxUnusedSoundCount");

            LuaDLL.lua_pushstdcallcfunction(L, set_maxUnusedSoundCount);
            LuaDLL.lua_setfield(L, -2, "set_maxUnusedSoundCount");

            LuaDLL.lua_pushstdcallcfunction(L, get_goPrefab);
            LuaDLL.lua_setfield(L, -2, "get_goPrefab");

            LuaDLL.lua_pushstdcallcfunction(L, set_goPrefab);
            LuaDLL.lua_setfield(L, -2, "set_goPrefab");

            LuaDLL.lua_pushstdcallcfunction(L, RequestSound);
            LuaDLL.lua_setfield(L, -2, "RequestSound");

            LuaDLL.lua_pushstdcallcfunction(L, GiveBack);
            LuaDLL.lua_setfield(L, -2, "GiveBack");

            LuaDLL.lua_pushstdcallcfunction(L, RemoveSound);
            LuaDLL.lua_setfield(L, -2, "RemoveSound");

            LuaDLL.lua_pushstdcallcfunction(L, GetMute);
            LuaDLL.lua_setfield(L, -2, "GetMute");

            LuaDLL.lua_pushstdcallcfunction(L, SetMute);
            LuaDLL.lua_setfield(L, -2, "SetMute");

            LuaDLL.lua_pushstdcallcfunction(L, SetVolumeMaxCount);
            LuaDLL.lua_setfield(L, -2, "SetVolumeMaxCount");

            LuaDLL.lua_pushstdcallcfunction(L, get_isnil);
            LuaDLL.lua_setfield(L, -2, "get_isnil");

            LuaDLL.lua_pushstdcallcfunction(L, LuaStatic.removeGameObjectFrameCache);
            LuaDLL.lua_setfield(L, -2, "unbind");
			
            LuaDLL.lua_pushvalue(L, -1);
            LuaDLL.lua_setglobal(L, "mtSoundCacheMan");


            // Wrapper table whose __index is the method table, stored as mtpSoundCacheMan; the
            // final pop removes the method table.
            LuaDLL.lua_newtable(L);
            LuaDLL.lua_pushvalue(L, -2);
            LuaDLL.lua_setfield(L, -2, "__index");
            LuaDLL.lua_setglobal(L, "mtpSoundCacheMan");
            LuaDLL.lua_pop(L, 1);
        }

        /// <summary>
        /// Reads mtSoundCacheMan and mtpMonoBehaviour from globals, so both Register calls must
        /// come first.
        /// </summary>
        public static void SetMtLink(IntPtr L) {
            LuaDLL.lua_getglobal(L, "mtSoundCacheMan");
            LuaDLL.lua_getglobal(L, "mtpMonoBehaviour");
            // Names missing from this method table are then looked up through mtpMonoBehaviour's
            // __index.
            LuaDLL.lua_setmetatable(L, -2);

            // static lib table
            LuaDLL.lua_newtable(L);
			
			LuaDLL.lua_pushstring(L, "SoundCacheMan");
            LuaDLL.lua_setfield(L, -2, "name");

            LuaDLL.lua_pushstdcallcfunction(L, LuaStatic.GameObjectGC);
            LuaDLL.lua_setfield(L, -2, "__gc");
			

			// metatable
			LuaDLL.lua_newtable(L);

            // The three pushvalue(-4) calls copy method table, static table and metatable in that
            // order as createcstable's arguments; pcall keeps no results.
            LuaDLL.lua_getglobal(L, "createcstable");
			// content of mt
			LuaDLL.lua_pushvalue(L, -4);
			LuaDLL.lua_pushvalue(L, -4);
			LuaDLL.lua_pushvalue(L, -4);
			LuaDLL.lua_pcall(L, 3, 0, 0);

            // Attaches the filled metatable to the static table, which setglobal then pops into
            // SoundCacheMan; the last pop drops the method table.
            LuaDLL.lua_setmetatable(L, -2);
			
            LuaDLL.lua_setglobal(L, "SoundCacheMan");
            
            LuaDLL.lua_pop(L, 1);
        }
    }
}
