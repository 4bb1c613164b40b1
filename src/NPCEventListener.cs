/// <summary>
/// A listener of NPCEventMaster's events.
/// </summary>
public class NPCEventListener
{
}
