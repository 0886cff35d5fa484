// The game's object ids: the kind of object stands in the high 32 bits of the id (Lua hands ids on as numbers),
// the serial number in the low 32 bits.
public static class ID_FILTER
{
    const long PLAYER = 0;
    const long NPC = 1;
    const long MATTER = 2;
    const long SUBOBJECT = 3;
    const long DYNBLD = 4;
    const long MODELPROXYRENDERMODEL = 5;

    static bool IsKind(double id, long kind)
    {
        long value = (long)id;
        return value > 0 && (value >> 32) == kind;
    }

    public static bool ISPLAYERID(double id) { return IsKind(id, PLAYER); }
    public static bool ISNPCID(double id) { return IsKind(id, NPC); }
    public static bool ISMATTERID(double id) { return IsKind(id, MATTER); }
    public static bool ISSUBOBJECTID(double id) { return IsKind(id, SUBOBJECT); }
    public static bool ISDYNBLDID(double id) { return IsKind(id, DYNBLD); }
    public static bool ISMODELPROXYRENDERMODEL(double id) { return IsKind(id, MODELPROXYRENDERMODEL); }
}
