/*
 * Numeric command identifiers under C2S, with explicit values 1, 22 and 116.
 */
namespace C2S
{
    public enum C2S_COMMAND
    {
        PLAYER_MOVE = 1,
        TASK_NOTIFY = 22,
        PLAYER_SKILL_MOVE = 116,
    }
}
