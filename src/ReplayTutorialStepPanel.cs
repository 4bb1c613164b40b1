/*
 * Modal message window that pauses the app while it exists. ShowReplayStepPanel instantiates it at
 * the scene root with localized texts. Start records the current AppInfo pause flag and forces
 * pause on, and OnDestroy restores the recorded value when OK destroys the window.
 */
using UnityEngine;
using UnityEngine.UI;

public class ReplayTutorialStepPanel : MonoBehaviour
{
    private const string replayPanelName = "ReplayTutorialStepPanel";

    [SerializeField]
    private Text headText;

    [SerializeField]
    private Text mainText;

    [SerializeField]
    private Text okButtonText;

    [SerializeField]
    private Button okButton;

    private bool pauseState;

    public static void ShowReplayStepPanel(string headText, string mainText, string okButtonText, UnityEngine.Events.UnityAction callOnOk = null)
    {
        ReplayTutorialStepPanel prefab = Resources.Load<ReplayTutorialStepPanel>(replayPanelName);
        ReplayTutorialStepPanel retObject = Instantiate<ReplayTutorialStepPanel>(prefab, null);

        retObject.headText.text = XLocalization.Get(headText);
        retObject.mainText.text = XLocalization.Get(mainText);
        retObject.okButtonText.text = XLocalization.Get(okButtonText);

        // The self-destroy listener is added first. Destroy is deferred to the end of the frame,
        // so callOnOk still runs afterward.
        retObject.okButton.onClick.AddListener(retObject.OnOkClick);

        if (callOnOk != null)
        {
            retObject.okButton.onClick.AddListener(callOnOk);
        }
    }

    private void OnOkClick()
    {
        Destroy(gameObject);
    }

    private void Start()
    {
        pauseState = AppInfo.Instance.Pause;
        AppInfo.Instance.Pause = true;
    }

    private void OnDestroy()
    {
        AppInfo.Instance.Pause = pauseState;
    }
}
