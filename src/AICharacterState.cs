/// <summary>
/// The states of an AICharacter; each one gets its own AIBehaviour.
/// </summary>
public enum AICharacterState
{
	None,
	Neutral,
	Patrol,
	Follow,
	Attack,
	GetOutFromCar,
	Escape,
	DrivingCar,
	FollowRun,
	FakeAttack
}
