/*
 * Each physics step adds its time to one shared timer and runs only the current state's branch.
 * Enter swaps the state and zeroes that timer, so Idle, PrepareToAttack and Attack each count
 * seconds from their own start. The branches steer the NPC through FollowPoint (zero stops it),
 * CurrentSpeed and stateProgress. Hit and EndSwing choose between the ranged and melee paths by
 * whether the current weapon is a RangedWeapon.
 */
using UnityEngine;
using UnityStandardAssets.Characters.ThirdPerson;

namespace CharacterAIBehaviour.OnFixedUpdate
{
	/// <summary>
	/// The fight against the player, round after round: back off to a few metres from the target,
	/// wait there FightIdleTime, run in, wind up for PreperingMeleeAttackTime (stateProgress going
	/// from 0 to 1 while PreperingMeleeAttackNow), and hit through the character's melee attack (or
	/// fire a ranged weapon from its range). A dead or lost target ends the fight.
	/// </summary>
	public class TacticFightStateAIBehaviour : AIBehaviour
	{
		private const float KeepDistance = 3f;
		private const float AttackDistance = 1.5f;
		private const float ShootDistance = 10f;
		private const float SwingTime = 0.5f;

		private TacticFightAIState _state = TacticFightAIState.Reposition;
		private float _timer;

		public TacticFightStateAIBehaviour(AICharacter character) : base(character)
		{
		}

		public TacticFightAIState State
		{
			get { return _state; }
		}

		public override void OnFixedUpdate()
		{
			Transform target = character.AttackTarget;
			GTAThirdPersonCharacter tpc = character.TPC;
			if (IsGone(target))
			{
				EndSwing(tpc);
				character.Walk();
				return;
			}
			// Checked on every step, so a weapon change during the fight changes the reach from
			// the next step on.
			bool ranged = tpc.currentWeapon is RangedWeapon;
			float distance = FlatDistance(target.position);
			_timer += Time.fixedDeltaTime;
			switch (_state)
			{
				case TacticFightAIState.Reposition:
					character.CurrentSpeed = character.walkSpeed;
					Vector3 away = character.transform.position - target.position;
					away.y = 0f;
					// A half-metre slack counts 2.5 m as far enough. A target on the very same
					// spot gives no direction to back off along, so the NPC goes straight to Idle
					// instead of normalizing a zero vector.
					if (distance >= KeepDistance - 0.5f || away == Vector3.zero)
					{
						character.FollowPoint = Vector3.zero;
						Enter(TacticFightAIState.Idle);
					}
					else
					{
						character.FollowPoint = target.position + away.normalized * KeepDistance;
					}
					break;
				case TacticFightAIState.Idle:
					character.FollowPoint = Vector3.zero;
					if (_timer >= character.FightIdleTime)
					{
						Enter(TacticFightAIState.GoToTarget);
					}
					break;
				case TacticFightAIState.GoToTarget:
					character.CurrentSpeed = character.runSpeed;
					// The reach is 10 m with a ranged weapon and 1.5 m in melee.
					if (distance <= (ranged ? ShootDistance : AttackDistance))
					{
						character.FollowPoint = Vector3.zero;
						character.stateProgress = 0f;
						character.PreperingMeleeAttackNow = true;
						Enter(TacticFightAIState.PrepareToAttack);
					}
					else
					{
						character.FollowPoint = PointBeside(target.position, 0.5f);
					}
					break;
				case TacticFightAIState.PrepareToAttack:
					character.FollowPoint = Vector3.zero;
					// The wind-up is given up only one metre past the reach (2.5 m in melee), so
					// small moves of the target don't restart it.
					if (distance > (ranged ? ShootDistance : AttackDistance) + 1f)
					{
						character.PreperingMeleeAttackNow = false;
						character.stateProgress = 0f;
						Enter(TacticFightAIState.GoToTarget);
						break;
					}
					// With a PreperingMeleeAttackTime of 2 s, progress is 0.5 after 1 s and
					// reaches 1 at 2 s, when the hit lands.
					character.stateProgress = Mathf.Clamp(_timer / character.PreperingMeleeAttackTime, 0f, 1f);
					if (character.stateProgress >= 1f)
					{
						character.PreperingMeleeAttackNow = false;
						Hit(tpc, target, ranged);
						Enter(TacticFightAIState.Attack);
					}
					break;
				case TacticFightAIState.Attack:
					character.FollowPoint = Vector3.zero;
					// Half a second after the hit, the swing ends and the round starts over.
					if (_timer >= SwingTime)
					{
						EndSwing(tpc);
						character.stateProgress = 0f;
						Enter(TacticFightAIState.Reposition);
					}
					break;
			}
		}

		private void Enter(TacticFightAIState state)
		{
			_state = state;
			_timer = 0f;
		}

		private void Hit(GTAThirdPersonCharacter tpc, Transform target, bool ranged)
		{
			if (ranged)
			{
				// Aims one metre above the target's position.
				tpc.AimTargetPos = target.position + Vector3.up;
				tpc.currentWeapon.StartAttack(tpc.strangthParam);
			}
			else
			{
				// Random.value falls in [0, 1], so a SuperAttackProbability of 0.2 makes about one
				// hit in five a super attack.
				tpc.MeleeAttack(character.DamageMultiplier, target, Random.value < character.SuperAttackProbability);
			}
		}

		private static void EndSwing(GTAThirdPersonCharacter tpc)
		{
			if (tpc.currentWeapon is RangedWeapon)
			{
				tpc.currentWeapon.StopAttack();
			}
			else if (tpc.melleAttackInProgress)
			{
				tpc.StopMeleeAttack();
			}
		}
	}
}
