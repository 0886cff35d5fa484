/*
 * Pairs chunk text with a finished flag; LuaChunkReader takes it by ref, so its changes reach the
 * caller.
 */
using System;

namespace LuaInterface
{
    public struct ReaderInfo
    {
        public String chunkData;
        public bool finished;
    }
}
