using System;
using System.IO;
using System.IO.Compression;
using System.Reflection;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using LANRAREL;
using LANRAREL.Common;
using Xunit;

public class ProtocolTests
{
    static Octets O(string s) { return new Octets(Encoding.UTF8.GetBytes(s)); }
    static byte[] Wire(Protocol p) { return p.marshal(new OctetsStream()).getBytes(); }
    static object Value(object o) { return o is Octets ? ((Octets)o).getBytes() : o; }

    class TaskNotify : Command
    {
        public TaskNotify() : base(22) { }
        public override void marshal(BinaryWriter bw) { bw.Write(7); }
    }

    [Fact]
    public void ProtocolsAndValuesMarshalBackToEqualValues()
    {
        Protocol[] cases =
        {
            new DirInfo { serverList = O("gates"), version = O("1.0"), versionList = O("1.0,0.9"), serverListLength = 5, versionLength = 3, versionListLength = 7 },
            new GameDataSend { data = O("\x16\0payload") },
            new KeepAlive { code = -3 },
            new ProtocolDefault(),
            new KeyExchange { nonce = O("nonce") },
            new MarshalData { data = O("md"), localsid = 0xFFFFFFF0 },
            new Response { identity = O("user"), userid = -7, algo = 2, response = O("r"), device_info = O("dev"), channel = O("ch"), platform = O("pf"), ext = O("x"), subpanel = O(new string('s', 300)) },
        };
        foreach (Protocol p in cases)
        {
            Protocol back = Protocol.Create(p.getProtocolType());
            back.unmarshal(OctetsStream.wrap(new Octets(Wire(p))));
            foreach (FieldInfo f in p.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
                Assert.Equal(Value(f.GetValue(p)), Value(f.GetValue(back)));
            Assert.Equal(Wire(p), Wire((Protocol)p.Clone()));
        }
        CommonData cd = new CommonData(7, new OctetsStream().marshal_int(42));
        CommonData cdBack = new CommonData(7);
        cdBack.unmarshal(OctetsStream.wrap(new Octets(Wire(cd))));
        Assert.Equal(42, cdBack.GetData().unmarshal_int());

        // big-endian integers, compact lengths, Octets as compact length + bytes, a protocol as type + Octets
        Assert.Equal(new byte[] { 1, 2, 3, 4, 0x7F, 0x80, 0x80, 0xC0, 0, 0x40, 0, 0xE0, 0x20, 0, 0, 0, 2, (byte)'o', (byte)'k' },
            new OctetsStream().marshal_int(0x01020304).compact_uint32(0x7F).compact_uint32(0x80).compact_uint32(0x4000).compact_uint32(0x20000000).marshal(O("ok")).getBytes());
        Assert.Equal(new byte[] { 90, 1, 0xFD }, new KeepAlive { code = -3 }.encode().getBytes());

        OctetsStream os = new OctetsStream();
        uint[] us = { 0, 0x7F, 0x80, 0x3FFF, 0x4000, 0x1FFFFFFF, 0x20000000, uint.MaxValue };
        int[] ss = { 0, 0x3F, -0x3F, 0x40, -0x40, 0x1FFF, -0x2000, 0x0FFFFFFF, -0x10000000, int.MaxValue, int.MinValue };
        foreach (uint u in us)
            os.compact_uint32(u);
        foreach (int s in ss)
            os.compact_sint32(s);
        os.marshal_short(-2).marshal_ushort(65535).marshal_sbyte(-1).marshal_boolean(true).marshal_ulong(ulong.MaxValue - 1).marshal_float(1.5f).marshal_double(-2.25);
        foreach (uint u in us)
            Assert.Equal(u, os.uncompact_uint32());
        foreach (int s in ss)
            Assert.Equal(s, os.uncompact_sint32());
        Assert.Equal(-2, os.unmarshal_short());
        Assert.Equal(65535, os.unmarshal_ushort());
        Assert.Equal(-1, os.unmarshal_sbyte());
        Assert.True(os.unmarshal_boolean());
        Assert.Equal(ulong.MaxValue - 1, os.unmarshal_ulong());
        Assert.Equal(1.5f, os.unmarshal_float());
        Assert.Equal(-2.25, os.unmarshal_double());
    }

    [Fact]
    public void ShortOrCorruptStreamThrowsMarshalException()
    {
        byte[] wire = Wire(new Response { identity = O("user"), response = O("r") });
        for (int n = 0; n < wire.Length; n++)
            Assert.Throws<MarshalException>(() => new Response().unmarshal(OctetsStream.wrap(new Octets(wire, 0, n))));
        Assert.Throws<MarshalException>(() => OctetsStream.wrap(new Octets(new byte[] { 5, 1, 2 })).unmarshal_Octets());
        Assert.Throws<MarshalException>(() => OctetsStream.wrap(new Octets(new byte[] { 0xC0, 1 })).uncompact_uint32());
    }

    [Fact]
    public void DirClientGetsServerListFromLoopbackServer()
    {
        string list = "<gates><gate name=\"loopback\" address=\"127.0.0.1\" port=\"29000\"/></gates>";
        byte[] raw = Encoding.UTF8.GetBytes(list);
        MemoryStream ms = new MemoryStream();
        using (ZLibStream z = new ZLibStream(ms, CompressionLevel.Optimal, true))
            z.Write(raw, 0, raw.Length);
        using (LoopbackServer server = new LoopbackServer(new DirInfo { serverList = new Octets(ms.ToArray()), serverListLength = (uint)raw.Length }))
        {
            // DirClient is internal to the game: reached by name, as ProgramUpdate calls it
            Type dc = typeof(Protocol).Assembly.GetType("LANRAREL.DirClient");
            object client = dc.GetMethod("GetInstance").Invoke(null, null);
            Assert.NotNull(dc.GetMethod("RequestInfo").Invoke(null, new object[] { "127.0.0.1", server.Port }));
            Assert.True(SpinWait.SpinUntil(() => (bool)dc.GetMethod("HasGotInfo").Invoke(client, null), 5000));
            Assert.Equal(list, dc.GetMethod("GetServerList").Invoke(client, null));
            // the directory client is the game's singleton: forget this list, as the game after a restart
            dc.GetField("m_dirInfo", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(client, null);
        }
    }

    [Fact]
    public void GameSessionAnswersChallengeSendsGameDataAndKeepsAlive()
    {
        byte[] nonce = { 9, 8, 7, 6 };
        using (LoopbackServer server = new LoopbackServer(new CommonData(1, new OctetsStream().marshal(new Octets(nonce)))))
        {
            ECGameSession gs = ECGameSession.Instance();
            gs.ConnectToServer("127.0.0.1", server.Port, "user", "pw", O("device"));
            CommonData challenge = null;
            Assert.True(SpinWait.SpinUntil(() => { gs.Tick(0); challenge = gs.GetProtocols().Find(p => p.getProtocolType() == 1); return challenge != null; }, 5000));

            Assert.True(gs.OnPrtc_Challenge(challenge.GetData()));
            Tuple<int, OctetsStream> got = server.Next();
            Assert.Equal(Response.PROTOCOL_TYPE, got.Item1);
            Response r = new Response();
            r.unmarshal(got.Item2);
            Assert.Equal("user", Encoding.UTF8.GetString(r.identity.getBytes()));
            Assert.Equal(HMACMD5.HashData(MD5.HashData(Encoding.UTF8.GetBytes("userpw")), nonce), r.response.getBytes());

            gs.SendGameData(new TaskNotify());
            got = server.Next();
            Assert.Equal(GameDataSend.PROTOCOL_TYPE, got.Item1);
            Assert.Equal(new byte[] { 22, 0, 7, 0, 0, 0 }, got.Item2.unmarshal_Octets().getBytes());

            gs.Tick(ECGameSession.KEEPALIVE_INTERVAL);
            Assert.Equal(KeepAlive.PROTOCOL_TYPE, server.Next().Item1);
            Assert.True(SpinWait.SpinUntil(() => KeepAlive.LastReceive > 0, 5000));
            gs.Close();
        }
    }
}
