/*
 * Flips the UI between the map window panel and the universal panel every `timer` seconds of real
 * time, sending each choice through PlayerState to GTAUIManager.
 */
using UnityEngine;

public class GameObjectDisableEnableTestRemoveIfFindThis : MonoBehaviour {
    [SerializeField]
    float timer = 0.1f;
    float currentTimer = 0;
    bool enable = true;
    void Update() {
        UIManagebleElement mini = GTAUIManager.Instance.UIElementToUIManagebleElement(UIElement.MiniMapImage);
        if (mini != null) {
            // The minimap is hidden at the start of every frame, so showing it again below lasts
            // only until the next Update.
            mini.gameObject.SetActive(false);
        }
        // Unscaled time keeps the toggling going even when Time.timeScale is zero.
        currentTimer += Time.unscaledDeltaTime;
        if (currentTimer > timer) {
            // Subtracting keeps the leftover time: with timer 0.1 and 0.13 accumulated, 0.03
            // carries into the next period.
            currentTimer -= timer;
            if (enable) {
                PlayerState.Instance.NeededUIPanel = UIPanelState.mapWindow;
                PlayerState.Instance.UpdateNeededPanel();
                // The panel is read back after UpdateNeededPanel, so GTAUIManager gets whatever
                // value that call leaves.
                UIPanelState state = PlayerState.Instance.NeededUIPanel;
                GTAUIManager.Instance.UIType = state;
            } else {
                PlayerState.Instance.NeededUIPanel = UIPanelState.universal;
                PlayerState.Instance.UpdateNeededPanel();
                UIPanelState state = PlayerState.Instance.NeededUIPanel;
                GTAUIManager.Instance.UIType = state;
                if (mini != null) {
                    mini.gameObject.SetActive(true);
                }
            }
            enable = !enable;
        }
    }
}
