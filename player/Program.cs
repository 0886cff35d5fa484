// The host's part of a Unity player, and no more: the GameObject that holds EntryPoint with its inspector values,
// then the frame loop of the UnityEngine stand-in.
//   dotnet run --project player -- [frames] [lua folder] [update server folder]
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using UnityEngine;

static class Program
{
    static int Main(string[] args)
    {
        int frames = args.Length > 0 ? int.Parse(args[0]) : 60;
        string bin = AppContext.BaseDirectory;
        string luaPath = Path.GetFullPath(args.Length > 1 ? args[1] : Path.Combine(bin, "lua"));

        Application.rootFolder = bin;
        Resources.folder = Path.Combine(bin, "Resources");
        // the host's reading of a bundle body (Unity's format is not decoded here): a text asset of its bytes,
        // under the name ResourceManager loads
        AssetBundle.Reader = data => new Dictionary<string, UnityEngine.Object> { { "1", new TextAsset(data) } };
        new UpdateServer(Path.GetFullPath(args.Length > 2 ? args[2] : Path.Combine(bin, "server")), "http://127.0.0.1:29101/");

        GameObject go = new GameObject("EntryPoint");
        go.SetActive(false);
        EntryPoint entry = go.AddComponent<EntryPoint>();
        entry.AssetsPath = Application.persistentDataPath;
        entry.LuaPath = luaPath;
        entry.UserName = "player";
        entry.ServerIP = "127.0.0.1";
        entry.ServerPort = 29000;
        go.SetActive(true);

        // frames at Unity's pace, so that what runs on other threads (downloads) goes on between them
        for (int i = 0; i < frames; ++i)
        {
            FrameDriver.Step();
            Thread.Sleep((int)(FrameDriver.FrameTime * 1000));
        }
        return 0;
    }
}
