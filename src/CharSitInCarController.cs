using UnityEngine;

/// <summary>
/// Added to a character that gets into a car: it climbs in for a moment (entering), then sits at
/// the wheel, where its Vehicle takes the controls and the engine runs. Destroying it gets the
/// character out beside the car.
/// </summary>
public class CharSitInCarController : MonoBehaviour
{
	public enum CharState
	{
		sitting,
		enteringTheCar
	}

	public CharState CurState = CharState.enteringTheCar;

	/// <summary>
	/// The car's controls once seated; null while entering.
	/// </summary>
	public GTAVehicleAdapter Vehicle;

	[SerializeField] private float _enteringTime = 1f;

	/// <summary>
	/// How far to the left of the seat the character gets out.
	/// </summary>
	[SerializeField] private float _exitDistance = 1.5f;

	private Transform _car;
	private CarSeatsSystem _seats;
	private float _enteringTimer;

	/// <summary>
	/// Starts climbing into the car at the root.
	/// </summary>
	public void GetIn(Transform carRoot)
	{
		_car = carRoot;
		_seats = carRoot.GetComponentInChildren<CarSeatsSystem>();
		CurState = CharState.enteringTheCar;
	}

	void Update()
	{
		if (CurState == CharState.enteringTheCar)
		{
			_enteringTimer += Time.deltaTime;
			if (_enteringTimer >= _enteringTime)
			{
				Sit();
			}
		}
	}

	void LateUpdate()
	{
		if (CurState == CharState.sitting)
		{
			transform.position = _seats.transform.position;
			transform.rotation = _seats.transform.rotation;
		}
	}

	private void Sit()
	{
		CurState = CharState.sitting;
		Rigidbody body = GetComponent<Rigidbody>();
		body.velocity = Vector3.zero;
		body.isKinematic = true;
		GetComponent<Collider>().enabled = false;
		_seats.HumanDriver = transform;
		Vehicle = _car.GetComponent<GTAVehicleAdapter>();
		CarLife carLife = _car.GetComponent<CarLife>();
		Vehicle.EngineRunning = carLife.currentHealth > 0f;
		if (TrafficEventMaster.Instance != null)
		{
			TrafficEventMaster.Instance.GetInTheCar(GetComponent<CharLife>(), carLife);
		}
	}

	void OnDestroy()
	{
		if (CurState != CharState.sitting)
		{
			return;
		}
		Vehicle.HorizontalAxis = 0f;
		Vehicle.VerticalAxis = 0f;
		Vehicle.BrakeAxis = 0f;
		Vehicle.EngineRunning = false;
		_seats.HumanDriver = null;
		transform.position = _seats.transform.position - _car.right * _exitDistance;
		GetComponent<Rigidbody>().isKinematic = false;
		GetComponent<Collider>().enabled = true;
		if (TrafficEventMaster.Instance != null)
		{
			TrafficEventMaster.Instance.GetOutTheCar(GetComponent<CharLife>(), _car.GetComponent<CarLife>());
		}
	}
}
