namespace FlowGroup.Crypto
{
    // the MD5 hasher GameLuaInterface keeps a field of
    public class MD5
    {
    }
}
