/*
 * Base class for Lua-driven flights. Fly stores the parameters and calls OnParamReady. Each frame,
 * Update takes the frame time off duration and calls the subclass's OnMove. When OnMove returns
 * false or duration reaches 0, it marks arrived, sends Stop to every child and calls the Lua
 * callback once.
 */
using UnityEngine;

public abstract class Motor : MonoBehaviour {
    protected Vector3 from;
    protected Transform dest;

    public bool arrived = false;
    public float speed = 3.0f;
    public float duration = 4.0f;
    Vector3 lastDestPos = Vector3.zero;


    /// <summary>
    /// Follows the live transform; if dest is null, or Unity reports it as destroyed, it returns
    /// the last known position.
    /// </summary>
    protected Vector3 GetDestPos() {
        if (dest == null) {
            return lastDestPos;
        }

        lastDestPos = dest.position;
        return lastDestPos;
    }

    /// <summary>
    /// LUA_NOREF means no callback is registered.
    /// </summary>
    int callbackRef = LuaInterface.LUAREF.LUA_NOREF;
    public float tolerance = 0.2f;

    protected abstract bool OnMove(float dt);

    void Start() {
        OnStart();
    }

    protected virtual void OnStart() {
    }

    protected virtual void OnParamReady() {

    }

    void Update() {
        // Once arrived, the motor stays idle until Fly is called again.
        if (arrived)
            return;

        duration -= Time.deltaTime;

        bool ret = OnMove(Time.deltaTime);

        if (!ret || duration <= 0) {
            arrived = true;

            //删除子对象
            if (transform.childCount > 0) {
                // Children are copied into an array before messaging, so the loop is not affected
                // if a child's Stop handler changes the hierarchy.
                Transform[] list = new Transform[transform.childCount];
                for (int i = 0; i < transform.childCount; i++) {
                    list[i] = transform.GetChild(i);
                }

                foreach (Transform t in list) {
                    t.gameObject.SendMessage("Stop", SendMessageOptions.DontRequireReceiver);
                }
            }

            //删除
            if (callbackRef != LuaInterface.LUAREF.LUA_NOREF) {
                var L = wLua.L.L;
                // Pushes the callback, then unrefs it and clears the field, so it runs only once.
                // It is called with two arguments: the game object, and ret, where false means
                // OnMove finished and true means time ran out.
                LuaInterface.LuaDLL.lua_rawgeti(L, LuaInterface.LuaIndexes.LUA_REGISTRYINDEX, callbackRef);
                LuaInterface.LuaDLL.luaL_unref(L, LuaInterface.LuaIndexes.LUA_REGISTRYINDEX, callbackRef);
                callbackRef = LuaInterface.LUAREF.LUA_NOREF;

                LuaInterface.LuaStatic.addGameObject2Lua(L, gameObject, "GameObject");
                LuaInterface.LuaDLL.lua_pushboolean(L, ret);

                wLua.L.Call(2);
            }
        }
    }

    public void Fly(Vector3 _from, Transform _dest, float _speed, float _duration, float _tolerance, int cbref) {
        from = _from;
        speed = _speed;
        duration = _duration;
        arrived = false;
        callbackRef = cbref;
        tolerance = _tolerance;
        dest = _dest;
        // A null dest logs an error and returns without calling OnParamReady. arrived is false, so
        // Update still flies toward the previous lastDestPos.
        if (_dest == null) {
            Debug.LogError("Fly dest must be non-null or EC.Vector3");
            return;
        }
        lastDestPos = _dest.position;

        OnParamReady();
    }

    /// <summary>
    /// Flies toward a fixed point; dest is cleared so that GetDestPos returns destPos.
    /// </summary>
    public void Fly(Vector3 _from, Vector3 destPos, float _speed, float _duration, float _tolerance, int cbref) {
        from = _from;
        speed = _speed;
        duration = _duration;
        arrived = false;
        callbackRef = cbref;
        tolerance = _tolerance;
        dest = null;
        lastDestPos = destPos;

        OnParamReady();
    }
}
