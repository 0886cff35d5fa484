// what EntryPoint notes each frame: when it last ran, when the process came back from a pause, the network kind
public static class EntryPointCache
{
    // seconds after a resume during which the process counts as just resumed
    const double JustResumedSeconds = 5;

    public static double LastUpdateTime;
    public static double LastResumeTime;
    public static bool IsWirelessNetwork;

    public static bool IsJustResumed()
    {
        return ECUtility.GetTime() - LastResumeTime < JustResumedSeconds;
    }
}
