using UnityEngine;

namespace Prefabs
{
	/// <summary>
	/// The armature prefab: the weapon on the ground, which arms the player who walks onto it.
	/// </summary>
	public static class armature
	{
		public static GameObject Build()
		{
			return Knife.WeaponPickup("armature", WeaponID.armature);
		}
	}
}
