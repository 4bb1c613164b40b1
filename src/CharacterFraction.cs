/// <summary>
/// The side a character belongs to.
/// </summary>
public enum CharacterFraction
{
	Player,
	Enemy,
	Civilian
}
