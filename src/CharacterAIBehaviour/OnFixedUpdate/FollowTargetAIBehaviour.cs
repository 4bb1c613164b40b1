using UnityEngine;

namespace CharacterAIBehaviour.OnFixedUpdate
{
	/// <summary>
	/// Walks to the point it was sent to and stays there, or keeps within a couple of metres of the
	/// target it follows.
	/// </summary>
	public class FollowTargetAIBehaviour : AIBehaviour
	{
		private const float KeepDistance = 2f;

		private readonly bool _toPoint;

		public FollowTargetAIBehaviour(AICharacter character) : base(character)
		{
			character.CurrentSpeed = character.walkSpeed;
			_toPoint = character.FollowPoint != Vector3.zero;
		}

		public override void OnFixedUpdate()
		{
			if (_toPoint)
			{
				return;
			}
			Transform target = character.FollowTarget;
			character.FollowPoint = target && FlatDistance(target.position) > KeepDistance ? PointBeside(target.position, KeepDistance - 1f) : Vector3.zero;
		}
	}
}
