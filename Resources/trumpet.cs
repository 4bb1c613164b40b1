using UnityEngine;

namespace Prefabs
{
	/// <summary>
	/// The trumpet prefab: the weapon on the ground, which arms the player who walks onto it.
	/// </summary>
	public static class trumpet
	{
		public static GameObject Build()
		{
			return Knife.WeaponPickup("trumpet", WeaponID.trumpet);
		}
	}
}
