using UnityEngine;

namespace CharacterAIBehaviour.OnFixedUpdate
{
	/// <summary>
	/// Nothing of its own: a stopped NPC (state None) stands still, a patrolling one is steered from
	/// outside (its path sets the FollowPoint).
	/// </summary>
	public class NothingBehaviour : AIBehaviour
	{
		public NothingBehaviour(AICharacter character) : base(character)
		{
		}

		public override void OnFixedUpdate()
		{
			if (character.CurrentState == AICharacterState.None)
			{
				character.TPC.Move(Vector3.zero, false, false);
			}
		}
	}
}
