// The host's part of a Unity player, and no more: the GameObject that holds EntryPoint with its inspector values,
// then the frame loop of the UnityEngine stand-in.
//   dotnet run --project player -- [frames] [lua folder]
using System;
using System.IO;
using UnityEngine;

static class Program
{
    static int Main(string[] args)
    {
        int frames = args.Length > 0 ? int.Parse(args[0]) : 60;
        string bin = AppContext.BaseDirectory;
        string luaPath = Path.GetFullPath(args.Length > 1 ? args[1] : Path.Combine(bin, "lua"));

        Application.rootFolder = Path.Combine(Path.GetTempPath(), "ecgame-player");
        Resources.folder = Path.Combine(bin, "Resources");

        GameObject go = new GameObject("EntryPoint");
        go.SetActive(false);
        EntryPoint entry = go.AddComponent<EntryPoint>();
        entry.AssetsPath = Application.persistentDataPath;
        entry.LuaPath = luaPath;
        entry.UserName = "player";
        entry.ServerIP = "127.0.0.1";
        entry.ServerPort = 29000;
        go.SetActive(true);

        for (int i = 0; i < frames; ++i)
            FrameDriver.Step();
        return 0;
    }
}
