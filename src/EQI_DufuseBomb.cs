/*
 * Ends the quest item with success as soon as a collider tagged Player enters this object's
 * trigger.
 */
using UnityEngine;

public class EQI_DufuseBomb : EventQuestItem
{
    [SerializeField]
    private GameObject _explosionPrefab;
    private float _bombTimerCurrent;
    [SerializeField]
    private float _bombTimerMax = 120f;

    void Start()
    {
        _bombTimerCurrent = _bombTimerMax;
    }

    void OnTriggerEnter(Collider other)
    {
        if (other.tag == "Player")
        {
            OnEnd(true);
        }
    }

    /// <summary>
    /// Hides the base method and forwards to it, which raises OnEndItem for the owning chain.
    /// </summary>
    protected void OnEnd(bool result)
    {
        base.OnEnd(result);
    }
}
