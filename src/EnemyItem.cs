using System;

/// <summary>
/// One entry of the enemies a kill quest spawns: count of a random NPC of npcType, or of the NPC
/// named keyName.
/// </summary>
[Serializable]
public class EnemyItem
{
	public int count = 1;
	public bool isRandom = true;
	public NpcTypes.NpcType npcType;
	public string keyName;
}
