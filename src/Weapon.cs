using UnityEngine;

/// <summary>
/// The weapon a character holds (not the pickup Character.Consumables.Weapon): it attacks from
/// StartAttack until StopAttack, with the holder's strength.
/// </summary>
public class Weapon : MonoBehaviour
{
	public float damage = 10f;

	protected bool attacking;

	protected float strength;

	public virtual void StartAttack(float strength)
	{
		this.strength = strength;
		attacking = true;
	}

	public virtual void StopAttack()
	{
		attacking = false;
	}
}
