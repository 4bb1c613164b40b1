/// <summary>
/// Lets a registry entry give its object's parameters as text.
/// </summary>
public interface IGetParametersText
{
	string GetParametersText();
}
