using System;
using System.Collections.Generic;
using System.Diagnostics;

// a cool-down counting down: CurTime of MaxTime seconds left
public class CoolDownItem
{
    public float CurTime;
    public float MaxTime;
}

// the server's time (as an offset from the local clock), the time-zone bias and the cool-downs
public class ECTimeManager
{
    static readonly DateTime s_epoch = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);
    static readonly Stopwatch s_clock = Stopwatch.StartNew();

    // server milliseconds from epoch minus local milliseconds from epoch
    public static double ServerDeltaTime = 0;
    public static byte MoveStampSn = 0;

    // local milliseconds from start when the last server time stamp came
    double m_stampRecvTime = 0;
    // minutes, UTC = local time + bias
    int m_timeZoneBias = -(int)TimeZoneInfo.Local.BaseUtcOffset.TotalMinutes;
    Dictionary<int, CoolDownItem> m_coolDowns = new Dictionary<int, CoolDownItem>();

    public static double GetMillisecondsFromEpoch()
    {
        return (DateTime.UtcNow - s_epoch).TotalMilliseconds;
    }

    public static double GetMillisecondsFromStart()
    {
        return s_clock.Elapsed.TotalMilliseconds;
    }

    // serverTime: the server's GMT seconds, received at recvTime (GetMillisecondsFromStart)
    public void OnCmd_ServerTimeStamp(double recvTime, int serverTime, int httpTime)
    {
        double localAtRecv = GetMillisecondsFromEpoch() - (GetMillisecondsFromStart() - recvTime);
        ServerDeltaTime = serverTime * 1000.0 - localAtRecv;
        m_stampRecvTime = recvTime;
    }

    // the server's GMT seconds now
    public int GetServerGMTTime()
    {
        return (int)((GetMillisecondsFromEpoch() + ServerDeltaTime) / 1000.0);
    }

    // milliseconds since the last server time stamp
    public int GetServerTimeStampDelta()
    {
        return (int)(GetMillisecondsFromStart() - m_stampRecvTime);
    }

    public int GetTimeZoneBias()
    {
        return m_timeZoneBias;
    }

    public void SetTimeZoneBias(int bias)
    {
        m_timeZoneBias = bias;
    }

    public void SetCoolDownData(int index, float curTime, float maxTime)
    {
        CoolDownItem item;
        if (!m_coolDowns.TryGetValue(index, out item))
        {
            item = new CoolDownItem();
            m_coolDowns[index] = item;
        }
        item.CurTime = curTime;
        item.MaxTime = maxTime;
    }

    public CoolDownItem GetCoolDownData(int index)
    {
        CoolDownItem item;
        m_coolDowns.TryGetValue(index, out item);
        return item;
    }

    public void Tick(float dt)
    {
        foreach (CoolDownItem item in m_coolDowns.Values)
        {
            item.CurTime = Math.Max(0f, item.CurTime - dt);
        }
    }
}
