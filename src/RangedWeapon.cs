using UnityEngine;
using UnityStandardAssets.Characters.ThirdPerson;

/// <summary>
/// A weapon that shoots from its fire spot: the fire spot turns to the holder's AimTargetPos, and
/// while the attack lasts each shot hurts the character or car it hits first.
/// </summary>
public class RangedWeapon : Weapon
{
	public Transform fireSpot;

	[SerializeField] private float _shotInterval = 0.3f;

	[SerializeField] private float _range = 100f;

	private float _nextShotTime;

	/// <summary>
	/// The first shot goes at once.
	/// </summary>
	public override void StartAttack(float strength)
	{
		base.StartAttack(strength);
		_nextShotTime = Time.time;
	}

	void LateUpdate()
	{
		GTAThirdPersonCharacter holder = GetComponentInParent<GTAThirdPersonCharacter>();
		if (fireSpot == null || holder == null)
		{
			return;
		}
		Vector3 toTarget = holder.AimTargetPos - fireSpot.position;
		if (toTarget != Vector3.zero)
		{
			fireSpot.forward = toTarget.normalized;
		}
		if (attacking && Time.time >= _nextShotTime)
		{
			_nextShotTime = Time.time + _shotInterval;
			Shoot(holder);
		}
	}

	private void Shoot(GTAThirdPersonCharacter holder)
	{
		RaycastHit hit;
		if (!Physics.Raycast(fireSpot.position, fireSpot.forward, out hit, _range) || hit.transform.root == holder.transform)
		{
			return;
		}
		CharLife life = hit.transform.root.GetComponent<CharLife>();
		if (life != null)
		{
			life.TakeDamage(damage * strength, holder.gameObject, 0f, 0f);
		}
		CarLife car = hit.transform.root.GetComponent<CarLife>();
		if (car != null)
		{
			car.TakeDamage(damage * strength, holder.gameObject);
		}
	}
}
