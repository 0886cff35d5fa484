using System.IO;
using UnityEngine;

// Files shipped with the program in the streaming assets. A debug folder set by SetDebugBaseDir (the game sets its
// assets path) is looked into first, so a file placed there stands in for the shipped one.
public static class StreamingAssetHelper
{
    static string s_debugBaseDir;

    public static void SetDebugBaseDir(string dir)
    {
        s_debugBaseDir = dir;
    }

    public static string MakePath(string relativePath)
    {
        if (!string.IsNullOrEmpty(s_debugBaseDir))
        {
            string debugPath = Path.Combine(s_debugBaseDir, relativePath);
            if (File.Exists(debugPath))
                return debugPath;
        }
        return Path.Combine(Application.streamingAssetsPath, relativePath);
    }

    // the file's text, or null when it is not there
    public static string ReadFileText(string path)
    {
        string file = MakePath(path);
        return File.Exists(file) ? File.ReadAllText(file) : null;
    }
}
