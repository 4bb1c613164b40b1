/*
 * Modal reward panel shown when the tutorial is skipped. ShowSkipPanel loads the prefab from
 * Resources, disables every other enabled canvas found, shows only non-zero consumable rewards and
 * wires the buttons. Watching a rewarded video sets extraBonus and swaps the collect button for
 * the bonus button. OnClickCollectButton grants gold and experience, plus consumables only when
 * extraBonus is set, then re-enables the hidden canvases and destroys the panel.
 */
using System;

using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class SkipTutorialDonePanel : MonoBehaviour
{
	/// <summary>
	/// Resource path used by ShowSkipPanel to load the panel prefab.
	/// </summary>
	private const string endPanelName = "SkipTutorialDonePanel";

	private int rewardEnergySmall;
	private int rewardEnergyBig;
	private int rewardHealthSmall;
	private int rewardHealthBig;
	private int rewardGold;
	private int rewardExp;

	[SerializeField]
	private Text energySmallText;
	[SerializeField]
	private Text energyBigText;
	[SerializeField]
	private Text healthSmallText;
	[SerializeField]
	private Text healthBigText;
	[SerializeField]
	private Image energySmallImage;
	[SerializeField]
	private Image energyBigImage;
	[SerializeField]
	private Image healthSmallImage;
	[SerializeField]
	private Image healthBigImage;
	[SerializeField]
	private Button collectButton;
	[SerializeField]
	private Button bonusButton;
	[SerializeField]
	private Button adsButton;
	[SerializeField]
	private Text bonusText;
	[SerializeField]
	private RectTransform blocker;

	/// <summary>
	/// Set only after a rewarded video finishes; decides whether the consumable rewards are
	/// granted.
	/// </summary>
	private bool extraBonus;

	private Canvas _canvas;
	/// <summary>
	/// Canvases that were enabled when the panel opened, including its own; OnClickCollectButton
	/// re-enables them.
	/// </summary>
	private Canvas[] _activeCanvases;

	public void AdsButtonOnClick()
	{
		MediatorUnityAnalytics.ShowRewardedVideoOffer();
		MediatorUnityAnalytics.ShowRewardedVideoCount();
		MediatorUnityAnalytics.ShowRewardedVideoStart();

		// Wrapped in a delegate so it can run at once or later as the first callback passed to
		// NoInternetWindow.
		Action onAdLoaded = () =>
		{
			AdsManager.Instance.ShowRewardedVideo(() =>
			{
				MediatorUnityAnalytics.CustomEventStatic("RV_skip_tutorial");
				MediatorUnityAnalytics.ShowRewardedVideoStop();
				// After the video, the ad button and blocker are hidden and the bonus text and
				// button replace the collect button.
				extraBonus = true;
				adsButton.gameObject.SetActive(false);
				blocker.gameObject.SetActive(false);
				bonusText.gameObject.SetActive(true);
				collectButton.gameObject.SetActive(false);
				bonusButton.gameObject.SetActive(true);
			});
		};

		if (AdsManager.Instance.IsReadyRewardedVideo())
		{
			onAdLoaded();
		}
		else
		{
			// The panel is hidden while the no-internet window is up; the second callback passed
			// reactivates it.
			gameObject.SetActive(false);

			NoInternetWindow.Show(onAdLoaded, () =>
			{
				gameObject.SetActive(true);
			});
		}
	}

	public void OnClickCollectButton()
	{
		// Consumables and their particle effects appear only after a watched video; gold and
		// experience are always granted.
		if (extraBonus)
		{
			HeroesConsumables.EnergySmall += rewardEnergySmall;
			UIParticlesManager.Instance.CreateDirectedUIParticles(ParticlesType.UICollectEnergy, energySmallImage.transform.position, UIElement.charAvatar, rewardEnergySmall);

			HeroesConsumables.EnergyBig += rewardEnergyBig;
			UIParticlesManager.Instance.CreateDirectedUIParticles(ParticlesType.UICollectEnergy, energyBigImage.transform.position, UIElement.charAvatar, rewardEnergyBig);

			HeroesConsumables.HealthSmall += rewardHealthSmall;
			UIParticlesManager.Instance.CreateDirectedUIParticles(ParticlesType.UICollectHP, healthSmallImage.transform.position, UIElement.charAvatar, rewardHealthSmall);

			HeroesConsumables.HealthBig += rewardHealthBig;
			UIParticlesManager.Instance.CreateDirectedUIParticles(ParticlesType.UICollectHP, healthBigImage.transform.position, UIElement.charAvatar, rewardHealthBig);
		}
		UIParticlesManager.Instance.CreateDirectedUIParticles(ParticlesType.UICollectGold, transform.position, UIElement.charHoodGold, rewardGold);
		UIParticlesManager.Instance.CreateDirectedUIParticles(ParticlesType.UICollectXP, transform.position, UIElement.charHoodXP, rewardExp);

		AchievementsManager.AddGold(rewardGold);
		AchievementsManager.AddMedalHeroes(rewardExp);

		// Clears the app-wide pause flag before the hidden canvases are restored.
		AppInfo.Instance.Pause = false;

		foreach (Canvas canvas in _activeCanvases)
		{
			// Skips canvases destroyed since the panel opened.
			if (canvas)
			{
				canvas.enabled = true;
			}
		}

		// Destroying the panel here means the caller's callback, added after this handler, runs
		// with the panel already being destroyed.
		Destroy(gameObject);
	}


	/// <summary>
	/// Creates and configures the panel and returns it so the caller can destroy it later.
	/// </summary>
	public static SkipTutorialDonePanel ShowSkipPanel(int rewardEnergySmall, int rewardEnergyBig, int rewardHealthSmall, int rewardHealthBig,
													  int rewardGold, int rewardExp, UnityAction callOnCollectReward)
	{
		SkipTutorialDonePanel template = Resources.Load<SkipTutorialDonePanel>(endPanelName);
		SkipTutorialDonePanel instane = Instantiate(template);

		// Only the first canvas found in the panel is kept enabled; any other canvas in it is
		// disabled with the rest.
		instane._canvas = instane.GetComponentInChildren<Canvas>();
		// Snapshot of enabled canvases taken after instantiation, so OnClickCollectButton can
		// restore exactly these.
		instane._activeCanvases = Array.FindAll(FindObjectsOfType<Canvas>(), canvas => canvas.enabled);
		foreach (Canvas canvas in instane._activeCanvases)
		{
			if (canvas != instane._canvas)
			{
				canvas.enabled = false;
			}
		}

		// A zero reward hides its icon and text; e.g. 3 shows "3 " followed by the localized text
		// for key pc_main.
		if (rewardEnergySmall != 0)
		{
			instane.energySmallImage.enabled = true;
			instane.energySmallText.enabled = true;
			instane.energySmallText.text = rewardEnergySmall.ToString() + " " + XLocalization.Get("pc_main");
		}
		else
		{
			instane.energySmallImage.enabled = false;
			instane.energySmallText.enabled = false;
		}

		if (rewardEnergyBig != 0)
		{
			instane.energyBigImage.enabled = true;
			instane.energyBigText.enabled = true;
			instane.energyBigText.text = rewardEnergyBig.ToString() + " " + XLocalization.Get("pc_main");
		}
		else
		{
			instane.energyBigImage.enabled = false;
			instane.energyBigText.enabled = false;
		}

		if (rewardHealthSmall != 0)
		{
			instane.healthSmallImage.enabled = true;
			instane.healthSmallText.enabled = true;
			instane.healthSmallText.text = rewardHealthSmall.ToString() + " " + XLocalization.Get("pc_main");
		}
		else
		{
			instane.healthSmallImage.enabled = false;
			instane.healthSmallText.enabled = false;
		}

		if (rewardHealthBig != 0)
		{
			instane.healthBigImage.enabled = true;
			instane.healthBigText.enabled = true;
			instane.healthBigText.text = rewardHealthBig.ToString() + " " + XLocalization.Get("pc_main");
		}
		else
		{
			instane.healthBigImage.enabled = false;
			instane.healthBigText.enabled = false;
		}

		// Amounts are stored for OnClickCollectButton to grant later.
		instane.rewardEnergySmall = rewardEnergySmall;
		instane.rewardEnergyBig = rewardEnergyBig;

		instane.rewardHealthSmall = rewardHealthSmall;
		instane.rewardHealthBig = rewardHealthBig;

		instane.rewardGold = rewardGold;
		instane.rewardExp = rewardExp;

		// The panel's own handler is added first, so rewards are granted before the caller's
		// callback.
		instane.collectButton.onClick.AddListener(instane.OnClickCollectButton);
		// With a null callback, this code adds no listener to the bonus button.
		if (callOnCollectReward != null)
		{
			instane.collectButton.onClick.AddListener(callOnCollectReward);
			instane.bonusButton.onClick.AddListener(callOnCollectReward);
		}

		return instane;
	}
}
