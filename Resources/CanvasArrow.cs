using UnityEngine;
using UnityEngine.UI;

namespace Prefabs
{
	/// <summary>
	/// The CanvasArrow prefab: a canvas with the arrow that points the way to the next stage.
	/// </summary>
	public static class CanvasArrow
	{
		public static GameObject Build()
		{
			GameObject root = new GameObject("CanvasArrow", typeof(RectTransform));
			root.AddComponent<Canvas>();
			Image arrow = ShortTutorialUI.ImageChild(root, "Arrow");
			arrow.sprite = ShortTutorialUI.Placeholder("arrow");
			arrow.color = Color.yellow;
			arrow.gameObject.AddComponent<UIMarker.UITargetMarker>();
			return root;
		}
	}
}
