/*
 * True when an object tagged Player exists and its GTAThirdPersonCharacter is in a FlyState, and
 * false when no such object is found. The tag search runs on every check.
 */
using UnityEngine;

using UnityStandardAssets.Characters.ThirdPerson;

public class PlayerIsFlyingCondition : MethodCondition
{
	protected override bool CheckCondition()
	{
		bool result = false;

		GameObject playerGO = GameObject.FindGameObjectWithTag("Player");
		GTAThirdPersonCharacter playerCharacter = null;

		if(playerGO == null)
		{
			result = false;
		} 
		else
		{
			playerCharacter = playerGO.GetComponent<GTAThirdPersonCharacter>();

			if(playerCharacter.TPCState is FlyState) 
		    {
				result = true;
			}
		}

		return result;
	}
}
