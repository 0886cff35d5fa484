using UnityEngine;

// the debug library EntryPoint.DebugFlag switches on: while it is set, a touch released lets
// the paused resource loading go on (EntryPoint.OnDebugTouch) once a frame
public class ECDebug : MonoBehaviour
{
    static ECDebug s_debug;

    public static void init()
    {
        if (s_debug != null)
        {
            return;
        }
        GameObject go = new GameObject("ECDebug");
        DontDestroyOnLoad(go);
        s_debug = go.AddComponent<ECDebug>();
    }

    void Update()
    {
        EntryPoint ep = EntryPoint.Instance;
        if (ep != null && ep.DebugFlag)
        {
            ep.OnDebugTouch();
        }
    }
}
