using UnityEngine;

/// <summary>
/// A mark on the big map for one registered object. While enabled it sits at its object's place
/// on the map and registers itself, so that FindMapMark can find it by the object's key.
/// </summary>
public class UniversalMapMarks : MonoBehaviour
{
	[SerializeField]
	private GameObject _target;
	[SerializeField]
	private bool _isClickable = true;

	/// <summary>
	/// The key of the target's entry: IndicateObjOnMap registers it under its object's id.
	/// </summary>
	public int KeyOfGameObjectInfo
	{
		get
		{
			return _target.GetInstanceID();
		}
	}

	public bool IsClickable
	{
		get
		{
			return _isClickable;
		}
	}

	private void OnEnable()
	{
		// One world metre is one local unit of the map, measured from the snapshot offset, as
		// MapIntializator places its icons.
		if (_target != null && MiniMapSpriteController.inst != null)
		{
			Vector3 offset = MiniMapSpriteController.inst.snapshotOffset;
			transform.localPosition = new Vector3(_target.transform.position.x - offset.x, _target.transform.position.z - offset.z, 0f);
		}

		GTAGameObjectsInfoManager.Add(GetInstanceID(), new GTAGameObjectInfoUniversalMapMark(name, this));
	}

	private void OnDisable()
	{
		GTAGameObjectsInfoManager.Remove(GetInstanceID());
	}
}
