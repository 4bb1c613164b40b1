/*
 * Listens for one named cutscene event and, when it fires, sets the shared progress override to
 * the configured episode and quest, which updates every progress-driven object.
 */
using UnityEngine;

public class AdapterActivatorObjectAndCutsceneController : MonoBehaviour
{
    [SerializeField]
    string _cutsceneEventKey = "SwitchCity";
    [SerializeField]
    int _episodeAnalog = 4;
    [SerializeField]
    int _questAnalog = 1;

    void Start()
    {
        CutsceneController.Instance.OnCustomEvent += OnEvent;
    }

    void OnEvent(string key)
    {
        if (_cutsceneEventKey == key)
        {
            ActivateObjectByEventQuestSystemProgress.SetCurrentGameProgress(_episodeAnalog, _questAnalog);
        }
    }
}
