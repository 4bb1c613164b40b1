using System;
using System.Collections.Generic;
using UnityEngine;
using UnityStandardAssets.Characters.ThirdPerson;

/// <summary>
/// The hero's melee lock-on: the enemies in the fight, the current one, and the combo of hits that
/// makes the super attack ready. Dead enemies leave the fight.
/// </summary>
public class FightningController : MonoBehaviour
{
	public static FightningController Instance;

	[SerializeField] private int maxComboIndex = 5;

	private readonly List<GTAThirdPersonCharacter> enemies = new List<GTAThirdPersonCharacter>();

	private GTAThirdPersonCharacter currentEnemy;

	private int comboIndex;

	private bool subscribed;

	/// <summary>
	/// Raised with the new current enemy's object (null when none is left).
	/// </summary>
	public event Action<GameObject> OnChangeCurrentEnemy;

	/// <summary>
	/// Raised with the combo index when it changes.
	/// </summary>
	public event Action<int> OnChangeComboIndex;

	private Action onSuperAttackReady;

	/// <summary>
	/// Raised when the combo becomes full; a listener added while it is full hears it at once.
	/// </summary>
	public event Action OnSuperAttackReady
	{
		add
		{
			onSuperAttackReady += value;
			if (comboIndex >= maxComboIndex)
			{
				value();
			}
		}
		remove { onSuperAttackReady -= value; }
	}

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

	void OnDestroy()
	{
		if (subscribed && NPCEventMaster.Instance != null)
		{
			NPCEventMaster.Instance.OnNPCDied -= OnNPCDied;
		}
	}

	/// <summary>
	/// Subscribes to deaths once the event master exists, and lets destroyed enemies go.
	/// </summary>
	void Update()
	{
		if (!subscribed && NPCEventMaster.Instance != null)
		{
			subscribed = true;
			NPCEventMaster.Instance.OnNPCDied += OnNPCDied;
		}
		for (int i = enemies.Count - 1; i >= 0; i--)
		{
			if (enemies[i] == null)
			{
				RemoveEnemy(enemies[i]);
			}
		}
	}

	private void OnNPCDied(GameObject source, CharLife dead)
	{
		RemoveEnemy(dead.GetComponent<GTAThirdPersonCharacter>());
	}

	/// <summary>
	/// Takes the enemy into the fight, as the current one when there is none or when the hero faces it
	/// nearer than the current one; false for a dead one.
	/// </summary>
	public bool AddEnemy(GTAThirdPersonCharacter enemy)
	{
		if (enemy == null || IsDead(enemy))
		{
			return false;
		}
		if (!enemies.Contains(enemy))
		{
			enemies.Add(enemy);
		}
		if (currentEnemy == null || FacingDistance(enemy) < FacingDistance(currentEnemy))
		{
			SetCurrentEnemy(enemy);
		}
		return true;
	}

	/// <summary>
	/// The enemy's distance when it is in front of the hero within reach, as his own target search
	/// looks; infinity otherwise.
	/// </summary>
	private float FacingDistance(GTAThirdPersonCharacter enemy)
	{
		float distance = Vector3.Distance(transform.position, enemy.transform.position);
		return distance < 4f && transform.InverseTransformPoint(enemy.transform.position).z > 0f ? distance : float.PositiveInfinity;
	}

	/// <summary>
	/// The enemy leaves the fight; the nearest one left becomes current if it was.
	/// </summary>
	private void RemoveEnemy(GTAThirdPersonCharacter enemy)
	{
		enemies.RemoveAll(e => e == enemy || e == null);
		if (currentEnemy == enemy || currentEnemy == null)
		{
			SetCurrentEnemy(GetNearEnemy());
		}
	}

	public void SetCurrentEnemy(GTAThirdPersonCharacter enemy)
	{
		if ((object)currentEnemy == (object)enemy)
		{
			return;
		}
		currentEnemy = enemy;
		if (OnChangeCurrentEnemy != null)
		{
			OnChangeCurrentEnemy(enemy != null ? enemy.gameObject : null);
		}
	}

	/// <summary>
	/// The living enemy in the fight nearest to the hero, or null.
	/// </summary>
	public GTAThirdPersonCharacter GetNearEnemy()
	{
		GTAThirdPersonCharacter nearest = null;
		foreach (GTAThirdPersonCharacter enemy in enemies)
		{
			if (enemy != null && !IsDead(enemy) && (nearest == null || Vector3.Distance(transform.position, enemy.transform.position) < Vector3.Distance(transform.position, nearest.transform.position)))
			{
				nearest = enemy;
			}
		}
		return nearest;
	}

	/// <summary>
	/// The nearest living enemy in the fight that is not the current one, or null.
	/// </summary>
	public GTAThirdPersonCharacter GetInactiveEnemy()
	{
		GTAThirdPersonCharacter inactive = null;
		foreach (GTAThirdPersonCharacter enemy in enemies)
		{
			if (enemy != null && enemy != currentEnemy && !IsDead(enemy) && (inactive == null || Vector3.Distance(transform.position, enemy.transform.position) < Vector3.Distance(transform.position, inactive.transform.position)))
			{
				inactive = enemy;
			}
		}
		return inactive;
	}

	/// <summary>
	/// Counts a landed hit toward the combo, up to the full combo, which makes the super attack ready.
	/// </summary>
	public void AddComboIndex()
	{
		if (comboIndex >= maxComboIndex)
		{
			return;
		}
		SetComboIndex(comboIndex + 1);
		if (comboIndex == maxComboIndex && onSuperAttackReady != null)
		{
			onSuperAttackReady();
		}
	}

	public void ResetComboIndex()
	{
		SetComboIndex(0);
	}

	private void SetComboIndex(int index)
	{
		if (comboIndex == index)
		{
			return;
		}
		comboIndex = index;
		if (OnChangeComboIndex != null)
		{
			OnChangeComboIndex(comboIndex);
		}
	}

	private static bool IsDead(GTAThirdPersonCharacter enemy)
	{
		CharLife life = enemy.GetComponent<CharLife>();
		return life != null && life.currentHealth <= 0f;
	}
}
