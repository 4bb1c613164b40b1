/*
 * Singleton UI controller for story quests that manages the quest button label, a countdown timer,
 * an info panel and a victory panel. The info panel is instantiated from a prefab and filled from
 * the current StoryQuestInfo; it pauses the app until its close event destroys it and unpauses.
 * The victory panel works the same way and also runs a stored callback once when it closes. While
 * the timer is visible, it reads the current quest's remaining seconds every frame.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System;

public class StoryQuestUI : MonoBehaviour {

  private StoryQuestInfo _currenQuestInfo;
  [SerializeField]
  private StoryQuestDialogWindow _currenDialogWindow;

  [SerializeField]
  private StoryQuestDialogWindow _currenVictoryDialogWindow;
  private const string timerFormat = "{0} : {1}";
  private const string twoDigitsFormat = "00";
  /// <summary>
  /// The minute and second last shown, so the timer text is rebuilt only when one of them changes.
  /// </summary>
  private int _lastMinuts = 0;
  private int _lastSeconds = 0;
  [SerializeField]
  private StoryQuestDialogWindow _prefabPanel;

  [SerializeField]
  private StoryQuestDialogWindow _prefabVictoryPanel;

  [SerializeField]
  private Text _textDown;

  [SerializeField]
  private Text _textButtonQuest;
  
  [SerializeField]
  private Text _textTimer;

  public static StoryQuestUI Instance;

  public StoryQuestInfo CurrenQuestInfo {
    get {
      return _currenQuestInfo;
    }
    set {
      _currenQuestInfo = value;
    }
  }

  #region StoryQuestRewards
  private Action _callBack;
  #endregion

  void Awake()
  {
    Instance = this;
  }

  void Start () {
    _textTimer.gameObject.SetActive (false);
  }

  void Update()
  {
    if (_textTimer.gameObject.activeSelf) {
      TimeSpan timer = TimeSpan.FromSeconds (EventQuestSystem.Instance.CurrentBaseEventQuest.CurrentQuestItem.GetComponent<EQI_BaseQuestAdapter>().BaseQuestTimer);
      bool isNotEqual = false;
      // When the minute changes, the stored seconds are not refreshed, so the seconds check may
      // cause one more redraw on the next frame.
      if (_lastMinuts != timer.Minutes) {
        _lastMinuts = timer.Minutes;
        isNotEqual = true;
      } else if (_lastSeconds != timer.Seconds) {
        _lastSeconds = timer.Seconds;
        isNotEqual = true;
      }
      if (isNotEqual) {
        // TimeSpan.Minutes leaves out hours: 90 seconds shows "01 : 30", and 3700 seconds shows
        // "01 : 40".
        _textTimer.text = string.Format (timerFormat, timer.Minutes.ToString (twoDigitsFormat), timer.Seconds.ToString (twoDigitsFormat));
      }
    }
  }

  public void TimerActivation()
  {
    _textTimer.gameObject.SetActive (true);
  }

  public void TimerDeactivation()
  {
    _textTimer.gameObject.SetActive (false);
  }

  public void PrepareButton(string nameForButton)
  {
    _textButtonQuest.text = XLocalization.Get (nameForButton);
  }

  public void PrepareButton(string nameForButton, string additionalText)
  {
    // Adds the extra text after the localized label, separated by a space.
    _textButtonQuest.text = XLocalization.Get (nameForButton) + " " + additionalText;
  }

  /// <summary>
  /// Reopens the panel for the current quest. It takes the senpai flag and avatar from the active
  /// quest adapter only when every link of the chain exists; otherwise it opens a plain panel. The
  /// accept button is relabeled as a second opening.
  /// </summary>
  public void ShowStoryQuestPanelWhithout()
  {
    bool isFromSenpai = false;
    Sprite senpaiImage = null;
    if (EventQuestSystem.Instance && EventQuestSystem.Instance.CurrentBaseEventQuest && EventQuestSystem.Instance.CurrentBaseEventQuest.CurrentQuestItem && EventQuestSystem.Instance.CurrentBaseEventQuest.CurrentQuestItem.GetComponent<EQI_BaseQuestAdapter>())
    {
      isFromSenpai = EventQuestSystem.Instance.CurrentBaseEventQuest.CurrentQuestItem.GetComponent<EQI_BaseQuestAdapter>().SenpaiGiveQuest;
      senpaiImage = EventQuestSystem.Instance.CurrentBaseEventQuest.CurrentQuestItem.GetComponent<EQI_BaseQuestAdapter>().SenpaiAvatar;
    }
    ShowStoryQuestPanel(isFromSenpai, senpaiImage, null, true);
  }

  public void ShowStoryQuestPanel(bool questFromSenpai, Sprite senpaiAvatar = null, Action callBackOnClose = null, bool isSecondOpen = false)
  {
    // Each call creates a new window, the field keeps only the newest one, and HidePanel destroys
    // whichever window the field holds at that time.
    _currenDialogWindow = Instantiate(_prefabPanel);

    if (isSecondOpen && _currenDialogWindow._textAcceptButton) {
      _currenDialogWindow._textAcceptButton.text = XLocalization.Get ("TutorialShortTutorial_Skip_ButtonText1");
    }

    // CurrenQuestInfo must already have been set, as StoryQuestInfo.PrepareInfo does.
    string name = _currenQuestInfo.BaseName;
    string description;
    if (questFromSenpai)
      description = _currenQuestInfo.BaseDescriptionFromSenpai;
    else
      description = _currenQuestInfo.BaseDescription;
    
    _currenDialogWindow.PrepareInfoPanel(name, description, senpaiAvatar);

    // This is subscribed before HidePanel, so by multicast order the caller's callback runs before
    // the window is destroyed.
    if (callBackOnClose != null)
      _currenDialogWindow.OnClose += () =>
      {
        callBackOnClose.Invoke();
      };
    _currenDialogWindow.OnClose += HidePanel;
    AppInfo.Instance.Pause = true;
  }

  public void ShowVictoryPanel(string xp, string gold, Action callback, List<RewardQuest> listRewardQuest = null)
  {
    _currenVictoryDialogWindow = Instantiate(_prefabVictoryPanel);
    _currenVictoryDialogWindow.TextGold.text = gold;
    _currenVictoryDialogWindow.TextXP.text = xp;

    // With a list, both essence slots are filled, and a missing entry shows BigEnergy with count
    // 0; for example, one reward fills slot one and sets slot two to BigEnergy 0. A null list
    // leaves both slots unchanged.
    if (listRewardQuest != null)
    {
      if (listRewardQuest.Count > 0)
      {
        _currenVictoryDialogWindow.SetFirstEssence(
          listRewardQuest[0].essenceType,
          listRewardQuest[0].count
        );
      }
      else
      {
        _currenVictoryDialogWindow.SetFirstEssence(
          StoryQuestDialogWindow.EssenceType.BigEnergy,
          0
        );
      }

      if (listRewardQuest.Count > 1)
      {
        _currenVictoryDialogWindow.SetSecondEssence(
          listRewardQuest[1].essenceType,
          listRewardQuest[1].count
        );
      }
      else
      {
        _currenVictoryDialogWindow.SetSecondEssence(
          StoryQuestDialogWindow.EssenceType.BigEnergy,
          0
        );
      }
    }

    _currenVictoryDialogWindow.OnClose += HideVictoryPanel;
    AppInfo.Instance.Pause = true;
    // Only one callback is stored, so opening a second victory panel before the first closes
    // replaces it.
    _callBack = callback;
  }

  private void HidePanel()
  {
    // Unsubscribes before the window is destroyed.
    _currenDialogWindow.OnClose -= HidePanel;
    AppInfo.Instance.Pause = false;
    Destroy(_currenDialogWindow.gameObject);
  }

  private void HideVictoryPanel()
  {
    _currenVictoryDialogWindow.OnClose -= HideVictoryPanel;
    AppInfo.Instance.Pause = false;

    // The callback is cleared after it runs, so a later close cannot run it again.
    if (_callBack != null)
    {
      _callBack.Invoke();
      _callBack = null;
    }
    Destroy(_currenVictoryDialogWindow.gameObject);
  }
}
