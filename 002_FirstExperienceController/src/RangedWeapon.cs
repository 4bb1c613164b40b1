using UnityEngine;

/// <summary>
/// A weapon that shoots from its fire spot.
/// </summary>
public class RangedWeapon : Weapon
{
	public Transform fireSpot;
}
