using UnityEngine;

/// <summary>
/// Marks the knife a character holds in hand.
/// </summary>
public class Knife : MonoBehaviour
{
}
