using UnityEngine;

namespace Character.Consumables
{
	/// <summary>
	/// An aid kit on the ground (the AidKit prefab): the player who walks onto it is healed, and it
	/// is gone.
	/// </summary>
	public class AidKit : MonoBehaviour
	{
		[SerializeField] private float _health = 30f;

		/// <summary>
		/// Puts an aid kit at the position.
		/// </summary>
		public static void ThrowAid(Vector3 position, Quaternion rotation)
		{
			Instantiate(Resources.Load<GameObject>("AidKit"), position, rotation);
		}

		void OnTriggerEnter(Collider other)
		{
			CharLife life = other.transform.root.GetComponent<CharLife>();
			if (other.transform.root.CompareTag("Player") && life != null)
			{
				GetComponent<Collider>().enabled = false;
				life.currentHealth += _health;
				Destroy(gameObject);
			}
		}
	}
}
