using UnityEngine;
using UnityStandardAssets.Characters.ThirdPerson;

namespace CharacterAIBehaviour.OnFixedUpdate
{
	/// <summary>
	/// The plain attack on a target that is not the player: run up to it and hit it through the
	/// character's melee attack once a second, until it is dead or lost.
	/// </summary>
	public class AttackStateAIBehaviour : AIBehaviour
	{
		private const float AttackDistance = 1.5f;
		private const float SwingTime = 0.5f;
		private const float HitInterval = 1f;

		private float _timer = HitInterval;

		public AttackStateAIBehaviour(AICharacter character) : base(character)
		{
			character.CurrentSpeed = character.runSpeed;
		}

		public override void OnFixedUpdate()
		{
			Transform target = character.AttackTarget;
			GTAThirdPersonCharacter tpc = character.TPC;
			if (IsGone(target))
			{
				if (tpc.melleAttackInProgress)
				{
					tpc.StopMeleeAttack();
				}
				character.Walk();
				return;
			}
			_timer += Time.fixedDeltaTime;
			if (tpc.melleAttackInProgress && _timer >= SwingTime)
			{
				tpc.StopMeleeAttack();
			}
			if (FlatDistance(target.position) > AttackDistance)
			{
				character.FollowPoint = PointBeside(target.position, 0.5f);
				return;
			}
			character.FollowPoint = Vector3.zero;
			if (_timer >= HitInterval)
			{
				_timer = 0f;
				tpc.MeleeAttack(character.DamageMultiplier, target);
			}
		}
	}
}
