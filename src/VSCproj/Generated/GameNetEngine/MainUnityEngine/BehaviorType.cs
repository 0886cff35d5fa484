public enum BehaviorType
{
	Invalid = -1,
	Move,
	HPMove,
	Turn,
	Jump,
	Charge,
	HPJoystickMove,
	HPArcMove,
	HPAutoMove,
	NumType
}
public enum BehaviorFinishState
{
	Cancel,
	Success,
	Clear
}
