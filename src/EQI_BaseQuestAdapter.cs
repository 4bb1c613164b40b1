/*
 * Links a BaseQuest on the same object into the event quest chain. It exposes inspector texts, a
 * senpai flag and avatar, and a delay that EventQuestBase reads from the item prefab to build
 * story info. In Start it binds the BaseQuest, forwards its end event to OnEnd, and copies its
 * time so that Update can mirror it.
 */
using UnityEngine;

public class EQI_BaseQuestAdapter : EventQuestItem
{
    [SerializeField]
    BaseQuest _baseQuestForAdapter;

    [SerializeField]
    bool _senpaiGiveQuest;

    [SerializeField]
    Sprite _senpaiAvatar;
    
    /// <summary>
    /// Start overwrites this when a BaseQuest is found, so the inspector value only stays when
    /// there is none.
    /// </summary>
    [SerializeField]
    float _baseQuestTimer;

    [SerializeField]
    string _nameText = "_nameBaseText";
    [SerializeField]
    string _descriptionText = "_descriptionBase";
    [SerializeField]
    string _descriptionFromSenpaiText = "_descriptionFromSenpaiText";
    /// <summary>
    /// Passed as the last argument to StoryQuestInfo.PrepareInfo when the chain prepares this item.
    /// </summary>
    [SerializeField]
    float _timeoutAfterQuest = 3f;

    public float TimeoutAfterQuest
    {
        get
        {
            return _timeoutAfterQuest;
        }
    }

    public BaseQuest BaseQuestForAdapter
    {
        get
        {
            return _baseQuestForAdapter;
        }
    }
    public bool SenpaiGiveQuest
    {
        get
        {
            return _senpaiGiveQuest;
        }
    }

    public Sprite SenpaiAvatar
    {
        get
        {
            return _senpaiAvatar;
        }
    }
    public string NameText
    {
        get
        {
            return _nameText;
        }
    }
    public string DescriptionText
    {
        get
        {
            return _descriptionText;
        }
    }
    public string DescriptionFromSenpaiText
    {
        get
        {
            return _descriptionFromSenpaiText;
        }
    }

    public float BaseQuestTimer
    {
        get { return _baseQuestTimer; }
    }

    private void Start()
    {
        // This replaces any inspector reference; if the object has no BaseQuest, the field becomes
        // null and no end event is wired.
        _baseQuestForAdapter = GetComponent<BaseQuest>();
        
        if (_baseQuestForAdapter != null)
        {
            _baseQuestForAdapter.OnEndBaseQuest += OnEnd;
            // If the quest time is zero at this point, the check in Update never passes and the
            // value stays zero.
            _baseQuestTimer = _baseQuestForAdapter.time;
        }
    }

    /// <summary>
    /// Tracks the remaining time only while it is above zero and a BaseQuest was found. Once it
    /// reaches zero or below, it stops updating.
    /// </summary>
    private void Update()
    {
        if (_baseQuestTimer > 0 && _baseQuestForAdapter != null)
            _baseQuestTimer = _baseQuestForAdapter.time;
    }
}
