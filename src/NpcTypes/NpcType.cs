namespace NpcTypes
{
	/// <summary>
	/// The kinds of NPC that spawn points and quests ask for.
	/// </summary>
	public enum NpcType
	{
		enemies,
		civilians,
		bosses
	}
}
