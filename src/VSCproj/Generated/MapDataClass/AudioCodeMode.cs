/// <summary>
/// Internal codec modes; MODE_COUNT equals 9, the number of preceding members.
/// </summary>
internal enum AudioCodeMode
{
	MR475,
	MR515,
	MR59,
	MR67,
	MR74,
	MR795,
	MR102,
	MR122,
	MRDTX,
	MODE_COUNT
}
