using System;
using Object = UnityEngine.Object;
using UnityEngine;

namespace LuaInterface
{
    public sealed class LuaIndexes
    {
        public LuaIndexes()
        {
        }
        public static int LUA_REGISTRYINDEX = -10000;
        public static int LUA_ENVIRONINDEX = -10001;
        public static int LUA_GLOBALSINDEX = -10002;
        public static int LUA_MULTRET = -1;
    }

    public sealed class LUAREF
    {
        public LUAREF()
        {
        }
        public static int LUA_NOREF = -2;
    }

    public class LUACALLBACKFUNC
    {
        public int funcRef;
        public LUACALLBACKFUNC(int func = -2)
        {
            funcRef = func;
        }
    }

    public class MonoPInvokeCallbackAttribute : Attribute 
    {
        private Type type;
        public MonoPInvokeCallbackAttribute(Type t)
        {
            type = t;
        }
    }

    public class LuaState : IDisposable
    {
        public IntPtr L;

        internal LuaCSFunction panicCallback;
        internal LuaCSFunction printFunction;
        internal LuaCSFunction pcallFunction;
        internal LuaCSFunction warnFunction;
        internal LuaCSFunction loadfileFunction;
        internal LuaCSFunction loaderFunction;
        internal LuaCSFunction dofileFunction;

        internal int errorFuncRef;

        internal LuaL_Reg[] GData_funcs;

        internal LuaL_Reg[] Debug_funcs;

        internal LuaL_Reg[] Animation_funcs;
        internal LuaL_Reg[] GameObject_funcs;
        internal LuaL_Reg[] Vector3_funcs;

        private string mtindex2 = @"
function createcstable(mt,cst,csmt)
	cst.__index  =   cs_index(mt)
	cst.__newindex = cs_newindex(mt)
	csmt.__index = csmt_index(mt)
	csmt.__newindex = csmt_newindex(mt);
end
";
        private string preload = @"
require 'Types.Vector2'
require 'Types.Vector3'
require 'Types.Rect'
";
        public LuaState()
        {
            L = LuaDLL.luaL_newstate();
            LuaDLL.luaL_openlibs(L);
            LuaDLL.lua_pushstring(L, "LUAINTERFACE LOADED");
            LuaDLL.lua_pushboolean(L, true);
            LuaDLL.lua_settable(L, LuaIndexes.LUA_REGISTRYINDEX);

            panicCallback = new LuaCSFunction(LuaStatic.panic);
            LuaDLL.lua_atpanic(L, panicCallback);

            warnFunction = new LuaCSFunction(LuaStatic.warn);
            LuaDLL.lua_pushstdcallcfunction(L, warnFunction);
            LuaDLL.lua_setfield(L, LuaIndexes.LUA_GLOBALSINDEX, "warn");

            printFunction = new LuaCSFunction(LuaStatic.print);
            LuaDLL.lua_pushstdcallcfunction(L, printFunction);
            LuaDLL.lua_setfield(L, LuaIndexes.LUA_GLOBALSINDEX, "print");

            pcallFunction = new LuaCSFunction(LuaStatic.pcall);
            LuaDLL.lua_pushstdcallcfunction(L, pcallFunction);
            LuaDLL.lua_setfield(L, LuaIndexes.LUA_GLOBALSINDEX, "pcall");

            loadfileFunction = new LuaCSFunction(LuaStatic.loadfile);
            LuaDLL.lua_pushstdcallcfunction(L, loadfileFunction);
            LuaDLL.lua_setfield(L, LuaIndexes.LUA_GLOBALSINDEX, "loadfile");

            dofileFunction = new LuaCSFunction(LuaStatic.dofile);
            LuaDLL.lua_pushstdcallcfunction(L, dofileFunction);
            LuaDLL.lua_setfield(L, LuaIndexes.LUA_GLOBALSINDEX, "dofile");

            LuaDLL.lua_pushstdcallcfunction(L, LuaStatic.errorFunc_traceback);
            errorFuncRef = LuaDLL.luaL_ref(L, LuaIndexes.LUA_REGISTRYINDEX);

            if (LuaStatic.loadbuffer(L, mtindex2, "mtindex2") != 0
                            || LuaDLL.lua_pcall(L, 0, LuaIndexes.LUA_MULTRET, 0) != 0)
            {
                Debug.Log("Init mtindex error");
                return;
            }
            Debug_funcs = new LuaL_Reg[]
            {
                new LuaL_Reg( "GetObjectCount", LuaStatic.Debug_GetObjectCount),
                new LuaL_Reg( "LogError", LuaStatic.Debug_LogError),
                new LuaL_Reg( "LogWarning", LuaStatic.Debug_LogWarning),
                new LuaL_Reg( "LogInfo", LuaStatic.Debug_LogInfo),
            };
            LuaL_Reg.LuaL_SetFuncs(L, "Debug", Debug_funcs);

            loaderFunction = new LuaCSFunction(LuaStatic.loader);
            LuaDLL.lua_pushstdcallcfunction(L, loaderFunction);
            int top = LuaDLL.lua_gettop(L);
            LuaDLL.lua_getfield(L, LuaIndexes.LUA_GLOBALSINDEX, "package");
            LuaDLL.lua_getfield(L, -1, "loaders");
            int loaders = LuaDLL.lua_gettop(L);
            for (int nLen = LuaDLL.luaL_getn(L, loaders) + 1; nLen > 1; nLen--)
            {
                LuaDLL.lua_rawgeti(L, loaders, nLen - 1);
                LuaDLL.lua_rawseti(L, loaders, nLen);
            }
            LuaDLL.lua_pushvalue(L, top);
            LuaDLL.lua_rawseti(L, loaders, 1);

            LuaDLL.lua_settop(L, 0);
        }
        public void RegisterCSFuncs()
        {
            Lua_Register.Register(L);
            Lua_Register.SetMtLink(L);
        }
        public bool Preload()
        {
            return DoString(preload, true);
        }
        public void Close()
        {
            if (L != IntPtr.Zero)
            {
                LuaDLL.lua_close(L);
                L = IntPtr.Zero;
            }
        }

        public void Dispose()
        {
            Dispose(true);
            GC.Collect();
            GC.WaitForPendingFinalizers();
        }

        public virtual void Dispose(bool dispose)
        {
        }

        public bool DoString(string chunk, bool popResult = true)
        {
            return DoString(chunk, "chunk", popResult);
        }

        public bool DoString(string chunk, string chunkName, bool popResult)
        {
            int top = LuaDLL.lua_gettop(L);
            if (LuaStatic.loadbuffer(L, chunk, chunkName) == 0)
            {
                if (PCall(0, LuaIndexes.LUA_MULTRET))
                {
                    LuaDLL.lua_settop(L, top);
                    return true;
                }
                else
                {
                    LuaDLL.lua_pop(L, 1);
                    return false;
                }
            }
            LuaDLL.lua_settop(L, top);
            return false;
        }
        public void Call(int nArgs)
        {
            int nBase = LuaDLL.lua_gettop(L) - nArgs - 1;
            LuaDLL.lua_rawgeti(L, LuaIndexes.LUA_REGISTRYINDEX, errorFuncRef);
            LuaDLL.lua_insert(L, nBase + 1);

            if (LuaDLL.lua_pcall(L, nArgs, 0, nBase + 1) != 0)
            {
                LuaDLL.lua_remove(L, nBase + 1);
                Debug.LogError(LuaDLL.lua_tostring(L, -1));
                LuaDLL.lua_pop(L, 1);
            }
            else
            {
                LuaDLL.lua_remove(L, nBase + 1);
            }
        }

        public bool PCall(int nArgs, int nResults)
        {
            int nBase = LuaDLL.lua_gettop(L) - nArgs - 1;
            LuaDLL.lua_rawgeti(L, LuaIndexes.LUA_REGISTRYINDEX, errorFuncRef);
            LuaDLL.lua_insert(L, nBase + 1);

            if (LuaDLL.lua_pcall(L, nArgs, nResults, nBase + 1) != 0)
            {
                LuaDLL.lua_remove(L, nBase + 1);
                Debug.LogError(LuaDLL.lua_tostring(L, -1));
                return false;
            }
            else
            {
                LuaDLL.lua_remove(L, nBase + 1);
                return true;
            }
        }

        public string GetFunctionInfo()
        {
            LuaDLL.lua_getglobal(L, "FormatFunctionInfo");
            if (LuaDLL.lua_isfunction(L, -1))
            {
                LuaDLL.lua_pushvalue(L, -2);
                if (PCall(1, 1))
                {
                    var info = LuaDLL.lua_tostring(L, -1);
                    LuaDLL.lua_pop(L, 2);
                    return info;
                }
                else
                {
                    var error = LuaDLL.lua_tostring(L, -1);
                    LuaDLL.lua_pop(L, 2);
                    return error;
                }
            }
            LuaDLL.lua_pop(L, 2);
            return "failed to call FormatFunctionInfo";
        }

        public string GetRegistryFunctionInfo(int index)
        {
            LuaDLL.lua_rawgeti(L, LuaIndexes.LUA_REGISTRYINDEX, index);
            return GetFunctionInfo();
        }

        public bool PCallWithFunctionInfo(int nArgs, int nResults)
        {
            if (PCall(nArgs, nResults))
            {
                return true;
            }
            var error = LuaDLL.lua_tostring(L, -1);
            LuaDLL.lua_pop(L, 1);
            LuaDLL.lua_pushvalue(L, -1);
            error = string.Format("{0}\ncallback: {1}", error, GetFunctionInfo());
            LuaDLL.lua_pushstring(L, error);
            return false;
        }

        public bool PCallWithFunctionInfoAndProfile(int nArgs, int nResults)
        {
            var top = LuaDLL.lua_gettop(L);
            LuaDLL.lua_pushvalue(L, top - nArgs - 1);
            var info = GetFunctionInfo();
            if (PCall(nArgs, nResults))
            {
                return true;
            }
            var error = LuaDLL.lua_tostring(L, -1);
            error = string.Format("{0}\ncallback: {1}", error, info);
            LuaDLL.lua_pushstring(L, error);
            return false;
        }
    }
}
