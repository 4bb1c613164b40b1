/// <summary>
/// An entry of the object registry (GTAGameObjectsInfoManager). What the entry tells is in the
/// interfaces its subclass implements.
/// </summary>
public abstract class GTAGameObjectInfoAbstract
{
	private string _name;

	public GTAGameObjectInfoAbstract(string name)
	{
		_name = name;
	}
}
