/*
 * Holds one story quest's name, its two descriptions and its target images, and registers itself
 * with StoryQuestUI as the current quest info. PrepareInfo overwrites the texts. For a quest given
 * by the senpai, it hides the quest button for a timeout, then opens the quest panel and passes
 * the close callback on; for any other quest it invokes the callback at once.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class StoryQuestInfo : MonoBehaviour {

  [SerializeField]
  private Image[] _baseTargetsImages;

  [SerializeField]
  private string _baseName = "baseName";

  [SerializeField]
  private string _baseDescription = "baseDescription";

  [SerializeField]
  private string _baseDescriptionFromSenpai = "baseDescriptionFromSenpai";

  public string BaseName {
    get {
      return _baseName;
    }
  }

  public string BaseDescription {
    get {
      return _baseDescription;
    }
  }

  public string BaseDescriptionFromSenpai {
    get {
      return _baseDescriptionFromSenpai;
    }
  }

  public Image[] BaseTargetsImages
  {
    get {
      return _baseTargetsImages;
    }
  }

  public void PrepareInfo(string name,
                          string description,
                          string descritionFromSenpai,
                          bool questFromSenpai,
                          Sprite senpaiAvatar,
                          Action callBackOnCloseInfoPanel = null,
                          float timeoutQuest = 0.1f)
  {
    // This must be set before the panel opens, because ShowStoryQuestPanel reads its texts from
    // the current info.
    StoryQuestUI.Instance.CurrenQuestInfo = this;
    _baseName = name;
    _baseDescription = description;
    _baseDescriptionFromSenpai = descritionFromSenpai;
    if (questFromSenpai)
    {
      // In this branch the callback is not run here; the panel runs it when it closes.
      StartCoroutine(WaitForQuest(questFromSenpai, senpaiAvatar, callBackOnCloseInfoPanel, timeoutQuest));
      return;
    }

    if (callBackOnCloseInfoPanel != null)
      callBackOnCloseInfoPanel.Invoke();
  }

  private IEnumerator WaitForQuest(bool questFromSenpai, Sprite senpaiAvatar, Action callBackOnCloseInfoPanel, float timeoutQuest)
  {
    GTAUIManager.Instance.HideUIElement(UIElement.questButton);
    // The default wait is 0.1 seconds, and the quest button reappears only after the panel has
    // been instantiated.
    yield return new WaitForSeconds(timeoutQuest);
    StoryQuestUI.Instance.ShowStoryQuestPanel(questFromSenpai, senpaiAvatar, callBackOnCloseInfoPanel);
    GTAUIManager.Instance.ShowUIElement(UIElement.questButton);
  }
}
