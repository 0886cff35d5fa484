/*
 * Lets Lua scripts create and use UnityEngine.AnimationClip objects through static functions with
 * the Lua C-function signature. Each instance function reads the clip from stack slot 1 through
 * Funcs.GetObj and raises a Lua error with a traceback when that slot holds no clip. It then
 * forwards the call or property access to Unity and returns the number of values it pushed.
 * Register builds the method table and publishes it as the globals mtAnimationClip and
 * mtpAnimationClip. SetMtLink runs after it: it chains that table to mtpMotion and publishes the
 * Lua-visible AnimationClip global.
 */
namespace LuaInterface
{
    using System;
    using System.Collections.Generic;
    using UnityEngine;

    public class LuaAnimationClip
    {
        /// <summary>
        /// Initialised from LuaStatic.objs, so it refers to the dictionary that field held when
        /// this class was initialised. get_isnil looks up wrapped objects in it, keyed by their
        /// userdata address.
        /// </summary>
        public static readonly Dictionary<long, object> objs = LuaStatic.objs;

        public LuaAnimationClip()
        {
        }

        /// <summary>
        /// Lua calls this as clip:AddEvent(evt), with the clip in slot 1 and an event or nil in
        /// slot 2. If slot 1 is not an AnimationClip, `as` yields null and the Lua error path runs.
        /// It returns 0 because nothing is pushed back.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int AddEvent(IntPtr L)
        {
            AnimationClip obj = Funcs.GetObj(L, 1) as AnimationClip;
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            AnimationEvent evt = null;
            // A nil slot 2 passes a null event to Unity. Any other value goes through a hard cast,
            // so a non-AnimationEvent throws InvalidCastException instead of yielding null.
            if (LuaDLL.lua_isnil(L, 2))
            {
                evt = null;
            }
            else
            {
                evt = (AnimationEvent) Funcs.GetObj(L, 2);
            }
            obj.AddEvent(evt);
            return 0;
        }

        /// <summary>
        /// Lua-callable constructor. It makes a new empty clip and hands it to addGameObject2Lua
        /// under the type name "AnimationClip". Returning 1 makes the top of the stack after that
        /// call the single result.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int AnimationClip(IntPtr L)
        {
            AnimationClip gameObj = new AnimationClip();
            LuaStatic.addGameObject2Lua(L, gameObj, "AnimationClip");
            return 1;
        }

        /// <summary>
        /// Clears the clip's curves through Unity and pushes no result.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int ClearCurves(IntPtr L)
        {
            AnimationClip obj = Funcs.GetObj(L, 1) as AnimationClip;
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            obj.ClearCurves();
            return 0;
        }

        /// <summary>
        /// Forwards to Unity's EnsureQuaternionContinuity on the clip and pushes no result.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int EnsureQuaternionContinuity(IntPtr L)
        {
            AnimationClip obj = Funcs.GetObj(L, 1) as AnimationClip;
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            obj.EnsureQuaternionContinuity();
            return 0;
        }

        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int get_frameRate(IntPtr L)
        {
            AnimationClip obj = Funcs.GetObj(L, 1) as AnimationClip;
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            // The float property is widened to double because lua_pushnumber takes a Lua number,
            // so the value is exact, e.g. 30f arrives as 30.
            LuaDLL.lua_pushnumber(L, (double) obj.frameRate);
            return 1;
        }

        /// <summary>
        /// Answers whether the Lua handle in slot 1 still refers to a live clip. It does not go
        /// through Funcs.GetObj, so it never raises the null-object error.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int get_isnil(IntPtr L)
        {
            IntPtr gameObjPtr = LuaDLL.lua_touserdata(L, 1);
            AnimationClip target = null;
            object o = null;
            // The userdata pointer, as a 64-bit integer, is the key into the shared dictionary. An
            // unknown handle counts as nil and pushes true.
            if (objs.TryGetValue(gameObjPtr.ToInt64(), out o))
            {
                target = (AnimationClip) o;
                // The cast makes `==` use UnityEngine.Object's operator, so a clip destroyed on
                // the Unity side reports true even though the dictionary still holds the C#
                // object.
                LuaDLL.lua_pushboolean(L, target == null);
            }
            else
            {
                LuaDLL.lua_pushboolean(L, true);
            }
            return 1;
        }

        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int get_length(IntPtr L)
        {
            AnimationClip obj = Funcs.GetObj(L, 1) as AnimationClip;
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            LuaDLL.lua_pushnumber(L, (double) obj.length);
            return 1;
        }

        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int get_localBounds(IntPtr L)
        {
            AnimationClip obj = Funcs.GetObj(L, 1) as AnimationClip;
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            // localBounds returns a copy of the Bounds struct, and boxing it for Lua copies it
            // again. Editing that Lua value does not change the clip until it is written back
            // through set_localBounds.
            LuaStatic.addGameObject2Lua(L, obj.localBounds, "Bounds");
            return 1;
        }

        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int get_wrapMode(IntPtr L)
        {
            AnimationClip obj = Funcs.GetObj(L, 1) as AnimationClip;
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            // The WrapMode enum crosses to Lua as its underlying integer. set_wrapMode casts it
            // back the same way.
            LuaDLL.lua_pushinteger(L, (int) obj.wrapMode);
            return 1;
        }

        /// <summary>
        /// Builds the method table T, whose keys are the Lua-visible names such as "get_length" and
        /// "AddEvent". Each pushstdcallcfunction/setfield pair pops the function into T at index
        /// -2. The "unbind" entry points at LuaStatic.removeGameObjectFrameCache. The stack is left
        /// as it was on entry.
        /// </summary>
        public static void Register(IntPtr L)
        {
            LuaDLL.lua_newtable(L);
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(LuaAnimationClip.get_frameRate));
            LuaDLL.lua_setfield(L, -2, "get_frameRate");
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(LuaAnimationClip.set_frameRate));
            LuaDLL.lua_setfield(L, -2, "set_frameRate");
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(LuaAnimationClip.get_length));
            LuaDLL.lua_setfield(L, -2, "get_length");
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(LuaAnimationClip.get_localBounds));
            LuaDLL.lua_setfield(L, -2, "get_localBounds");
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(LuaAnimationClip.set_localBounds));
            LuaDLL.lua_setfield(L, -2, "set_localBounds");
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(LuaAnimationClip.get_wrapMode));
            LuaDLL.lua_setfield(L, -2, "get_wrapMode");
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(LuaAnimationClip.set_wrapMode));
            LuaDLL.lua_setfield(L, -2, "set_wrapMode");
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(LuaAnimationClip.AddEvent));
            LuaDLL.lua_setfield(L, -2, "AddEvent");
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(LuaAnimationClip.ClearCurves));
            LuaDLL.lua_setfield(L, -2, "ClearCurves");
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(LuaAnimationClip.EnsureQuaternionContinuity));
            LuaDLL.lua_setfield(L, -2, "EnsureQuaternionContinuity");
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(LuaAnimationClip.SetCurve));
            LuaDLL.lua_setfield(L, -2, "SetCurve");
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(LuaAnimationClip.AnimationClip));
            LuaDLL.lua_setfield(L, -2, "AnimationClip");
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(LuaAnimationClip.get_isnil));
            LuaDLL.lua_setfield(L, -2, "get_isnil");
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(LuaStatic.removeGameObjectFrameCache));
            LuaDLL.lua_setfield(L, -2, "unbind");
            // Duplicates T so that setglobal can pop the copy into mtAnimationClip while T stays
            // on the stack for the next step.
            LuaDLL.lua_pushvalue(L, -1);
            LuaDLL.lua_setglobal(L, "mtAnimationClip");
            // Creates a proxy table P with P.__index = T. P becomes the global mtpAnimationClip,
            // and the final pop removes T.
            LuaDLL.lua_newtable(L);
            LuaDLL.lua_pushvalue(L, -2);
            LuaDLL.lua_setfield(L, -2, "__index");
            LuaDLL.lua_setglobal(L, "mtpAnimationClip");
            LuaDLL.lua_pop(L, 1);
        }

        /// <summary>
        /// Must run after Register, because it reads mtAnimationClip, and after mtpMotion exists.
        /// Setting mtpMotion as T's metatable lets keys missing from T be resolved through that
        /// table's __index.
        /// </summary>
        public static void SetMtLink(IntPtr L)
        {
            LuaDLL.lua_getglobal(L, "mtAnimationClip");
            LuaDLL.lua_getglobal(L, "mtpMotion");
            LuaDLL.lua_setmetatable(L, -2);
            // Creates the name table N, with name = "AnimationClip" and __gc =
            // LuaStatic.GameObjectGC. The stack is now [T, N].
            LuaDLL.lua_newtable(L);
            LuaDLL.lua_pushstring(L, "AnimationClip");
            LuaDLL.lua_setfield(L, -2, "name");
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(LuaStatic.GameObjectGC));
            LuaDLL.lua_setfield(L, -2, "__gc");
            // Pushes an empty table C and the createcstable function. Each pushvalue(-4) copies T,
            // then N, then C, giving createcstable(T, N, C) with three arguments and no results.
            // The stack returns to [T, N, C].
            LuaDLL.lua_newtable(L);
            LuaDLL.lua_getglobal(L, "createcstable");
            LuaDLL.lua_pushvalue(L, -4);
            LuaDLL.lua_pushvalue(L, -4);
            LuaDLL.lua_pushvalue(L, -4);
            LuaDLL.lua_pcall(L, 3, 0, 0);
            // Pops C as N's metatable, then pops N into the global AnimationClip. The last pop
            // removes T, balancing the stack.
            LuaDLL.lua_setmetatable(L, -2);
            LuaDLL.lua_setglobal(L, "AnimationClip");
            LuaDLL.lua_pop(L, 1);
        }

        /// <summary>
        /// Setter called as clip:set_frameRate(value), with the value in slot 2. It returns 0
        /// results.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int set_frameRate(IntPtr L)
        {
            AnimationClip obj = Funcs.GetObj(L, 1) as AnimationClip;
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            // The Lua double is narrowed to float, e.g. 29.97 becomes the nearest float.
            // lua_tonumber gives 0 for a value that is not a number and cannot be converted to
            // one.
            obj.frameRate = (float) LuaDLL.lua_tonumber(L, 2);
            return 0;
        }

        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int set_localBounds(IntPtr L)
        {
            AnimationClip obj = Funcs.GetObj(L, 1) as AnimationClip;
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            // A nil slot 2 assigns the default Bounds (zero center and zero extents). Otherwise
            // the boxed Bounds is unboxed, which throws if slot 2 wraps another type.
            if (LuaDLL.lua_isnil(L, 2))
            {
                obj.localBounds = new Bounds();
            }
            else
            {
                obj.localBounds = (Bounds) Funcs.GetObj(L, 2);
            }
            return 0;
        }

        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int set_wrapMode(IntPtr L)
        {
            AnimationClip obj = Funcs.GetObj(L, 1) as AnimationClip;
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            // lua_tointeger's result is cast straight to WrapMode without a range check. An
            // integer that matches no WrapMode member is still stored, because C# enum casts do
            // not validate.
            obj.wrapMode = (WrapMode) LuaDLL.lua_tointeger(L, 2);
            return 0;
        }

        /// <summary>
        /// Arguments are clip:SetCurve(relativePath, type, propertyName, curve). Slots 2 and 4 are
        /// read as strings. Slots 3 and 5 may be nil, which passes null to Unity, and otherwise are
        /// hard-cast to Type and AnimationCurve.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int SetCurve(IntPtr L)
        {
            AnimationClip obj = Funcs.GetObj(L, 1) as AnimationClip;
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            string relativePath = null;
            relativePath = LuaDLL.lua_tostring(L, 2);
            Type type = null;
            if (LuaDLL.lua_isnil(L, 3))
            {
                type = null;
            }
            else
            {
                type = (Type) Funcs.GetObj(L, 3);
            }
            string propertyName = null;
            propertyName = LuaDLL.lua_tostring(L, 4);
            AnimationCurve curve = null;
            if (LuaDLL.lua_isnil(L, 5))
            {
                curve = null;
            }
            else
            {
                curve = (AnimationCurve) Funcs.GetObj(L, 5);
            }
            obj.SetCurve(relativePath, type, propertyName, curve);
            return 0;
        }
    }
}
