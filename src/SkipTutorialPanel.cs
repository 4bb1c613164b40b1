/*
 * Skip-confirmation dialog created at the scene root from a Resources prefab. Each button first
 * destroys the dialog through its own handler and then calls the optional caller callback. A null
 * callback adds no listener, so that button only closes the dialog.
 */
using UnityEngine;
using UnityEngine.UI;

public class SkipTutorialPanel : MonoBehaviour
{
    private const string skipPanelName = "SkipTutorialPanel";

    [SerializeField]
    private Button skipButton;
    [SerializeField]
    private Button cancelButton;

    private bool pauseState;

    public static SkipTutorialPanel ShowSkipPanel(UnityEngine.Events.UnityAction callOnSkipAccepted, UnityEngine.Events.UnityAction callOnSkipCanceled)
    {
        SkipTutorialPanel prefab = Resources.Load<SkipTutorialPanel>(skipPanelName);
        SkipTutorialPanel retObject = Instantiate<SkipTutorialPanel>(prefab, null);

        // Destroy is deferred to the end of the frame, so the caller callbacks added next still
        // run.
        retObject.skipButton.onClick.AddListener(retObject.OnSkipAccepted);
        retObject.cancelButton.onClick.AddListener(retObject.OnSkipCanceled);

        if (callOnSkipAccepted != null)
        {
            retObject.skipButton.onClick.AddListener(callOnSkipAccepted);
        }

        if (callOnSkipCanceled != null)
        {
            retObject.cancelButton.onClick.AddListener(callOnSkipCanceled);
        }

        return retObject;
    }

    public void OnSkipCanceled()
    {
        Destroy(gameObject);
    }

    public void OnSkipAccepted()
    {
        Destroy(gameObject);
    }
}
