// Stand-in for UnityEngine.Microphone: no sound is captured; a recording is a silent clip whose position runs with game time.
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Microphone
    {
        class Recording
        {
            public AudioClip clip;
            public bool loop;
            public float start;
        }

        static Dictionary<string, Recording> s_recordings = new Dictionary<string, Recording>();

        public static string[] devices { get { return new string[0]; } }

        public static AudioClip Start(string deviceName, bool loop, int lengthSec, int frequency)
        {
            if (lengthSec <= 0 || frequency <= 0)
                return null;
            Recording r = new Recording();
            r.clip = AudioClip.Create("Microphone", lengthSec * frequency, 1, frequency, false);
            r.loop = loop;
            r.start = Time.time;
            s_recordings[deviceName ?? string.Empty] = r;
            return r.clip;
        }

        public static void End(string deviceName)
        {
            s_recordings.Remove(deviceName ?? string.Empty);
        }

        public static bool IsRecording(string deviceName)
        {
            return s_recordings.ContainsKey(deviceName ?? string.Empty);
        }

        public static int GetPosition(string deviceName)
        {
            Recording r;
            if (!s_recordings.TryGetValue(deviceName ?? string.Empty, out r))
                return 0;
            int pos = (int)((Time.time - r.start) * r.clip.frequency);
            return r.loop ? pos % r.clip.samples : System.Math.Min(pos, r.clip.samples);
        }
    }
}
