/*
 * Latches true on the first OnSuperAttackReady event from the FightningController singleton,
 * unsubscribing at that moment. It stays true afterwards.
 */
using UnityEngine;
using UnityStandardAssets.Characters.ThirdPerson;

public class PlayerCanSuperAttack : MethodCondition {

	private bool ready = false;

	private void Start()
	{
		FightningController.Instance.OnSuperAttackReady += SetReady;
	}

	private void SetReady()
	{
		ready = true;
		FightningController.Instance.OnSuperAttackReady -= SetReady;
	}

	protected override bool CheckCondition()
	{
		return ready;
	}
}
