using UnityEngine;
using LuaInterface;

// tells Lua (global OnShake) when the device is shaken: the acceleration jumps by Threshold g or more,
// at most once an Interval seconds
public class ShakeDetector : MonoBehaviour
{
    public static float Threshold = 2f;
    public static float Interval = 1f;

    static ShakeDetector s_detector;

    Vector3 m_last;
    float m_lastShake = float.MinValue;

    public static void Init()
    {
        if (s_detector != null)
        {
            return;
        }
        GameObject go = new GameObject("ShakeDetector");
        DontDestroyOnLoad(go);
        s_detector = go.AddComponent<ShakeDetector>();
    }

    void Start()
    {
        m_last = Input.acceleration;
    }

    void Update()
    {
        Vector3 acc = Input.acceleration;
        float jump = (acc - m_last).magnitude;
        m_last = acc;
        if (jump < Threshold || Time.time - m_lastShake < Interval || wLua.L == null)
        {
            return;
        }
        m_lastShake = Time.time;
        LuaDLL.lua_getglobal(wLua.L.L, "OnShake");
        if (LuaDLL.lua_isfunction(wLua.L.L, -1))
        {
            wLua.L.Call(0);
        }
        else
        {
            LuaDLL.lua_pop(wLua.L.L, 1);
        }
    }
}
