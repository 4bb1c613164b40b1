/*
 * Steps a story quest through its episode parts. Each start-item event from the EventQuestBase on
 * the same object raises OnStartCurrentItem with the type configured for the current part, then
 * advances the part index. Each end-item event asks every listed step activator to check its
 * status against that index.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class StoryQuestEpisodeController : MonoBehaviour
{

    [SerializeField] private StoryQuestEpisodeActionPart.EpisodeTypeEnum[] _episodeTypesEnums;
    [SerializeField] private List<StoryQuestEpisodeStepActivator> _objectsInEpisode;

    private EventQuestBase _currentEventQuestBase;

    private int _currentEpisodePartNumber;
    
    public delegate void OnStartCurrentItemDelegate(StoryQuestEpisodeActionPart.EpisodeTypeEnum typeEnum);
    public event OnStartCurrentItemDelegate OnStartCurrentItem;

    public StoryQuestEpisodeActionPart.EpisodeTypeEnum[] EpisodeTypesEnums => _episodeTypesEnums;

    public int CurrentEpisodePartNumber => _currentEpisodePartNumber;


    private void Awake()
    {
        // Only an EventQuestBase on this same GameObject drives the episode; without one the index
        // never advances.
        _currentEventQuestBase = GetComponent<EventQuestBase>();

        if (_currentEventQuestBase != null)
        {
            _currentEventQuestBase.OnStartItem += EventInEpisodeCheck;
            _currentEventQuestBase.OnEndItem += EpisodeItemEndCheck;
        }

        foreach (StoryQuestEpisodeStepActivator storyQuestEpisodeStepActivator in _objectsInEpisode)
        {
            // Detaches each activator to the scene root, keeping its world position.
            storyQuestEpisodeStepActivator.transform.SetParent(null);
        }
    }

    void Start()
    {
        
    }

 

    void Update()
    {
        
    }

    private void EpisodeItemEndCheck()
    {
        foreach (StoryQuestEpisodeStepActivator storyQuestEpisodeStepActivator in _objectsInEpisode)
        {
            // The start event has already advanced the index by now, so the end of the first part
            // passes 1.
            storyQuestEpisodeStepActivator.CheckObjectStatus(_currentEpisodePartNumber);
        }
    }
    private void EventInEpisodeCheck()
    {
        if (OnStartCurrentItem != null)
        {
            // Past the end of the array no event is raised, but the index still grows.
            if (_currentEpisodePartNumber < _episodeTypesEnums.Length)
            {
                OnStartCurrentItem(_episodeTypesEnums[_currentEpisodePartNumber]);
                
                
            }
        }
        
        _currentEpisodePartNumber ++;
        
        
    }
    private void OnDestroy()
    {
        if (_currentEventQuestBase != null)
        {
            _currentEventQuestBase.OnStartItem -= EventInEpisodeCheck;
            _currentEventQuestBase.OnEndItem -= EpisodeItemEndCheck;
        }
    }
}
