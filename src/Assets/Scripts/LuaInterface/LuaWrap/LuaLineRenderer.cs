/*
 * Exposes a Unity LineRenderer to Lua through static callbacks with the Lua C-function signature.
 * Each instance callback takes its target from stack slot 1 through Funcs.GetObj and raises a Lua
 * error with a traceback when that is not a live LineRenderer. Otherwise it converts the remaining
 * slots, calls the Unity member and returns how many results it pushed. Register stores the
 * callbacks in the global method table mtLineRenderer and builds mtpLineRenderer, whose __index
 * points at it. SetMtLink then chains mtLineRenderer to mtpRenderer and publishes the global
 * LineRenderer, so it must run after both this Register and Renderer's.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
namespace LuaInterface
{
    public class LuaLineRenderer
    {
        public LuaLineRenderer()
        {
        }
        /// <summary>
        /// The same dictionary instance as LuaStatic.objs, not a copy; get_isnil looks entries up
        /// in it by userdata address.
        /// </summary>
        public static readonly Dictionary<long, object> objs = LuaStatic.objs;
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int get_useWorldSpace(IntPtr L)
        {
            // The as-cast gives null when nothing is bound or the bound object has another type,
            // and Unity's overloaded == also counts a destroyed LineRenderer as null, so all three
            // cases reach the error.
            LineRenderer obj = Funcs.GetObj(L, 1) as LineRenderer;
            if(obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            LuaDLL.lua_pushboolean(L, obj.useWorldSpace);
            return 1;
        }
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int set_useWorldSpace(IntPtr L)
        {
            LineRenderer obj = Funcs.GetObj(L, 1) as LineRenderer;
            if(obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            // Lua truth rules apply: only nil and false read as false, so passing 0 from Lua turns
            // world space on.
            obj.useWorldSpace = LuaDLL.lua_toboolean(L, 2);
            return 0;
        }
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int SetWidth(IntPtr L)
        {
            LineRenderer obj = Funcs.GetObj(L, 1) as LineRenderer;
            if(obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            float start = (float)0;
            float end = (float)0;
            // lua_tonumber reads a missing or non-numeric argument as 0, so SetWidth(2) makes a
            // line that narrows from width 2 at the start to 0 at the end.
            start = (float)LuaDLL.lua_tonumber(L, 2);
            end = (float)LuaDLL.lua_tonumber(L, 3);
            obj.SetWidth(start, end);
            return 0;
        }
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int SetColors(IntPtr L)
        {
            LineRenderer obj = Funcs.GetObj(L, 1) as LineRenderer;
            if(obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            Color start = default(Color);
            start = default(Color);
            // An explicit nil becomes new Color(), all four channels 0 and so transparent black,
            // instead of going through the unboxing cast.
            if(!LuaDLL.lua_isnil(L, 2))
                start = (Color)Funcs.GetObj(L, 2);
            else
                start = new Color();
            Color end = default(Color);
            end = default(Color);
            if(!LuaDLL.lua_isnil(L, 3))
                end = (Color)Funcs.GetObj(L, 3);
            else
                end = new Color();
            obj.SetColors(start, end);
            return 0;
        }
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int SetVertexCount(IntPtr L)
        {
            LineRenderer obj = Funcs.GetObj(L, 1) as LineRenderer;
            if(obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            int count = 0;
            count = LuaDLL.lua_tointeger(L, 2);
            // Unity numbers positions from 0, so after SetVertexCount(3) the indices SetPosition
            // can use are 0, 1 and 2.
            obj.SetVertexCount(count);
            return 0;
        }
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int SetPosition(IntPtr L)
        {
            LineRenderer obj = Funcs.GetObj(L, 1) as LineRenderer;
            if(obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            int index = 0;
            Vector3 position = default(Vector3);
            position = default(Vector3);
            index = LuaDLL.lua_tointeger(L, 2);
            position = LuaStatic.ReadVector3FromLua(L, 3);
            obj.SetPosition(index, position);
            return 0;
        }
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int get_isnil(IntPtr L)
        {
            // Never raises an error. It reports true when the userdata has no registry entry, when
            // the entry is null or when Unity treats the LineRenderer as destroyed, and false only
            // for a live one.
            IntPtr p = LuaDLL.lua_touserdata(L, 1);
            LineRenderer obj = null;
            object o = null;
            if (objs.TryGetValue(p.ToInt64(), out o))
            {
                obj = (LineRenderer)o;
                LuaDLL.lua_pushboolean(L, obj == null? true : false);
                return 1;
            }
            LuaDLL.lua_pushboolean(L, true);
            return 1;
        }
        public static void Register(IntPtr L)
        {
            LuaDLL.lua_newtable(L);
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(get_useWorldSpace));
            LuaDLL.lua_setfield(L, -2, "get_useWorldSpace");
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(set_useWorldSpace));
            LuaDLL.lua_setfield(L, -2, "set_useWorldSpace");
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(SetWidth));
            LuaDLL.lua_setfield(L, -2, "SetWidth");
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(SetColors));
            LuaDLL.lua_setfield(L, -2, "SetColors");
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(SetVertexCount));
            LuaDLL.lua_setfield(L, -2, "SetVertexCount");
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(SetPosition));
            LuaDLL.lua_setfield(L, -2, "SetPosition");
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(get_isnil));
            LuaDLL.lua_setfield(L, -2, "get_isnil");
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(LuaStatic.removeGameObjectFrameCache));
            LuaDLL.lua_setfield(L, -2, "unbind");
            // Copy the method table so setglobal consumes the copy and the original stays on the
            // stack for the __index link below.
            LuaDLL.lua_pushvalue(L, -1);
            LuaDLL.lua_setglobal(L, "mtLineRenderer");
            // mtpLineRenderer only holds __index = mtLineRenderer. Set as another table's
            // metatable, it makes missing keys fall through to these callbacks, as SetMtLink does
            // here with mtpRenderer.
            LuaDLL.lua_newtable(L);
            LuaDLL.lua_pushvalue(L, -2);
            LuaDLL.lua_setfield(L, -2, "__index");
            LuaDLL.lua_setglobal(L, "mtpLineRenderer");
            LuaDLL.lua_pop(L, 1);
        }
        public static void SetMtLink(IntPtr L)
        {
            LuaDLL.lua_getglobal(L, "mtLineRenderer");
            // mtpRenderer becomes the metatable of mtLineRenderer, so keys missing here resolve in
            // Renderer's callbacks; if that global is still nil, no link is made.
            LuaDLL.lua_getglobal(L, "mtpRenderer");
            LuaDLL.lua_setmetatable(L, -2);
            LuaDLL.lua_newtable(L);
            LuaDLL.lua_pushstring(L, "LineRenderer");
            LuaDLL.lua_setfield(L, -2, "name");
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(LuaStatic.GameObjectGC));
            LuaDLL.lua_setfield(L, -2, "__gc");
            LuaDLL.lua_newtable(L);
            // Each pushvalue(-4) reaches three slots back as the stack grows, so createcstable
            // receives mtLineRenderer, the name/__gc table and the empty table; pcall pops the
            // function and its arguments.
            LuaDLL.lua_getglobal(L, "createcstable");
            LuaDLL.lua_pushvalue(L, -4);
            LuaDLL.lua_pushvalue(L, -4);
            LuaDLL.lua_pushvalue(L, -4);
            LuaDLL.lua_pcall(L, 3, 0, 0);
            // The empty table becomes the metatable of the name/__gc table, which is published as
            // the global LineRenderer; the final pop removes mtLineRenderer and leaves the stack
            // as it was on entry.
            LuaDLL.lua_setmetatable(L, -2);
            LuaDLL.lua_setglobal(L, "LineRenderer");
            LuaDLL.lua_pop(L, 1);
        }
    }
}
