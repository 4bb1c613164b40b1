/*
 * Runs a chain of quest items one after another. For each index it instantiates the item prefab,
 * waits for that item's OnEndItem, then moves to the next index on success. Once the index passes
 * the last item it pays the reward, raises OnEndQuest and destroys itself. Story quests defer each
 * item's start until StoryQuestInfo calls StartQuest back, and they show a victory panel at the
 * end. Other quests start items at once and fail an item when the player moves beyond
 * _radiusForFail. Timer failures of a BaseQuest are passed to OnTimeOut listeners, or they fail
 * the item when there are none.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

public class EventQuestBase : MonoBehaviour
{
    //ENUM
    public enum EventQuestType { none, KillEnemy, type2, type3 }

    //VARIABLE
    public EventQuestType questType;
    [SerializeField]
    bool _autostart = false;

    [SerializeField]
    private List<RewardQuest> _rewardQuestEssence;
    [SerializeField]
    private EventQuestItem[] _eventQuestItemList;
    private EventQuestItem _currentQuestItem;
    /// <summary>
    /// Zero-based index into _eventQuestItemList; analytics report it plus one.
    /// </summary>
    private int _currentQuestItemNumber = 0;

    private int _currentEpisodeNumber = 0;

    [SerializeField]
    float _radiusForFail = 200f; //дистанция на которую можно отойти от квестового обьекта, потом квест проваливается

    /// <summary>
    /// Must be set through StoryQuest before Start runs, because Start picks the story or plain
    /// path for the first item at once.
    /// </summary>
    bool _storyQuest = false;

    [SerializeField]
    private string _textStart = "Start text";
    [SerializeField]
    private string _textEnd = "End text";
    [SerializeField]
    private string _textFail = "Fail text";

    [SerializeField]
    private int _rewardGold = 100;
    [SerializeField]
    private int _rewardXP = 100;

    GameObject _player;

    public delegate void OnEndQuestDelegate(bool result);
    public event OnEndQuestDelegate OnEndQuest;
    public delegate void OnStartItemDelegate();
    public event OnStartItemDelegate OnStartItem;
    public delegate void OnEndItemDelegate();
    public event OnEndItemDelegate OnEndItem;

    public delegate void OnTimeOutDelegate();
    public event OnTimeOutDelegate OnTimeOut;

    //PROPERTY
    public int RewardGold
    {
        get { return _rewardGold; }
    }
    public int RewardXP
    {
        get { return _rewardXP; }
    }
    public int CurrentQuestItemNumber
    {
        get { return _currentQuestItemNumber; }
    }
    public bool Autostart
    {
        get { return _autostart; }
    }
    public EventQuestItem[] EventQuestItemList
    {
        get { return _eventQuestItemList; }
        set { _eventQuestItemList = value; }
    }
    public EventQuestItem CurrentQuestItem
    {
        get { return _currentQuestItem; }
    }
    public bool StoryQuest
    {
        get { return _storyQuest; }
        set { _storyQuest = value; }
    }

    void Start()
    {
        // One-based episode number, used only in analytics calls.
        _currentEpisodeNumber = EventQuestSystem.Instance.CurrentStoryQuest + 1;
        CureItemStartCheck();

    }

    /// <summary>
    /// Non-story quests fail as soon as the player leaves _radiusForFail while an item runs. Story
    /// quests are never failed by distance.
    /// </summary>
    void FixedUpdate()
    {
        if (_player == null)
        {
            _player = GameObject.FindGameObjectWithTag("Player");
        }
        if (!_storyQuest)
        {
            if (_currentQuestItem != null && (transform.position - _player.transform.position).magnitude > _radiusForFail)
            {
                CureItemEnd(false);
                // The chain has failed; Destroy takes its item only at the frame's end.
                _currentQuestItem = null;
            }
        }
    }

    void CureItemStartCheck()
    {
        // Once the index reaches the list length, every item has succeeded, so with 3 items the
        // chain ends after index 2 succeeds.
        if (_currentQuestItemNumber < _eventQuestItemList.Length)
        {
            EventQuestItem questItemPrefab = _eventQuestItemList[_currentQuestItemNumber];
            // Cutscene items start at once, with no start text and no story info.
            if (questItemPrefab.GetComponent<EQI_CutscenePlayer>() == null)
            {
                _textStart = questItemPrefab.StartText;
                if (_storyQuest)
                {
                    // On the story path, the item prefab must have an EQI_BaseQuestAdapter,
                    // because its texts are read here without a check.
                    EQI_BaseQuestAdapter adapter = questItemPrefab.GetComponent<EQI_BaseQuestAdapter>();
                    GetComponent<StoryQuestInfo>().PrepareInfo(
                        adapter.NameText,
                        adapter.DescriptionText,
                        adapter.DescriptionFromSenpaiText,
                        adapter.SenpaiGiveQuest,
                        adapter.SenpaiAvatar,
                        StartQuest,
                        adapter.TimeoutAfterQuest);
                }
                else
                {
                    if (EventQuestUI.Instance != null)
                    {
                        EventQuestUI.Instance.ShowTextUI(_textStart);
                    }
                    else
                        Debug.Log("Event Quest UI not found!");
                    // On the plain path, the item is instantiated in the same call as the start
                    // text.
                    StartQuest();
                }
            }
            else
            {
                StartQuest();
            }

            MediatorUnityAnalytics.StoryStartEpisodeQuest(_currentEpisodeNumber, _currentQuestItemNumber + 1);
        }
        else
        {
            OnBaseEnd(true);
        }
    }

    private void StartQuest()
    {
        // Instantiating an item runs its Awake but not its Start, so anything its Start looks up
        // is not ready yet in the steps below.
        _currentQuestItem = Instantiate(_eventQuestItemList[_currentQuestItemNumber], transform.position, transform.rotation);
        _currentQuestItem.OnEndItem += CureItemEnd;
        // Set after Instantiate, so the item's Awake sees no parent and its Start does.
        _currentQuestItem.ParrentBaseQuest = this;

        EQI_BaseQuestAdapter baseAdapter = _currentQuestItem.GetComponent<EQI_BaseQuestAdapter>();

        if(baseAdapter)
        {
            StoryQuestUI.Instance.PrepareButton(baseAdapter.NameText);

            // The adapter's Start has not run yet, so this reads the serialized BaseQuest
            // reference rather than the one Start looks up.
            if (baseAdapter.BaseQuestForAdapter.time > 0)
            {
                StoryQuestUI.Instance.TimerActivation();
            }
        }

        // Listeners such as the progress-driven object spawner check progress again here.
        if (OnStartItem != null)
            OnStartItem();

        if(baseAdapter)
        _currentQuestItem.GetComponent<EQI_BaseQuestAdapter>().BaseQuestForAdapter.OnFailFromTimer += OnTimeOutCheck;
    }

    /// <summary>
    /// Hides the timer, then lets OnTimeOut listeners decide what happens, or fails the item when
    /// there are none. The item is still readable on the last line because Destroy only removes
    /// objects at the end of the frame.
    /// </summary>
    public void OnTimeOutCheck()
    {
        StoryQuestUI.Instance.TimerDeactivation();

        if (OnTimeOut != null)
            OnTimeOut();
        else
            CureItemEnd(false);

        _currentQuestItem.GetComponent<EQI_BaseQuestAdapter>().BaseQuestForAdapter.OnFailFromTimer -= OnTimeOutCheck;
    }

    /// <summary>
    /// Logs a failure and starts the same item index again as a fresh instance.
    /// </summary>
    public void RestartFailItem()
    {
        MediatorUnityAnalytics.StoryFailedEpisodeQuest(_currentEpisodeNumber, _currentQuestItemNumber + 1);
        _currentQuestItem.OnEndItem -= CureItemEnd;
        Destroy(_currentQuestItem.gameObject);
        CureItemStartCheck();
    }

    /// <summary>
    /// On success it logs completion, advances the index and starts the next item. On failure,
    /// OnBaseEnd(false) does nothing, so the index stays where it was and no reward is paid.
    /// </summary>
    public void CureItemEnd(bool result)
    {
        StoryQuestUI.Instance.TimerDeactivation();

        _currentQuestItem.OnEndItem -= CureItemEnd;
        // Raised before the item is destroyed, so listeners can still reach CurrentQuestItem.
        if (OnEndItem != null)
            OnEndItem();
        Destroy(_currentQuestItem.gameObject);
        if (result)
        {
            MediatorUnityAnalytics.StoryCompleteEpisodeQuest(_currentEpisodeNumber, _currentQuestItemNumber + 1);
            _currentQuestItemNumber++;
            CureItemStartCheck();
        }
        else
        {
            OnBaseEnd(result);
        }
    }

    /// <summary>
    /// Only a completed chain acts here. Story quests wait for the victory panel callback, pay the
    /// reward, then wait 3 seconds before raising OnEndQuest and destroying this object. Other
    /// quests show the end text and do the same at once.
    /// </summary>
    private void OnBaseEnd(bool completed)
    {
        if (completed)
        {
            if (_storyQuest)
            {
                StoryQuestUI.Instance.ShowVictoryPanel(
                    _rewardXP.ToString(),
                    _rewardGold.ToString(),
                    new Action(() =>
                    {
                        CollectReward();
                        StartCoroutine(TimeOutQuest(new Action(()=>{
                            if (OnEndQuest != null)
                                OnEndQuest(completed);                        

                            Destroy(gameObject);
                        })));

                }),
                    _rewardQuestEssence);
            }
            else
            {
                if (EventQuestUI.Instance != null)
                {
                    EventQuestUI.Instance.ShowTextUI(_textEnd);
                }
                CollectReward();
                if (OnEndQuest != null)
                    OnEndQuest(completed);
                Destroy(gameObject);
            }
        }
    }

    void CollectReward()
    {
        AchievementsManager.AddMedalHeroes(_rewardXP);
        AchievementsManager.AddGold(_rewardGold);
    }

    /// <summary>
    /// Hides the quest button, waits 3 seconds, runs the callback, then shows the button again. The
    /// call to show it still runs when the callback destroyed this object, because Destroy is
    /// deferred to the end of the frame.
    /// </summary>
    IEnumerator TimeOutQuest(Action startQuest)
    {
        GTAUIManager.Instance.HideUIElement(UIElement.questButton);

        yield return new WaitForSeconds(3f);

        if (startQuest != null)
            startQuest();

        GTAUIManager.Instance.ShowUIElement(UIElement.questButton);
    }
}
