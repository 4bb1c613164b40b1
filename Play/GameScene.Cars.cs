using StandIn;
using UnityEngine;

/// <summary>
/// The hero's surroundings to use: a car to the left with its seats, headlights and controller, a
/// box to pick up, a gate on the way to the car that plays its animation when the hero walks into
/// it, and a moving platform with a crate on it; and the traffic event master.
/// </summary>
public static partial class GameScene
{
	private static void BuildCars()
	{
		new GameObject("TrafficEventMaster").AddComponent<TrafficEventMaster>();

		GameObject car = new GameObject("Car");
		car.transform.position = new Vector3(-6f, 0.5f, 0f);
		car.AddComponent<Rigidbody>();
		Inspector.Set(car.AddComponent<BoxCollider>(), ("m_Size", new Vector3(2f, 1f, 4f)));
		car.AddComponent<RCC_CarControllerV3>();
		car.AddComponent<GTAVehicleAdapter>();
		car.AddComponent<CarLife>();
		GameObject seats = new GameObject("Seats");
		seats.transform.SetParent(car.transform);
		seats.transform.localPosition = new Vector3(-0.4f, 0f, 0.2f);
		seats.AddComponent<CarSeatsSystem>();
		GameObject headLights = new GameObject("HeadLights");
		headLights.transform.SetParent(car.transform);
		headLights.transform.localPosition = new Vector3(0f, 0.2f, 2f);
		headLights.AddComponent<MeshRenderer>();
		headLights.AddComponent<HeadLights>();

		GameObject box = new GameObject("Box");
		box.transform.position = new Vector3(2f, 0.25f, -2f);
		box.AddComponent<Rigidbody>();
		Inspector.Set(box.AddComponent<BoxCollider>(), ("m_Size", new Vector3(0.5f, 0.5f, 0.5f)));
		box.AddComponent<PickableObject>();

		// The platform's animation stands as a body without gravity moving at a steady speed.
		GameObject platform = new GameObject("Platform");
		platform.transform.position = new Vector3(8f, 0.4f, -8f);
		Rigidbody platformBody = platform.AddComponent<Rigidbody>();
		platformBody.useGravity = false;
		platformBody.velocity = new Vector3(1f, 0f, 0f);
		Inspector.Set(platform.AddComponent<BoxCollider>(), ("m_Size", new Vector3(3f, 0.2f, 3f)));
		Inspector.Set(platform.AddComponent<BoxCollider>(), ("m_IsTrigger", true), ("m_Center", new Vector3(0f, 0.6f, 0f)), ("m_Size", new Vector3(3f, 1f, 3f)));
		platform.AddComponent<TriggerMoveRigidBody>();
		GameObject crate = new GameObject("Crate");
		crate.transform.position = new Vector3(8f, 0.75f, -8f);
		crate.AddComponent<Rigidbody>();
		Inspector.Set(crate.AddComponent<BoxCollider>(), ("m_Size", new Vector3(0.5f, 0.5f, 0.5f)));

		GameObject gate = new GameObject("Gate");
		gate.transform.position = new Vector3(-2f, 1f, 0f);
		Inspector.Set(gate.AddComponent<BoxCollider>(), ("m_IsTrigger", true), ("m_Size", new Vector3(0.5f, 2f, 2f)));
		gate.AddComponent<Animation>();
		gate.AddComponent<PlayAnimationOnTrigger>();
	}
}
