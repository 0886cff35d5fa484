using System;
using System.Diagnostics;
using UnityEngine;
using Debug = UnityEngine.Debug;

// logs the process's memory at the stages of the start, against what it was at InitChecker
public static class MemInfoCheckHelper
{
    static long s_baseManaged;
    static long s_baseProcess;

    public static void InitChecker()
    {
        s_baseManaged = GC.GetTotalMemory(false);
        s_baseProcess = Process.GetCurrentProcess().WorkingSet64;
    }

    public static void CheckMemInfo(string stage)
    {
        Debug.Log(string.Format("MemInfo [{0}]: {1}", stage, Describe()));
    }

    public static void OutputMemInfo()
    {
        GUI.Label(new Rect(10, 10, 1000, 50), Describe());
    }

    static string Describe()
    {
        long managed = GC.GetTotalMemory(false);
        long process = Process.GetCurrentProcess().WorkingSet64;
        return string.Format("managed {0} KB ({1:+#;-#;0} KB), process {2} KB ({3:+#;-#;0} KB)",
            managed >> 10, (managed - s_baseManaged) >> 10, process >> 10, (process - s_baseProcess) >> 10);
    }
}
