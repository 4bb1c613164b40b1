using StandIn;
using UnityEngine;

namespace Prefabs
{
	/// <summary>
	/// The TargetArrow prefab: the arrow that the hero carries, turned toward its target, with its
	/// mesh in a child that sways.
	/// </summary>
	public static class TargetArrow
	{
		public static GameObject Build()
		{
			GameObject root = new GameObject("TargetArrow");
			GameObject arrow = new GameObject("Arrow");
			arrow.transform.SetParent(root.transform);
			arrow.AddComponent<MeshRenderer>().sharedMaterial = new Material(Shader.Find("Arrow"));
			Inspector.Set(root.AddComponent<global::TargetArrow>(), ("arrow", arrow.transform), ("animated", true));
			return root;
		}
	}
}
