using UnityEngine;

/// <summary>
/// Added to a character that picks up an object: it bends for it (preparing to pick up), then holds
/// it in front of itself and carries it along. Destroying it drops the object.
/// </summary>
public class CharPickingUpObject : MonoBehaviour
{
	public enum PickingState
	{
		preparingToPickUp,
		holding
	}

	public PickingState PickingUpState;

	/// <summary>
	/// The object in the character's hands; null until it has been grabbed.
	/// </summary>
	public Transform PickedObject;

	[SerializeField] private float _pickingTime = 0.5f;

	/// <summary>
	/// Where the held object is carried, in the character's own space.
	/// </summary>
	[SerializeField] private Vector3 _holdPoint = new Vector3(0f, 1f, 0.8f);

	private Transform _target;
	private float _pickingTimer;

	/// <summary>
	/// Starts picking up the object.
	/// </summary>
	public void PickUp(Transform target)
	{
		_target = target;
		_pickingTimer = 0f;
		PickingUpState = PickingState.preparingToPickUp;
	}

	void Update()
	{
		if (PickingUpState == PickingState.preparingToPickUp)
		{
			_pickingTimer += Time.deltaTime;
			if (_pickingTimer >= _pickingTime)
			{
				Grab();
			}
		}
	}

	void LateUpdate()
	{
		if (PickedObject != null)
		{
			PickedObject.position = transform.TransformPoint(_holdPoint);
			PickedObject.rotation = transform.rotation;
		}
	}

	private void Grab()
	{
		PickedObject = _target;
		Rigidbody body = PickedObject.GetComponentInParent<Rigidbody>();
		body.velocity = Vector3.zero;
		body.isKinematic = true;
		SetCollidersEnabled(false);
		PickingUpState = PickingState.holding;
	}

	private void SetCollidersEnabled(bool enable)
	{
		foreach (Collider c in PickedObject.GetComponentsInChildren<Collider>())
		{
			c.enabled = enable;
		}
	}

	void OnDestroy()
	{
		if (PickedObject == null)
		{
			return;
		}
		PickedObject.GetComponentInParent<Rigidbody>().isKinematic = false;
		SetCollidersEnabled(true);
	}
}
