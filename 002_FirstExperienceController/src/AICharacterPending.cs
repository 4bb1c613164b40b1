using UnityEngine;

/// <summary>
/// Stands in for AICharacter.cs until the NPC issue brings it into the build (and deletes this
/// file): the members that ContrAttackTargetManager reads. No character has one yet.
/// </summary>
public class AICharacter : MonoBehaviour
{
	public Transform AttackTarget;

	public bool PreperingMeleeAttackNow;

	public float stateProgress;
}
