/*
 * Gives each protocol kind a fixed explicit code, so the order of the list does not set any value.
 */
namespace LANRAREL
{
    public enum NetProtocolType
    {
        PROTOCOL_GAMEDATASEND = 0x22,
        PROTOCOL_MARSHALDATA = 0x38,
        PROTOCOL_KEEPALIVE = 0x5a,
        PROTOCOL_CHALLENGE = 1,
        PROTOCOL_KEYEXCHANGE = 2,
    }
}
