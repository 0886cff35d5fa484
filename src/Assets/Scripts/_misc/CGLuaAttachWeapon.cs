/*
 * Writes the attach-weapon data into the Lua table on top of the stack under the keys resourceID,
 * hostid and hand.
 */
using UnityEngine;
using LuaInterface;

public class CGLuaAttachWeapon : CGLuaEvent {

    public string hostid;
    public string resourceID;

    public enum HANDPOS {
        LEFTHAND = 0,
        RIGHTHAND,
    }

    public HANDPOS handPos = HANDPOS.LEFTHAND;

    /// <summary>
    /// Each push followed by a setfield at -2 stores the value and pops it, leaving the table on
    /// top.
    /// </summary>
    protected override void PushDataToLua(nint L) {
        LuaDLL.lua_pushstring(L, resourceID);
        LuaDLL.lua_setfield(L, -2, "resourceID");

        LuaDLL.lua_pushstring(L, hostid);
        LuaDLL.lua_setfield(L, -2, "hostid");

        // Hand is stored as its enum integer, so LEFTHAND is 0 and RIGHTHAND is 1.
        LuaDLL.lua_pushinteger(L, (int)handPos);
        LuaDLL.lua_setfield(L, -2, "hand");
    }

    public override string GetEventType() {
        return "CGLuaAttachWeapon";
    }
}
