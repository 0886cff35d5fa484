using System;
using System.IO;
using System.Runtime.InteropServices;

// The game's file layer: reads a file whole into an unmanaged buffer that the Lua loaders hand to Lua.
public class AFileWrapper
{
    public static bool af_ReadFileAllBytes(string path, out IntPtr buf, out int size)
    {
        buf = IntPtr.Zero;
        size = 0;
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
        return File.ReadAllText(path);
    }
}
