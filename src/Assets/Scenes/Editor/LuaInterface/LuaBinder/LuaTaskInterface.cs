/*
 * Lets Lua initialise TaskInterface and hand it BinaryReader objects carrying task data. Register
 * builds a function table with Init, OnCmd_TaskData, OnCmd_HostTaskData and unbind, publishes it
 * as mtTaskInterface, and points mtpTaskInterface.__index at it. SetMtLink, run after Register,
 * builds the global TaskInterface table from it through createcstable. None of the callbacks push
 * results, so each returns 0.
 */
namespace LuaInterface
{
    using System;
    using System.Collections.Generic;
    using System.IO;

    public class LuaTaskInterface
    {
        /// <summary>
        /// Refers to the same dictionary instance as LuaStatic.objs.
        /// </summary>
        public static readonly Dictionary<long, object> objs = LuaStatic.objs;

        public static void Register(IntPtr L)
        {
            LuaDLL.lua_newtable(L);
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(LuaTaskInterface.Init));
            LuaDLL.lua_setfield(L, -2, "Init");
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(LuaTaskInterface.OnCmd_TaskData));
            LuaDLL.lua_setfield(L, -2, "OnCmd_TaskData");
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(LuaTaskInterface.OnCmd_HostTaskData));
            LuaDLL.lua_setfield(L, -2, "OnCmd_HostTaskData");
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(LuaStatic.removeGameObjectFrameCache));
            LuaDLL.lua_setfield(L, -2, "unbind");
            // A copy is stored as mtTaskInterface, and the original stays on the stack until
            // P.__index is set and mtpTaskInterface is published; the pop then leaves the stack as
            // it was.
            LuaDLL.lua_pushvalue(L, -1);
            LuaDLL.lua_setglobal(L, "mtTaskInterface");
            LuaDLL.lua_newtable(L);
            LuaDLL.lua_pushvalue(L, -2);
            LuaDLL.lua_setfield(L, -2, "__index");
            LuaDLL.lua_setglobal(L, "mtpTaskInterface");
            LuaDLL.lua_pop(L, 1);
        }

        public static void SetMtLink(IntPtr L)
        {
            // Same stack sequence as in the other binders: the three pushvalue(-4) calls pass the
            // function table, the name/__gc table and the inner table to createcstable. The inner
            // table then becomes the metatable of the name/__gc table, which is published as
            // TaskInterface.
            LuaDLL.lua_getglobal(L, "mtTaskInterface");
            LuaDLL.lua_newtable(L);
            LuaDLL.lua_pushstring(L, "TaskInterface");
            LuaDLL.lua_setfield(L, -2, "name");
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(LuaStatic.GameObjectGC));
            LuaDLL.lua_setfield(L, -2, "__gc");
            LuaDLL.lua_newtable(L);
            LuaDLL.lua_getglobal(L, "createcstable");
            LuaDLL.lua_pushvalue(L, -4);
            LuaDLL.lua_pushvalue(L, -4);
            LuaDLL.lua_pushvalue(L, -4);
            LuaDLL.lua_pcall(L, 3, 0, 0);
            LuaDLL.lua_setmetatable(L, -2);
            LuaDLL.lua_setglobal(L, "TaskInterface");
            LuaDLL.lua_pop(L, 1);
        }

        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int Init(IntPtr L)
        {
            // Lua arguments are not read; anything passed is ignored.
            TaskInterface.Init();
            return 0;
        }

        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int OnCmd_HostTaskData(IntPtr L)
        {
            BinaryReader binaryReader = null;
            // A nil first argument is forwarded as a null reader. Otherwise Funcs.GetObj fetches
            // the object for that Lua value and the explicit cast is applied, which throws
            // InvalidCastException if the object is not a BinaryReader.
            if (!LuaDLL.lua_isnil(L, 1))
            {
                binaryReader = (BinaryReader) Funcs.GetObj(L, 1);
            }
            else
            {
                binaryReader = null;
            }
            // The reader is handed on as is; this callback neither moves its position nor disposes
            // it.
            TaskInterface.OnCmd_HostTaskData(binaryReader);
            return 0;
        }

        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int OnCmd_TaskData(IntPtr L)
        {
            BinaryReader binaryReader = null;
            // Same nil-to-null handling as OnCmd_HostTaskData.
            if (!LuaDLL.lua_isnil(L, 1))
            {
                binaryReader = (BinaryReader) Funcs.GetObj(L, 1);
            }
            else
            {
                binaryReader = null;
            }
            // The order in which OnCmd_TaskData and OnCmd_HostTaskData are called is left entirely
            // to Lua.
            TaskInterface.OnCmd_TaskData(binaryReader);
            return 0;
        }
    }
}
