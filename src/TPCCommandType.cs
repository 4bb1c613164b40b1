/// <summary>
/// The kinds of command that the user control sends to a character's state.
/// </summary>
public enum TPCCommandType
{
	forward,
	turn,
	up,
	strafe,
	hit,
	jump
}
