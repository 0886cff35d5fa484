/*
 * Exposes the instance fields of a MainPostCamera component to Lua: a shader, a camera and two
 * integer masks, each with a getter and a setter. Every callback first checks that slot 1 is a
 * MainPostCamera and raises a Lua error with a traceback if it is not. Object fields leave through
 * LuaStatic.addGameObject2Lua with a type tag and come in through Funcs.GetObj, with an explicit
 * nil check. Register builds mtMainPostCamera and the proxy mtpMainPostCamera. SetMtLink chains to
 * mtpMonoBehaviour and publishes the global MainPostCamera, so it must follow this Register and
 * MonoBehaviour's.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
namespace LuaInterface
{
    public class LuaMainPostCamera
    {
        public LuaMainPostCamera()
        {
        }
        /// <summary>
        /// The same dictionary instance as LuaStatic.objs, which get_isnil searches by userdata
        /// address.
        /// </summary>
        public static readonly Dictionary<long, object> objs = LuaStatic.objs;
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int get_postShader(IntPtr L)
        {
            // The as-cast yields null both when nothing is bound at slot 1 and when the bound
            // object has another type, and either case raises "nullobj call".
            MainPostCamera obj = Funcs.GetObj(L, 1) as MainPostCamera;
            if(obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            // A null shader is pushed with an empty type name. A real one is tagged "Shader".
            if(obj.postShader == null)
                LuaStatic.addGameObject2Lua(L, null, string.Empty);
            else
                LuaStatic.addGameObject2Lua(L, obj.postShader, typeof(Shader).Name);
            return 1;
        }
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int set_postShader(IntPtr L)
        {
            MainPostCamera obj = Funcs.GetObj(L, 1) as MainPostCamera;
            if(obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            // nil clears the field. Any other value must be a bound Shader, or the cast fails.
            if(!LuaDLL.lua_isnil(L, 2))
                obj.postShader = (Shader)Funcs.GetObj(L, 2);
            else
                obj.postShader = null;
            return 0;
        }
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int get_PostCullMask(IntPtr L)
        {
            MainPostCamera obj = Funcs.GetObj(L, 1) as MainPostCamera;
            if(obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            // The mask is passed across as a plain Lua integer, with no conversion in either
            // direction.
            LuaDLL.lua_pushinteger(L, obj.PostCullMask);
            return 1;
        }
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int set_PostCullMask(IntPtr L)
        {
            MainPostCamera obj = Funcs.GetObj(L, 1) as MainPostCamera;
            if(obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            // lua_tointeger reads a missing or non-numeric argument as 0, so calling the setter
            // without a value clears the mask.
            obj.PostCullMask = LuaDLL.lua_tointeger(L, 2);
            return 0;
        }
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int get_CullMask(IntPtr L)
        {
            MainPostCamera obj = Funcs.GetObj(L, 1) as MainPostCamera;
            if(obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            LuaDLL.lua_pushinteger(L, obj.CullMask);
            return 1;
        }
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int set_CullMask(IntPtr L)
        {
            MainPostCamera obj = Funcs.GetObj(L, 1) as MainPostCamera;
            if(obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            obj.CullMask = LuaDLL.lua_tointeger(L, 2);
            return 0;
        }
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int get_postCam(IntPtr L)
        {
            MainPostCamera obj = Funcs.GetObj(L, 1) as MainPostCamera;
            if(obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            // Same pattern as get_postShader, but a real camera is tagged "Camera".
            if(obj.postCam == null)
                LuaStatic.addGameObject2Lua(L, null, string.Empty);
            else
                LuaStatic.addGameObject2Lua(L, obj.postCam, typeof(Camera).Name);
            return 1;
        }
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int set_postCam(IntPtr L)
        {
            MainPostCamera obj = Funcs.GetObj(L, 1) as MainPostCamera;
            if(obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            if(!LuaDLL.lua_isnil(L, 2))
                obj.postCam = (Camera)Funcs.GetObj(L, 2);
            else
                obj.postCam = null;
            return 0;
        }
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int get_isnil(IntPtr L)
        {
            // Never raises an error. It returns true when the userdata has no entry in the shared
            // dictionary or the entry casts to a MainPostCamera that compares equal to null, and
            // false otherwise.
            IntPtr p = LuaDLL.lua_touserdata(L, 1);
            MainPostCamera obj = null;
            object o = null;
            if (objs.TryGetValue(p.ToInt64(), out o))
            {
                obj = (MainPostCamera)o;
                LuaDLL.lua_pushboolean(L, obj == null? true : false);
                return 1;
            }
            LuaDLL.lua_pushboolean(L, true);
            return 1;
        }
        public static void Register(IntPtr L)
        {
            LuaDLL.lua_newtable(L);
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(get_postShader));
            LuaDLL.lua_setfield(L, -2, "get_postShader");
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(set_postShader));
            LuaDLL.lua_setfield(L, -2, "set_postShader");
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(get_PostCullMask));
            LuaDLL.lua_setfield(L, -2, "get_PostCullMask");
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(set_PostCullMask));
            LuaDLL.lua_setfield(L, -2, "set_PostCullMask");
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(get_CullMask));
            LuaDLL.lua_setfield(L, -2, "get_CullMask");
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(set_CullMask));
            LuaDLL.lua_setfield(L, -2, "set_CullMask");
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(get_postCam));
            LuaDLL.lua_setfield(L, -2, "get_postCam");
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(set_postCam));
            LuaDLL.lua_setfield(L, -2, "set_postCam");
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(get_isnil));
            LuaDLL.lua_setfield(L, -2, "get_isnil");
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(LuaStatic.removeGameObjectFrameCache));
            LuaDLL.lua_setfield(L, -2, "unbind");
            // Copy the method table so setglobal consumes the copy while the original stays on the
            // stack for the __index link.
            LuaDLL.lua_pushvalue(L, -1);
            LuaDLL.lua_setglobal(L, "mtMainPostCamera");
            // mtpMainPostCamera holds only __index = mtMainPostCamera, so any table that uses it
            // as a metatable falls through to these callbacks.
            LuaDLL.lua_newtable(L);
            LuaDLL.lua_pushvalue(L, -2);
            LuaDLL.lua_setfield(L, -2, "__index");
            LuaDLL.lua_setglobal(L, "mtpMainPostCamera");
            LuaDLL.lua_pop(L, 1);
        }
        public static void SetMtLink(IntPtr L)
        {
            LuaDLL.lua_getglobal(L, "mtMainPostCamera");
            // mtpMonoBehaviour becomes the metatable of mtMainPostCamera, so keys missing here
            // resolve through MonoBehaviour's method table; if that global is still nil, no link
            // is made.
            LuaDLL.lua_getglobal(L, "mtpMonoBehaviour");
            LuaDLL.lua_setmetatable(L, -2);
            LuaDLL.lua_newtable(L);
            LuaDLL.lua_pushstring(L, "MainPostCamera");
            LuaDLL.lua_setfield(L, -2, "name");
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(LuaStatic.GameObjectGC));
            LuaDLL.lua_setfield(L, -2, "__gc");
            LuaDLL.lua_newtable(L);
            // Each pushvalue(-4) reaches three slots back as the stack grows, so createcstable
            // receives mtMainPostCamera, the name/__gc table and the empty table, and pcall pops
            // the function and arguments.
            LuaDLL.lua_getglobal(L, "createcstable");
            LuaDLL.lua_pushvalue(L, -4);
            LuaDLL.lua_pushvalue(L, -4);
            LuaDLL.lua_pushvalue(L, -4);
            LuaDLL.lua_pcall(L, 3, 0, 0);
            // The empty table becomes the metatable of the name/__gc table, which is stored as the
            // global MainPostCamera; the pop then removes mtMainPostCamera and leaves the stack as
            // it was on entry.
            LuaDLL.lua_setmetatable(L, -2);
            LuaDLL.lua_setglobal(L, "MainPostCamera");
            LuaDLL.lua_pop(L, 1);
        }
    }
}
