using System;
using System.Collections.Generic;
using System.IO;
using LuaInterface;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// A Lua state made the way EntryPoint makes it: new LuaState, the native runtime's setup, RegisterCSFuncs,
// Preload, GameLuaInterface.Register; the scene of the frame driver starts empty.
public sealed class GameLua : IDisposable
{
    public readonly LuaState State;

    public GameLua()
    {
        FrameDriver.Reset();
        State = new LuaState();
        wLua.L = State;
        ANativeRuntime.exp_setup_luastate(State.L);
        State.RegisterCSFuncs();
        LuaStatic.BaseDir = Path.Combine(AppContext.BaseDirectory, "lua");
        Assert.True(State.Preload());
        GameLuaInterface.Register(State.L);
    }

    // runs the chunk and gives back what it returns: numbers, strings, booleans, the C# objects of userdata, null
    public object[] Run(string chunk)
    {
        IntPtr L = State.L;
        int top = LuaDLL.lua_gettop(L);
        if (LuaStatic.loadbuffer(L, chunk, "test") != 0 || LuaDLL.lua_pcall(L, 0, LuaIndexes.LUA_MULTRET, 0) != 0)
        {
            string error = LuaDLL.lua_tostring(L, -1);
            LuaDLL.lua_settop(L, top);
            throw new Exception(error);
        }
        List<object> results = new List<object>();
        for (int i = top + 1; i <= LuaDLL.lua_gettop(L); ++i)
        {
            if (LuaDLL.lua_isboolean(L, i))
                results.Add(LuaDLL.lua_toboolean(L, i));
            else if (LuaDLL.lua_isuserdata(L, i))
                results.Add(Funcs.GetObj(L, i));
            else if (IsNumberType(L, i))
                results.Add(LuaDLL.lua_tonumber(L, i));
            else
                results.Add(LuaDLL.lua_tostring(L, i));
        }
        LuaDLL.lua_settop(L, top);
        return results.ToArray();
    }

    static bool IsNumberType(IntPtr L, int i)
    {
        LuaDLL.lua_getglobal(L, "type");
        LuaDLL.lua_pushvalue(L, i);
        LuaDLL.lua_call(L, 1, 1);
        bool number = LuaDLL.lua_tostring(L, -1) == "number";
        LuaDLL.lua_pop(L, 1);
        return number;
    }

    public void Dispose()
    {
        State.Close();
        wLua.L = null;
        FrameDriver.Reset();
    }
}
