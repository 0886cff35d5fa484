using System;
using System.Reflection;
using UnityEngine;

public static class ECUnityHelper
{
    // the descendant reached by finding each name in turn, at any depth under the last one found
    public static GameObject FindChild(GameObject root, params string[] names)
    {
        if (root == null)
        {
            return null;
        }
        Transform cur = root.transform;
        foreach (string name in names)
        {
            cur = FindDeep(cur, name);
            if (cur == null)
            {
                return null;
            }
        }
        return cur.gameObject;
    }

    static Transform FindDeep(Transform parent, string name)
    {
        for (int i = 0; i < parent.childCount; i++)
        {
            Transform child = parent.GetChild(i);
            if (child.name == name)
            {
                return child;
            }
        }
        for (int i = 0; i < parent.childCount; i++)
        {
            Transform found = FindDeep(parent.GetChild(i), name);
            if (found != null)
            {
                return found;
            }
        }
        return null;
    }

    // a type by its full or its short name, in any loaded assembly
    public static Type FindType(string name)
    {
        Type type = Type.GetType(name);
        if (type != null)
        {
            return type;
        }
        foreach (Assembly asm in AppDomain.CurrentDomain.GetAssemblies())
        {
            type = asm.GetType(name);
            if (type != null)
            {
                return type;
            }
        }
        foreach (Assembly asm in AppDomain.CurrentDomain.GetAssemblies())
        {
            Type[] types;
            try
            {
                types = asm.GetTypes();
            }
            catch (ReflectionTypeLoadException e)
            {
                types = e.Types;
            }
            foreach (Type t in types)
            {
                if (t != null && t.Name == name)
                {
                    return t;
                }
            }
        }
        return null;
    }

    public static void StaticBatching(GameObject go)
    {
        StaticBatchingUtility.Combine(go);
    }

    // a texture with the colour of one JPG and, where given, the alpha of another (its red channel)
    public static Texture2D GenAlphaTexFromJPG(byte[] colorBytes, byte[] alphaBytes)
    {
        Texture2D color = new Texture2D(2, 2, TextureFormat.RGB24, false);
        color.LoadImage(colorBytes);
        Texture2D tex = new Texture2D(color.width, color.height, TextureFormat.ARGB32, false);
        Color[] pixels = color.GetPixels();
        if (alphaBytes != null)
        {
            Texture2D alpha = new Texture2D(2, 2, TextureFormat.RGB24, false);
            alpha.LoadImage(alphaBytes);
            for (int y = 0; y < tex.height; y++)
            {
                for (int x = 0; x < tex.width; x++)
                {
                    float u = (x + 0.5f) / tex.width;
                    float v = (y + 0.5f) / tex.height;
                    pixels[y * tex.width + x].a = alpha.GetPixelBilinear(u, v).r;
                }
            }
            UnityEngine.Object.Destroy(alpha);
        }
        tex.SetPixels(pixels);
        tex.Apply();
        UnityEngine.Object.Destroy(color);
        return tex;
    }
}
