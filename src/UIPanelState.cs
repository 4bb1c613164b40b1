/// <summary>
/// The HUD's layouts: the character's HUD, the map window, and universal, which stands for the
/// layout the player's state needs.
/// </summary>
public enum UIPanelState
{
	character,
	mapWindow,
	universal
}
