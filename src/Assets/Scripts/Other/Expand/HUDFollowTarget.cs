using LuaInterface;
using UnityEngine;

// keeps a HUD (name plate, blood bar) over its target in the world: the target's position plus offset is projected
// through the shared gameCamera and brought back through uiCamera; it is hidden while the target is off screen,
// farther than cullDistance or deeper than cullZDepth (0: no limit), or SetVisible(false); the Lua function set by
// SetCBWhenVisible is called with the HUD's object each time it comes into view
public class HUDFollowTarget : MonoBehaviour
{
    public static Camera gameCamera;
    public static Camera uiCamera;
    public static float cullDistance;
    public static float cullZDepth;
    public static float extraScale = 1f;

    public Transform target;
    public Vector3 offset = Vector3.zero;
    public bool disableIfInvisible = true;
    public bool enableAll;
    public int callbackRef = LUAREF.LUA_NOREF;

    bool mWanted = true;
    bool mIsVisible = true;
    bool[] mWasActive;

    public void SetVisible(bool visible)
    {
        mWanted = visible;
        UpdateVisibility();
    }

    public void SetCBWhenVisible(int luaRef)
    {
        if (callbackRef != LUAREF.LUA_NOREF && callbackRef != luaRef && wLua.L != null)
            LuaDLL.luaL_unref(wLua.L.L, LuaIndexes.LUA_REGISTRYINDEX, callbackRef);
        callbackRef = luaRef;
    }

    void LateUpdate()
    {
        UpdateVisibility();
    }

    void UpdateVisibility()
    {
        Camera gc = gameCamera, uc = uiCamera;
        bool visible = mWanted && target != null && gc != null && uc != null;
        Vector3 vp = Vector3.zero;
        if (visible)
        {
            Vector3 world = target.position + offset;
            vp = gc.WorldToViewportPoint(world);
            visible = (gc.orthographic || vp.z > 0f) && vp.x > 0f && vp.x < 1f && vp.y > 0f && vp.y < 1f;
            if (cullDistance > 0f && Vector3.Distance(gc.transform.position, world) > cullDistance)
                visible = false;
            if (cullZDepth > 0f && vp.z > cullZDepth)
                visible = false;
        }
        if (visible != mIsVisible)
        {
            mIsVisible = visible;
            if (disableIfInvisible)
                ShowChildren(visible);
            if (visible)
                CallLua();
        }
        if (visible)
        {
            Vector3 pos = uc.ViewportToWorldPoint(vp);
            Transform p = transform.parent;
            Vector3 local = p != null ? p.InverseTransformPoint(pos) : pos;
            local.z = 0f;
            transform.localPosition = local;
            transform.localScale = new Vector3(extraScale, extraScale, extraScale);
        }
    }

    // hides the children, remembering which were shown; shows all again (enableAll) or those only
    void ShowChildren(bool show)
    {
        int n = transform.childCount;
        if (!show)
        {
            mWasActive = new bool[n];
            for (int i = 0; i < n; ++i)
            {
                GameObject go = transform.GetChild(i).gameObject;
                mWasActive[i] = go.activeSelf;
                go.SetActive(false);
            }
            return;
        }
        for (int i = 0; i < n; ++i)
        {
            if (enableAll || mWasActive == null || i >= mWasActive.Length || mWasActive[i])
                transform.GetChild(i).gameObject.SetActive(true);
        }
    }

    void CallLua()
    {
        if (callbackRef == LUAREF.LUA_NOREF || wLua.L == null)
            return;
        System.IntPtr L = wLua.L.L;
        LuaDLL.lua_rawgeti(L, LuaIndexes.LUA_REGISTRYINDEX, callbackRef);
        if (!LuaDLL.lua_isfunction(L, -1))
        {
            LuaDLL.lua_pop(L, 1);
            return;
        }
        LuaStatic.addGameObject2Lua(L, gameObject, "GameObject");
        wLua.L.Call(1);
    }
}
