/// <summary>
/// Value type holding three unsigned size counters and a string tag, so assignment copies all four
/// fields.
/// </summary>
public struct MemInfo
{
	public uint totalAllocSize;
	public uint reservedSize;
	public uint totalUnusedSize;
	public string tag;
}
