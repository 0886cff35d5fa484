namespace LANRAREL
{
    public enum WM
    {
        WM_USER = 1024,
        // the messages below are defined just for communicate between gs control connection and gs service
        WM_IOEVENT = WM_USER + 100,
        WM_IOPROTOCOL = WM_USER + 101
    }

    public enum EVENT
    {
        /* event define */
        EVENT_ADDSESSION = 1,
        EVENT_DELSESSION = 2,
        EVENT_ABORTSESSION = 3,
        EVENT_PINGRETURN = 4,
        EVENT_DISCONNECT = 5,///< 网络异常，例如取回数据发现报文被篡改
        EVENT_DECODEERR = 6,///< 网络异常，例如取回协议超长（>256K）
        EVENT_DISCONNECT_ACTIVE = 100
    }
}
