using System;
using System.IO;
using System.Threading;
using LuaInterface;
using UnityEngine;
using Xunit;

public class StartTests
{
    // EntryPoint, driven by the frame driver on the shipped scripts, applies the resolution file it wrote on an
    // earlier launch, updates against the loopback server of the shipped config, reaches StartGame, ticks the game,
    // and fires the timer StartGame added through GameUtil
    [Fact]
    public void EntryPointStartsTheGameOnTheShippedScripts()
    {
        FrameDriver.Reset();
        string bin = AppContext.BaseDirectory;
        Application.rootFolder = bin;
        Resources.folder = Path.Combine(bin, "Resources");
        string server = Directory.CreateTempSubdirectory().FullName;
        Directory.CreateDirectory(Path.Combine(server, "res", "1.0.0"));
        File.WriteAllText(Path.Combine(server, "version.xml"), "<version value=\"1\" compatible_version=\"1\" minimum_resource_version=\"1.0.0\">"
            + "<update method=\"none\" /><description name=\"1.0.0\" content=\"\" /><maintenance status=\"false\" reason=\"\" />"
            + "<resource_update address=\"http://127.0.0.1:29101/res\" project=\"\" packext=\".pck\" importantlist=\"\" packdownloadurl=\"\" /></version>");
        File.WriteAllText(Path.Combine(server, "res", "version.txt"), "1.0.0");
        File.WriteAllText(Path.Combine(server, "res", "1.0.0", "files.txt"), "");
        Directory.CreateDirectory(Application.persistentDataPath);
        string resolution = Path.Combine(Application.persistentDataPath, "screen-resolution.txt");
        File.WriteAllText(resolution, "800 600 0 2");

        using (new HttpFolderServer(server, 29101))
        try
        {
            GameObject go = new GameObject("EntryPoint");
            go.SetActive(false);
            EntryPoint entry = go.AddComponent<EntryPoint>();
            entry.AssetsPath = Application.persistentDataPath;
            entry.LuaPath = Path.Combine(bin, "lua");
            entry.UserName = "tester";
            entry.ServerIP = "127.0.0.1";
            go.SetActive(true);

            DateTime deadline = DateTime.Now.AddSeconds(60);
            while (Ticks() < 5 && DateTime.Now < deadline)
            {
                FrameDriver.Step();
                Thread.Sleep(5);
            }
            LuaDLL.luaL_dostring(wLua.L.L, "return Game.ticks, Game.timerFired, Game.loginLabel.text, Game.user");
            Assert.True(LuaDLL.lua_tonumber(wLua.L.L, -4) >= 5);
            Assert.Equal(1, LuaDLL.lua_tonumber(wLua.L.L, -3));
            Assert.Equal("Login: tester@127.0.0.1:0", LuaDLL.lua_tostring(wLua.L.L, -2));
            Assert.Equal("tester", LuaDLL.lua_tostring(wLua.L.L, -1));
            Assert.NotNull(GUIRoot.GetUIRootObj().transform.Find("Panel_Login").GetComponent<UILabel>());
            Assert.Equal(new object[] { 800, 600, false }, new object[] { Screen.width, Screen.height, Screen.fullScreen });
        }
        finally
        {
            File.Delete(resolution);
            Screen.SetResolution(1280, 720, false);
        }
    }

    static double Ticks()
    {
        if (wLua.L == null || LuaDLL.luaL_dostring(wLua.L.L, "return Game and Game.ticks or 0") != 0)
            return 0;
        double ticks = LuaDLL.lua_tonumber(wLua.L.L, -1);
        LuaDLL.lua_pop(wLua.L.L, 1);
        return ticks;
    }
}
