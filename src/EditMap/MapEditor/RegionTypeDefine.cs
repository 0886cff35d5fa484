/*
 * Declares the map editor's region shape, region function and NPC patrol mode enums, all numbered
 * from zero, so reordering members changes their values.
 */
namespace MapEditor
{
    public enum REGION_SHAPE_TYPE
    {
        Rect,
        Circle,
        Polygon
    }

    public enum REGION_FUNCTION_TYPE
    {
        Precinct,
        Sanctuary,
        Music,
        AI,
        Buff,
        Environment,
        CG,
    }

    public enum NPC_PATROL_TYPE
    {
        NoLoop,             // 到最后一点不再巡逻，原地待机
        BackAndForthLoop,
        OneDirectionLoop,
        BackAndForthOnce,
    }
}
