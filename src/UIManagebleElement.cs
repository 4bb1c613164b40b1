using UnityEngine;

/// <summary>
/// Marks a HUD widget as the HUD's element of one kind, so that the HUD registry can find it.
/// </summary>
public class UIManagebleElement : MonoBehaviour
{
	public UIElement element;

	public UIManagebleElementType type;
}
