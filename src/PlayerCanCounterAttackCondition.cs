/*
 * A condition that becomes true on the first OnAddTarget event from ContrAttackTargetManager and
 * stays true. The handler unsubscribes itself, and OnDestroy unsubscribes in case the event never
 * fired.
 */
using UnityEngine;
using UnityStandardAssets.Characters.ThirdPerson;

public class PlayerCanCounterAttackCondition : MethodCondition {

	private bool ready = false;

	private void Start()
	{
		ContrAttackTargetManager.OnAddTarget += SetReady;
	}

	private void OnDestroy()
	{
		ContrAttackTargetManager.OnAddTarget -= SetReady;
	}

	private void SetReady(GTAThirdPersonCharacter character)
	{
		ready = true;
		ContrAttackTargetManager.OnAddTarget -= SetReady;
	}

	protected override bool CheckCondition()
	{
		return ready;
	}
}
