using UnityEngine;

namespace CharacterAIBehaviour.OnFixedUpdate
{
	/// <summary>
	/// What an NPC does in one state of its AICharacter, ticked at each physics step: it steers
	/// through the character's FollowPoint (zero: stand still) and CurrentSpeed.
	/// </summary>
	public abstract class AIBehaviour
	{
		protected readonly AICharacter character;

		protected AIBehaviour(AICharacter character)
		{
			this.character = character;
		}

		public abstract void OnFixedUpdate();

		/// <summary>
		/// The distance to the point on the ground, heights left out.
		/// </summary>
		protected float FlatDistance(Vector3 point)
		{
			Vector3 way = point - character.transform.position;
			way.y = 0f;
			return way.magnitude;
		}

		/// <summary>
		/// The point at the distance from the target on this NPC's side of it, to walk to when closing
		/// in on the target.
		/// </summary>
		protected Vector3 PointBeside(Vector3 target, float distance)
		{
			Vector3 side = character.transform.position - target;
			side.y = 0f;
			return target + (side == Vector3.zero ? character.transform.forward : side.normalized) * distance;
		}

		/// <summary>
		/// Whether the target is gone or dead.
		/// </summary>
		protected static bool IsGone(Transform target)
		{
			if (!target)
			{
				return true;
			}
			CharLife life = target.GetComponent<CharLife>();
			return life && life.currentHealth <= 0f;
		}
	}
}
