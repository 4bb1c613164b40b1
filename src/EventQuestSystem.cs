using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// Runs the story: its episodes are the chains (EventQuestBase) of the scene, kept inactive until
/// their turn. The current one, saved, starts on its own when it is Autostart; a success moves on to
/// the next, and a timer running out restarts the failed item.
/// </summary>
public class EventQuestSystem : MonoBehaviour
{
	public static EventQuestSystem Instance;

	/// <summary>
	/// Raised when an episode starts, once it is CurrentBaseEventQuest and before its first item.
	/// </summary>
	public static event Action OnCureQuestStart;

	/// <summary>
	/// Raised when the current episode ends: true once its reward is collected, false when its
	/// timer has run out.
	/// </summary>
	public event Action<bool> OnCureQuestEnd;

	[SerializeField]
	private EventQuestBase[] _storyQuests = new EventQuestBase[0];

	private EventQuestBase _currentBaseEventQuest;

	/// <summary>
	/// The saved episode, zero-based.
	/// </summary>
	public int CurrentStoryQuest
	{
		get { return EventQuestSystemProgress.GetCurrentEpisode(); }
	}

	public EventQuestBase CurrentBaseEventQuest
	{
		get { return _currentBaseEventQuest; }
	}

	void Awake()
	{
		Instance = this;
	}

	void Start()
	{
		StartAutostartQuest();
	}

	/// <summary>
	/// Starts the current episode, unless one runs or the story is over. Autostart episodes start by
	/// themselves; others wait for a call from the scene.
	/// </summary>
	public void StartStoryQuest()
	{
		if (_currentBaseEventQuest != null || CurrentStoryQuest >= _storyQuests.Length)
			return;

		_currentBaseEventQuest = _storyQuests[CurrentStoryQuest];
		_currentBaseEventQuest.StoryQuest = true;
		_currentBaseEventQuest.OnStartItem += OnStartItem;
		_currentBaseEventQuest.OnTimeOut += OnTimeOut;
		_currentBaseEventQuest.OnEndQuest += OnEndQuest;
		_currentBaseEventQuest.gameObject.SetActive(true);

		if (OnCureQuestStart != null)
			OnCureQuestStart();
	}

	private void StartAutostartQuest()
	{
		if (CurrentStoryQuest < _storyQuests.Length && _storyQuests[CurrentStoryQuest].Autostart)
			StartStoryQuest();
	}

	/// <summary>
	/// Saves the item that starts as the sub-quest, before the episode's other listeners read it.
	/// </summary>
	private void OnStartItem()
	{
		EventQuestSystemProgress.SetCurrentSubQuest(_currentBaseEventQuest.CurrentQuestItemNumber);
	}

	private void OnTimeOut()
	{
		if (OnCureQuestEnd != null)
			OnCureQuestEnd(false);

		StartCoroutine(RestartFailItem(_currentBaseEventQuest));
	}

	/// <summary>
	/// The restart waits a frame, until the timer's own handling of the old item is over.
	/// </summary>
	private IEnumerator RestartFailItem(EventQuestBase quest)
	{
		yield return null;

		if (quest != null && quest == _currentBaseEventQuest)
			quest.RestartFailItem();
	}

	/// <summary>
	/// The episode has ended with its reward collected: the next one is saved, with its first
	/// sub-quest, and starts when it is Autostart.
	/// </summary>
	private void OnEndQuest(bool result)
	{
		_currentBaseEventQuest.OnStartItem -= OnStartItem;
		_currentBaseEventQuest.OnTimeOut -= OnTimeOut;
		_currentBaseEventQuest.OnEndQuest -= OnEndQuest;
		_currentBaseEventQuest = null;

		if (result)
		{
			EventQuestSystemProgress.SetCurrentEpisode(CurrentStoryQuest + 1);
			EventQuestSystemProgress.SetCurrentSubQuest(0);
			if (CurrentStoryQuest >= _storyQuests.Length)
				MediatorUnityAnalytics.StoryCompleted();
		}

		if (OnCureQuestEnd != null)
			OnCureQuestEnd(result);

		StartAutostartQuest();
	}
}
