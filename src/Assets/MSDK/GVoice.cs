/*
 * Wraps a real-time voice engine in a static state machine that joins one team or national room at
 * a time and reports join and quit results to registered handlers. SetOpenId must run first: it
 * creates the engine, subscribes to its completion events, sets app info and initializes it in
 * real-time mode. Rooms move through NONE, JOINING, INROOM and QUITING. A join or quit asked for
 * mid-transition is parked in m_nextRoomInfo or m_quitAfterJoin. Engine callbacks only record
 * results in CBParams; Update, called each frame, applies the recorded state, runs any parked
 * action, calls the handler and then polls the engine.
 */
using UnityEngine;
using gcloud_voice;

public static class GVoice
{
	/// <summary>
	/// Codes returned by this class's methods and passed to the handlers. JoinRoomInner, QuitRoom,
	/// the mic and speaker methods and the handlers' default cases also pass raw engine codes
	/// through unchanged.
	/// </summary>
	public const int GVOICE_RETURN_SUCC = 0;
	public const int JOIN_ROOM_SUCCESS = 1;
	public const int JOIN_ROOM_TIMEOUT = 2;
	public const int JOIN_ROOM_NAMEERR = 3;

    public const int JOIN_ROOM_FAILED		= 4;
    public const int GVOICE_NET_ERR         = 5;
    public const int QUIT_ROOM_SUCCESS      = 6;
    public const int GVOICE_NOT_INIT		= 10;
    public const int OPENMIC_NOT_ANCHOR     = 11;
    public const int OPENMIC_FAILED         = 12;
    public const int OPENSPEAKER_FAILED     = 13;
    public const int JOIN_ROOM_ALREADY_IN   = 14;
    public const int JOIN_ROOM_WAIT_QUIT    = 15;
    public const int QUIT_ROOM_NOT_IN_ROOM  = 16;
    public const int QUIT_ROOM_JOING_DELAY_QUIT = 17;
    public const int GVOICE_UNKNOW_ERR = -1;
    /// <summary>
    /// TIMEOUT is the timeout argument for engine join and quit calls. STATE_TIMEOUT is the number
    /// of Time.time seconds a quit may stay pending before Update forces it.
    /// </summary>
    private const int TIMEOUT = 15000;
	private const float STATE_TIMEOUT = 16.0f;

	public enum ROOM_TYPE
	{
		ROOM_NONE,
		ROOM_ANCHOR,
		ROOM_TEAMER,
		ROOM_AUDIENCE,
	}
	
	public enum GVOICE_STATE
	{
		GVOICE_NONE,
		GVOICE_JOINING,
		GVOICE_INROOM,
		GVOICE_QUITING,
	}

	/// <summary>
	/// HasInfo needs both a non-empty name and a type other than ROOM_NONE, so a Reset value counts
	/// as holding no room.
	/// </summary>
	public struct RoomInfo
	{
		public string roomName;
		public ROOM_TYPE roomType;

		public void Reset()
		{
			roomName = string.Empty;
			roomType = ROOM_TYPE.ROOM_NONE;
		}

		public bool HasInfo()
		{
			return ((roomName != string.Empty) && (roomType != ROOM_TYPE.ROOM_NONE));
		}

		public bool IsSameRoom(string name, ROOM_TYPE type)
		{
			return ((roomName == name) && (roomType == type));
		}
	}

	private static GVOICE_STATE _state = GVOICE_STATE.GVOICE_NONE;
	/// <summary>
	/// Entering QUITING from another state arms the forced-quit deadline, for example at Time.time
	/// 100 it is set to 116. Any other change disarms it with -1. Setting the same value again
	/// keeps the deadline as it was.
	/// </summary>
	private static GVOICE_STATE m_state
	{
		get
		{
			return _state;
		}
		set
		{
			if (_state != value)
			{
				if (value == GVOICE_STATE.GVOICE_QUITING)
				{
					m_quitDeadline = STATE_TIMEOUT + Time.time;
				}
				else
				{
					m_quitDeadline = -1f;
				}
			}
			_state = value;
			DebugLog("GVoice set state:" + value + ";cur room:" + m_roomInfo.roomName + ";room type:" + m_roomInfo.roomType);
		}
	}
	private static IGCloudVoice m_voiceengine = null;
	/// <summary>
	/// m_roomInfo is the room being joined, in use or being quit. m_nextRoomInfo holds at most one
	/// parked join, and a later request overwrites an earlier one. m_memberId comes from a
	/// successful join and is reused by the forced quit.
	/// </summary>
	private static RoomInfo m_roomInfo = new RoomInfo();
	private static bool m_initSucc = false;
	private static RoomInfo m_nextRoomInfo = new RoomInfo();
	private static bool m_quitAfterJoin = false;
	private static bool m_bLog = true;
	private static float m_quitDeadline = 0.0f;
	private static int m_memberId = 0;
	private static bool m_improveMic = false;

	public delegate void JoinRoomHandler(int code, string roomName, int memberId);
	private static JoinRoomHandler m_JoinHandler = null;
	public delegate void QuitRoomHandler(int code, string roomName, int memberId);
	private static QuitRoomHandler m_QuitHandler = null;

	/// <summary>
	/// UpdateFlag is -1 when idle. Set makes it 3 and Update counts it down once per call, so a
	/// callback result is applied on the third Update after it arrives: 3, 2, 1, then 0 applies and
	/// Reset restores -1.
	/// </summary>
	public struct CBParams
	{
		public int code;
		public string roomName;
		public int memberId;
		public int UpdateFlag;
		public GVOICE_STATE state;

		public void Set(int rtCode, string name, int id, GVOICE_STATE st)
		{
			code = rtCode;
			roomName = name;
			memberId = id;
			state = st;
			UpdateFlag = 3;
		}

		public void Reset()
		{
			code = -1;
			roomName = string.Empty;
			memberId = 0;
			state = GVOICE_STATE.GVOICE_NONE;
			UpdateFlag = -1;
		}

		public bool IsWaitingCB()
		{
			return (UpdateFlag > 0);
		}
	}
	private static CBParams m_joinParam = new CBParams();
	private static CBParams m_quitParam = new CBParams();

	/// <summary>
	/// Clears both room records on every call but leaves m_state unchanged. The engine is fetched
	/// and its events subscribed only once. SetAppInfo runs every time. Init and SetMode run only
	/// while m_initSucc is false, so a failed setup can be retried by calling again. The result is
	/// the first failing step's code, or success.
	/// </summary>
	public static int SetOpenId(string appId, string appKey, string openId)
	{
		m_roomInfo.Reset();
		m_nextRoomInfo.Reset();
		if (m_voiceengine == null)
		{
			m_voiceengine = GCloudVoice.GetEngine();
			m_voiceengine.OnJoinRoomComplete += GVoiceJoinRoomHandler;
			m_voiceengine.OnQuitRoomComplete += GVoiceQuitRoomHandler;
		}
		int ret = m_voiceengine.SetAppInfo(appId, appKey, openId);
		if (m_initSucc == false)
		{
			m_joinParam.Reset();
			m_quitParam.Reset();
			DebugLog("m_voiceengine.SetAppInfo inited start v! ");
			if (ret == GVOICE_RETURN_SUCC)
			{
				ret = m_voiceengine.Init();
				if (ret == GVOICE_RETURN_SUCC)
				{
					ret = m_voiceengine.SetMode(GCloudVoiceMode.RealTime);
					if (ret == GVOICE_RETURN_SUCC)
					{
						m_initSucc = true;
					}
					else
					{
						m_initSucc = false;
					}
				}
			}
		}
		return ret;
    }

	/// <summary>
	/// Called by Update right after a recorded state is applied. A pending quit takes priority and
	/// fires once the join has landed in INROOM. A parked join starts only from NONE and is cleared
	/// after it is issued.
	/// </summary>
	private static void TryDoNextAction()
	{
		if (m_quitAfterJoin && (m_state == GVOICE_STATE.GVOICE_INROOM))
		{
			DebugLog("GVoice TryDoNextAction QuitRoom()");
			QuitRoom();
		}
		else if (m_nextRoomInfo.HasInfo() && (m_state == GVOICE_STATE.GVOICE_NONE))
		{
			DebugLog("GVoice TryDoNextAction JoinRoom() name:" + m_nextRoomInfo.roomName + "; type:" + m_nextRoomInfo.roomType);
			JoinRoom(m_nextRoomInfo);
			m_nextRoomInfo.Reset();
		}
	}

	/// <summary>
	/// Dispatches by room type through the public join methods and discards their results.
	/// ROOM_NONE does nothing.
	/// </summary>
	private static void JoinRoom(RoomInfo info)
	{
		if (info.HasInfo())
		{
			switch (info.roomType)
			{
			case ROOM_TYPE.ROOM_ANCHOR:
				AnchorJoinRoom(info.roomName);
				break;
			case ROOM_TYPE.ROOM_AUDIENCE:
				AudienceJoinRoom(info.roomName);
				break;
			case ROOM_TYPE.ROOM_TEAMER:
				JoinTeamRoom(info.roomName);
				break;
			default:
				break;
			}
		}
	}

	/// <summary>
	/// Check order matters. While quitting, or while joining with a quit already requested, the
	/// request is parked as the next join and returns JOIN_ROOM_WAIT_QUIT. Any other state except
	/// NONE is refused.
	/// </summary>
	private static int JoinRoomInner(string roomName, ROOM_TYPE roomType)
    {
        int ret = -1;
		if (m_voiceengine == null)
		{
			DebugLog("JoinRoomInner engine is null.");
			return GVOICE_NOT_INIT;
        }
		if (roomName == string.Empty)
		{
			DebugLog("JoinRoomInner room name is empty.");
			return JOIN_ROOM_NAMEERR;
		}
		if ((m_state == GVOICE_STATE.GVOICE_QUITING) || ((m_state == GVOICE_STATE.GVOICE_JOINING) && m_quitAfterJoin))
		{
			DebugLog("JoinRoomInner wait quiting:" + m_state);
			m_nextRoomInfo.roomName = roomName;
			m_nextRoomInfo.roomType = roomType;
			return JOIN_ROOM_WAIT_QUIT;
		}
		if (m_state != GVOICE_STATE.GVOICE_NONE)
		{
			DebugLog("JoinRoomInner already in room:" + m_state);
			return JOIN_ROOM_ALREADY_IN;
		}
		// m_roomInfo is written before the engine call. If that call fails it keeps the name while
		// the state stays NONE.
		m_roomInfo.roomType = roomType;
		m_roomInfo.roomName = roomName;
        switch (roomType)
        {
            case ROOM_TYPE.ROOM_ANCHOR:
                ret = m_voiceengine.JoinNationalRoom(roomName, GCloudVoiceRole.ANCHOR, TIMEOUT);
                break;
            case ROOM_TYPE.ROOM_AUDIENCE:
                ret = m_voiceengine.JoinNationalRoom(roomName, GCloudVoiceRole.AUDIENCE, TIMEOUT);
                break;
            case ROOM_TYPE.ROOM_TEAMER:
                ret = m_voiceengine.JoinTeamRoom(roomName, TIMEOUT);
                break;
		}
		// The engine's join error maps to JOIN_ROOM_FAILED, and other failures are returned raw.
		// Success only reaches JOINING; INROOM comes later from the callback through Update.
		if (ret != GVOICE_RETURN_SUCC)
		{
			if (ret == (int)GCloudVoiceErr.GCLOUD_VOICE_JOIN_ERR)
			{
				return JOIN_ROOM_FAILED;
			}
			else
			{
				return ret;
			}
		}
		else
		{
			m_state = GVOICE_STATE.GVOICE_JOINING;
		}
        return ret;
	}

	/// <summary>
	/// Leaves m_state alone and records the outcome for Update. On success it opens the speaker,
	/// and for an anchor also the mic. A mic failure code is assigned last, so it replaces a
	/// speaker failure code. A timeout is reported as JOIN_ROOM_FAILED.
	/// </summary>
	private static void GVoiceJoinRoomHandler(IGCloudVoice.GCloudVoiceCompleteCode code, string roomName, int memberId)
	{
		DebugLog("join room call back " + code);
		int errnoCode = -1;
		GVOICE_STATE newState;
		switch (code)
		{
		case IGCloudVoice.GCloudVoiceCompleteCode.GV_ON_JOINROOM_SUCC:
			errnoCode = JOIN_ROOM_SUCCESS;
			m_memberId = memberId;
			newState = GVOICE_STATE.GVOICE_INROOM;
			int ret = m_voiceengine.OpenSpeaker();
			if (ret != GVOICE_RETURN_SUCC)
			{
				errnoCode = OPENSPEAKER_FAILED;
			}
			if (m_roomInfo.roomType == ROOM_TYPE.ROOM_ANCHOR)
			{
				ret = OpenMic();
				if (ret != GVOICE_RETURN_SUCC)
				{
					if (ret == OPENMIC_NOT_ANCHOR)
					{
						errnoCode = OPENMIC_NOT_ANCHOR;
					}
					else
					{
						errnoCode = OPENMIC_FAILED;
					}
				}
			}
			break;
		case IGCloudVoice.GCloudVoiceCompleteCode.GV_ON_JOINROOM_TIMEOUT:
			errnoCode = JOIN_ROOM_FAILED;
			newState = GVOICE_STATE.GVOICE_NONE;
			break;
		case IGCloudVoice.GCloudVoiceCompleteCode.GV_ON_NET_ERR:
            errnoCode = GVOICE_NET_ERR;
			newState = GVOICE_STATE.GVOICE_NONE;
			break;
		default:
			errnoCode = (int)code;
			newState = GVOICE_STATE.GVOICE_NONE;
			break;
		}
		m_joinParam.Set(errnoCode, m_roomInfo.roomName.Length > 0 ? m_roomInfo.roomName : roomName, memberId, newState);
	}

	/// <summary>
	/// Only success clears m_roomInfo and targets NONE. A network error or any other code targets
	/// INROOM, so after a failed quit the room still counts as joined.
	/// </summary>
	private static void GVoiceQuitRoomHandler(IGCloudVoice.GCloudVoiceCompleteCode code, string roomName, int memberId)
	{
		int errnoCode = -1;
		GVOICE_STATE newState;
		switch (code)
		{
		case IGCloudVoice.GCloudVoiceCompleteCode.GV_ON_QUITROOM_SUCC:
			errnoCode = QUIT_ROOM_SUCCESS;
			newState = GVOICE_STATE.GVOICE_NONE;
			m_roomInfo.Reset();
			break;
		case IGCloudVoice.GCloudVoiceCompleteCode.GV_ON_NET_ERR:
            errnoCode = GVOICE_NET_ERR;
			newState = GVOICE_STATE.GVOICE_INROOM;
			break;
		default:
			errnoCode = (int)code;
			newState = GVOICE_STATE.GVOICE_INROOM;
			break;
		}
		m_quitParam.Set(errnoCode, roomName, memberId, newState);
	}
    /**
     * 加入小队语音
     */
    public static int JoinTeamRoom(string roomName)
    {
        return JoinRoomInner(roomName, ROOM_TYPE.ROOM_TEAMER);
    }

    /**
     * 主播加入房间
     */
    public static int AnchorJoinRoom(string roomName)
    {
        return JoinRoomInner(roomName, ROOM_TYPE.ROOM_ANCHOR);
    }

    /**
     * 听众加入房间
     */
    public static int AudienceJoinRoom(string roomName)
    {
        return JoinRoomInner(roomName, ROOM_TYPE.ROOM_AUDIENCE);
    }

    /**
    * 退出房间
    */
    public static int QuitRoom()
    {
		// A quit during JOINING is deferred and drops any parked join. After Update applies
		// INROOM, TryDoNextAction issues the real quit.
		if (m_voiceengine == null)
		{
            return GVOICE_NOT_INIT;
        }
		if (m_roomInfo.roomName == string.Empty)
		{
			return JOIN_ROOM_NAMEERR;
		}
		if (m_state == GVOICE_STATE.GVOICE_JOINING)
		{
			m_quitAfterJoin = true;
			m_nextRoomInfo.Reset();
			return QUIT_ROOM_JOING_DELAY_QUIT;
		}
		if (m_state != GVOICE_STATE.GVOICE_INROOM)
		{
			return QUIT_ROOM_NOT_IN_ROOM;
		}
		// m_improveMic is cleared whatever the engine returns. An engine failure goes straight to
		// NONE without clearing m_roomInfo.
		int retCode = m_voiceengine.QuitRoom(m_roomInfo.roomName, TIMEOUT);
		m_improveMic = false;
        if (retCode == GVOICE_RETURN_SUCC)
		{
			m_state = GVOICE_STATE.GVOICE_QUITING;
		}
		else
		{
			m_state = GVOICE_STATE.GVOICE_NONE;
		}
        return retCode;
    }

    public static int CloseMic()
    {
		if (m_voiceengine == null)
		{
            return GVOICE_NOT_INIT;
        }
        return m_voiceengine.CloseMic();
    }

    /// <summary>
    /// Only anchor and team rooms call the engine; an audience room returns OPENMIC_NOT_ANCHOR. The
    /// mic boost runs after any engine result other than the not-anchor error, and the engine's own
    /// result is returned.
    /// </summary>
    public static int OpenMic()
    {
		if (m_voiceengine == null)
		{
            return GVOICE_NOT_INIT;
        }
        if ((m_roomInfo.roomType == ROOM_TYPE.ROOM_ANCHOR) || (m_roomInfo.roomType == ROOM_TYPE.ROOM_TEAMER))
		{
			int ret = m_voiceengine.OpenMic();
			if (ret == (int)GCloudVoiceErr.GCLOUD_VOICE_OPENMIC_NOTANCHOR_ERR)
			{
				return OPENMIC_NOT_ANCHOR;
			}
			if (m_improveMic)
			{
				ImproveMic();
			}
			return ret;
		}
		return OPENMIC_NOT_ANCHOR;
    }

	/// <summary>
	/// Only sets a flag. The boost takes effect on the next OpenMic, including the automatic one
	/// after an anchor join, and lasts until QuitRoom.
	/// </summary>
	public static int SetImproveMic()
	{
		m_improveMic = true;
		return GVOICE_RETURN_SUCC;
	}

	/// <summary>
	/// Sends two fixed commands through the engine's generic invoke call. It ignores their results
	/// and reports success once the engine exists.
	/// </summary>
	public static int ImproveMic()
	{
		if (m_voiceengine == null)
		{
			return GVOICE_NOT_INIT;
		}
		m_voiceengine.invoke(5016u, 1u, 0u, null);
		m_voiceengine.invoke(5004u, 32000u, 0u, null);
		return GVOICE_RETURN_SUCC;
	}

    public static int CloseSpeaker()
    {
		if (m_voiceengine == null)
		{
            return GVOICE_NOT_INIT;
        }
        return m_voiceengine.CloseSpeaker();
    }

    public static int OpenSpeaker()
    {
		if (m_voiceengine == null)
		{
            return GVOICE_NOT_INIT;
        }
        return m_voiceengine.OpenSpeaker();
    }

    /// <summary>
    /// 处理回调
    /// </summary>
    public static void Update()
    {
		// Feeds a made-up successful quit into the quit handler. Because that goes through
		// m_quitParam, the state reaches NONE three Updates later. Example: quitting starts at
		// 100, and the first Update after 116 triggers this.
		if ((m_state == GVOICE_STATE.GVOICE_QUITING) && (m_quitDeadline > 0f) && (m_quitDeadline < Time.time))
		{
			DebugLog("state over time, force quit:" + m_state);
			m_quitDeadline = -1f;
			GVoiceQuitRoomHandler(IGCloudVoice.GCloudVoiceCompleteCode.GV_ON_QUITROOM_SUCC, m_roomInfo.roomName, m_memberId);
		}
		// A value of 0 or more means a result is waiting. Join results are handled before quit
		// results in the same frame.
		if (m_joinParam.UpdateFlag >= 0)
		{
			m_joinParam.UpdateFlag--;
			if (m_joinParam.UpdateFlag == 0)
			{
				m_state = m_joinParam.state;
				TryDoNextAction();
				// Cleared after TryDoNextAction, so a deferred quit has already been issued before
				// the flag drops.
				m_quitAfterJoin = false;
				if (m_JoinHandler != null)
				{
					m_JoinHandler(m_joinParam.code, m_joinParam.roomName, m_joinParam.memberId);
					m_joinParam.Reset();
				}
				else
				{
					m_joinParam.Reset();
					return;
				}
			}
		}
		if (m_quitParam.UpdateFlag >= 0)
		{
			m_quitParam.UpdateFlag--;
			if (m_quitParam.UpdateFlag == 0)
			{
				m_state = m_quitParam.state;
				TryDoNextAction();
				if (m_QuitHandler != null)
				{
					m_QuitHandler(m_quitParam.code, m_quitParam.roomName, m_quitParam.memberId);
					m_quitParam.Reset();
				}
				else
				{
					m_quitParam.Reset();
					return;
				}
			}
		}
		if (m_voiceengine == null)
		{
            return;
        }
        // Polling comes last, after state changes and handlers for this frame.
        m_voiceengine.Poll();
    }

	/// <summary>
	/// Only one handler is kept, and a new call replaces the old one. Results are still applied to
	/// the state when no handler is set.
	/// </summary>
	public static void SetJoinRoomHandler(JoinRoomHandler handler)
	{
		m_JoinHandler = handler;
	}

	public static void SetQuitRoomHandler(QuitRoomHandler handler)
	{
		m_QuitHandler = handler;
	}

	/// <summary>
	/// Logs through the Unity console only while m_bLog is set.
	/// </summary>
	private static void DebugLog(string log)
	{
		if (m_bLog)
		{
			Debug.Log(log);
		}
	}

	/// <summary>
	/// Turns a short region key into a server URI and passes it to the engine. Unknown keys,
	/// including null, fall back to the default node. It uses the engine directly, so SetOpenId
	/// must have created it first.
	/// </summary>
	public static int SetForeignNode(string strNode)
	{
		bool knownNode = false;
		string strURI = string.Empty;
		switch (strNode)
		{
			case "hk":
				strURI = "udp://hk.voice.gcloudcs.com:10013";
				knownNode = true;
				break;
			case "tw":
				strURI = "udp://tw.voice.gcloudcs.com:8700";
				knownNode = true;
				break;
			case "kr":
				strURI = "udp://kr.voice.gcloudcs.com:8700";
				knownNode = true;
				break;
			case "vn":
				strURI = "udp://vn.voice.gcloudcs.com:8700";
				knownNode = true;
				break;
			case "th":
				strURI = "udp://th.voice.gcloudcs.com:8700";
				knownNode = true;
				break;
			case "my":
				strURI = "udp://my.voice.gcloudcs.com:8700";
				knownNode = true;
				break;
			default:
				break;
		}
		if (!knownNode)
		{
			strURI = "udp://cn.voice.gcloudcs.com:10001";
		}

		return m_voiceengine.SetServerInfo(strURI);
	}

	/// <summary>
	/// Passes the caller's string to the engine as the server address with no mapping.
	/// </summary>
	public static int SetForeignNodeAddress(string strNode)
	{
		return m_voiceengine.SetServerInfo(strNode);
	}
}
