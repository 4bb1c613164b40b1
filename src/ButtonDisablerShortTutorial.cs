/*
 * Declares a Unity component that has no fields, methods or behavior of its own.
 */
using UnityEngine;
using UnityEngine.UI;

public class ButtonDisablerShortTutorial : MonoBehaviour {

}
