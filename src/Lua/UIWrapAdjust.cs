using LuaInterface;
using UnityEngine;

// an item of a scrolled list that knows when it is inside its panel's view: with simpleControl its children are
// shown only while it is, and the Lua function set by SetCBWhenVisible is called with its object each time it
// comes into view
public class UIWrapAdjust : MonoBehaviour
{
    public UIPanel panel;
    public bool simpleControl;
    int mCallbackRef = LUAREF.LUA_NOREF;
    bool mVisible;
    bool mChecked;

    public static bool IsPosInView(UIPanel panel, Vector3 pos)
    {
        return panel != null && panel.IsVisible(pos);
    }

    public static bool IsInView(UIPanel panel, GameObject target)
    {
        if (panel == null || target == null)
            return false;
        UIWidget[] widgets = target.GetComponentsInChildren<UIWidget>(true);
        if (widgets.Length == 0)
            return IsPosInView(panel, target.transform.position);
        foreach (UIWidget w in widgets)
        {
            Vector3[] c = w.worldCorners;
            if (panel.IsVisible(c[0], c[1], c[2], c[3]))
                return true;
        }
        return false;
    }

    public void SetCBWhenVisible(int luaRef)
    {
        if (mCallbackRef != LUAREF.LUA_NOREF && mCallbackRef != luaRef && wLua.L != null)
            LuaDLL.luaL_unref(wLua.L.L, LuaIndexes.LUA_REGISTRYINDEX, mCallbackRef);
        mCallbackRef = luaRef;
        mChecked = false;
    }

    void LateUpdate()
    {
        if (panel == null)
            panel = UIPanel.Find(transform);
        bool visible = IsInView(panel, gameObject);
        if (mChecked && visible == mVisible)
            return;
        mChecked = true;
        mVisible = visible;
        if (simpleControl)
        {
            for (int i = 0; i < transform.childCount; ++i)
                transform.GetChild(i).gameObject.SetActive(visible);
        }
        if (visible)
            CallLua();
    }

    void CallLua()
    {
        if (mCallbackRef == LUAREF.LUA_NOREF || wLua.L == null)
            return;
        System.IntPtr L = wLua.L.L;
        LuaDLL.lua_rawgeti(L, LuaIndexes.LUA_REGISTRYINDEX, mCallbackRef);
        if (!LuaDLL.lua_isfunction(L, -1))
        {
            LuaDLL.lua_pop(L, 1);
            return;
        }
        LuaStatic.addGameObject2Lua(L, gameObject, "GameObject");
        wLua.L.Call(1);
    }
}
