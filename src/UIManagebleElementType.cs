/// <summary>
/// The kind of a HUD element: one that is only shown, or a button that the player presses.
/// </summary>
public enum UIManagebleElementType
{
	Image,
	Button
}
