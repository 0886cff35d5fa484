using System;
using System.Collections;
using System.IO;
using UnityEngine;

// takes a screenshot at the end of the frame, the whole screen or a region of it, writes it as PNG and reports
// (value, succeeded, file) to the callback; it disables itself when done
public class UIScreenShot : MonoBehaviour
{
    public delegate void CallbackDelegate(int value, bool result, string fileName);

    bool mBusy;

    public string SnapFullScreen(string path, int value, CallbackDelegate callback)
    {
        string file = FullPath(path);
        if (!SnapScreen(path, new Rect(0f, 0f, Screen.width, Screen.height), value, callback))
            return null;
        return file;
    }

    public bool SnapScreen(string path, Rect region, int value, CallbackDelegate callback)
    {
        if (mBusy || string.IsNullOrEmpty(path) || region.width <= 0f || region.height <= 0f)
            return false;
        mBusy = true;
        enabled = true;
        StartCoroutine(Snap(FullPath(path), region, value, callback));
        return true;
    }

    static string FullPath(string path)
    {
        return string.IsNullOrEmpty(path) || Path.IsPathRooted(path) ? path : Path.Combine(Application.persistentDataPath, path);
    }

    IEnumerator Snap(string file, Rect region, int value, CallbackDelegate callback)
    {
        yield return new WaitForEndOfFrame();
        bool ok = true;
        try
        {
            Texture2D tex = new Texture2D((int)region.width, (int)region.height, TextureFormat.RGB24, false);
            tex.ReadPixels(region, 0, 0);
            tex.Apply();
            string dir = Path.GetDirectoryName(file);
            if (!string.IsNullOrEmpty(dir))
                Directory.CreateDirectory(dir);
            File.WriteAllBytes(file, tex.EncodeToPNG());
        }
        catch (Exception e)
        {
            Debug.LogError("UIScreenShot: " + e.Message);
            ok = false;
        }
        mBusy = false;
        enabled = false;
        if (callback != null)
            callback(value, ok, file);
    }
}
