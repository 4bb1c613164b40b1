/*
 * Base component for scene objects that react to story-quest episode steps. On Awake it finds a
 * StoryQuestEpisodeController in the scene and listens for its step-start event. Each step type is
 * then routed to an overridable hook that subclasses fill in.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using Object = System.Object;

public class StoryQuestEpisodeActionPart : MonoBehaviour
{
    public enum EpisodeTypeEnum
    {
        None,
        GoToPoint,
        Dead,
        Panic,
        Patrol,
    }

    protected StoryQuestEpisodeController _currentStoryQuestEpisodeController;

    protected void Awake()
    {
        // FindObjectOfType returns only the first active controller it finds; if there is none,
        // this part never receives steps.
        _currentStoryQuestEpisodeController = FindObjectOfType<StoryQuestEpisodeController>();
        
        if (_currentStoryQuestEpisodeController != null)
        {
            _currentStoryQuestEpisodeController.OnStartCurrentItem += ActionStarting;
        }
    }

    void Start()
    {
        
    }
    
    
    protected void ActionStarting(EpisodeTypeEnum episodeType)
    {
        // None, and any value outside the listed cases, does nothing.
        switch (episodeType)
        {
            case EpisodeTypeEnum.None:
                break;
            case EpisodeTypeEnum.GoToPoint:
                GoToPoint();
                break;
            case EpisodeTypeEnum.Dead:
                Dead();
                break;
            case EpisodeTypeEnum.Panic:
                Panic();
                break;
            case EpisodeTypeEnum.Patrol:
                Patrol();
                break;
        }

       
    }

    protected virtual void GoToPoint()
    {
      
    }

    protected virtual void Dead()
    {
        
    }

    protected virtual void Panic()
    {
        
    }

    protected virtual void Patrol()
    {
        
    }

    /// <summary>
    /// Unsubscribes so the controller does not keep calling a destroyed part.
    /// </summary>
    protected void OnDestroy()
    {
        if (_currentStoryQuestEpisodeController != null)
        {
            _currentStoryQuestEpisodeController.OnStartCurrentItem -= ActionStarting;
        }
        
    }
}
