/// <summary>
/// Where a title panel stands against its target: over it, or beside it on one side.
/// </summary>
public enum TitlePosition
{
	inside,
	upper,
	lower,
	left,
	right
}
