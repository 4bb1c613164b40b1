/*
 * Forwards the Button's click with this object's transform, so one listener can tell which button
 * fired; OnDestroy clears every onClick listener on that Button.
 */
using System;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class ButtonSender : MonoBehaviour
{
    [Serializable]
    public class EventSender : UnityEvent<Transform>
    {
    }

    public EventSender onCLick = new EventSender();

    private void Start()
    {
        GetComponent<Button>().onClick.AddListener(() => { onCLick.Invoke(transform); });
    }

    private void OnDestroy()
    {
        GetComponent<Button>().onClick.RemoveAllListeners();
    }
}
