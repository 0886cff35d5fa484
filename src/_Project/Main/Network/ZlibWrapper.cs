using System.IO;
using System.IO.Compression;

namespace LANRAREL.IO
{
    /// <summary>
    /// zlib 数据解压（System.IO.Compression）
    /// </summary>
    public static class ZlibWrapper
    {
        /// <summary>the first destLen bytes that src inflates to; null when src is not zlib data</summary>
        public static byte[] uncompress(byte[] src, int destLen)
        {
            if (src == null)
                return null;
            byte[] dest = new byte[destLen];
            int n = 0;
            try
            {
                using (ZLibStream zs = new ZLibStream(new MemoryStream(src), CompressionMode.Decompress))
                {
                    int r;
                    while (n < destLen && (r = zs.Read(dest, n, destLen - n)) > 0)
                        n += r;
                }
            }
            catch (InvalidDataException)
            {
                return null;
            }
            if (n < destLen)
                System.Array.Resize(ref dest, n);
            return dest;
        }
    }
}
