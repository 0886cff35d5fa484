// Stand-in for BuglyInit, the game's start-up wrapper of Tencent's Bugly crash-report SDK: there is no report
// server here; Init turns crash reporting on once, and an unhandled exception is then reported to the log.
using System;

public static class BuglyInit
{
    public static bool Initialized { get; private set; }

    public static void Init()
    {
        if (Initialized)
        {
            return;
        }
        Initialized = true;
        AppDomain.CurrentDomain.UnhandledException += delegate(object sender, UnhandledExceptionEventArgs e)
        {
            UnityEngine.Debug.LogError("Bugly crash report: " + e.ExceptionObject);
        };
    }
}
