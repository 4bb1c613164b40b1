/*
 * Lets a registry entry give its object's rotation as a quaternion.
 */
using UnityEngine;

public interface IGetRotation
{
	Quaternion GetRotation();
}
