namespace CharacterAIBehaviour
{
	/// <summary>
	/// The steps of a fight against the player: back off to a place near the target, wait there,
	/// run in, wind up, hit.
	/// </summary>
	public enum TacticFightAIState
	{
		Reposition,
		Idle,
		PrepareToAttack,
		GoToTarget,
		Attack
	}
}
