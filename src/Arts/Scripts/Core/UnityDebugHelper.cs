using System.Text;
using UnityEngine;

public static class UnityDebugHelper
{
    public static bool DebugBuildFlag;

    // root/child/.../name
    public static string FormatGameObjectPath(GameObject go)
    {
        if (go == null)
        {
            return "null";
        }
        StringBuilder sb = new StringBuilder(go.name);
        for (Transform t = go.transform.parent; t != null; t = t.parent)
        {
            sb.Insert(0, t.name + "/");
        }
        return sb.ToString();
    }
}
