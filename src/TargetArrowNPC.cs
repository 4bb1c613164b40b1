using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Marks an NPC as a target; the scene's JoinArrow of its colour stands over the first live target.
/// </summary>
public class TargetArrowNPC : MonoBehaviour
{
	private static readonly List<TargetArrowNPC> _targets = new List<TargetArrowNPC>();

	public JoinArrow.ColorArrow type;

	private CharLife _life;

	void OnEnable()
	{
		_life = GetComponent<CharLife>();
		_targets.Add(this);
	}

	void OnDisable()
	{
		_targets.Remove(this);
	}

	/// <summary>
	/// The first marked target of this colour that is still alive, in the order they were marked;
	/// null when there is none.
	/// </summary>
	public static TargetArrowNPC First(JoinArrow.ColorArrow type)
	{
		return _targets.Find(t => t.type == type && (t._life == null || t._life.currentHealth > 0f));
	}
}
