/*
 * Destroys the inspector-assigned object once, when this component starts.
 */
using UnityEngine;

public class DestroyGameObjectEffect : MonoBehaviour
{
	[SerializeField]
	private GameObject objectToDestroy;

	private void Start()
	{
		Destroy(objectToDestroy);
	}
}
