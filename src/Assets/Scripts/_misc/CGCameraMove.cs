/*
 * Moves the main camera along a named child path of a prefab object and reports completion to a
 * Lua callback. SetGameObject clears state and sets the prefab root, and MoveOnPath then finds the
 * path, keeps one callback registry reference and restarts a shared WEventMove. Update polls the
 * mover and, when it finishes, calls the callback once with the path name.
 */
using UnityEngine;
using LuaInterface;
using WDE;

public class CGCameraMove : MonoBehaviour {

	private GameObject cgObject = null;

    private WEventMove eventMove = null;
    private bool isPlaying = false;
    private LUACALLBACKFUNC m_cbref = null;
    private string currentPath;

    private void Awake()
    {
        this.gameObject.AddComponent<WDrama>();
    }

	void Start () {
	}

	void Update () {

        if(isPlaying && eventMove.IsFinish())
        {
            isPlaying = false;
            if ((m_cbref != null) && (wLua.L != null))
            {
                // The function is pushed before its registry slot is released, so it stays on the
                // stack for the call.
                LuaDLL.lua_rawgeti(wLua.L.L, LuaIndexes.LUA_REGISTRYINDEX, m_cbref.funcRef);
                LuaDLL.luaL_unref(wLua.L.L, LuaIndexes.LUA_REGISTRYINDEX, m_cbref.funcRef);
                LuaDLL.lua_pushstring(wLua.L.L, currentPath);
                wLua.L.Call(1);
                m_cbref = null;
            }
        }
	}

	public void SetGameObject(GameObject go)
    {
        // Releases any pending callback and finishes an in-flight move, so the old callback never
        // fires for the new object.
        Clear();
		cgObject = go;
	}

    private void Clear()
    {
        if(m_cbref != null)
        {
            LuaDLL.luaL_unref(wLua.L.L, LuaIndexes.LUA_REGISTRYINDEX, m_cbref.funcRef);
            m_cbref = null;
        }

        if(eventMove != null)
        {
            eventMove.Finish();
        }
        eventMove = null;
        isPlaying = false;
        currentPath = string.Empty;
    }

	public void MoveOnPath(string pathname, LUACALLBACKFUNC cbref)
    {
		GameObject childGO = LuaStatic.FindChild(cgObject, pathname);
		if(childGO == null) {
			Debug.LogError("failed to find path name in CameraMove prefab:"+pathname);
		return;
        }

        // A newer request replaces a pending one, and the old callback is released without being
        // called.
        if (m_cbref != null)
        {
            LuaDLL.luaL_unref(wLua.L.L, LuaIndexes.LUA_REGISTRYINDEX, m_cbref.funcRef);
            m_cbref = null;
        }
        m_cbref = cbref;
        currentPath = pathname;
        isPlaying = true;

        WPath path = childGO.GetComponent<WPath>();
		path.InitPathPoints();

        // The mover is created once and reused, and later calls only change its path and reset it.
        if(eventMove == null)
        {
            eventMove = this.gameObject.AddComponent<WEventMove>();
            eventMove.mDriverType = WEventMove.DRIVERTYPE.MAINCAMERA;
            eventMove.mDirType = WEventMove.DIRECTIONTYPE.POINT;
        }

		eventMove.mPath = childGO.transform;
		eventMove.Reset();
	}
}
