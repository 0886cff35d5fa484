/*
 * Lets Lua scripts use TweenVolume objects. Each static callback reads its arguments from the Lua
 * stack of state L, most with the target object in slot 1 fetched through Funcs.GetObj, then works
 * on one member and returns how many results it pushed. Register puts these callbacks in a method
 * table, publishes it as the global mtTweenVolume, and wraps it in mtpTweenVolume, whose __index
 * points back to it. SetMtLink must run after Register, because it reads mtTweenVolume back, links
 * it to mtpUITweener and builds the global TweenVolume table through the Lua function
 * createcstable.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace LuaInterface
{
    public class LuaTweenVolume
    {
        public LuaTweenVolume()
        {
        }

        /// <summary>
        /// Refers to the same dictionary instance as LuaStatic.objs rather than a copy, so
        /// get_isnil sees entries added or removed anywhere else; keys are userdata addresses
        /// converted to long.
        /// </summary>
        static public readonly Dictionary<long,object> objs = LuaStatic.objs;

        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        static public int get_audioSource(IntPtr L)
        {
            // The as cast turns an object of any other type into null, so a wrong receiver ends in
            // the same error branch as a missing one.
            TweenVolume o = Funcs.GetObj(L,1) as TweenVolume;
            if(o==null)
            {
                // Records a traceback tagged nullobj call and then raises a Lua error with
                // lua_error; the return value after it only follows the callback signature.
                LuaStatic.traceback(L,"nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            
            // A missing AudioSource still produces one result: the helper is given null and an
            // empty name instead of the AudioSource type name.
            if (o.audioSource==null) 
            {
            LuaStatic.addGameObject2Lua(L, null, string.Empty);
            }
            else
            {
            LuaStatic.addGameObject2Lua(L, o.audioSource,"AudioSource");
            }
            return 1;            
        }

        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        static public int get_value(IntPtr L)
        {
            TweenVolume o = Funcs.GetObj(L,1) as TweenVolume;
            if(o==null)
            {
                LuaStatic.traceback(L,"nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            
            // The float is pushed as a Lua number, which is the single result reported by return
            // 1.
            LuaDLL.lua_pushnumber(L, o.value);
            return 1;            
        }

        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        static public int set_value(IntPtr L)
        {
            TweenVolume o = Funcs.GetObj(L,1) as TweenVolume;
            if(o==null)
            {
                LuaStatic.traceback(L,"nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            
            // lua_tonumber gives 0 for a slot that is neither a number nor a numeric string, so
            // calling set_value with only the receiver sets value to 0; the double is narrowed to
            // float.
            o.value = (float)LuaDLL.lua_tonumber(L, 2); 
            return 0;
        }

        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        static public int Begin(IntPtr L)
        {
            // Static call with no receiver: slot 1 is the GameObject, nil passes null, and any
            // other non-GameObject makes the hard cast throw.
            GameObject arg0 = null;
            
            if (!LuaDLL.lua_isnil(L, 1)) 
            {
            arg0 = (GameObject)Funcs.GetObj(L, 1);
            }
            else
            {
            arg0 = null;
            }
            
            // Slots 2 and 3 go to TweenVolume.Begin in that order; a missing or non-numeric slot
            // becomes 0.
            float arg1 = 0;
            arg1 = (float)LuaDLL.lua_tonumber(L, 2);
            float arg2 = 0;
            arg2 = (float)LuaDLL.lua_tonumber(L, 3);
            TweenVolume o=TweenVolume.Begin(arg0,(float)arg1,(float)arg2);
            string fullname = o == null ? string.Empty : o.GetType().Name;
            // lua_isstring is also true for numbers, so Begin(go, 1, 0.5, 7) names the result "7";
            // when slot 4 is nil or absent the runtime type name is kept.
            if (LuaDLL.lua_isstring(L, 4))
            {
                fullname = LuaDLL.lua_tostring(L, 4);
            }
            // A null result is pushed with an empty name whatever slot 4 held, so Lua always gets
            // exactly one result.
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
            TweenVolume o = Funcs.GetObj(L,1) as TweenVolume;
            if(o==null)
            {
                LuaStatic.traceback(L,"nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            
            o.SetStartToCurrentValue();
            return 0;            
        }

        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        static public int SetEndToCurrentValue(IntPtr L)
        {
            TweenVolume o = Funcs.GetObj(L,1) as TweenVolume;
            if(o==null)
            {
                LuaStatic.traceback(L,"nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            
            o.SetEndToCurrentValue();
            return 0;            
        }

        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        static public int get_isnil(IntPtr L)
        {
            // Reads slot 1 as a raw userdata address and looks it up in objs; a missing key and a
            // stored null both push true, and a stored object of another type makes the cast
            // throw.
            IntPtr p = LuaDLL.lua_touserdata(L, 1);
            TweenVolume o = null;
            object lo;
            if(objs.TryGetValue(p.ToInt64(),out lo))
            {
                o=(TweenVolume)lo;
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
            // Stack trace: the new table T stays at -1, and each pushed function is stored in T
            // with setfield(-2) and popped again, so T stays on top after every pair of calls.
            LuaDLL.lua_newtable(L);
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(get_audioSource));LuaDLL.lua_setfield(L, -2, "get_audioSource");
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(get_value));LuaDLL.lua_setfield(L, -2, "get_value");
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(set_value));LuaDLL.lua_setfield(L, -2, "set_value");
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(Begin));LuaDLL.lua_setfield(L, -2, "Begin");
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(SetStartToCurrentValue));LuaDLL.lua_setfield(L, -2, "SetStartToCurrentValue");
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(SetEndToCurrentValue));LuaDLL.lua_setfield(L, -2, "SetEndToCurrentValue");
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(get_isnil));LuaDLL.lua_setfield(L, -2, "get_isnil");
            // unbind is served by LuaStatic.removeGameObjectFrameCache rather than by a callback
            // of this class.
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(LuaStatic.removeGameObjectFrameCache));LuaDLL.lua_setfield(L, -2, "unbind");
            // The duplicate is consumed by setglobal, so T is still on the stack for the proxy
            // table built next.
            LuaDLL.lua_pushvalue(L, -1);
            LuaDLL.lua_setglobal(L, "mtTweenVolume");
            LuaDLL.lua_newtable(L);
            // Sets proxy.__index = T, so any value that uses mtpTweenVolume as its metatable
            // resolves the names registered above.
            LuaDLL.lua_pushvalue(L, -2);
            LuaDLL.lua_setfield(L, -2, "__index");
            LuaDLL.lua_setglobal(L, "mtpTweenVolume");
            // Pops T so that Register leaves the stack as it found it.
            LuaDLL.lua_pop(L,1);
        }

        static public void SetMtLink(IntPtr L)
        {
            // Gives mtTweenVolume the metatable mtpUITweener, so a key missing from it is looked
            // up through that table's __index; if that global is nil, the metatable is cleared
            // instead.
            LuaDLL.lua_getglobal(L, "mtTweenVolume");
            LuaDLL.lua_getglobal(L, "mtpUITweener");
            LuaDLL.lua_setmetatable(L, -2);
            // Table M with name = "TweenVolume" and __gc = LuaStatic.GameObjectGC; M becomes the
            // global TweenVolume.
            LuaDLL.lua_newtable(L);
            LuaDLL.lua_pushstring(L, "TweenVolume");
            LuaDLL.lua_setfield(L, -2, "name");
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(LuaStatic.GameObjectGC));
            LuaDLL.lua_setfield(L, -2, "__gc");
            LuaDLL.lua_newtable(L);
            LuaDLL.lua_getglobal(L, "createcstable");
            // With [T, M, G, createcstable] on the stack, each pushvalue(-4) copies the next of T,
            // M and G, so the call is createcstable(T, M, G) with no results kept.
            LuaDLL.lua_pushvalue(L,-4);
            LuaDLL.lua_pushvalue(L,-4);
            LuaDLL.lua_pushvalue(L,-4);
            LuaDLL.lua_pcall(L, 3, 0, 0);
            // Stack is [T, M, G]: G becomes M's metatable and is popped, setglobal pops M, and the
            // final pop removes T.
            LuaDLL.lua_setmetatable(L,-2);
            LuaDLL.lua_setglobal(L, "TweenVolume");
            LuaDLL.lua_pop(L,1);
        }
    }
}
