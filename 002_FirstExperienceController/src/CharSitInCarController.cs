using UnityEngine;

/// <summary>
/// Added to a character that gets into a car: it enters, then sits and drives the car's Vehicle.
/// </summary>
public class CharSitInCarController : MonoBehaviour
{
	public enum CharState
	{
		sitting,
		enteringTheCar
	}

	public CharState CurState = CharState.enteringTheCar;

	public GTAVehicleAdapter Vehicle;
}
