/// <summary>
/// Names thirteen internal values, numbered 0 (gate) to 12 (waste) in declaration order.
/// </summary>
internal enum Dream1Props
{
	gate,
	tent1,
	tent2,
	bigtop,
	trapeze,
	wheel,
	carousel,
	rollercoaster,
	rollercoaster2,
	girl1,
	girl2,
	girl3,
	waste
}
