using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The game's texts by key, read from the Localization table in Resources: a line "key=text" each.
/// A key with no entry reads as the key.
/// </summary>
public static class XLocalization
{
	private const string tableName = "Localization";

	private static Dictionary<string, string> texts;

	public static string Get(string key)
	{
		if (texts == null)
		{
			LoadTable();
		}
		string text;
		return texts.TryGetValue(key, out text) ? text : key;
	}

	private static void LoadTable()
	{
		texts = new Dictionary<string, string>();
		TextAsset table = Resources.Load<TextAsset>(tableName);
		if (table == null)
		{
			return;
		}
		foreach (string line in table.text.Split('\n'))
		{
			int separator = line.IndexOf('=');
			if (separator > 0)
			{
				texts[line.Substring(0, separator).Trim()] = line.Substring(separator + 1).Trim();
			}
		}
	}
}
