using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Text;
using AssetUtility;
using UnityEngine;
using Xunit;

// Resource bundles read from the assets path and the shipped res_base, synchronously and through the
// loader thread and task queue, cached and released by ResourceManager and ResCacheMan.
public class ResourceTests
{
    static readonly string Root = Path.Combine(Path.GetTempPath(), "restests-" + Environment.ProcessId);
    static readonly string Assets = Path.Combine(Root, "assets");

    static ResourceTests()
    {
        Application.rootFolder = Root;
        // the host's reading of a bundle body: here a text asset of its bytes
        AssetBundle.Reader = data => new Dictionary<string, UnityEngine.Object> { { "1", new TextAsset(data) } };
        GameObject go = new GameObject("EntryPoint");
        go.SetActive(false);
        EntryPoint ep = go.AddComponent<EntryPoint>();
        ep.AssetsPath = Assets;
        ep.BackupAssetsPath = "assets://res_base";
        typeof(EntryPoint).GetField("m_instance", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, ep);
    }

    // a bundle file: ECAssetBundleHeader (no options, the given dependencies, no manual assets), then the body
    static void WriteBundle(string dir, string path, string body, params string[] deps)
    {
        string file = Path.Combine(dir, path);
        Directory.CreateDirectory(Path.GetDirectoryName(file));
        using (BinaryWriter w = new BinaryWriter(File.Create(file)))
        {
            w.Write(0);
            w.Write(0);
            w.Write(deps.Length);
            foreach (string dep in deps)
            {
                w.Write(dep);
                w.Write("");
            }
            w.Write(0);
            w.Write(Encoding.UTF8.GetBytes(body));
        }
    }

    [Fact]
    public void LoadsSynchronouslyWithDependencyAndKeepsItInCache()
    {
        WriteBundle(Assets, "sync/dep.bytes.u3dext", "dep");
        WriteBundle(Assets, "sync/main.bytes.u3dext", "main", "sync/dep.bytes.u3dext");

        TextAsset asset = ResourceManager.LoadResource("Sync\\Main.bytes.u3dext") as TextAsset;
        Assert.Equal("main", asset.text);
        Assert.Equal(1, ResourceManager.GetResourceCacheCount(o => o is TextAsset && ((TextAsset)o).text == "dep"));

        File.Delete(Path.Combine(Assets, "sync/main.bytes.u3dext"));
        Assert.Same(asset, ResourceManager.LoadResource("sync/main.bytes.u3dext"));

        ResourceManager.UnloadAllResources();
        Assert.Null(ResourceManager.LoadResource("sync/main.bytes.u3dext"));
    }

    [Fact]
    public void LoadsAsynchronouslyFromResBaseOnTheFrames()
    {
        WriteBundle(Path.Combine(Application.streamingAssetsPath, "res_base"), "async/a.bytes.u3dext", "from res_base");
        UnityEngine.Object loaded = null;
        bool done = false;
        ResourceManager.AsyncLoadResource("async/a.bytes.u3dext", false, false, delegate (UnityEngine.Object asset)
        {
            loaded = asset;
            done = true;
        });
        Assert.False(done);
        Assert.True(FrameDriver.RunUntil(() => { System.Threading.Thread.Sleep(1); return done; }, 2000));
        Assert.Equal("from res_base", ((TextAsset)loaded).text);
    }

    [Fact]
    public void MissingFileIsReportedAndGivesNull()
    {
        TextWriter console = Console.Out;
        StringWriter log = new StringWriter();
        Console.SetOut(log);
        try
        {
            Assert.Null(ResourceManager.LoadResource("no/such.bytes.u3dext"));
        }
        finally
        {
            Console.SetOut(console);
        }
        Assert.Contains("Failed to LoadFile: no/such.bytes.u3dext", log.ToString());
        Assert.Contains("Failed to load assetbundle file: no/such.bytes.u3dext", log.ToString());
    }

    [Fact]
    public void ResCacheExpiresOldestAndDestroysIt()
    {
        ResCacheMan cache = new ResCacheMan();
        cache.Init();
        cache.max_cache_time = 0.1f;
        GameObject first = new GameObject("first");
        cache.AddResCache("fx/a", first, null);
        FrameDriver.Step(0.2f);
        cache.AddResCache("fx/a", new GameObject("second"), null);

        Assert.Equal(1, cache.UpdateResCache(5));
        FrameDriver.Step();
        Assert.False(first);
        ResCacheMan.entry ent;
        Assert.True(cache.FindResCache("fx/a", out ent));
        Assert.Equal("second", ent.res.name);
        Assert.False(cache.FindResCache("fx/a", out ent));
    }
}
