using UnityEngine;

/// <summary>
/// A car's seats, under the car root: who sits at the wheel.
/// </summary>
public class CarSeatsSystem : MonoBehaviour
{
	/// <summary>
	/// The character driving the car; null when nobody drives.
	/// </summary>
	public Transform HumanDriver;
}
