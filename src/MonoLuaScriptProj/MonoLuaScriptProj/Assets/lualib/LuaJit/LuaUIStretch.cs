/*
 * Exposes fields of a UIStretch component to Lua through static C callbacks; each reads the
 * component from stack slot 1, then either pushes one value or stores the value found in slot 2.
 * Register collects these callbacks into a method table, publishes it as the global mtUIStretch,
 * and adds mtpUIStretch, a second table whose __index points at the first. SetMtLink must run
 * after Register and after the global mtpMonoBehaviour exists, because it chains mtUIStretch to
 * that table and then builds the global UIStretch. The objs field shares LuaStatic's object
 * dictionary, which get_isnil uses to tell whether a Lua handle still maps to an object.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using LuaInterface;

namespace LuaInterface
{
    public class LuaUIStretch
    {
        public LuaUIStretch()
        {}

        /// <summary>
        /// Refers to the same Dictionary instance as LuaStatic.objs, not a copy, so entries added
        /// or removed there are seen here; get_isnil looks entries up by userdata address.
        /// </summary>
        public static readonly Dictionary<long, object> objs = LuaStatic.objs;

        /// <summary>
        /// The MonoPInvokeCallback attribute lets native Lua code call this static method through a
        /// LuaCSFunction pointer on AOT-compiled platforms. The int returned is the number of
        /// results left on the Lua stack: 1 for getters, 0 for setters.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int get_uiCamera(System.IntPtr L)
        {
            
            // The as cast turns both a missing object and an object of another type into null;
            // that case raises a Lua error with a traceback before any field is read.
            UIStretch _this = Funcs.GetObj(L, 1) as UIStretch;
            if (_this == null){
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }

            // A null camera still goes through addGameObject2Lua, with an empty type name in place
            // of "Camera", so both branches push through the same helper.
            if (_this.uiCamera == null) {
                LuaStatic.addGameObject2Lua(L, null, string.Empty);
            } else {
            LuaStatic.addGameObject2Lua(L, _this.uiCamera, "Camera");}

            return 1;
        }
        
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int set_uiCamera(System.IntPtr L)
        {
            
            UIStretch _this = Funcs.GetObj(L, 1) as UIStretch;
            if (_this == null){
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }

            // Nil in slot 2 clears the field; any other value is cast directly, so an object that
            // is not a Camera raises InvalidCastException instead of being stored as null.
            if(!LuaDLL.lua_isnil(L, 2))
            _this.uiCamera = (UnityEngine.Camera)Funcs.GetObj(L, 2);
            else
                _this.uiCamera = null;

            return 0;
        }
        
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int get_container(System.IntPtr L)
        {
            
            UIStretch _this = Funcs.GetObj(L, 1) as UIStretch;
            if (_this == null){
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }

            // Mirrors get_uiCamera: null and non-null containers both go through
            // addGameObject2Lua, and the type tag "GameObject" is passed only when an object
            // exists.
            if (_this.container == null) {
                LuaStatic.addGameObject2Lua(L, null, string.Empty);
            } else {
            LuaStatic.addGameObject2Lua(L, _this.container, "GameObject");}

            return 1;
        }
        
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int set_container(System.IntPtr L)
        {
            
            UIStretch _this = Funcs.GetObj(L, 1) as UIStretch;
            if (_this == null){
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }

            // As in set_uiCamera, nil clears container, and anything else must be a GameObject for
            // the direct cast to succeed.
            if(!LuaDLL.lua_isnil(L, 2))
            _this.container = (UnityEngine.GameObject)Funcs.GetObj(L, 2);
            else
                _this.container = null;

            return 0;
        }
        
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int get_style(System.IntPtr L)
        {
            
            UIStretch _this = Funcs.GetObj(L, 1) as UIStretch;
            if (_this == null){
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }

            // The enum crosses to Lua as its underlying integer; set_style performs the reverse
            // cast.
            LuaDLL.lua_pushinteger(L, (int)_this.style);

            return 1;
        }
        
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int set_style(System.IntPtr L)
        {
            
            UIStretch _this = Funcs.GetObj(L, 1) as UIStretch;
            if (_this == null){
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }

            // Casting an integer to an enum does not check the range, so any number from Lua is
            // stored even when no Style member has that value; under the Lua C API a non-numeric
            // argument reads as 0.
            _this.style = (UIStretch.Style)LuaDLL.lua_tointeger(L, 2);

            return 0;
        }
        
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int get_runOnlyOnce(System.IntPtr L)
        {
            
            UIStretch _this = Funcs.GetObj(L, 1) as UIStretch;
            if (_this == null){
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }

            LuaDLL.lua_pushboolean(L, _this.runOnlyOnce);

            return 1;
        }
        
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int set_runOnlyOnce(System.IntPtr L)
        {
            
            UIStretch _this = Funcs.GetObj(L, 1) as UIStretch;
            if (_this == null){
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }

            // Lua truthiness applies: nil and false give false, while every other value, including
            // the number 0, gives true.
            _this.runOnlyOnce = LuaDLL.lua_toboolean(L, 2);

            return 0;
        }
        
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int get_relativeSize(System.IntPtr L)
        {
            
            UIStretch _this = Funcs.GetObj(L, 1) as UIStretch;
            if (_this == null){
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }

            // The Vector2 is written by LuaStatic.WriteVector2ToLua and is the only value this
            // getter pushes.
            LuaStatic.WriteVector2ToLua(L, _this.relativeSize);

            return 1;
        }
        
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int set_relativeSize(System.IntPtr L)
        {
            
            UIStretch _this = Funcs.GetObj(L, 1) as UIStretch;
            if (_this == null){
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }

            Vector2 _relativeSize;
            _relativeSize = new Vector2();
             // Slot 2 is decoded by ReadVector2FromLua, the counterpart of the WriteVector2ToLua
             // call in get_relativeSize.
             _relativeSize = LuaStatic.ReadVector2FromLua(L, 2);
            _this.relativeSize = _relativeSize;

            return 0;
        }
        
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int get_initialSize(System.IntPtr L)
        {
            
            UIStretch _this = Funcs.GetObj(L, 1) as UIStretch;
            if (_this == null){
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }

            LuaStatic.WriteVector2ToLua(L, _this.initialSize);

            return 1;
        }
        
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int set_initialSize(System.IntPtr L)
        {
            
            UIStretch _this = Funcs.GetObj(L, 1) as UIStretch;
            if (_this == null){
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }

            Vector2 _initialSize;
            _initialSize = new Vector2();
             // Same read-and-assign pattern as set_relativeSize; initialSize receives whatever
             // ReadVector2FromLua decodes from slot 2.
             _initialSize = LuaStatic.ReadVector2FromLua(L, 2);
            _this.initialSize = _initialSize;

            return 0;
        }
        
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int get_borderPadding(System.IntPtr L)
        {
            
            UIStretch _this = Funcs.GetObj(L, 1) as UIStretch;
            if (_this == null){
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }

            LuaStatic.WriteVector2ToLua(L, _this.borderPadding);

            return 1;
        }
        
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int set_borderPadding(System.IntPtr L)
        {
            
            UIStretch _this = Funcs.GetObj(L, 1) as UIStretch;
            if (_this == null){
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }

            Vector2 _borderPadding;
            _borderPadding = new Vector2();
             _borderPadding = LuaStatic.ReadVector2FromLua(L, 2);
            _this.borderPadding = _borderPadding;

            return 0;
        }
        
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int get_isnil(System.IntPtr L)
        {
            // Slot 1 is treated as userdata, and its address widened to long becomes the lookup
            // key in the shared objs dictionary.
            long p = LuaDLL.lua_touserdata(L,1).ToInt64();
            UIStretch c = null;
            object o = null;
            // A handle with an entry reports whether the stored reference is null; a handle with
            // no entry counts as nil and yields true. The entry is cast directly, so an entry of
            // another type throws InvalidCastException.
            if(objs.TryGetValue(p,out o)){
                c = (UIStretch)o;
                LuaDLL.lua_pushboolean(L, c == null);}
            else{
                LuaDLL.lua_pushboolean(L, true);}
            return 1;
        }

        public static void Register(System.IntPtr L) {
            // The new table T stays on top while each push plus lua_setfield(-2, name) stores one
            // callback in it and pops that callback, so after the last field the stack holds only
            // T.
            LuaDLL.lua_newtable(L);
            LuaDLL.lua_pushstdcallcfunction(L, get_uiCamera);
            LuaDLL.lua_setfield(L, -2, "get_uiCamera");
            LuaDLL.lua_pushstdcallcfunction(L, set_uiCamera);
            LuaDLL.lua_setfield(L, -2, "set_uiCamera");
            LuaDLL.lua_pushstdcallcfunction(L, get_container);
            LuaDLL.lua_setfield(L, -2, "get_container");
            LuaDLL.lua_pushstdcallcfunction(L, set_container);
            LuaDLL.lua_setfield(L, -2, "set_container");
            LuaDLL.lua_pushstdcallcfunction(L, get_style);
            LuaDLL.lua_setfield(L, -2, "get_style");
            LuaDLL.lua_pushstdcallcfunction(L, set_style);
            LuaDLL.lua_setfield(L, -2, "set_style");
            LuaDLL.lua_pushstdcallcfunction(L, get_runOnlyOnce);
            LuaDLL.lua_setfield(L, -2, "get_runOnlyOnce");
            LuaDLL.lua_pushstdcallcfunction(L, set_runOnlyOnce);
            LuaDLL.lua_setfield(L, -2, "set_runOnlyOnce");
            LuaDLL.lua_pushstdcallcfunction(L, get_relativeSize);
            LuaDLL.lua_setfield(L, -2, "get_relativeSize");
            LuaDLL.lua_pushstdcallcfunction(L, set_relativeSize);
            LuaDLL.lua_setfield(L, -2, "set_relativeSize");
            LuaDLL.lua_pushstdcallcfunction(L, get_initialSize);
            LuaDLL.lua_setfield(L, -2, "get_initialSize");
            LuaDLL.lua_pushstdcallcfunction(L, set_initialSize);
            LuaDLL.lua_setfield(L, -2, "set_initialSize");
            LuaDLL.lua_pushstdcallcfunction(L, get_borderPadding);
            LuaDLL.lua_setfield(L, -2, "get_borderPadding");
            LuaDLL.lua_pushstdcallcfunction(L, set_borderPadding);
            LuaDLL.lua_setfield(L, -2, "set_borderPadding");
            LuaDLL.lua_pushstdcallcfunction(L, get_isnil);
            LuaDLL.lua_setfield(L, -2, "get_isnil");
            // unbind is the only entry bound to a LuaStatic helper rather than to a method of this
            // class.
            LuaDLL.lua_pushstdcallcfunction(L, LuaStatic.removeGameObjectFrameCache);
            LuaDLL.lua_setfield(L, -2, "unbind");
            // T is duplicated so that setting mtUIStretch pops the copy and T remains for the next
            // step.
            LuaDLL.lua_pushvalue(L, -1);
            LuaDLL.lua_setglobal(L, "mtUIStretch");
            // A second table P gets __index = T and becomes mtpUIStretch; setglobal pops P and the
            // final pop removes T, leaving the stack as it was on entry.
            LuaDLL.lua_newtable(L);
            LuaDLL.lua_pushvalue(L, -2);
            LuaDLL.lua_setfield(L, -2, "__index");
            LuaDLL.lua_setglobal(L, "mtpUIStretch");
            LuaDLL.lua_pop(L, 1);
        }

        /// <summary>
        /// Needs mtUIStretch from Register. Setting mtpMonoBehaviour as its metatable makes any key
        /// missing from mtUIStretch resolve through that table.
        /// </summary>
        public static void SetMtLink(System.IntPtr L){
            LuaDLL.lua_getglobal(L, "mtUIStretch");
            LuaDLL.lua_getglobal(L, "mtpMonoBehaviour");
            LuaDLL.lua_setmetatable(L, -2);
            // Builds table N with name "UIStretch" and __gc bound to LuaStatic.GameObjectGC, then
            // an empty table X.
            LuaDLL.lua_newtable(L);
            LuaDLL.lua_pushstring(L, "UIStretch");
            LuaDLL.lua_setfield(L, -2, "name");
            LuaDLL.lua_pushstdcallcfunction(L, LuaStatic.GameObjectGC);
            LuaDLL.lua_setfield(L, -2, "__gc");
            LuaDLL.lua_newtable(L);
            // With the stack at mtUIStretch, N, X, createcstable, each pushvalue(L, -4) copies the
            // next of those three, because every push shifts indices by one; pcall then calls
            // createcstable(mtUIStretch, N, X) and asks for no results.
            LuaDLL.lua_getglobal(L, "createcstable");
            LuaDLL.lua_pushvalue(L, -4);
            LuaDLL.lua_pushvalue(L, -4);
            LuaDLL.lua_pushvalue(L, -4);
            LuaDLL.lua_pcall(L, 3, 0, 0);
            // X becomes the metatable of N, N is published as the global UIStretch, and the final
            // pop drops mtUIStretch, balancing the stack.
            LuaDLL.lua_setmetatable(L, -2);
            LuaDLL.lua_setglobal(L, "UIStretch");
            LuaDLL.lua_pop(L, 1);}}
}
