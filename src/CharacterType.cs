using System;

/// <summary>
/// The kinds of character that ManagerCharacters spawns for the stages.
/// </summary>
[Serializable]
public enum CharacterType
{
	enemy,
	boss
}
