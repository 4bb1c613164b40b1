/*
 * Checks buying small health potions for gold or for a video, drinking them from the hot slot, the
 * low-health events, and the menu's back and restart. Start saves the gold and the potion count
 * with the first tutorial marked done, and Hero takes the CharLife of the Player-tagged object.
 * Gold and stock are read back through AchievementsManager and HeroesConsumables, and show prints
 * the slot and the hero's health out of 100.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MarketTests
{
	private const string Slot = "HUD/HotSlot";
	private const string MarketBuy = "Menu/MarketWindow/HealthPotion/BuyButton";

	/// <summary>
	/// A start after the tutorial, with the gold and the small health potions given.
	/// </summary>
	private static Play Start(int gold, int potions)
	{
		Play play = Play.Returning(("Gold", gold), ("HealthSmall", potions));
		play.Run("wait 0.5");
		return play;
	}

	private static CharLife Hero()
	{
		return GameObject.FindGameObjectWithTag("Player").GetComponent<CharLife>();
	}

	[Fact]
	public void MarketSellsForGoldAndTheHotSlotDrinksAndBuys()
	{
		using (Play play = Start(150, 0))
		{
			// A potion costs 100: 150 gold buys one and leaves 50, and a second tap with only 50
			// changes nothing.
			play.Run("tap HUD/CharacterButton", "tap Menu/CharacterWindow/HealthPotion/MarketButton", "tap " + MarketBuy);
			Assert.Equal(50, AchievementsManager.CurrentGold);
			Assert.Equal(1, HeroesConsumables.HealthSmall);
			play.Run("tap " + MarketBuy);
			Assert.Equal(50, AchievementsManager.CurrentGold);
			Assert.Equal(1, HeroesConsumables.HealthSmall);
			play.Run("tap Menu/MarketWindow/BackButton", "tap Menu/CharacterWindow/BackButton");

			// Drinking at 10 health gives 40, so a potion heals 30. With no potions left, the
			// slot's count reads Buy.
			Hero().currentHealth = 10f;
			string shown = play.Run("tap " + Slot + "/ActionButton", "wait 0.5", "show " + Slot, "show Hero");
			Assert.Contains("Count \"Buy\"", shown);
			Assert.Contains("[health 40/100]", shown);
			Assert.Equal(0, HeroesConsumables.HealthSmall);

			// Gold topped up to 100 opens the buy window at price 100. Confirming spends it all
			// and drinks at once, taking health from 40 to 70, and quit writes Gold 0 to the prefs
			// file.
			AchievementsManager.AddGold(50);
			shown = play.Run("tap " + Slot + "/BuyButton", "show Menu/BuyConsumablesWindow");
			Assert.Contains("Price \"100\"", shown);
			shown = play.Run("tap Menu/BuyConsumablesWindow/Window/ConfirmButton", "show Hero", "quit");
			Assert.Contains("[health 70/100]", shown);
			Assert.Contains("Gold\t0", System.IO.File.ReadAllText(play.PrefsFile));
		}
	}

	[Fact]
	public void GoldIsCheckedAgainWhenThePurchaseIsConfirmed()
	{
		using (Play play = Start(100, 0))
		{
			Hero().currentHealth = 50f;
			play.Run("tap " + Slot + "/BuyButton");
			// One gold is taken after the window opens and before confirming. With 99 left the
			// purchase must fail, leaving gold at 99 and health at 50.
			AchievementsManager.RemoveGold(1);
			play.Run("tap Menu/BuyConsumablesWindow/Window/ConfirmButton");
			Assert.Equal(99, AchievementsManager.CurrentGold);
			Assert.Equal(50f, Hero().currentHealth);
		}
	}

	[Fact]
	public void APotionBoughtForGoldThatTheHeroIsTooHealthyToDrinkStaysInStock()
	{
		using (Play play = Start(100, 0))
		{
			// Health is not lowered, so the potion bought here is kept in stock: gold drops to 0
			// and the count rises to 1.
			play.Run("tap " + Slot + "/BuyButton", "tap Menu/BuyConsumablesWindow/Window/ConfirmButton");
			Assert.Equal(0, AchievementsManager.CurrentGold);
			Assert.Equal(1, HeroesConsumables.HealthSmall);
		}
	}

	[Fact]
	public void ClosingTheBuyPopupBuysNothing()
	{
		using (Play play = Start(100, 0))
		{
			Hero().currentHealth = 50f;
			// Closing the window spends nothing and removes it.
			play.Run("tap " + Slot + "/BuyButton", "tap Menu/BuyConsumablesWindow/Window/CloseButton");
			Assert.Equal(100, AchievementsManager.CurrentGold);
			Assert.Equal(50f, Hero().currentHealth);
			Assert.Null(Host.Find("Menu/BuyConsumablesWindow/Window"));
		}
	}

	[Fact]
	public void PotionForAVideoIsGivenOnlyAfterTheVideo()
	{
		using (Play play = Start(0, 0))
		{
			Hero().currentHealth = 50f;
			// With 0 gold and no video loaded, the buy button opens the no-internet window instead
			// of the ads offer.
			play.Run("tap " + Slot + "/BuyButton");
			Assert.NotNull(Host.Find("HUD/NoInternetWindow/Window"));
			Assert.Null(Host.Find("Menu/BuyConsumablesWindowAds/Window"));
			play.Run("tap HUD/NoInternetWindow/Window/CloseButton");

			AdsManager.Instance.LoadRewardedVideo();
			// Once LoadRewardedVideo has run, the slot offers a video. Health changes only on
			// confirming, from 50 to 80, and gold stays 0.
			string shown = play.Run("wait 0.2", "show " + Slot, "tap " + Slot + "/BuyButton", "show Menu/BuyConsumablesWindowAds");
			Assert.Contains("Add [image video]", shown);
			Assert.Contains("ConfirmButton", shown);
			Assert.Equal(50f, Hero().currentHealth);
			play.Run("tap Menu/BuyConsumablesWindowAds/Window/ConfirmButton");
			Assert.Equal(80f, Hero().currentHealth);
			Assert.Equal(0, AchievementsManager.CurrentGold);
		}
	}

	[Fact]
	public void LowHealthEventsFireOnCrossingSeventeenPercentAndTheSlotFlashes()
	{
		using (Play play = Start(0, 1))
		{
			int low = 0;
			int restored = 0;
			Action onLow = () => low++;
			Action onRestored = () => restored++;
			ControllerHealthPlayer.LowHealthPlayer += onLow;
			ControllerHealthPlayer.RestoreLowHealthPlayer += onRestored;
			try
			{
				// At 18 health nothing fires, at 17 LowHealthPlayer fires once, and at 5 it does
				// not fire again. Against a maximum of 100, 17 is the seventeen percent line.
				Hero().currentHealth = 18f;
				Hero().currentHealth = 17f;
				Hero().currentHealth = 5f;
				Assert.Equal((1, 0), (low, restored));
				Assert.Contains("alpha", play.Run("wait 0.3", "show " + Slot + "/Icon"));
				// One flash takes 2π/4.5 seconds, about 1.4.
				float alpha = Host.Find(Slot + "/Icon").GetComponent<Image>().color.a;
				play.Run("wait 1.4");
				Assert.Equal(alpha, Host.Find(Slot + "/Icon").GetComponent<Image>().color.a, 0.02f);

				// 17.5 and then 60 together fire the restore event just once, and the slot icon
				// stops flashing.
				Hero().currentHealth = 17.5f;
				Hero().currentHealth = 60f;
				Assert.Equal((1, 1), (low, restored));
				Assert.DoesNotContain("alpha", play.Run("wait 0.1", "show " + Slot + "/Icon"));
			}
			finally
			{
				// The events are static, so the handlers are removed in finally, where later tests
				// cannot trip over them.
				ControllerHealthPlayer.LowHealthPlayer -= onLow;
				ControllerHealthPlayer.RestoreLowHealthPlayer -= onRestored;
			}
		}
	}

	[Fact]
	public void BackClosesTheWindowOnTopAndRestartBuildsTheSceneAgain()
	{
		using (Play play = Start(0, 0))
		{
			play.Run("tap HUD/CharacterButton", "tap Menu/CharacterWindow/HealthPotion/MarketButton");
			// Back from the market returns to the character window's state, not to the game.
			Assert.Equal(GameMenu.State.Market, GameMenu.Instance.state);
			play.Run("tap Menu/MarketWindow/BackButton");
			Assert.Null(Host.Find("Menu/MarketWindow"));
			Assert.Equal(GameMenu.State.Character, GameMenu.Instance.state);

			Hero().currentHealth = 10f;
			// OnRestart rebuilds the scene: health is 100 again, the state is Game and the
			// character window is gone.
			GameMenu.Instance.OnRestart();
			play.Run("wait 0.1");
			Assert.Equal(100f, Hero().currentHealth);
			Assert.Equal(GameMenu.State.Game, GameMenu.Instance.state);
			Assert.Null(Host.Find("Menu/CharacterWindow"));
		}
	}
}
