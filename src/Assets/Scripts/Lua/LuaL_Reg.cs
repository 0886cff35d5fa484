using System;

namespace LuaInterface
{
    public struct LuaL_Reg
    {
        private string name;
        private LuaCSFunction func;
        public LuaL_Reg(string _name, LuaCSFunction _func)
        {
            name = _name;
            func = _func;
        }
        public static void LuaL_SetFuncs(IntPtr L, string package, LuaL_Reg[] funcs)
        {
            bool global = true;
            LuaDLL.lua_getglobal(L, package);
            if (LuaDLL.lua_isnil(L, -1))
            {
                global = false;
                LuaDLL.lua_pop(L, 1);
                LuaDLL.lua_newtable(L);
            }
            for (int i = 0; i < funcs.Length; ++i)
            {
                LuaDLL.lua_pushstdcallcfunction(L, funcs[i].func);
                LuaDLL.lua_setfield(L, -2, funcs[i].name);
            }
            if (!global)
            {
                LuaDLL.lua_setglobal(L, package);
            }
            else
            {
                LuaDLL.lua_pop(L, 1);
            }
        }
    }
}
