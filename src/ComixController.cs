using UnityEngine;

/// <summary>
/// Shows the game's comics by their number, each a copy of its prefab under this object.
/// </summary>
public class ComixController : MonoBehaviour
{
	public static ComixController Instance;

	[SerializeField]
	private Comix[] comixes = new Comix[0];

	void Awake()
	{
		Instance = this;
	}

	/// <summary>
	/// Shows the comic of this number and returns it, or null when there is none.
	/// </summary>
	public Comix ShowComix(int index)
	{
		if (index < 0 || index >= comixes.Length || comixes[index] == null)
		{
			return null;
		}
		return Instantiate(comixes[index], transform);
	}
}
