using StandIn;
using UnityEngine;
using UnityEngine.UI;

namespace Prefabs
{
	/// <summary>
	/// The TitlePanelCharacterPanel prefab: the hint panel of the character menu, with the ability's
	/// name and price beside the text, and the arrow that points at the target.
	/// </summary>
	public static class TitlePanelCharacterPanel
	{
		public static GameObject Build()
		{
			GameObject root = new GameObject("TitlePanelCharacterPanel", typeof(RectTransform), typeof(ContentSizeFitter), typeof(HorizontalLayoutGroup));
			Image panel = Child(root, "Panel").AddComponent<Image>();
			Text text = Child(panel.gameObject, "Text").AddComponent<Text>();
			Text nameText = Child(panel.gameObject, "Name").AddComponent<Text>();
			Text price = Child(panel.gameObject, "Price").AddComponent<Text>();
			GameObject arrow = Child(panel.gameObject, "Arrow");
			arrow.AddComponent<Image>();
			Inspector.Set(root.AddComponent<global::TitlePanelCharacterPanel>(),
				("panelImage", panel), ("titleText", text), ("arrow", arrow.GetComponent<RectTransform>()),
				("nameText", nameText), ("price", price));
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
