/*
 * Lets Lua scripts use TweenWidth objects. Each property is exposed as a get_/set_ pair of static
 * callbacks that take the receiver from Lua stack slot 1 and convert between Lua values and the
 * integer or boolean members. Begin is the one static entry point: it builds a tween from slots
 * 1–3 and pushes it back with a name. Register collects the callbacks into the global method table
 * mtTweenWidth and its proxy mtpTweenWidth. SetMtLink, which needs Register to have run, links the
 * method table to mtpUITweener and publishes the global TweenWidth through createcstable.
 * get_isnil answers from the object dictionary shared with LuaStatic.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace LuaInterface
{
    public class LuaTweenWidth
    {
        public LuaTweenWidth()
        {
        }

        /// <summary>
        /// The same dictionary object as LuaStatic.objs, keyed by userdata address; this class only
        /// reads from it, in get_isnil.
        /// </summary>
        static public readonly Dictionary<long,object> objs = LuaStatic.objs;

        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        static public int get_cachedWidget(IntPtr L)
        {
            // Every instance callback starts with this guard: any slot-1 value that the as cast
            // cannot turn into a TweenWidth leads to a traceback and a Lua error instead of a
            // member access.
            TweenWidth o = Funcs.GetObj(L,1) as TweenWidth;
            if(o==null)
            {
                LuaStatic.traceback(L,"nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            
            // A null cachedWidget is pushed through the same helper with an empty name; otherwise
            // the object is tagged with the type name UIWidget.
            if (o.cachedWidget==null) 
            {
            LuaStatic.addGameObject2Lua(L, null, string.Empty);
            }
            else
            {
            LuaStatic.addGameObject2Lua(L, o.cachedWidget,"UIWidget");
            }
            return 1;            
        }

        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        static public int get_width(IntPtr L)
        {
            TweenWidth o = Funcs.GetObj(L,1) as TweenWidth;
            if(o==null)
            {
                LuaStatic.traceback(L,"nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            
            // width is pushed as a Lua integer, the single result counted by return 1.
            LuaDLL.lua_pushinteger(L, o.width);
            return 1;            
        }

        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        static public int set_width(IntPtr L)
        {
            TweenWidth o = Funcs.GetObj(L,1) as TweenWidth;
            if(o==null)
            {
                LuaStatic.traceback(L,"nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            
            // lua_tointeger reads slot 2, and a value that is not numeric gives 0, so set_width
            // with no argument sets width to 0. Setters push nothing and return 0.
            o.width = LuaDLL.lua_tointeger(L, 2); 
            return 0;
        }

        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        static public int get_value(IntPtr L)
        {
            TweenWidth o = Funcs.GetObj(L,1) as TweenWidth;
            if(o==null)
            {
                LuaStatic.traceback(L,"nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            
            // value uses the same integer conversion as width; get_value returns one result.
            LuaDLL.lua_pushinteger(L, o.value);
            return 1;            
        }

        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        static public int set_value(IntPtr L)
        {
            TweenWidth o = Funcs.GetObj(L,1) as TweenWidth;
            if(o==null)
            {
                LuaStatic.traceback(L,"nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            
            // Writes value directly from slot 2 with no range check, so a negative number from Lua
            // is stored as it is.
            o.value = LuaDLL.lua_tointeger(L, 2); 
            return 0;
        }

        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        static public int get_from(IntPtr L)
        {
            TweenWidth o = Funcs.GetObj(L,1) as TweenWidth;
            if(o==null)
            {
                LuaStatic.traceback(L,"nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            
            // from and to are read and written independently; no callback here keeps them in any
            // order relative to each other.
            LuaDLL.lua_pushinteger(L, o.from);
            return 1;            
        }

        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        static public int set_from(IntPtr L)
        {
            TweenWidth o = Funcs.GetObj(L,1) as TweenWidth;
            if(o==null)
            {
                LuaStatic.traceback(L,"nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            
            // As with the other integer setters, a non-numeric slot 2 stores 0 in from.
            o.from = LuaDLL.lua_tointeger(L, 2); 
            return 0;
        }

        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        static public int get_to(IntPtr L)
        {
            TweenWidth o = Funcs.GetObj(L,1) as TweenWidth;
            if(o==null)
            {
                LuaStatic.traceback(L,"nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            
            // Pushes to as a Lua integer; one result.
            LuaDLL.lua_pushinteger(L, o.to);
            return 1;            
        }

        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        static public int set_to(IntPtr L)
        {
            TweenWidth o = Funcs.GetObj(L,1) as TweenWidth;
            if(o==null)
            {
                LuaStatic.traceback(L,"nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            
            // Sets to from slot 2 with lua_tointeger; 0 if slot 2 is not numeric.
            o.to = LuaDLL.lua_tointeger(L, 2); 
            return 0;
        }

        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        static public int get_updateTable(IntPtr L)
        {
            TweenWidth o = Funcs.GetObj(L,1) as TweenWidth;
            if(o==null)
            {
                LuaStatic.traceback(L,"nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            
            // Pushes the boolean updateTable as a Lua boolean.
            LuaDLL.lua_pushboolean(L, o.updateTable);
            return 1;            
        }

        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        static public int set_updateTable(IntPtr L)
        {
            TweenWidth o = Funcs.GetObj(L,1) as TweenWidth;
            if(o==null)
            {
                LuaStatic.traceback(L,"nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            
            // Lua truthiness applies: only nil and false give false, so set_updateTable(o, 0) or
            // set_updateTable(o, "") set updateTable to true, and omitting slot 2 sets it to
            // false.
            o.updateTable = LuaDLL.lua_toboolean(L, 2); 
            return 0;
        }

        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        static public int Begin(IntPtr L)
        {
            // Static factory: slot 1 must be a UIWidget or nil; nil passes null to
            // TweenWidth.Begin, and any other type makes the hard cast throw.
            UIWidget arg0 = null;
            
            if (!LuaDLL.lua_isnil(L, 1)) 
            {
            arg0 = (UIWidget)Funcs.GetObj(L, 1);
            }
            else
            {
            arg0 = null;
            }
            
            // Slot 2 is read as a float and slot 3 as an int, matching the parameter types of
            // TweenWidth.Begin; Begin(w, 0.25, 120) passes 0.25f and 120.
            float arg1 = 0;
            arg1 = (float)LuaDLL.lua_tonumber(L, 2);
            int arg2 = 0;
            arg2 = LuaDLL.lua_tointeger(L, 3);
            TweenWidth o=TweenWidth.Begin(arg0,(float)arg1,arg2);
            string fullname = o == null ? string.Empty : o.GetType().Name;
            // Slot 4 overrides the name used when pushing the result; numbers count as strings
            // here, so 3 becomes "3".
            if (LuaDLL.lua_isstring(L, 4))
            {
                fullname = LuaDLL.lua_tostring(L, 4);
            }
            // A null tween is pushed with an empty name, so callers get one result in both
            // branches.
            if(o==null)
            {
            LuaStatic.addGameObject2Lua(L, null, string.Empty);
            }
            else
            {
            LuaStatic.addGameObject2Lua(L, o,fullname);
            }
            return 1;            
        }

        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        static public int SetStartToCurrentValue(IntPtr L)
        {
            TweenWidth o = Funcs.GetObj(L,1) as TweenWidth;
            if(o==null)
            {
                LuaStatic.traceback(L,"nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            
            // Calls SetStartToCurrentValue on the tween for its side effects only; nothing is
            // pushed to Lua.
            o.SetStartToCurrentValue();
            return 0;            
        }

        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        static public int SetEndToCurrentValue(IntPtr L)
        {
            TweenWidth o = Funcs.GetObj(L,1) as TweenWidth;
            if(o==null)
            {
                LuaStatic.traceback(L,"nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            
            // Calls SetEndToCurrentValue on the tween for its side effects only; returns no
            // results.
            o.SetEndToCurrentValue();
            return 0;            
        }

        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        static public int get_isnil(IntPtr L)
        {
            // The userdata address in slot 1 is the dictionary key: a missing key pushes true, a
            // stored null pushes true, and a live TweenWidth pushes false.
            IntPtr p = LuaDLL.lua_touserdata(L, 1);
            TweenWidth o = null;
            object lo;
            if(objs.TryGetValue(p.ToInt64(),out lo))
            {
                o=(TweenWidth)lo;
                LuaDLL.lua_pushboolean(L, o == null);
            }
            else
            {
                LuaDLL.lua_pushboolean(L, true);
            }
            return 1;            
        }

        static public void Register(IntPtr L)
        {
            // Each pushed function is stored in the new table with setfield(-2) and popped, so the
            // method table stays on top throughout.
            LuaDLL.lua_newtable(L);
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(get_cachedWidget));LuaDLL.lua_setfield(L, -2, "get_cachedWidget");
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(get_width));LuaDLL.lua_setfield(L, -2, "get_width");
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(set_width));LuaDLL.lua_setfield(L, -2, "set_width");
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(get_value));LuaDLL.lua_setfield(L, -2, "get_value");
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(set_value));LuaDLL.lua_setfield(L, -2, "set_value");
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(get_from));LuaDLL.lua_setfield(L, -2, "get_from");
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(set_from));LuaDLL.lua_setfield(L, -2, "set_from");
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(get_to));LuaDLL.lua_setfield(L, -2, "get_to");
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(set_to));LuaDLL.lua_setfield(L, -2, "set_to");
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(get_updateTable));LuaDLL.lua_setfield(L, -2, "get_updateTable");
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(set_updateTable));LuaDLL.lua_setfield(L, -2, "set_updateTable");
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(Begin));LuaDLL.lua_setfield(L, -2, "Begin");
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(SetStartToCurrentValue));LuaDLL.lua_setfield(L, -2, "SetStartToCurrentValue");
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(SetEndToCurrentValue));LuaDLL.lua_setfield(L, -2, "SetEndToCurrentValue");
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(get_isnil));LuaDLL.lua_setfield(L, -2, "get_isnil");
            // unbind points at LuaStatic.removeGameObjectFrameCache, which is shared with the
            // other bound classes.
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(LuaStatic.removeGameObjectFrameCache));LuaDLL.lua_setfield(L, -2, "unbind");
            // The copy is consumed by setglobal, so the original method table is still available
            // to build the proxy.
            LuaDLL.lua_pushvalue(L, -1);
            LuaDLL.lua_setglobal(L, "mtTweenWidth");
            LuaDLL.lua_newtable(L);
            // The proxy's __index is the method table; this proxy is what SetMtLink-style code
            // attaches as a metatable to link classes.
            LuaDLL.lua_pushvalue(L, -2);
            LuaDLL.lua_setfield(L, -2, "__index");
            LuaDLL.lua_setglobal(L, "mtpTweenWidth");
            // Removes the method table, so the stack ends as it began.
            LuaDLL.lua_pop(L,1);
        }

        static public void SetMtLink(IntPtr L)
        {
            // Needs mtTweenWidth from Register; mtpUITweener becomes its metatable, so lookups
            // that miss here go through that table's __index.
            LuaDLL.lua_getglobal(L, "mtTweenWidth");
            LuaDLL.lua_getglobal(L, "mtpUITweener");
            LuaDLL.lua_setmetatable(L, -2);
            // M holds name = "TweenWidth" and the shared GameObjectGC finalizer as __gc, and is
            // published as the global TweenWidth.
            LuaDLL.lua_newtable(L);
            LuaDLL.lua_pushstring(L, "TweenWidth");
            LuaDLL.lua_setfield(L, -2, "name");
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(LuaStatic.GameObjectGC));
            LuaDLL.lua_setfield(L, -2, "__gc");
            LuaDLL.lua_newtable(L);
            // The three pushvalue(-4) calls copy the method table, M and the empty table G in that
            // order, so createcstable receives (mtTweenWidth, M, G) and its results are discarded.
            LuaDLL.lua_getglobal(L, "createcstable");
            LuaDLL.lua_pushvalue(L,-4);
            LuaDLL.lua_pushvalue(L,-4);
            LuaDLL.lua_pushvalue(L,-4);
            LuaDLL.lua_pcall(L, 3, 0, 0);
            // G becomes M's metatable; after setglobal consumes M, the pop removes mtTweenWidth.
            LuaDLL.lua_setmetatable(L,-2);
            LuaDLL.lua_setglobal(L, "TweenWidth");
            LuaDLL.lua_pop(L,1);
        }
    }
}
