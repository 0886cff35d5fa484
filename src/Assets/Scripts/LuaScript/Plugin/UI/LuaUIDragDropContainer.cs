/*
 * Lets Lua scripts read and replace the reparentTarget Transform of a UIDragDropContainer through
 * static C functions that take the component's userdata as argument 1, plus a get_isnil check.
 * Register stores the method table as the global mtUIDragDropContainer and as the __index of
 * mtpUIDragDropContainer. SetMtLink, called after Register, chains that method table to
 * mtpMonoBehaviour and publishes the global UIDragDropContainer table.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace LuaInterface
{
    public class LuaUIDragDropContainer
    {
        /// <summary>
        /// This refers to the same dictionary object as LuaStatic.objs, whose keys are userdata
        /// addresses as longs.
        /// </summary>
        public static readonly Dictionary<long, object> objs = LuaStatic.objs;
        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        public static int get_reparentTarget(IntPtr L)
        {
            UIDragDropContainer obj = Funcs.GetObj(L, 1) as UIDragDropContainer;
            // When argument 1 does not resolve to a container, a traceback-annotated Lua error is
            // raised.
            if (null == obj)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            // Exactly one value is pushed: a null target goes over with an empty type name, and a
            // live one is tagged Transform.
            if (null == obj.reparentTarget)
            {
                LuaStatic.addGameObject2Lua(L, null, string.Empty);
            }
            else
            {
                LuaStatic.addGameObject2Lua(L, obj.reparentTarget, "Transform");
            }
            return 1;
        }

        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        public static int set_reparentTarget(IntPtr L)
        {
            UIDragDropContainer obj = Funcs.GetObj(L, 1) as UIDragDropContainer;
            if (null == obj)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            // Passing nil clears reparentTarget; anything else has to resolve to a Transform,
            // since the direct cast throws otherwise.
            if (!LuaDLL.lua_isnil(L, 2))
            {
                obj.reparentTarget = (Transform)Funcs.GetObj(L, 2);
            }
            else
            {
                obj.reparentTarget = null;
            }
            return 0;
        }

        /// <summary>
        /// 检测object是否为空
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        public static int get_isnil(IntPtr L)
        {
            // Never raises: an address absent from objs, or one mapped to null, both push true.
            IntPtr p = LuaDLL.lua_touserdata(L, 1);
            UIDragDropContainer obj = null;
            object o = null;
            if (objs.TryGetValue(p.ToInt64(), out o))
            {
                obj = (UIDragDropContainer)o;
                LuaDLL.lua_pushboolean(L, null == obj);
            }
            else
            {
                LuaDLL.lua_pushboolean(L, true);
            }
            return 1;
        }


        /// <summary>
        /// Method functions go into a new table that is published twice, directly as
        /// mtUIDragDropContainer and as the __index of a new proxy mtpUIDragDropContainer; the
        /// final pop restores the stack.
        /// </summary>
        public static void Register(IntPtr L)
        {
            LuaDLL.lua_newtable(L);
            LuaDLL.lua_pushstdcallcfunction(L, get_reparentTarget);
            LuaDLL.lua_setfield(L, -2, "get_reparentTarget");
            LuaDLL.lua_pushstdcallcfunction(L, set_reparentTarget);
            LuaDLL.lua_setfield(L, -2, "set_reparentTarget");
            LuaDLL.lua_pushstdcallcfunction(L, get_isnil);
            LuaDLL.lua_setfield(L, -2, "get_isnil");
            // Scripts call LuaStatic.removeGameObjectFrameCache by the name unbind.
            LuaDLL.lua_pushstdcallcfunction(L, LuaStatic.removeGameObjectFrameCache);
            LuaDLL.lua_setfield(L, -2, "unbind");
            LuaDLL.lua_pushvalue(L, -1);
            LuaDLL.lua_setglobal(L, "mtUIDragDropContainer");
            LuaDLL.lua_newtable(L);
            LuaDLL.lua_pushvalue(L, -2);
            LuaDLL.lua_setfield(L, -2, "__index");
            LuaDLL.lua_setglobal(L, "mtpUIDragDropContainer");
            LuaDLL.lua_pop(L, 1);
        }

        public static void SetMtLink(IntPtr L)
        {
            // Depends on Register having run and on mtpMonoBehaviour already being a global;
            // setmetatable gives the method table mtpMonoBehaviour as its metatable.
            LuaDLL.lua_getglobal(L, "mtUIDragDropContainer");
            LuaDLL.lua_getglobal(L, "mtpMonoBehaviour");
            LuaDLL.lua_setmetatable(L, -2);
            LuaDLL.lua_newtable(L);
            LuaDLL.lua_pushstring(L, "UIDragDropContainer");
            LuaDLL.lua_setfield(L, -2, "name");
            LuaDLL.lua_pushstdcallcfunction(L, LuaStatic.GameObjectGC);
            LuaDLL.lua_setfield(L, -2, "__gc");
            LuaDLL.lua_newtable(L);
            // createcstable is called with the method table, the table holding name and __gc, and
            // the empty table, each copied from -4; once it returns, the empty table becomes the
            // named table's metatable and the named table is stored as UIDragDropContainer.
            LuaDLL.lua_getglobal(L, "createcstable");
            LuaDLL.lua_pushvalue(L, -4);
            LuaDLL.lua_pushvalue(L, -4);
            LuaDLL.lua_pushvalue(L, -4);
            LuaDLL.lua_pcall(L, 3, 0, 0);
            LuaDLL.lua_setmetatable(L, -2);
            LuaDLL.lua_setglobal(L, "UIDragDropContainer");
            LuaDLL.lua_pop(L, 1);
        }
    }
}
