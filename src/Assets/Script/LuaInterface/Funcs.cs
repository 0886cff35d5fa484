using System;

namespace LuaInterface
{
    public class Funcs
    {
        // the C# object behind the userdata at index, or null when Lua holds none there
        public static object GetObj(IntPtr L, int index)
        {
            object obj;
            LuaStatic.GetObj(LuaDLL.lua_touserdata(L, index), out obj);
            return obj;
        }
    }
}
