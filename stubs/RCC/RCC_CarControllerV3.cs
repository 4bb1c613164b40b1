// Stand-in for the Realistic Car Controller asset's car, with the game's own nearest-car search.
using UnityEngine;

public class RCC_CarControllerV3 : MonoBehaviour
{
	/// <summary>
	/// The nearest car within radius of the position, or null.
	/// </summary>
	public static Transform CompareDistanceToCar(Vector3 position, float radius)
	{
		Transform nearest = null;
		float nearestDistance = radius;
		foreach (RCC_CarControllerV3 car in FindObjectsOfType<RCC_CarControllerV3>())
		{
			float distance = Vector3.Distance(position, car.transform.position);
			if (distance <= nearestDistance)
			{
				nearest = car.transform;
				nearestDistance = distance;
			}
		}
		return nearest;
	}
}
