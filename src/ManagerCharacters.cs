/*
 * Spawns the prefab registered for a character type at a given position with identity rotation.
 */
using System;
using UnityEngine;

public class ManagerCharacters : MonoBehaviour
{
    [Serializable]
    public class DataCharacter
    {
        public CharacterType characterType;
        public GameObject spawnPoint;
    }

    [SerializeField]
    private DataCharacter[] _characters;

    public Transform Spawn(CharacterType characterType, Vector3 position)
    {
        // The first entry matching the type wins, so later duplicates are ignored; an unregistered
        // type returns null.
        foreach (var item in _characters)
        {
            if (item.characterType == characterType)
            {
                var go =Instantiate(item.spawnPoint, position, Quaternion.identity);
                return go.transform;
            }
        }

        return null;
    }
}
