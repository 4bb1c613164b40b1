using System;
using UnityEngine;

/// <summary>
/// The player's gold and XP, kept in PlayerPrefs. Every change of gold raises onGoldChanged.
/// </summary>
public static class AchievementsManager
{
	private const string goldKey = "Gold";

	private const string medalHeroesKey = "MedalHeroes";

	public static event Action onGoldChanged;

	public static int CurrentGold
	{
		get
		{
			return PlayerPrefs.GetInt(goldKey, 0);
		}
	}

	public static void AddGold(int count)
	{
		SetGold(CurrentGold + count);
	}

	public static void RemoveGold(int count)
	{
		SetGold(CurrentGold - count);
	}

	/// <summary>
	/// Adds XP.
	/// </summary>
	public static void AddMedalHeroes(int count)
	{
		PlayerPrefs.SetInt(medalHeroesKey, PlayerPrefs.GetInt(medalHeroesKey, 0) + count);
	}

	private static void SetGold(int gold)
	{
		PlayerPrefs.SetInt(goldKey, gold);
		if (onGoldChanged != null)
		{
			onGoldChanged();
		}
	}
}
