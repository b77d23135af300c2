/// <summary>
/// Names eleven internal values, numbered 0 (marvin) to 10 (field) in declaration order.
/// </summary>
internal enum Dream4Props
{
	marvin,
	friends,
	girl,
	tent,
	oldman,
	mirror,
	mirrorb,
	mirrorcircle,
	mirrorfriend,
	mirrorfriendb,
	field
}
