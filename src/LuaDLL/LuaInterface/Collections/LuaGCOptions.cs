/*
 * Collector control options numbered 0 through 7, matching the lua_gc option codes in Lua 5.1's
 * lua.h.
 */
using LuaInterface;

namespace LuaInterface
{
    public enum LuaGCOptions
    {
        LUA_GCSTOP = 0,
        LUA_GCRESTART = 1,
        LUA_GCCOLLECT = 2,
        LUA_GCCOUNT = 3,
        LUA_GCCOUNTB = 4,
        LUA_GCSTEP = 5,
        LUA_GCSETPAUSE = 6,
        LUA_GCSETSTEPMUL = 7,
    }
}
