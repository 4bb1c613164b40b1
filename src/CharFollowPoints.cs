using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A patrol path: its children are the points, in order. The character given to it patrols, walking
/// from point to point and round again, for as long as it stays in the Patrol state.
/// </summary>
public class CharFollowPoints : MonoBehaviour
{
	public AICharacter character;

	private readonly List<Transform> _points = new List<Transform>();

	private int _current;

	void Start()
	{
		foreach (Transform point in transform)
		{
			_points.Add(point);
		}
		if (character)
		{
			character.startingState = AICharacterState.Patrol;
			character.ChangeState(AICharacterState.Patrol);
		}
	}

	void FixedUpdate()
	{
		if (!character || character.CurrentState != AICharacterState.Patrol || _points.Count == 0)
		{
			return;
		}
		Vector3 toPoint = Vector3.Scale(_points[_current].position - character.transform.position, new Vector3(1f, 0f, 1f));
		if (toPoint.magnitude <= character.StopDistance + 0.1f)
		{
			_current = (_current + 1) % _points.Count;
		}
		character.FollowPoint = _points[_current].position;
	}
}
