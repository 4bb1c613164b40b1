/*
 * Activates a list of scene objects when the activation quest number is reported and deactivates
 * them at the deactivation number. A value of -1 turns either trigger off, and the objects are
 * destroyed along with this component.
 */
using System.Collections.Generic;
using UnityEngine;

public class StoryQuestEpisodeStepActivator : MonoBehaviour {

  [SerializeField]
  protected int _numberQuestForActivation = 0;

  [SerializeField]
  protected int _numberQuestForDisactivation = 1;
  
  [SerializeField]
  private List<GameObject> _gameObjects;
  
  void Start () {

  }

  public void CheckObjectStatus(int questNumber)
  {
    if (questNumber == _numberQuestForActivation && _numberQuestForActivation!=-1) {
      foreach (GameObject go in _gameObjects) {
        go.SetActive (true);
      }
    }

    // This check runs after the activation one, so if both numbers match the same quest, the
    // objects end up inactive.
    if (questNumber == _numberQuestForDisactivation && _numberQuestForDisactivation!=-1) {
      foreach (GameObject go in _gameObjects) {
        go.SetActive (false);
      }
    }
  }

  void OnDestroy()
  {
    foreach (GameObject go in _gameObjects) {
       if(go!=null) Destroy (go);
    }
  }
}
