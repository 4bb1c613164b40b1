using UnityEngine;

/// <summary>
/// Turns its object about the vertical toward the target, easing in by speed each second.
/// </summary>
public class AroundToTarget : MonoBehaviour
{
	private Transform _target;
	private float _speed;

	public void SetTarget(Transform target, float speed)
	{
		_target = target;
		_speed = speed;
	}

	private void Update()
	{
		if (_target == null)
		{
			return;
		}

		Vector3 direction = transform.InverseTransformDirection(_target.position - transform.position);
		float angle = Mathf.Atan2(direction.x, direction.z) * Mathf.Rad2Deg;
		transform.Rotate(0f, angle * Mathf.Min(1f, Time.deltaTime * _speed), 0f);
	}
}
