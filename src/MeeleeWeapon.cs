/// <summary>
/// A weapon for close combat.
/// </summary>
public class MeeleeWeapon : Weapon
{
}
