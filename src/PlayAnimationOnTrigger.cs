/*
 * Plays the attached Animation each time a collider tagged Player enters this object's trigger,
 * using the component cached in Awake.
 */
using UnityEngine;

[RequireComponent(typeof(Animation))]
public class PlayAnimationOnTrigger : MonoBehaviour
{
    private bool isTriggered;
    private Animation animation;

    private void Awake()
    {
        animation = GetComponent<Animation>();
    }

    private void OnTriggerEnter(Collider col)
    {
        if (col.gameObject.CompareTag("Player"))
        {
            isTriggered = true;
            animation.Play();
        }
    }
}
