/*
 * Exposes Unity's SkinnedMeshRenderer to Lua as static C functions that take the Lua state, fetch
 * the target renderer from stack slot 1, and return how many values they leave for Lua. Properties
 * are split into get_/set_ pairs that convert between Lua values and Unity types, with nil mapping
 * to null or to a default Bounds. Register builds the method table and publishes it as the global
 * mtSkinnedMeshRenderer, plus a wrapper mtpSkinnedMeshRenderer whose __index points at it.
 * SetMtLink then chains that table to mtpRenderer and creates the global SkinnedMeshRenderer
 * table, whose metatable is filled by the Lua function createcstable. get_isnil reads the shared
 * objs dictionary by userdata address.
 */
namespace LuaInterface {
    using System;
    using System.Collections.Generic;
    using UnityEngine;

    public class LuaSkinnedMeshRenderer {

		public LuaSkinnedMeshRenderer() {}

		/// <summary>
		/// Refers to the same dictionary instance as LuaStatic.objs, so entries added elsewhere are
		/// visible here; get_isnil looks them up with the userdata pointer as key.
		/// </summary>
		public static readonly Dictionary<long, object> objs = LuaStatic.objs;

        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int get_bones(IntPtr L) {
			// The as cast yields null for a wrongly typed self, and Unity's overloaded == also
			// treats a destroyed renderer as null, so both cases become a Lua error carrying a
			// traceback.
			SkinnedMeshRenderer obj = Funcs.GetObj(L, 1) as SkinnedMeshRenderer;
            if (obj == null) {
                LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			var _vars = obj.bones;
			int len1 = 0;
			// Builds a 1-based Lua array; a null bone is still pushed, with an empty type name, so
			// it keeps its slot and later indices don't shift.
			LuaDLL.lua_newtable(L);
			foreach (var key in _vars) {
				if (key == null) {
					LuaStatic.addGameObject2Lua(L, null, string.Empty);
				} else {
					LuaStatic.addGameObject2Lua(L, key, "Transform");
				}
				len1++;
				// The value is already on top; pushing the index and inserting it below gives
				// table, index, value, so settable at -3 stores t[index] = value and pops both,
				// leaving the table on top for the next bone.
				LuaDLL.lua_pushnumber(L, len1);
				LuaDLL.lua_insert(L, -2);
				LuaDLL.lua_settable(L, -3);
			}
            return 1;
		}

        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int set_bones(IntPtr L) {
			SkinnedMeshRenderer obj = Funcs.GetObj(L, 1) as SkinnedMeshRenderer;
            if (obj == null) {
                LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			var keys1 = new List<Transform>();
			// lua_objlen gives the length of the table in argument 2, so {a, b} yields icnt 2 and
			// an empty table yields an empty bones array.
			for (int i = 1, icnt = LuaDLL.lua_objlen(L, 2); i <= icnt; i++) {
                Transform v = null;
				// gettable at -2 reaches the table only while it is the top stack item, so the
				// call must pass exactly self and the table; each fetched element is popped before
				// the next index.
				LuaDLL.lua_pushinteger(L, i);
				LuaDLL.lua_gettable(L, -2);
                if (!LuaDLL.lua_isnil(L, -1)) {
                	v = (Transform)Funcs.GetObj(L, -1);
				} else {
					v = null;
				}
				LuaDLL.lua_pop(L, 1);
				keys1.Add(v);
			}
			// The bones array is replaced in one assignment.
			obj.bones = keys1.ToArray();
            return 0;
		}

        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int get_localBounds(IntPtr L) {
			SkinnedMeshRenderer obj = Funcs.GetObj(L, 1) as SkinnedMeshRenderer;
            if (obj == null) {
                LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			var _var = obj.localBounds;
			LuaStatic.addGameObject2Lua(L, _var, "Bounds");
            return 1;
		}

        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int set_localBounds(IntPtr L) {
			SkinnedMeshRenderer obj = Funcs.GetObj(L, 1) as SkinnedMeshRenderer;
            if (obj == null) {
                LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
            if (!LuaDLL.lua_isnil(L, 2)) {
				obj.localBounds = (Bounds)Funcs.GetObj(L, 2);
			} else {
				// A nil argument resets the bounds to the default struct, with zero center and
				// zero size.
				obj.localBounds = new UnityEngine.Bounds();
			}
            return 0;
		}

        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int get_quality(IntPtr L) {
			SkinnedMeshRenderer obj = Funcs.GetObj(L, 1) as SkinnedMeshRenderer;
            if (obj == null) {
                LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			var _var = obj.quality;
			// The enum goes to Lua as its integer value; set_quality casts the integer straight
			// back, so Lua must pass a valid SkinQuality value.
			LuaDLL.lua_pushinteger(L, (int)_var);
            return 1;
		}

        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int set_quality(IntPtr L) {
			SkinnedMeshRenderer obj = Funcs.GetObj(L, 1) as SkinnedMeshRenderer;
            if (obj == null) {
                LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			obj.quality = (SkinQuality)LuaDLL.lua_tointeger(L, 2);
            return 0;
		}

        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int get_sharedMesh(IntPtr L) {
			SkinnedMeshRenderer obj = Funcs.GetObj(L, 1) as SkinnedMeshRenderer;
            if (obj == null) {
                LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			var _var = obj.sharedMesh;
            if (_var == null) {
				LuaStatic.addGameObject2Lua(L, null, string.Empty);
			} else {
				LuaStatic.addGameObject2Lua(L, _var, "Mesh");
			}
            return 1;
		}

        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int set_sharedMesh(IntPtr L) {
			SkinnedMeshRenderer obj = Funcs.GetObj(L, 1) as SkinnedMeshRenderer;
            if (obj == null) {
                LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
            if (!LuaDLL.lua_isnil(L, 2)) {
				obj.sharedMesh = (Mesh)Funcs.GetObj(L, 2);
			} else {
				obj.sharedMesh = null;
			}
            return 0;
		}

        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int get_updateWhenOffscreen(IntPtr L) {
			SkinnedMeshRenderer obj = Funcs.GetObj(L, 1) as SkinnedMeshRenderer;
            if (obj == null) {
                LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			bool _var = obj.updateWhenOffscreen;
			LuaDLL.lua_pushboolean(L, _var);
            return 1;
		}

        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int set_updateWhenOffscreen(IntPtr L) {
			SkinnedMeshRenderer obj = Funcs.GetObj(L, 1) as SkinnedMeshRenderer;
            if (obj == null) {
                LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			// lua_toboolean treats only nil and false as false, so 0 or an empty string turns the
			// flag on.
			obj.updateWhenOffscreen = LuaDLL.lua_toboolean(L, 2);
            return 0;
		}

        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int BakeMesh(IntPtr L) {
			SkinnedMeshRenderer obj = Funcs.GetObj(L, 1) as SkinnedMeshRenderer;
            if (obj == null) {
                LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			UnityEngine.Mesh arg0 = null;
            // nil passes a null mesh to BakeMesh; any other value must hold a Mesh or the cast
            // throws.
            if (!LuaDLL.lua_isnil(L, 2)) {
				arg0 = (Mesh)Funcs.GetObj(L, 2);
			} else {
				arg0 = null;
			}
			obj.BakeMesh(arg0);
			return 0;
		}

        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int GetBlendShapeWeight(IntPtr L) {
			SkinnedMeshRenderer obj = Funcs.GetObj(L, 1) as SkinnedMeshRenderer;
            if (obj == null) {
                LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			System.Int32 arg0 = 0;
			// A value that isn't a number comes through lua_tointeger as 0, which addresses the
			// first blend shape.
			arg0 = LuaDLL.lua_tointeger(L, 2);

			float ret = obj.GetBlendShapeWeight(arg0);
			LuaDLL.lua_pushnumber(L, ret);
			return 1;
		}

        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int SetBlendShapeWeight(IntPtr L) {
			SkinnedMeshRenderer obj = Funcs.GetObj(L, 1) as SkinnedMeshRenderer;
            if (obj == null) {
                LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			System.Int32 arg0 = 0;
			float arg1 = 0f;
			arg0 = LuaDLL.lua_tointeger(L, 2);

			// Lua numbers are doubles, so narrowing to float can round the weight.
			arg1 = (float)LuaDLL.lua_tonumber(L, 3);

			obj.SetBlendShapeWeight(arg0, arg1);
			return 0;
		}

        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int get_isnil(IntPtr L) {
			// Skips GetObj and reports true when the userdata pointer has no objs entry or the
			// stored renderer compares equal to null.
			IntPtr udata = LuaDLL.lua_touserdata(L, 1);
            SkinnedMeshRenderer obj = null;
            object tmp = null;
            if (objs.TryGetValue(udata.ToInt64(), out tmp)) {
                obj = (SkinnedMeshRenderer)tmp;
                LuaDLL.lua_pushboolean(L, obj == null);
            } else {
                LuaDLL.lua_pushboolean(L, true);
            }
            return 1;
		}

        /// <summary>
        /// Leaves the stack as it found it: the method table and its wrapper are stored in globals
        /// and then popped.
        /// </summary>
        public static void Register(IntPtr L) {
            LuaDLL.lua_newtable(L);

            LuaDLL.lua_pushstdcallcfunction(L, get_bones);
            LuaDLL.lua_setfield(L, -2, "get_bones");

            LuaDLL.lua_pushstdcallcfunction(L, set_bones);
            LuaDLL.lua_setfield(L, -2, "set_bones");

            LuaDLL.lua_pushstdcallcfunction(L, get_localBounds);
            LuaDLL.lua_setfield(L, -2, "get_localBounds");

            LuaDLL.lua_pushstdcallcfunction(L, set_localBounds);
            LuaDLL.lua_setfield(L, -2, "set_localBounds");

            LuaDLL.lua_pushstdcallcfunction(L, get_quality);
            LuaDLL.lua_setfield(L, -2, "get_quality");

            LuaDLL.lua_pushstdcallcfunction(L, set_quality);
            LuaDLL.lua_setfield(L, -2, "set_quality");

            LuaDLL.lua_pushstdcallcfunction(L, get_sharedMesh);
            LuaDLL.lua_setfield(L, -2, "get_sharedMesh");

            LuaDLL.lua_pushstdcallcfunction(L, set_sharedMesh);
            LuaDLL.lua_setfield(L, -2, "set_sharedMesh");

            LuaDLL.lua_pushstdcallcfunction(L, get_updateWhenOffscreen);
            LuaDLL.lua_setfield(L, -2, "get_updateWhenOffscreen");

            LuaDLL.lua_pushstdcallcfunction(L, set_updateWhenOffscreen);
            LuaDLL.lua_setfield(L, -2, "set_updateWhenOffscreen");

            LuaDLL.lua_pushstdcallcfunction(L, BakeMesh);
            LuaDLL.lua_setfield(L, -2, "BakeMesh");

            LuaDLL.lua_pushstdcallcfunction(L, GetBlendShapeWeight);
            LuaDLL.lua_setfield(L, -2, "GetBlendShapeWeight");

            LuaDLL.lua_pushstdcallcfunction(L, SetBlendShapeWeight);
            LuaDLL.lua_setfield(L, -2, "SetBlendShapeWeight");

            LuaDLL.lua_pushstdcallcfunction(L, get_isnil);
            LuaDLL.lua_setfield(L, -2, "get_isnil");

            LuaDLL.lua_pushstdcallcfunction(L, LuaStatic.removeGameObjectFrameCache);
            LuaDLL.lua_setfield(L, -2, "unbind");
			
            // Duplicates the table so setglobal consumes the copy and the original stays for the
            // __index wrapper.
            LuaDLL.lua_pushvalue(L, -1);
            LuaDLL.lua_setglobal(L, "mtSkinnedMeshRenderer");


            // Stack is method table, new table; the copy from pushvalue(-2) becomes the wrapper's
            // __index, setglobal pops the wrapper and the final pop removes the method table.
            LuaDLL.lua_newtable(L);
            LuaDLL.lua_pushvalue(L, -2);
            LuaDLL.lua_setfield(L, -2, "__index");
            LuaDLL.lua_setglobal(L, "mtpSkinnedMeshRenderer");
            LuaDLL.lua_pop(L, 1);
        }

        /// <summary>
        /// Reads mtSkinnedMeshRenderer and mtpRenderer from globals, so this class's and Renderer's
        /// Register must have run first.
        /// </summary>
        public static void SetMtLink(IntPtr L) {
            LuaDLL.lua_getglobal(L, "mtSkinnedMeshRenderer");
            LuaDLL.lua_getglobal(L, "mtpRenderer");
            // With mtpRenderer as its metatable, a name missing from this method table is looked
            // up through mtpRenderer's __index; the stack is back to the method table alone.
            LuaDLL.lua_setmetatable(L, -2);

            // static lib table
            LuaDLL.lua_newtable(L);
			
			LuaDLL.lua_pushstring(L, "SkinnedMeshRenderer");
            LuaDLL.lua_setfield(L, -2, "name");

            LuaDLL.lua_pushstdcallcfunction(L, LuaStatic.GameObjectGC);
            LuaDLL.lua_setfield(L, -2, "__gc");
			

			// metatable
			LuaDLL.lua_newtable(L);

            // Stack is method table, static table, metatable, function; each pushvalue(-4) reaches
            // past the function, so the copies are method table, static table and metatable in
            // that order, and pcall passes them to createcstable and keeps no results.
            LuaDLL.lua_getglobal(L, "createcstable");
			// content of mt
			LuaDLL.lua_pushvalue(L, -4);
			LuaDLL.lua_pushvalue(L, -4);
			LuaDLL.lua_pushvalue(L, -4);
			LuaDLL.lua_pcall(L, 3, 0, 0);

            // After pcall the stack is method table, static table, metatable; this attaches the
            // metatable to the static table.
            LuaDLL.lua_setmetatable(L, -2);
			
            // setglobal pops the static table into the global SkinnedMeshRenderer, and the final
            // pop drops the method table.
            LuaDLL.lua_setglobal(L, "SkinnedMeshRenderer");
            
            LuaDLL.lua_pop(L, 1);
        }
    }
}
