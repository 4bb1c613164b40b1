/*
 * Logs the object's name and its root's name whenever this component is enabled or disabled.
 */
using UnityEngine;

public class DebugViewDisable : MonoBehaviour {
    private void OnEnable()
    {
        print("DebugViewDisable ON "+this.gameObject.name+" root"+transform.root.gameObject.name);
    }
    private void OnDisable()
    {
        print("DebugViewDisable OFF " + this.gameObject.name + " root" + transform.root.gameObject.name);
    }

}
