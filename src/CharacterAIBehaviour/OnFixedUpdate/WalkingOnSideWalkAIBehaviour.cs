using UnityEngine;

namespace CharacterAIBehaviour.OnFixedUpdate
{
	/// <summary>
	/// A calm passer-by strolls: it walks from one random spot to the next within a few metres of
	/// where it became calm.
	/// </summary>
	public class WalkingOnSideWalkAIBehaviour : AIBehaviour
	{
		private const float StrollRadius = 6f;

		private bool _started;
		private Vector3 _home;
		private Vector3 _spot;

		public WalkingOnSideWalkAIBehaviour(AICharacter character) : base(character)
		{
			character.CurrentSpeed = character.walkSpeed;
		}

		public override void OnFixedUpdate()
		{
			if (!_started)
			{
				_started = true;
				_home = character.transform.position;
				NextSpot();
			}
			else if (FlatDistance(_spot) <= character.StopDistance + 0.1f)
			{
				NextSpot();
			}
			character.FollowPoint = _spot;
		}

		private void NextSpot()
		{
			_spot = _home + new Vector3(Random.Range(-StrollRadius, StrollRadius), 0f, Random.Range(-StrollRadius, StrollRadius));
		}
	}
}
