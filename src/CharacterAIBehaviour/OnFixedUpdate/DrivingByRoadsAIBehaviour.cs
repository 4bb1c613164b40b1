using UnityEngine;

namespace CharacterAIBehaviour.OnFixedUpdate
{
	/// <summary>
	/// An NPC at the wheel drives on at its CurrentSpeed as the gas, steering toward its FollowPoint
	/// when it has one and straight ahead otherwise.
	/// </summary>
	public class DrivingByRoadsAIBehaviour : AIBehaviour
	{
		public DrivingByRoadsAIBehaviour(AICharacter character) : base(character)
		{
		}

		public override void OnFixedUpdate()
		{
			CharSitInCarController seat = character.TPC ? character.TPC.SitInCarController : null;
			if (!seat || !seat.Vehicle)
			{
				return;
			}
			float steer = 0f;
			if (character.FollowPoint != Vector3.zero)
			{
				Vector3 local = seat.Vehicle.transform.InverseTransformPoint(character.FollowPoint);
				steer = Mathf.Clamp(Mathf.Atan2(local.x, local.z), -1f, 1f);
			}
			seat.Vehicle.HorizontalAxis = steer;
			seat.Vehicle.VerticalAxis = character.CurrentSpeed;
			seat.Vehicle.BrakeAxis = 0f;
		}
	}
}
