/*
 * Pairs an essence type with a count for one quest reward.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

[Serializable]
public class RewardQuest
{
  public StoryQuestDialogWindow.EssenceType essenceType;
  public int count;
}
