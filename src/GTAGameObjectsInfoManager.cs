using System;
using System.Collections.Generic;

/// <summary>
/// The object registry: the entries that the map, the minimap and the scene arrows show, each under
/// the key of the object that registered it.
/// </summary>
public static class GTAGameObjectsInfoManager
{
	private static Dictionary<int, GTAGameObjectInfoAbstract> _objectsInfo = new Dictionary<int, GTAGameObjectInfoAbstract>();

	public static event Action<int, GTAGameObjectInfoAbstract> OnAdd;
	public static event Action<int, GTAGameObjectInfoAbstract> OnRemove;

	/// <summary>
	/// A copy, so handlers may add and remove entries while a caller walks it.
	/// </summary>
	public static Dictionary<int, GTAGameObjectInfoAbstract> GetAll()
	{
		return new Dictionary<int, GTAGameObjectInfoAbstract>(_objectsInfo);
	}

	/// <summary>
	/// The entries that are a T: a subclass or an interface.
	/// </summary>
	public static Dictionary<int, T> GetAll<T>()
	{
		Dictionary<int, T> found = new Dictionary<int, T>();

		foreach (KeyValuePair<int, GTAGameObjectInfoAbstract> kvp in _objectsInfo)
		{
			if (kvp.Value is T)
			{
				found.Add(kvp.Key, (T)(object)kvp.Value);
			}
		}

		return found;
	}

	/// <summary>
	/// Throws if the key already has an entry.
	/// </summary>
	public static void Add(int key, GTAGameObjectInfoAbstract info)
	{
		_objectsInfo.Add(key, info);

		if (OnAdd != null)
		{
			OnAdd(key, info);
		}
	}

	/// <summary>
	/// An unknown key is ignored.
	/// </summary>
	public static void Remove(int key)
	{
		GTAGameObjectInfoAbstract info;

		if (_objectsInfo.TryGetValue(key, out info))
		{
			_objectsInfo.Remove(key);

			if (OnRemove != null)
			{
				OnRemove(key, info);
			}
		}
	}
}
