using System;
using System.IO;
using UnityEngine;
using LuaInterface;

//语音消息: 用麦克风录音, 结束时压成 Opus (AudioCode); 播放 16 位 PCM; 读写语音文件
public class SpeechChat : MonoBehaviour
{
    AudioClip m_recordClip;
    string m_device;
    int m_luaTableRef = LUAREF.LUA_NOREF;

    public void SetLuaCallback(int tableRef)
    {
        ReleaseLuaRef();
        m_luaTableRef = tableRef;
    }

    public bool StartRecording(string device, bool loop, int lengthSec, int frequency)
    {
        if (m_recordClip != null)
            Microphone.End(m_device);
        m_device = device;
        m_recordClip = Microphone.Start(device, loop, lengthSec, frequency);
        return m_recordClip != null;
    }

    //录音不足 minTime 秒时返回 null; 否则返回 Opus 数据 (每帧 nSamples 个样本, nChannels 声道)
    public byte[] StopRecording(string device, float minTime, int nSamples, int nChannels)
    {
        AudioClip clip = m_recordClip;
        m_recordClip = null;
        if (clip == null)
            return null;
        int pos = Microphone.GetPosition(device);
        Microphone.End(device);
        if (pos <= 0 || pos < minTime * clip.frequency)
            return null;
        float[] samples = new float[pos * clip.channels];
        clip.GetData(samples, 0);
        return AudioCode.opus_Compress_PCM(ToPCM16(samples), nSamples, nChannels);
    }

    //当前录音音量 (最近 128 个样本的峰值, 0..1)
    public float GetVolume(string device)
    {
        if (m_recordClip == null)
            return 0.0f;
        int pos = Microphone.GetPosition(device);
        int count = Math.Min(128, pos);
        if (count <= 0)
            return 0.0f;
        float[] samples = new float[count * m_recordClip.channels];
        m_recordClip.GetData(samples, pos - count);
        float peak = 0.0f;
        foreach (float s in samples)
            peak = Math.Max(peak, Math.Abs(s));
        return peak;
    }

    //录音时把音量交给 lua 回调表的 OnVolume(表, 音量); 调用了返回 true
    public bool CallLuaForFactor()
    {
        if (m_recordClip == null || m_luaTableRef == LUAREF.LUA_NOREF || wLua.L == null)
            return false;
        IntPtr L = wLua.L.L;
        int top = LuaDLL.lua_gettop(L);
        LuaDLL.lua_rawgeti(L, LuaIndexes.LUA_REGISTRYINDEX, m_luaTableRef);
        LuaDLL.lua_getfield(L, -1, "OnVolume");
        if (!LuaDLL.lua_isfunction(L, -1))
        {
            LuaDLL.lua_settop(L, top);
            return false;
        }
        LuaDLL.lua_pushvalue(L, -2);
        LuaDLL.lua_pushnumber(L, GetVolume(m_device));
        wLua.L.Call(2);
        LuaDLL.lua_settop(L, top);
        return true;
    }

    AudioSource Source
    {
        get
        {
            AudioSource src = GetComponent<AudioSource>();
            return src != null ? src : gameObject.AddComponent<AudioSource>();
        }
    }

    public bool isPlaying()
    {
        AudioSource src = GetComponent<AudioSource>();
        return src != null && src.isPlaying;
    }

    //播放 16 位 PCM, 返回时长 (秒)
    public float PlayAudio(byte[] pcm, int frequency, int channels)
    {
        if (pcm == null || frequency <= 0 || channels <= 0)
            return 0.0f;
        int count = pcm.Length / 2;
        if (count / channels == 0)
            return 0.0f;
        float[] samples = new float[count];
        for (int i = 0; i < count; ++i)
            samples[i] = BitConverter.ToInt16(pcm, i * 2) / 32768.0f;
        AudioClip clip = AudioClip.Create("speech", count / channels, channels, frequency, false);
        clip.SetData(samples, 0);
        AudioSource src = Source;
        src.Stop();
        src.clip = clip;
        src.Play();
        return (float)(count / channels) / frequency;
    }

    public void StopAudio()
    {
        AudioSource src = GetComponent<AudioSource>();
        if (src != null)
            src.Stop();
    }

    void OnDestroy()
    {
        if (m_recordClip != null)
            Microphone.End(m_device);
        ReleaseLuaRef();
    }

    void ReleaseLuaRef()
    {
        if (m_luaTableRef != LUAREF.LUA_NOREF && wLua.L != null)
            LuaDLL.luaL_unref(wLua.L.L, LuaIndexes.LUA_REGISTRYINDEX, m_luaTableRef);
        m_luaTableRef = LUAREF.LUA_NOREF;
    }

    static byte[] ToPCM16(float[] samples)
    {
        byte[] pcm = new byte[samples.Length * 2];
        for (int i = 0; i < samples.Length; ++i)
        {
            short s = (short)Mathf.Clamp(samples[i] * 32767.0f, -32768.0f, 32767.0f);
            pcm[i * 2] = (byte)s;
            pcm[i * 2 + 1] = (byte)(s >> 8);
        }
        return pcm;
    }

    //读 PCM 语音文件, 跳过开头 offset 字节
    public static byte[] ReadSoundData(string path, int offset)
    {
        byte[] data = ReadFile(path);
        if (data == null || offset < 0 || offset > data.Length)
            return null;
        byte[] pcm = new byte[data.Length - offset];
        Buffer.BlockCopy(data, offset, pcm, 0, pcm.Length);
        return pcm;
    }

    //读 Opus 语音文件, 解成 PCM
    public static byte[] opus_ReadSoundData(string path, int nSamples, int nChannels)
    {
        return AudioCode.opus_Decompress(ReadFile(path), nSamples, nChannels);
    }

    public static bool WriteFile(byte[] data, string path)
    {
        if (data == null || string.IsNullOrEmpty(path))
            return false;
        try
        {
            string dir = Path.GetDirectoryName(path);
            if (!string.IsNullOrEmpty(dir))
                Directory.CreateDirectory(dir);
            File.WriteAllBytes(path, data);
            return true;
        }
        catch (Exception e)
        {
            Debug.LogWarning("SpeechChat.WriteFile: " + e.Message);
            return false;
        }
    }

    public static byte[] ReadFile(string path)
    {
        if (string.IsNullOrEmpty(path) || !File.Exists(path))
            return null;
        return File.ReadAllBytes(path);
    }

    //删掉目录里的所有文件和子目录, 目录本身留下
    public static bool EmptyFolder(string path)
    {
        if (string.IsNullOrEmpty(path) || !Directory.Exists(path))
            return false;
        try
        {
            foreach (string f in Directory.GetFiles(path))
                File.Delete(f);
            foreach (string d in Directory.GetDirectories(path))
                Directory.Delete(d, true);
            return true;
        }
        catch (Exception e)
        {
            Debug.LogWarning("SpeechChat.EmptyFolder: " + e.Message);
            return false;
        }
    }
}
