/*
 * Declares a callback taking a raw Lua state pointer and returning int, and a chunk reader.
 */
using System;


namespace LuaInterface
{
    public delegate int LuaCSFunction(IntPtr luaState);
    public delegate string LuaChunkReader(IntPtr luaState, ref ReaderInfo data, ref uint size);
}
