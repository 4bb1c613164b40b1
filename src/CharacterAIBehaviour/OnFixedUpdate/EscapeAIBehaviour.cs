using UnityEngine;

namespace CharacterAIBehaviour.OnFixedUpdate
{
	/// <summary>
	/// Runs straight away from the one it fears until it is farther than escapeDistance from it,
	/// then calms down.
	/// </summary>
	public class EscapeAIBehaviour : AIBehaviour
	{
		public EscapeAIBehaviour(AICharacter character) : base(character)
		{
			character.CurrentSpeed = character.runSpeed;
		}

		public override void OnFixedUpdate()
		{
			Transform danger = character.AttackTarget;
			if (!danger || FlatDistance(danger.position) > character.escapeDistance)
			{
				character.Walk();
				return;
			}
			Vector3 away = character.transform.position - danger.position;
			away.y = 0f;
			if (away == Vector3.zero)
			{
				away = character.transform.forward;
			}
			character.FollowPoint = character.transform.position + away.normalized * 5f;
		}
	}
}
