/*
 * Gives Lua read-only access to UnityEngine.AnimationInfo values, namely the clip and the weight.
 * Register publishes the getter table as mtAnimationInfo and a proxy as mtpAnimationInfo.
 * SetMtLink, which needs Register to have run, parents that table to mtpValueType and publishes
 * the AnimationInfo global. Unlike the other wrappers, the getters here do not raise a Lua error
 * for a bad slot 1.
 */
namespace LuaInterface
{
    using System;
    using System.Collections.Generic;
    using UnityEngine;

    public class LuaAnimationInfo
    {
        public static readonly Dictionary<long, object> objs = LuaStatic.objs;

        public LuaAnimationInfo()
        {
        }

        /// <summary>
        /// Pushes the info's clip, or a null push with an empty type name when the clip is null or
        /// destroyed.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int get_clip(IntPtr L)
        {
            // AnimationInfo is unboxed with a hard cast. A null slot 1 throws
            // NullReferenceException, and a different type throws InvalidCastException.
            AnimationInfo obj = (AnimationInfo) Funcs.GetObj(L, 1);
            if (obj.clip == null)
            {
                LuaStatic.addGameObject2Lua(L, null, string.Empty);
            }
            else
            {
                LuaStatic.addGameObject2Lua(L, obj.clip, "AnimationClip");
            }
            return 1;
        }

        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int get_weight(IntPtr L)
        {
            // Same unboxing as get_clip. The float weight is widened to double for Lua.
            AnimationInfo obj = (AnimationInfo) Funcs.GetObj(L, 1);
            LuaDLL.lua_pushnumber(L, (double) obj.weight);
            return 1;
        }

        public static void Register(IntPtr L)
        {
            LuaDLL.lua_newtable(L);
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(LuaAnimationInfo.get_clip));
            LuaDLL.lua_setfield(L, -2, "get_clip");
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(LuaAnimationInfo.get_weight));
            LuaDLL.lua_setfield(L, -2, "get_weight");
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(LuaStatic.removeGameObjectFrameCache));
            LuaDLL.lua_setfield(L, -2, "unbind");
            LuaDLL.lua_pushvalue(L, -1);
            LuaDLL.lua_setglobal(L, "mtAnimationInfo");
            LuaDLL.lua_newtable(L);
            LuaDLL.lua_pushvalue(L, -2);
            LuaDLL.lua_setfield(L, -2, "__index");
            LuaDLL.lua_setglobal(L, "mtpAnimationInfo");
            LuaDLL.lua_pop(L, 1);
        }

        /// <summary>
        /// Uses mtpValueType as the metatable of mtAnimationInfo, so keys missing from this table
        /// are resolved through it. It then creates the AnimationInfo global through createcstable,
        /// in the same stack sequence as the other wrappers.
        /// </summary>
        public static void SetMtLink(IntPtr L)
        {
            LuaDLL.lua_getglobal(L, "mtAnimationInfo");
            LuaDLL.lua_getglobal(L, "mtpValueType");
            LuaDLL.lua_setmetatable(L, -2);
            LuaDLL.lua_newtable(L);
            LuaDLL.lua_pushstring(L, "AnimationInfo");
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
            LuaDLL.lua_setglobal(L, "AnimationInfo");
            LuaDLL.lua_pop(L, 1);
        }
    }
}
