/// <summary>
/// The boss's super attack moves: the two hand kicks, countered by the first button of
/// ButtonMovesMainHero, and the two shock waves, countered by the second.
/// </summary>
public enum TypeMovesBoss
{
	None,
	KickLeftHand,
	KickRightHand,
	SuperExplosion,
	SuperExplosionJump
}
