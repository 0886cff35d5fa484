// the game data types (the ushort at the head of GameDataSend's data) and their flags; the numbering is this
// client's own, shared with the loopback server stand-in
public static class ProtocolTypes
{
    public const int PTC_OBJECTMOVE = 1;
    public const int PTC_OBJECTTURN = 2;
    public const int PTC_OBJECTNOTIFYPROPDELTA = 3;
    public const int PTC_OBJECTPERFORMSKILL = 4;
    public const int PTC_OBJECTBEATTACKED = 5;
    public const int PTC_OBJECTSTOPSESSION = 6;
    public const int PTC_INFORMSERVERTIME = 7;

    public enum SkillFlags
    {
        SKILL_EXTERN_TARGET = 1,
        SKILL_EXTERN_POS = 2,
        SKILL_EXTERN_DIR = 4,
        SKILL_PERSIST_MOVE = 8,
        SKILL_EXTERN_FIRSTPOS = 16,
    }

    public enum BE_ATTACK_FLAGS
    {
        ATT_BE_MOVED = 1,
        ATT_BE_TURNED = 2,
        ATT_POS_CHANGE = 4,
        ATT_CTRL_STATUS = 8,
        ATT_BE_POFANG = 16,
        ATT_BE_CRIT = 32,
        ATT_BE_PARRY = 64,
        ATT_BE_BROKEN_PARRY = 128,
    }
}
