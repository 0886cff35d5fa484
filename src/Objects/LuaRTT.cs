/*
 * Exposes the pic field of RTT objects to Lua through get and set callbacks, which take the RTT
 * receiver in stack slot 1, and through an isnil check backed by the shared objs dictionary.
 * Register builds mtRTT and mtpRTT the same way the RenderSettings binding does. SetMtLink chains
 * mtRTT to mtpMonoBehaviour and publishes an RTT global through createcstable.
 */
namespace LuaInterface
{
   public class LuaRTT
    {
        public LuaRTT() {}

        /// <summary>
        /// Same dictionary instance as LuaStatic.objs, keyed by userdata address as long.
        /// </summary>
        public static readonly System.Collections.Generic.Dictionary<long, object> objs = LuaStatic.objs;
        /// <summary>
        /// Slot 1 must hold a live RTT. Anything else, or a destroyed RTT, raises a Lua error with
        /// a "nullobj call" traceback. A null pic is handed over with an empty type name, and any
        /// other pic is handed over as "RenderTexture".
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int get_pic(System.IntPtr L)
        {
            RTT ret = Funcs.GetObj(L, 1) as RTT;
            if ((UnityEngine.Object)ret == (UnityEngine.Object)null) 
            {
                LuaStatic.traceback(L, "nullobj call");
                // The return statement only gives this C# path a value.
                LuaDLL.lua_error(L); return 1;
            }
            if ((UnityEngine.Object)ret.pic == (UnityEngine.Object)null) 
            {
                LuaStatic.addGameObject2Lua(L, null, string.Empty);
            } 
            else 
            {
                LuaStatic.addGameObject2Lua(L, ret.pic, "RenderTexture");
            }
            return 1;
        }

        /// <summary>
        /// The new value sits in slot 2 because slot 1 holds the receiver. nil clears pic, and any
        /// other value is cast to RenderTexture.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int set_pic(System.IntPtr L)
        {
            RTT ret = Funcs.GetObj(L, 1) as RTT;
            if ((UnityEngine.Object)ret == (UnityEngine.Object)null) 
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L); return 1;
            }
            if (!LuaDLL.lua_isnil(L, 2)) 
            {
                ret.pic = (UnityEngine.RenderTexture)Funcs.GetObj(L, 2);
            } 
            else 
            {
                ret.pic = null;
            }
            return 0;
        }

        /// <summary>
        /// Unknown addresses and RTTs that Unity equality treats as null or destroyed both yield
        /// true.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int get_isnil(System.IntPtr L)
        {
            System.IntPtr addr = LuaDLL.lua_touserdata(L, 1);
            RTT ret = null;
            object obj = null;
            if (objs.TryGetValue(addr.ToInt64(), out obj))
            {
                ret = (RTT)obj;
                LuaDLL.lua_pushboolean(L, (UnityEngine.Object)ret == (UnityEngine.Object)null);
            }
            else
            {
                LuaDLL.lua_pushboolean(L, true);
            }
            return 1;
        }

        /// <summary>
        /// Same table layout and stack balance as the RenderSettings binding, published as mtRTT
        /// and mtpRTT.
        /// </summary>
        public static void Register(System.IntPtr L)
        {

            LuaDLL.lua_newtable(L);
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(get_pic));
            LuaDLL.lua_setfield(L, -2, "get_pic");
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(set_pic));
            LuaDLL.lua_setfield(L, -2, "set_pic");
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(get_isnil));
            LuaDLL.lua_setfield(L, -2, "get_isnil");
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(LuaStatic.removeGameObjectFrameCache));
            LuaDLL.lua_setfield(L, -2, "unbind");
            LuaDLL.lua_pushvalue(L, -1);
            LuaDLL.lua_setglobal(L, "mtRTT");
            LuaDLL.lua_newtable(L);
            LuaDLL.lua_pushvalue(L, -2);
            LuaDLL.lua_setfield(L, -2, "__index");
            LuaDLL.lua_setglobal(L, "mtpRTT");
            LuaDLL.lua_pop(L, 1);
        }

        /// <summary>
        /// Keys missing from mtRTT are looked up through mtpMonoBehaviour. createcstable receives
        /// mtRTT, the table named "RTT" and that table's new metatable.
        /// </summary>
        public static void SetMtLink(System.IntPtr L)
        {
            LuaDLL.lua_getglobal(L, "mtRTT");
            LuaDLL.lua_getglobal(L, "mtpMonoBehaviour");
            LuaDLL.lua_setmetatable(L, -2);

            LuaDLL.lua_newtable(L);
            LuaDLL.lua_pushstring(L, "RTT");
            LuaDLL.lua_setfield(L, -2, "name");
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(LuaStatic.GameObjectGC));
            LuaDLL.lua_setfield(L, -2, "__gc");
            LuaDLL.lua_newtable(L);
            LuaDLL.lua_getglobal(L, "createcstable");
            LuaDLL.lua_pushvalue(L, -4);
            LuaDLL.lua_pushvalue(L, -4);
            LuaDLL.lua_pushvalue(L, -4);
            LuaDLL.lua_pcall(L, 3, 0, 0);
            LuaDLL.lua_setmetatable(L, -2);
            LuaDLL.lua_setglobal(L, "RTT");
            LuaDLL.lua_pop(L, 1);
        }
    }
}
