// Stand-in for the self-update calls of Tencent's MSDK/YYB app-store SDK (Java class com.tencent.msdk.api.WGPlatform,
// TMSelfUpdate/TMAssistant): like the SDK it answers by Unity messages to the GameObject "ProgramUpdateYYB", one frame
// later, with the XML ProgramUpdateYYB reads. The store offers no update unless a test sets Offered.
using System.Collections.Generic;
using System.Security;
using UnityEngine;

namespace com.tencent.msdk.api
{
    public static class WGPlatform
    {
        public class Update
        {
            public long ApkSize;
            public string Feature = string.Empty;
            public long PatchSize;
            public string DownloadUrl = string.Empty;
        }

        // null: no update offered (the default); set by a test only
        public static Update Offered;

        private const int StateSucceed = 4, StateFailed = 5;

        public static void WGCheckNeedUpdate()
        {
            int method = Offered == null ? 0 : (Offered.PatchSize > 0 ? 2 : 1);
            Send("OnCheckNeedUpdateInfo", "newApkSize", Offered == null ? 0 : Offered.ApkSize, "newFeature", Offered == null ? string.Empty : Offered.Feature,
                "patchSize", Offered == null ? 0 : Offered.PatchSize, "status", 0, "updateDownloadUrl", Offered == null ? string.Empty : Offered.DownloadUrl,
                "updateMethod", method);
        }

        // useYYB: the update goes through the YYB store app, else the game downloads the installer itself
        public static void WGStartSaveUpdate(bool useYYB)
        {
            string url = Offered == null ? string.Empty : Offered.DownloadUrl;
            long size = Offered == null ? 0 : (Offered.PatchSize > 0 ? Offered.PatchSize : Offered.ApkSize);
            int state = Offered == null ? StateFailed : StateSucceed;
            string error = Offered == null ? "no update available" : string.Empty;
            if (useYYB)
            {
                if (Offered != null)
                {
                    Send("OnDownloadYYBProgressChanged", "url", url, "receiveDataLen", size, "totalDataLen", size);
                }
                Send("OnDownloadYYBStateChanged", "url", url, "state", state, "errorCode", Offered == null ? 1 : 0, "errorMsg", error);
            }
            else
            {
                if (Offered != null)
                {
                    Send("OnDownloadAppProgressChanged", "receiveDataLen", size, "totalDataLen", size);
                }
                Send("OnDownloadAppStateChanged", "state", state, "errorCode", Offered == null ? 1 : 0, "errorMsg", error);
            }
        }

        private static void Send(string method, params object[] fields)
        {
            var root = new SecurityElement("root");
            for (int i = 0; i < fields.Length; i += 2)
            {
                root.AddChild(new SecurityElement((string)fields[i], SecurityElement.Escape(fields[i + 1].ToString())));
            }
            GameObject target = GameObject.Find("ProgramUpdateYYB");
            if (target != null)
            {
                Courier courier = target.GetComponent<Courier>() ?? target.AddComponent<Courier>();
                courier.queue.Enqueue(new KeyValuePair<string, string>(method, root.ToString()));
            }
        }

        // hands the answers over in the next frame, as the SDK's UnitySendMessage does
        private class Courier : MonoBehaviour
        {
            public readonly Queue<KeyValuePair<string, string>> queue = new Queue<KeyValuePair<string, string>>();

            void Update()
            {
                for (int n = queue.Count; n > 0; n--)
                {
                    KeyValuePair<string, string> message = queue.Dequeue();
                    gameObject.SendMessage(message.Key, message.Value);
                }
            }
        }
    }
}
