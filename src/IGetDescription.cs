/// <summary>
/// Lets a registry entry give a text that describes its object.
/// </summary>
public interface IGetDescription
{
	string GetDescription();
}
