/*
 * Knocks over characters that the boss body hits while the boss is running toward the player. The
 * running state comes from AICharacterBoss, which sets it only inside its approach loop, so
 * contact while standing, attacking or in the timed forward run does nothing.
 */
using UnityEngine;
using UnityEngine.AI;

using UnityStandardAssets.Characters.ThirdPerson;

/// <summary>
/// BossPushes - обработчик коллизий boss с целями Player или NPC. 
/// </summary>
public class BossPushes : MonoBehaviour
{
    AICharacterBoss _aiCharacterBoss;
    GTAThirdPersonCharacter _gtaThirdPersonCharacter;
    CharLife _selfCharLife;

    void Awake()
    {
        _aiCharacterBoss = GetComponent<AICharacterBoss>();
        _gtaThirdPersonCharacter = GetComponent<GTAThirdPersonCharacter>();
        _selfCharLife = GetComponent<CharLife>();
    }

    public bool IsRunning()
    {
        return _aiCharacterBoss.IsRunning();
    }

    void OnCollisionEnter(Collision collision)
    {
        if (!IsRunning())
        {
            return;
        }

        // The CharLife on the collider's root is used, so a hit on any child collider counts for
        // the whole character, and comparing against the boss's own CharLife skips self-contact.
        CharLife charLife = collision.transform.root.GetComponent<CharLife>();
        if (charLife && charLife != _selfCharLife)
        {
            GTAThirdPersonCharacter _targetGTATPC = charLife.GetComponent<GTAThirdPersonCharacter>();

            // A target in a super attack is never knocked down; otherwise a standing target is
            // made non-standable.
            if (!_targetGTATPC.IsSuperAttake)
            {
                if (_targetGTATPC.GetIsStandable())
                {
                    _targetGTATPC.SetIsStandable(false);
                }
            }
        }
    }
}
