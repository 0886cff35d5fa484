/*
 * Gives Lua scripts read and write access to a UIDragCamera's draggableCamera field through a
 * get_/set_ pair of static C functions, plus get_isnil, each taking the component's userdata as
 * argument 1. Register publishes these functions as the method table mtUIDragCamera and its
 * __index proxy mtpUIDragCamera. SetMtLink, which must run afterwards, chains that method table to
 * mtpMonoBehaviour and publishes the global UIDragCamera table.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace LuaInterface
{
    public class LuaUIDragCamera
    {
        /// <summary>
        /// This shares the dictionary instance of LuaStatic.objs, keyed by userdata address as a
        /// long.
        /// </summary>
        public static readonly Dictionary<long, object> objs = LuaStatic.objs;
        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        public static int get_draggableCamera(IntPtr L)
        {
            UIDragCamera obj = Funcs.GetObj(L, 1) as UIDragCamera;
            // A null component raises a Lua error carrying a traceback rather than returning nil.
            if (null == obj)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            // A null field reaches Lua with an empty type name; otherwise it is pushed tagged as
            // UIDraggableCamera, and either way one value is returned.
            if (null == obj.draggableCamera)
            {
                LuaStatic.addGameObject2Lua(L, null, string.Empty);
            }
            else
            {
                LuaStatic.addGameObject2Lua(L, obj.draggableCamera, "UIDraggableCamera");
            }
            return 1;
        }

        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        public static int set_draggableCamera(IntPtr L)
        {
            UIDragCamera obj = Funcs.GetObj(L, 1) as UIDragCamera;
            if (null == obj)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            // A nil argument clears the field; any other value must resolve to a
            // UIDraggableCamera, or the direct cast throws.
            if (!LuaDLL.lua_isnil(L, 2))
            {
                obj.draggableCamera = (UIDraggableCamera)Funcs.GetObj(L, 2);
            }
            else
            {
                obj.draggableCamera = null;
            }
            return 0;
        }

        /// <summary>
        /// 检测object是否为空
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        public static int get_isnil(IntPtr L)
        {
            // Looks the userdata address up in objs and pushes true for an unknown address or for
            // a stored null, without ever raising.
            IntPtr p = LuaDLL.lua_touserdata(L, 1);
            UIDragCamera obj = null;
            object o = null;
            if (objs.TryGetValue(p.ToInt64(), out o))
            {
                obj = (UIDragCamera)o;
                LuaDLL.lua_pushboolean(L, null == obj);
            }
            else
            {
                LuaDLL.lua_pushboolean(L, true);
            }
            return 1;
        }


        /// <summary>
        /// Leaves the stack as it found it: a copy of the method table and the proxy are each
        /// consumed by setglobal, and the last pop removes the original.
        /// </summary>
        public static void Register(IntPtr L)
        {
            LuaDLL.lua_newtable(L);
            LuaDLL.lua_pushstdcallcfunction(L, get_draggableCamera);
            LuaDLL.lua_setfield(L, -2, "get_draggableCamera");
            LuaDLL.lua_pushstdcallcfunction(L, set_draggableCamera);
            LuaDLL.lua_setfield(L, -2, "set_draggableCamera");
            LuaDLL.lua_pushstdcallcfunction(L, get_isnil);
            LuaDLL.lua_setfield(L, -2, "get_isnil");
            LuaDLL.lua_pushstdcallcfunction(L, LuaStatic.removeGameObjectFrameCache);
            LuaDLL.lua_setfield(L, -2, "unbind");
            LuaDLL.lua_pushvalue(L, -1);
            LuaDLL.lua_setglobal(L, "mtUIDragCamera");
            LuaDLL.lua_newtable(L);
            LuaDLL.lua_pushvalue(L, -2);
            LuaDLL.lua_setfield(L, -2, "__index");
            LuaDLL.lua_setglobal(L, "mtpUIDragCamera");
            LuaDLL.lua_pop(L, 1);
        }

        /// <summary>
        /// Requires mtUIDragCamera from Register; the three -4 copies pass the method table, the
        /// named table and the empty table to createcstable, whose filled table then becomes the
        /// named table's metatable before that table is stored as the global UIDragCamera.
        /// </summary>
        public static void SetMtLink(IntPtr L)
        {
            LuaDLL.lua_getglobal(L, "mtUIDragCamera");
            LuaDLL.lua_getglobal(L, "mtpMonoBehaviour");
            LuaDLL.lua_setmetatable(L, -2);
            LuaDLL.lua_newtable(L);
            LuaDLL.lua_pushstring(L, "UIDragCamera");
            LuaDLL.lua_setfield(L, -2, "name");
            LuaDLL.lua_pushstdcallcfunction(L, LuaStatic.GameObjectGC);
            LuaDLL.lua_setfield(L, -2, "__gc");
            LuaDLL.lua_newtable(L);
            LuaDLL.lua_getglobal(L, "createcstable");
            LuaDLL.lua_pushvalue(L, -4);
            LuaDLL.lua_pushvalue(L, -4);
            LuaDLL.lua_pushvalue(L, -4);
            LuaDLL.lua_pcall(L, 3, 0, 0);
            LuaDLL.lua_setmetatable(L, -2);
            LuaDLL.lua_setglobal(L, "UIDragCamera");
            LuaDLL.lua_pop(L, 1);
        }
    }
}
