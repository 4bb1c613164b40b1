using UnityEngine;
using UnityEngine.Analytics;
using System.Collections.Generic;
using System;

public class MediatorUnityAnalytics
{
	public static void TestSendEvent()
	{
		string platform = "NONE";
		#if UNITY_IOS
		platform = "iOS";
		#elif UNITY_ANDROID
		platform = "Android";
		#endif

		string nameEvent = "Test123";

		Dictionary<string, object> eventData =  new Dictionary<string, object>()
		{
			{"sceneName", "level1"},
			{"score", 100},
			{"platform", platform}
		};
		
		Debug.Log("begin send event");
		SendEvent(nameEvent, eventData);
		Debug.Log("end send event");
	}

	public static void CrossPromoClickIcon(string appName)
	{		
		Dictionary<string, object> eventData =  new Dictionary<string, object>()
		{
			{"app name", appName}
		};
		
		SendEvent("cross promo click icon", eventData);
	}

	public static void CasinoStartSpinButton(int coin)
	{		
		Dictionary<string, object> eventData =  new Dictionary<string, object>()
		{
			{"current gold", coin}
		};
		
		SendEvent("casino start spin", eventData);
	}

	public static void CasinoRewardedVideo()
	{		
		Dictionary<string, object> eventData =  new Dictionary<string, object>()
		{
		};
		
		SendEvent("casino play rewarded video", eventData);
	}

	public static void CasinoWonMoney(int count)
	{		
		Dictionary<string, object> eventData =  new Dictionary<string, object>()
		{
			{"count", count}
		};
		
		SendEvent("casino won money", eventData);
	}

	public static void CasinoLostMoney(int count)
	{		
		Dictionary<string, object> eventData =  new Dictionary<string, object>()
		{
			{"count", count}
		};
		
		SendEvent("casino lost money", eventData);
	}
	
	public static void ClickButton(string name)
	{		
		Dictionary<string, object> eventData =  new Dictionary<string, object>()
		{
			{"name", name}
		};
		
		SendEvent(name, eventData);
	}
	
	public static void QuestAccept(string name)
	{
	}

	#region GameScene
	
	public static void TimeOpeningOfTheFirstQuest(int time)
	{		
		Dictionary<string, object> eventData =  new Dictionary<string, object>()
		{
			{"time", time}
		};
		
		SendEvent("time accept of the first quest", eventData);
	}

	public static void TimeCompletionOfTheFirstQuest(int time)
	{		
		Dictionary<string, object> eventData =  new Dictionary<string, object>()
		{
			{"time", time}
		};
		
		SendEvent("time completion of the first quest", eventData);
	}

	public static void TimeBeforeFirstDead(int time)
	{		
		Dictionary<string, object> eventData =  new Dictionary<string, object>()
		{
			{"time", time}
		};
		
		SendEvent("time before first dead", eventData);
	}
	
	public static void RestoreOfRewardedVideo()
	{		
		Dictionary<string, object> eventData =  new Dictionary<string, object>()
		{
		};
		
		SendEvent("restore of rewarded video", eventData);
	}
	
	public static void TimeOpeningQuestPanel(int time)
	{		
		Dictionary<string, object> eventData =  new Dictionary<string, object>()
		{
			{"time", time}
		};
		
		SendEvent("time opening quest panel", eventData);
	}
	
	public static void RepeatOpenQuest(string name)
	{		
		Dictionary<string, object> eventData =  new Dictionary<string, object>()
		{
			{"name", name}
		};
		
		SendEvent("repeat open quest", eventData);
	}
	
	public static void FirstOpenQuest(string name)
	{		
		Dictionary<string, object> eventData =  new Dictionary<string, object>()
		{
			{"name", name}
		};
		
		SendEvent("first open quest", eventData);
	}
	
	public static void AcceptQuest(string name)
	{		
		Dictionary<string, object> eventData =  new Dictionary<string, object>()
		{
			{"name", name}
		};
		
		SendEvent("accept quest", eventData);
	}
	
	public static void DeadFirstQuest(string name, int countDead)
	{		
		Dictionary<string, object> eventData =  new Dictionary<string, object>()
		{
			{"name", name},
			{"count_deads", countDead}
		};
		
		SendEvent("dead first quest", eventData);
	}
	
	public static void StoryCompleted()
	{		
		Dictionary<string, object> eventData =  new Dictionary<string, object>()
		{
		};
		
		SendEvent("story completed", eventData);
	}
	
	public static void ActiveBotQuestKillMan()
	{		
		Dictionary<string, object> eventData =  new Dictionary<string, object>()
		{
		};
		
		SendEvent("activated bot of quest kill man", eventData);
	}
	
	public static void QuestComplete(string name)
	{		
		Dictionary<string, object> eventData =  new Dictionary<string, object>()
		{
			{"name", name}
		};
		
		SendEvent("quest complete", eventData);
	}
	
	public static void QuestFailed(string name)
	{		
		Dictionary<string, object> eventData =  new Dictionary<string, object>()
		{
			{"name", name}
		};
		
		SendEvent("quest failed", eventData);
	}
	
	public static void AchivmentSuccess(string name)
	{		
		Dictionary<string, object> eventData =  new Dictionary<string, object>()
		{
			{"name", name}
		};
		
		SendEvent("achivment success", eventData);
	}
	
	public static void LoadGameScene(int level, int coins)
	{	
		Dictionary<string, object> eventData =  new Dictionary<string, object>()
		{
			{"level", level},
			{"count_coins", coins}
		};
		
		SendEvent("load game scene", eventData);
	}
	
	public static void PlayerDied(int level, int countDead, int number_of_quest)
	{		
		Dictionary<string, object> eventData =  new Dictionary<string, object>()
		{
			{"level", level},
			{"count_deads", countDead},
			{"number_quest", number_of_quest}
		};
		
		SendEvent("player died", eventData);
	}

	public static void OpenGunshop(int level, int coins)
	{		
		Dictionary<string, object> eventData =  new Dictionary<string, object>()
		{
			{"level", level},
			{"count_coins", coins}
		};
		
		SendEvent("open gunshop", eventData);
	}

	public static void BuyItem(string name)
	{		
		Dictionary<string, object> eventData =  new Dictionary<string, object>()
		{
			{"name", name}
		};
		
		SendEvent("buy item", eventData);
	}
	
	public static void CloseGunshop(int level, int coins)
	{		
		Dictionary<string, object> eventData =  new Dictionary<string, object>()
		{
			{"level", level},
			{"count_coins", coins}
		};
		
		SendEvent("close gunshop", eventData);
	}

	public static void GetInTheCar(string model)
	{
	}

	public static void GetOutOfTheCar(string model)
	{
	}
	
	public static void NpcDied(string name)
	{		
		Dictionary<string, object> eventData =  new Dictionary<string, object>()
		{
			{"name", name}
		};
		
		SendEvent("npc died", eventData);
	}
	
	public static void OpenCinema(int currentHP, int currentStamine)
	{		
		Dictionary<string, object> eventData =  new Dictionary<string, object>()
		{
			{"current_hp", currentHP},
			{"current_stamine", currentStamine}
		};
		
		SendEvent("open cinema", eventData);
	}
	
	public static void OpenIcecream(int currentHP, int currentStamine)
	{		
		Dictionary<string, object> eventData =  new Dictionary<string, object>()
		{
			{"current_hp", currentHP},
			{"current_stamine", currentStamine}
		};
		
		SendEvent("open icecream", eventData);
	}
	
	public static void OpenHotdog(int currentHP, int currentStamine)
	{		
		Dictionary<string, object> eventData =  new Dictionary<string, object>()
		{
			{"current_hp", currentHP},
			{"current_stamine", currentStamine}
		};
		
		SendEvent("open hotdog", eventData);
	}
	
	public static void OpenCasino(int level, int coins)
	{		
		Dictionary<string, object> eventData =  new Dictionary<string, object>()
		{
			{"level", level},
			{"count_coins", coins}
		};
		
		SendEvent("open casino", eventData);
	}
	
	public static void LevelUp(int currentLevel)
	{		
		Dictionary<string, object> eventData =  new Dictionary<string, object>()
		{
			{"current_level", currentLevel}
		};
		
		SendEvent("level up", eventData);
	}

	public static void CreateMoney()
	{		
		Dictionary<string, object> eventData =  new Dictionary<string, object>()
		{
		};
		
		SendEvent("money create", eventData);
	}

	public static void MissingMoney()
	{		
		Dictionary<string, object> eventData =  new Dictionary<string, object>()
		{
		};
		
		SendEvent("money missing", eventData);
	}

	public static void MoneyReceived()
	{		
		Dictionary<string, object> eventData =  new Dictionary<string, object>()
		{
		};
		
		SendEvent("money received", eventData);
	}
	#endregion

	#region TimerPlay
	public static void TimerFirstMinutes(int seconds)
	{		
		Dictionary<string, object> eventData =  new Dictionary<string, object>()
		{
		};

		string message = string.Format("seconds from start {0}", seconds);
		SendEvent(message, eventData);
	}
	#endregion

	#region RewardedVideo
	public static void OfferRewardedVideo()
	{		
		Dictionary<string, object> eventData =  new Dictionary<string, object>()
		{};
		string message = "offer rewarded video";
		SendEvent(message, eventData);
	}

	public static void ShowRewardedVideo()
	{		
		Dictionary<string, object> eventData =  new Dictionary<string, object>()
		{};
		string message = "show rewarded video";
		SendEvent(message, eventData);
	}
	#endregion

	#region InterstitialAds

	public static void ShowInterstitialAds()
	{
		if (TestPause.Instance != null)
		{
			TestPause.Instance.ShowIntestitialAds();
		}
		
		Dictionary<string, object> eventData =  new Dictionary<string, object>()
		{};
		string message = "show interstitial ads";
		SendEvent(message, eventData);
	}

	public static void FirstAdsShow()
	{		
		Dictionary<string, object> eventData =  new Dictionary<string, object>()
		{};
		string message = "show first ads";
		SendEvent(message, eventData);
	}

	#endregion

	#region StoryMode

	public static void StoryStartEpisodeQuest(int numberEpisode, int numberQuest)
	{		
		Dictionary<string, object> eventData =  new Dictionary<string, object>()
		{};
		string message = string.Format("story_start_episode_{0}_quest_{1}", numberEpisode, numberQuest);
		SendEvent(message, eventData);
	}

	public static void StoryCompleteEpisodeQuest(int numberEpisode, int numberQuest)
	{		
		Dictionary<string, object> eventData =  new Dictionary<string, object>()
		{};
		string message = string.Format("story_complete_episode_{0}_quest_{1}", numberEpisode, numberQuest);
		SendEvent(message, eventData);
	}

	public static void StoryFailedEpisodeQuest(int numberEpisode, int numberQuest)
	{		
		Dictionary<string, object> eventData =  new Dictionary<string, object>()
		{};
		string message = string.Format("story_failed_episode_{0}_quest_{1}", numberEpisode, numberQuest);
		SendEvent(message, eventData);
	}

	#endregion

	#region Tutorial
	[Obsolete]
	public static void TutorialComixComplete()
	{		
		Dictionary<string, object> eventData =  new Dictionary<string, object>()
		{
		};
		string message = "comix_complete";
		SendEvent(message, eventData);
	}
	
	public static void TutorialSkipStep(string nameTutorial, string lastStepsPath)
	{		
		Dictionary<string, object> eventData =  new Dictionary<string, object>()
		{
		};
		string message = string.Format("T_sk_{0}_st_{1}", nameTutorial , lastStepsPath);
		SendEvent(message, eventData);
	}
	
	public static void TutorialCompleteStep(string nameTutorial, int numberStep, int done)
	{		
		Dictionary<string, object> eventData =  new Dictionary<string, object>()
		{
		};
		string message = string.Format("T_comp_{0}_st_{1}_do_{2}", nameTutorial, numberStep, done);
		SendEvent(message, eventData);
	}
	
	public static void TutorialCompleteAll(string nameTutorial, int numberStep)
	{		
		Dictionary<string, object> eventData =  new Dictionary<string, object>()
		{
		};
		string message = string.Format("T_comp_all_{0}_st_{1}", nameTutorial, numberStep);
		SendEvent(message, eventData);
	}
	
	public static void TutorialRequestCheeWhee(int numberStep)
	{		
		Dictionary<string, object> eventData =  new Dictionary<string, object>()
		{
		};
		string message = string.Format("tutorial_request_cheewhee_{0}", numberStep);
		SendEvent(message, eventData);
	}
	#endregion
	
	#region RewardedVideo
	private static int CountRewardSession = 1;
	
	public static void ShowRewardedVideoOffer()
	{
		Dictionary<string, object> eventData =  new Dictionary<string, object>()
		{
		};
		string message = "RV_offer";
		SendEvent(message, eventData);
	}
	
	public static void ShowRewardedVideoStart()
	{
		Dictionary<string, object> eventData =  new Dictionary<string, object>()
		{
		};
		string message = "RV_start_show";
		SendEvent(message, eventData);
	}
	
	public static void ShowRewardedVideoStop()
	{
		Dictionary<string, object> eventData =  new Dictionary<string, object>()
		{
		};
		string message = "RV_stop_show";
		SendEvent(message, eventData);
	}
	
	public static void ShowRewardedVideoCount()
	{
		Dictionary<string, object> eventData =  new Dictionary<string, object>()
		{
		};
		string message = "RV_show_" + CountRewardSession;
		++CountRewardSession;
		SendEvent(message, eventData);
	}
	#endregion
	
	#region AnotherEvent
	
	public static void CustomEventStatic(string nameEvent)
	{		
		Dictionary<string, object> eventData =  new Dictionary<string, object>()
		{
		};
		
		SendEvent(nameEvent, eventData);
	}
	
	private static int _standardReturnTime = 600;
	
	public static void ReturnAfterFirstAds(int time)
	{		
		if (time <= _standardReturnTime)
		{
			Dictionary<string, object> eventData =  new Dictionary<string, object>()
			{
				{"return_time", time},
				{"return_time_10_minutes", "yes"}
			};
			string message = "return after first ads";
			SendEvent(message, eventData);
		}
		else
		{
			Dictionary<string, object> eventData =  new Dictionary<string, object>()
			{
				{"return_time", time},
				{"return_time_10_minutes", "no"}
			};
			string message = "return after first ads";
			SendEvent(message, eventData);
		}
	}
	
	#endregion
	
	public static void SendEvent(string nameEvent, Dictionary<string, object> eventData)
	{
		nameEvent = nameEvent.Replace("(Clone)", string.Empty);
		nameEvent = nameEvent.Replace("(", "_");
		nameEvent = nameEvent.Replace(")", "_");

		int playTime = Math.Max((int)Time.unscaledTime - TestPause.PauseTime, 0);
		eventData.Add("time from start", playTime);
		Analytics.CustomEvent(nameEvent, eventData);

		var parameters = new List<Firebase.Analytics.Parameter>();
		foreach (var customEventData in eventData)
		{
			parameters.Add(new Firebase.Analytics.Parameter(customEventData.Key.Replace(" ", "_"), customEventData.Value.ToString().Replace(" ", "_")));
		}
		Firebase.Analytics.FirebaseAnalytics.LogEvent(nameEvent.Replace(" ", "_"), parameters.ToArray());
	}
}
