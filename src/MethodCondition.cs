using UnityEngine;

/// <summary>
/// A condition that is always true unless overridden; reverseCondition inverts the result.
/// </summary>
public class MethodCondition : MonoBehaviour {

	[SerializeField]
	bool reverseCondition = false;

	public bool Condition()
	{	
		if(reverseCondition)
		{
			return !CheckCondition();
		}

		return CheckCondition();
	}

	/// <summary>
	/// Result of checking the condition
	/// </summary>
	/// <returns><c>true</c> if condition is done, <c>false</c> otherwise.</returns>
	protected virtual bool CheckCondition()
	{
		return true;
	}
}
