/// <summary>
/// Names nine internal values, numbered 0 (mallory) to 8 (mallorySad) in declaration order.
/// </summary>
internal enum Dream2Props
{
	mallory,
	shy,
	bigtop,
	trapeze,
	lion,
	bubble,
	coop,
	clock,
	mallorySad
}
