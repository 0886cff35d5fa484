using System;

namespace LuaInterface
{
    // the global table XGPush (Tencent's push SDK); the SDK is not part of this build, so it holds no functions
    public class LuaXGPush
    {
        public static void Register(IntPtr L)
        {
            LuaDLL.lua_newtable(L);
            LuaDLL.lua_setglobal(L, "XGPush");
        }
    }
}
