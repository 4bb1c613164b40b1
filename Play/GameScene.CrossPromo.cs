using StandIn;
using UnityEditor.Events;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The "more apps" panel: CrossPromoSystem with its container, whose first child is the "more apps"
/// line, and the prefab of one promoted app's button.
/// </summary>
public static partial class GameScene
{
	private static void BuildCrossPromo()
	{
		GameObject panel = new GameObject("MoreApps", typeof(RectTransform));
		GameObject container = CrossPromoChild(panel, "Container");
		GameObject line = CrossPromoChild(container, "LineMoreApps");
		line.AddComponent<Text>().text = "More apps";
		Inspector.Set(panel.AddComponent<CrossPromoSystem>(),
			("crossPromoItemButtonPrefab", Engine.BuildAsset(BuildCrossPromoItemButton)),
			("itemsContainer", container.GetComponent<RectTransform>()),
			("LineMoreApps", line.transform));
	}

	/// <summary>
	/// The button prefab: the app's icon, which takes the touch, and its name.
	/// </summary>
	private static CrossPromoItemButton BuildCrossPromoItemButton()
	{
		GameObject root = new GameObject("CrossPromoItemButton", typeof(RectTransform));
		Image icon = root.AddComponent<Image>();
		Text appName = CrossPromoChild(root, "Name").AddComponent<Text>();
		CrossPromoItemButton item = Inspector.Set(root.AddComponent<CrossPromoItemButton>(), ("icon", icon), ("appName", appName));
		UnityEventTools.AddPersistentListener(root.AddComponent<Button>().onClick, item.OnClick);
		return item;
	}

	private static GameObject CrossPromoChild(GameObject parent, string name)
	{
		GameObject child = new GameObject(name, typeof(RectTransform));
		child.transform.SetParent(parent.transform);
		return child;
	}
}
