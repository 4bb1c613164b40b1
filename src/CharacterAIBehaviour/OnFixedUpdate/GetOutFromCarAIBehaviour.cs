using UnityEngine;
using UnityStandardAssets.Characters.ThirdPerson;

namespace CharacterAIBehaviour.OnFixedUpdate
{
	/// <summary>
	/// Runs to the car (FollowTarget) that its target drives and pulls the driver out; the driver
	/// getting out turns this into an attack on it (AICharacter.OnGetOutTheCar). An empty car ends
	/// the chase.
	/// </summary>
	public class GetOutFromCarAIBehaviour : AIBehaviour
	{
		private const float ReachDistance = 2.5f;

		public GetOutFromCarAIBehaviour(AICharacter character) : base(character)
		{
			character.CurrentSpeed = character.runSpeed;
		}

		public override void OnFixedUpdate()
		{
			Transform car = character.FollowTarget;
			Transform driver = car ? car.GetComponentInChildren<CarSeatsSystem>().HumanDriver : null;
			if (!driver)
			{
				character.Walk();
				return;
			}
			if (FlatDistance(car.position) > ReachDistance)
			{
				character.FollowPoint = PointBeside(car.position, 1.5f);
				return;
			}
			character.FollowPoint = Vector3.zero;
			driver.GetComponent<GTAThirdPersonCharacter>().SitInCar(null);
		}
	}
}
