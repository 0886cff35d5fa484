/*
 * Exposes a UITweener component to Lua as a set of static callbacks: field getters and setters,
 * the play and sample controls, and a liveness check. Each callback takes the tweener as Lua
 * argument 1 and resolves it through Funcs.GetObj. Every callback except get_isnil raises a Lua
 * error when that lookup yields no UITweener. Register builds the method table and publishes it as
 * the globals mtUITweener and mtpUITweener. SetMtLink must run after it, once mtpMonoBehaviour
 * exists, to chain missing lookups to the MonoBehaviour bindings and to create the global
 * UITweener type table. Values cross the boundary as Lua integers, numbers, booleans, strings or
 * wrapped objects.
 */
using System;
using System.Collections.Generic;
using LuaInterface;
using AOT;
using UnityEngine;

namespace LuaInterface
{
    /// <summary>
    /// Holds only static members; every callback reads its arguments from the Lua state pointer L
    /// and keeps no per-call state in the class.
    /// </summary>
    public class LuaUITweener
    {
        /// <summary>
        /// Refers to the same dictionary instance as LuaStatic.objs, not a copy, so get_isnil sees
        /// whatever LuaStatic stores there; lookups use the userdata pointer widened to long.
        /// </summary>
        public static readonly Dictionary<long, object> objs = LuaStatic.objs;

        /// <summary>
        /// The attribute lets native Lua code call this static method on ahead-of-time compiled
        /// platforms. The getter returns the method enum as its underlying integer, so Lua compares
        /// against numbers rather than names; returning 1 tells Lua that one result was pushed.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int get_method(IntPtr L)
        {
            // The as-cast turns both a missing object and an object of another type into null, so
            // both cases reach the guard below.
            UITweener obj = Funcs.GetObj(L, 1) as UITweener;
            if (obj == null)
            {
                // The null target is reported through a traceback, then lua_error raises the error
                // in the Lua caller; this guard opens every callback in the class except
                // get_isnil.
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            LuaDLL.lua_pushinteger(L, (int)obj.method);
            return 1;
        }
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int set_method(IntPtr L)
        {
            UITweener obj = Funcs.GetObj(L, 1) as UITweener;
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            // There is no range check, so any integer is cast straight into the enum, including
            // one that names no Method member; setters return 0 because they push nothing.
            obj.method = (UITweener.Method)LuaDLL.lua_tointeger(L, 2);
            return 0;
        }
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int get_style(IntPtr L)
        {
            UITweener obj = Funcs.GetObj(L, 1) as UITweener;
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            LuaDLL.lua_pushinteger(L, (int)obj.style);
            return 1;
        }
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int set_style(IntPtr L)
        {
            UITweener obj = Funcs.GetObj(L, 1) as UITweener;
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            // This uses the same unchecked integer-to-enum cast as set_method, so an out-of-range
            // number is stored as is.
            obj.style = (UITweener.Style)LuaDLL.lua_tointeger(L, 2);
            return 0;
        }
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int get_animationCurve(IntPtr L)
        {
            UITweener obj = Funcs.GetObj(L, 1) as UITweener;
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            // A missing curve is still handed to addGameObject2Lua, built from null with an empty
            // type name, so both branches end with the one reported result.
            if (obj.animationCurve == null)
            {
                LuaStatic.addGameObject2Lua(L, null, string.Empty);
            }
            else
            {
                LuaStatic.addGameObject2Lua(L, obj.animationCurve, "AnimationCurve");
            }
            return 1;
        }
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int set_animationCurve(IntPtr L)
        {
            UITweener obj = Funcs.GetObj(L, 1) as UITweener;
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            // A Lua nil clears the curve. Any other value goes through a hard cast, so a non-null
            // object that is not an AnimationCurve throws InvalidCastException instead of being
            // ignored.
            if (!LuaDLL.lua_isnil(L, 2))
            {
                obj.animationCurve = (UnityEngine.AnimationCurve)Funcs.GetObj(L, 2);
            }
            else
            {
                obj.animationCurve = null;
            }
            return 0;
        }
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int get_ignoreTimeScale(IntPtr L)
        {
            UITweener obj = Funcs.GetObj(L, 1) as UITweener;
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            LuaDLL.lua_pushboolean(L, obj.ignoreTimeScale);
            return 1;
        }
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int set_ignoreTimeScale(IntPtr L)
        {
            UITweener obj = Funcs.GetObj(L, 1) as UITweener;
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            // lua_toboolean follows Lua truthiness, where only nil and false read as false.
            // Passing 0 therefore sets ignoreTimeScale to true.
            obj.ignoreTimeScale = LuaDLL.lua_toboolean(L, 2);
            return 0;
        }


        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int get_delay(IntPtr L)
        {
            UITweener obj = Funcs.GetObj(L, 1) as UITweener;
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            // The float field is widened to a Lua number (a double) on the way out.
            LuaDLL.lua_pushnumber(L, obj.delay);
            return 1;
        }
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int set_delay(IntPtr L)
        {
            UITweener obj = Funcs.GetObj(L, 1) as UITweener;
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            // Lua numbers are doubles and are narrowed to Single here, so 0.1 is stored as the
            // nearest float, about 0.100000001.
            obj.delay = (Single)LuaDLL.lua_tonumber(L, 2);
            return 0;
        }


        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int get_duration(IntPtr L)
        {
            UITweener obj = Funcs.GetObj(L, 1) as UITweener;
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            LuaDLL.lua_pushnumber(L, obj.duration);
            return 1;
        }
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int set_duration(IntPtr L)
        {
            UITweener obj = Funcs.GetObj(L, 1) as UITweener;
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            // This uses the same double-to-float narrowing as set_delay; nothing in this binding
            // rejects zero or negative durations.
            obj.duration = (Single)LuaDLL.lua_tonumber(L, 2);
            return 0;
        }


        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int get_steeperCurves(IntPtr L)
        {
            UITweener obj = Funcs.GetObj(L, 1) as UITweener;
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            LuaDLL.lua_pushboolean(L, obj.steeperCurves);
            return 1;
        }
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int set_steeperCurves(IntPtr L)
        {
            UITweener obj = Funcs.GetObj(L, 1) as UITweener;
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            // Lua truthiness applies here as in set_ignoreTimeScale, so any value other than nil
            // or false enables steeperCurves.
            obj.steeperCurves = LuaDLL.lua_toboolean(L, 2);
            return 0;
        }
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int get_tweenGroup(IntPtr L)
        {
            UITweener obj = Funcs.GetObj(L, 1) as UITweener;
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            LuaDLL.lua_pushinteger(L, obj.tweenGroup);
            return 1;
        }
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int set_tweenGroup(IntPtr L)
        {
            UITweener obj = Funcs.GetObj(L, 1) as UITweener;
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            // The Lua integer is assigned to tweenGroup without a cast or range check.
            obj.tweenGroup = LuaDLL.lua_tointeger(L, 2);
            return 0;
        }


        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int get_amountPerDelta(IntPtr L)
        {
            UITweener obj = Funcs.GetObj(L, 1) as UITweener;
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            LuaDLL.lua_pushnumber(L, obj.amountPerDelta);
            return 1;
        }
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int set_amountPerDelta(IntPtr L)
        {
            UITweener obj = Funcs.GetObj(L, 1) as UITweener;
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            // The value is written without any clamp or sign check in this binding.
            obj.amountPerDelta = (Single)LuaDLL.lua_tonumber(L, 2);
            return 0;
        }
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int get_tweenFactor(IntPtr L)
        {
            UITweener obj = Funcs.GetObj(L, 1) as UITweener;
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            LuaDLL.lua_pushnumber(L, obj.tweenFactor);
            return 1;
        }
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int set_tweenFactor(IntPtr L)
        {
            UITweener obj = Funcs.GetObj(L, 1) as UITweener;
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            // No clamp is applied here, so a factor of 1.5 reaches the tweener as 1.5f.
            obj.tweenFactor = (Single)LuaDLL.lua_tonumber(L, 2);
            return 0;
        }
        /// <summary>
        /// Direction is read-only from Lua, because Register installs get_direction but this class
        /// defines no setter for it.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int get_direction(IntPtr L)
        {
            UITweener obj = Funcs.GetObj(L, 1) as UITweener;
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            LuaDLL.lua_pushinteger(L, (int)obj.direction);
            return 1;
        }
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int get_identity(IntPtr L)
        {
            UITweener obj = Funcs.GetObj(L, 1) as UITweener;
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            LuaDLL.lua_pushstring(L, obj.identity);
            return 1;
        }
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int set_identity(IntPtr L)
        {
            UITweener obj = Funcs.GetObj(L, 1) as UITweener;
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            // The Lua value at argument 2 is converted with lua_tostring and stored as the
            // identity.
            obj.identity = LuaDLL.lua_tostring(L, 2);
            return 0;
        }

        /// <summary>
        /// The Lua call form is Sample(tweener, factor, isFinished). The initial 0 and false are
        /// overwritten at once by the reads below, so an absent argument gets whatever lua_tonumber
        /// or lua_toboolean return for it. For example, Sample(t, 0.5, false) passes 0.5f and false
        /// to UITweener.Sample.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int Sample(IntPtr L)
        {
            UITweener obj = (Funcs.GetObj(L, 1) as UITweener);
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            Single factor = 0;
            factor = (Single)LuaDLL.lua_tonumber(L, 2);
            Boolean isFinished = false;
            isFinished = LuaDLL.lua_toboolean(L, 3);
            obj.Sample(factor, isFinished);
            return 0;
        }
        /// <summary>
        /// Exposes the Play(bool) overload under its own name, because a Lua table key holds one
        /// function and the key Play is taken by the parameterless overload. Lua truthiness
        /// applies, so PlayEx(t, 0) passes true.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int PlayEx(IntPtr L)
        {
            UITweener obj = (Funcs.GetObj(L, 1) as UITweener);
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            Boolean forward = false;
            forward = LuaDLL.lua_toboolean(L, 2);
            obj.Play(forward);
            return 0;
        }
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int Play(IntPtr L)
        {
            UITweener obj = (Funcs.GetObj(L, 1) as UITweener);
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            obj.Play();
            return 0;
        }
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int PlayForward(IntPtr L)
        {
            UITweener obj = (Funcs.GetObj(L, 1) as UITweener);
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            obj.PlayForward();
            return 0;
        }
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int PlayReverse(IntPtr L)
        {
            UITweener obj = (Funcs.GetObj(L, 1) as UITweener);
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            obj.PlayReverse();
            return 0;
        }
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int ResetToBeginning(IntPtr L)
        {
            UITweener obj = (Funcs.GetObj(L, 1) as UITweener);
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            obj.ResetToBeginning();
            return 0;
        }
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int Toggle(IntPtr L)
        {
            UITweener obj = (Funcs.GetObj(L, 1) as UITweener);
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            obj.Toggle();
            return 0;
        }
        /// <summary>
        /// This callback answers whether the tweener is gone rather than raising an error on a
        /// missing object. A userdata pointer absent from objs yields true; a present entry yields
        /// whether the stored object compares equal to null.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int get_isnil(IntPtr L)
        {
            var ptr = LuaDLL.lua_touserdata(L, 1);
            UITweener obj = null;
            object tao;
            if (objs.TryGetValue(ptr.ToInt64(), out tao))
            {
                // The stored object must be a UITweener or null, or this direct cast throws
                // InvalidCastException.
                obj = (UITweener)tao;
                // The comparison uses the UITweener-typed variable, so any equality operator
                // UITweener inherits takes part instead of plain reference equality.
                LuaDLL.lua_pushboolean(L, obj == null);
            }
            else
            {
                LuaDLL.lua_pushboolean(L, true);
            }
            return 1;
        }

        /// <summary>
        /// Builds one method table on the stack with a key per callback. It then publishes the
        /// table twice: directly as mtUITweener, and as the __index of a fresh table stored in
        /// mtpUITweener, whose lookups fall back to these methods. The stack ends at the height it
        /// started.
        /// </summary>
        public static void Register(IntPtr L)
        {
            LuaDLL.lua_newtable(L);
            LuaDLL.lua_pushstdcallcfunction(L, get_method);
            LuaDLL.lua_setfield(L, -2, "get_method");
            LuaDLL.lua_pushstdcallcfunction(L, set_method);
            LuaDLL.lua_setfield(L, -2, "set_method");
            LuaDLL.lua_pushstdcallcfunction(L, get_style);
            LuaDLL.lua_setfield(L, -2, "get_style");
            LuaDLL.lua_pushstdcallcfunction(L, set_style);
            LuaDLL.lua_setfield(L, -2, "set_style");
            LuaDLL.lua_pushstdcallcfunction(L, get_animationCurve);
            LuaDLL.lua_setfield(L, -2, "get_animationCurve");
            LuaDLL.lua_pushstdcallcfunction(L, set_animationCurve);
            LuaDLL.lua_setfield(L, -2, "set_animationCurve");
            LuaDLL.lua_pushstdcallcfunction(L, get_ignoreTimeScale);
            LuaDLL.lua_setfield(L, -2, "get_ignoreTimeScale");
            LuaDLL.lua_pushstdcallcfunction(L, set_ignoreTimeScale);
            LuaDLL.lua_setfield(L, -2, "set_ignoreTimeScale");
            LuaDLL.lua_pushstdcallcfunction(L, get_delay);
            LuaDLL.lua_setfield(L, -2, "get_delay");
            LuaDLL.lua_pushstdcallcfunction(L, set_delay);
            LuaDLL.lua_setfield(L, -2, "set_delay");
            LuaDLL.lua_pushstdcallcfunction(L, get_duration);
            LuaDLL.lua_setfield(L, -2, "get_duration");
            LuaDLL.lua_pushstdcallcfunction(L, set_duration);
            LuaDLL.lua_setfield(L, -2, "set_duration");
            LuaDLL.lua_pushstdcallcfunction(L, get_steeperCurves);
            LuaDLL.lua_setfield(L, -2, "get_steeperCurves");
            LuaDLL.lua_pushstdcallcfunction(L, set_steeperCurves);
            LuaDLL.lua_setfield(L, -2, "set_steeperCurves");
            LuaDLL.lua_pushstdcallcfunction(L, get_tweenGroup);
            LuaDLL.lua_setfield(L, -2, "get_tweenGroup");
            LuaDLL.lua_pushstdcallcfunction(L, set_tweenGroup);
            LuaDLL.lua_setfield(L, -2, "set_tweenGroup");
            LuaDLL.lua_pushstdcallcfunction(L, get_amountPerDelta);
            LuaDLL.lua_setfield(L, -2, "get_amountPerDelta");
            LuaDLL.lua_pushstdcallcfunction(L, set_amountPerDelta);
            LuaDLL.lua_setfield(L, -2, "set_amountPerDelta");
            LuaDLL.lua_pushstdcallcfunction(L, get_tweenFactor);
            LuaDLL.lua_setfield(L, -2, "get_tweenFactor");
            LuaDLL.lua_pushstdcallcfunction(L, set_tweenFactor);
            LuaDLL.lua_setfield(L, -2, "set_tweenFactor");
            LuaDLL.lua_pushstdcallcfunction(L, get_direction);
            LuaDLL.lua_setfield(L, -2, "get_direction");
            LuaDLL.lua_pushstdcallcfunction(L, get_identity);
            LuaDLL.lua_setfield(L, -2, "get_identity");
            LuaDLL.lua_pushstdcallcfunction(L, set_identity);
            LuaDLL.lua_setfield(L, -2, "set_identity");
            LuaDLL.lua_pushstdcallcfunction(L, Sample);
            LuaDLL.lua_setfield(L, -2, "Sample");
            LuaDLL.lua_pushstdcallcfunction(L, PlayEx);
            LuaDLL.lua_setfield(L, -2, "PlayEx");
            LuaDLL.lua_pushstdcallcfunction(L, Play);
            LuaDLL.lua_setfield(L, -2, "Play");
            LuaDLL.lua_pushstdcallcfunction(L, PlayForward);
            LuaDLL.lua_setfield(L, -2, "PlayForward");
            LuaDLL.lua_pushstdcallcfunction(L, PlayReverse);
            LuaDLL.lua_setfield(L, -2, "PlayReverse");
            LuaDLL.lua_pushstdcallcfunction(L, ResetToBeginning);
            LuaDLL.lua_setfield(L, -2, "ResetToBeginning");
            LuaDLL.lua_pushstdcallcfunction(L, Toggle);
            LuaDLL.lua_setfield(L, -2, "Toggle");
            LuaDLL.lua_pushstdcallcfunction(L, get_isnil);
            LuaDLL.lua_setfield(L, -2, "get_isnil");
            // The unbind key reuses the shared LuaStatic.removeGameObjectFrameCache function
            // rather than a UITweener-specific one.
            LuaDLL.lua_pushstdcallcfunction(L, LuaStatic.removeGameObjectFrameCache);
            LuaDLL.lua_setfield(L, -2, "unbind");
            // Duplicates the method table so setglobal consumes the copy, leaving the original at
            // -1 for the wrapper step.
            LuaDLL.lua_pushvalue(L, -1);
            LuaDLL.lua_setglobal(L, "mtUITweener");
            LuaDLL.lua_newtable(L);
            // The stack is now the method table, then the new table; pushing -2 copies the method
            // table on top, so setfield at -2 stores it as the new table's __index.
            LuaDLL.lua_pushvalue(L, -2);
            LuaDLL.lua_setfield(L, -2, "__index");
            LuaDLL.lua_setglobal(L, "mtpUITweener");
            // Pops the original method table, which rebalances the stack.
            LuaDLL.lua_pop(L, 1);
        }

        /// <summary>
        /// Reads back globals, so it must run after Register here and after the MonoBehaviour
        /// bindings have defined mtpMonoBehaviour.
        /// </summary>
        public static void SetMtLink(IntPtr L)
        {
            //UITweener object type
            LuaDLL.lua_getglobal(L, "mtUITweener");
            LuaDLL.lua_getglobal(L, "mtpMonoBehaviour");
            // Pops mtpMonoBehaviour and makes it the metatable of mtUITweener, so a lookup missing
            // from the UITweener methods can continue through the MonoBehaviour chain.
            LuaDLL.lua_setmetatable(L, -2);
            //UITweener type
            LuaDLL.lua_newtable(L);
            LuaDLL.lua_pushstring(L, "UITweener");
            LuaDLL.lua_setfield(L, -2, "name");
            LuaDLL.lua_pushstdcallcfunction(L, LuaStatic.GameObjectGC);
            // The type table's __gc entry points at the shared LuaStatic.GameObjectGC.
            LuaDLL.lua_setfield(L, -2, "__gc");
            LuaDLL.lua_newtable(L);
            LuaDLL.lua_getglobal(L, "createcstable");
            // The stack holds mtUITweener, the type table, the new table and createcstable. Each
            // push shifts those down one slot, so pushing -4 three times copies mtUITweener, then
            // the type table, then the new table.
            LuaDLL.lua_pushvalue(L, -4);
            LuaDLL.lua_pushvalue(L, -4);
            LuaDLL.lua_pushvalue(L, -4);
            // Calls createcstable with those three arguments and no expected results.
            LuaDLL.lua_pcall(L, 3, 0, 0);
            // Pops the new table and sets it as the type table's metatable. setglobal then
            // publishes the type table as UITweener, and the final pop removes mtUITweener.
            LuaDLL.lua_setmetatable(L, -2);
            LuaDLL.lua_setglobal(L, "UITweener");
            LuaDLL.lua_pop(L, 1);
        }
    }
}
