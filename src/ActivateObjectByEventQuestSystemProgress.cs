/*
 * Creates one prefab instance under this object while a quest progress (episode, sub-quest) lies
 * at or after the show point and before the hide point, and destroys it otherwise. The progress
 * comes from a static override set through SetCurrentGameProgress, which notifies every live
 * instance through a static event, or from EventQuestSystemProgress when no override is set. Each
 * instance also checks again whenever the current event quest starts an item, and it hooks that
 * event each time an episode starts. Destroying any instance resets the shared override for all of
 * them.
 */
using UnityEngine;

public class ActivateObjectByEventQuestSystemProgress : MonoBehaviour
{
    [SerializeField]
    int _episodeToShow;
    [SerializeField]
    int _subQuestToShow;
    [SerializeField]
    int _episodeToHide = 1;
    [SerializeField]
    int _subQuestToHide = 1;
    [SerializeField]
    GameObject _objectPrefub;
    [SerializeField]
    GameObject _spawnedObject;

    static System.Action OnSetCurrentGameProgress;
    /// <summary>
    /// An episode of -1 marks that no override is set, since Awake only uses the override when
    /// Episode is zero or more.
    /// </summary>
    static GameProgress _settedGameProgress = new GameProgress(-1, -1);
    struct GameProgress
    {
        public int Episode;
        public int Quest;

        public GameProgress(int episode, int quest)
        {
            Episode = episode;
            Quest = quest;
        }
    }

    public static void SetCurrentGameProgress(int episode, int quest)
    {
        // Every instance subscribed through Awake reacts at once, so one call updates all objects
        // in the scene.
        _settedGameProgress = new GameProgress(episode, quest);
        if (OnSetCurrentGameProgress != null)
            OnSetCurrentGameProgress();
    }

    void Awake()
    {
        EventQuestSystem.OnCureQuestStart += OnEpisodeSpawn;
        OnSetCurrentGameProgress += OnGameProgresssetted;
        // Without an override, the instance reads the saved quest progress directly.
        if (_settedGameProgress.Episode >= 0)
            OnGameProgresssetted();
        else
            OnUpdateProgress(GetProgressNow());
    }

    void OnGameProgresssetted()
    {
        OnUpdateProgress(_settedGameProgress);
    }

    void OnDestroy()
    {
        EventQuestSystem.OnCureQuestStart -= OnEpisodeSpawn;
        OnSetCurrentGameProgress -= OnGameProgresssetted;
        if (EventQuestSystem.Instance != null && EventQuestSystem.Instance.CurrentBaseEventQuest != null)
            EventQuestSystem.Instance.CurrentBaseEventQuest.OnStartItem -= OnQuestSpawned;
        // The override is static, so this clears it for every other instance too, and they fall
        // back to EventQuestSystemProgress on their next check.
        _settedGameProgress = new GameProgress(-1, -1);
    }

    void OnEpisodeSpawn()
    {
        // The handler is added on every episode start, and OnDestroy removes it from the current
        // quest only.
        EventQuestSystem.Instance.CurrentBaseEventQuest.OnStartItem += OnQuestSpawned;
    }

    void OnQuestSpawned()
    {
        OnUpdateProgress(GetProgressNow());
    }

    void OnUpdateProgress(GameProgress progress)
    {
        if (IsNeedShow(progress))
        {
            // The null check stops a second copy from being spawned when the same progress is
            // reported again.
            if (_spawnedObject == null)
                _spawnedObject = Instantiate(_objectPrefub, transform);
        }
        else
        {
            if (_spawnedObject != null)
            {
                Destroy(_spawnedObject);
                _spawnedObject = null;
            }
        }
    }

    GameProgress GetProgressNow()
    {
        GameProgress progress = new GameProgress(
            EventQuestSystemProgress.GetCurrentEpisode(),
            EventQuestSystemProgress.GetCurrentSubQuest());
        return progress;
    }

    /// <summary>
    /// Compares (episode, quest) pairs in order, first against the show point and then against the
    /// hide point. With show (2,3) and hide (3,1), progress (2,5) and (3,0) show the object, while
    /// (2,2) and (3,1) hide it. With the default hide (1,1), any progress from (1,1) onward hides
    /// it.
    /// </summary>
    bool IsNeedShow(GameProgress progress)
    {
        int episode = progress.Episode;
        int quest = progress.Quest;

        bool needShow = false;

        if (episode >= _episodeToShow)
        {
            if (episode == _episodeToShow)
            {
                if (quest >= _subQuestToShow)
                    needShow = true;
                else
                    needShow = false;
            }
            else
                needShow = true;
        }

        // Progress before the show point is hidden without checking the hide point.
        if (!needShow) return needShow;

        if (episode >= _episodeToHide)
        {
            if (episode == _episodeToHide)
            {
                if (quest >= _subQuestToHide)
                    needShow = false;
                else
                    needShow = true;
            }
            else
                needShow = false;
        }

        return needShow;
    }
}
