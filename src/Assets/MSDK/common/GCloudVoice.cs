/*
 * Lazily creates one shared GCloudVoiceEngine on the first request and returns that same instance
 * on later calls.
 */
using UnityEngine;

namespace gcloud_voice
{
    class GCloudVoice
    {
        /// <summary>
        /// Stays null until the first GetEngine call.
        /// </summary>
        private static IGCloudVoice instance;

        public static IGCloudVoice GetEngine()
        {
            if (instance == null)
            {
                instance = new GCloudVoiceEngine();
            }
            return instance;
        }
    }
}
