using System;
using UnityEngine;

/// <summary>
/// A timed objective. With a time above zero, time counts down the seconds left and OnFailFromTimer
/// is raised when it runs out; Completed ends it first, through OnEndBaseQuest. A time of zero sets
/// no limit.
/// </summary>
public class BaseQuest : MonoBehaviour
{
	/// <summary>
	/// The seconds left.
	/// </summary>
	public float time;

	public event Action<bool> OnEndBaseQuest;

	public event Action OnFailFromTimer;

	private bool _timed;

	private bool _ended;

	void Awake()
	{
		_timed = time > 0f;
	}

	void Update()
	{
		if (!_timed || _ended)
			return;

		time = Mathf.Max(0f, time - Time.deltaTime);
		if (time <= 0f)
		{
			_ended = true;
			if (OnFailFromTimer != null)
				OnFailFromTimer();
		}
	}

	/// <summary>
	/// Ends the objective with its result; an objective that has ended stays so.
	/// </summary>
	public void Completed(bool result)
	{
		if (_ended)
			return;

		_ended = true;
		if (OnEndBaseQuest != null)
			OnEndBaseQuest(result);
	}

	/// <summary>
	/// Takes seconds off the time left, as a penalty.
	/// </summary>
	public void DecreasedTime(float seconds)
	{
		time = Mathf.Max(0f, time - seconds);
	}
}
