using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The weapons a character has. Each weapon it can hold is an object under the character, put away
/// until GiveWeapon takes it in hand.
/// </summary>
public class Inventory : MonoBehaviour
{
	[System.Serializable]
	public class WeaponSlot
	{
		public WeaponID id;
		public Weapon weapon;
	}

	[SerializeField] private WeaponSlot[] _slots = new WeaponSlot[0];

	private readonly List<WeaponID> _weapons = new List<WeaponID>();

	private WeaponID _given = WeaponID.noWeapon;

	/// <summary>
	/// Adds the weapon to those the character has, once.
	/// </summary>
	public void AddWeapon(WeaponID id)
	{
		if (id != WeaponID.noWeapon && !_weapons.Contains(id))
		{
			_weapons.Add(id);
		}
	}

	/// <summary>
	/// Takes the weapon in hand, putting the others away, and returns it; null for noWeapon or a
	/// weapon the character doesn't have.
	/// </summary>
	public Weapon GiveWeapon(WeaponID id)
	{
		Weapon given = null;
		foreach (WeaponSlot slot in _slots)
		{
			if (slot.id == id && _weapons.Contains(id))
			{
				given = slot.weapon;
			}
			else
			{
				slot.weapon.StopAttack();
				slot.weapon.gameObject.SetActive(false);
			}
		}
		if (given != null)
		{
			given.gameObject.SetActive(true);
		}
		_given = _weapons.Contains(id) ? id : WeaponID.noWeapon;
		return given;
	}

	/// <summary>
	/// The weapons the character has, in the order it got them.
	/// </summary>
	public IEnumerable<WeaponID> GetWeapons()
	{
		return _weapons;
	}

	/// <summary>
	/// The weapon after the one in hand, in the order they were got; the empty hand after the last.
	/// </summary>
	public WeaponID NextWeapon()
	{
		int next = _weapons.IndexOf(_given) + 1;
		return next < _weapons.Count ? _weapons[next] : WeaponID.noWeapon;
	}
}
