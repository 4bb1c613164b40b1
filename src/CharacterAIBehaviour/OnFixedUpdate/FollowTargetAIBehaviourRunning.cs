namespace CharacterAIBehaviour.OnFixedUpdate
{
	/// <summary>
	/// Follows as FollowTargetAIBehaviour does, running.
	/// </summary>
	public class FollowTargetAIBehaviourRunning : FollowTargetAIBehaviour
	{
		public FollowTargetAIBehaviourRunning(AICharacter character) : base(character)
		{
			character.CurrentSpeed = character.runSpeed;
		}
	}
}
