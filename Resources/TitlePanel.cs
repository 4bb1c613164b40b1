using StandIn;
using UnityEngine;
using UnityEngine.UI;

namespace Prefabs
{
	/// <summary>
	/// The TitlePanel prefab: a hint panel with its text and the arrow that points at the target.
	/// </summary>
	public static class TitlePanel
	{
		public static GameObject Build()
		{
			GameObject root = new GameObject("TitlePanel", typeof(RectTransform), typeof(ContentSizeFitter), typeof(HorizontalLayoutGroup));
			Image panel = Child(root, "Panel").AddComponent<Image>();
			Text text = Child(panel.gameObject, "Text").AddComponent<Text>();
			GameObject arrow = Child(panel.gameObject, "Arrow");
			arrow.AddComponent<Image>();
			Inspector.Set(root.AddComponent<global::TitlePanel>(),
				("panelImage", panel), ("titleText", text), ("arrow", arrow.GetComponent<RectTransform>()));
			return root;
		}

		private static GameObject Child(GameObject parent, string name)
		{
			GameObject child = new GameObject(name, typeof(RectTransform));
			child.transform.SetParent(parent.transform);
			return child;
		}
	}
}
