using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Text;

namespace LuaInterface
{
    // The Lua 5.1 C API (Debian's liblua5.1) as the bindings call it; the macros of lua.h and lauxlib.h are written out here.
    public class LuaDLL
    {
        const string LUADLL = "liblua5.1.so.0";

        // delegates handed to Lua stay alive as long as the process: one instance for each callback
        static readonly Dictionary<LuaCSFunction, LuaCSFunction> pinned = new Dictionary<LuaCSFunction, LuaCSFunction>();

        [DllImport(LUADLL, CallingConvention = CallingConvention.Cdecl)]
        public static extern IntPtr luaL_newstate();
        [DllImport(LUADLL, CallingConvention = CallingConvention.Cdecl)]
        public static extern void luaL_openlibs(IntPtr L);
        [DllImport(LUADLL, CallingConvention = CallingConvention.Cdecl)]
        public static extern void lua_close(IntPtr L);
        [DllImport(LUADLL, CallingConvention = CallingConvention.Cdecl)]
        public static extern IntPtr lua_atpanic(IntPtr L, LuaCSFunction panicf);

        [DllImport(LUADLL, CallingConvention = CallingConvention.Cdecl)]
        public static extern int lua_gettop(IntPtr L);
        [DllImport(LUADLL, CallingConvention = CallingConvention.Cdecl)]
        public static extern void lua_settop(IntPtr L, int index);
        [DllImport(LUADLL, CallingConvention = CallingConvention.Cdecl)]
        public static extern void lua_pushvalue(IntPtr L, int index);
        [DllImport(LUADLL, CallingConvention = CallingConvention.Cdecl)]
        public static extern void lua_remove(IntPtr L, int index);
        [DllImport(LUADLL, CallingConvention = CallingConvention.Cdecl)]
        public static extern void lua_insert(IntPtr L, int index);
        [DllImport(LUADLL, CallingConvention = CallingConvention.Cdecl)]
        public static extern void lua_replace(IntPtr L, int index);
        [DllImport(LUADLL, CallingConvention = CallingConvention.Cdecl)]
        public static extern int lua_checkstack(IntPtr L, int extra);

        [DllImport(LUADLL, CallingConvention = CallingConvention.Cdecl)]
        static extern int lua_type(IntPtr L, int index);
        [DllImport(LUADLL, CallingConvention = CallingConvention.Cdecl, EntryPoint = "lua_isnumber")]
        static extern int lua_isnumber_(IntPtr L, int index);
        [DllImport(LUADLL, CallingConvention = CallingConvention.Cdecl, EntryPoint = "lua_isstring")]
        static extern int lua_isstring_(IntPtr L, int index);
        [DllImport(LUADLL, CallingConvention = CallingConvention.Cdecl, EntryPoint = "lua_isuserdata")]
        static extern int lua_isuserdata_(IntPtr L, int index);
        [DllImport(LUADLL, CallingConvention = CallingConvention.Cdecl)]
        public static extern int lua_rawequal(IntPtr L, int index1, int index2);

        [DllImport(LUADLL, CallingConvention = CallingConvention.Cdecl)]
        public static extern double lua_tonumber(IntPtr L, int index);
        [DllImport(LUADLL, CallingConvention = CallingConvention.Cdecl, EntryPoint = "lua_tointeger")]
        static extern IntPtr lua_tointeger_(IntPtr L, int index);
        [DllImport(LUADLL, CallingConvention = CallingConvention.Cdecl, EntryPoint = "lua_toboolean")]
        static extern int lua_toboolean_(IntPtr L, int index);
        [DllImport(LUADLL, CallingConvention = CallingConvention.Cdecl, EntryPoint = "lua_tolstring")]
        static extern IntPtr lua_tolstring_(IntPtr L, int index, out UIntPtr len);
        [DllImport(LUADLL, CallingConvention = CallingConvention.Cdecl, EntryPoint = "lua_objlen")]
        static extern UIntPtr lua_objlen_(IntPtr L, int index);
        [DllImport(LUADLL, CallingConvention = CallingConvention.Cdecl)]
        public static extern IntPtr lua_touserdata(IntPtr L, int index);

        [DllImport(LUADLL, CallingConvention = CallingConvention.Cdecl)]
        public static extern void lua_pushnil(IntPtr L);
        [DllImport(LUADLL, CallingConvention = CallingConvention.Cdecl)]
        public static extern void lua_pushnumber(IntPtr L, double n);
        [DllImport(LUADLL, CallingConvention = CallingConvention.Cdecl, EntryPoint = "lua_pushinteger")]
        static extern void lua_pushinteger_(IntPtr L, IntPtr n);
        [DllImport(LUADLL, CallingConvention = CallingConvention.Cdecl, EntryPoint = "lua_pushlstring")]
        static extern void lua_pushlstring_(IntPtr L, byte[] s, UIntPtr len);
        [DllImport(LUADLL, CallingConvention = CallingConvention.Cdecl)]
        static extern void lua_pushcclosure(IntPtr L, IntPtr fn, int n);
        [DllImport(LUADLL, CallingConvention = CallingConvention.Cdecl)]
        public static extern void lua_pushboolean(IntPtr L, bool b);

        [DllImport(LUADLL, CallingConvention = CallingConvention.Cdecl)]
        public static extern void lua_gettable(IntPtr L, int index);
        [DllImport(LUADLL, CallingConvention = CallingConvention.Cdecl)]
        public static extern void lua_getfield(IntPtr L, int index, string k);
        [DllImport(LUADLL, CallingConvention = CallingConvention.Cdecl)]
        public static extern void lua_rawgeti(IntPtr L, int index, int n);
        [DllImport(LUADLL, CallingConvention = CallingConvention.Cdecl)]
        public static extern int lua_next(IntPtr L, int index);
        [DllImport(LUADLL, CallingConvention = CallingConvention.Cdecl)]
        static extern void lua_createtable(IntPtr L, int narr, int nrec);
        [DllImport(LUADLL, CallingConvention = CallingConvention.Cdecl, EntryPoint = "lua_newuserdata")]
        static extern IntPtr lua_newuserdata_(IntPtr L, UIntPtr size);

        [DllImport(LUADLL, CallingConvention = CallingConvention.Cdecl)]
        public static extern void lua_settable(IntPtr L, int index);
        [DllImport(LUADLL, CallingConvention = CallingConvention.Cdecl)]
        public static extern void lua_setfield(IntPtr L, int index, string k);
        [DllImport(LUADLL, CallingConvention = CallingConvention.Cdecl)]
        public static extern void lua_rawseti(IntPtr L, int index, int n);
        [DllImport(LUADLL, CallingConvention = CallingConvention.Cdecl)]
        public static extern int lua_setmetatable(IntPtr L, int index);

        [DllImport(LUADLL, CallingConvention = CallingConvention.Cdecl, EntryPoint = "lua_call")]
        static extern void lua_call_(IntPtr L, int nargs, int nresults);
        [DllImport(LUADLL, CallingConvention = CallingConvention.Cdecl, EntryPoint = "lua_pcall")]
        static extern int lua_pcall_(IntPtr L, int nargs, int nresults, int errfunc);
        [DllImport(LUADLL, CallingConvention = CallingConvention.Cdecl, EntryPoint = "lua_error")]
        static extern int lua_error_(IntPtr L);

        // lua_error called by a C# function that Lua called is raised when the function returns: unwinding out of
        // its catch block would leave the runtime hanging at its next exception
        [ThreadStatic] static int s_callDepth;
        [ThreadStatic] static bool s_errorPending;

        public static int lua_error(IntPtr L)
        {
            if (s_callDepth == 0)
                return lua_error_(L);
            s_errorPending = true;
            return 0;
        }

        public static int lua_pcall(IntPtr L, int nargs, int nresults, int errfunc)
        {
            int depth = s_callDepth;
            int res = lua_pcall_(L, nargs, nresults, errfunc);
            s_callDepth = depth;
            return res;
        }

        [DllImport(LUADLL, CallingConvention = CallingConvention.Cdecl)]
        public static extern int luaL_ref(IntPtr L, int t);
        [DllImport(LUADLL, CallingConvention = CallingConvention.Cdecl)]
        public static extern void luaL_unref(IntPtr L, int t, int reference);
        [DllImport(LUADLL, CallingConvention = CallingConvention.Cdecl, EntryPoint = "luaL_loadbuffer")]
        static extern int luaL_loadbuffer_(IntPtr L, byte[] buff, UIntPtr sz, string name);
        [DllImport(LUADLL, CallingConvention = CallingConvention.Cdecl, EntryPoint = "luaL_loadbuffer")]
        static extern int luaL_loadbufferPtr_(IntPtr L, IntPtr buff, UIntPtr sz, string name);
        [DllImport(LUADLL, CallingConvention = CallingConvention.Cdecl)]
        public static extern int luaL_loadstring(IntPtr L, string s);

        public static void lua_pop(IntPtr L, int n) { lua_settop(L, -n - 1); }
        public static void lua_newtable(IntPtr L) { lua_createtable(L, 0, 0); }
        public static void lua_getglobal(IntPtr L, string name) { lua_getfield(L, LuaIndexes.LUA_GLOBALSINDEX, name); }
        public static void lua_setglobal(IntPtr L, string name) { lua_setfield(L, LuaIndexes.LUA_GLOBALSINDEX, name); }

        public static bool lua_isnil(IntPtr L, int index) { return lua_type(L, index) == (int)LuaTypes.LUA_TNIL; }
        public static bool lua_istable(IntPtr L, int index) { return lua_type(L, index) == (int)LuaTypes.LUA_TTABLE; }
        public static bool lua_isfunction(IntPtr L, int index) { return lua_type(L, index) == (int)LuaTypes.LUA_TFUNCTION; }
        public static bool lua_isboolean(IntPtr L, int index) { return lua_type(L, index) == (int)LuaTypes.LUA_TBOOLEAN; }
        public static bool lua_isnumber(IntPtr L, int index) { return lua_isnumber_(L, index) != 0; }
        public static bool lua_isstring(IntPtr L, int index) { return lua_isstring_(L, index) != 0; }
        public static bool lua_isuserdata(IntPtr L, int index) { return lua_isuserdata_(L, index) != 0; }

        public static bool lua_toboolean(IntPtr L, int index) { return lua_toboolean_(L, index) != 0; }
        public static int lua_tointeger(IntPtr L, int index) { return (int)lua_tointeger_(L, index).ToInt64(); }
        public static float lua_tofloat(IntPtr L, int index) { return (float)lua_tonumber(L, index); }
        public static int lua_objlen(IntPtr L, int index) { return (int)lua_objlen_(L, index).ToUInt64(); }
        public static int luaL_getn(IntPtr L, int index) { return lua_objlen(L, index); }

        public static byte[] lua_tolstring(IntPtr L, int index)
        {
            UIntPtr len;
            IntPtr str = lua_tolstring_(L, index, out len);
            if (str == IntPtr.Zero)
                return null;
            byte[] bytes = new byte[(int)len.ToUInt64()];
            Marshal.Copy(str, bytes, 0, bytes.Length);
            return bytes;
        }

        public static string lua_tostring(IntPtr L, int index)
        {
            byte[] bytes = lua_tolstring(L, index);
            return bytes == null ? null : Encoding.UTF8.GetString(bytes);
        }

        public static void lua_pushinteger(IntPtr L, int n) { lua_pushinteger_(L, new IntPtr(n)); }
        public static void lua_pushlstring(IntPtr L, byte[] s, int len) { lua_pushlstring_(L, s, new UIntPtr((uint)len)); }

        public static void lua_pushstring(IntPtr L, string s)
        {
            if (s == null)
            {
                lua_pushnil(L);
                return;
            }
            byte[] bytes = Encoding.UTF8.GetBytes(s);
            lua_pushlstring(L, bytes, bytes.Length);
        }

        public static void lua_pushstdcallcfunction(IntPtr L, LuaCSFunction function)
        {
            LuaCSFunction kept;
            lock (pinned)
            {
                if (!pinned.TryGetValue(function, out kept))
                {
                    // a C# exception must not cross the Lua frames, and lua_error called inside the function is
                    // raised when it has returned: both come back as a Lua error that pcall catches
                    kept = l =>
                    {
                        int depth = s_callDepth++;
                        int n = 0;
                        string exception = null;
                        try
                        {
                            n = function(l);
                        }
                        catch (Exception e)
                        {
                            exception = e.Message;
                        }
                        s_callDepth = depth;
                        if (exception == null && !s_errorPending)
                            return n;
                        s_errorPending = false;
                        if (exception != null)
                            lua_pushstring(l, exception);
                        return lua_error_(l);
                    };
                    pinned[function] = kept;
                }
            }
            lua_pushcclosure(L, Marshal.GetFunctionPointerForDelegate(kept), 0);
        }

        public static IntPtr lua_newuserdata(IntPtr L, int size) { return lua_newuserdata_(L, new UIntPtr((uint)size)); }

        public static int lua_call(IntPtr L, int nArgs, int nResults)
        {
            lua_call_(L, nArgs, nResults);
            return 0;
        }

        public static void lua_unref(IntPtr L, int reference) { luaL_unref(L, LuaIndexes.LUA_REGISTRYINDEX, reference); }

        public static int luaL_loadbuffer(IntPtr L, byte[] buff, int size, string name)
        {
            return luaL_loadbuffer_(L, buff, new UIntPtr((uint)size), name);
        }

        public static int luaL_loadbufferPtr(IntPtr L, IntPtr buff, int size, string name)
        {
            return luaL_loadbufferPtr_(L, buff, new UIntPtr((uint)size), name);
        }

        public static int luaL_dostring(IntPtr L, string chunk)
        {
            int result = luaL_loadstring(L, chunk);
            if (result != 0)
                return result;
            return lua_pcall(L, 0, LuaIndexes.LUA_MULTRET, 0);
        }
    }
}
