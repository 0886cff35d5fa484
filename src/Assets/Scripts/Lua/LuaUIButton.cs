using System;
using System.Collections.Generic;

namespace LuaInterface
{
    public class LuaUIButton
    {
        public static readonly Dictionary<long, object> objs = LuaStatic.objs;

        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int get_onClick(IntPtr L)
        {
            UIButton self = Funcs.GetObj(L, 1) as UIButton;
            if (self == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            LuaDLL.lua_newtable(L);
            for (int i = 0; i < self.onClick.Count; i++)
            {
                LuaStatic.addGameObject2Lua(L, self.onClick[i], "EventDelegate");
                LuaDLL.lua_rawseti(L, -2, i + 1);
            }
            return 1;
        }
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int set_onClick(IntPtr L)
        {
            UIButton self = Funcs.GetObj(L, 1) as UIButton;
            if (self == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            self.onClick = new List<EventDelegate>();
            int len = LuaDLL.lua_objlen(L, 2);
            for (int i = 0; i < len; i++)
            {
                LuaDLL.lua_rawgeti(L, 2, i + 1);
                self.onClick.Add(Funcs.GetObj(L, -1) as EventDelegate);
                LuaDLL.lua_pop(L, 1);
            }
            return 0;
        }
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int get_isnil(IntPtr L)
        {
            IntPtr userData = LuaDLL.lua_touserdata(L, 1);
            object ob = null;
            if (objs.TryGetValue(userData.ToInt64(), out ob))
            {
                LuaDLL.lua_pushboolean(L, (ob as UIButton) == null);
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
            LuaDLL.lua_pushstdcallcfunction(L, get_onClick);
            LuaDLL.lua_setfield(L, -2, "get_onClick");
            LuaDLL.lua_pushstdcallcfunction(L, set_onClick);
            LuaDLL.lua_setfield(L, -2, "set_onClick");
            LuaDLL.lua_pushstdcallcfunction(L, get_isnil);
            LuaDLL.lua_setfield(L, -2, "get_isnil");
            LuaDLL.lua_pushstdcallcfunction(L, LuaStatic.removeGameObjectFrameCache);
            LuaDLL.lua_setfield(L, -2, "unbind");
            LuaDLL.lua_pushvalue(L, -1);
            LuaDLL.lua_setglobal(L, "mtUIButton");
            LuaDLL.lua_newtable(L);
            LuaDLL.lua_pushvalue(L, -2);
            LuaDLL.lua_setfield(L, -2, "__index");
            LuaDLL.lua_setglobal(L, "mtpUIButton");
            LuaDLL.lua_pop(L, 1);
        }
        public static void SetMtLink(IntPtr L)
        {
            LuaDLL.lua_getglobal(L, "mtUIButton");
            LuaDLL.lua_getglobal(L, "mtpUIButtonColor");
            LuaDLL.lua_setmetatable(L, -2);
            LuaDLL.lua_newtable(L);
            LuaDLL.lua_pushstring(L, "UIButton");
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
            LuaDLL.lua_setglobal(L, "UIButton");
            LuaDLL.lua_pop(L, 1);
        }
    }
}
