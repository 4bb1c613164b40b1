using System.Collections.Generic;
using UnityEngine;
using UnityStandardAssets.Characters.ThirdPerson;

/// <summary>
/// The hero's melee lock-on: the enemies in the fight, the current one, and the combo.
/// </summary>
public class FightningController : MonoBehaviour
{
	public static FightningController Instance;

	[SerializeField] private int maxComboIndex = 5;

	private readonly List<GTAThirdPersonCharacter> enemies = new List<GTAThirdPersonCharacter>();

	private GTAThirdPersonCharacter currentEnemy;

	private int comboIndex;

	public List<GTAThirdPersonCharacter> Enemies
	{
		get { return enemies; }
	}

	public GTAThirdPersonCharacter CurrentEnemy
	{
		get { return currentEnemy; }
	}

	public int ComboIndex
	{
		get { return comboIndex; }
	}

	public int MaxComboIndex
	{
		get { return maxComboIndex; }
	}

	void Awake()
	{
		Instance = this;
	}

	/// <summary>
	/// Adds the enemy to the fight, as the current one when there is none; false if it was in already.
	/// </summary>
	public bool AddEnemy(GTAThirdPersonCharacter enemy)
	{
		if (enemies.Contains(enemy))
		{
			return false;
		}
		enemies.Add(enemy);
		if (currentEnemy == null)
		{
			currentEnemy = enemy;
		}
		return true;
	}

	/// <summary>
	/// The enemy in the fight nearest to the hero, or null.
	/// </summary>
	public GTAThirdPersonCharacter GetNearEnemy()
	{
		GTAThirdPersonCharacter nearest = null;
		foreach (GTAThirdPersonCharacter enemy in enemies)
		{
			if (enemy != null && (nearest == null || Vector3.Distance(transform.position, enemy.transform.position) < Vector3.Distance(transform.position, nearest.transform.position)))
			{
				nearest = enemy;
			}
		}
		return nearest;
	}

	public void ResetComboIndex()
	{
		comboIndex = 0;
	}
}
