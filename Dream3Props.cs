/// <summary>
/// Names ten internal values, numbered 0 (alchemist) to 9 (dancer) in declaration order.
/// </summary>
internal enum Dream3Props
{
	alchemist,
	stage,
	water,
	gold,
	customer,
	watch,
	woman,
	crowd1,
	crowd2,
	dancer
}
