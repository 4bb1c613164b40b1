/// <summary>
/// The weapons a character can hold; noWeapon is the empty hand.
/// </summary>
public enum WeaponID
{
	noWeapon,
	knife,
	armature,
	baseBallRed,
	baseBall_nelis,
	trumpet
}
