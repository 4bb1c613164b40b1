/// <summary>
/// Lets a registry entry tell its kind, which picks its arrow and map mark.
/// </summary>
public interface IGetGTAObjectType
{
	GTAObjectType GetGTAObjectType();
}
