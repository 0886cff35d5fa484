using System;
using System.IO;
using System.Reflection;
using LANRAREL.Common;
using UnityEngine;
using Xunit;

// Lua on game objects, on data streams, and the GameUtil helpers, through the global class tables.
public class GameBindingTests
{
    // the mall read from Lua; a GameObject given an ECObjectComponent and a move behaviour moves on the
    // frames and calls its Lua finish callback; a method of an unbound mall is an error
    [Fact]
    public void LuaReadsTheMallAndMovesAGameObject()
    {
        using (GameLua lua = new GameLua())
        {
            object[] r = lua.Run(@"
                local mall = ECMall.Create()
                local loaded = mall:LoadMallData()
                local hot = mall:GetCatalogList()[1]
                local entry = hot.ItemList[2]
                local item = mall:FindItemByTid(entry.ItemTID)
                local missing = mall:GetItem(4)
                local mover = GameObject.GameObject('mover')
                GameUtil.AddECObjectComponent({}, mover, true)
                GameUtil.AddMoveBehavior(mover, Vector3.New(3, 0, 4), 30, function(state) finished = state end)
                mall:unbind()
                local ok, err = pcall(function() return mall:GetItem(1) end)
                return mover, loaded, hot.Name, entry.ShowModel, item.Name, item.CurrentPrice, missing, ok, err");
            GameObject mover = (GameObject)r[0];
            Assert.Equal(new object[] { true, "Hot", true, "Festival Costume", 450.0, null, false }, r[1..8]);
            Assert.Contains("nullobj call", (string)r[8]);
            Assert.NotNull(mover.GetComponent<ECObjectComponent>());
            FrameDriver.Step();
            FrameDriver.Step();
            Assert.Equal(2f, mover.transform.position.magnitude, 3);
            Assert.Null(lua.Run("return finished")[0]);
            Assert.True(FrameDriver.RunUntil(() => lua.Run("return finished")[0] != null, 10));
            Assert.Equal(new Vector3(3, 0, 4), mover.transform.position);
            Assert.Equal(1.0, lua.Run("return finished")[0]);
        }
    }

    // values go into an OctetsStream and a BinaryWriter and come back out, lines out of a ByteReader;
    // reading past the end is an error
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
                local br = ByteReader.ByteReaderWithBytes('first\n\nthird')
                local lines = { br:ReadLine(), br:ReadLine2(false), br:ReadLine() }
                return os, n, d, c, ByteArray.createByteArray(o).string, ok, err, rd:ReadInt32(), rd:ReadSingle(), rd:ReadUnicodeString(4), w.length,
                    table.concat(lines, '|'), br.canRead");
            Assert.Equal(4 + 8 + 2 + 3, ((OctetsStream)r[0]).size());
            Assert.Equal(new object[] { -5.0, 2.5, 300.0, "ab", false }, r[1..6]);
            Assert.Contains("not enough data", (string)r[6]);
            Assert.Equal(new object[] { 7.0, 1.5, "hi", 12.0, "first||third", false }, r[7..]);
        }
    }

    // GameUtil's timer on an object's ECObjectComponent fires on the frames, the global timer list counts,
    // files under the assets path are read and deleted, a time is split, a resource goes in and out of the cache;
    // a file function given no path reports its error
    [Fact]
    public void LuaUsesTheGameUtilHelpers()
    {
        FieldInfo instance = typeof(EntryPoint).GetField("m_instance", BindingFlags.NonPublic | BindingFlags.Static);
        object previous = instance.GetValue(null);
        using (GameLua lua = new GameLua())
        {
            GameObject host = new GameObject("EntryPoint");
            host.SetActive(false);
            EntryPoint ep = host.AddComponent<EntryPoint>();
            ep.AssetsPath = Directory.CreateTempSubdirectory().FullName;
            instance.SetValue(null, ep);
            try
            {
                File.WriteAllText(Path.Combine(ep.AssetsPath, "note.txt"), "written by C#");
                object[] r = lua.Run(@"
                    fired = 0
                    local timed = GameObject.GameObject('timed')
                    GameUtil.AddECObjectComponent({}, timed, false)
                    GameUtil.AddTimer(timed, 0.1, true, function() fired = fired + 1 end)
                    local gid = GameUtil.AddGlobalTimer(5, true, function() end)
                    local globals = GameUtil.GetGlobalTimerCount()
                    GameUtil.RemoveGlobalTimer(gid)
                    local text = GameUtil.ReadFileAllContent('note.txt')
                    local deleted = GameUtil.DeleteFile('note.txt')
                    GameUtil.CreateDirectoryForFile('saves/slot1/data.bin')
                    local y, m, d, wd, h, mi, s = GameUtil.SystemLocalTime(1700000000)
                    local cached = GameObject.GameObject('cached')
                    local before = GameUtil.GetResCacheCount()
                    GameUtil.AddResCache('gt/cached', cached, nil)
                    local count = GameUtil.GetResCacheCount() - before
                    local found = GameUtil.FindResCache('gt/cached')
                    local ok, err = pcall(GameUtil.ReadFileAllContent, nil)
                    return globals, GameUtil.GetGlobalTimerCount(), text, deleted, y * 10000 + m * 100 + d, h * 3600 + mi * 60 + s,
                        count, found, GameUtil.GetResCacheCount() - before, ok, err");
                DateTime local = DateTimeOffset.FromUnixTimeSeconds(1700000000).LocalDateTime;
                Assert.Equal(new object[] { 1.0, 0.0, "written by C#", true }, r[..4]);
                Assert.False(File.Exists(Path.Combine(ep.AssetsPath, "note.txt")));
                Assert.True(Directory.Exists(Path.Combine(ep.AssetsPath, "saves", "slot1")));
                Assert.Equal(new object[] { local.Year * 10000.0 + local.Month * 100 + local.Day, local.TimeOfDay.TotalSeconds, 1.0 }, r[4..7]);
                Assert.Equal("cached", ((GameObject)r[7]).name);
                Assert.Equal(new object[] { 0.0, false, "ReadFileAllContent: param 1 must be string" }, r[8..]);
                for (int i = 0; i < 10; i++)
                    FrameDriver.Step();
                Assert.Equal(1.0, lua.Run("return fired")[0]);
            }
            finally
            {
                instance.SetValue(null, previous);
            }
        }
    }
}
