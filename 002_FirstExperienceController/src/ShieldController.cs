using UnityEngine;

/// <summary>
/// The hero's shield, a child object that the character hides while flying.
/// </summary>
public class ShieldController : MonoBehaviour
{
}
