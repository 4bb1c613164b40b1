/*
 * Turns the mesh renderer on and off each frame to follow the parent car controller's
 * engineRunning flag, and disables itself when either component is missing.
 */
using UnityEngine;

public class HeadLights : MonoBehaviour {
    private MeshRenderer _meshRenderer;
    private RCC_CarControllerV3 _carController;

    private void Awake() {
        _meshRenderer = GetComponent<MeshRenderer>();
        _carController = GetComponentInParent<RCC_CarControllerV3>();
    }

    void Start() {
        if (!_meshRenderer || !_carController) {
            enabled = false;
        }
    }

    void Update() {
        // Unity objects test false once destroyed, so this also covers components removed after
        // Start.
        if (!_meshRenderer || !_carController) {
            return;
        }

        _meshRenderer.enabled = _carController.engineRunning;
    }
}
