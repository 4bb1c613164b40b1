using StandIn;
using UnityEngine;

namespace Prefabs
{
	/// <summary>
	/// The AidKit prefab: an aid kit on the ground, which heals the player who walks onto it.
	/// </summary>
	public static class AidKit
	{
		public static GameObject Build()
		{
			GameObject root = new GameObject("AidKit");
			Inspector.Set(root.AddComponent<SphereCollider>(), ("m_IsTrigger", true), ("m_Radius", 0.5f));
			root.AddComponent<MeshRenderer>();
			root.AddComponent<Character.Consumables.AidKit>();
			return root;
		}
	}
}
