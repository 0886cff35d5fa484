using System;

namespace LuaInterface
{
    // the global table ChatItemUtility that the Lua chat panels fill; no C# helper of it is known
    public class LuaChatItemUtility
    {
        public static void Register(IntPtr L)
        {
            LuaDLL.lua_newtable(L);
            LuaDLL.lua_setglobal(L, "ChatItemUtility");
        }
    }
}
