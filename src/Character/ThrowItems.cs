/*
 * Gives the object a random starting weapon when asked, then waits for its own death to drop an
 * aid kit and the weapons left in its Inventory. Start reads _throwWeapons once to arm the NPC
 * through Inventory and the third-person character. OnEnable subscribes to the NPC death event
 * when the hub exists, and Update retries until it does. OnNPCDied filters for this object's
 * CharLife and hands each weapon id to SpawnWeapon, which maps it to a Resources prefab name.
 */
using UnityEngine;

namespace Character
{
    /// <summary>
    /// Script para configurar el lanzamiento de items especiales al
    /// </summary>
    public class ThrowItems : MonoBehaviour
    {
        [SerializeField]
        private bool _throwUP;
        [SerializeField]
        private bool _throwAID;
        /// <summary>
        /// Read twice: at Start to hand out a starting weapon, and at death to decide whether the
        /// inventory is dropped.
        /// </summary>
        [SerializeField]
        private bool _throwWeapons; //Todos los armas
        private NPCEventListener _NPCEventListener;
        
        /// <summary>
        /// These setters let spawning code choose drops; ThrowWeapons must be set before Start for
        /// the starting weapon, while a later change still affects what is dropped at death.
        /// </summary>
        public bool ThrowUP { get { return _throwUP; } set { _throwUP = value; } }
        public bool ThrowAID { get { return _throwAID; } set { _throwAID = value; } }
        public bool ThrowWeapons { get { return _throwWeapons; } set { _throwWeapons = value; } }

        /// <summary>
        /// With _throwWeapons the NPC starts holding one random weapon; Random.Range with ints
        /// excludes 6, so cases 1 to 5 all occur.
        /// </summary>
        void Start() {
            if (_throwWeapons) {
                var inventory = GetComponent<CharInventory>();
                var randomWeapon = Random.Range(1, 6);
                // Without CharInventory the Inventory component is used; both branches still call
                // Inventory for GiveWeapon, so it must exist.
                if (inventory == null)
                {
                    var invNPC= GetComponent<Inventory>();
                    // Each case runs in the same order: AddWeapon registers the id, GiveWeapon
                    // fetches that weapon from Inventory, and SetCurrentWeapon puts it in the
                    // character's hand. For example, a roll of 3 adds baseBallRed and equips the
                    // red bat.
                    switch (randomWeapon) {
                        case 1:
                            invNPC.AddWeapon(WeaponID.knife);
                        var knife = GetComponent<Inventory>().GiveWeapon(WeaponID.knife);
                            GetComponent<UnityStandardAssets.Characters.ThirdPerson.GTAThirdPersonCharacter>().SetCurrentWeapon(knife);
                        break;
                        case 2:
                        invNPC.AddWeapon(WeaponID.armature);
                        var armature = GetComponent<Inventory>().GiveWeapon(WeaponID.armature);
                        GetComponent<UnityStandardAssets.Characters.ThirdPerson.GTAThirdPersonCharacter>().SetCurrentWeapon(armature);
                            break;
                        case 3:
                        invNPC.AddWeapon(WeaponID.baseBallRed);
                        var redBat = GetComponent<Inventory>().GiveWeapon(WeaponID.baseBallRed);
                        GetComponent<UnityStandardAssets.Characters.ThirdPerson.GTAThirdPersonCharacter>().SetCurrentWeapon(redBat);
                            break;
                        case 4:
                        invNPC.AddWeapon(WeaponID.baseBall_nelis);
                        var nelisBat = GetComponent<Inventory>().GiveWeapon(WeaponID.baseBall_nelis);
                        GetComponent<UnityStandardAssets.Characters.ThirdPerson.GTAThirdPersonCharacter>().SetCurrentWeapon(nelisBat);
                            break;
                        case 5:
                        invNPC.AddWeapon(WeaponID.trumpet);
                        var trumpet = GetComponent<Inventory>().GiveWeapon(WeaponID.trumpet);
                        GetComponent<UnityStandardAssets.Characters.ThirdPerson.GTAThirdPersonCharacter>().SetCurrentWeapon(trumpet);
                            break;
                    }
                }
                else
                {
                    // Only the registering inventory differs from the branch above; the death drop
                    // reads Inventory.GetWeapons, so what is dropped depends on the Inventory
                    // component in both branches.
                    switch (randomWeapon)
                    {
                        case 1:
                            inventory.AddWeapon(WeaponID.knife);
                            var knife = GetComponent<Inventory>().GiveWeapon(WeaponID.knife);
                            GetComponent<UnityStandardAssets.Characters.ThirdPerson.GTAThirdPersonCharacter>().SetCurrentWeapon(knife);
                            break;
                        case 2:
                            inventory.AddWeapon(WeaponID.armature);
                            var armature = GetComponent<Inventory>().GiveWeapon(WeaponID.armature);
                            GetComponent<UnityStandardAssets.Characters.ThirdPerson.GTAThirdPersonCharacter>().SetCurrentWeapon(armature);
                            break;
                        case 3:
                            inventory.AddWeapon(WeaponID.baseBallRed);
                            var redBat = GetComponent<Inventory>().GiveWeapon(WeaponID.baseBallRed);
                            GetComponent<UnityStandardAssets.Characters.ThirdPerson.GTAThirdPersonCharacter>().SetCurrentWeapon(redBat);
                            break;
                        case 4:
                            inventory.AddWeapon(WeaponID.baseBall_nelis);
                            var nelisBat = GetComponent<Inventory>().GiveWeapon(WeaponID.baseBall_nelis);
                            GetComponent<UnityStandardAssets.Characters.ThirdPerson.GTAThirdPersonCharacter>().SetCurrentWeapon(nelisBat);
                            break;
                        case 5:
                            inventory.AddWeapon(WeaponID.trumpet);
                            var trumpet = GetComponent<Inventory>().GiveWeapon(WeaponID.trumpet);
                            GetComponent<UnityStandardAssets.Characters.ThirdPerson.GTAThirdPersonCharacter>().SetCurrentWeapon(trumpet);
                            break;
                    }
                }
            }
        }

        private void OnEnable()
        {
            // When the hub is not there yet, subscribe stays false and Update subscribes once the
            // hub appears.
            if (NPCEventMaster.Instance != null)
            {
                // subscribe is the field declared below; Update retries the subscription while the
                // event hub is missing.
                subscribe = true;
                NPCEventMaster.Instance.OnNPCDied += OnNPCDied;
            }
        }
        void OnDisable()
        {
            if (NPCEventMaster.Instance)
            {
                // Removing the handler stops a disabled object from reacting to deaths.
                NPCEventMaster.Instance.OnNPCDied -= OnNPCDied;
            }

        }

        bool subscribe;
        private void Update()
        {
            // Once subscribe is true this check is skipped, so the handler is not added a second
            // time.
            if (!subscribe && NPCEventMaster.Instance != null)
            {
                subscribe = true;
                NPCEventMaster.Instance.OnNPCDied += OnNPCDied;
            }
        }

        void OnNPCDied(GameObject damageSource, CharLife npcDead)
        {             
            // The hub sends every death to every listener, so only this object's own death drops
            // items.
            if (GetComponent<CharLife>() == npcDead) { 
                // The aid kit and weapon drops are independent, so one death can produce both.
                if (_throwAID)
                {
                   // Vector3 is a struct, so raising position.y changes only this copy, not the
                   // object's transform.
                   var position = transform.position;
                    // The aid kit spawns no lower than 0.6 so it is not created below the floor.
                    if (position.y <= 0.6f){
                        // For example, a death at y 0.2 spawns the kit at y 0.6, while a death at
                        // y 1.5 keeps 1.5.
                        position.y = 0.6f;
                    }
                    // Quaternion.Euler of zero is the identity rotation, so the kit is not rotated
                    // with the NPC.
                    Character.Consumables.AidKit.ThrowAid(position,Quaternion.Euler(Vector3.zero));
                }
                if (_throwWeapons)
                {
                    var inventory = GetComponent<Inventory>();
                    // Drops every weapon left in the inventory, not only the one given at Start.
                    var weapons = inventory.GetWeapons();
                    // A null list drops nothing; an empty list also drops nothing because the loop
                    // does not run.
                    if (weapons != null)
                    {
                        foreach (var item in weapons) {
                            // One prefab is spawned per list entry, so an id listed twice drops
                            // two copies.
                            SpawnWeapon(item);
                        }
                    }
                }
            }
        }
        void SpawnWeapon(WeaponID weaponID)
        {
            // Starting from the empty string marks an id that has no case below.
            var weaponName = string.Empty;
            // Only five ids are mapped; for example baseBallRed loads the prefab named
            // BaseBallBat.
            switch (weaponID)
            {
                case WeaponID.armature:
                    weaponName = "armature";
                    break;
                case WeaponID.baseBallRed:
                    weaponName = "BaseBallBat";
                    break;
                case WeaponID.baseBall_nelis:
                    weaponName = "BaseBallBat_nelis";
                    break;
                case WeaponID.trumpet:
                    weaponName = "trumpet";
                    break;
                case WeaponID.knife:
                    weaponName = "Knife";
                    break;
            }
            // Ids with no prefab name are skipped; names must match prefabs under a Resources
            // folder.
            if (weaponName != string.Empty)
            {
                var weaponPrefad = Resources.Load(weaponName);
                // The drop is created at the NPC's position and rotation with no parent, so it
                // stays in place after the NPC is removed.
                Instantiate(weaponPrefad,transform.position,transform.rotation);
                // After a drop any Knife under this object is hidden so the weapon does not show
                // both in hand and on the ground.
                var knife = GetComponentInChildren<Knife>();
                // A Unity object converts to false when it is missing or destroyed, so the hide is
                // skipped when no Knife child exists.
                if (knife)
                {
                    knife.gameObject.SetActive(false);
                }
            }
        }
    }
}
