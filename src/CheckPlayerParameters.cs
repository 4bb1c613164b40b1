/*
 * Applies the saved character levels to the player's movement and damage components. Start
 * subscribes to the CharacterParameters events and applies every level once; OnDestroy
 * unsubscribes. Awake fetches the components first, so the handlers can use them from the first
 * call.
 */
using UnityEngine;
using UnityStandardAssets.Characters.ThirdPerson;

public class CheckPlayerParameters : MonoBehaviour {
    private GTAThirdPersonCharacter _playerTPC;
    private CharLife _playerCharLife;

    void Awake() {
        _playerTPC = GetComponent<GTAThirdPersonCharacter>();
        _playerCharLife = GetComponent<CharLife>();
    }

    void Start () {
        CharacterParameters.UpdateAgility += CharacterParametersOnUpdateAgility;
        CharacterParameters.UpdateStamina += CharacterParametersOnUpdateStamina;
        CharacterParameters.UpdateStrength += CharacterParametersOnUpdateStrength;

        RestorePlayerParameters();
    }

    void OnDestroy() {
        CharacterParameters.UpdateAgility -= CharacterParametersOnUpdateAgility;
        CharacterParameters.UpdateStamina -= CharacterParametersOnUpdateStamina;
        CharacterParameters.UpdateStrength -= CharacterParametersOnUpdateStrength;
    }

    void RestorePlayerParameters() {
        CharacterParametersOnUpdateStamina();
        CharacterParametersOnUpdateAgility();
        CharacterParametersOnUpdateStrength();
    }

    void CharacterParametersOnUpdateStrength() {}

    void CharacterParametersOnUpdateStamina() {
        // Each stamina level takes 10% off the damage taken, e.g. level 5 gives 0.5.
        _playerCharLife._damageMultiplier = 1 - 0.1f * CharacterParameters.Stamina;
    }

    void CharacterParametersOnUpdateAgility() {
        // Each Agility level adds 10% move speed, e.g. level 3 gives 1.3. The fly speed is raised
        // only at level 5 and is not lowered again here.
        _playerTPC.m_MoveSpeedMultiplier = 1 + 0.1f * CharacterParameters.Agility;
        if (CharacterParameters.Agility >= 5) {
            _playerTPC.m_FlySpeed = 24;
        }
    }
}
