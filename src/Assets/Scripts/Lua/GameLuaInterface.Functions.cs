using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Security;
using System.Text;
using System.Threading.Tasks;
using UnityEngine;
using LuaInterface;
using LANRAREL;
using LANRAREL.Common;
using PatcherSpace;

public partial class GameLuaInterface
{
    static readonly HttpClient s_http = new HttpClient();
    static float m_recordStart;
    static int m_recordCount;
    static int m_replayCount;
    static float m_replayStart = -1;
    static CommonData m_replayNext;
    static float m_replayNextTime;

    static int ArgError(IntPtr L, string msg)
    {
        LuaDLL.lua_pushstring(L, msg);
        LuaDLL.lua_error(L);
        return 1;
    }

    static T ToObj<T>(IntPtr L, int index) where T : class
    {
        object obj;
        if (LuaStatic.GetObj(LuaDLL.lua_touserdata(L, index), out obj))
        {
            return obj as T;
        }
        return null;
    }

    // a path from Lua: relative ones are taken under the assets path
    static string AssetsFilePath(string path)
    {
        return Path.Combine(EntryPoint.Instance.AssetsPath, path);
    }

    static string Md5Hex(byte[] data)
    {
        if (m_md5 == null)
        {
            m_md5 = new FlowGroup.Crypto.MD5();
        }
        return m_md5.HexDigest(data);
    }

    #region files
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int CreateDirectoryForFile(IntPtr L)
    {
        if (!LuaDLL.lua_isstring(L, 1))
            return ArgError(L, "CreateDirectoryForFile: param 1 must be string");
        string dir = Path.GetDirectoryName(AssetsFilePath(LuaDLL.lua_tostring(L, 1)));
        if (!string.IsNullOrEmpty(dir))
        {
            Directory.CreateDirectory(dir);
        }
        return 0;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int EmptyDirectory(IntPtr L)
    {
        if (!LuaDLL.lua_isstring(L, 1))
            return ArgError(L, "EmptyDirectory: param 1 must be string");
        DirectoryInfo dir = new DirectoryInfo(AssetsFilePath(LuaDLL.lua_tostring(L, 1)));
        bool ok = true;
        if (dir.Exists)
        {
            try
            {
                foreach (FileInfo f in dir.GetFiles())
                    f.Delete();
                foreach (DirectoryInfo d in dir.GetDirectories())
                    d.Delete(true);
            }
            catch (Exception e)
            {
                Debug.LogWarning("EmptyDirectory: " + e.Message);
                ok = false;
            }
        }
        LuaDLL.lua_pushboolean(L, ok);
        return 1;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int DeleteFile(IntPtr L)
    {
        if (!LuaDLL.lua_isstring(L, 1))
            return ArgError(L, "DeleteFile: param 1 must be string");
        string path = AssetsFilePath(LuaDLL.lua_tostring(L, 1));
        bool ok = File.Exists(path);
        if (ok)
        {
            try
            {
                File.Delete(path);
            }
            catch (Exception e)
            {
                Debug.LogWarning("DeleteFile: " + e.Message);
                ok = false;
            }
        }
        LuaDLL.lua_pushboolean(L, ok);
        return 1;
    }

    // the file's bytes as a Lua string, nil when it cannot be read
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int ReadFileAllContent(IntPtr L)
    {
        if (!LuaDLL.lua_isstring(L, 1))
            return ArgError(L, "ReadFileAllContent: param 1 must be string");
        string path = AssetsFilePath(LuaDLL.lua_tostring(L, 1));
        if (!File.Exists(path))
        {
            LuaDLL.lua_pushnil(L);
            return 1;
        }
        byte[] bytes = File.ReadAllBytes(path);
        LuaDLL.lua_pushlstring(L, bytes, bytes.Length);
        return 1;
    }

    // whether the folder of loose package files (assets path/pck) is there
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int HasDebugPath(IntPtr L)
    {
        LuaDLL.lua_pushboolean(L, !string.IsNullOrEmpty(AFileWrapper.PckDebugDir) && Directory.Exists(AFileWrapper.PckDebugDir));
        return 1;
    }

    // bytes free on the disk of the assets path
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int GetDiskFreeSpace(IntPtr L)
    {
        string root = Path.GetPathRoot(Path.GetFullPath(EntryPoint.Instance.AssetsPath));
        LuaDLL.lua_pushnumber(L, new DriveInfo(root).AvailableFreeSpace);
        return 1;
    }

    // a PNG or JPG file as a Texture2D, nil when it cannot be read
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int LoadTexture(IntPtr L)
    {
        if (!LuaDLL.lua_isstring(L, 1))
            return ArgError(L, "LoadTexture: param 1 must be string");
        string path = AssetsFilePath(LuaDLL.lua_tostring(L, 1));
        Texture2D tex = null;
        if (File.Exists(path))
        {
            tex = new Texture2D(2, 2);
            if (!tex.LoadImage(File.ReadAllBytes(path)))
            {
                Debug.LogWarning("LoadTexture: not an image: " + path);
                UnityEngine.Object.Destroy(tex);
                tex = null;
            }
        }
        LuaStatic.addGameObject2Lua(L, tex, "Texture2D");
        return 1;
    }

    // writes the first frame of a GIF file as a PNG file
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int gifConvertPng(IntPtr L)
    {
        if (!LuaDLL.lua_isstring(L, 1))
            return ArgError(L, "gifConvertPng: param 1 must be string");
        if (!LuaDLL.lua_isstring(L, 2))
            return ArgError(L, "gifConvertPng: param 2 must be string");
        string gifPath = AssetsFilePath(LuaDLL.lua_tostring(L, 1));
        string pngPath = AssetsFilePath(LuaDLL.lua_tostring(L, 2));
        bool ok = false;
        try
        {
            Texture2D tex = GifFirstFrame(File.ReadAllBytes(gifPath));
            if (tex != null)
            {
                File.WriteAllBytes(pngPath, tex.EncodeToPNG());
                UnityEngine.Object.Destroy(tex);
                ok = true;
            }
        }
        catch (Exception e)
        {
            Debug.LogWarning("gifConvertPng: " + e.Message);
        }
        LuaDLL.lua_pushboolean(L, ok);
        return 1;
    }

    static Texture2D GifFirstFrame(byte[] d)
    {
        if (d.Length < 13 || Encoding.ASCII.GetString(d, 0, 3) != "GIF")
            return null;
        int w = d[6] | d[7] << 8, h = d[8] | d[9] << 8;
        int pos = 13;
        Color32[] palette = null;
        if ((d[10] & 0x80) != 0)
            palette = GifPalette(d, ref pos, 2 << (d[10] & 7));
        int transparent = -1;
        while (pos < d.Length && d[pos] != 0x2C)
        {
            if (d[pos] != 0x21)
                return null;
            if (d[pos + 1] == 0xF9 && (d[pos + 3] & 1) != 0)
                transparent = d[pos + 6];
            pos += 2;
            while (d[pos] != 0)
                pos += d[pos] + 1;
            pos++;
        }
        int fx = d[pos + 1] | d[pos + 2] << 8, fy = d[pos + 3] | d[pos + 4] << 8;
        int fw = d[pos + 5] | d[pos + 6] << 8, fh = d[pos + 7] | d[pos + 8] << 8;
        byte flags = d[pos + 9];
        pos += 10;
        if ((flags & 0x80) != 0)
            palette = GifPalette(d, ref pos, 2 << (flags & 7));
        if (palette == null)
            return null;
        int minCode = d[pos++];
        MemoryStream data = new MemoryStream();
        while (pos < d.Length && d[pos] != 0)
        {
            data.Write(d, pos + 1, d[pos]);
            pos += d[pos] + 1;
        }
        byte[] indices = GifLzw(data.ToArray(), minCode, fw * fh);
        int[] rows = new int[fh];
        for (int i = 0; i < fh; ++i)
            rows[i] = i;
        if ((flags & 0x40) != 0)
        {
            int r = 0;
            foreach (int[] pass in new int[][] { new int[] { 0, 8 }, new int[] { 4, 8 }, new int[] { 2, 4 }, new int[] { 1, 2 } })
                for (int y = pass[0]; y < fh; y += pass[1])
                    rows[r++] = y;
        }
        Texture2D tex = new Texture2D(w, h);
        Color[] px = new Color[w * h];
        for (int i = 0; i < fw * fh; ++i)
        {
            int x = fx + i % fw, y = fy + rows[i / fw];
            int c = indices[i];
            if (x < w && y < h && c != transparent && c < palette.Length)
                px[(h - 1 - y) * w + x] = palette[c];
        }
        tex.SetPixels(px);
        return tex;
    }

    static Color32[] GifPalette(byte[] d, ref int pos, int n)
    {
        Color32[] p = new Color32[n];
        for (int i = 0; i < n; ++i, pos += 3)
            p[i] = new Color32(d[pos], d[pos + 1], d[pos + 2], 255);
        return p;
    }

    static byte[] GifLzw(byte[] data, int minCode, int count)
    {
        byte[] output = new byte[count];
        int clear = 1 << minCode, size = minCode + 1, next = clear + 2, prev = -1, outPos = 0;
        int[] prefix = new int[4096];
        byte[] suffix = new byte[4096], stack = new byte[4097];
        for (int i = 0; i < clear; ++i)
            suffix[i] = (byte)i;
        int bits = 0, acc = 0;
        for (int i = 0; i < data.Length && outPos < count; ++i)
        {
            acc |= data[i] << bits;
            bits += 8;
            while (bits >= size && outPos < count)
            {
                int code = acc & ((1 << size) - 1);
                acc >>= size;
                bits -= size;
                if (code == clear)
                {
                    size = minCode + 1;
                    next = clear + 2;
                    prev = -1;
                    continue;
                }
                if (code == clear + 1)
                    return output;
                int top = 0, cur = code;
                if (prev >= 0 && code >= next)
                {
                    cur = prev;
                    top = 1;
                }
                while (cur >= clear)
                {
                    stack[top++] = suffix[cur];
                    cur = prefix[cur];
                }
                byte first = (byte)cur;
                stack[top++] = first;
                if (prev >= 0 && code >= next)
                    stack[0] = first;
                for (int k = top - 1; k >= 0 && outPos < count; --k)
                    output[outPos++] = stack[k];
                if (prev >= 0 && next < 4096)
                {
                    prefix[next] = prev;
                    suffix[next] = first;
                    if (++next == 1 << size && size < 12)
                        size++;
                }
                prev = code;
            }
        }
        return output;
    }

    // ScreenShot(file): the screen into a PNG under the assets path; returns the full path
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int ScreenShot(IntPtr L)
    {
        if (!LuaDLL.lua_isstring(L, 1))
            return ArgError(L, "ScreenShot: param 1 must be string");
        string path = AssetsFilePath(LuaDLL.lua_tostring(L, 1));
        Application.CaptureScreenshot(path);
        LuaDLL.lua_pushstring(L, path);
        return 1;
    }
    #endregion

    #region http
    // calls the Lua function at callbackRef with (ok, text) once the task ends
    static IEnumerator HttpCallbackCoroutine(Task<string> task, int callbackRef)
    {
        while (!task.IsCompleted)
        {
            yield return null;
        }
        if (wLua.L == null)
            yield break;
        IntPtr L = wLua.L.L;
        LuaDLL.lua_rawgeti(L, LuaIndexes.LUA_REGISTRYINDEX, callbackRef);
        LuaDLL.luaL_unref(L, LuaIndexes.LUA_REGISTRYINDEX, callbackRef);
        if (!LuaDLL.lua_isfunction(L, -1))
        {
            LuaDLL.lua_pop(L, 1);
            yield break;
        }
        bool ok = task.Status == TaskStatus.RanToCompletion;
        LuaDLL.lua_pushboolean(L, ok);
        LuaDLL.lua_pushstring(L, ok ? task.Result : task.Exception == null ? "canceled" : task.Exception.GetBaseException().Message);
        wLua.L.PCall(2, 0);
    }

    static int StartHttp(IntPtr L, string name, int callbackIndex, Func<Task<string>> request)
    {
        if (!LuaDLL.lua_isstring(L, 1))
            return ArgError(L, name + ": param 1 must be string");
        if (!LuaDLL.lua_isnil(L, callbackIndex) && !LuaDLL.lua_isfunction(L, callbackIndex))
            return ArgError(L, name + ": param " + callbackIndex + " must be function");
        LuaDLL.lua_pushvalue(L, callbackIndex);
        int callbackRef = LuaDLL.luaL_ref(L, LuaIndexes.LUA_REGISTRYINDEX);
        EntryPoint.Instance.StartCoroutine(HttpCallbackCoroutine(Task.Run(request), callbackRef));
        return 0;
    }

    static async Task<string> HttpText(HttpResponseMessage response)
    {
        response.EnsureSuccessStatusCode();
        return await response.Content.ReadAsStringAsync();
    }

    // downLoadUrl(url, file, callback(ok, file or error))
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int downLoadUrl(IntPtr L)
    {
        string url = LuaDLL.lua_tostring(L, 1);
        if (!LuaDLL.lua_isstring(L, 2))
            return ArgError(L, "downLoadUrl: param 2 must be string");
        string path = AssetsFilePath(LuaDLL.lua_tostring(L, 2));
        return StartHttp(L, "downLoadUrl", 3, async () =>
        {
            byte[] bytes = await s_http.GetByteArrayAsync(url);
            Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(path)));
            File.WriteAllBytes(path, bytes);
            return path;
        });
    }

    // upLoadFile(url, file, callback(ok, answer or error)): the file as the form field "file"
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int upLoadFile(IntPtr L)
    {
        string url = LuaDLL.lua_tostring(L, 1);
        if (!LuaDLL.lua_isstring(L, 2))
            return ArgError(L, "upLoadFile: param 2 must be string");
        string path = AssetsFilePath(LuaDLL.lua_tostring(L, 2));
        return StartHttp(L, "upLoadFile", 3, async () =>
        {
            MultipartFormDataContent form = new MultipartFormDataContent();
            form.Add(new ByteArrayContent(File.ReadAllBytes(path)), "file", Path.GetFileName(path));
            return await HttpText(await s_http.PostAsync(url, form));
        });
    }

    // httpPost(url, body, callback(ok, answer or error))
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int httpPost(IntPtr L)
    {
        string url = LuaDLL.lua_tostring(L, 1);
        byte[] body = LuaDLL.lua_tolstring(L, 2) ?? new byte[0];
        return StartHttp(L, "httpPost", 3, async () =>
        {
            return await HttpText(await s_http.PostAsync(url, new ByteArrayContent(body)));
        });
    }

    // httpPostForm(url, {name = value, ...}, callback(ok, answer or error))
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int httpPostForm(IntPtr L)
    {
        string url = LuaDLL.lua_tostring(L, 1);
        if (!LuaDLL.lua_istable(L, 2))
            return ArgError(L, "httpPostForm: param 2 must be table");
        List<KeyValuePair<string, string>> fields = new List<KeyValuePair<string, string>>();
        LuaDLL.lua_pushnil(L);
        while (LuaDLL.lua_next(L, 2) != 0)
        {
            LuaDLL.lua_pushvalue(L, -2);
            fields.Add(new KeyValuePair<string, string>(LuaDLL.lua_tostring(L, -1), LuaDLL.lua_tostring(L, -2)));
            LuaDLL.lua_pop(L, 2);
        }
        return StartHttp(L, "httpPostForm", 3, async () =>
        {
            return await HttpText(await s_http.PostAsync(url, new FormUrlEncodedContent(fields)));
        });
    }
    #endregion

    #region caches and counts
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int UpdateResCache(IntPtr L)
    {
        int count = LuaDLL.lua_isnumber(L, 1) ? LuaDLL.lua_tointeger(L, 1) : int.MaxValue;
        LuaDLL.lua_pushinteger(L, ResCacheMan.Instance.UpdateResCache(count));
        return 1;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int RemoveAllResCache(IntPtr L)
    {
        ResCacheMan.Instance.RemoveAll();
        return 0;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int GetResCacheCount(IntPtr L)
    {
        LuaDLL.lua_pushinteger(L, ResCacheMan.Instance.CacheCount);
        return 1;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int GetCurrentResCacheCount(IntPtr L)
    {
        LuaDLL.lua_pushinteger(L, ResCacheMan.Instance.CurCacheCount);
        return 1;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int SetMaxResCacheCount(IntPtr L)
    {
        if (!LuaDLL.lua_isnumber(L, 1))
            return ArgError(L, "SetMaxResCacheCount: param 1 must be int");
        ResCacheMan.Instance.max_cache_count = LuaDLL.lua_tointeger(L, 1);
        return 0;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int SetMaxResCacheTime(IntPtr L)
    {
        if (!LuaDLL.lua_isnumber(L, 1))
            return ArgError(L, "SetMaxResCacheTime: param 1 must be float");
        ResCacheMan.Instance.max_cache_time = LuaDLL.lua_tofloat(L, 1);
        return 0;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int getTextureAssetCacheCount(IntPtr L)
    {
        LuaDLL.lua_pushinteger(L, AssetCacheMan.Instance.TextureCount);
        return 1;
    }

    // the FxCache objects (one per effect prefab) FxCacheMan keeps
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int GetCurrentFxCacheCount(IntPtr L)
    {
        LuaDLL.lua_pushinteger(L, FxCacheMan.Instance.GetComponentsInChildren<FxCache>(true).Length);
        return 1;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int GetCurrentECOCCount(IntPtr L)
    {
        LuaDLL.lua_pushinteger(L, UnityEngine.Object.FindObjectsOfType(typeof(ECObjectComponent)).Length);
        return 1;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int GetBindUserdataCount(IntPtr L)
    {
        LuaDLL.lua_pushinteger(L, LuaStatic.objs.Count);
        return 1;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int GetGlobalTimerCount(IntPtr L)
    {
        LuaDLL.lua_pushinteger(L, EntryPoint.Instance.GetGlobalTimerCount());
        return 1;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int GetGlobalLateTimerCount(IntPtr L)
    {
        LuaDLL.lua_pushinteger(L, EntryPoint.Instance.GetGlobalLateTimerCount());
        return 1;
    }

    // the objects bound to Lua userdata, counted by type, into objmaptypes.txt under the assets path
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int PrintObjMapTypesInfo(IntPtr L)
    {
        Dictionary<string, int> namecountmap = new Dictionary<string, int>();
        foreach (var kv in LuaStatic.objs)
        {
            string name = kv.Value.GetType().Name;
            int cur;
            namecountmap.TryGetValue(name, out cur);
            namecountmap[name] = cur + 1;
        }

        List<TypeNameCount> typelist = new List<TypeNameCount>();
        foreach (var kv in namecountmap)
        {
            TypeNameCount tytmp;
            tytmp.name = kv.Key;
            tytmp.count = kv.Value;
            typelist.Add(tytmp);
        }
        typelist.Sort((TypeNameCount left, TypeNameCount right) => -left.count.CompareTo(right.count));

        StringBuilder sb = new StringBuilder();
        sb.AppendLine("objcount: " + LuaStatic.objs.Count);
        foreach (var typeTmp in typelist)
        {
            sb.AppendLine(typeTmp.name + ": " + typeTmp.count);
        }
        File.WriteAllText(AssetsFilePath("objmaptypes.txt"), sb.ToString());
        Debug.LogWarning("save to objmaptypes.txt");
        return 0;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int ReleaseAll(IntPtr L)
    {
        EntryPoint.SetReleaseAllFlag();
        return 0;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int UnloadUnusedAssets(IntPtr L)
    {
        Resources.UnloadUnusedAssets();
        return 0;
    }
    #endregion

    #region NGUI and scene
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int GetMaxNGUIDepthRecursively(IntPtr L)
    {
        GameObject go = ToObj<GameObject>(L, 1);
        if (go == null)
        {
            LuaStatic.traceback(L, "Lua traceback:");
            LuaDLL.lua_error(L);
            return 1;
        }
        int depth = 0;
        bool found = false;
        foreach (UIWidget w in go.GetComponentsInChildren<UIWidget>(true))
        {
            depth = found ? Math.Max(depth, w.depth) : w.depth;
            found = true;
        }
        LuaDLL.lua_pushinteger(L, depth);
        return 1;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int AddNGUIDepthRecursively(IntPtr L)
    {
        GameObject go = ToObj<GameObject>(L, 1);
        if (go == null)
        {
            LuaStatic.traceback(L, "Lua traceback:");
            LuaDLL.lua_error(L);
            return 1;
        }
        if (!LuaDLL.lua_isnumber(L, 2))
            return ArgError(L, "AddNGUIDepthRecursively: param 2 must be int");
        int delta = LuaDLL.lua_tointeger(L, 2);
        foreach (UIWidget w in go.GetComponentsInChildren<UIWidget>(true))
        {
            w.depth += delta;
        }
        return 0;
    }

    // the position of a GameObject or Component as three numbers
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int RawGetPosition(IntPtr L)
    {
        object obj = ToObj<object>(L, 1);
        Transform t = obj is GameObject ? ((GameObject)obj).transform : obj is Component ? ((Component)obj).transform : null;
        if (t == null)
        {
            LuaStatic.traceback(L, "Lua traceback:");
            LuaDLL.lua_error(L);
            return 1;
        }
        Vector3 p = t.position;
        LuaDLL.lua_pushnumber(L, p.x);
        LuaDLL.lua_pushnumber(L, p.y);
        LuaDLL.lua_pushnumber(L, p.z);
        return 3;
    }

    // CreateFencingMesh(points, height [, closed]): upright quads along the points, seen from both sides
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int CreateFencingMesh(IntPtr L)
    {
        if (!LuaDLL.lua_istable(L, 1))
            return ArgError(L, "CreateFencingMesh: param 1 must be table of vector3");
        if (!LuaDLL.lua_isnumber(L, 2))
            return ArgError(L, "CreateFencingMesh: param 2 must be float");
        List<Vector3> points = new List<Vector3>();
        int n = LuaDLL.lua_objlen(L, 1);
        for (int i = 1; i <= n; ++i)
        {
            LuaDLL.lua_rawgeti(L, 1, i);
            points.Add(LuaStatic.ReadVector3FromLua(L, -1));
            LuaDLL.lua_pop(L, 1);
        }
        float height = LuaDLL.lua_tofloat(L, 2);
        if (LuaDLL.lua_toboolean(L, 3) && points.Count > 2)
        {
            points.Add(points[0]);
        }

        List<Vector3> vertices = new List<Vector3>();
        List<Vector2> uv = new List<Vector2>();
        List<int> triangles = new List<int>();
        float u = 0;
        for (int i = 0; i + 1 < points.Count; ++i)
        {
            Vector3 a = points[i], b = points[i + 1];
            float u2 = u + Vector3.Distance(a, b);
            int v = vertices.Count;
            vertices.AddRange(new Vector3[] { a, b, b + Vector3.up * height, a + Vector3.up * height });
            uv.AddRange(new Vector2[] { new Vector2(u, 0), new Vector2(u2, 0), new Vector2(u2, 1), new Vector2(u, 1) });
            triangles.AddRange(new int[] { v, v + 2, v + 1, v, v + 3, v + 2, v, v + 1, v + 2, v, v + 2, v + 3 });
            u = u2;
        }
        Mesh mesh = new Mesh();
        mesh.vertices = vertices.ToArray();
        mesh.uv = uv.ToArray();
        mesh.triangles = triangles.ToArray();
        mesh.RecalculateNormals();
        mesh.RecalculateBounds();

        GameObject go = new GameObject("FencingMesh");
        go.AddComponent<MeshFilter>().sharedMesh = mesh;
        go.AddComponent<MeshRenderer>();
        LuaStatic.addGameObject2Lua(L, go, "GameObject");
        return 1;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int SetTerrainPixelError(IntPtr L)
    {
        if (!LuaDLL.lua_isnumber(L, 1))
            return ArgError(L, "SetTerrainPixelError: param 1 must be float");
        float error = LuaDLL.lua_tofloat(L, 1);
        foreach (Terrain t in UnityEngine.Object.FindObjectsOfType(typeof(Terrain)))
        {
            t.heightmapPixelError = error;
        }
        return 0;
    }

    // SetShakeDetectorParam(threshold in g, interval in seconds)
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int SetShakeDetectorParam(IntPtr L)
    {
        if (!LuaDLL.lua_isnumber(L, 1))
            return ArgError(L, "SetShakeDetectorParam: param 1 must be float");
        ShakeDetector.Threshold = LuaDLL.lua_tofloat(L, 1);
        if (LuaDLL.lua_isnumber(L, 2))
        {
            ShakeDetector.Interval = LuaDLL.lua_tofloat(L, 2);
        }
        return 0;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int DestroyGameUpdateBackgroundDialog(IntPtr L)
    {
        EntryPoint.Instance.DestroyGameUpdateBackgroundDialog();
        return 0;
    }
    #endregion

    #region misc
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int IsRunningInEditor(IntPtr L)
    {
        LuaDLL.lua_pushboolean(L, Application.isEditor);
        return 1;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int NewGUID(IntPtr L)
    {
        LuaDLL.lua_pushstring(L, Guid.NewGuid().ToString());
        return 1;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int GenRandomSeed(IntPtr L)
    {
        LuaDLL.lua_pushinteger(L, Guid.NewGuid().GetHashCode() & 0x7fffffff);
        return 1;
    }

    // the md5 of a string (bytes), as lowercase hex
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int md5(IntPtr L)
    {
        if (!LuaDLL.lua_isstring(L, 1))
            return ArgError(L, "md5: param 1 must be string");
        LuaDLL.lua_pushstring(L, Md5Hex(LuaDLL.lua_tolstring(L, 1)));
        return 1;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int BeginSamp(IntPtr L)
    {
        if (!LuaDLL.lua_isstring(L, 1))
            return ArgError(L, "BeginSamp: param 1 must be string");
        Profiler.BeginSample(LuaDLL.lua_tostring(L, 1));
        return 0;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int EndSamp(IntPtr L)
    {
        Profiler.EndSample();
        return 0;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int LuaProfilerStart(IntPtr L)
    {
        EntryPoint.Instance.SetLuaProfilerState(true);
        return 0;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int LuaProfilerStop(IntPtr L)
    {
        EntryPoint.Instance.SetLuaProfilerState(false);
        return 0;
    }

    // drops the frames the profiler kept
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int InitProfilerRecord(IntPtr L)
    {
        QProfilerUtil.Instance().ClearRecords();
        return 0;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int QProfilerStart(IntPtr L)
    {
        QProfilerUtil.Instance().Recording = true;
        return 0;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int QProfilerStop(IntPtr L)
    {
        QProfilerUtil.Instance().Recording = false;
        return 0;
    }

    // QProfilerLocalFlag(on): marks the frames recorded while on (the last column SaveProfilerToFile writes)
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int QProfilerLocalFlag(IntPtr L)
    {
        QProfilerUtil.Instance().LocalFlag = LuaDLL.lua_toboolean(L, 1);
        return 0;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int YYBCheckNeedUpdate(IntPtr L)
    {
        ProgramUpdateYYB.CheckNeedUpdate();
        return 0;
    }

    // the update through the YYB store app
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int YYBPopup(IntPtr L)
    {
        ProgramUpdateYYB.StartSaveUpdate();
        return 0;
    }
    #endregion

    #region directory server, versions, preview
    // RefreshDir([host, port]): asks the directory server again (by default the one the update asked)
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int RefreshDir(IntPtr L)
    {
        string host = LuaDLL.lua_isstring(L, 1) ? LuaDLL.lua_tostring(L, 1) : ProgramUpdate.Dirserver;
        int port = LuaDLL.lua_isnumber(L, 2) ? LuaDLL.lua_tointeger(L, 2) : ProgramUpdate.DirPort;
        if (string.IsNullOrEmpty(host) || port == 0)
        {
            LuaDLL.lua_pushboolean(L, false);
            return 1;
        }
        DirClient.RequestInfo(host, port);
        LuaDLL.lua_pushboolean(L, true);
        return 1;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int GetServerList(IntPtr L)
    {
        LuaDLL.lua_pushstring(L, DirClient.GetInstance().GetServerList());
        return 1;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int GetDirVersion(IntPtr L)
    {
        LuaDLL.lua_pushstring(L, DirClient.GetInstance().GetVersion());
        return 1;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int GetAnnouncement(IntPtr L)
    {
        LuaDLL.lua_pushstring(L, ProgramUpdate.StrAnnouncement);
        return 1;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int IsNoResourceUpdate(IntPtr L)
    {
        LuaDLL.lua_pushboolean(L, EntryPoint.Instance.IsNoResourceUpdate());
        return 1;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int IsEvaluation(IntPtr L)
    {
        LuaDLL.lua_pushboolean(L, EntryPoint.Instance.IsEvaluation());
        return 1;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int IsForceGuest(IntPtr L)
    {
        LuaDLL.lua_pushboolean(L, EntryPoint.Instance.IsForceGuest());
        return 1;
    }

    // version, name, content of the program (config/local_version.xml)
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int GetProgramCurrentVersionInfo(IntPtr L)
    {
        ProgramVersionInfo info = ProgramUpdate.GetProgramCurrentVersionInfo();
        LuaDLL.lua_pushinteger(L, info.version);
        LuaDLL.lua_pushstring(L, info.descriptionName);
        LuaDLL.lua_pushstring(L, info.descriptionContent);
        return 3;
    }

    // the version of the resource base shipped with the program (res_base/res_base_version.xml), nil without one
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int GetResBaseVersionInfo(IntPtr L)
    {
        string text = StreamingAssetHelper.ReadFileText(Path.Combine(EntryPoint.GetResBaseRelativePath(), "res_base_version.xml"));
        object value = text == null ? null : PatcherSpace.SecurityXml.FromString(text).Attribute("value");
        LuaDLL.lua_pushstring(L, value == null ? null : value.ToString());
        LuaDLL.lua_pushboolean(L, ProgramUpdate.GetResBaseCanDowngrade());
        return 2;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int GetLocalResourceVersion(IntPtr L)
    {
        LuaDLL.lua_pushstring(L, Patcher.instance().getLocalVersion().ToString());
        return 1;
    }

    // GetPlatformConfig(name): the attributes of the platform config entry as a table, nil without one
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int GetPlatformConfig(IntPtr L)
    {
        if (!LuaDLL.lua_isstring(L, 1))
            return ArgError(L, "GetPlatformConfig: param 1 must be string");
        SecurityElement config = PlatformConfig.GetConfig(LuaDLL.lua_tostring(L, 1));
        if (config == null)
        {
            LuaDLL.lua_pushnil(L);
            return 1;
        }
        LuaDLL.lua_newtable(L);
        if (config.Attributes != null)
        {
            foreach (DictionaryEntry attr in config.Attributes)
            {
                LuaDLL.lua_pushstring(L, attr.Value.ToString());
                LuaDLL.lua_setfield(L, -2, attr.Key.ToString());
            }
        }
        return 1;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int GetSpecialRegion(IntPtr L)
    {
        LuaDLL.lua_pushstring(L, PlatformConfig.GetSpecialRegion());
        return 1;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int GetPreviewSwitch(IntPtr L)
    {
        LuaDLL.lua_pushboolean(L, ProgramUpdate.GetPreviewSwitch());
        return 1;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int SetPreviewSwitch(IntPtr L)
    {
        if (!LuaDLL.lua_isboolean(L, 1))
            return ArgError(L, "SetPreviewSwitch: param 1 must be boolean");
        ProgramUpdate.SetPreviewSwitch(LuaDLL.lua_toboolean(L, 1));
        return 0;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int CanTurnOffPreviewSwitch(IntPtr L)
    {
        LuaDLL.lua_pushboolean(L, ProgramUpdate.CanTurnOffPreviewSwitch());
        return 1;
    }

    // the preview version the server's version.xml names (0: none) and whether this program is that version
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int GetPreviewState(IntPtr L)
    {
        LuaDLL.lua_pushinteger(L, ProgramUpdate.PreviewVersion);
        LuaDLL.lua_pushboolean(L, ProgramUpdate.IsCurrentVersionPreviewSpecified());
        return 2;
    }

    // GetLocalPreviewPackMd5(file): the md5 of the preview pack downloaded to file, nil without it
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int GetLocalPreviewPackMd5(IntPtr L)
    {
        if (!LuaDLL.lua_isstring(L, 1))
            return ArgError(L, "GetLocalPreviewPackMd5: param 1 must be string");
        string path = AssetsFilePath(LuaDLL.lua_tostring(L, 1));
        LuaDLL.lua_pushstring(L, File.Exists(path) ? Md5Hex(File.ReadAllBytes(path)) : null);
        return 1;
    }

    // the md5 of the preview version's pack as the server's version.xml gives it, nil before it was read
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int GetServerPreviewPackMd5(IntPtr L)
    {
        ProgramUpdate.VersionParam preview = ProgramUpdate.PreviewVersionParam;
        LuaDLL.lua_pushstring(L, preview == null ? null : preview.updateMd5);
        return 1;
    }
    #endregion

    #region protocol record and replay
    // the record file: per protocol, the seconds since RecordProtocolBegin (float), its type (int), the length of its
    // data (int) and the data
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int RecordProtocolBegin(IntPtr L)
    {
        if (!LuaDLL.lua_isstring(L, 1))
            return ArgError(L, "RecordProtocolBegin: param 1 must be string");
        CloseProtocolRecord();
        string path = AssetsFilePath(LuaDLL.lua_tostring(L, 1));
        Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(path)));
        proto_fs = new FileStream(path, FileMode.Create, FileAccess.Write);
        proto_bw = new BinaryWriter(proto_fs);
        m_recordStart = Time.realtimeSinceStartup;
        m_recordCount = 0;
        return 0;
    }

    static void CloseProtocolRecord()
    {
        if (proto_bw != null)
        {
            proto_bw.Close();
            proto_bw = null;
            proto_fs = null;
        }
    }

    // RecordProtocol(commondata): writes a protocol the session handed over; false when no record is open
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int RecordProtocol(IntPtr L)
    {
        CommonData cd = ToObj<CommonData>(L, 1);
        if (cd == null)
        {
            LuaStatic.traceback(L, "Lua traceback:");
            LuaDLL.lua_error(L);
            return 1;
        }
        if (proto_bw == null)
        {
            LuaDLL.lua_pushboolean(L, false);
            return 1;
        }
        byte[] data = cd.GetData() == null ? new byte[0] : cd.GetData().getBytes();
        proto_bw.Write(Time.realtimeSinceStartup - m_recordStart);
        proto_bw.Write(cd.getProtocolType());
        proto_bw.Write(data.Length);
        proto_bw.Write(data);
        m_recordCount++;
        LuaDLL.lua_pushboolean(L, true);
        return 1;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int RecordProtocolFlush(IntPtr L)
    {
        if (proto_bw != null)
        {
            proto_bw.Flush();
        }
        return 0;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int RecordProtocolEnd(IntPtr L)
    {
        CloseProtocolRecord();
        return 0;
    }

    // ReplayProtocolBegin(file): opens a record; false when it is not there
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int ReplayProtocolBegin(IntPtr L)
    {
        if (!LuaDLL.lua_isstring(L, 1))
            return ArgError(L, "ReplayProtocolBegin: param 1 must be string");
        CloseProtocolReplay();
        string path = AssetsFilePath(LuaDLL.lua_tostring(L, 1));
        bool ok = File.Exists(path);
        if (ok)
        {
            proto_br = new BinaryReader(File.OpenRead(path));
            m_replayCount = 0;
        }
        LuaDLL.lua_pushboolean(L, ok);
        return 1;
    }

    static void CloseProtocolReplay()
    {
        if (proto_br != null)
        {
            proto_br.Close();
            proto_br = null;
        }
        m_replayNext = null;
        m_replayStart = -1;
    }

    // the replay's clock starts: a recorded protocol goes to the session once its seconds have passed since now
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int OnReplayProtocolStart(IntPtr L)
    {
        m_replayStart = Time.realtimeSinceStartup;
        return 0;
    }

    // hands the session the recorded protocols that are due, as if the server had sent them (the game takes them
    // at its next tick); returns how many and whether the record is at its end
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int ReadProtocol(IntPtr L)
    {
        int count = 0;
        bool ended = proto_br == null;
        if (!ended && m_replayStart >= 0)
        {
            float now = Time.realtimeSinceStartup - m_replayStart;
            while (true)
            {
                if (m_replayNext == null)
                {
                    try
                    {
                        m_replayNextTime = proto_br.ReadSingle();
                        int type = proto_br.ReadInt32();
                        byte[] data = proto_br.ReadBytes(proto_br.ReadInt32());
                        m_replayNext = new CommonData(type, OctetsStream.wrap(new Octets(data)));
                    }
                    catch (EndOfStreamException)
                    {
                        ended = true;
                        break;
                    }
                }
                if (m_replayNextTime > now)
                    break;
                ECGameSession.Instance().OnRecvProtocol(null, m_replayNext);
                m_replayNext = null;
                count++;
                m_replayCount++;
            }
        }
        LuaDLL.lua_pushinteger(L, count);
        LuaDLL.lua_pushboolean(L, ended);
        return 2;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int ReplayProtocolEnd(IntPtr L)
    {
        CloseProtocolReplay();
        return 0;
    }

    // the protocols recorded since the last RecordProtocolBegin and replayed since the last ReplayProtocolBegin
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int ReportProtocolRecord(IntPtr L)
    {
        Debug.Log(string.Format("protocol record: {0} recorded, {1} replayed", m_recordCount, m_replayCount));
        LuaDLL.lua_pushinteger(L, m_recordCount);
        LuaDLL.lua_pushinteger(L, m_replayCount);
        return 2;
    }
    #endregion
}
