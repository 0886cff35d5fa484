using System;

namespace LuaInterface
{
    // 64-bit integers cross to Lua as 8-byte strings, least significant byte first
    public class LuaUInt64
    {
        public static ulong BytesToUInt64(byte[] bytes)
        {
            ulong value = 0;
            for (int i = Math.Min(bytes.Length, 8) - 1; i >= 0; --i)
                value = (value << 8) | bytes[i];
            return value;
        }

        public static byte[] UInt64ToBytes(ulong value)
        {
            byte[] bytes = new byte[8];
            for (int i = 0; i < 8; ++i, value >>= 8)
                bytes[i] = (byte)value;
            return bytes;
        }
    }
}
