using UnityEngine;

namespace Prefabs
{
	/// <summary>
	/// The BaseBallBat prefab: the weapon on the ground, which arms the player who walks onto it.
	/// </summary>
	public static class BaseBallBat
	{
		public static GameObject Build()
		{
			return Knife.WeaponPickup("BaseBallBat", WeaponID.baseBallRed);
		}
	}
}
