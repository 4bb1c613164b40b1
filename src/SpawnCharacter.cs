/*
 * Spawns one NPC per spawn point asset at start and keeps them in charList, destroying them when
 * this object is disabled or destroyed, as the two flags choose. followPointsPrefabs and speeds
 * are matched to points by index and may be shorter.
 */
using UnityEngine;
using System.Collections.Generic;

public class SpawnCharacter : MonoBehaviour
	{
		[HideInInspector] public List<AICharacter> charList = new List<AICharacter>();
		[SerializeField] bool destroyOnDisable;
		[SerializeField] SpawnPointNPCAsset[] points = new SpawnPointNPCAsset[] { };
		[SerializeField] CharFollowPoints[] followPointsPrefabs = new CharFollowPoints[]{};
		[SerializeField] float[] speeds = new float[]{};
		[SerializeField] bool destroyOnDestroy = true;

		void Start()
		{
			for(int i = 0; i < points.Length; i++)
			{
				Transform spawnedObject = points[i].SpawnNpc();
				var npc = spawnedObject.GetComponent<AICharacter>();
				charList.Add(npc);

				if(followPointsPrefabs.Length > i)
				{
					CharFollowPoints followPoint = Instantiate(followPointsPrefabs[i]);
					followPoint.character = npc;
				}
				else
				{
					npc.startingState = AICharacterState.None;
					npc.Stop();
				}

				if (speeds.Length > i)
				{
					npc.CurrentSpeed = speeds[i];
				}
			}
		}

		void OnDisable()
		{

			if(destroyOnDisable)
			{
				for(int i = 0; i < charList.Count; i++)
				{
					// Skips characters already destroyed elsewhere, since destroyed Unity objects
					// compare equal to null.
					if(charList[i] != null)
					{
						Destroy(charList[i].gameObject);
					}
				
				}
				charList.Clear();
			}
		}

		void OnDestroy()
		{
			if (destroyOnDestroy)
			{
				for (int i = 0; i < charList.Count; i++)
				{
					if (charList[i] != null)
					{
						Destroy(charList[i].gameObject);
					}
				
				}
				charList.Clear();
			}
		}
	}
