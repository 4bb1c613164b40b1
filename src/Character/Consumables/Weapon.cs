/*
 * Pickup that reacts when a collider whose root object is tagged Player enters its trigger: it
 * turns off its own capsule collider, plays the pickup sound and spawns a particle effect that is
 * destroyed after one second. It then adds the weapon id to the root's Inventory, equips the
 * weapon returned by GiveWeapon through the root's character controller, and destroys itself.
 */
using UnityEngine;

namespace Character.Consumables
{
    public class Weapon : MonoBehaviour
    {
        [SerializeField] WeaponID _weaponid;

        [SerializeField] private GameObject _prefabParticles = null;

        [SerializeField] private AudioClip _pickUpSound = null;

        void OnTriggerEnter(Collider other)
        {
            if (other.transform.root.CompareTag("Player"))
            {
                // Destroy at the end only takes effect after the current frame, so the collider is
                // switched off here to keep the pickup out of trigger checks until then.
                GetComponent<CapsuleCollider>().enabled = false;

                if (_pickUpSound)
                {
                    SoundPlayer.Instance.Play(_pickUpSound);
                }

                if (_prefabParticles != null)
                {
                    var go = Instantiate(_prefabParticles, transform.position, transform.rotation);
                    Destroy(go, 1f);
                }

                Inventory inventory = other.transform.root.GetComponent<Inventory>();

                UnityStandardAssets.Characters.ThirdPerson.GTAThirdPersonCharacter charController = other.transform.root.GetComponent<UnityStandardAssets.Characters.ThirdPerson.GTAThirdPersonCharacter>();

                inventory.AddWeapon(_weaponid);
                // global:: selects the top-level Weapon type, not this pickup class of the same
                // name.
                global::Weapon weapon = inventory.GiveWeapon(_weaponid);

                charController.SetCurrentWeapon(weapon);

                Destroy(gameObject);
            }
        }
    }
}
