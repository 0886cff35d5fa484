/*
 * Lets Lua code read and write the fields of a UIAnchor component through callbacks that take the
 * target object from stack slot 1. Getters push one value; setters read the new value from slot 2
 * and push nothing. Register must run before SetMtLink. Register builds the method table and
 * publishes it as globals mtUIAnchor and mtpUIAnchor. SetMtLink then chains that table to
 * mtpMonoBehaviour, which must already exist, and builds the global UIAnchor table through the Lua
 * function createcstable.
 */
namespace LuaInterface
{
    using System;
    using System.Collections.Generic;

    using UnityEngine;

    public class LuaUIAnchor
    {
        /// <summary>
        /// Shares the userdata registry from LuaStatic, keyed by the userdata address as a long;
        /// only get_isnil reads it directly, while the other accessors resolve slot 1 through
        /// Funcs.GetObj.
        /// </summary>
        public static readonly Dictionary<long, object> objs = LuaStatic.objs;
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int get_uiCamera(IntPtr L) {
            // Both a failed lookup and an object of another type make the as-cast yield null, so
            // either case raises a Lua error with a "nullobj call" traceback; every accessor below
            // repeats this guard.
            UIAnchor obj = (Funcs.GetObj(L, 1)) as UIAnchor;
            if (obj == null) {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }

            // A null camera is passed to addGameObject2Lua with an empty type name; otherwise the
            // type name "Camera" goes with the object.
            if (obj.uiCamera == null) {
                LuaStatic.addGameObject2Lua(L, null, string.Empty);
            } else {
                LuaStatic.addGameObject2Lua(L, obj.uiCamera, "Camera");
            }
            
            return 1;
        }
        
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int set_uiCamera(IntPtr L) {
            UIAnchor obj = (Funcs.GetObj(L, 1)) as UIAnchor;
            if (obj == null) {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }

            // Lua nil clears the field; any other value is resolved and cast directly, so an
            // object of another type throws InvalidCastException, while a failed lookup that
            // returns null also clears the field.
            if (!LuaDLL.lua_isnil(L, 2)) {
                obj.uiCamera = (Camera)(Funcs.GetObj(L, 2));
            } else {
                obj.uiCamera = null;
            }

            return 0;
        }
        
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int get_container(IntPtr L) {
            UIAnchor obj = (Funcs.GetObj(L, 1)) as UIAnchor;
            if (obj == null) {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }

            // Same null handling as get_uiCamera, with "GameObject" as the type name for a
            // non-null container.
            if (obj.container == null) {
                LuaStatic.addGameObject2Lua(L, null, string.Empty);
            } else {
                LuaStatic.addGameObject2Lua(L, obj.container, "GameObject");
            }
            
            return 1;
        }
        
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int set_container(IntPtr L) {
            UIAnchor obj = (Funcs.GetObj(L, 1)) as UIAnchor;
            if (obj == null) {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }

            if (!LuaDLL.lua_isnil(L, 2)) {
                obj.container = (GameObject)(Funcs.GetObj(L, 2));
            } else {
                obj.container = null;
            }

            return 0;
        }
        
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int get_side(IntPtr L) {
            UIAnchor obj = (Funcs.GetObj(L, 1)) as UIAnchor;
            if (obj == null) {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            
            // The enum crosses into Lua as its underlying integer, and set_side casts it back.
            LuaDLL.lua_pushinteger(L, (int)obj.side);
            
            return 1;
        }
        
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int set_side(IntPtr L) {
            UIAnchor obj = (Funcs.GetObj(L, 1)) as UIAnchor;
            if (obj == null) {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }

            // No range check is made, so an integer matching no Side member is still stored as
            // that cast value.
            obj.side = (UIAnchor.Side)LuaDLL.lua_tointeger(L, 2);

            return 0;
        }
        
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int get_runOnlyOnce(IntPtr L) {
            UIAnchor obj = (Funcs.GetObj(L, 1)) as UIAnchor;
            if (obj == null) {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            
            // Pushed as a Lua boolean, so Lua sees true or false, never 1 or 0.
            LuaDLL.lua_pushboolean(L, obj.runOnlyOnce);
            
            return 1;
        }
        
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int set_runOnlyOnce(IntPtr L) {
            UIAnchor obj = (Funcs.GetObj(L, 1)) as UIAnchor;
            if (obj == null) {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }

            // lua_toboolean applies Lua truthiness: only nil and false give false, so passing 0
            // from Lua sets runOnlyOnce to true.
            obj.runOnlyOnce = LuaDLL.lua_toboolean(L, 2);

            return 0;
        }
        
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int get_relativeOffset(IntPtr L) {
            UIAnchor obj = (Funcs.GetObj(L, 1)) as UIAnchor;
            if (obj == null) {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            
            // The Vector2 format on the Lua side is set by WriteVector2ToLua; set_relativeOffset
            // reads it back with the matching ReadVector2FromLua.
            LuaStatic.WriteVector2ToLua(L, obj.relativeOffset);
            
            return 1;
        }
        
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int set_relativeOffset(IntPtr L) {
            UIAnchor obj = (Funcs.GetObj(L, 1)) as UIAnchor;
            if (obj == null) {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            Vector2 offset;
            // The default value is overwritten at once by the read from slot 2.
            offset = default(Vector2);
            offset = LuaStatic.ReadVector2FromLua(L, 2);
            obj.relativeOffset = offset;

            return 0;
        }
        
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int get_pixelOffset(IntPtr L) {
            UIAnchor obj = (Funcs.GetObj(L, 1)) as UIAnchor;
            if (obj == null) {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            
            LuaStatic.WriteVector2ToLua(L, obj.pixelOffset);
            
            return 1;
        }
        
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int set_pixelOffset(IntPtr L) {
            UIAnchor obj = (Funcs.GetObj(L, 1)) as UIAnchor;
            if (obj == null) {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            Vector2 offset;
            offset = default(Vector2);
            // Same Vector2 round trip as relativeOffset, through ReadVector2FromLua on slot 2.
            offset = LuaStatic.ReadVector2FromLua(L, 2);
            obj.pixelOffset = offset;

            return 0;
        }
        
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int get_isnil(IntPtr L) {
            // Uses the raw userdata address rather than Funcs.GetObj, so an unregistered address
            // reports true instead of raising the nullobj error.
            IntPtr udata = LuaDLL.lua_touserdata(L, 1);
            UIAnchor obj = null;
            object jobj = null;
            if (objs.TryGetValue(udata.ToInt64(), out jobj)) {
                // A registered entry is cast directly, so an entry holding another type throws
                // here; a stored null pushes true.
                obj = (UIAnchor)jobj;
                LuaDLL.lua_pushboolean(L, obj == null);
            } else {
                LuaDLL.lua_pushboolean(L, true);
            }
            
            return 1;
        }
        
        public static void Register(IntPtr L) {
            // Each pushstdcallcfunction and setfield pair below stores one callback in this new
            // table under its name and pops the function, so the table stays at index -1.
            LuaDLL.lua_newtable(L);
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(get_uiCamera));
            LuaDLL.lua_setfield(L, -2, "get_uiCamera");
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(set_uiCamera));
            LuaDLL.lua_setfield(L, -2, "set_uiCamera");
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(get_container));
            LuaDLL.lua_setfield(L, -2, "get_container");
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(set_container));
            LuaDLL.lua_setfield(L, -2, "set_container");
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(get_side));
            LuaDLL.lua_setfield(L, -2, "get_side");
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(set_side));
            LuaDLL.lua_setfield(L, -2, "set_side");
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(get_runOnlyOnce));
            LuaDLL.lua_setfield(L, -2, "get_runOnlyOnce");
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(set_runOnlyOnce));
            LuaDLL.lua_setfield(L, -2, "set_runOnlyOnce");
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(get_relativeOffset));
            LuaDLL.lua_setfield(L, -2, "get_relativeOffset");
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(set_relativeOffset));
            LuaDLL.lua_setfield(L, -2, "set_relativeOffset");
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(get_pixelOffset));
            LuaDLL.lua_setfield(L, -2, "get_pixelOffset");
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(set_pixelOffset));
            LuaDLL.lua_setfield(L, -2, "set_pixelOffset");
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(get_isnil));
            LuaDLL.lua_setfield(L, -2, "get_isnil");
            // unbind points at a shared LuaStatic helper instead of one written for this type.
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(LuaStatic.removeGameObjectFrameCache));
            LuaDLL.lua_setfield(L, -2, "unbind");
            // The copy is consumed by setglobal, so the method table stays on the stack for the
            // next step.
            LuaDLL.lua_pushvalue(L, -1);
            LuaDLL.lua_setglobal(L, "mtUIAnchor");
            // mtpUIAnchor is a separate table whose __index is the method table, so objects that
            // take it as their metatable resolve get_/set_ names through mtUIAnchor.
            LuaDLL.lua_newtable(L);
            LuaDLL.lua_pushvalue(L, -2);
            LuaDLL.lua_setfield(L, -2, "__index");
            LuaDLL.lua_setglobal(L, "mtpUIAnchor");
            // Pops the method table so Register leaves the stack as it found it.
            LuaDLL.lua_pop(L, 1);
        }
        
        public static void SetMtLink(IntPtr L) {
            LuaDLL.lua_getglobal(L, "mtUIAnchor");
            LuaDLL.lua_getglobal(L, "mtpMonoBehaviour");
            // Sets mtpMonoBehaviour as the metatable of mtUIAnchor, so the base metatable is
            // consulted for keys this table lacks; mtUIAnchor stays at index -1.
            LuaDLL.lua_setmetatable(L, -2);
            // Holds the type name and the __gc handler that LuaStatic.GameObjectGC runs when Lua
            // collects the table.
            LuaDLL.lua_newtable(L);
            LuaDLL.lua_pushstring(L, "UIAnchor");
            LuaDLL.lua_setfield(L, -2, "name");
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(LuaStatic.GameObjectGC));
            LuaDLL.lua_setfield(L, -2, "__gc");
            LuaDLL.lua_newtable(L);
            LuaDLL.lua_getglobal(L, "createcstable");
            // The stack is now createcstable, class table, name table, mtUIAnchor from the top, so
            // each pushvalue(-4) copies one of the three tables. The call therefore gets
            // mtUIAnchor, the name table and the class table, in that order.
            LuaDLL.lua_pushvalue(L, -4);
            LuaDLL.lua_pushvalue(L, -4);
            LuaDLL.lua_pushvalue(L, -4);
            // pcall asks for no results and its status is not read, so a failure inside
            // createcstable does not stop the steps below.
            LuaDLL.lua_pcall(L, 3, 0, 0);
            // Pops the class table and makes it the metatable of the name table now at index -2.
            LuaDLL.lua_setmetatable(L, -2);
            // The global UIAnchor is the name table, with its __gc field and the class table as
            // its metatable.
            LuaDLL.lua_setglobal(L, "UIAnchor");
            // Pops mtUIAnchor, leaving the stack as SetMtLink found it.
            LuaDLL.lua_pop(L, 1);
        }
    }
}
