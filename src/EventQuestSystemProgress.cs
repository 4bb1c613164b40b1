using UnityEngine;

/// <summary>
/// The story's saved progress: the current episode and the sub-quest (item) reached in it, both
/// zero-based.
/// </summary>
public static class EventQuestSystemProgress
{
	private const string episodeKey = "StoryEpisode";

	private const string subQuestKey = "StorySubQuest";

	public static int GetCurrentEpisode()
	{
		return PlayerPrefs.GetInt(episodeKey, 0);
	}

	public static int GetCurrentSubQuest()
	{
		return PlayerPrefs.GetInt(subQuestKey, 0);
	}

	public static void SetCurrentEpisode(int episode)
	{
		PlayerPrefs.SetInt(episodeKey, episode);
	}

	public static void SetCurrentSubQuest(int subQuest)
	{
		PlayerPrefs.SetInt(subQuestKey, subQuest);
	}
}
