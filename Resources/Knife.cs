using StandIn;
using UnityEngine;

namespace Prefabs
{
	/// <summary>
	/// The Knife prefab: the knife on the ground, which arms the player who walks onto it.
	/// </summary>
	public static class Knife
	{
		public static GameObject Build()
		{
			return WeaponPickup("Knife", WeaponID.knife);
		}

		/// <summary>
		/// A weapon on the ground: a small trigger capsule the player walks into, and its model.
		/// </summary>
		internal static GameObject WeaponPickup(string name, WeaponID id)
		{
			GameObject root = new GameObject(name);
			Inspector.Set(root.AddComponent<CapsuleCollider>(), ("m_IsTrigger", true), ("m_Center", new Vector3(0f, 0.5f, 0f)), ("m_Radius", 0.5f), ("m_Height", 1f));
			root.AddComponent<MeshRenderer>();
			Inspector.Set(root.AddComponent<Character.Consumables.Weapon>(), ("_weaponid", id));
			return root;
		}
	}
}
