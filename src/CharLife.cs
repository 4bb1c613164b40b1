using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityStandardAssets.Characters.ThirdPerson;

/// <summary>
/// A character's health and lives. Damage and death are announced through NPCEventMaster.
/// </summary>
public class CharLife : MonoBehaviour
{
	private static readonly List<Transform> _charls = new List<Transform>();

	[SerializeField] private float _maxHealth = 100f;

	[SerializeField] private int _continues;

	private float _currentHealth;

	/// <summary>
	/// Scales the damage taken.
	/// </summary>
	public float _damageMultiplier = 1f;

	/// <summary>
	/// Raised with the current and the maximum health when the health changes.
	/// </summary>
	public event Action<float, float> OnHealthChanged;

	public event Action OnDamagedFlying;

	/// <summary>
	/// The characters in the scene.
	/// </summary>
	public static IEnumerable<Transform> charls
	{
		get { return _charls; }
	}

	public float MaxHealth
	{
		get { return _maxHealth; }
	}

	public float currentHealth
	{
		get { return _currentHealth; }
		set
		{
			_currentHealth = Mathf.Clamp(value, 0f, _maxHealth);
			ReportPlayerHealth();
			if (OnHealthChanged != null)
			{
				OnHealthChanged(_currentHealth, _maxHealth);
			}
		}
	}

	/// <summary>
	/// The lives left.
	/// </summary>
	public int Continues
	{
		get { return _continues; }
		set { _continues = value; }
	}

	/// <summary>
	/// The lives shown on the HUD: the life being played, while the health lasts, and the continues.
	/// </summary>
	public int Up
	{
		get { return _currentHealth > 0f ? _continues + 1 : _continues; }
	}

	void Awake()
	{
		_currentHealth = _maxHealth;
		ReportPlayerHealth();
	}

	/// <summary>
	/// The hero's health goes to the HUD's ControllerHealthPlayer.
	/// </summary>
	private void ReportPlayerHealth()
	{
		if (CompareTag("Player"))
		{
			ControllerHealthPlayer.SetHealth(_currentHealth, _maxHealth);
		}
	}

	void OnEnable()
	{
		_charls.Add(transform);
	}

	void OnDisable()
	{
		_charls.Remove(transform);
	}

	/// <summary>
	/// Spends a life and restores full health.
	/// </summary>
	public void UseContinues()
	{
		if (_continues > 0)
		{
			_continues--;
			currentHealth = _maxHealth;
		}
	}

	/// <summary>
	/// Takes the damage, scaled by _damageMultiplier, from the source.
	/// </summary>
	public void TakeDamage(float damage, GameObject source, float knockDownProbability, float knockDownTime)
	{
		if (_currentHealth <= 0f)
		{
			return;
		}
		float taken = damage * _damageMultiplier;
		currentHealth -= taken;
		if (NPCEventMaster.Instance)
		{
			NPCEventMaster.Instance.NPCDamaged(this, source, taken);
		}
		if (_currentHealth <= 0f)
		{
			Die(source);
		}
		GTAThirdPersonCharacter character = GetComponent<GTAThirdPersonCharacter>();
		if (character != null && character.IsFlying && OnDamagedFlying != null)
		{
			OnDamagedFlying();
		}
		// A knock-down, at its probability, lays a living character that stands on the ground down for
		// knockDownTime.
		if (character != null && _currentHealth > 0f && character.GetIsStandable() && !character.IsFlying && knockDownProbability > 0f && UnityEngine.Random.value <= knockDownProbability)
		{
			character.SetIsStandable(false);
			StartCoroutine(StandUpAfter(character, knockDownTime));
		}
	}

	/// <summary>
	/// Health down to 0: the death is announced through NPCEventMaster, and a dead NPC leaves the
	/// scene.
	/// </summary>
	private void Die(GameObject source)
	{
		if (NPCEventMaster.Instance)
		{
			NPCEventMaster.Instance.NPCDied(source, this);
		}
		if (GetComponent<AICharacter>())
		{
			Destroy(gameObject);
		}
	}

	private IEnumerator StandUpAfter(GTAThirdPersonCharacter character, float time)
	{
		yield return new WaitForSeconds(time);
		if (_currentHealth > 0f && !character.GetIsStandable())
		{
			character.SetIsStandable(true);
		}
	}
}
