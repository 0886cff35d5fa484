using System.Collections.Generic;
using System.IO;
using UnityEngine;

// The dialogs of the update screens. A dialog is the prefab the host registered under its name, or else it is built
// from the layout shipped as Resources/<name>.txt: a line a widget, "<child path>: <NGUI component>", the path
// '/'-separated under the dialog.
public class ECUpdateUIManagerInstance
{
    public static readonly ECUpdateUIManagerInstance Value = new ECUpdateUIManagerInstance();

    readonly List<GameObject> m_dialogs = new List<GameObject>();

    public GameObject CreateDialog(string prefabName)
    {
        Object asset = Resources.Load(prefabName);
        GameObject dialog;
        if (asset is GameObject)
        {
            dialog = (GameObject)Object.Instantiate(asset);
        }
        else
        {
            dialog = new GameObject(Path.GetFileName(prefabName));
            TextAsset layout = asset as TextAsset;
            foreach (string line in layout != null ? layout.text.Split('\n') : new string[0])
            {
                int colon = line.LastIndexOf(':');
                if (colon < 0)
                {
                    continue;
                }
                Transform node = dialog.transform;
                foreach (string name in line.Substring(0, colon).Trim().Split('/'))
                {
                    Transform child = node.Find(name);
                    if (child == null)
                    {
                        child = new GameObject(name).transform;
                        child.parent = node;
                    }
                    node = child;
                }
                node.gameObject.AddComponent(line.Substring(colon + 1).Trim());
            }
        }
        m_dialogs.Add(dialog);
        return dialog;
    }

    public T CreateDialog<T>(string prefabName) where T : Component
    {
        GameObject dialog = CreateDialog(prefabName);
        T panel = dialog.GetComponent<T>();
        return panel != null ? panel : dialog.AddComponent<T>();
    }

    public void DestroyDialog(GameObject dialog)
    {
        m_dialogs.Remove(dialog);
        Object.Destroy(dialog);
    }

    public void DestroyDialog(Component panel)
    {
        DestroyDialog(panel.gameObject);
    }

    public void Destroy()
    {
        foreach (GameObject dialog in m_dialogs.ToArray())
        {
            DestroyDialog(dialog);
        }
    }
}
