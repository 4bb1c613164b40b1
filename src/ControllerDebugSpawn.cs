/*
 * Triggers an NPC spawn on each of four assigned spawn points, in order.
 */
using UnityEngine;

public class ControllerDebugSpawn: MonoBehaviour
{

public SpawnPointNPCAsset spawn1;
public SpawnPointNPCAsset spawn2;
public SpawnPointNPCAsset spawn3;
public SpawnPointNPCAsset spawn4;



	public void Spawn ()
	{
		// Unassigned or destroyed slots test false and are skipped.
		if (spawn1)
		spawn1.SpawnNpc ();
		if (spawn2)
		spawn2.SpawnNpc ();
		if (spawn3)
		spawn3.SpawnNpc ();
		if (spawn4)
		spawn4.SpawnNpc ();

	}


}
