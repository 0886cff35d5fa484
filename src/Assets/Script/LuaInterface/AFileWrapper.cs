using System;
using System.IO;
using System.Runtime.InteropServices;

// The game's file layer: reads a file whole into an unmanaged buffer that the Lua loaders hand to Lua.
// A relative path is looked for in the preview folder, then in the pck folder (files of the packages laid out
// loose), then taken as it is.
public class AFileWrapper
{
    public static string PckDebugDir;
    public static string PreviewDir;

    static string Resolve(string path)
    {
        if (Path.IsPathRooted(path))
            return path;
        foreach (string dir in new string[] { PreviewDir, PckDebugDir })
        {
            if (!string.IsNullOrEmpty(dir) && File.Exists(Path.Combine(dir, path)))
                return Path.Combine(dir, path);
        }
        return path;
    }

    public static bool af_ReadFileAllBytes(string path, out IntPtr buf, out int size)
    {
        buf = IntPtr.Zero;
        size = 0;
        path = Resolve(path);
        if (!File.Exists(path))
            return false;
        byte[] bytes = File.ReadAllBytes(path);
        buf = Marshal.AllocHGlobal(Math.Max(bytes.Length, 1));
        Marshal.Copy(bytes, 0, buf, bytes.Length);
        size = bytes.Length;
        return true;
    }

    public static void exp_af_ReleaseFileBuffer(IntPtr buf)
    {
        if (buf != IntPtr.Zero)
            Marshal.FreeHGlobal(buf);
    }

    public static string af_ReadAllText(string path)
    {
        return File.ReadAllText(Resolve(path));
    }
}
