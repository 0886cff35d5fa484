using System;
using System.Collections.Generic;

namespace LuaInterface
{
    public class LuaGUIRoot
    {
        public static readonly Dictionary<long, object> objs = LuaStatic.objs;

        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int GetUIRootObj(IntPtr L)
        {
            LuaStatic.addGameObject2Lua(L, GUIRoot.GetUIRootObj(), "GameObject");
            return 1;
        }
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int GetUIRoot(IntPtr L)
        {
            LuaStatic.addGameObject2Lua(L, GUIRoot.GetUIRoot(), "UIRoot");
            return 1;
        }
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int GetCameraObj(IntPtr L)
        {
            LuaStatic.addGameObject2Lua(L, GUIRoot.GetCameraObj(), "GameObject");
            return 1;
        }
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int GetCamera(IntPtr L)
        {
            LuaStatic.addGameObject2Lua(L, GUIRoot.GetCamera(), "Camera");
            return 1;
        }
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int GetUICamera(IntPtr L)
        {
            LuaStatic.addGameObject2Lua(L, GUIRoot.GetUICamera(), "UICamera");
            return 1;
        }
        public static void Register(IntPtr L)
        {
            LuaDLL.lua_newtable(L);
            LuaDLL.lua_pushstdcallcfunction(L, GetUIRootObj);
            LuaDLL.lua_setfield(L, -2, "GetUIRootObj");
            LuaDLL.lua_pushstdcallcfunction(L, GetUIRoot);
            LuaDLL.lua_setfield(L, -2, "GetUIRoot");
            LuaDLL.lua_pushstdcallcfunction(L, GetCameraObj);
            LuaDLL.lua_setfield(L, -2, "GetCameraObj");
            LuaDLL.lua_pushstdcallcfunction(L, GetCamera);
            LuaDLL.lua_setfield(L, -2, "GetCamera");
            LuaDLL.lua_pushstdcallcfunction(L, GetUICamera);
            LuaDLL.lua_setfield(L, -2, "GetUICamera");
            LuaDLL.lua_pushstdcallcfunction(L, LuaStatic.removeGameObjectFrameCache);
            LuaDLL.lua_setfield(L, -2, "unbind");
            LuaDLL.lua_pushvalue(L, -1);
            LuaDLL.lua_setglobal(L, "mtGUIRoot");
            LuaDLL.lua_newtable(L);
            LuaDLL.lua_pushvalue(L, -2);
            LuaDLL.lua_setfield(L, -2, "__index");
            LuaDLL.lua_setglobal(L, "mtpGUIRoot");
            LuaDLL.lua_pop(L, 1);
        }
        public static void SetMtLink(IntPtr L)
        {
            LuaDLL.lua_getglobal(L, "mtGUIRoot");
            LuaDLL.lua_newtable(L);
            LuaDLL.lua_pushstring(L, "GUIRoot");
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
            LuaDLL.lua_setglobal(L, "GUIRoot");
            LuaDLL.lua_pop(L, 1);
        }
    }
}
