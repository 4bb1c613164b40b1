using UnityEngine;

/// <summary>
/// A place where an NPC appears: SpawnNpc makes its NPC prefab there and announces it. The drop
/// flags say what the NPC leaves when it dies.
/// </summary>
public class SpawnPointNPCAsset : MonoBehaviour
{
	[SerializeField] private Transform _npcPrefab;

	public NpcTypes.NpcType Npc_Type;

	public bool throwAidKit;

	public bool throwContinues;

	public bool throwWeapon;

	private bool _spawned;

	/// <summary>
	/// Makes the NPC at this point, facing its way, with the drop flags on its ThrowItems, and
	/// reports it through NPCEventMaster.
	/// </summary>
	public Transform SpawnNpc()
	{
		Transform npc = Instantiate(_npcPrefab, transform.position, transform.rotation);
		_spawned = true;
		Character.ThrowItems drops = npc.GetComponent<Character.ThrowItems>();
		if (drops != null)
		{
			drops.ThrowAID = throwAidKit;
			drops.ThrowUP = throwContinues;
			drops.ThrowWeapons = throwWeapon;
		}
		CharLife life = npc.GetComponent<CharLife>();
		if (NPCEventMaster.Instance && life)
		{
			NPCEventMaster.Instance.NPCSpawned(life);
		}
		return npc;
	}

	/// <summary>
	/// Whether this point has spawned its NPC.
	/// </summary>
	public bool CheckSpawned()
	{
		return _spawned;
	}
}
