/*
 * Command identifiers under S2C; its only member, PROTOCOL_COMMAND, is -1.
 */
namespace S2C
{
    public enum S2C_COMMAND
    {
        PROTOCOL_COMMAND = -1,
    }
}
