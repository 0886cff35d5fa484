using UnityEngine;
using LuaInterface;
using WDE;

public class CGLuaDrama : WDrama
{
    private bool started = false;

    protected override void OnUpdate()
    {
        base.OnUpdate();

        //检测整体剧情播放时间
        if (!isFinished)
        {
            if (IsFinish())
            {
                CallLua2ReleaseResource();
            }
        }
    }

    public void Stop()
    {
        if (isFinished)
            return;

        CallLua2ReleaseResource();
    }

    private void CallLua2ReleaseResource()
    {
        // Set before calling Lua so that a Stop() or OnUpdate during or after Drama_Finish does
        // not release twice.
        isFinished = true;
        // Cleared so a later OnEnable runs Drama_Init again.
        started = false;

        nint l = wLua.L.L;
        LuaDLL.lua_getglobal(l, "Drama_Finish");
        // Drama_Finish receives identity first and the drama second, the reverse of Drama_Init.
        LuaDLL.lua_pushstring(l, identity);
        LuaStatic.addGameObject2Lua(l, this, "CGLuaDrama");
        wLua.L.Call(2);
    }

    void OnEnable()
    {
        // Keeps Drama_Init from running again on re-enable while the drama is still going.
        if (started)
            return;
        started = true;

        nint l = wLua.L.L;
        //get the lua function to call
        LuaDLL.lua_getglobal(l, "Drama_Init");

        //push this cgdrama in
        LuaStatic.addGameObject2Lua(l, this, "CGLuaDrama");
        //push the identity
        LuaDLL.lua_pushstring(l, identity);
        //then call lua function with 2 params.
        wLua.L.Call(2);
        //finally the lua side will call the start of the drama.
    }
}
