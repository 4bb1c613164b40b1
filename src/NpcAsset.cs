using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The catalogue of NPC prefabs, each with its type; the quests spawn from it.
/// </summary>
public class NpcAsset : MonoBehaviour
{
	[Serializable]
	public class Npc
	{
		public NpcTypes.NpcType npcType;
		public Transform prefab;
	}

	public static NpcAsset Instance;

	[SerializeField]
	private List<Npc> _npcs = new List<Npc>();

	void Awake()
	{
		Instance = this;
	}

	/// <summary>
	/// One of the prefabs of this type, at random; null when there is none.
	/// </summary>
	public Transform GetRandomNpc(NpcTypes.NpcType npcType)
	{
		List<Npc> ofType = _npcs.FindAll(n => n.npcType == npcType);
		return ofType.Count > 0 ? ofType[UnityEngine.Random.Range(0, ofType.Count)].prefab : null;
	}

	/// <summary>
	/// The prefab of this name; null when there is none.
	/// </summary>
	public Transform GetExactNpc(string keyName)
	{
		Npc found = _npcs.Find(n => n.prefab.name == keyName);
		return found != null ? found.prefab : null;
	}
}
