using LuaInterface;

// the game's one Lua state, made by EntryPoint.Awake
public static class wLua
{
    public static LuaState L;
}
