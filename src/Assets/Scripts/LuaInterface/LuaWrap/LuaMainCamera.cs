/*
 * Exposes the static fields and methods of MainCamera to Lua. Because everything is static, no
 * callback takes a self argument. Getters push the current value and return 1, setters read the
 * new value from slot 1, and the methods read their arguments from slot 1 upward. Register builds
 * the method table mtMainCamera, including GetCameraParam and an unbind entry, plus the proxy
 * mtpMainCamera. SetMtLink then publishes the global MainCamera, and it needs Register to have run
 * first. No parent table is linked, so only keys stored in mtMainCamera resolve.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
namespace LuaInterface
{
    public class LuaMainCamera
    {
        public LuaMainCamera()
        {
        }
        /// <summary>
        /// Shares the dictionary instance of LuaStatic.objs.
        /// </summary>
        public static readonly Dictionary<long, object> objs = LuaStatic.objs;
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int get_s_controledCamera(IntPtr L)
        {
            // A null camera is handed over with an empty type name. A real one is tagged with
            // typeof(Camera).Name, "Camera", which is the field's declared type rather than the
            // object's runtime type.
            if(MainCamera.s_controledCamera == null)
                LuaStatic.addGameObject2Lua(L, null, string.Empty);
            else
                LuaStatic.addGameObject2Lua(L, MainCamera.s_controledCamera, typeof(Camera).Name);
            return 1;
        }
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int set_s_controledCamera(IntPtr L)
        {
            // Slot 1 holds the new value, not an object, because the field is static. Checking nil
            // first stores null directly instead of casting a lookup result.
            if(!LuaDLL.lua_isnil(L, 1))
                MainCamera.s_controledCamera = (Camera)Funcs.GetObj(L, 1);
            else
                MainCamera.s_controledCamera = null;
            return 0;
        }
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int get_automovemode(IntPtr L)
        {
            LuaDLL.lua_pushboolean(L, MainCamera.automovemode);
            return 1;
        }
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int set_automovemode(IntPtr L)
        {
            // lua_toboolean treats every value except nil and false as true, so
            // set_automovemode(0) turns the mode on and a call with no argument turns it off.
            MainCamera.automovemode = LuaDLL.lua_toboolean(L, 1);
            return 0;
        }
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int get_defaultXZdistance(IntPtr L)
        {
            LuaDLL.lua_pushnumber(L, MainCamera.defaultXZdistance);
            return 1;
        }
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int set_defaultXZdistance(IntPtr L)
        {
            // lua_tonumber reads a missing or non-numeric argument as 0, and the Lua double is
            // narrowed to float before it is stored.
            MainCamera.defaultXZdistance = (float)LuaDLL.lua_tonumber(L, 1);
            return 0;
        }
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int get_defaultYdistance(IntPtr L)
        {
            LuaDLL.lua_pushnumber(L, MainCamera.defaultYdistance);
            return 1;
        }
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int set_defaultYdistance(IntPtr L)
        {
            MainCamera.defaultYdistance = (float)LuaDLL.lua_tonumber(L, 1);
            return 0;
        }
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int get_host(IntPtr L)
        {
            // Same null handling as get_s_controledCamera, but a real value is tagged
            // "GameObject".
            if(MainCamera.host == null)
                LuaStatic.addGameObject2Lua(L, null, string.Empty);
            else
                LuaStatic.addGameObject2Lua(L, MainCamera.host, typeof(GameObject).Name);
            return 1;
        }
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int set_host(IntPtr L)
        {
            // Any value other than nil must be a bound GameObject for the cast to succeed.
            if(!LuaDLL.lua_isnil(L, 1))
                MainCamera.host = (GameObject)Funcs.GetObj(L, 1);
            else
                MainCamera.host = null;
            return 0;
        }
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int get_cgfollowmode(IntPtr L)
        {
            LuaDLL.lua_pushboolean(L, MainCamera.cgfollowmode);
            return 1;
        }
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int set_cgfollowmode(IntPtr L)
        {
            MainCamera.cgfollowmode = LuaDLL.lua_toboolean(L, 1);
            return 0;
        }
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int get_cameraTargetHeightOffset(IntPtr L)
        {
            LuaDLL.lua_pushnumber(L, MainCamera.cameraTargetHeightOffset);
            return 1;
        }
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int set_cameraTargetHeightOffset(IntPtr L)
        {
            // As with the distance setters, a missing argument stores an offset of 0.
            MainCamera.cameraTargetHeightOffset = (float)LuaDLL.lua_tonumber(L, 1);
            return 0;
        }
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int get_createcharacter(IntPtr L)
        {
            LuaDLL.lua_pushboolean(L, MainCamera.createcharacter);
            return 1;
        }
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int set_createcharacter(IntPtr L)
        {
            MainCamera.createcharacter = LuaDLL.lua_toboolean(L, 1);
            return 0;
        }
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int resetcamera(IntPtr L)
        {
            bool immediate = false;
            // With no argument this reads false, so resetcamera() passes immediate = false to
            // MainCamera.resetcamera.
            immediate = LuaDLL.lua_toboolean(L, 1);
            MainCamera.resetcamera(immediate);
            return 0;
        }
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int SetCameraParam(IntPtr L)
        {
            float _lerpSpeed = (float)0;
            float _distanceXZ = (float)0;
            float _height = (float)0;
            // The arguments are positional: SetCameraParam(5, 10, 3) passes a lerp speed of 5, an
            // XZ distance of 10 and a height of 3, and any omitted trailing argument arrives as 0.
            _lerpSpeed = (float)LuaDLL.lua_tonumber(L, 1);
            _distanceXZ = (float)LuaDLL.lua_tonumber(L, 2);
            _height = (float)LuaDLL.lua_tonumber(L, 3);
            MainCamera.SetCameraParam(_lerpSpeed, _distanceXZ, _height);
            return 0;
        }
        public static void Register(IntPtr L)
        {
            LuaDLL.lua_newtable(L);
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(get_s_controledCamera));
            LuaDLL.lua_setfield(L, -2, "get_s_controledCamera");
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(set_s_controledCamera));
            LuaDLL.lua_setfield(L, -2, "set_s_controledCamera");
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(get_automovemode));
            LuaDLL.lua_setfield(L, -2, "get_automovemode");
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(set_automovemode));
            LuaDLL.lua_setfield(L, -2, "set_automovemode");
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(get_defaultXZdistance));
            LuaDLL.lua_setfield(L, -2, "get_defaultXZdistance");
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(set_defaultXZdistance));
            LuaDLL.lua_setfield(L, -2, "set_defaultXZdistance");
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(get_defaultYdistance));
            LuaDLL.lua_setfield(L, -2, "get_defaultYdistance");
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(set_defaultYdistance));
            LuaDLL.lua_setfield(L, -2, "set_defaultYdistance");
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(get_host));
            LuaDLL.lua_setfield(L, -2, "get_host");
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(set_host));
            LuaDLL.lua_setfield(L, -2, "set_host");
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(get_cgfollowmode));
            LuaDLL.lua_setfield(L, -2, "get_cgfollowmode");
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(set_cgfollowmode));
            LuaDLL.lua_setfield(L, -2, "set_cgfollowmode");
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(get_cameraTargetHeightOffset));
            LuaDLL.lua_setfield(L, -2, "get_cameraTargetHeightOffset");
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(set_cameraTargetHeightOffset));
            LuaDLL.lua_setfield(L, -2, "set_cameraTargetHeightOffset");
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(get_createcharacter));
            LuaDLL.lua_setfield(L, -2, "get_createcharacter");
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(set_createcharacter));
            LuaDLL.lua_setfield(L, -2, "set_createcharacter");
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(resetcamera));
            LuaDLL.lua_setfield(L, -2, "resetcamera");
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(SetCameraParam));
            LuaDLL.lua_setfield(L, -2, "SetCameraParam");
            // LuaStatic.removeGameObjectFrameCache is exposed under the Lua name unbind, the same
            // entry each wrapper class in these files registers.
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(LuaStatic.removeGameObjectFrameCache));
            LuaDLL.lua_setfield(L, -2, "unbind");
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(GetCameraParam));
            LuaDLL.lua_setfield(L, -2, "GetCameraParam");
            // Copy the method table so setglobal consumes the copy and the original stays on the
            // stack to become __index of mtpMainCamera.
            LuaDLL.lua_pushvalue(L, -1);
            LuaDLL.lua_setglobal(L, "mtMainCamera");
            LuaDLL.lua_newtable(L);
            LuaDLL.lua_pushvalue(L, -2);
            LuaDLL.lua_setfield(L, -2, "__index");
            LuaDLL.lua_setglobal(L, "mtpMainCamera");
            // Pops the method table, leaving the stack as it was on entry.
            LuaDLL.lua_pop(L, 1);
        }
        public static void SetMtLink(IntPtr L)
        {
            // Unlike the LineRenderer and MainPostCamera wrappers, no parent metatable is attached
            // to mtMainCamera, so a key it lacks has no other table to fall back to.
            LuaDLL.lua_getglobal(L, "mtMainCamera");
            LuaDLL.lua_newtable(L);
            LuaDLL.lua_pushstring(L, "MainCamera");
            LuaDLL.lua_setfield(L, -2, "name");
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(LuaStatic.GameObjectGC));
            LuaDLL.lua_setfield(L, -2, "__gc");
            LuaDLL.lua_newtable(L);
            // The three pushvalue(-4) calls each reach back past the values already pushed, giving
            // createcstable mtMainCamera, the name/__gc table and the empty table in that order.
            LuaDLL.lua_getglobal(L, "createcstable");
            LuaDLL.lua_pushvalue(L, -4);
            LuaDLL.lua_pushvalue(L, -4);
            LuaDLL.lua_pushvalue(L, -4);
            LuaDLL.lua_pcall(L, 3, 0, 0);
            // The empty table becomes the metatable of the name/__gc table, which is stored as the
            // global MainCamera; the last pop removes mtMainCamera.
            LuaDLL.lua_setmetatable(L, -2);
            LuaDLL.lua_setglobal(L, "MainCamera");
            LuaDLL.lua_pop(L, 1);
        }
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int GetCameraParam(IntPtr L)
        {
            // This is the only callback in these classes wrapped in try/catch. An exception from
            // MainCamera.GetCameraParam becomes a Lua error carrying its ToString text through
            // traceback instead of leaving the callback as a C# exception.
            try{
                float _lerpSpeed = (float)0;
                float _distanceXZ = (float)0;
                float _height = (float)0;
                // The values come back through out parameters. They are pushed as lerp speed, XZ
                // distance and height, matching SetCameraParam's argument order, so Lua receives 3
                // results.
                MainCamera.GetCameraParam(out _lerpSpeed, out _distanceXZ, out _height);
                LuaDLL.lua_pushnumber(L, _lerpSpeed);
                LuaDLL.lua_pushnumber(L, _distanceXZ);
                LuaDLL.lua_pushnumber(L, _height);
                return 3;
            }
            catch(Exception e)
            {
                string msg = e.ToString();
                LuaStatic.traceback(L, msg);
                LuaDLL.lua_error(L);
                return 1;
            }
        }
    }
}
