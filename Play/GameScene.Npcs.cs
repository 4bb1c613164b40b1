using StandIn;
using UnityEngine;
using UnityStandardAssets.Characters.ThirdPerson;

/// <summary>
/// The NPCs: the map of the fractions' relations; the NPC prefabs (an enemy and a civilian); the
/// spawner with its two points, the guard's patrolling a path of three points and the lookout's
/// standing still; a civilian strolling in the street; and the debug spawner with its point.
/// </summary>
public static partial class GameScene
{
	private static void BuildNpcs()
	{
		// Enemies stand up to whoever hurts them or theirs; civilians run from the hero and the
		// enemies, and respect the hero.
		Inspector.Set(new GameObject("FractionMap").AddComponent<FractionMap>(), ("_relations", new System.Collections.Generic.List<FractionMap.Relation>
		{
			new FractionMap.Relation { from = CharacterFraction.Enemy, to = CharacterFraction.Player, fear = 1f },
			new FractionMap.Relation { from = CharacterFraction.Enemy, to = CharacterFraction.Civilian, fear = 1f },
			new FractionMap.Relation { from = CharacterFraction.Civilian, to = CharacterFraction.Player, fear = -1f, respect = 1f },
			new FractionMap.Relation { from = CharacterFraction.Civilian, to = CharacterFraction.Enemy, fear = -1f }
		}));

		GameObject npcs = new GameObject("Npcs");
		SpawnPointNPCAsset guard = NpcSpawnPoint(npcs, "GuardPoint", new Vector3(10f, 0f, 10f), NpcPrefab("Guard", CharacterFraction.Enemy), NpcTypes.NpcType.enemies);
		SpawnPointNPCAsset lookout = NpcSpawnPoint(npcs, "LookoutPoint", new Vector3(-10f, 0f, 12f), NpcPrefab("Lookout", CharacterFraction.Enemy), NpcTypes.NpcType.enemies);
		CharFollowPoints patrol = Engine.BuildAsset(() =>
		{
			GameObject path = new GameObject("PatrolPath");
			foreach (Vector3 point in new[] { new Vector3(10f, 0f, 10f), new Vector3(10f, 0f, 18f), new Vector3(4f, 0f, 18f) })
			{
				GameObject child = new GameObject("Point");
				child.transform.SetParent(path.transform);
				child.transform.position = point;
			}
			return path.AddComponent<CharFollowPoints>();
		});
		Inspector.Set(npcs.AddComponent<SpawnCharacter>(), ("points", new[] { guard, lookout }), ("followPointsPrefabs", new[] { patrol }));

		Object.Instantiate(NpcPrefab("Civilian", CharacterFraction.Civilian), new Vector3(4f, 0f, 8f), Quaternion.identity).name = "Civilian";

		GameObject debugSpawn = new GameObject("DebugSpawn");
		debugSpawn.AddComponent<ControllerDebugSpawn>().spawn1 =
			NpcSpawnPoint(debugSpawn, "Point", new Vector3(0f, 0f, 1.5f), NpcPrefab("Passerby", CharacterFraction.Civilian), NpcTypes.NpcType.civilians);
	}

	/// <summary>
	/// An NPC prefab: its motor with the fraction, its life (an enemy's 30, a civilian's 20), its AI
	/// starting calm, and the ragdoll. AICharacter adds the NavMeshAgent itself when it wakes.
	/// </summary>
	public static Transform NpcPrefab(string name, CharacterFraction fraction)
	{
		return Engine.BuildAsset(() =>
		{
			GameObject npc = new GameObject(name);
			npc.AddComponent<Animator>();
			// The rig's head bone, where a stun's stars spin.
			GameObject head = new GameObject("Head");
			head.transform.SetParent(npc.transform);
			head.transform.localPosition = new Vector3(0f, 1.6f, 0f);
			npc.AddComponent<Rigidbody>();
			CapsuleCollider capsule = npc.AddComponent<CapsuleCollider>();
			capsule.center = new Vector3(0f, 0.85f, 0f);
			capsule.height = 1.7f;
			capsule.radius = 0.3f;
			npc.AddComponent<GTAThirdPersonCharacter>().characterFraction = fraction;
			Inspector.Set(npc.AddComponent<CharLife>(), ("_maxHealth", fraction == CharacterFraction.Enemy ? 30f : 20f));
			npc.AddComponent<AICharacter>();
			npc.AddComponent<RagdollHelper>();
			return npc.transform;
		});
	}

	/// <summary>
	/// A spawn point of the NPC prefab, of the type, at the position under the parent.
	/// </summary>
	public static SpawnPointNPCAsset NpcSpawnPoint(GameObject parent, string name, Vector3 position, Transform prefab, NpcTypes.NpcType type)
	{
		GameObject point = new GameObject(name);
		point.transform.SetParent(parent.transform);
		point.transform.position = position;
		SpawnPointNPCAsset spawn = Inspector.Set(point.AddComponent<SpawnPointNPCAsset>(), ("_npcPrefab", prefab));
		spawn.Npc_Type = type;
		return spawn;
	}
}
