/// <summary>
/// Callback that receives the sending FxOne and a bool named isDestroy.
/// </summary>
public delegate void ECGFXEventHandler(FxOne sender, bool isDestroy);
