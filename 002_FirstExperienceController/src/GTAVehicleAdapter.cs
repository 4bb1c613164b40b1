using UnityEngine;

/// <summary>
/// A car's controls as a character in the driver's seat works them.
/// </summary>
public class GTAVehicleAdapter : MonoBehaviour
{
	public float HorizontalAxis { get; set; }

	public float VerticalAxis { get; set; }

	public float BrakeAxis { get; set; }
}
