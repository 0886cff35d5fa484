/// <summary>
/// Expansion pack state: Missing is -1, then None, Downloaded, Installed.
/// </summary>
public enum ExpansionPackStateType
{
	Missing = -1,
	None,
	Downloaded,
	Installed
}
