using UnityEngine;

public class SpawnGameObject : MonoBehaviour {

	#region Variables
	[SerializeField]
	Transform gameObjectToSpawn;
	private Transform spawnedGameObject;
	#endregion

	#region Unity Callback Methods
	void OnEnable(){
		// Each enable spawns a new copy, replacing the previous reference.
		spawnedGameObject = Instantiate (gameObjectToSpawn);
	}

	void OnDisable(){
		// Unity reports destroyed objects as null, so an externally removed copy is skipped.
		if(spawnedGameObject != null)
			Destroy(spawnedGameObject.gameObject);
	}
	#endregion
}
