using UnityEngine;

/// <summary>
/// An object that a character can pick up and carry.
/// </summary>
public class PickableObject : MonoBehaviour
{
	/// <summary>
	/// The nearest pickable object within radius of the position, or null.
	/// </summary>
	public static Transform CompareDistanceToPickableObjects(Vector3 position, float radius)
	{
		Transform nearest = null;
		float nearestDistance = radius;
		foreach (PickableObject pickable in FindObjectsOfType<PickableObject>())
		{
			float distance = Vector3.Distance(position, pickable.transform.position);
			if (distance <= nearestDistance)
			{
				nearest = pickable.transform;
				nearestDistance = distance;
			}
		}
		return nearest;
	}
}
