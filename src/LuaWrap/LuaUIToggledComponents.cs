/*
 * Exposes the Unity UIToggledComponents component to Lua through a table of static callbacks.
 * Register builds the method table and a prototype table whose __index points to it, and publishes
 * both as globals. SetMtLink must run afterwards because it reads those globals: it chains the
 * method table to mtpMonoBehaviour and builds the Lua-side class table through createcstable.
 */
using System;
using System.Collections.Generic;
using LuaInterface;
using UnityEngine;

namespace LuaInterface
{
    public class LuaUIToggledComponents
    {
        public static readonly System.Collections.Generic.Dictionary<long, object> objs = LuaStatic.objs;

        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        public static int Toggle(IntPtr L)
        {
            UIToggledComponents o = Funcs.GetObj(L, 1) as UIToggledComponents;
            // A missing object, or one of another type, raises a Lua error carrying a traceback.
            if(o == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            
            o.Toggle();
            return 0;
        }

        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        public static int get_isnil(IntPtr L)
        {
            IntPtr ptr = LuaDLL.lua_touserdata(L, 1);
            UIToggledComponents obj = null;
            object _obj = null;
            // The userdata address is looked up in the shared objs registry. An unregistered
            // pointer reports true, and a registered entry reports whether the stored object
            // compares equal to null.
            if(objs.TryGetValue(ptr.ToInt64(), out _obj))
            {
                obj = (UIToggledComponents)_obj;
                LuaDLL.lua_pushboolean(L, obj == null);
            }
            else
            {
                LuaDLL.lua_pushboolean(L, true);
            }
            return 1;
        }

        public static void Register(IntPtr L)
        {
            LuaDLL.lua_newtable(L);
            LuaDLL.lua_pushstdcallcfunction(L, Toggle);
            LuaDLL.lua_setfield(L, -2, "Toggle");
            LuaDLL.lua_pushstdcallcfunction(L, get_isnil);
            LuaDLL.lua_setfield(L, -2, "get_isnil");
            LuaDLL.lua_pushstdcallcfunction(L, LuaStatic.removeGameObjectFrameCache);
            LuaDLL.lua_setfield(L, -2, "unbind");
            // A copy of the method table stays on the stack to become the __index of the prototype
            // built next, and the pop at the end removes the original.
            LuaDLL.lua_pushvalue(L, -1);
            LuaDLL.lua_setglobal(L, "mtUIToggledComponents");

            LuaDLL.lua_newtable(L);
            LuaDLL.lua_pushvalue(L, -2);
            LuaDLL.lua_setfield(L, -2, "__index");
            LuaDLL.lua_setglobal(L, "mtpUIToggledComponents");
            LuaDLL.lua_pop(L, 1);
        }

        public static void SetMtLink(IntPtr L)
        {
            LuaDLL.lua_getglobal(L, "mtUIToggledComponents");
            LuaDLL.lua_getglobal(L, "mtpMonoBehaviour");
            LuaDLL.lua_setmetatable(L, -2);

            LuaDLL.lua_newtable(L);
            LuaDLL.lua_pushstring(L, "UIToggledComponents");
            LuaDLL.lua_setfield(L, -2, "name");
            LuaDLL.lua_pushstdcallcfunction(L, LuaStatic.GameObjectGC);
            LuaDLL.lua_setfield(L, -2, "__gc");
            LuaDLL.lua_newtable(L);
            // The stack now holds the method table, the name/__gc table and an empty table, and
            // the three pushes copy them in that order as createcstable's arguments.
            LuaDLL.lua_getglobal(L, "createcstable");
            LuaDLL.lua_pushvalue(L,-4);
            LuaDLL.lua_pushvalue(L,-4);
            LuaDLL.lua_pushvalue(L,-4);
            LuaDLL.lua_pcall(L, 3, 0, 0);
            // The third table becomes the metatable of the name/__gc table, which is then
            // published as UIToggledComponents.
            LuaDLL.lua_setmetatable(L, -2);
            LuaDLL.lua_setglobal(L, "UIToggledComponents");
            LuaDLL.lua_pop(L,1);
        }
    }
}
