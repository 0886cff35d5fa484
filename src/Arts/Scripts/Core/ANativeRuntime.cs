using System;
using System.IO;
using UnityEngine;
using LuaInterface;

// the game's native runtime: prepares the Lua state for the C# class tables
public static class ANativeRuntime
{
    static readonly string[] s_accessors = { "cs_index", "cs_newindex", "csmt_index", "csmt_newindex" };
    static IntPtr s_L = IntPtr.Zero;
    static string s_scriptDir;

    // the folder of the runtime's scripts, beside the game assembly
    public static void Init()
    {
        s_scriptDir = Path.Combine(Path.GetDirectoryName(typeof(LuaState).Assembly.Location), "lua");
        if (!File.Exists(Path.Combine(s_scriptDir, "mtindex.lua")))
        {
            Debug.LogError("ANativeRuntime: no mtindex.lua in " + s_scriptDir);
        }
    }

    // defines the accessors that createcstable calls
    public static void exp_setup_luastate(IntPtr L)
    {
        if (s_scriptDir == null)
        {
            Init();
        }
        string path = Path.Combine(s_scriptDir, "mtindex.lua");
        byte[] chunk = File.ReadAllBytes(path);
        if (LuaDLL.luaL_loadbuffer(L, chunk, chunk.Length, "@" + path) != 0 || LuaDLL.lua_pcall(L, 0, 0, 0) != 0)
        {
            string error = LuaDLL.lua_tostring(L, -1);
            LuaDLL.lua_pop(L, 1);
            throw new LuaException("exp_setup_luastate: " + error);
        }
        s_L = L;
    }

    // removes the accessors from the state that setup prepared, while that state is open
    public static void exp_clear_luastate()
    {
        if (s_L != IntPtr.Zero && wLua.L != null && wLua.L.L == s_L)
        {
            foreach (string name in s_accessors)
            {
                LuaDLL.lua_pushnil(s_L);
                LuaDLL.lua_setglobal(s_L, name);
            }
        }
        s_L = IntPtr.Zero;
    }
}
