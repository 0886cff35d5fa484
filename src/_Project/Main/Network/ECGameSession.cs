using System.Collections.Generic;
using System.Security.Cryptography;
using System.Text;
using LANRAREL;
using LANRAREL.Common;
using LANRAREL.IO;
using UnityEngine;

/// <summary>
/// 游戏服务器会话：连接、登录握手（Challenge/Response/KeyExchange）、KeepAlive；
/// 收到的协议在 Tick 中排入列表，由 Lua 通过 GetProtocols 取走
/// </summary>
public class ECGameSession : NetClient
{
    public static Dictionary<int, int> GameDataSendFilterList = new Dictionary<int, int>();
    public const float KEEPALIVE_INTERVAL = 15.0f;

    private static ECGameSession s_instance;

    private readonly List<CommonData> m_received = new List<CommonData>();
    private readonly List<CommonData> m_protocols = new List<CommonData>();
    private string m_userName = string.Empty;
    private string m_password = string.Empty;
    private Octets m_deviceInfo = new Octets();
    private Octets m_channel = new Octets();
    private Octets m_platform = new Octets();
    private Octets m_subChannel = new Octets();
    private float m_time;

    public static ECGameSession Instance()
    {
        if (s_instance == null)
            s_instance = new ECGameSession();
        return s_instance;
    }

    public void ConnectToServer(string host, int port, string userName, string password, Octets deviceInfo)
    {
        Close();
        HostName = host;
        Port = port;
        m_userName = userName ?? string.Empty;
        m_password = password ?? string.Empty;
        m_deviceInfo = deviceInfo ?? new Octets();
        PollIO.Init();
        Protocol.Client(this);
    }

    public void Close()
    {
        Close(session);
    }

    public void SetChannel(Octets channel)
    {
        m_channel = channel ?? new Octets();
    }

    public void SetPlatform(Octets platform)
    {
        m_platform = platform ?? new Octets();
    }

    public void SetSubChannel(Octets subChannel)
    {
        m_subChannel = subChannel ?? new Octets();
    }

    public void SendNetData(Protocol protocol)
    {
        Session s = session;
        if (s != null)
            s.Send(protocol);
    }

    public void SendGameData(Command cmd)
    {
        GameDataSend p = new GameDataSend();
        p.data = cmd.encode();
        p.rawCommand = cmd;
        SendNetData(p);
    }

    public void Tick(float dt)
    {
        m_time += dt;
        lock (m_received)
        {
            m_protocols.AddRange(m_received);
            m_received.Clear();
        }
        if (session != null && m_time - KeepAlive.Lastsend >= KEEPALIVE_INTERVAL)
        {
            KeepAlive.Lastsend = m_time;
            SendNetData(new KeepAlive());
        }
    }

    /// <summary>the protocols received up to the last Tick; the caller clears the list</summary>
    public List<CommonData> GetProtocols()
    {
        return m_protocols;
    }

    /// <summary>answers the server's Challenge (nonce) with Response: HMAC-MD5 of the nonce keyed by MD5(user + password)</summary>
    public bool OnPrtc_Challenge(OctetsStream os)
    {
        Octets nonce;
        try
        {
            nonce = os.unmarshal_Octets();
        }
        catch (MarshalException)
        {
            return false;
        }
        if (session == null)
            return false;
        byte[] key = MD5.HashData(Encoding.UTF8.GetBytes(m_userName + m_password));
        Response r = new Response();
        r.identity = new Octets(Encoding.UTF8.GetBytes(m_userName));
        r.response = new Octets(HMACMD5.HashData(key, nonce.getBytes()));
        r.device_info = m_deviceInfo;
        r.channel = m_channel;
        r.platform = m_platform;
        r.subpanel = m_subChannel;
        SendNetData(r);
        return true;
    }

    /// <summary>answers the server's KeyExchange with the client's own nonce</summary>
    public bool OnPrtc_KeyExchange(OctetsStream os)
    {
        try
        {
            os.unmarshal_Octets();
        }
        catch (MarshalException)
        {
            return false;
        }
        if (session == null)
            return false;
        KeyExchange k = new KeyExchange();
        k.nonce = new Octets(RandomNumberGenerator.GetBytes(16));
        SendNetData(k);
        return true;
    }

    protected internal override void OnAddSession(Session session)
    {
        this.session = session;
        KeepAlive.Lastsend = m_time;
    }

    protected internal override void OnDelSession(Session session)
    {
        if (this.session == session)
            this.session = null;
    }

    protected internal override void OnAbortSession(Session session)
    {
        if (this.session == session)
            this.session = null;
    }

    public override string Identification()
    {
        return "ECGameSession";
    }

    protected internal override Protocol CreateProtocol(int type)
    {
        return new CommonData(type);
    }

    public override void OnRecvProtocol(Session session, Protocol protocol)
    {
        protocol.Syncinfo.RecvTime = Time.realtimeSinceStartup;
        if (protocol.getProtocolType() == KeepAlive.PROTOCOL_TYPE)
        {
            KeepAlive.LastReceive = m_time;
            return;
        }
        lock (m_received)
            m_received.Add((CommonData)protocol);
    }
}
