/// <summary>
/// Each flag is 1 shifted left by the matching ECLayer index, for example Terrain 8 gives 256, and
/// Matter has no entry.
/// </summary>
public enum ECLayerMask
{
	Default = 1,
	TransparentFX = 2,
	IgnoreRaycast = 4,
	Water = 16,
	UI = 32,
	Terrain = 256,
	Building = 512,
	Player = 1024,
	NPC = 2048,
	UI_Camera = 4096
}
