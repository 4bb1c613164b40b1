/// <summary>
/// An NPC's inventory: the weapons it holds and drops.
/// </summary>
public class CharInventory : Inventory
{
}
