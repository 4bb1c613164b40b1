// Stand-in for the Realistic Car Controller asset's car: with its engine running, the gas drives its
// Rigidbody forward; the brake and the road slow it; steering turns it as it rolls. It also holds
// the game's own nearest-car search.
using UnityEngine;

public class RCC_CarControllerV3 : MonoBehaviour
{
	public bool engineRunning;

	/// <summary>
	/// The driver's inputs: gas and brake 0 to 1, steering -1 to 1.
	/// </summary>
	public float gasInput;
	public float brakeInput;
	public float steerInput;

	/// <summary>
	/// In units a second: the top speed; and the speed that full gas, full brake and rolling gain or lose each second.
	/// </summary>
	[SerializeField] private float maxspeed = 20f;
	[SerializeField] private float acceleration = 6f;
	[SerializeField] private float brakeDeceleration = 12f;
	[SerializeField] private float rollingDeceleration = 1f;

	/// <summary>
	/// The degrees the car turns for each unit it rolls at full steering.
	/// </summary>
	[SerializeField] private float steerAngle = 10f;

	private Rigidbody rigid;

	void Awake()
	{
		rigid = GetComponent<Rigidbody>();
	}

	void FixedUpdate()
	{
		float dt = Time.fixedDeltaTime;
		float speed = transform.InverseTransformDirection(rigid.velocity).z;
		if (engineRunning)
		{
			speed += Mathf.Clamp(gasInput, 0f, 1f) * acceleration * dt;
		}
		speed = Mathf.MoveTowards(speed, 0f, (rollingDeceleration + Mathf.Clamp(brakeInput, 0f, 1f) * brakeDeceleration) * dt);
		speed = Mathf.Clamp(speed, -maxspeed, maxspeed);
		transform.Rotate(0f, Mathf.Clamp(steerInput, -1f, 1f) * steerAngle * speed * dt, 0f);
		rigid.velocity = transform.forward * speed + Vector3.up * rigid.velocity.y;
	}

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
