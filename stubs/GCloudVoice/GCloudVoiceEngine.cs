// Stand-in for Tencent's GCloudVoice SDK (IGCloudVoice, GCloudVoiceEngine): a plain voice service without
// device or server. It keeps the app info, mode, rooms joined, mic and speaker state; join/quit calls queue
// their completion, delivered by Poll() as the real SDK does. Only the members src/ calls.
using System.Collections.Generic;

namespace gcloud_voice
{
    public interface IGCloudVoice
    {
        enum GCloudVoiceCompleteCode
        {
            GV_ON_JOINROOM_SUCC = 1,
            GV_ON_JOINROOM_TIMEOUT = 2,
            GV_ON_NET_ERR = 5,
            GV_ON_QUITROOM_SUCC = 6,
        }

        delegate void JoinRoomCompleteHandler(GCloudVoiceCompleteCode code, string roomName, int memberID);
        delegate void QuitRoomCompleteHandler(GCloudVoiceCompleteCode code, string roomName, int memberID);

        event JoinRoomCompleteHandler OnJoinRoomComplete;
        event QuitRoomCompleteHandler OnQuitRoomComplete;

        int SetAppInfo(string appID, string appKey, string openID);
        int Init();
        int SetMode(GCloudVoiceMode mode);
        int SetServerInfo(string url);
        int JoinTeamRoom(string roomName, int msTimeout);
        int JoinNationalRoom(string roomName, GCloudVoiceRole role, int msTimeout);
        int QuitRoom(string roomName, int msTimeout);
        int OpenMic();
        int CloseMic();
        int OpenSpeaker();
        int CloseSpeaker();
        int invoke(uint nCmd, uint nParam1, uint nParam2, uint[] pOutput);
        int Poll();
    }

    public class GCloudVoiceEngine : IGCloudVoice
    {
        // Set by a test only: the voice server cannot be reached, joins time out and quits report a net error.
        public static bool Offline;

        public event IGCloudVoice.JoinRoomCompleteHandler OnJoinRoomComplete;
        public event IGCloudVoice.QuitRoomCompleteHandler OnQuitRoomComplete;

        private string appID, appKey, openID, serverUrl;
        private bool inited, micOpen, speakerOpen;
        private GCloudVoiceMode mode = GCloudVoiceMode.RealTime;
        private readonly Dictionary<string, GCloudVoiceRole> rooms = new Dictionary<string, GCloudVoiceRole>();
        private readonly Dictionary<string, int> members = new Dictionary<string, int>();
        private readonly Dictionary<uint, uint[]> settings = new Dictionary<uint, uint[]>();
        private readonly Queue<System.Action> completions = new Queue<System.Action>();
        private int nextMemberId;

        // state, for a test to read
        public string ServerInfo { get { return serverUrl; } }
        public bool MicOpen { get { return micOpen; } }
        public bool SpeakerOpen { get { return speakerOpen; } }
        public IDictionary<string, GCloudVoiceRole> Rooms { get { return rooms; } }
        public uint[] Setting(uint cmd)
        {
            uint[] v;
            return settings.TryGetValue(cmd, out v) ? v : null;
        }

        public int SetAppInfo(string appID, string appKey, string openID)
        {
            if (string.IsNullOrEmpty(appID) || string.IsNullOrEmpty(appKey) || string.IsNullOrEmpty(openID))
            {
                return (int)GCloudVoiceErr.GCLOUD_VOICE_PARAM_NULL;
            }
            this.appID = appID;
            this.appKey = appKey;
            this.openID = openID;
            return (int)GCloudVoiceErr.GCLOUD_VOICE_SUCC;
        }

        public int Init()
        {
            if (appID == null)
            {
                return (int)GCloudVoiceErr.GCLOUD_VOICE_NEED_SETAPPINFO;
            }
            inited = true;
            return (int)GCloudVoiceErr.GCLOUD_VOICE_SUCC;
        }

        public int SetMode(GCloudVoiceMode mode)
        {
            if (!inited)
            {
                return (int)GCloudVoiceErr.GCLOUD_VOICE_NEED_INIT;
            }
            this.mode = mode;
            return (int)GCloudVoiceErr.GCLOUD_VOICE_SUCC;
        }

        public int SetServerInfo(string url)
        {
            if (string.IsNullOrEmpty(url))
            {
                return (int)GCloudVoiceErr.GCLOUD_VOICE_PARAM_NULL;
            }
            serverUrl = url;
            return (int)GCloudVoiceErr.GCLOUD_VOICE_SUCC;
        }

        // every member of a team room may talk: kept as an anchor
        public int JoinTeamRoom(string roomName, int msTimeout)
        {
            return Join(roomName, GCloudVoiceRole.ANCHOR);
        }

        public int JoinNationalRoom(string roomName, GCloudVoiceRole role, int msTimeout)
        {
            return Join(roomName, role);
        }

        private int Join(string roomName, GCloudVoiceRole role)
        {
            int err = Check();
            if (err != 0)
            {
                return err;
            }
            if (string.IsNullOrEmpty(roomName))
            {
                return (int)GCloudVoiceErr.GCLOUD_VOICE_PARAM_NULL;
            }
            if (rooms.ContainsKey(roomName))
            {
                return (int)GCloudVoiceErr.GCLOUD_VOICE_JOIN_ERR;
            }
            if (Offline)
            {
                completions.Enqueue(() => JoinComplete(IGCloudVoice.GCloudVoiceCompleteCode.GV_ON_JOINROOM_TIMEOUT, roomName, 0));
                return (int)GCloudVoiceErr.GCLOUD_VOICE_SUCC;
            }
            int memberId = nextMemberId++;
            completions.Enqueue(() =>
            {
                rooms[roomName] = role;
                members[roomName] = memberId;
                JoinComplete(IGCloudVoice.GCloudVoiceCompleteCode.GV_ON_JOINROOM_SUCC, roomName, memberId);
            });
            return (int)GCloudVoiceErr.GCLOUD_VOICE_SUCC;
        }

        public int QuitRoom(string roomName, int msTimeout)
        {
            int err = Check();
            if (err != 0)
            {
                return err;
            }
            if (roomName == null || !rooms.ContainsKey(roomName))
            {
                return (int)GCloudVoiceErr.GCLOUD_VOICE_QUIT_ROOMNAME_ERR;
            }
            int memberId = members[roomName];
            if (Offline)
            {
                completions.Enqueue(() => QuitComplete(IGCloudVoice.GCloudVoiceCompleteCode.GV_ON_NET_ERR, roomName, memberId));
                return (int)GCloudVoiceErr.GCLOUD_VOICE_SUCC;
            }
            rooms.Remove(roomName);
            members.Remove(roomName);
            if (rooms.Count == 0)
            {
                micOpen = false;
                speakerOpen = false;
            }
            completions.Enqueue(() => QuitComplete(IGCloudVoice.GCloudVoiceCompleteCode.GV_ON_QUITROOM_SUCC, roomName, memberId));
            return (int)GCloudVoiceErr.GCLOUD_VOICE_SUCC;
        }

        public int OpenMic()
        {
            int err = CheckInRoom();
            if (err != 0)
            {
                return err;
            }
            if (!rooms.ContainsValue(GCloudVoiceRole.ANCHOR))
            {
                return (int)GCloudVoiceErr.GCLOUD_VOICE_OPENMIC_NOTANCHOR_ERR;
            }
            micOpen = true;
            return (int)GCloudVoiceErr.GCLOUD_VOICE_SUCC;
        }

        public int CloseMic()
        {
            int err = CheckInRoom();
            if (err != 0)
            {
                return err;
            }
            micOpen = false;
            return (int)GCloudVoiceErr.GCLOUD_VOICE_SUCC;
        }

        public int OpenSpeaker()
        {
            int err = CheckInRoom();
            if (err != 0)
            {
                return err;
            }
            speakerOpen = true;
            return (int)GCloudVoiceErr.GCLOUD_VOICE_SUCC;
        }

        public int CloseSpeaker()
        {
            int err = CheckInRoom();
            if (err != 0)
            {
                return err;
            }
            speakerOpen = false;
            return (int)GCloudVoiceErr.GCLOUD_VOICE_SUCC;
        }

        // Engine settings by command number (GVoice sets 5016 and 5004 to improve the mic): kept, handed back by Setting.
        public int invoke(uint nCmd, uint nParam1, uint nParam2, uint[] pOutput)
        {
            if (!inited)
            {
                return (int)GCloudVoiceErr.GCLOUD_VOICE_NEED_INIT;
            }
            settings[nCmd] = new uint[] { nParam1, nParam2 };
            return (int)GCloudVoiceErr.GCLOUD_VOICE_SUCC;
        }

        public int Poll()
        {
            if (!inited)
            {
                return (int)GCloudVoiceErr.GCLOUD_VOICE_NEED_INIT;
            }
            if (completions.Count == 0)
            {
                return (int)GCloudVoiceErr.GCLOUD_VOICE_POLL_MSG_NO;
            }
            // what a callback queues is delivered by the next Poll
            int n = completions.Count;
            for (int i = 0; i < n; i++)
            {
                completions.Dequeue()();
            }
            return (int)GCloudVoiceErr.GCLOUD_VOICE_SUCC;
        }

        private int Check()
        {
            if (!inited)
            {
                return (int)GCloudVoiceErr.GCLOUD_VOICE_NEED_INIT;
            }
            if (mode != GCloudVoiceMode.RealTime)
            {
                return (int)GCloudVoiceErr.GCLOUD_VOICE_MODE_STATE_ERR;
            }
            return 0;
        }

        private int CheckInRoom()
        {
            int err = Check();
            if (err == 0 && rooms.Count == 0)
            {
                err = (int)GCloudVoiceErr.GCLOUD_VOICE_REALTIME_STATE_ERR;
            }
            return err;
        }

        private void JoinComplete(IGCloudVoice.GCloudVoiceCompleteCode code, string roomName, int memberId)
        {
            if (OnJoinRoomComplete != null)
            {
                OnJoinRoomComplete(code, roomName, memberId);
            }
        }

        private void QuitComplete(IGCloudVoice.GCloudVoiceCompleteCode code, string roomName, int memberId)
        {
            if (OnQuitRoomComplete != null)
            {
                OnQuitRoomComplete(code, roomName, memberId);
            }
        }
    }
}
