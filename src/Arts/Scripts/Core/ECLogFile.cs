using System;
using System.IO;
using UnityEngine;

// the game's log file, <AssetsPath>/Logs/game.log, written when EntryPoint.WriteLogFile is set:
// each log line up to EntryPoint.WriteLogLevel
public static class ECLogFile
{
    static StreamWriter s_writer;
    static ECLogLevel s_level;

    public static void Touch()
    {
        EntryPoint ep = EntryPoint.Instance;
        if (s_writer != null || ep == null || !ep.WriteLogFile)
        {
            return;
        }
        string dir = Path.Combine(ep.AssetsPath, "Logs");
        Directory.CreateDirectory(dir);
        s_writer = new StreamWriter(Path.Combine(dir, "game.log"), false);
        s_writer.AutoFlush = true;
        s_level = ep.WriteLogLevel;
        Application.logMessageReceived += OnLog;
    }

    static void OnLog(string condition, string stackTrace, LogType type)
    {
        ECLogLevel level = LevelOf(type);
        if (level > s_level)
        {
            return;
        }
        lock (s_writer)
        {
            s_writer.WriteLine(string.Format("{0:yyyy-MM-dd HH:mm:ss.fff} [{1}] {2}", DateTime.Now, level, condition));
            if (type == LogType.Exception && !string.IsNullOrEmpty(stackTrace))
            {
                s_writer.WriteLine(stackTrace);
            }
        }
    }

    static ECLogLevel LevelOf(LogType type)
    {
        switch (type)
        {
            case LogType.Exception: return ECLogLevel.Exception;
            case LogType.Error:
            case LogType.Assert: return ECLogLevel.Error;
            case LogType.Warning: return ECLogLevel.Warning;
            default: return ECLogLevel.Log;
        }
    }
}
