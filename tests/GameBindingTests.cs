using System;
using System.IO;
using LANRAREL.Common;
using UnityEngine;
using Xunit;

// Jobs 10, 11 and 12: Lua on game objects, on data streams, and the GameUtil helpers, through the global class tables.
public class GameBindingTests
{
    // job 11: values go into an OctetsStream and a BinaryWriter and come back out; reading past the end is an error
    [Fact]
    public void LuaWritesAndReadsDataStreams()
    {
        using (GameLua lua = new GameLua())
        {
            object[] r = lua.Run(@"
                local os = OctetsStream.OctetsStream()
                os:marshal_int(-5)
                os:marshal_double(2.5)
                os:compact_uint32(300)
                os:marshal_Octets(Octets.Octets2('ab'))
                local n, d, c, o = os:unmarshal_int(), os:unmarshal_double(), os:uncompact_uint32(), os:unmarshal_Octets()
                local ok, err = pcall(function() return os:unmarshal_int() end)
                local w = BinaryWriter.Create()
                w:WriteInt32(7)
                w:WriteSingle(1.5)
                w:WriteUnicodeString('hi')
                local rd = BinaryReader.Create(Octets.Create(w))
                return os, n, d, c, ByteArray.createByteArray(o).string, ok, err, rd:ReadInt32(), rd:ReadSingle(), rd:ReadUnicodeString(4), w.length");
            Assert.Equal(4 + 8 + 2 + 3, ((OctetsStream)r[0]).size());
            Assert.Equal(new object[] { -5.0, 2.5, 300.0, "ab", false }, r[1..6]);
            Assert.Contains("not enough data", (string)r[6]);
            Assert.Equal(new object[] { 7.0, 1.5, "hi", 12.0 }, r[7..]);
        }
    }
}
