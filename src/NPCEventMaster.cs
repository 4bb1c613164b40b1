using System;
using UnityEngine;

/// <summary>
/// Announces what happens to characters: damage, deaths and spawns. Those who cause them call the
/// raise methods, since only this class can fire its events.
/// </summary>
public class NPCEventMaster : MonoBehaviour
{
	public static NPCEventMaster Instance;

	public event Action<CharLife, GameObject, float> OnNPCDamaged;

	public event Action<GameObject, CharLife> OnNPCDied;

	public event Action<CharLife> OnNPCSpawned;

	void Awake()
	{
		Instance = this;
	}

	public void NPCDamaged(CharLife victim, GameObject source, float damage)
	{
		if (OnNPCDamaged != null)
		{
			OnNPCDamaged(victim, source, damage);
		}
	}

	public void NPCDied(GameObject source, CharLife dead)
	{
		if (OnNPCDied != null)
		{
			OnNPCDied(source, dead);
		}
	}

	public void NPCSpawned(CharLife spawned)
	{
		if (OnNPCSpawned != null)
		{
			OnNPCSpawned(spawned);
		}
	}
}
