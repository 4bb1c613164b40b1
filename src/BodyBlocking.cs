using UnityEngine;

/// <summary>
/// Holds a target in front of this character, at the distance it had when taken, facing it.
/// </summary>
public class BodyBlocking : MonoBehaviour
{
	private Transform _target;

	private float _speed;

	private float _distance;

	/// <summary>
	/// Takes the target, drawn to its place in front at speed units a second; null lets it go.
	/// </summary>
	public void SetTarget(Transform target, float speed)
	{
		_target = target;
		_speed = speed;
		if (target != null)
		{
			_distance = Vector3.Distance(Flat(target.position), Flat(transform.position));
		}
	}

	void FixedUpdate()
	{
		if (_target == null)
		{
			return;
		}
		Vector3 place = transform.position + transform.forward * _distance;
		place.y = _target.position.y;
		_target.position = Vector3.MoveTowards(_target.position, place, _speed * Time.fixedDeltaTime);
		Vector3 back = Flat(transform.position - _target.position);
		if (back != Vector3.zero)
		{
			_target.forward = back.normalized;
		}
	}

	private static Vector3 Flat(Vector3 v)
	{
		return new Vector3(v.x, 0f, v.z);
	}
}
