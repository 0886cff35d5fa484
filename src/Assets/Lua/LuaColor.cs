/*
 * Exposes the UnityEngine.Color struct to Lua: static getters push Unity's named colors, instance
 * callbacks read argument 1 as a Color and get or set its channels, and the Color callback builds
 * new colors from numbers or from another wrapped color. Because Color is a value type, each
 * setter changes an unboxed copy and then stores it back into objs under the userdata's address,
 * and that write-back is how the change reaches later calls. Register publishes the method table
 * as mtColor and mtpColor. SetMtLink then chains it to mtpValueType and creates the global Color
 * table, so it must run after Register and after the ValueType binding.
 */
using UnityEngine;
using LuaInterface;
using System.Collections.Generic;

namespace LuaInterface
{
    public class LuaColor {

        /// <summary>
        /// Same dictionary instance as LuaStatic.objs; Color and the setters key it by the userdata
        /// address of argument 1, converted to a long.
        /// </summary>
        public static readonly System.Collections.Generic.Dictionary<long, object> objs = LuaStatic.objs;


        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        public static int get_black(System.IntPtr L)
        {
            // Each named-color getter ignores its arguments and hands a newly boxed copy of the
            // Unity constant to addGameObject2Lua, so changing the result in Lua never alters the
            // constant.
            LuaStatic.addGameObject2Lua(L, UnityEngine.Color.black, "Color");
            return 1;
        }

        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        public static int get_blue(System.IntPtr L)
        {
            LuaStatic.addGameObject2Lua(L, UnityEngine.Color.blue, "Color");
            return 1;
        }

        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        public static int get_clear(System.IntPtr L)
        {
            LuaStatic.addGameObject2Lua(L, UnityEngine.Color.clear, "Color");
            return 1;
        }

        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        public static int get_cyan(System.IntPtr L)
        {
            LuaStatic.addGameObject2Lua(L, UnityEngine.Color.cyan, "Color");
            return 1;
        }

        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        public static int get_gray(System.IntPtr L)
        {
            LuaStatic.addGameObject2Lua(L, UnityEngine.Color.gray, "Color");
            return 1;
        }

        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        public static int get_green(System.IntPtr L)
        {
            LuaStatic.addGameObject2Lua(L, UnityEngine.Color.green, "Color");
            return 1;
        }

        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        public static int get_grey(System.IntPtr L)
        {
            // Unity defines both gray and grey with the same value, and both spellings are
            // exposed.
            LuaStatic.addGameObject2Lua(L, UnityEngine.Color.grey, "Color");
            return 1;
        }

        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        public static int get_magenta(System.IntPtr L)
        {
            LuaStatic.addGameObject2Lua(L, UnityEngine.Color.magenta, "Color");
            return 1;
        }

        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        public static int get_red(System.IntPtr L)
        {
            LuaStatic.addGameObject2Lua(L, UnityEngine.Color.red, "Color");
            return 1;
        }

        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        public static int get_white(System.IntPtr L)
        {
            LuaStatic.addGameObject2Lua(L, UnityEngine.Color.white, "Color");
            return 1;
        }

        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        public static int get_yellow(System.IntPtr L)
        {
            LuaStatic.addGameObject2Lua(L, UnityEngine.Color.yellow, "Color");
            return 1;
        }

        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        public static int get_a(System.IntPtr L)
        {
            // Unboxing copies the struct, so so2 is independent of the stored value; argument 1
            // must resolve to a boxed Color, otherwise the cast throws.
            UnityEngine.Color so2 = (UnityEngine.Color)Funcs.GetObj(L, 1);
            LuaDLL.lua_pushnumber(L, so2.a);
            return 1;
        }

        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        public static int set_a(System.IntPtr L)
        {
            UnityEngine.Color so2 = (UnityEngine.Color)Funcs.GetObj(L, 1);
            // This changes only the local copy; without the store into objs below, Lua would keep
            // seeing the old alpha. A non-numeric argument 2 reads as 0 through lua_tonumber and
            // sets the channel to 0.
            so2.a = (float)LuaDLL.lua_tonumber(L, 2);
            System.IntPtr ptr = LuaDLL.lua_touserdata(L, 1);
            // Overwrites the entry for this userdata's address with the modified copy; set_r,
            // set_g and set_b use the same write-back.
            objs[ptr.ToInt64()] = so2;
            return 0;
        }

        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        public static int get_r(System.IntPtr L)
        {
            UnityEngine.Color so2 = (UnityEngine.Color)Funcs.GetObj(L, 1);
            LuaDLL.lua_pushnumber(L, so2.r);
            return 1;
        }

        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        public static int set_r(System.IntPtr L)
        {
            UnityEngine.Color so2 = (UnityEngine.Color)Funcs.GetObj(L, 1);
            // Same copy-then-write-back sequence as set_a, for the red channel.
            so2.r = (float)LuaDLL.lua_tonumber(L, 2);
            System.IntPtr ptr = LuaDLL.lua_touserdata(L, 1);
            objs[ptr.ToInt64()] = so2;
            return 0;
        }

        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        public static int get_g(System.IntPtr L)
        {
            UnityEngine.Color so2 = (UnityEngine.Color)Funcs.GetObj(L, 1);
            LuaDLL.lua_pushnumber(L, so2.g);
            return 1;
        }

        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        public static int set_g(System.IntPtr L)
        {
            UnityEngine.Color so2 = (UnityEngine.Color)Funcs.GetObj(L, 1);
            so2.g = (float)LuaDLL.lua_tonumber(L, 2);
            System.IntPtr ptr = LuaDLL.lua_touserdata(L, 1);
            objs[ptr.ToInt64()] = so2;
            return 0;
        }

        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        public static int get_b(System.IntPtr L)
        {
            UnityEngine.Color so2 = (UnityEngine.Color)Funcs.GetObj(L, 1);
            LuaDLL.lua_pushnumber(L, so2.b);
            return 1;
        }

        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        public static int set_b(System.IntPtr L)
        {
            UnityEngine.Color so2 = (UnityEngine.Color)Funcs.GetObj(L, 1);
            so2.b = (float)LuaDLL.lua_tonumber(L, 2);
            System.IntPtr ptr = LuaDLL.lua_touserdata(L, 1);
            objs[ptr.ToInt64()] = so2;
            return 0;
        }

        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        public static int get_gamma(System.IntPtr L)
        {
            UnityEngine.Color so2 = (UnityEngine.Color)Funcs.GetObj(L, 1);
            // gamma and linear produce new converted colors that are pushed as separate Color
            // values; the source entry in objs is left unchanged.
            LuaStatic.addGameObject2Lua(L, so2.gamma, "Color");
            return 1;
        }

        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        public static int get_grayscale(System.IntPtr L)
        {
            UnityEngine.Color so2 = (UnityEngine.Color)Funcs.GetObj(L, 1);
            // grayscale is a single float, so it is returned as a plain Lua number rather than as
            // a wrapped Color.
            LuaDLL.lua_pushnumber(L, so2.grayscale);
            return 1;
        }

        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        public static int get_linear(System.IntPtr L)
        {
            UnityEngine.Color so2 = (UnityEngine.Color)Funcs.GetObj(L, 1);
            LuaStatic.addGameObject2Lua(L, so2.linear, "Color");
            return 1;
        }

        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        public static int ToString(System.IntPtr L)
        {
            UnityEngine.Color so2 = (UnityEngine.Color)Funcs.GetObj(L, 1);
            string ret = so2.ToString();
            LuaDLL.lua_pushstring(L, ret);

            System.IntPtr ptr = LuaDLL.lua_touserdata(L, 1);
            objs[ptr.ToInt64()] = so2;
            return 1;
        }

        public static void Register(System.IntPtr L)
        {
            // Same table-building sequence as LuaCollider.Register, except that the Color
            // constructor callback is also stored in the method table under "Color".
            LuaDLL.lua_newtable(L);
            LuaDLL.lua_pushstdcallcfunction(L, get_black);
            LuaDLL.lua_setfield(L, -2, "get_black");
            LuaDLL.lua_pushstdcallcfunction(L, get_blue);
            LuaDLL.lua_setfield(L, -2, "get_blue");
            LuaDLL.lua_pushstdcallcfunction(L, get_clear);
            LuaDLL.lua_setfield(L, -2, "get_clear");
            LuaDLL.lua_pushstdcallcfunction(L, get_cyan);
            LuaDLL.lua_setfield(L, -2, "get_cyan");
            LuaDLL.lua_pushstdcallcfunction(L, get_gray);
            LuaDLL.lua_setfield(L, -2, "get_gray");
            LuaDLL.lua_pushstdcallcfunction(L, get_green);
            LuaDLL.lua_setfield(L, -2, "get_green");
            LuaDLL.lua_pushstdcallcfunction(L, get_grey);
            LuaDLL.lua_setfield(L, -2, "get_grey");
            LuaDLL.lua_pushstdcallcfunction(L, get_magenta);
            LuaDLL.lua_setfield(L, -2, "get_magenta");
            LuaDLL.lua_pushstdcallcfunction(L, get_red);
            LuaDLL.lua_setfield(L, -2, "get_red");
            LuaDLL.lua_pushstdcallcfunction(L, get_white);
            LuaDLL.lua_setfield(L, -2, "get_white");
            LuaDLL.lua_pushstdcallcfunction(L, get_yellow);
            LuaDLL.lua_setfield(L, -2, "get_yellow");
            LuaDLL.lua_pushstdcallcfunction(L, get_a);
            LuaDLL.lua_setfield(L, -2, "get_a");
            LuaDLL.lua_pushstdcallcfunction(L, set_a);
            LuaDLL.lua_setfield(L, -2, "set_a");
            LuaDLL.lua_pushstdcallcfunction(L, get_r);
            LuaDLL.lua_setfield(L, -2, "get_r");
            LuaDLL.lua_pushstdcallcfunction(L, set_r);
            LuaDLL.lua_setfield(L, -2, "set_r");
            LuaDLL.lua_pushstdcallcfunction(L, get_g);
            LuaDLL.lua_setfield(L, -2, "get_g");
            LuaDLL.lua_pushstdcallcfunction(L, set_g);
            LuaDLL.lua_setfield(L, -2, "set_g");
            LuaDLL.lua_pushstdcallcfunction(L, get_b);
            LuaDLL.lua_setfield(L, -2, "get_b");
            LuaDLL.lua_pushstdcallcfunction(L, set_b);
            LuaDLL.lua_setfield(L, -2, "set_b");
            LuaDLL.lua_pushstdcallcfunction(L, get_gamma);
            LuaDLL.lua_setfield(L, -2, "get_gamma");
            LuaDLL.lua_pushstdcallcfunction(L, get_grayscale);
            LuaDLL.lua_setfield(L, -2, "get_grayscale");
            LuaDLL.lua_pushstdcallcfunction(L, get_linear);
            LuaDLL.lua_setfield(L, -2, "get_linear");
            LuaDLL.lua_pushstdcallcfunction(L, ToString);
            LuaDLL.lua_setfield(L, -2, "ToString");
            LuaDLL.lua_pushstdcallcfunction(L, LuaStatic.removeGameObjectFrameCache);
            LuaDLL.lua_setfield(L, -2, "unbind");
            // Because the constructor sits in the method table, lookups that go through mtpColor's
            // __index can reach it as well.
            LuaDLL.lua_pushstdcallcfunction(L, Color);
            LuaDLL.lua_setfield(L, -2, "Color");
            LuaDLL.lua_pushvalue(L, -1);
            LuaDLL.lua_setglobal(L, "mtColor");
            LuaDLL.lua_newtable(L);
            LuaDLL.lua_pushvalue(L, -2);
            LuaDLL.lua_setfield(L, -2, "__index");
            LuaDLL.lua_setglobal(L, "mtpColor");
            LuaDLL.lua_pop(L, 1);// remove mt
        }

        public static void SetMtLink(System.IntPtr L)
        {
            // Chains mtColor to mtpValueType rather than to a component table, then builds the
            // global Color table with name = "Color" and __gc = GameObjectGC, passing mtColor, the
            // named table and a third table to createcstable in the same stack order as
            // LuaCollider.SetMtLink.
            LuaDLL.lua_getglobal(L, "mtColor");
            LuaDLL.lua_getglobal(L, "mtpValueType");
            LuaDLL.lua_setmetatable(L, -2);
            LuaDLL.lua_newtable(L);
            LuaDLL.lua_pushstring(L, "Color");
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
            LuaDLL.lua_setglobal(L, "Color");
            LuaDLL.lua_pop(L, 1);
        }

        /// <summary>
        /// Builds a new Color either from an existing wrapped color in argument 1 or from up to
        /// four numbers, and returns it as one wrapped Color; any exception on either path becomes
        /// a Lua error carrying the exception text.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        public static int Color(System.IntPtr L)
        {
            try
            {
                UnityEngine.Color val2;

                // Only argument 1 picks the path: a userdata is treated as a color to copy, while
                // anything else, including no arguments at all, takes the numeric path.
                if (LuaDLL.lua_isuserdata(L, 1))
                {
                    System.IntPtr ptr1 = LuaDLL.lua_touserdata(L, 1);
                    UnityEngine.Color val3 = new UnityEngine.Color();
                    object temp2 = null;
                    // The userdata must have an entry in objs; an unknown address raises a Lua
                    // error with a traceback instead of producing a default color.
                    if (objs.TryGetValue(ptr1.ToInt64(), out temp2))
                    {
                        // If the stored value is not a Color, this cast throws and control passes
                        // to the catch below.
                        val3 = (UnityEngine.Color)temp2;
                    }
                    else
                    {
                        LuaStatic.traceback(L, "Lua traceback:");
                        LuaDLL.lua_error(L);
                        return 1;
                    }
                    // Copying channel by channel gives the new wrapper its own value, independent
                    // of the source entry in objs.
                    val2 = new UnityEngine.Color(val3.r, val3.g, val3.b, val3.a);
                }
                else
                {
                    int argc = LuaDLL.lua_gettop(L);

                    float[] args = new float[4];
                    // A missing channel repeats the one before it, and arguments past the fourth
                    // are ignored. Traces: no arguments leave (0,0,0,0); one argument 0.5 gives
                    // (0.5,0.5,0.5,0.5); two arguments 0.2 and 0.4 give (0.2,0.4,0.4,0.4); four
                    // arguments are used as r, g, b, a.
                    for (int i = 0; i < 4 && argc > 0; i++)
                    {
                        if (i >= argc)
                            args[i] = args[i - 1];
                        else
                            args[i] = LuaDLL.lua_tofloat(L, i + 1);
                    }
                    // Only exactly three arguments get an opaque alpha: for 0.1, 0.2, 0.3 the loop
                    // first fills alpha with 0.3, and this line turns the result into
                    // (0.1,0.2,0.3,1). With one or two arguments alpha keeps the repeated value.
                    if (argc == 3) args[3] = 1;
                    val2 = new UnityEngine.Color(args[0], args[1], args[2], args[3]);
                }
                LuaStatic.addGameObject2Lua(L, val2, "Color");
                return 1;


            }
            catch (System.Exception e)
            {
                // Exceptions from the argument reads, the cast of the objs entry or
                // addGameObject2Lua are all reported as a Lua error with the exception's full
                // text; lua_error does not return, so the return 1 only completes the signature.
                string ss = e.ToString();
                LuaStatic.traceback(L, ss);
                LuaDLL.lua_error(L);
                return 1;
            }
        }

    }
}
