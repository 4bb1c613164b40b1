using UnityEngine;

namespace CharacterAIBehaviour.OnFixedUpdate
{
	/// <summary>
	/// A calm criminal hangs about where it is, standing still until something happens.
	/// </summary>
	public class CriminalNeutralStateAIBehaviour : AIBehaviour
	{
		public CriminalNeutralStateAIBehaviour(AICharacter character) : base(character)
		{
			character.CurrentSpeed = character.walkSpeed;
		}

		public override void OnFixedUpdate()
		{
			character.FollowPoint = Vector3.zero;
		}
	}
}
