/*
 * Exposes ECPateTextComponent to Lua as a table of C callbacks: the per-instance _isVisible flag,
 * plus the static delatPos, extraScale, gameCamera, uiCamera and hudRoot members, which are shared
 * by every component. Register must run first, because it builds the function table and stores it
 * in the globals mtECPateTextComponent and mtpECPateTextComponent. SetMtLink then reads those
 * globals, chains the table to the mtpMonoBehaviour metatable and publishes a class table named
 * ECPateTextComponent. Each callback returns how many values it left on the Lua stack for the
 * caller.
 */
namespace LuaInterface
{
    using System;
    using System.Collections.Generic;
    using UnityEngine;

    public class LuaECPateTextComponent
    {
        /// <summary>
        /// Holds the same dictionary instance as LuaStatic.objs, keyed by the address of a Lua
        /// userdata as a long; get_isnil looks up wrapped objects here.
        /// </summary>
        public static readonly Dictionary<long, object> objs = LuaStatic.objs;

        /// <summary>
        /// Instance getter: stack slot 1 is the Lua object (self). A missing or wrongly typed
        /// object yields null from the as-cast, which raises a Lua error with a traceback instead
        /// of returning a value.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int get__isVisible(IntPtr L)
        {
            ECPateTextComponent component = Funcs.GetObj(L, 1) as ECPateTextComponent;
            if (component == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            LuaDLL.lua_pushboolean(L, component._isVisible);
            return 1;
        }

        /// <summary>
        /// Instance setter: slot 1 is self and slot 2 the new value. Under Lua truthiness only nil
        /// and false read as false, so passing 0 sets _isVisible to true.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int set__isVisible(IntPtr L)
        {
            ECPateTextComponent component = Funcs.GetObj(L, 1) as ECPateTextComponent;
            if (component == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            component._isVisible = LuaDLL.lua_toboolean(L, 2);
            return 0;
        }

        /// <summary>
        /// Static getters and setters take no self, so their value argument sits in slot 1, not
        /// slot 2.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int get_delatPos(IntPtr L)
        {
            LuaStatic.WriteVector3ToLua(L, ECPateTextComponent.delatPos);
            return 1;
        }

        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int get_extraScale(IntPtr L)
        {
            LuaDLL.lua_pushnumber(L, (double) ECPateTextComponent.extraScale);
            return 1;
        }

        /// <summary>
        /// Pushes through addGameObject2Lua in both branches; the null branch passes an empty type
        /// name, and the other passes "Camera" to tag the pushed object.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int get_gameCamera(IntPtr L)
        {
            if (ECPateTextComponent.gameCamera == null)
            {
                LuaStatic.addGameObject2Lua(L, null, string.Empty);
                return 1;
            }
            LuaStatic.addGameObject2Lua(L, ECPateTextComponent.gameCamera, "Camera");
            return 1;
        }

        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int get_hudRoot(IntPtr L)
        {
            if (ECPateTextComponent.hudRoot == null)
            {
                LuaStatic.addGameObject2Lua(L, null, string.Empty);
                return 1;
            }
            LuaStatic.addGameObject2Lua(L, ECPateTextComponent.hudRoot, "Transform");
            return 1;
        }

        /// <summary>
        /// Answers true both when the userdata address has no entry in objs and when the stored
        /// entry compares equal to null; it pushes false only for a live entry.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int get_isnil(IntPtr L)
        {
            ECPateTextComponent component = null;
            object obj2;
            IntPtr ptr = LuaDLL.lua_touserdata(L, 1);
            if (objs.TryGetValue(ptr.ToInt64(), out obj2))
            {
                // A hard cast, so an entry of some other type throws InvalidCastException rather
                // than reporting nil.
                component = (ECPateTextComponent) obj2;
                LuaDLL.lua_pushboolean(L, component == null);
                return 1;
            }
            LuaDLL.lua_pushboolean(L, true);
            return 1;
        }

        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int get_uiCamera(IntPtr L)
        {
            if (ECPateTextComponent.uiCamera == null)
            {
                LuaStatic.addGameObject2Lua(L, null, string.Empty);
                return 1;
            }
            LuaStatic.addGameObject2Lua(L, ECPateTextComponent.uiCamera, "Camera");
            return 1;
        }

        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int set_delatPos(IntPtr L)
        {
            ECPateTextComponent.delatPos = LuaStatic.ReadVector3FromLua(L, 1);
            return 0;
        }

        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int set_extraScale(IntPtr L)
        {
            // lua_tonumber yields 0 for a value that is not a number or numeric string, so a bad
            // argument sets extraScale to 0 without raising an error. The double is then narrowed
            // to float.
            ECPateTextComponent.extraScale = (float) LuaDLL.lua_tonumber(L, 1);
            return 0;
        }

        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int set_gameCamera(IntPtr L)
        {
            // An explicit nil clears the static reference. Any other value goes through
            // Funcs.GetObj and a hard cast, so an object that is not a Camera throws
            // InvalidCastException.
            if (LuaDLL.lua_isnil(L, 1))
            {
                ECPateTextComponent.gameCamera = null;
                return 0;
            }
            ECPateTextComponent.gameCamera = (Camera) Funcs.GetObj(L, 1);
            return 0;
        }

        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int set_hudRoot(IntPtr L)
        {
            if (LuaDLL.lua_isnil(L, 1))
            {
                ECPateTextComponent.hudRoot = null;
                return 0;
            }
            ECPateTextComponent.hudRoot = (Transform) Funcs.GetObj(L, 1);
            return 0;
        }

        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int set_uiCamera(IntPtr L)
        {
            if (LuaDLL.lua_isnil(L, 1))
            {
                ECPateTextComponent.uiCamera = null;
                return 0;
            }
            ECPateTextComponent.uiCamera = (Camera) Funcs.GetObj(L, 1);
            return 0;
        }

        /// <summary>
        /// Leaves the Lua stack as it found it. Each push-then-setfield pair stores one callback in
        /// the new table at -2. unbind maps to LuaStatic.removeGameObjectFrameCache.
        /// </summary>
        public static void Register(IntPtr L)
        {
            LuaDLL.lua_newtable(L);
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(LuaECPateTextComponent.get__isVisible));
            LuaDLL.lua_setfield(L, -2, "get__isVisible");
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(LuaECPateTextComponent.set__isVisible));
            LuaDLL.lua_setfield(L, -2, "set__isVisible");
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(LuaECPateTextComponent.get_gameCamera));
            LuaDLL.lua_setfield(L, -2, "get_gameCamera");
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(LuaECPateTextComponent.set_gameCamera));
            LuaDLL.lua_setfield(L, -2, "set_gameCamera");
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(LuaECPateTextComponent.get_uiCamera));
            LuaDLL.lua_setfield(L, -2, "get_uiCamera");
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(LuaECPateTextComponent.set_uiCamera));
            LuaDLL.lua_setfield(L, -2, "set_uiCamera");
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(LuaECPateTextComponent.get_hudRoot));
            LuaDLL.lua_setfield(L, -2, "get_hudRoot");
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(LuaECPateTextComponent.set_hudRoot));
            LuaDLL.lua_setfield(L, -2, "set_hudRoot");
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(LuaECPateTextComponent.get_delatPos));
            LuaDLL.lua_setfield(L, -2, "get_delatPos");
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(LuaECPateTextComponent.set_delatPos));
            LuaDLL.lua_setfield(L, -2, "set_delatPos");
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(LuaECPateTextComponent.get_extraScale));
            LuaDLL.lua_setfield(L, -2, "get_extraScale");
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(LuaECPateTextComponent.set_extraScale));
            LuaDLL.lua_setfield(L, -2, "set_extraScale");
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(LuaECPateTextComponent.get_isnil));
            LuaDLL.lua_setfield(L, -2, "get_isnil");
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(LuaStatic.removeGameObjectFrameCache));
            LuaDLL.lua_setfield(L, -2, "unbind");
            // Publishes the table twice: once directly as mtECPateTextComponent, and once as the
            // __index of a new wrapper table published as mtpECPateTextComponent. The final pop
            // discards the original table.
            LuaDLL.lua_pushvalue(L, -1);
            LuaDLL.lua_setglobal(L, "mtECPateTextComponent");
            LuaDLL.lua_newtable(L);
            LuaDLL.lua_pushvalue(L, -2);
            LuaDLL.lua_setfield(L, -2, "__index");
            LuaDLL.lua_setglobal(L, "mtpECPateTextComponent");
            LuaDLL.lua_pop(L, 1);
        }

        /// <summary>
        /// Needs Register and the MonoBehaviour binding to have run already, since it reads
        /// mtECPateTextComponent and mtpMonoBehaviour. Setting mtpMonoBehaviour as the metatable
        /// makes lookups that miss this table fall through to it.
        /// </summary>
        public static void SetMtLink(IntPtr L)
        {
            LuaDLL.lua_getglobal(L, "mtECPateTextComponent");
            LuaDLL.lua_getglobal(L, "mtpMonoBehaviour");
            LuaDLL.lua_setmetatable(L, -2);
            // Builds the class table with its name and a __gc handler, LuaStatic.GameObjectGC,
            // plus a second empty table.
            LuaDLL.lua_newtable(L);
            LuaDLL.lua_pushstring(L, "ECPateTextComponent");
            LuaDLL.lua_setfield(L, -2, "name");
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(LuaStatic.GameObjectGC));
            LuaDLL.lua_setfield(L, -2, "__gc");
            LuaDLL.lua_newtable(L);
            LuaDLL.lua_getglobal(L, "createcstable");
            // Each pushvalue at -4 copies the next of the three earlier tables, because each push
            // shifts them down by one. The result is createcstable called with (method table,
            // class table, empty table).
            LuaDLL.lua_pushvalue(L, -4);
            LuaDLL.lua_pushvalue(L, -4);
            LuaDLL.lua_pushvalue(L, -4);
            LuaDLL.lua_pcall(L, 3, 0, 0);
            // After the call the empty table becomes the class table's metatable. The class table
            // is then stored as the global ECPateTextComponent, and the pop drops the method
            // table.
            LuaDLL.lua_setmetatable(L, -2);
            LuaDLL.lua_setglobal(L, "ECPateTextComponent");
            LuaDLL.lua_pop(L, 1);
        }
    }
}
