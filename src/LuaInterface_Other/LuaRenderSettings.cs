/*
 * Lets Lua scripts read and write Unity's global render settings (ambient light, flares, fog, halo
 * and skybox) through static callbacks that move values across the Lua stack. Register puts these
 * callbacks in one method table, stores that table as the global mtRenderSettings, and wraps it as
 * the __index of a second table, mtpRenderSettings. SetMtLink must run after Register. It reads
 * mtRenderSettings, chains it to the global mtpObject, and publishes a RenderSettings global
 * through the Lua function createcstable. Every getter returns 1 for the one value it leaves for
 * Lua. Every setter returns 0 and reads its value from stack slot 1, because the properties are
 * static and no receiver comes before the value.
 */
namespace LuaInterface
{
   /// <summary>
   /// Has only static members; the public constructor makes an instance that holds no state of its
   /// own.
   /// </summary>
   public class LuaRenderSettings
    {
        public LuaRenderSettings() {}

        /// <summary>
        /// Same dictionary instance as LuaStatic.objs, since only the reference is copied. It maps
        /// a Lua userdata address, widened to long, to the managed object behind it. get_isnil is
        /// its only reader in this class.
        /// </summary>
        public static readonly System.Collections.Generic.Dictionary<long, object> objs = LuaStatic.objs;
        /// <summary>
        /// The colour is passed to LuaStatic.addGameObject2Lua with the type name "Color", and that
        /// helper builds the Lua-side value. Returning 1 tells Lua that one result is on the stack.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int get_ambientLight(System.IntPtr L)
        {
            LuaStatic.addGameObject2Lua(L, UnityEngine.RenderSettings.ambientLight, "Color");
            return 1;
        }

        /// <summary>
        /// A non-nil argument is fetched with Funcs.GetObj and cast to Color. nil resets the
        /// ambient light to a default Color, whose components are all 0: black with zero alpha.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int set_ambientLight(System.IntPtr L)
        {
            if (!LuaDLL.lua_isnil(L, 1)) 
            {
                UnityEngine.RenderSettings.ambientLight = (UnityEngine.Color)Funcs.GetObj(L, 1);
            } 
            else 
            {
                UnityEngine.RenderSettings.ambientLight = new UnityEngine.Color();
            }
            return 0;
        }

        /// <summary>
        /// The float is pushed as a plain Lua number.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int get_flareFadeSpeed(System.IntPtr L)
        {
            LuaDLL.lua_pushnumber(L, UnityEngine.RenderSettings.flareFadeSpeed);
            return 1;
        }

        /// <summary>
        /// lua_tonumber yields 0 for a value that is neither a number nor a numeric string, so such
        /// an argument sets the speed to 0 rather than raising an error. The result is narrowed to
        /// float.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int set_flareFadeSpeed(System.IntPtr L)
        {
            UnityEngine.RenderSettings.flareFadeSpeed = (float)LuaDLL.lua_tonumber(L, 1);
            return 0;
        }

        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int get_flareStrength(System.IntPtr L)
        {
            LuaDLL.lua_pushnumber(L, UnityEngine.RenderSettings.flareStrength);
            return 1;
        }

        /// <summary>
        /// Same conversion as set_flareFadeSpeed: a non-numeric argument becomes 0.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int set_flareStrength(System.IntPtr L)
        {
            UnityEngine.RenderSettings.flareStrength = (float)LuaDLL.lua_tonumber(L, 1);
            return 0;
        }

        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int get_fog(System.IntPtr L)
        {
            LuaDLL.lua_pushboolean(L, UnityEngine.RenderSettings.fog);
            return 1;
        }

        /// <summary>
        /// lua_toboolean follows Lua truthiness. Only nil and false turn fog off; any other value,
        /// including the number 0, turns it on.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int set_fog(System.IntPtr L)
        {
            UnityEngine.RenderSettings.fog = LuaDLL.lua_toboolean(L, 1);
            return 0;
        }

        /// <summary>
        /// Same path as get_ambientLight: the colour goes out through addGameObject2Lua tagged
        /// "Color".
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int get_fogColor(System.IntPtr L)
        {
            LuaStatic.addGameObject2Lua(L, UnityEngine.RenderSettings.fogColor, "Color");
            return 1;
        }

        /// <summary>
        /// Same nil rule as set_ambientLight: nil gives a default Color with all components 0.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int set_fogColor(System.IntPtr L)
        {
            if (!LuaDLL.lua_isnil(L, 1)) 
            {
                UnityEngine.RenderSettings.fogColor = (UnityEngine.Color)Funcs.GetObj(L, 1);
            } 
            else 
            {
                UnityEngine.RenderSettings.fogColor = new UnityEngine.Color();
            }
            return 0;
        }

        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int get_fogDensity(System.IntPtr L)
        {
            LuaDLL.lua_pushnumber(L, UnityEngine.RenderSettings.fogDensity);
            return 1;
        }

        /// <summary>
        /// A non-numeric argument becomes 0 through lua_tonumber, which sets the density to 0.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int set_fogDensity(System.IntPtr L)
        {
            UnityEngine.RenderSettings.fogDensity = (float)LuaDLL.lua_tonumber(L, 1);
            return 0;
        }

        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int get_fogEndDistance(System.IntPtr L)
        {
            LuaDLL.lua_pushnumber(L, UnityEngine.RenderSettings.fogEndDistance);
            return 1;
        }

        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int set_fogEndDistance(System.IntPtr L)
        {
            UnityEngine.RenderSettings.fogEndDistance = (float)LuaDLL.lua_tonumber(L, 1);
            return 0;
        }

        /// <summary>
        /// The enum goes out as its underlying integer, so Lua sees numbers rather than member
        /// names.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int get_fogMode(System.IntPtr L)
        {
            LuaDLL.lua_pushinteger(L, (int)UnityEngine.RenderSettings.fogMode);
            return 1;
        }

        /// <summary>
        /// Lua code must pass the numeric value of a FogMode member, the same number that
        /// get_fogMode returns. The integer is cast straight to the enum.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int set_fogMode(System.IntPtr L)
        {
            UnityEngine.RenderSettings.fogMode = (UnityEngine.FogMode)LuaDLL.lua_tointeger(L, 1);
            return 0;
        }

        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int get_fogStartDistance(System.IntPtr L)
        {
            LuaDLL.lua_pushnumber(L, UnityEngine.RenderSettings.fogStartDistance);
            return 1;
        }

        /// <summary>
        /// Same conversion rule as the other float setters: a non-numeric argument becomes 0.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int set_fogStartDistance(System.IntPtr L)
        {
            UnityEngine.RenderSettings.fogStartDistance = (float)LuaDLL.lua_tonumber(L, 1);
            return 0;
        }

        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int get_haloStrength(System.IntPtr L)
        {
            LuaDLL.lua_pushnumber(L, UnityEngine.RenderSettings.haloStrength);
            return 1;
        }

        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int set_haloStrength(System.IntPtr L)
        {
            UnityEngine.RenderSettings.haloStrength = (float)LuaDLL.lua_tonumber(L, 1);
            return 0;
        }

        /// <summary>
        /// Comparing through UnityEngine.Object uses Unity's overloaded equality. A skybox material
        /// that has been destroyed but is still referenced therefore takes the null branch, where
        /// null is handed over with an empty type name.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int get_skybox(System.IntPtr L)
        {
            if ((UnityEngine.Object)UnityEngine.RenderSettings.skybox == (UnityEngine.Object)null) 
            {
                LuaStatic.addGameObject2Lua(L, null, string.Empty);
            } 
            else 
            {
                LuaStatic.addGameObject2Lua(L, UnityEngine.RenderSettings.skybox, "Material");
            }
            return 1;
        }

        /// <summary>
        /// nil clears the skybox to null. Any other value is fetched from the managed side and cast
        /// to Material.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int set_skybox(System.IntPtr L)
        {
            if (!LuaDLL.lua_isnil(L, 1)) 
            {
                UnityEngine.RenderSettings.skybox = (UnityEngine.Material)Funcs.GetObj(L, 1);
            } 
            else 
            {
                UnityEngine.RenderSettings.skybox = null;
            }
            return 0;
        }

        /// <summary>
        /// Reports whether the userdata in slot 1 still maps to a live object. Its address is
        /// looked up in objs. A missing entry gives true, and so does an entry that Unity equality
        /// treats as null or destroyed. For example, an address that was never registered yields
        /// true.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int get_isnil(System.IntPtr L)
        {
            System.IntPtr addr = LuaDLL.lua_touserdata(L, 1);
            UnityEngine.RenderSettings ret = null;
            object obj = null;
            if (objs.TryGetValue(addr.ToInt64(), out obj))
            {
                ret = (UnityEngine.RenderSettings)obj;
                LuaDLL.lua_pushboolean(L, (UnityEngine.Object)ret == (UnityEngine.Object)null);
            }
            else
            {
                LuaDLL.lua_pushboolean(L, true);
            }
            return 1;
        }

        /// <summary>
        /// Leaves the Lua stack the same height it started at, and must run before SetMtLink, which
        /// reads the global it sets.
        /// </summary>
        public static void Register(System.IntPtr L)
        {

            // Each push/setfield pair stores one callback in the new table under its own name and
            // pops the function. The table is therefore back at index -1 between pairs, and sits
            // at -2 while a function is above it.
            LuaDLL.lua_newtable(L);
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(get_ambientLight));
            LuaDLL.lua_setfield(L, -2, "get_ambientLight");
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(set_ambientLight));
            LuaDLL.lua_setfield(L, -2, "set_ambientLight");
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(get_flareFadeSpeed));
            LuaDLL.lua_setfield(L, -2, "get_flareFadeSpeed");
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(set_flareFadeSpeed));
            LuaDLL.lua_setfield(L, -2, "set_flareFadeSpeed");
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(get_flareStrength));
            LuaDLL.lua_setfield(L, -2, "get_flareStrength");
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(set_flareStrength));
            LuaDLL.lua_setfield(L, -2, "set_flareStrength");
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(get_fog));
            LuaDLL.lua_setfield(L, -2, "get_fog");
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(set_fog));
            LuaDLL.lua_setfield(L, -2, "set_fog");
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(get_fogColor));
            LuaDLL.lua_setfield(L, -2, "get_fogColor");
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(set_fogColor));
            LuaDLL.lua_setfield(L, -2, "set_fogColor");
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(get_fogDensity));
            LuaDLL.lua_setfield(L, -2, "get_fogDensity");
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(set_fogDensity));
            LuaDLL.lua_setfield(L, -2, "set_fogDensity");
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(get_fogEndDistance));
            LuaDLL.lua_setfield(L, -2, "get_fogEndDistance");
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(set_fogEndDistance));
            LuaDLL.lua_setfield(L, -2, "set_fogEndDistance");
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(get_fogMode));
            LuaDLL.lua_setfield(L, -2, "get_fogMode");
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(set_fogMode));
            LuaDLL.lua_setfield(L, -2, "set_fogMode");
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(get_fogStartDistance));
            LuaDLL.lua_setfield(L, -2, "get_fogStartDistance");
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(set_fogStartDistance));
            LuaDLL.lua_setfield(L, -2, "set_fogStartDistance");
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(get_haloStrength));
            LuaDLL.lua_setfield(L, -2, "get_haloStrength");
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(set_haloStrength));
            LuaDLL.lua_setfield(L, -2, "set_haloStrength");
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(get_skybox));
            LuaDLL.lua_setfield(L, -2, "get_skybox");
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(set_skybox));
            LuaDLL.lua_setfield(L, -2, "set_skybox");
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(get_isnil));
            LuaDLL.lua_setfield(L, -2, "get_isnil");
            // "unbind" uses the shared LuaStatic.removeGameObjectFrameCache callback.
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(LuaStatic.removeGameObjectFrameCache));
            LuaDLL.lua_setfield(L, -2, "unbind");
            // Copying the table first lets setglobal consume the copy, so the original stays on
            // the stack for the __index step below.
            LuaDLL.lua_pushvalue(L, -1);
            LuaDLL.lua_setglobal(L, "mtRenderSettings");
            // The second table gets __index pointing at the method table and becomes
            // mtpRenderSettings. A value using it as metatable resolves missing keys, such as
            // get_fog, in mtRenderSettings.
            LuaDLL.lua_newtable(L);
            LuaDLL.lua_pushvalue(L, -2);
            LuaDLL.lua_setfield(L, -2, "__index");
            LuaDLL.lua_setglobal(L, "mtpRenderSettings");
            // Pops the method table, the only value this method still has on the stack.
            LuaDLL.lua_pop(L, 1);
        }

        public static void SetMtLink(System.IntPtr L)
        {
            // With mtpObject as the metatable of mtRenderSettings, a key absent from the method
            // table is looked up through mtpObject, when mtpObject defines __index.
            LuaDLL.lua_getglobal(L, "mtRenderSettings");
            LuaDLL.lua_getglobal(L, "mtpObject");
            LuaDLL.lua_setmetatable(L, -2);

            // The new table carries the name "RenderSettings" and LuaStatic.GameObjectGC as its
            // __gc handler.
            LuaDLL.lua_newtable(L);
            LuaDLL.lua_pushstring(L, "RenderSettings");
            LuaDLL.lua_setfield(L, -2, "name");
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(LuaStatic.GameObjectGC));
            LuaDLL.lua_setfield(L, -2, "__gc");
            // At this point the stack holds the method table, the named table, a fresh table and
            // createcstable. Each pushvalue(-4) reaches one slot deeper because the stack grows by
            // one each time, so the three copies are the method table, the named table and the
            // fresh table, in that order.
            LuaDLL.lua_newtable(L);
            LuaDLL.lua_getglobal(L, "createcstable");
            LuaDLL.lua_pushvalue(L, -4);
            LuaDLL.lua_pushvalue(L, -4);
            LuaDLL.lua_pushvalue(L, -4);
            // Calls createcstable(methods, named, fresh) and takes no results. Then the fresh
            // table becomes the named table's metatable, the named table becomes the global
            // RenderSettings, and the final pop drops the method table.
            LuaDLL.lua_pcall(L, 3, 0, 0);
            LuaDLL.lua_setmetatable(L, -2);
            LuaDLL.lua_setglobal(L, "RenderSettings");
            LuaDLL.lua_pop(L, 1);
        }
    }
}
