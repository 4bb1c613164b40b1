/// <summary>
/// The kind of a registered object, which picks its scene arrow and its map mark.
/// </summary>
public enum GTAObjectType
{
	enemie,
	quest
}
