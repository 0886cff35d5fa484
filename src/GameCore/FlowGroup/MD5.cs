namespace FlowGroup.Crypto
{
    // the MD5 hasher GameLuaInterface keeps a field of: digests as lowercase hex
    public class MD5
    {
        readonly System.Security.Cryptography.MD5 m_md5 = System.Security.Cryptography.MD5.Create();

        public string HexDigest(byte[] data)
        {
            return System.Convert.ToHexString(m_md5.ComputeHash(data)).ToLowerInvariant();
        }
    }
}
