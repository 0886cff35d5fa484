/*
 * Exposes Unity's RenderTexture to Lua as a set of static C functions. Each one reads its
 * arguments from the Lua stack, calls the matching RenderTexture member or static, and returns how
 * many values it left on the stack for Lua. Instance bindings expect the target object at stack
 * index 1 and any further arguments from index 2. They resolve the target through Funcs.GetObj and
 * raise a Lua error with a traceback when it is not a RenderTexture. Register gathers every
 * Lua-callable method into a table published as the global mtRenderTexture, and SetMtLink must run
 * afterwards to chain that table to mtpTexture and build the global RenderTexture table. Objects
 * going back to Lua pass through LuaStatic.addGameObject2Lua, and get_isnil checks liveness
 * against the shared objs dictionary.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace LuaInterface
{
    /// <summary>
    /// Holds no per-instance state. Every binding is a static function with the LuaCSFunction
    /// shape, so Lua can call it through the pointer pushed in Register.
    /// </summary>
    public class LuaRenderTexture
    {
        /// <summary>
        /// Refers to the same dictionary instance as LuaStatic.objs, so lookups here see every
        /// object registered anywhere through LuaStatic. get_isnil shows the keys are userdata
        /// addresses converted with ToInt64.
        /// </summary>
        public static readonly Dictionary<long, object> objs = LuaStatic.objs;

        public LuaRenderTexture() { }

        //*******Property

        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int get_width(IntPtr L)
        {
            // Argument 1 is the Lua-side object. The 'as' cast yields null both when GetObj finds
            // nothing and when it finds an object of another type, so both cases take the error
            // branch below.
            RenderTexture obj = Funcs.GetObj(L, 1) as RenderTexture;
            if (obj == null)
            {
                // Records a traceback tagged "nullobj call" before raising the error, so the Lua
                // side can see where a nil or wrong-typed receiver came from.
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                // Only reached if lua_error returns. It keeps the method's int contract, since
                // every path in C# must return a value.
                return 1;
            }
            // The width is pushed as a Lua integer, and the 1 returned below tells Lua that one
            // value was pushed.
            LuaDLL.lua_pushinteger(L, obj.width);
            return 1;   //返回这个变量到Lua
        }

        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int set_width(IntPtr L)
        {
            RenderTexture obj = Funcs.GetObj(L, 1) as RenderTexture;
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            // The new width is argument 2, after the receiver. It is read with lua_tointeger, and
            // in Lua that gives 0 for a value that is not a number.
            obj.width = (int)LuaDLL.lua_tointeger(L, 2);
            // A setter pushes nothing, so it reports zero results to Lua.
            return 0;
        }

        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int get_height(IntPtr L)
        {
            RenderTexture obj = Funcs.GetObj(L, 1) as RenderTexture;
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            // Same receiver check and single integer result as get_width, read from height.
            LuaDLL.lua_pushinteger(L, obj.height);
            return 1;   //返回这个变量到Lua
        }

        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int set_height(IntPtr L)
        {
            RenderTexture obj = Funcs.GetObj(L, 1) as RenderTexture;
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            // Argument 2 is read as an integer, exactly as in set_width.
            obj.height = (int)LuaDLL.lua_tointeger(L, 2);
            return 0;
        }

        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int get_depth(IntPtr L)
        {
            RenderTexture obj = Funcs.GetObj(L, 1) as RenderTexture;
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            // Depth-buffer bits are pushed as an integer, using the same receiver check as the
            // other getters.
            LuaDLL.lua_pushinteger(L, obj.depth);
            return 1;   //返回这个变量到Lua
        }

        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int set_depth(IntPtr L)
        {
            RenderTexture obj = Funcs.GetObj(L, 1) as RenderTexture;
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            // Unlike the neighbouring setters, this assignment has no explicit (int) cast. It
            // compiles only because lua_tointeger's return value converts to int implicitly.
            obj.depth = LuaDLL.lua_tointeger(L, 2);
            return 0;
        }

        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int get_isPowerOfTwo(IntPtr L)
        {
            RenderTexture obj = Funcs.GetObj(L, 1) as RenderTexture;
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            // Booleans go to Lua through lua_pushboolean, so Lua sees true or false rather than a
            // number.
            LuaDLL.lua_pushboolean(L, obj.isPowerOfTwo);
            return 1;   //返回这个变量到Lua
        }

        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int set_isPowerOfTwo(IntPtr L)
        {
            RenderTexture obj = Funcs.GetObj(L, 1) as RenderTexture;
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            // Follows Lua truthiness: only nil and false give false, so 0 or an empty string
            // passed from Lua sets the flag to true.
            obj.isPowerOfTwo = LuaDLL.lua_toboolean(L, 2);
            return 0;
        }

        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int get_sRGB(IntPtr L)
        {
            RenderTexture obj = Funcs.GetObj(L, 1) as RenderTexture;
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            // Read-only on this binding: no set_sRGB is defined or registered, so Lua can only
            // query it.
            LuaDLL.lua_pushboolean(L, obj.sRGB);
            return 1;   //返回这个变量到Lua
        }

        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int get_format(IntPtr L)
        {
            RenderTexture obj = Funcs.GetObj(L, 1) as RenderTexture;
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            // The enum travels as its underlying integer, and Lua code works with the numeric
            // format values.
            LuaDLL.lua_pushinteger(L, (Int32)obj.format);
            return 1;   //返回这个变量到Lua
        }

        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int set_format(IntPtr L)
        {
            RenderTexture obj = Funcs.GetObj(L, 1) as RenderTexture;
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            // The reverse of get_format: the integer from argument 2 is cast straight to
            // RenderTextureFormat with no range check, so the number Lua passes is the format
            // Unity receives.
            obj.format = (RenderTextureFormat)LuaDLL.lua_tointeger(L, 2);
            return 0;
        }

        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int get_useMipMap(IntPtr L)
        {
            RenderTexture obj = Funcs.GetObj(L, 1) as RenderTexture;
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            // Same boolean pattern as get_isPowerOfTwo.
            LuaDLL.lua_pushboolean(L, obj.useMipMap);
            return 1;   //返回这个变量到Lua
        }

        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int set_useMipMap(IntPtr L)
        {
            RenderTexture obj = Funcs.GetObj(L, 1) as RenderTexture;
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            // Lua truthiness applies, as in set_isPowerOfTwo.
            obj.useMipMap = LuaDLL.lua_toboolean(L, 2);
            return 0;
        }

        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int get_generateMips(IntPtr L)
        {
            RenderTexture obj = Funcs.GetObj(L, 1) as RenderTexture;
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            // Boolean getter, same shape as get_useMipMap.
            LuaDLL.lua_pushboolean(L, obj.generateMips);
            return 1;   //返回这个变量到Lua
        }

        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int set_generateMips(IntPtr L)
        {
            RenderTexture obj = Funcs.GetObj(L, 1) as RenderTexture;
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            // Argument 2 is converted with Lua truthiness.
            obj.generateMips = LuaDLL.lua_toboolean(L, 2);
            return 0;
        }

        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int get_isCubemap(IntPtr L)
        {
            RenderTexture obj = Funcs.GetObj(L, 1) as RenderTexture;
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            // Boolean getter for the cubemap flag.
            LuaDLL.lua_pushboolean(L, obj.isCubemap);
            return 1;   //返回这个变量到Lua
        }

        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int set_isCubemap(IntPtr L)
        {
            RenderTexture obj = Funcs.GetObj(L, 1) as RenderTexture;
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            // Argument 2 is converted with Lua truthiness before it is assigned.
            obj.isCubemap = LuaDLL.lua_toboolean(L, 2);
            return 0;
        }

        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int get_isVolume(IntPtr L)
        {
            RenderTexture obj = Funcs.GetObj(L, 1) as RenderTexture;
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            // Boolean getter for the volume flag.
            LuaDLL.lua_pushboolean(L, obj.isVolume);
            return 1;   //返回这个变量到Lua
        }

        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int set_isVolume(IntPtr L)
        {
            RenderTexture obj = Funcs.GetObj(L, 1) as RenderTexture;
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            // Argument 2 is converted with Lua truthiness before it is assigned.
            obj.isVolume = LuaDLL.lua_toboolean(L, 2);
            return 0;
        }

        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int get_volumeDepth(IntPtr L)
        {
            RenderTexture obj = Funcs.GetObj(L, 1) as RenderTexture;
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            // Integer getter, same pattern as get_width.
            LuaDLL.lua_pushinteger(L, obj.volumeDepth);
            return 1;   //返回这个变量到Lua
        }

        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int set_volumeDepth(IntPtr L)
        {
            RenderTexture obj = Funcs.GetObj(L, 1) as RenderTexture;
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            // Argument 2 is read as an integer, as in set_width.
            obj.volumeDepth = (int)LuaDLL.lua_tointeger(L, 2);
            return 0;
        }

        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int get_antiAliasing(IntPtr L)
        {
            RenderTexture obj = Funcs.GetObj(L, 1) as RenderTexture;
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            // Pushes the anti-aliasing sample count as an integer.
            LuaDLL.lua_pushinteger(L, obj.antiAliasing);
            return 1;   //返回这个变量到Lua
        }

        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int set_antiAliasing(IntPtr L)
        {
            RenderTexture obj = Funcs.GetObj(L, 1) as RenderTexture;
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            // Argument 2 is read as an integer, as in set_width.
            obj.antiAliasing = (int)LuaDLL.lua_tointeger(L, 2);
            return 0;
        }

        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int get_enableRandomWrite(IntPtr L)
        {
            RenderTexture obj = Funcs.GetObj(L, 1) as RenderTexture;
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            // Boolean getter for random-write access.
            LuaDLL.lua_pushboolean(L, obj.enableRandomWrite);
            return 1;   //返回这个变量到Lua
        }

        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int set_enableRandomWrite(IntPtr L)
        {
            RenderTexture obj = Funcs.GetObj(L, 1) as RenderTexture;
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            // Argument 2 is converted with Lua truthiness before it is assigned.
            obj.enableRandomWrite = LuaDLL.lua_toboolean(L, 2);
            return 0;
        }

        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int get_colorBuffer(IntPtr L)
        {
            RenderTexture obj = Funcs.GetObj(L, 1) as RenderTexture;
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            // The buffer is not pushed as a plain value. addGameObject2Lua hands it over tagged
            // with the type name "RenderBuffer", and there is no setter, so Lua can only read it.
            LuaStatic.addGameObject2Lua(L, obj.colorBuffer, "RenderBuffer");
            return 1;   //返回这个变量到Lua
        }

        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int get_depthBuffer(IntPtr L)
        {
            RenderTexture obj = Funcs.GetObj(L, 1) as RenderTexture;
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            // Same as get_colorBuffer but for the depth buffer, with the same "RenderBuffer" tag.
            LuaStatic.addGameObject2Lua(L, obj.depthBuffer, "RenderBuffer");
            return 1;   //返回这个变量到Lua
        }

        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int get_active(IntPtr L)
        {
            // This is a static property, so no receiver is read from the stack. The null case
            // still goes through addGameObject2Lua, with an empty type name, so exactly one value
            // is returned either way.
            if (UnityEngine.RenderTexture.active == null)
            {
                LuaStatic.addGameObject2Lua(L, null, string.Empty);
            }
            else
            {
                LuaStatic.addGameObject2Lua(L, UnityEngine.RenderTexture.active, "RenderTexture");
            }
            return 1;   //返回这个变量到Lua
        }

        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int set_active(IntPtr L)
        {
            // Static setter: the value is argument 1 because there is no receiver. A Lua nil
            // clears the active target.
            if (!LuaDLL.lua_isnil(L, 1))
            {
                // The cast is direct, not 'as', so a registered object that is not a RenderTexture
                // throws InvalidCastException instead of raising a Lua error.
                UnityEngine.RenderTexture.active = (UnityEngine.RenderTexture)Funcs.GetObj(L, 1);
            }
            else
            {
                UnityEngine.RenderTexture.active = null;
            }
            return 0;
        }

        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int get_enabled(IntPtr L)
        {
            // Static flag, so no receiver check is needed.
            LuaDLL.lua_pushboolean(L, UnityEngine.RenderTexture.enabled);
            return 1;   //返回这个变量到Lua
        }

        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int set_enabled(IntPtr L)
        {
            // Static setter: the value is argument 1 and is converted with Lua truthiness.
            UnityEngine.RenderTexture.enabled = LuaDLL.lua_toboolean(L, 1);
            return 0;
        }

        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int GetTemporary(IntPtr L)
        {
            System.Int32 arg0 = 0;
            arg0 = (System.Int32)LuaDLL.lua_tointeger(L, 1);

            System.Int32 arg1 = 0;
            arg1 = (System.Int32)LuaDLL.lua_tointeger(L, 2);

            System.Int32 arg2 = 0;
            arg2 = (System.Int32)LuaDLL.lua_tointeger(L, 3);

            UnityEngine.RenderTextureFormat arg3 = default(UnityEngine.RenderTextureFormat);
            arg3 = (UnityEngine.RenderTextureFormat)LuaDLL.lua_tointeger(L, 4);

            UnityEngine.RenderTextureReadWrite arg4 = default(UnityEngine.RenderTextureReadWrite);
            arg4 = (UnityEngine.RenderTextureReadWrite)LuaDLL.lua_tointeger(L, 5);

            System.Int32 arg5 = 0;
            arg5 = (System.Int32)LuaDLL.lua_tointeger(L, 6);

            UnityEngine.RenderTexture rt = UnityEngine.RenderTexture.GetTemporary(arg0, arg1, arg2, arg3, arg4, arg5);
            // The Lua type tag defaults to the runtime type name of the returned texture. An
            // optional argument 7 replaces it.
            string name = (rt != null) ? rt.GetType().Name : string.Empty;
            // lua_isstring is also true for numbers, so a number in this slot becomes the tag in
            // its string form.
            if (LuaDLL.lua_isstring(L, 7))
                name = LuaDLL.lua_tostring(L, 7);

            // A null result is still pushed through addGameObject2Lua with an empty name, so Lua
            // always receives exactly one value.
            if (rt == null)
            {
                LuaStatic.addGameObject2Lua(L, null, string.Empty);
            }
            else
            {
                LuaStatic.addGameObject2Lua(L, rt, name);
            }
            return 1;
        }

        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int GetTemporary_2(IntPtr L)
        {
            System.Int32 arg0 = 0;
            arg0 = (System.Int32)LuaDLL.lua_tointeger(L, 1);

            System.Int32 arg1 = 0;
            arg1 = (System.Int32)LuaDLL.lua_tointeger(L, 2);

            System.Int32 arg2 = 0;
            arg2 = (System.Int32)LuaDLL.lua_tointeger(L, 3);

            UnityEngine.RenderTextureFormat arg3 = default(UnityEngine.RenderTextureFormat);
            arg3 = (UnityEngine.RenderTextureFormat)LuaDLL.lua_tointeger(L, 4);

            UnityEngine.RenderTextureReadWrite arg4 = default(UnityEngine.RenderTextureReadWrite);
            arg4 = (UnityEngine.RenderTextureReadWrite)LuaDLL.lua_tointeger(L, 5);

            UnityEngine.RenderTexture rt = UnityEngine.RenderTexture.GetTemporary(arg0, arg1, arg2, arg3, arg4);
            string name = (rt != null) ? rt.GetType().Name : string.Empty;
            if (LuaDLL.lua_isstring(L, 6))
                name = LuaDLL.lua_tostring(L, 6);

            if (rt == null)
            {
                LuaStatic.addGameObject2Lua(L, null, string.Empty);
            }
            else
            {
                LuaStatic.addGameObject2Lua(L, rt, name);
            }
            return 1;
        }

        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int GetTemporary_3(IntPtr L)
        {
            System.Int32 arg0 = 0;
            arg0 = (System.Int32)LuaDLL.lua_tointeger(L, 1);

            System.Int32 arg1 = 0;
            arg1 = (System.Int32)LuaDLL.lua_tointeger(L, 2);

            System.Int32 arg2 = 0;
            arg2 = (System.Int32)LuaDLL.lua_tointeger(L, 3);

            UnityEngine.RenderTextureFormat arg3 = default(UnityEngine.RenderTextureFormat);
            arg3 = (UnityEngine.RenderTextureFormat)LuaDLL.lua_tointeger(L, 4);

            UnityEngine.RenderTexture rt = UnityEngine.RenderTexture.GetTemporary(arg0, arg1, arg2, arg3);
            string name = (rt != null) ? rt.GetType().Name : string.Empty;
            if (LuaDLL.lua_isstring(L, 5))
                name = LuaDLL.lua_tostring(L, 5);

            if (rt == null)
            {
                LuaStatic.addGameObject2Lua(L, null, string.Empty);
            }
            else
            {
                LuaStatic.addGameObject2Lua(L, rt, name);
            }
            return 1;
        }

        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int GetTemporary_4(IntPtr L)
        {
            System.Int32 arg0 = 0;
            arg0 = (System.Int32)LuaDLL.lua_tointeger(L, 1);

            System.Int32 arg1 = 0;
            arg1 = (System.Int32)LuaDLL.lua_tointeger(L, 2);

            System.Int32 arg2 = 0;
            arg2 = (System.Int32)LuaDLL.lua_tointeger(L, 3);

            UnityEngine.RenderTexture rt = UnityEngine.RenderTexture.GetTemporary(arg0, arg1, arg2);
            string name = (rt != null) ? rt.GetType().Name : string.Empty;
            if (LuaDLL.lua_isstring(L, 4))
                name = LuaDLL.lua_tostring(L, 4);

            if (rt == null)
            {
                LuaStatic.addGameObject2Lua(L, null, string.Empty);
            }
            else
            {
                LuaStatic.addGameObject2Lua(L, rt, name);
            }
            return 1;
        }

        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int GetTemporary_5(IntPtr L)
        {
            System.Int32 arg0 = 0;
            arg0 = (System.Int32)LuaDLL.lua_tointeger(L, 1);

            System.Int32 arg1 = 0;
            arg1 = (System.Int32)LuaDLL.lua_tointeger(L, 2);

            UnityEngine.RenderTexture rt = UnityEngine.RenderTexture.GetTemporary(arg0, arg1);
            string name = (rt != null) ? rt.GetType().Name : string.Empty;
            if (LuaDLL.lua_isstring(L, 3))
                name = LuaDLL.lua_tostring(L, 3);

            if (rt == null)
            {
                LuaStatic.addGameObject2Lua(L, null, string.Empty);
            }
            else
            {
                LuaStatic.addGameObject2Lua(L, rt, name);
            }
            return 1;
        }

        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int ReleaseTemporary(IntPtr L)
        {
            UnityEngine.RenderTexture arg0 = null;
            if (!LuaDLL.lua_isnil(L, 1))
            {
                // Direct cast: a non-RenderTexture object throws instead of raising a Lua error.
                arg0 = (UnityEngine.RenderTexture)Funcs.GetObj(L, 1);
            }
            else
            {
                arg0 = null;
            }
            UnityEngine.RenderTexture.ReleaseTemporary(arg0);
            return 0;
        }

        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int Create(IntPtr L)
        {
            RenderTexture obj = Funcs.GetObj(L, 1) as RenderTexture;
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }

            // Unity's result is pushed as a Lua boolean.
            System.Boolean ret = obj.Create();
            LuaDLL.lua_pushboolean(L, ret);
            return 1;
        }

        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int Release(IntPtr L)
        {
            RenderTexture obj = Funcs.GetObj(L, 1) as RenderTexture;
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            // Returns 0 because Release has no result to pass back.
            obj.Release();
            return 0;
        }

        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int IsCreated(IntPtr L)
        {
            RenderTexture obj = Funcs.GetObj(L, 1) as RenderTexture;
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }

            // Reports the result of IsCreated to Lua as a boolean.
            System.Boolean ret = obj.IsCreated();
            LuaDLL.lua_pushboolean(L, ret);
            return 1;
        }

        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int DiscardContents(IntPtr L)
        {
            RenderTexture obj = Funcs.GetObj(L, 1) as RenderTexture;
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }

            obj.DiscardContents();
            return 0;
        }

        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int DiscardContents_2(IntPtr L)
        {
            RenderTexture obj = Funcs.GetObj(L, 1) as RenderTexture;
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }

            System.Boolean arg0 = false;
            arg0 = LuaDLL.lua_toboolean(L, 2);

            System.Boolean arg1 = false;
            arg1 = LuaDLL.lua_toboolean(L, 3);

            obj.DiscardContents(arg0, arg1);
            return 0;
        }

        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int MarkRestoreExpected(IntPtr L)
        {
            RenderTexture obj = Funcs.GetObj(L, 1) as RenderTexture;
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }

            // Takes no arguments beyond the receiver and returns nothing to Lua.
            obj.MarkRestoreExpected();
            return 0;
        }

        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int SetGlobalShaderProperty(IntPtr L)
        {
            RenderTexture obj = Funcs.GetObj(L, 1) as RenderTexture;
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }

            System.String arg0 = null;
            // The shader property name is argument 2, read with lua_tostring.
            arg0 = LuaDLL.lua_tostring(L, 2);

            obj.SetGlobalShaderProperty(arg0);
            return 0;
        }

        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int GetTexelOffset(IntPtr L)
        {
            RenderTexture obj = Funcs.GetObj(L, 1) as RenderTexture;
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }

            UnityEngine.Vector2 ret = obj.GetTexelOffset();
            // The Vector2 is written by LuaStatic.WriteVector2ToLua, and the method declares one
            // result to Lua.
            LuaStatic.WriteVector2ToLua(L, ret);
            return 1;
        }

        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int SupportsStencil(IntPtr L)
        {
            RenderTexture arg0 = null;
            if (!LuaDLL.lua_isnil(L, 1))
            {
                arg0 = (UnityEngine.RenderTexture)Funcs.GetObj(L, 1);
            }
            else
            {
                arg0 = null;
            }

            System.Boolean ret = UnityEngine.RenderTexture.SupportsStencil(arg0);
            LuaDLL.lua_pushboolean(L, ret);
            return 1;
        }

        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int RenderTexture(IntPtr L)
        {
            System.Int32 arg0 = 0;
            arg0 = (System.Int32)LuaDLL.lua_tointeger(L, 1);

            System.Int32 arg1 = 0;
            arg1 = (System.Int32)LuaDLL.lua_tointeger(L, 2);

            System.Int32 arg2 = 0;
            arg2 = (System.Int32)LuaDLL.lua_tointeger(L, 3);

            UnityEngine.RenderTexture rt = new UnityEngine.RenderTexture(arg0, arg1, arg2);
            LuaStatic.addGameObject2Lua(L, rt, "RenderTexture");
            return 1;
        }

        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int get_isnil(IntPtr L)
        {
            // Argument 1 is taken as raw userdata, and its address converted to Int64 is the key
            // into objs.
            IntPtr p = LuaDLL.lua_touserdata(L, 1);
            RenderTexture obj = null;
            object o;
            if (objs.TryGetValue(p.ToInt64(), out o))
            {
                // The comparison below uses UnityEngine.Object's == operator, so a texture that
                // was destroyed on the Unity side also reports nil. A stored object of another
                // type makes the direct cast throw.
                obj = (UnityEngine.RenderTexture)o;
                LuaDLL.lua_pushboolean(L, obj == null);
            }
            else
            {
                // No entry for this userdata address counts as nil.
                LuaDLL.lua_pushboolean(L, true);
            }
            return 1;
        }

        /// <summary>
        /// Leaves the Lua stack as it found it. The function table is created, a copy is stored as
        /// the global mtRenderTexture, a second table whose __index points at it is stored as
        /// mtpRenderTexture, and the last pop removes the original.
        /// </summary>
        public static void Register(IntPtr L)
        {
            // Every lua_setfield(L, -2, ...) below stores the just-pushed function into this table
            // and pops it, so the table stays at the top between pairs.
            LuaDLL.lua_newtable(L);

            LuaDLL.lua_pushstdcallcfunction(L, get_width);
            LuaDLL.lua_setfield(L, -2, "get_width");

            LuaDLL.lua_pushstdcallcfunction(L, set_width);
            LuaDLL.lua_setfield(L, -2, "set_width");

            LuaDLL.lua_pushstdcallcfunction(L, get_height);
            LuaDLL.lua_setfield(L, -2, "get_height");

            LuaDLL.lua_pushstdcallcfunction(L, set_height);
            LuaDLL.lua_setfield(L, -2, "set_height");

            LuaDLL.lua_pushstdcallcfunction(L, get_depth);
            LuaDLL.lua_setfield(L, -2, "get_depth");

            LuaDLL.lua_pushstdcallcfunction(L, set_depth);
            LuaDLL.lua_setfield(L, -2, "set_depth");

            LuaDLL.lua_pushstdcallcfunction(L, get_isPowerOfTwo);
            LuaDLL.lua_setfield(L, -2, "get_isPowerOfTwo");

            LuaDLL.lua_pushstdcallcfunction(L, set_isPowerOfTwo);
            LuaDLL.lua_setfield(L, -2, "set_isPowerOfTwo");

            LuaDLL.lua_pushstdcallcfunction(L, get_sRGB);
            LuaDLL.lua_setfield(L, -2, "get_sRGB");

            LuaDLL.lua_pushstdcallcfunction(L, get_format);
            LuaDLL.lua_setfield(L, -2, "get_format");

            LuaDLL.lua_pushstdcallcfunction(L, set_format);
            LuaDLL.lua_setfield(L, -2, "set_format");

            LuaDLL.lua_pushstdcallcfunction(L, get_useMipMap);
            LuaDLL.lua_setfield(L, -2, "get_useMipMap");

            LuaDLL.lua_pushstdcallcfunction(L, set_useMipMap);
            LuaDLL.lua_setfield(L, -2, "set_useMipMap");

            LuaDLL.lua_pushstdcallcfunction(L, get_generateMips);
            LuaDLL.lua_setfield(L, -2, "get_generateMips");

            LuaDLL.lua_pushstdcallcfunction(L, set_generateMips);
            LuaDLL.lua_setfield(L, -2, "set_generateMips");

            LuaDLL.lua_pushstdcallcfunction(L, get_isCubemap);
            LuaDLL.lua_setfield(L, -2, "get_isCubemap");

            LuaDLL.lua_pushstdcallcfunction(L, set_isCubemap);
            LuaDLL.lua_setfield(L, -2, "set_isCubemap");

            LuaDLL.lua_pushstdcallcfunction(L, get_isVolume);
            LuaDLL.lua_setfield(L, -2, "get_isVolume");

            LuaDLL.lua_pushstdcallcfunction(L, set_isVolume);
            LuaDLL.lua_setfield(L, -2, "set_isVolume");

            LuaDLL.lua_pushstdcallcfunction(L, get_volumeDepth);
            LuaDLL.lua_setfield(L, -2, "get_volumeDepth");

            LuaDLL.lua_pushstdcallcfunction(L, set_volumeDepth);
            LuaDLL.lua_setfield(L, -2, "set_volumeDepth");

            LuaDLL.lua_pushstdcallcfunction(L, get_antiAliasing);
            LuaDLL.lua_setfield(L, -2, "get_antiAliasing");

            LuaDLL.lua_pushstdcallcfunction(L, set_antiAliasing);
            LuaDLL.lua_setfield(L, -2, "set_antiAliasing");

            LuaDLL.lua_pushstdcallcfunction(L, get_enableRandomWrite);
            LuaDLL.lua_setfield(L, -2, "get_enableRandomWrite");

            LuaDLL.lua_pushstdcallcfunction(L, set_enableRandomWrite);
            LuaDLL.lua_setfield(L, -2, "set_enableRandomWrite");

            LuaDLL.lua_pushstdcallcfunction(L, get_colorBuffer);
            LuaDLL.lua_setfield(L, -2, "get_colorBuffer");

            LuaDLL.lua_pushstdcallcfunction(L, get_depthBuffer);
            LuaDLL.lua_setfield(L, -2, "get_depthBuffer");

            LuaDLL.lua_pushstdcallcfunction(L, get_active);
            LuaDLL.lua_setfield(L, -2, "get_active");

            LuaDLL.lua_pushstdcallcfunction(L, set_active);
            LuaDLL.lua_setfield(L, -2, "set_active");

            LuaDLL.lua_pushstdcallcfunction(L, get_enabled);
            LuaDLL.lua_setfield(L, -2, "get_enabled");

            LuaDLL.lua_pushstdcallcfunction(L, set_enabled);
            LuaDLL.lua_setfield(L, -2, "set_enabled");

            LuaDLL.lua_pushstdcallcfunction(L, GetTemporary);
            LuaDLL.lua_setfield(L, -2, "GetTemporary");

            LuaDLL.lua_pushstdcallcfunction(L, GetTemporary_2);
            LuaDLL.lua_setfield(L, -2, "GetTemporary_2");

            LuaDLL.lua_pushstdcallcfunction(L, GetTemporary_3);
            LuaDLL.lua_setfield(L, -2, "GetTemporary_3");

            LuaDLL.lua_pushstdcallcfunction(L, GetTemporary_4);
            LuaDLL.lua_setfield(L, -2, "GetTemporary_4");

            LuaDLL.lua_pushstdcallcfunction(L, GetTemporary_5);
            LuaDLL.lua_setfield(L, -2, "GetTemporary_5");

            LuaDLL.lua_pushstdcallcfunction(L, ReleaseTemporary);
            LuaDLL.lua_setfield(L, -2, "ReleaseTemporary");

            LuaDLL.lua_pushstdcallcfunction(L, Create);
            LuaDLL.lua_setfield(L, -2, "Create");

            LuaDLL.lua_pushstdcallcfunction(L, Release);
            LuaDLL.lua_setfield(L, -2, "Release");

            LuaDLL.lua_pushstdcallcfunction(L, IsCreated);
            LuaDLL.lua_setfield(L, -2, "IsCreated");

            LuaDLL.lua_pushstdcallcfunction(L, DiscardContents);
            LuaDLL.lua_setfield(L, -2, "DiscardContents");

            LuaDLL.lua_pushstdcallcfunction(L, DiscardContents_2);
            LuaDLL.lua_setfield(L, -2, "DiscardContents_2");

            LuaDLL.lua_pushstdcallcfunction(L, MarkRestoreExpected);
            LuaDLL.lua_setfield(L, -2, "MarkRestoreExpected");

            LuaDLL.lua_pushstdcallcfunction(L, SetGlobalShaderProperty);
            LuaDLL.lua_setfield(L, -2, "SetGlobalShaderProperty");

            LuaDLL.lua_pushstdcallcfunction(L, GetTexelOffset);
            LuaDLL.lua_setfield(L, -2, "GetTexelOffset");

            LuaDLL.lua_pushstdcallcfunction(L, SupportsStencil);
            LuaDLL.lua_setfield(L, -2, "SupportsStencil");

            LuaDLL.lua_pushstdcallcfunction(L, RenderTexture);
            LuaDLL.lua_setfield(L, -2, "RenderTexture");

            LuaDLL.lua_pushstdcallcfunction(L, get_isnil);
            LuaDLL.lua_setfield(L, -2, "get_isnil");

            // "unbind" is the only entry backed by a shared LuaStatic function rather than one
            // defined in this class.
            LuaDLL.lua_pushstdcallcfunction(L, LuaStatic.removeGameObjectFrameCache);
            LuaDLL.lua_setfield(L, -2, "unbind");

            // The table is duplicated because lua_setglobal pops its value, and the table is still
            // needed below as the __index target.
            LuaDLL.lua_pushvalue(L, -1);
            LuaDLL.lua_setglobal(L, "mtRenderTexture");

            // The stack is now [functions, new table]. Index -2 is the function table, which
            // becomes this table's __index.
            LuaDLL.lua_newtable(L);
            LuaDLL.lua_pushvalue(L, -2);
            LuaDLL.lua_setfield(L, -2, "__index");
            LuaDLL.lua_setglobal(L, "mtpRenderTexture");

            // Removes the function table pushed at the start. The global mtRenderTexture still
            // refers to it.
            LuaDLL.lua_pop(L, 1);
        }

        /// <summary>
        /// Has to run after Register, because it reads the mtRenderTexture global. mtpTexture must
        /// also already exist, or the function table gets no metatable, since a nil from
        /// lua_getglobal is set as no metatable.
        /// </summary>
        public static void SetMtLink(IntPtr L)
        {
            LuaDLL.lua_getglobal(L, "mtRenderTexture");
            LuaDLL.lua_getglobal(L, "mtpTexture");
            // Pops mtpTexture and makes it the metatable of mtRenderTexture. A key missing from
            // this table is then looked up through mtpTexture's __index, which is how inherited
            // members are found.
            LuaDLL.lua_setmetatable(L, -2);

            // Starts the table that becomes the global RenderTexture. Its "name" and "__gc" fields
            // are filled next.
            LuaDLL.lua_newtable(L);

            LuaDLL.lua_pushstring(L, "RenderTexture");
            LuaDLL.lua_setfield(L, -2, "name");

            LuaDLL.lua_pushstdcallcfunction(L, LuaStatic.GameObjectGC);
            LuaDLL.lua_setfield(L, -2, "__gc");

            LuaDLL.lua_newtable(L);
            // The stack is [mtRenderTexture, new table, third table, createcstable]. Each
            // pushvalue(L, -4) copies the next of those three tables, because every push shifts
            // the indices by one.
            LuaDLL.lua_getglobal(L, "createcstable");
            LuaDLL.lua_pushvalue(L, -4);
            LuaDLL.lua_pushvalue(L, -4);
            LuaDLL.lua_pushvalue(L, -4);
            // createcstable receives mtRenderTexture, the named table and the third table as its
            // three arguments. Zero results are requested, so a successful call leaves only those
            // three tables.
            LuaDLL.lua_pcall(L, 3, 0, 0);

            // Pops the third table and sets it as the metatable of the named table below it.
            LuaDLL.lua_setmetatable(L, -2);
            // Publishes the named table, with __gc set to LuaStatic.GameObjectGC, as the global
            // RenderTexture.
            LuaDLL.lua_setglobal(L, "RenderTexture");

            // Pops mtRenderTexture, leaving the stack as it was before the call.
            LuaDLL.lua_pop(L, 1);
        }


    }
}
