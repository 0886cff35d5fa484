/// <summary>
/// Two event kinds, PLAY (0) and STOP (1), which are passed to ECGFXPlayOrStopEventHandler.
/// </summary>
public enum FXEVENT_ENUM
{
	PLAY,
	STOP
}
