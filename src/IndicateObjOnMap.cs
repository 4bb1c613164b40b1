using UnityEngine;

/// <summary>
/// Shows its object on the minimap and the map while enabled: it requests a MiniMapMark in its
/// Color and registers the object's entry under the object's id. Disabling or destroying it
/// removes both.
/// </summary>
public class IndicateObjOnMap : MonoBehaviour
{
	[SerializeField]
	private Color _color = Color.green;
	[SerializeField]
	private Sprite _icon;
	[SerializeField]
	private GTAObjectType _type = GTAObjectType.enemie;
	[SerializeField]
	private bool _indicateOnScene;

	private MiniMapMark _mark;

	public Color Color
	{
		get
		{
			return _color;
		}

		set
		{
			_color = value;

			if (_mark != null)
			{
				_mark.SetColor(_color);
			}
		}
	}

	private void OnEnable()
	{
		MiniMapMarksController.RequestMark(OnMarkCreated);

		GTAGameObjectsInfoManager.Add(gameObject.GetInstanceID(), new GTAGameObjectInfoUniversal(name, transform,
			string.Empty, string.Empty, string.Empty, _type, _icon, _indicateOnScene));
	}

	/// <summary>
	/// A mark that comes after this was disabled is left without a target, so it removes itself.
	/// </summary>
	private void OnMarkCreated(MiniMapMark mark)
	{
		if (this == null || !isActiveAndEnabled)
			return;

		_mark = mark;
		_mark.Target = transform;
		_mark.SetColor(_color);

		if (_icon != null)
		{
			_mark.Img.sprite = _icon;
		}
	}

	private void OnDisable()
	{
		if (_mark != null)
		{
			Destroy(_mark.gameObject);
			_mark = null;
		}

		GTAGameObjectsInfoManager.Remove(gameObject.GetInstanceID());
	}
}
