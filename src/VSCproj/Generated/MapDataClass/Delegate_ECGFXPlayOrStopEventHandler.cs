/// <summary>
/// Callback that receives the sending FxOne and an FXEVENT_ENUM, either PLAY or STOP.
/// </summary>
public delegate void ECGFXPlayOrStopEventHandler(FxOne sender, FXEVENT_ENUM fxevent);
