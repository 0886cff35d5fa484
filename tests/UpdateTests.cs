using System;
using System.Collections;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Security.Cryptography;
using System.Text;
using PatcherSpace;
using UnityEngine;
using Xunit;

// The resource update against a loopback update server, and the update dialogs. The update runs
// through Patcher in the stages ResourceUpdate drives (ResourceUpdate and GameUpdateManager come into the build only
// with EntryPoint, issue 14).
public class UpdateTests : IDisposable
{
    readonly string m_root = Path.Combine(Path.GetTempPath(), "updatetests_" + Guid.NewGuid().ToString("N"));
    readonly string m_res;
    readonly HttpFolderServer m_server;

    public UpdateTests()
    {
        m_res = Path.Combine(m_root, "res");
        m_server = new HttpFolderServer(Path.Combine(m_root, "server"));
        Resources.folder = Path.Combine(AppContext.BaseDirectory, "Resources");
    }

    public void Dispose()
    {
        m_server.Dispose();
        if (Directory.Exists(m_root))
            Directory.Delete(m_root, true);
    }

    static string Md5(string text)
    {
        return Convert.ToHexString(MD5.HashData(Encoding.UTF8.GetBytes(text))).ToLowerInvariant();
    }

    static string Line(string path, string text)
    {
        return Md5(text) + " " + Encoding.UTF8.GetByteCount(text) + " " + path + "\n";
    }

    void Write(string path, string text)
    {
        string file = Path.Combine(m_root, path);
        Directory.CreateDirectory(Path.GetDirectoryName(file));
        File.WriteAllText(file, text);
    }

    // the folder as a last update at 1.0.1 left it; the server's version 1.0.2 changes a.txt, keeps b/c.txt, adds d.pck
    void MakeFolders(string serverVersion, string aListed)
    {
        Write("res/version.txt", "1.0.1");
        Write("res/files.txt", Line("a.txt", "old a") + Line("b/c.txt", "c"));
        Write("res/a.txt", "old a");
        Write("res/b/c.txt", "c");
        Write("server/ecgame/version.txt", serverVersion);
        Write("server/ecgame/1.0.2/files.txt", Line("a.txt", aListed) + Line("b/c.txt", "c") + Line("d.pck", "pack d"));
        Write("server/ecgame/1.0.2/a.txt", "new a");
        Write("server/ecgame/1.0.2/b/c.txt", "c");
        Write("server/ecgame/1.0.2/d.pck", "pack d");
    }

    Patcher.ErrorCode RunUpdate()
    {
        Patcher.PatcherConfig config = new Patcher.PatcherConfig();
        config.resourcePath = m_res;
        config.cachePath = Path.Combine(m_res, "cache");
        config.resBaseVersion = new Patcher.VersionInfo(1, 0, 0);
        config.stringTableContent = "\ufeff";
        config.address = m_server.Url;
        config.project = "ecgame";
        config.packext = ".pck";
        Patcher patcher = Patcher.instance();
        patcher.setup(config, "res_base");
        foreach (Action<Action<Exception>> stage in new Action<Action<Exception>>[] { patcher.startInitResource, patcher.startExpansionPackUpdate, patcher.startAutoUpdate })
        {
            stage(e => { });
            Stopwatch watch = Stopwatch.StartNew();
            while (patcher.isBusy())
            {
                Assert.True(watch.ElapsedMilliseconds < 10000, "stage timed out");
                System.Threading.Thread.Sleep(5);
            }
            if (patcher.getErrorCode() != Patcher.ErrorCode.NoError)
                break;
        }
        return patcher.getErrorCode();
    }

    [Fact]
    public void NewerServerVersionDownloadsTheChangedFiles()
    {
        MakeFolders("1.0.2", "new a");

        Assert.Equal(Patcher.ErrorCode.NoError, RunUpdate());

        Assert.Equal("1.0.2", Patcher.instance().getLocalVersion().ToString());
        Assert.Equal("1.0.2", File.ReadAllText(Path.Combine(m_res, "version.txt")));
        Assert.Equal("new a", File.ReadAllText(Path.Combine(m_res, "a.txt")));
        Assert.Equal("pack d", File.ReadAllText(Path.Combine(m_res, "d.pck")));
        Assert.Equal(1.0, Patcher.instance().getTotalProgress());
        Assert.Contains("ecgame/1.0.2/a.txt", m_server.Requested);
        Assert.DoesNotContain("ecgame/1.0.2/b/c.txt", m_server.Requested);
    }

    [Fact]
    public void SameServerVersionDownloadsNothing()
    {
        MakeFolders("1.0.1", "new a");

        Assert.Equal(Patcher.ErrorCode.NoError, RunUpdate());

        Assert.Equal(new[] { "ecgame/version.txt" }, m_server.Requested.Distinct().ToArray());
        Assert.Equal("old a", File.ReadAllText(Path.Combine(m_res, "a.txt")));
        Assert.Equal(0, Patcher.instance().getUpdateTotalSize());
    }

    [Fact]
    public void WrongMd5IsRefused()
    {
        MakeFolders("1.0.2", "what the server does not have");

        Assert.Equal(Patcher.ErrorCode.Md5Mismatch, RunUpdate());

        Assert.Equal("old a", File.ReadAllText(Path.Combine(m_res, "a.txt")));
        Assert.Equal("1.0.1", File.ReadAllText(Path.Combine(m_res, "version.txt")));
        Assert.False(File.Exists(Path.Combine(m_res, "cache", "a.txt")));
    }

    [Fact]
    public void UnansweredServerIsANetworkError()
    {
        MakeFolders("1.0.2", "new a");
        m_server.Dispose();

        Assert.Equal(Patcher.ErrorCode.NetworkError, RunUpdate());
        Assert.Equal("1.0.1", File.ReadAllText(Path.Combine(m_res, "version.txt")));
    }

    static void Click(GameObject dialog, string button)
    {
        EventDelegate.Execute(ECUnityHelper.FindChild(dialog, button).GetComponent<UIButton>().onClick);
    }

    [Fact]
    public void MessageBoxReturnsTheChoiceMade()
    {
        StringTable strings = new StringTable();
        strings.LoadText("<stringtable><string origin=\"update failed\" translation=\"Update failed\" /></stringtable>");
        ReturnTuple<UpdateMessageBox.MessageBoxResult> result = new ReturnTuple<UpdateMessageBox.MessageBoxResult>();
        IEnumerator pop = UpdateMessageBox.Pop(strings["update failed"], UpdateMessageBox.MessageBoxType.YES_NO, result).GetEnumerator();

        Assert.True(pop.MoveNext());
        UIPanelUpdateMessageBox box = UnityEngine.Object.FindObjectOfType<UIPanelUpdateMessageBox>();
        Assert.Equal("Update failed", box.Txt_Message.text);
        Click(box.gameObject, "Btn_No");

        Assert.False(pop.MoveNext());
        Assert.Equal(UpdateMessageBox.MessageBoxResult.NO, result.value_0);
    }

    [Fact]
    public void ChooseBoxReturnsWhetherToUpdate()
    {
        ReturnTuple<bool> result = new ReturnTuple<bool>();
        IEnumerator choose = UpdateChooseBox.ChooseWhetherUpdate("newest version is 1.2", "new maps", result).GetEnumerator();

        Assert.True(choose.MoveNext());
        GameObject dialog = GameObject.Find("panel_updatechoose");
        Assert.Equal("new maps", ECUnityHelper.FindChild(dialog, "Txt_UpdateMessage").GetComponent<UILabel>().text);
        Click(dialog, "Btn_Yes");

        Assert.False(choose.MoveNext());
        Assert.True(result.value_0);
    }

    [Fact]
    public void BiLogDoesNotWaitForAnUnansweringServer()
    {
        TcpListener silent = new TcpListener(IPAddress.Loopback, 0);
        silent.Start();
        try
        {
            BiLogUploader.Init("http://127.0.0.1:" + ((IPEndPoint)silent.LocalEndpoint).Port + "/log", m_server.Url + "log", "209");
            Stopwatch watch = Stopwatch.StartNew();
            BiLogUploader.UploadLog("20231", "127.0.0.1:1", "x");
            Assert.True(watch.ElapsedMilliseconds < 500);

            string line;
            Assert.True(m_server.Posted.TryTake(out line, 10000));
            // the host and module names are whatever the game set before
            Assert.Matches(@"\|209\|[^|]*\|[^|]*\|20231\|127\.0\.0\.1:1\|x$", line);
        }
        finally
        {
            BiLogUploader.Init(string.Empty, string.Empty, string.Empty);
            silent.Stop();
        }
    }
}
