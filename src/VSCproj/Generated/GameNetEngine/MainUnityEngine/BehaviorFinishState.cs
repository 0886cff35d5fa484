/// <summary>
/// Lists the three ways a behavior can end: cancelled, succeeded or cleared.
/// </summary>
public enum BehaviorFinishState
{
	Cancel,
	Success,
	Clear
}
