using UnityEngine;

/// <summary>
/// Marks an object that ranged weapons aim at by themselves.
/// </summary>
public class TargetableObject : MonoBehaviour
{
}
