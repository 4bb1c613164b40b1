/*
 * Holds one comic page's message keys and a cursor over them.
 */
using UnityEngine;

public class ComixStep : MonoBehaviour
{
	public string[] comixMessages = new string[0];

	private int currentSubstepIndex;

	public string CurrentMessage => comixMessages[currentSubstepIndex];

	/// <summary>
	/// With three messages this is true at indices 0 and 1.
	/// </summary>
	public bool HaveMessagesLeft => currentSubstepIndex < comixMessages.Length - 1;

	public string NextMessage()
	{
		currentSubstepIndex++;
		return comixMessages[currentSubstepIndex];
	}
}
