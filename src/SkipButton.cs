/*
 * Exposes an OnSkipClicked handler for a button event; its body does nothing.
 */
using UnityEngine;

public class SkipButton : MonoBehaviour
{
    public void OnSkipClicked()
    {
        
    }
}
