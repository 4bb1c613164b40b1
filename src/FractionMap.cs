using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// How each fraction feels about the others: a negative fear makes its members run from the other
/// fraction, a positive one makes them stand up to it; respect decides whose side they take.
/// </summary>
public class FractionMap : MonoBehaviour
{
	[Serializable]
	public class Relation
	{
		public CharacterFraction from;
		public CharacterFraction to;
		public float fear;
		public float respect;
	}

	public static FractionMap Instance;

	[SerializeField] private List<Relation> _relations = new List<Relation>();

	void Awake()
	{
		Instance = this;
	}

	/// <summary>
	/// The relation of the fraction from to the fraction to; neutral (no fear, no respect) when the
	/// map holds none.
	/// </summary>
	public Relation GetRelation(CharacterFraction from, CharacterFraction to)
	{
		foreach (Relation relation in _relations)
		{
			if (relation.from == from && relation.to == to)
			{
				return relation;
			}
		}
		return new Relation { from = from, to = to };
	}
}
