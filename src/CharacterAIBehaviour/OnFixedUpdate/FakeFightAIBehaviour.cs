using UnityEngine;
using UnityStandardAssets.Characters.ThirdPerson;

namespace CharacterAIBehaviour.OnFixedUpdate
{
	/// <summary>
	/// A fight for show: keeps a few metres from the target, out of melee reach, and swings at it
	/// now and then without landing a hit.
	/// </summary>
	public class FakeFightAIBehaviour : AIBehaviour
	{
		private const float KeepDistance = 3f;
		private const float SwingTime = 0.5f;
		private const float SwingInterval = 1.5f;

		private float _timer;

		public FakeFightAIBehaviour(AICharacter character) : base(character)
		{
			character.CurrentSpeed = character.walkSpeed;
		}

		public override void OnFixedUpdate()
		{
			Transform target = character.AttackTarget;
			GTAThirdPersonCharacter tpc = character.TPC;
			if (!target)
			{
				character.Walk();
				return;
			}
			_timer += Time.fixedDeltaTime;
			if (tpc.melleAttackInProgress && _timer >= SwingTime)
			{
				tpc.StopMeleeAttack();
			}
			float distance = FlatDistance(target.position);
			if (distance > KeepDistance + 0.5f)
			{
				character.FollowPoint = PointBeside(target.position, KeepDistance);
				return;
			}
			character.FollowPoint = Vector3.zero;
			if (_timer >= SwingInterval && distance >= KeepDistance - 0.5f)
			{
				_timer = 0f;
				tpc.MeleeAttack(0f, target);
			}
		}
	}
}
