using System;
using System.IO;
using System.Runtime.InteropServices;

//语音的 Opus 编解码, 经 DllImport 调 libopus (Debian 的 libopus0).
//PCM 为 16 位交错样本, SampleRate 采样率; 压缩结果为一串帧, 每帧前有 2 字节 (小端) 帧长
public static class AudioCode
{
    const string DLL_NAME = "libopus.so.0";
    const int OPUS_APPLICATION_VOIP = 2048;
    const int MaxPacket = 4000;
    public const int SampleRate = 16000;

    [DllImport(DLL_NAME)]
    static extern IntPtr opus_encoder_create(int Fs, int channels, int application, out int error);
    [DllImport(DLL_NAME)]
    static extern int opus_encode(IntPtr st, short[] pcm, int frame_size, byte[] data, int max_data_bytes);
    [DllImport(DLL_NAME)]
    static extern void opus_encoder_destroy(IntPtr st);
    [DllImport(DLL_NAME)]
    static extern IntPtr opus_decoder_create(int Fs, int channels, out int error);
    [DllImport(DLL_NAME)]
    static extern int opus_decode(IntPtr st, byte[] data, int len, short[] pcm, int frame_size, int decode_fec);
    [DllImport(DLL_NAME)]
    static extern void opus_decoder_destroy(IntPtr st);

    //pData: PCM; nSamples: 每帧每声道样本数 (16 kHz 下 160/320/640/960 即 10/20/40/60 ms); 最后不满一帧补零
    public static byte[] opus_Compress_PCM(byte[] pData, int nSamples, int nChannels)
    {
        if (pData == null || nSamples <= 0 || nChannels <= 0)
            return null;
        int err;
        IntPtr enc = opus_encoder_create(SampleRate, nChannels, OPUS_APPLICATION_VOIP, out err);
        if (err != 0 || enc == IntPtr.Zero)
            return null;
        try
        {
            MemoryStream ms = new MemoryStream();
            BinaryWriter bw = new BinaryWriter(ms);
            int frameBytes = nSamples * nChannels * 2;
            short[] pcm = new short[nSamples * nChannels];
            byte[] packet = new byte[MaxPacket];
            for (int off = 0; off < pData.Length; off += frameBytes)
            {
                Array.Clear(pcm, 0, pcm.Length);
                Buffer.BlockCopy(pData, off, pcm, 0, Math.Min(frameBytes, pData.Length - off));
                int len = opus_encode(enc, pcm, nSamples, packet, MaxPacket);
                if (len < 0)
                    return null;
                bw.Write((ushort)len);
                bw.Write(packet, 0, len);
            }
            return ms.ToArray();
        }
        finally
        {
            opus_encoder_destroy(enc);
        }
    }

    public static byte[] opus_Decompress(byte[] data, int nSamples, int nChannels)
    {
        if (data == null || nSamples <= 0 || nChannels <= 0)
            return null;
        int err;
        IntPtr dec = opus_decoder_create(SampleRate, nChannels, out err);
        if (err != 0 || dec == IntPtr.Zero)
            return null;
        try
        {
            MemoryStream ms = new MemoryStream();
            short[] pcm = new short[nSamples * nChannels];
            byte[] outBytes = new byte[pcm.Length * 2];
            int off = 0;
            while (off + 2 <= data.Length)
            {
                int len = data[off] | (data[off + 1] << 8);
                off += 2;
                if (off + len > data.Length)
                    return null;
                byte[] packet = new byte[len];
                Buffer.BlockCopy(data, off, packet, 0, len);
                off += len;
                int n = opus_decode(dec, packet, len, pcm, nSamples, 0);
                if (n < 0)
                    return null;
                Buffer.BlockCopy(pcm, 0, outBytes, 0, n * nChannels * 2);
                ms.Write(outBytes, 0, n * nChannels * 2);
            }
            return ms.ToArray();
        }
        finally
        {
            opus_decoder_destroy(dec);
        }
    }
}
