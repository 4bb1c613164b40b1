using System;

/// <summary>
/// The quests' common event: a quest has ended, true when it succeeded.
/// </summary>
public static class GTAQuestSystem
{
	public static event Action<bool> OnQuestCompleted;
}
