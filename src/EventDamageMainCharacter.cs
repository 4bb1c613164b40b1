/*
 * Relays NPCEventMaster damage reports to OnDamage, but only when the damaged CharLife's object is
 * tagged Player. OnDisable checks that the master still exists before unsubscribing, since it may
 * already be gone at teardown.
 */
using System;
using UnityEngine;
using UnityEngine.Events;

public class EventDamageMainCharacter : MonoBehaviour
{
    [Serializable]
    public class EventSimpleOnDamage : UnityEvent
    {
    }

    public EventSimpleOnDamage OnDamage = new EventSimpleOnDamage();

    [SerializeField]
    private const string tagPlayer = "Player";

    private void OnEnable()
    {
        NPCEventMaster.Instance.OnNPCDamaged +=OnNPCDamaged;
    }

    private void OnDisable()
    {
        if (NPCEventMaster.Instance)
        {
            NPCEventMaster.Instance.OnNPCDamaged -= OnNPCDamaged;
        }
    }

    private void OnNPCDamaged(CharLife charLife, GameObject source, float damage)
    {
        if (charLife.gameObject.CompareTag(tagPlayer))
        {
            OnDamage.Invoke();
        }
    }
}
