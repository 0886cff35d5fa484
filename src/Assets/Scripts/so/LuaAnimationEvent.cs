/*
 * Lets Lua scripts create and edit UnityEngine.AnimationEvent objects. Getters push one property
 * each, and setters read the new value from stack slot 2 and assign it. Every instance function
 * first resolves slot 1 through Funcs.GetObj and raises a Lua error with a traceback when that
 * slot holds no AnimationEvent. Register publishes the method table as mtAnimationEvent and a
 * proxy whose __index is that table as mtpAnimationEvent. SetMtLink, which needs Register to have
 * run, publishes the Lua-visible AnimationEvent global. Unlike the clip wrapper, it gives the
 * method table no parent metatable.
 */
namespace LuaInterface
{
    using System;
    using System.Collections.Generic;
    using UnityEngine;

    public class LuaAnimationEvent
    {
        /// <summary>
        /// Initialised from LuaStatic.objs, so it refers to the dictionary that field held when
        /// this class was initialised. Nothing in this class reads it.
        /// </summary>
        public static readonly Dictionary<long, object> objs = LuaStatic.objs;

        public LuaAnimationEvent()
        {
        }

        /// <summary>
        /// Lua-callable constructor. It wraps a new AnimationEvent through addGameObject2Lua under
        /// the type name "AnimationEvent". The top of the stack after that call becomes the single
        /// result.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int AnimationEvent(IntPtr L)
        {
            AnimationEvent gameObj = new AnimationEvent();
            LuaStatic.addGameObject2Lua(L, gameObj, "AnimationEvent");
            return 1;
        }

        /// <summary>
        /// Returns the event's AnimationState as one result. The null check goes through
        /// UnityEngine.Object's `==`, so a destroyed state takes the null branch as well.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int get_animationState(IntPtr L)
        {
            AnimationEvent obj = Funcs.GetObj(L, 1) as AnimationEvent;
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            if (obj.animationState == null)
            {
                // When there is no state, it passes null with an empty type name instead of a
                // wrapped object, and still returns 1 result.
                LuaStatic.addGameObject2Lua(L, null, string.Empty);
            }
            else
            {
                LuaStatic.addGameObject2Lua(L, obj.animationState, "AnimationState");
            }
            return 1;
        }

        /// <summary>
        /// The float parameter is widened to double for Lua, so the value arrives exactly.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int get_floatParameter(IntPtr L)
        {
            AnimationEvent obj = Funcs.GetObj(L, 1) as AnimationEvent;
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            LuaDLL.lua_pushnumber(L, (double) obj.floatParameter);
            return 1;
        }

        /// <summary>
        /// Pushes the event's function name string as one result.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int get_functionName(IntPtr L)
        {
            AnimationEvent obj = Funcs.GetObj(L, 1) as AnimationEvent;
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            LuaDLL.lua_pushstring(L, obj.functionName);
            return 1;
        }

        /// <summary>
        /// Pushes the event's int parameter as a Lua integer.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int get_intParameter(IntPtr L)
        {
            AnimationEvent obj = Funcs.GetObj(L, 1) as AnimationEvent;
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            LuaDLL.lua_pushinteger(L, obj.intParameter);
            return 1;
        }

        /// <summary>
        /// The SendMessageOptions enum crosses to Lua as its underlying integer. set_messageOptions
        /// casts it back.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int get_messageOptions(IntPtr L)
        {
            AnimationEvent obj = Funcs.GetObj(L, 1) as AnimationEvent;
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            LuaDLL.lua_pushinteger(L, (int) obj.messageOptions);
            return 1;
        }

        /// <summary>
        /// Same null handling as get_animationState. A missing or destroyed referenced object goes
        /// to Lua as a null push with an empty type name. Otherwise it is wrapped under the general
        /// type name "Object", whatever its concrete Unity type.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int get_objectReferenceParameter(IntPtr L)
        {
            AnimationEvent obj = Funcs.GetObj(L, 1) as AnimationEvent;
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            if (obj.objectReferenceParameter == null)
            {
                LuaStatic.addGameObject2Lua(L, null, string.Empty);
            }
            else
            {
                LuaStatic.addGameObject2Lua(L, obj.objectReferenceParameter, "Object");
            }
            return 1;
        }

        /// <summary>
        /// Pushes the event's string parameter as one result.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int get_stringParameter(IntPtr L)
        {
            AnimationEvent obj = Funcs.GetObj(L, 1) as AnimationEvent;
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            LuaDLL.lua_pushstring(L, obj.stringParameter);
            return 1;
        }

        /// <summary>
        /// Pushes the event's time as a double widened from the float property.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int get_time(IntPtr L)
        {
            AnimationEvent obj = Funcs.GetObj(L, 1) as AnimationEvent;
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            LuaDLL.lua_pushnumber(L, (double) obj.time);
            return 1;
        }

        /// <summary>
        /// Builds the method table with one entry per getter, setter and constructor, plus "unbind"
        /// mapped to LuaStatic.removeGameObjectFrameCache. Each pushstdcallcfunction/setfield pair
        /// pops the function into the table at -2.
        /// </summary>
        public static void Register(IntPtr L)
        {
            LuaDLL.lua_newtable(L);
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(LuaAnimationEvent.get_animationState));
            LuaDLL.lua_setfield(L, -2, "get_animationState");
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(LuaAnimationEvent.get_floatParameter));
            LuaDLL.lua_setfield(L, -2, "get_floatParameter");
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(LuaAnimationEvent.set_floatParameter));
            LuaDLL.lua_setfield(L, -2, "set_floatParameter");
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(LuaAnimationEvent.get_functionName));
            LuaDLL.lua_setfield(L, -2, "get_functionName");
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(LuaAnimationEvent.set_functionName));
            LuaDLL.lua_setfield(L, -2, "set_functionName");
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(LuaAnimationEvent.get_intParameter));
            LuaDLL.lua_setfield(L, -2, "get_intParameter");
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(LuaAnimationEvent.set_intParameter));
            LuaDLL.lua_setfield(L, -2, "set_intParameter");
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(LuaAnimationEvent.get_messageOptions));
            LuaDLL.lua_setfield(L, -2, "get_messageOptions");
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(LuaAnimationEvent.set_messageOptions));
            LuaDLL.lua_setfield(L, -2, "set_messageOptions");
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(LuaAnimationEvent.get_objectReferenceParameter));
            LuaDLL.lua_setfield(L, -2, "get_objectReferenceParameter");
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(LuaAnimationEvent.set_objectReferenceParameter));
            LuaDLL.lua_setfield(L, -2, "set_objectReferenceParameter");
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(LuaAnimationEvent.get_stringParameter));
            LuaDLL.lua_setfield(L, -2, "get_stringParameter");
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(LuaAnimationEvent.set_stringParameter));
            LuaDLL.lua_setfield(L, -2, "set_stringParameter");
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(LuaAnimationEvent.get_time));
            LuaDLL.lua_setfield(L, -2, "get_time");
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(LuaAnimationEvent.set_time));
            LuaDLL.lua_setfield(L, -2, "set_time");
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(LuaAnimationEvent.AnimationEvent));
            LuaDLL.lua_setfield(L, -2, "AnimationEvent");
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(LuaStatic.removeGameObjectFrameCache));
            LuaDLL.lua_setfield(L, -2, "unbind");
            // The duplicate is popped into mtAnimationEvent, and the original stays for the proxy.
            // The proxy table gets __index pointing at the method table and becomes
            // mtpAnimationEvent. The final pop leaves the stack as it was on entry.
            LuaDLL.lua_pushvalue(L, -1);
            LuaDLL.lua_setglobal(L, "mtAnimationEvent");
            LuaDLL.lua_newtable(L);
            LuaDLL.lua_pushvalue(L, -2);
            LuaDLL.lua_setfield(L, -2, "__index");
            LuaDLL.lua_setglobal(L, "mtpAnimationEvent");
            LuaDLL.lua_pop(L, 1);
        }

        /// <summary>
        /// With the method table T on the stack, it builds the name table N, with name =
        /// "AnimationEvent" and __gc = LuaStatic.GameObjectGC. It then calls createcstable(T, N, C)
        /// with a fresh table C, using three pushvalue(-4) copies. C becomes N's metatable, and N
        /// is stored as the global AnimationEvent. The last pop removes T.
        /// </summary>
        public static void SetMtLink(IntPtr L)
        {
            LuaDLL.lua_getglobal(L, "mtAnimationEvent");
            LuaDLL.lua_newtable(L);
            LuaDLL.lua_pushstring(L, "AnimationEvent");
            LuaDLL.lua_setfield(L, -2, "name");
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(LuaStatic.GameObjectGC));
            LuaDLL.lua_setfield(L, -2, "__gc");
            LuaDLL.lua_newtable(L);
            LuaDLL.lua_getglobal(L, "createcstable");
            LuaDLL.lua_pushvalue(L, -4);
            LuaDLL.lua_pushvalue(L, -4);
            LuaDLL.lua_pushvalue(L, -4);
            LuaDLL.lua_pcall(L, 3, 0, 0);
            LuaDLL.lua_setmetatable(L, -2);
            LuaDLL.lua_setglobal(L, "AnimationEvent");
            LuaDLL.lua_pop(L, 1);
        }

        /// <summary>
        /// The Lua number in slot 2 is narrowed to float. lua_tonumber yields 0 for a value that is
        /// not a number and cannot be converted to one.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int set_floatParameter(IntPtr L)
        {
            AnimationEvent obj = Funcs.GetObj(L, 1) as AnimationEvent;
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            obj.floatParameter = (float) LuaDLL.lua_tonumber(L, 2);
            return 0;
        }

        /// <summary>
        /// Slot 2 is read with lua_tostring and assigned as the function name.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int set_functionName(IntPtr L)
        {
            AnimationEvent obj = Funcs.GetObj(L, 1) as AnimationEvent;
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            obj.functionName = LuaDLL.lua_tostring(L, 2);
            return 0;
        }

        /// <summary>
        /// Slot 2 is read with lua_tointeger, which gives 0 for a non-number.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int set_intParameter(IntPtr L)
        {
            AnimationEvent obj = Funcs.GetObj(L, 1) as AnimationEvent;
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            obj.intParameter = LuaDLL.lua_tointeger(L, 2);
            return 0;
        }

        /// <summary>
        /// The integer is cast to SendMessageOptions without a range check. C# enum casts accept
        /// values outside the defined members.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int set_messageOptions(IntPtr L)
        {
            AnimationEvent obj = Funcs.GetObj(L, 1) as AnimationEvent;
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            obj.messageOptions = (SendMessageOptions) LuaDLL.lua_tointeger(L, 2);
            return 0;
        }

        /// <summary>
        /// A nil slot 2 clears the reference to null. Any other value is hard-cast to
        /// UnityEngine.Object, so a wrapped non-Unity object throws InvalidCastException.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int set_objectReferenceParameter(IntPtr L)
        {
            AnimationEvent obj = Funcs.GetObj(L, 1) as AnimationEvent;
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            if (LuaDLL.lua_isnil(L, 2))
            {
                obj.objectReferenceParameter = null;
            }
            else
            {
                obj.objectReferenceParameter = (UnityEngine.Object) Funcs.GetObj(L, 2);
            }
            return 0;
        }

        /// <summary>
        /// Slot 2 is read with lua_tostring and stored as the string parameter.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int set_stringParameter(IntPtr L)
        {
            AnimationEvent obj = Funcs.GetObj(L, 1) as AnimationEvent;
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            obj.stringParameter = LuaDLL.lua_tostring(L, 2);
            return 0;
        }

        /// <summary>
        /// Sets the event time from slot 2, narrowed from a Lua double to float.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int set_time(IntPtr L)
        {
            AnimationEvent obj = Funcs.GetObj(L, 1) as AnimationEvent;
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            obj.time = (float) LuaDLL.lua_tonumber(L, 2);
            return 0;
        }
    }
}
