/*
 * Component holding an inspector-set array of RectTransform panels, empty by default.
 */
using UnityEngine;

public class CustomPanelAdder : MonoBehaviour
{
    [SerializeField]
    private RectTransform[] customPanels = new RectTransform[0];
}
