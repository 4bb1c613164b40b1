using UnityEngine;

/// <summary>
/// Added to a character that picks up an object: first it prepares to pick it up, then holds it.
/// </summary>
public class CharPickingUpObject : MonoBehaviour
{
	public enum PickingState
	{
		preparingToPickUp,
		holding
	}

	public PickingState PickingUpState;

	public Transform PickedObject;
}
