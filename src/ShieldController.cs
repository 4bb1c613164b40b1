using UnityEngine;

/// <summary>
/// The hero's shield, a child object that the character hides while flying. Thrown, it leaves the
/// hand, flies to its target (or its range straight ahead), hurts the target and comes back.
/// </summary>
public class ShieldController : MonoBehaviour
{
	[SerializeField] private float _damage = 20f;

	[SerializeField] private float _speed = 20f;

	[SerializeField] private float _range = 15f;

	private Transform _hand;
	private Vector3 _handPosition;
	private GameObject _thrower;
	private Transform _target;
	private Vector3 _point;
	private bool _flying;
	private bool _returning;

	/// <summary>
	/// Throws the shield at the target, or straight ahead with none; ignored while it flies.
	/// </summary>
	public void Throw(Transform target)
	{
		if (_flying)
		{
			return;
		}
		_flying = true;
		_returning = false;
		_target = target;
		_thrower = transform.root.gameObject;
		_point = transform.position + _thrower.transform.forward * _range;
		_hand = transform.parent;
		_handPosition = transform.localPosition;
		transform.SetParent(null, true);
	}

	void Update()
	{
		if (!_flying)
		{
			return;
		}
		Vector3 goal = _returning ? _hand.TransformPoint(_handPosition) : _target != null ? _target.position + Vector3.up : _point;
		transform.position = Vector3.MoveTowards(transform.position, goal, _speed * Time.deltaTime);
		if (transform.position != goal)
		{
			return;
		}
		if (_returning)
		{
			transform.SetParent(_hand, true);
			transform.localPosition = _handPosition;
			_flying = false;
			return;
		}
		CharLife life = _target != null ? _target.GetComponent<CharLife>() : null;
		if (life != null)
		{
			life.TakeDamage(_damage, _thrower, 0f, 0f);
		}
		_returning = true;
	}
}
