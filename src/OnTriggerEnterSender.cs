/*
 * Raises onEnter with the entering collider's transform when the collider's root passes every
 * filter: tagged Player if _isPlayer is set, standing rather than ragdolled if _isRagdollForbidden
 * is set, and a count-and-cooldown gate.
 */
using System;
using UnityEngine;
using UnityEngine.Events;

public class OnTriggerEnterSender : MonoBehaviour
{
    [Serializable]
    public class EventOnEnter : UnityEvent<Transform>
    {
    }

    [Serializable]
    public class EventOnExit : UnityEvent<Transform>
    {
    }

    [Serializable]
    public class EventOnStay : UnityEvent<Transform>
    {
    }

    public EventOnEnter onEnter = new EventOnEnter();
    [SerializeField]
    private bool _isPlayer = true;
    [SerializeField]
    private bool _isRagdollForbidden = true;
    [SerializeField]
    private float _timeNextEnter = 5f;
    [SerializeField]
    private float _countSender;
    private float _tempCountSender;
    private const string tagPlayer = "Player";
    private float _lastTime;

    private void OnEnable()
    {
        // Backdating by the cooldown lets the first entry after enabling pass at once; for
        // example, enabled at t=10 with a 5 s cooldown gives 5, and an entry at 10.1 passes
        // because 5.1 >= 5.
        _lastTime = Time.time - _timeNextEnter;
    }

    private void OnTriggerEnter(Collider other)
    {
        if(BaseAction(other)) onEnter.Invoke(other.transform);
    }
    
    private bool BaseAction(Collider other)
    {
            if (!enabled) return false;

            var tr = other.transform.root;

            if (_isPlayer && !tr.CompareTag(tagPlayer))
            {
                return false;
            }
            
            if (_isRagdollForbidden)
            {
                var comp = tr.GetComponent<UnityStandardAssets.Characters.ThirdPerson.GTAThirdPersonCharacter>();
                if (!comp || !comp.GetIsStandable())
                {
                    return false;
                }
            }

            // With _countSender at 0, no entry is ever reported. Otherwise an entry passes while
            // _tempCountSender is below _countSender and the cooldown has run, and only entries
            // that don't pass increase _tempCountSender.
            if (_countSender != 0)
            {
                if (_tempCountSender < _countSender)
                {
                    if (_lastTime == 0 || Time.time - _lastTime >= _timeNextEnter)
                    {
                        _lastTime = Time.time;
                        return true;
                    }
                }
                _tempCountSender++;
            }
            return false;
    }
}
