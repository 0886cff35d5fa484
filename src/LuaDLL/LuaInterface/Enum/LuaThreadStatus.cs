/*
 * Thread status codes start at 1, so LUA_ERRRUN through LUA_ERRERR are 2 to 5.
 */
namespace LuaInterface
{
    public enum LuaThreadStatus
    {
        LUA_YIELD = 1,
        LUA_ERRRUN,
        LUA_ERRSYNTAX,
        LUA_ERRMEM,
        LUA_ERRERR
    }
}
