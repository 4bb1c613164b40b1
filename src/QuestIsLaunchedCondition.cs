/*
 * True only when the quest system singleton has a current event quest with a current quest item,
 * that item's number equals questNumber, and the current story quest equals episodeNumber. Any
 * missing link yields false.
 */
using UnityEngine;

public class QuestIsLaunchedCondition : MethodCondition {

	[SerializeField]
	private int episodeNumber;

	[SerializeField]
	private int questNumber;

	protected override bool CheckCondition()
	{
		bool questIsLaunched = false;
		if(EventQuestSystem.Instance != null && 
		   EventQuestSystem.Instance.CurrentBaseEventQuest != null && 
		   EventQuestSystem.Instance.CurrentBaseEventQuest.CurrentQuestItem != null &&
		   EventQuestSystem.Instance.CurrentBaseEventQuest.CurrentQuestItemNumber == questNumber &&
		   EventQuestSystem.Instance.CurrentStoryQuest == episodeNumber)
		{
			questIsLaunched = true;
		}

		return questIsLaunched;
	}
}
