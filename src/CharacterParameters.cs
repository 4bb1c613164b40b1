/*
 * Stores the player's Strength, Agility and Stamina levels in PlayerPrefs, clamped to 0..5, and
 * raises a static event after each write so listeners such as CheckPlayerParameters can reapply
 * them. Each level reads as 0 when nothing is saved.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class CharacterParameters : MonoBehaviour {
    public static event Action UpdateStrength;
    public static event Action UpdateAgility;
    public static event Action UpdateStamina;

    private static float maxSpeedWithoutAgility = 15f;
    private static float maxSpeedWithAgility = 20f;
    /// <summary>
    /// Switches from 15 to 20 once Agility reaches 5, the highest value the setter allows.
    /// </summary>
    public static float CurrentMaxSpeed {
        get {
            float maxSpeed = 0;
            if (CharacterParameters.Agility >= 5) {
                maxSpeed = CharacterParameters.maxSpeedWithAgility;
            } else {
                maxSpeed = CharacterParameters.maxSpeedWithoutAgility;
            }

            return maxSpeed;
        }
    }

    public static int Strength {
        get {
            return PlayerPrefs.GetInt("Player_Strength", 0);
        }
        // The event fires even when the clamped value equals the stored one, e.g. setting 7 when 5
        // is already saved.
        set {
            PlayerPrefs.SetInt("Player_Strength", Mathf.Clamp(value, 0, 5));

            if (UpdateStrength != null) UpdateStrength();
        }
    }

    public static int Agility {
        get {
            return PlayerPrefs.GetInt("Player_Agility", 0);
        }
        set {
            PlayerPrefs.SetInt("Player_Agility", Mathf.Clamp(value, 0, 5));

            if (UpdateAgility != null) UpdateAgility();
        }
    }

    public static int Stamina {
        get {
            return PlayerPrefs.GetInt("Player_Stamina", 0);
        }
        set {
            PlayerPrefs.SetInt("Player_Stamina", Mathf.Clamp(value, 0, 5));

            if (UpdateStamina != null) UpdateStamina();
        }
    }
}
