/// <summary>
/// The HUD's elements, as the HUD registry (GTAUIManager) knows them.
/// </summary>
public enum UIElement
{
	charAvatar,
	charHoodGold,
	charHoodXP,
	contrAttackButton,
	questButton,
	marketHoodAvatar,
	marketHoodGold,
	MiniMapImage,
	joystick,
	flyJoystick
}
