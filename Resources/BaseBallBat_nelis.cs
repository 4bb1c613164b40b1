using UnityEngine;

namespace Prefabs
{
	/// <summary>
	/// The BaseBallBat_nelis prefab: the weapon on the ground, which arms the player who walks onto it.
	/// </summary>
	public static class BaseBallBat_nelis
	{
		public static GameObject Build()
		{
			return Knife.WeaponPickup("BaseBallBat_nelis", WeaponID.baseBall_nelis);
		}
	}
}
