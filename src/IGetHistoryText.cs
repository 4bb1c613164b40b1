/// <summary>
/// Lets a registry entry give the history text of its object.
/// </summary>
public interface IGetHistoryText
{
	string GetHistoryText();
}
