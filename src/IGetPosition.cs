/*
 * Lets a registry entry give the position of its object.
 */
using UnityEngine;

public interface IGetPosition
{
	Vector3 GetPosition();
}
