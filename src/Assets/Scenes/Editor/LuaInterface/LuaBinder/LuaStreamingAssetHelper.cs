/*
 * Exposes StreamingAssetHelper's path building, file reading and debug base directory setting to
 * Lua as native callbacks. Register builds a function table and publishes it as the global
 * mtStreamingAssetHelper, plus a second global, mtpStreamingAssetHelper, whose __index points at
 * that table. SetMtLink reads mtStreamingAssetHelper back, so it must run after Register; it then
 * builds the global StreamingAssetHelper table through the Lua function createcstable. Each
 * callback reads a string from stack slot 1, forwards it to StreamingAssetHelper, and returns the
 * number of values it pushed.
 */
namespace LuaInterface
{
    using System;
    using System.Collections.Generic;

    public class LuaStreamingAssetHelper
    {
        /// <summary>
        /// Holds the same dictionary instance as LuaStatic.objs, so the binder classes here all
        /// share one registry of objects keyed by a 64-bit value.
        /// </summary>
        public static readonly Dictionary<long, object> objs = LuaStatic.objs;

        /// <summary>
        /// MonoPInvokeCallback lets ahead-of-time compiled builds hand this static method to native
        /// Lua as a C function pointer.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int MakePath(IntPtr L)
        {
            string relativePath = null;
            relativePath = LuaDLL.lua_tostring(L, 1);
            // The path comes back as one Lua string, and the return value 1 tells Lua that one
            // result was pushed.
            string s = StreamingAssetHelper.MakePath(relativePath);
            LuaDLL.lua_pushstring(L, s);
            return 1;
        }

        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int ReadFileText(IntPtr L)
        {
            string path = null;
            path = LuaDLL.lua_tostring(L, 1);
            // Whatever string StreamingAssetHelper.ReadFileText returns is pushed as the single
            // result.
            string s = StreamingAssetHelper.ReadFileText(path);
            LuaDLL.lua_pushstring(L, s);
            return 1;
        }

        public static void Register(IntPtr L)
        {
            // Stack trace: the function table T is created and filled. A copy of T is stored as
            // mtStreamingAssetHelper. A new table P gets P.__index = T and is stored as
            // mtpStreamingAssetHelper. The final pop removes T, so the stack ends as it began.
            LuaDLL.lua_newtable(L);
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(LuaStreamingAssetHelper.SetDebugBaseDir));
            LuaDLL.lua_setfield(L, -2, "SetDebugBaseDir");
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(LuaStreamingAssetHelper.MakePath));
            LuaDLL.lua_setfield(L, -2, "MakePath");
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(LuaStreamingAssetHelper.ReadFileText));
            LuaDLL.lua_setfield(L, -2, "ReadFileText");
            // unbind maps to LuaStatic.removeGameObjectFrameCache, which every binder in this
            // document installs under that key.
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(LuaStatic.removeGameObjectFrameCache));
            LuaDLL.lua_setfield(L, -2, "unbind");
            // Duplicating T lets setglobal consume the copy while the original stays on the stack
            // for the __index link below.
            LuaDLL.lua_pushvalue(L, -1);
            LuaDLL.lua_setglobal(L, "mtStreamingAssetHelper");
            LuaDLL.lua_newtable(L);
            LuaDLL.lua_pushvalue(L, -2);
            LuaDLL.lua_setfield(L, -2, "__index");
            LuaDLL.lua_setglobal(L, "mtpStreamingAssetHelper");
            LuaDLL.lua_pop(L, 1);
        }

        public static void SetMtLink(IntPtr L)
        {
            // Needs mtStreamingAssetHelper from Register. The stack grows to T (function table), M
            // (the table that takes name and __gc), N (a new table) and createcstable.
            LuaDLL.lua_getglobal(L, "mtStreamingAssetHelper");
            LuaDLL.lua_newtable(L);
            LuaDLL.lua_pushstring(L, "StreamingAssetHelper");
            LuaDLL.lua_setfield(L, -2, "name");
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(LuaStatic.GameObjectGC));
            LuaDLL.lua_setfield(L, -2, "__gc");
            LuaDLL.lua_newtable(L);
            LuaDLL.lua_getglobal(L, "createcstable");
            // Each pushvalue(-4) reaches the next table down, because every push shifts the
            // indices by one. With T, M, N and createcstable on the stack, the three copies are T,
            // M and N, in that order.
            LuaDLL.lua_pushvalue(L, -4);
            LuaDLL.lua_pushvalue(L, -4);
            LuaDLL.lua_pushvalue(L, -4);
            // createcstable runs in protected mode with those three tables, and none of its
            // results are kept, leaving T, M and N.
            LuaDLL.lua_pcall(L, 3, 0, 0);
            // Pops N and makes it the metatable of M. M is then published as StreamingAssetHelper,
            // and the final pop removes T.
            LuaDLL.lua_setmetatable(L, -2);
            LuaDLL.lua_setglobal(L, "StreamingAssetHelper");
            LuaDLL.lua_pop(L, 1);
        }
	
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int SetDebugBaseDir(IntPtr L)
        {
            string debugBaseDir = null;
            debugBaseDir = LuaDLL.lua_tostring(L, 1);
            StreamingAssetHelper.SetDebugBaseDir(debugBaseDir);
            // Returns 0 because nothing is pushed back to Lua.
            return 0;
        }
    }
}
