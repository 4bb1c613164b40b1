/*
 * Returns the M_IsGrounded flag of the GTAThirdPersonCharacter on the object tagged Player,
 * searched on every check. It returns false when no such object exists.
 */
using UnityEngine;
using UnityStandardAssets.Characters.ThirdPerson;

public class PlayerIsGroundedCondition : MethodCondition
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
			result = playerCharacter.M_IsGrounded;
		}
		
		return result;
	}
}
