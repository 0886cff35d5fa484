/// <summary>
/// Layer indices with gaps: 3, 6 and 7 are unused, and unassigned members continue from the
/// previous value.
/// </summary>
public enum ECLayer
{
	Default,
	TransparentFX = 1,
	IgnoreRaycast,
	Water = 4,
	UI,
	Terrain = 8,
	/// <summary>
	/// Follows Terrain, so Building is 9, then Player 10, NPC 11, UI_Camera 12 and Matter 13.
	/// </summary>
	Building,
	Player,
	NPC,
	UI_Camera,
	Matter
}
