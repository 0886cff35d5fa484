/*
 * Exposes UIAtlas properties and methods to Lua as C-callable functions. Each instance callback
 * reads the atlas from stack slot 1 through Funcs.GetObj and raises a Lua error with a traceback
 * when that slot does not yield a UIAtlas. Getters push one value, and setters read slot 2 and
 * push nothing. Register must run before SetMtLink, because it creates the mtUIAtlas global that
 * SetMtLink reads. SetMtLink also needs mtpMonoBehaviour and createcstable to already exist as
 * globals.
 */
namespace LuaInterface
{
    using System;
    using System.Collections.Generic;

    using UnityEngine;

    public class LuaUIAtlas
    {
        /// <summary>
        /// Holds the same dictionary instance as LuaStatic.objs, keyed by a userdata pointer
        /// converted to long; in this class only get_isnil reads it.
        /// </summary>
        public static readonly Dictionary<long, object> objs = LuaStatic.objs;
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int get_texture(IntPtr L) {
            UIAtlas obj = (Funcs.GetObj(L, 1)) as UIAtlas;
            // Because of the "as" cast, obj is null both when slot 1 is empty and when it holds
            // some other type. Every instance callback below repeats this guard.
            if (obj == null) {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }

            // A null texture is handed over with an empty type name; otherwise the type name
            // "Texture" goes along with the object.
            if (obj.texture == null) {
                LuaStatic.addGameObject2Lua(L, null, string.Empty);
            } else {
                LuaStatic.addGameObject2Lua(L, obj.texture, "Texture");
            }
            
            return 1;
        }
        
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int get_pixelSize(IntPtr L) {
            UIAtlas obj = (Funcs.GetObj(L, 1)) as UIAtlas;
            if (obj == null) {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            
            // The float pixelSize widens to a Lua number (double).
            LuaDLL.lua_pushnumber(L, obj.pixelSize);
            
            return 1;
        }
        
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int set_pixelSize(IntPtr L) {
            UIAtlas obj = (Funcs.GetObj(L, 1)) as UIAtlas;
            if (obj == null) {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }

            // Under the Lua API, lua_tonumber yields 0 for an argument that is not a number or
            // numeric string, so passing a non-number sets pixelSize to 0.
            obj.pixelSize = (float)LuaDLL.lua_tonumber(L, 2);

            return 0;
        }
        
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int get_spriteMaterial(IntPtr L) {
            UIAtlas obj = (Funcs.GetObj(L, 1)) as UIAtlas;
            if (obj == null) {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }

            if (obj.spriteMaterial == null) {
                LuaStatic.addGameObject2Lua(L, null, string.Empty);
            } else {
                LuaStatic.addGameObject2Lua(L, obj.spriteMaterial, "Material");
            }
            
            return 1;
        }
        
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int set_spriteMaterial(IntPtr L) {
            UIAtlas obj = (Funcs.GetObj(L, 1)) as UIAtlas;
            if (obj == null) {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }

            // Nil is checked first and mapped to null. A non-nil value goes through a direct cast,
            // so an object that is not a Material throws InvalidCastException.
            if (!LuaDLL.lua_isnil(L, 2)) {
                obj.spriteMaterial = (Material)(Funcs.GetObj(L, 2));
            } else {
                obj.spriteMaterial = null;
            }

            return 0;
        }
        
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int get_spriteList(IntPtr L) {
            int index = 0;
            UISpriteData val;

            UIAtlas obj = (Funcs.GetObj(L, 1)) as UIAtlas;
            if (obj == null) {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            index = 0;
            // The result table is left on the stack as the single return value; an empty
            // spriteList returns an empty table.
            LuaDLL.lua_newtable(L);
            foreach (UISpriteData item in obj.spriteList) {
                val = item;
                if (val == null) {
                    LuaStatic.addGameObject2Lua(L, null, string.Empty);
                } else {						
                    LuaStatic.addGameObject2Lua(L, val, "UISpriteData");
                }
                
                // Stack per item: table, value; pushing the index gives table, value, index;
                // lua_insert(-2) reorders it to table, index, value; lua_settable(-3) stores
                // table[index] = value and pops both. For example, three sprites fill keys 1, 2
                // and 3.
                index++;
                LuaDLL.lua_pushnumber(L, index);
                LuaDLL.lua_insert(L, -2);
                LuaDLL.lua_settable(L, -3);
            }

            return 1;
        }
        
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int set_spriteList(IntPtr L) {
            UIAtlas obj = (Funcs.GetObj(L, 1)) as UIAtlas;
            if (obj == null) {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            // The old list is replaced before slot 2 is read, so entries are never merged with the
            // previous contents.
            obj.spriteList = new List<UISpriteData>();
            UISpriteData val;
            val = null;
            // lua_objlen gives the sequence length of the table argument; for {a, b} it is 2, and
            // the loop reads keys 1 and 2. gettable(-2) finds the table only while it sits on top
            // of the stack, so this expects exactly two arguments.
            int loop7 = LuaDLL.lua_objlen(L, 2);
            for (int i = 0; i < loop7; i++) {
                LuaDLL.lua_pushinteger(L, i + 1);
                LuaDLL.lua_gettable(L, -2);
                // Nil holes in the Lua sequence become null entries, which keeps positions aligned
                // with the Lua indices.
                if (!LuaDLL.lua_isnil(L, -1)) {
                    val = ((UISpriteData)(Funcs.GetObj(L, -1)));
                } else {
                    val = null;						
                }
                // Popping the fetched value restores the table to the top of the stack for the
                // next iteration.
                LuaDLL.lua_pop(L, 1);
                obj.spriteList.Add(val);
            }

            return 0;
        }
        
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int get_premultipliedAlpha(IntPtr L) {
            UIAtlas obj = (Funcs.GetObj(L, 1)) as UIAtlas;
            if (obj == null) {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            
            // No setter is registered for premultipliedAlpha, so Lua can only read it.
            LuaDLL.lua_pushboolean(L, obj.premultipliedAlpha);
            
            return 1;
        }
        
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int get_replacement(IntPtr L) {
            UIAtlas obj = (Funcs.GetObj(L, 1)) as UIAtlas;
            if (obj == null) {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }

            if (obj.replacement == null) {
                LuaStatic.addGameObject2Lua(L, null, string.Empty);
            } else {
                LuaStatic.addGameObject2Lua(L, obj.replacement, "UIAtlas");
            }
            
            return 1;
        }
        
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int set_replacement(IntPtr L) {
            UIAtlas obj = (Funcs.GetObj(L, 1)) as UIAtlas;
            if (obj == null) {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }

            // Same nil-or-cast pattern as set_spriteMaterial: nil clears the replacement, and a
            // non-UIAtlas object throws on the cast.
            if (!LuaDLL.lua_isnil(L, 2)) {
                obj.replacement = (UIAtlas)(Funcs.GetObj(L, 2));
            } else {
                obj.replacement = null;
            }

            return 0;
        }
        
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int get_alone(IntPtr L) {
            UIAtlas obj = (Funcs.GetObj(L, 1)) as UIAtlas;
            if (obj == null) {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            
            LuaDLL.lua_pushboolean(L, obj.alone);
            
            return 1;
        }
        
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int set_alone(IntPtr L) {
            UIAtlas obj = (Funcs.GetObj(L, 1)) as UIAtlas;
            if (obj == null) {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }

            // Lua truthiness applies: nil and false give false, and any other value, including 0,
            // gives true.
            obj.alone = LuaDLL.lua_toboolean(L, 2);

            return 0;
        }
        
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int get_externalMaterialImagePath(IntPtr L) {
            UIAtlas obj = (Funcs.GetObj(L, 1)) as UIAtlas;
            if (obj == null) {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            
            // Read-only from Lua; Register adds no matching setter.
            LuaDLL.lua_pushstring(L, obj.externalMaterialImagePath);
            
            return 1;
        }
        
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int MarkAsChanged(IntPtr L) {
            UIAtlas obj = (Funcs.GetObj(L, 1)) as UIAtlas;
            if (obj == null) {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }

            // Forwards to the atlas and returns nothing to Lua.
            obj.MarkAsChanged();

            return 0;
        }
        
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int GetSprite(IntPtr L) {
            UIAtlas obj = (Funcs.GetObj(L, 1)) as UIAtlas;
            if (obj == null) {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            string name;
            name = null;
            name = LuaDLL.lua_tostring(L, 2);
            UISpriteData ret = obj.GetSprite(name);
            // The wrapper type defaults to the runtime class name of the found sprite. A string in
            // slot 3 overrides it; lua_isstring also accepts numbers.
            string type = (ret == null ? string.Empty : ret.GetType().Name);
            if (LuaDLL.lua_isstring(L, 3)) {
                type = LuaDLL.lua_tostring(L,3);
            }
            // A missing sprite is pushed with an empty type name instead of raising an error.
            if (ret == null) {
                LuaStatic.addGameObject2Lua(L, null, string.Empty);
            } else {
                LuaStatic.addGameObject2Lua(L, ret, type);
            }
            
            return 1;
        }
        
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int SortAlphabetically(IntPtr L) {
            UIAtlas obj = (Funcs.GetObj(L, 1)) as UIAtlas;
            if (obj == null) {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }

            obj.SortAlphabetically();

            return 0;
        }
        
        /// <summary>
        /// Static call with no self, so there is no nullobj guard. Both slots may be nil and reach
        /// UIAtlas.CheckIfRelated as null.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int CheckIfRelated(IntPtr L) {
            UIAtlas obj;
            if (!LuaDLL.lua_isnil(L, 1)) {
                obj = (UIAtlas)(Funcs.GetObj(L, 1));
            } else {
                obj = null;
            }

            UIAtlas val;
            if (!LuaDLL.lua_isnil(L, 2)) {
                val = (UIAtlas)(Funcs.GetObj(L, 2));
            } else {
                val = null;
            }

            // The bool result comes back to Lua as a boolean.
            bool ret = UIAtlas.CheckIfRelated(obj, val);
            LuaDLL.lua_pushboolean(L, ret);
            
            return 1;
        }
        
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int SetExternalMaterial(IntPtr L) {
            UIAtlas obj = (Funcs.GetObj(L, 1)) as UIAtlas;
            if (obj == null) {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            Material material;
            // The material is optional; nil passes null through, while the path is always read
            // from slot 3 as a string.
            if (!LuaDLL.lua_isnil(L, 2)) {
                material = (Material)(Funcs.GetObj(L, 2));
            } else {
                material = null;
            }
            string path;
            path = null;
            path = LuaDLL.lua_tostring(L, 3);
            obj.SetExternalMaterial(material, path);

            return 0;
        }
        
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int get_isnil(IntPtr L) {
            // The userdata address in slot 1 is the lookup key into the shared objs map.
            IntPtr udata = LuaDLL.lua_touserdata(L, 1);
            UIAtlas obj = null;
            object jobj = null;
            // A userdata with no entry in the map counts as nil. A registered entry reports
            // whether its stored reference, cast to UIAtlas, compares equal to null.
            if (objs.TryGetValue(udata.ToInt64(), out jobj)) {
                obj = (UIAtlas)jobj;
                LuaDLL.lua_pushboolean(L, obj == null);
            } else {
                LuaDLL.lua_pushboolean(L, true);
            }
            
            return 1;
        }
        
        public static void Register(IntPtr L) {
            // Stack trace: this table (call it T) receives each function under its Lua name
            // through push plus setfield(-2). Any new callback needs its own pair before the
            // global is set.
            LuaDLL.lua_newtable(L);
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(get_texture));
            LuaDLL.lua_setfield(L, -2, "get_texture");
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(get_pixelSize));
            LuaDLL.lua_setfield(L, -2, "get_pixelSize");
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(set_pixelSize));
            LuaDLL.lua_setfield(L, -2, "set_pixelSize");
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(get_spriteMaterial));
            LuaDLL.lua_setfield(L, -2, "get_spriteMaterial");
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(set_spriteMaterial));
            LuaDLL.lua_setfield(L, -2, "set_spriteMaterial");
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(get_spriteList));
            LuaDLL.lua_setfield(L, -2, "get_spriteList");
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(set_spriteList));
            LuaDLL.lua_setfield(L, -2, "set_spriteList");
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(get_premultipliedAlpha));
            LuaDLL.lua_setfield(L, -2, "get_premultipliedAlpha");
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(get_replacement));
            LuaDLL.lua_setfield(L, -2, "get_replacement");
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(set_replacement));
            LuaDLL.lua_setfield(L, -2, "set_replacement");
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(get_alone));
            LuaDLL.lua_setfield(L, -2, "get_alone");
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(set_alone));
            LuaDLL.lua_setfield(L, -2, "set_alone");
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(get_externalMaterialImagePath));
            LuaDLL.lua_setfield(L, -2, "get_externalMaterialImagePath");
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(MarkAsChanged));
            LuaDLL.lua_setfield(L, -2, "MarkAsChanged");
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(GetSprite));
            LuaDLL.lua_setfield(L, -2, "GetSprite");
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(SortAlphabetically));
            LuaDLL.lua_setfield(L, -2, "SortAlphabetically");
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(CheckIfRelated));
            LuaDLL.lua_setfield(L, -2, "CheckIfRelated");
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(SetExternalMaterial));
            LuaDLL.lua_setfield(L, -2, "SetExternalMaterial");
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(get_isnil));
            LuaDLL.lua_setfield(L, -2, "get_isnil");
            // The "unbind" entry points at the shared LuaStatic.removeGameObjectFrameCache rather
            // than a UIAtlas-specific function.
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(LuaStatic.removeGameObjectFrameCache));
            LuaDLL.lua_setfield(L, -2, "unbind");
            // T is duplicated so setglobal can consume the copy and store it as mtUIAtlas while T
            // stays on the stack.
            LuaDLL.lua_pushvalue(L, -1);
            LuaDLL.lua_setglobal(L, "mtUIAtlas");
            // A second table P gets __index = T and becomes mtpUIAtlas, so anything using P as a
            // metatable resolves missing keys in T. The final pop removes T and leaves the stack
            // as it was found.
            LuaDLL.lua_newtable(L);
            LuaDLL.lua_pushvalue(L, -2);
            LuaDLL.lua_setfield(L, -2, "__index");
            LuaDLL.lua_setglobal(L, "mtpUIAtlas");
            LuaDLL.lua_pop(L, 1);
        }
        
        public static void SetMtLink(IntPtr L) {
            // Setting mtpMonoBehaviour as T's metatable makes lookups missing from T fall through
            // to that table's __index chain.
            LuaDLL.lua_getglobal(L, "mtUIAtlas");
            LuaDLL.lua_getglobal(L, "mtpMonoBehaviour");
            LuaDLL.lua_setmetatable(L, -2);
            // This table (MT) carries the class name and a __gc hook to LuaStatic.GameObjectGC.
            LuaDLL.lua_newtable(L);
            LuaDLL.lua_pushstring(L, "UIAtlas");
            LuaDLL.lua_setfield(L, -2, "name");
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(LuaStatic.GameObjectGC));
            LuaDLL.lua_setfield(L, -2, "__gc");
            LuaDLL.lua_newtable(L);
            // Stack before the copies: T, MT, a new empty table N, then createcstable. Each
            // pushvalue(-4) reaches back three slots, because every push shifts the indices, so
            // the arguments arrive in order as T, MT, N.
            LuaDLL.lua_getglobal(L, "createcstable");
            LuaDLL.lua_pushvalue(L, -4);
            LuaDLL.lua_pushvalue(L, -4);
            LuaDLL.lua_pushvalue(L, -4);
            // pcall pops the function and its three arguments and keeps no results, leaving T, MT,
            // N on the stack.
            LuaDLL.lua_pcall(L, 3, 0, 0);
            // N becomes MT's metatable; MT is then stored as the global UIAtlas, and the last pop
            // removes T to restore the stack.
            LuaDLL.lua_setmetatable(L, -2);
            LuaDLL.lua_setglobal(L, "UIAtlas");
            LuaDLL.lua_pop(L, 1);
        }
    }
}
