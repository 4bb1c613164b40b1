/*
 * Plays the given cutscene when the item starts and reports success to the quest chain when that
 * cutscene finishes; without a prefab it only logs a message.
 */
using UnityEngine;

public class EQI_CutscenePlayer : EventQuestItem
{
    [SerializeField]
    public CinemaDirector.Cutscene _cutscenePrefab;

    void Start()
    {
        if (_cutscenePrefab != null)
        {
            CutsceneController.Instance.PlayCutscene(_cutscenePrefab);
            // Subscribes to the cutscene the controller reports as current right after
            // PlayCutscene.
            CutsceneController.Instance.CurrentCutscene.CutsceneFinished += CutsceneEndind;
        }
        else
            Debug.Log("Cutscene Prefab not found!");
    }

    void CutsceneEndind(object sender, CinemaDirector.CutsceneEventArgs e)
    {        
        OnEnd(true);
    }
}
