// Stand-in for Unity's engine API (UnityEngine): Unity is the host and is not rebuilt here.
// AudioClip and AudioSource: nothing is heard; a source plays by the clock, a clip that does not loop
// stops when its length has passed.
using System;

namespace UnityEngine
{
    public enum AudioRolloffMode
    {
        Logarithmic = 0,
        Linear = 1,
        Custom = 2
    }

    public enum AudioVelocityUpdateMode
    {
        Auto = 0,
        Fixed = 1,
        Dynamic = 2
    }

    public enum FFTWindow
    {
        Rectangular = 0,
        Triangle = 1,
        Hamming = 2,
        Hanning = 3,
        Blackman = 4,
        BlackmanHarris = 5
    }

    public sealed class AudioClip : Object
    {
        public int samples { get; private set; }
        public int channels { get; private set; }
        public int frequency { get; private set; }
        public float length { get { return frequency <= 0 ? 0f : (float)samples / frequency; } }
        public bool isReadyToPlay { get { return true; } }

        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
        {
            return new AudioClip { name = name, samples = lengthSamples, channels = channels, frequency = frequency };
        }

        float[] m_data;

        public bool GetData(float[] data, int offsetSamples)
        {
            for (int i = 0; i < data.Length; ++i)
            {
                int j = offsetSamples * channels + i;
                data[i] = m_data != null && j >= 0 && j < m_data.Length ? m_data[j] : 0f;
            }
            return true;
        }

        public bool SetData(float[] data, int offsetSamples)
        {
            if (m_data == null)
                m_data = new float[samples * channels];
            for (int i = 0; i < data.Length; ++i)
            {
                int j = offsetSamples * channels + i;
                if (j >= 0 && j < m_data.Length)
                    m_data[j] = data[i];
            }
            return true;
        }
    }

    public sealed class AudioSource : Behaviour
    {
        bool m_playing;
        bool m_paused;
        float m_startTime;
        float m_pausedAt;

        public AudioClip clip { get; set; }
        public float volume { get; set; } = 1f;
        public float pitch { get; set; } = 1f;
        public bool loop { get; set; }
        public bool mute { get; set; }
        public bool playOnAwake { get; set; } = true;
        public bool bypassEffects { get; set; }
        public bool ignoreListenerPause { get; set; }
        public bool ignoreListenerVolume { get; set; }
        public int priority { get; set; } = 128;
        public float pan { get; set; }
        public float panLevel { get; set; } = 1f;
        public float spread { get; set; }
        public float dopplerLevel { get; set; } = 1f;
        public float minDistance { get; set; } = 1f;
        public float maxDistance { get; set; } = 500f;
        public AudioRolloffMode rolloffMode { get; set; }
        public AudioVelocityUpdateMode velocityUpdateMode { get; set; }

        float Elapsed
        {
            get { return ((m_paused ? m_pausedAt : Time.time) - m_startTime) * Math.Abs(pitch); }
        }

        public bool isPlaying
        {
            get
            {
                if (!m_playing || m_paused)
                    return false;
                if (!loop && clip != null && Elapsed >= clip.length)
                    m_playing = false;
                return m_playing;
            }
        }

        public float time
        {
            get
            {
                if (!m_playing || clip == null || clip.length <= 0f)
                    return 0f;
                float t = Elapsed;
                return loop ? t % clip.length : Math.Min(t, clip.length);
            }
            set
            {
                m_startTime = (m_paused ? m_pausedAt : Time.time) - value / Math.Max(Math.Abs(pitch), 1e-6f);
            }
        }

        public int timeSamples
        {
            get { return clip == null ? 0 : (int)(time * clip.frequency); }
            set { time = clip == null || clip.frequency == 0 ? 0f : (float)value / clip.frequency; }
        }

        public void Play()
        {
            PlayDelayed(0f);
        }

        public void Play(ulong delay)
        {
            PlayDelayed(delay / 44100f);
        }

        public void PlayDelayed(float delay)
        {
            m_playing = clip != null;
            m_paused = false;
            m_startTime = Time.time + delay;
        }

        public void PlayScheduled(double time)
        {
            PlayDelayed((float)Math.Max(0.0, time - Time.time));
        }

        public void SetScheduledStartTime(double time)
        {
            m_startTime = (float)time;
        }

        public void SetScheduledEndTime(double time)
        {
        }

        public void PlayOneShot(AudioClip clip)
        {
        }

        public void PlayOneShot(AudioClip clip, float volumeScale)
        {
        }

        public void Pause()
        {
            if (m_playing && !m_paused)
            {
                m_paused = true;
                m_pausedAt = Time.time;
            }
        }

        public void Stop()
        {
            m_playing = false;
            m_paused = false;
        }

        // nothing is heard, so the output is silence
        public void GetOutputData(float[] samples, int channel)
        {
            Array.Clear(samples, 0, samples.Length);
        }

        public void GetSpectrumData(float[] samples, int channel, FFTWindow window)
        {
            Array.Clear(samples, 0, samples.Length);
        }

        public static void PlayClipAtPoint(AudioClip clip, Vector3 position)
        {
            PlayClipAtPoint(clip, position, 1f);
        }

        public static void PlayClipAtPoint(AudioClip clip, Vector3 position, float volume)
        {
            GameObject go = new GameObject("One shot audio");
            go.transform.position = position;
            AudioSource source = go.AddComponent<AudioSource>();
            source.clip = clip;
            source.volume = volume;
            source.Play();
            Destroy(go, clip == null ? 0f : clip.length);
        }
    }
}
