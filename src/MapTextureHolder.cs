using UnityEngine;

/// <summary>
/// Holds the map's texture and registers it, while enabled, as the map texture entry that the
/// minimap and the map show.
/// </summary>
public class MapTextureHolder : MonoBehaviour
{
	[SerializeField]
	private Texture _mapTexture;
	[SerializeField]
	private Vector3 _snapshotOffset = Vector3.zero;
	[SerializeField]
	private float _sizeInMeters = 1000f;

	private void OnEnable()
	{
		GTAGameObjectsInfoManager.Add(GetInstanceID(), new GTAGameObjectInfoMapTexture(name, _mapTexture, _snapshotOffset, _sizeInMeters, null, string.Empty));
	}

	private void OnDisable()
	{
		GTAGameObjectsInfoManager.Remove(GetInstanceID());
	}
}
