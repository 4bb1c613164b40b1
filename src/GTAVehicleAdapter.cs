using UnityEngine;

/// <summary>
/// A car's controls as a character in the driver's seat works them, handed to the car's controller.
/// </summary>
public class GTAVehicleAdapter : MonoBehaviour
{
	private RCC_CarControllerV3 _carController;

	void Awake()
	{
		_carController = GetComponent<RCC_CarControllerV3>();
	}

	/// <summary>
	/// Steering, -1 (left) to 1 (right).
	/// </summary>
	public float HorizontalAxis
	{
		set { _carController.steerInput = value; }
	}

	/// <summary>
	/// The gas, 0 to 1.
	/// </summary>
	public float VerticalAxis
	{
		set { _carController.gasInput = value; }
	}

	/// <summary>
	/// The brake, 0 to 1.
	/// </summary>
	public float BrakeAxis
	{
		set { _carController.brakeInput = value; }
	}

	public bool EngineRunning
	{
		set { _carController.engineRunning = value; }
	}
}
