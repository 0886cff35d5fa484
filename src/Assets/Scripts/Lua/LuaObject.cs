using System;
using System.Collections.Generic;

namespace LuaInterface
{
    public class LuaObject
    {
        public static readonly Dictionary<long, object> objs = LuaStatic.objs;

        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int get_name(IntPtr L)
        {
            UnityEngine.Object self = Funcs.GetObj(L, 1) as UnityEngine.Object;
            if (self == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            LuaDLL.lua_pushstring(L, self.name);
            return 1;
        }
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int set_name(IntPtr L)
        {
            UnityEngine.Object self = Funcs.GetObj(L, 1) as UnityEngine.Object;
            if (self == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            self.name = LuaDLL.lua_tostring(L, 2);
            return 0;
        }
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int GetInstanceID(IntPtr L)
        {
            UnityEngine.Object self = Funcs.GetObj(L, 1) as UnityEngine.Object;
            if (self == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            LuaDLL.lua_pushinteger(L, self.GetInstanceID());
            return 1;
        }
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int Destroy(IntPtr L)
        {
            UnityEngine.Object arg0 = Funcs.GetObj(L, 1) as UnityEngine.Object;
            if (LuaDLL.lua_isnumber(L, 2))
            {
                UnityEngine.Object.Destroy(arg0, (float)LuaDLL.lua_tonumber(L, 2));
            }
            else
            {
                UnityEngine.Object.Destroy(arg0);
            }
            return 0;
        }
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int DestroyImmediate(IntPtr L)
        {
            UnityEngine.Object arg0 = Funcs.GetObj(L, 1) as UnityEngine.Object;
            UnityEngine.Object.DestroyImmediate(arg0);
            return 0;
        }
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int Instantiate(IntPtr L)
        {
            UnityEngine.Object arg0 = Funcs.GetObj(L, 1) as UnityEngine.Object;
            if (arg0 == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            UnityEngine.Object result = UnityEngine.Object.Instantiate(arg0);
            LuaStatic.addGameObject2Lua(L, result, result.GetType().Name);
            return 1;
        }
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int DontDestroyOnLoad(IntPtr L)
        {
            UnityEngine.Object arg0 = Funcs.GetObj(L, 1) as UnityEngine.Object;
            UnityEngine.Object.DontDestroyOnLoad(arg0);
            return 0;
        }
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int get_isnil(IntPtr L)
        {
            IntPtr userData = LuaDLL.lua_touserdata(L, 1);
            object ob = null;
            if (objs.TryGetValue(userData.ToInt64(), out ob))
            {
                LuaDLL.lua_pushboolean(L, (ob as UnityEngine.Object) == null);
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
            LuaDLL.lua_pushstdcallcfunction(L, get_name);
            LuaDLL.lua_setfield(L, -2, "get_name");
            LuaDLL.lua_pushstdcallcfunction(L, set_name);
            LuaDLL.lua_setfield(L, -2, "set_name");
            LuaDLL.lua_pushstdcallcfunction(L, GetInstanceID);
            LuaDLL.lua_setfield(L, -2, "GetInstanceID");
            LuaDLL.lua_pushstdcallcfunction(L, Destroy);
            LuaDLL.lua_setfield(L, -2, "Destroy");
            LuaDLL.lua_pushstdcallcfunction(L, DestroyImmediate);
            LuaDLL.lua_setfield(L, -2, "DestroyImmediate");
            LuaDLL.lua_pushstdcallcfunction(L, Instantiate);
            LuaDLL.lua_setfield(L, -2, "Instantiate");
            LuaDLL.lua_pushstdcallcfunction(L, DontDestroyOnLoad);
            LuaDLL.lua_setfield(L, -2, "DontDestroyOnLoad");
            LuaDLL.lua_pushstdcallcfunction(L, get_isnil);
            LuaDLL.lua_setfield(L, -2, "get_isnil");
            LuaDLL.lua_pushstdcallcfunction(L, LuaStatic.removeGameObjectFrameCache);
            LuaDLL.lua_setfield(L, -2, "unbind");
            LuaDLL.lua_pushvalue(L, -1);
            LuaDLL.lua_setglobal(L, "mtObject");
            LuaDLL.lua_newtable(L);
            LuaDLL.lua_pushvalue(L, -2);
            LuaDLL.lua_setfield(L, -2, "__index");
            LuaDLL.lua_setglobal(L, "mtpObject");
            LuaDLL.lua_pop(L, 1);
        }
        public static void SetMtLink(IntPtr L)
        {
            LuaDLL.lua_getglobal(L, "mtObject");
            LuaDLL.lua_newtable(L);
            LuaDLL.lua_pushstring(L, "Object");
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
            LuaDLL.lua_setglobal(L, "Object");
            LuaDLL.lua_pop(L, 1);
        }
    }
}
