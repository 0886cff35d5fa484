using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using UnityEngine;

// times each frame from Update to LateUpdate while Recording; the frames the Lua profiler ran in are marked, and
// those recorded while LocalFlag is on
public class QProfilerUtil
{
    struct FrameRecord
    {
        public int frame;
        public double ms;
        public bool lua;
        public bool local;
    }

    // the frames kept: the last minute at 60 frames a second
    const int MaxRecords = 3600;

    static QProfilerUtil s_instance = new QProfilerUtil();
    static int s_luaFrame = -1;

    Stopwatch m_watch = new Stopwatch();
    Queue<FrameRecord> m_records = new Queue<FrameRecord>();

    public bool Recording = true;
    public bool LocalFlag;

    public static QProfilerUtil Instance()
    {
        return s_instance;
    }

    public static void exp_lua_profiler_update(int frame)
    {
        s_luaFrame = frame;
    }

    // writes the kept frames that took threshold milliseconds or more: frame, milliseconds, lua, local
    public static void profiler_savefile(string fname, double threshold)
    {
        using (StreamWriter w = new StreamWriter(fname))
        {
            foreach (FrameRecord r in s_instance.m_records)
            {
                if (r.ms >= threshold)
                {
                    w.WriteLine(string.Format("{0}\t{1:0.###}\t{2}\t{3}", r.frame, r.ms, r.lua ? 1 : 0, r.local ? 1 : 0));
                }
            }
        }
    }

    public void ClearRecords()
    {
        m_records.Clear();
    }

    public void UpdateQProfiler()
    {
        if (Recording)
        {
            m_watch.Restart();
        }
    }

    public void LateUpdateQProfiler()
    {
        if (!m_watch.IsRunning)
        {
            return;
        }
        m_watch.Stop();
        FrameRecord r = new FrameRecord();
        r.frame = Time.frameCount;
        r.ms = m_watch.Elapsed.TotalMilliseconds;
        r.lua = s_luaFrame == r.frame;
        r.local = LocalFlag;
        m_records.Enqueue(r);
        if (m_records.Count > MaxRecords)
        {
            m_records.Dequeue();
        }
    }
}
