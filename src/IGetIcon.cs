/*
 * Lets a registry entry give a sprite to show for its object.
 */
using UnityEngine;

public interface IGetIcon
{
	Sprite GetIcon();
}
