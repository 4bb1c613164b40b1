/*
 * Spawns the end-of-tutorial reward window and pays out its rewards when the start button is
 * pressed. ShowEndPanel instantiates the prefab, fills the localized texts, shows only the reward
 * rows that have an amount, and stores the amounts on the instance. CollectReward grants gold and
 * experience on every press. The four consumable amounts are granted only after a rewarded video
 * has finished, which AdsButtonClick records in extraBonus. The start button runs the caller's
 * callback first and CollectReward second.
 */
using UnityEngine;
using UnityEngine.UI;

public class EndTutorialPanel : MonoBehaviour
{
    private const string endPanelName = "EndTutorialPanel";


    [SerializeField]                           
    private Text panelNameTextBox;

    [SerializeField]
    private Text mainTextBox;

    [SerializeField]
    private Text rewardTextBox;

    [SerializeField]
    private Text goldTextBox;
    [SerializeField]
    private Image goldImage;

    [SerializeField]
    private Text expTextBox;
    [SerializeField]
    private Image expImage;

    [SerializeField]
    private Text energySmallTextBox;
    [SerializeField]
    private Image energySmallImage;

    [SerializeField]
    private Text energyBigTextBox;
    [SerializeField]
    private Image energyBigImage;

    [SerializeField]
    private Text healthSmallTextBox;
    [SerializeField]
    private Image healthSmallImage;

    [SerializeField]
    private Text healthBigTextBox;
    [SerializeField]
    private Image healthBigImage;

    [SerializeField]
    private Text startButtonTextBox;

    [SerializeField]
    private Button startButton;

    [SerializeField]
    private RectTransform blocker;

    [SerializeField]
    private Button adsButton;

    [SerializeField]
    private Text bonusTextBox;

    /// <summary>
    /// Amounts copied in by ShowEndPanel; CollectReward reads them back when the start button
    /// fires.
    /// </summary>
    private int goldCount;
    private int expCount;

    private int energySmall;
    private int energyBig;

    private int healthSmall;
    private int healthBig;

    /// <summary>
    /// Set only by the rewarded-video completion callback; it gates the consumable grants in
    /// CollectReward.
    /// </summary>
    private bool extraBonus;

    /// <summary>
    /// The panel is instantiated with worldPositionStays false, so it takes its layout from the
    /// parent. Default amounts of zero hide the matching rows.
    /// </summary>
    public static RectTransform ShowEndPanel(string panelName, string mainText, string startButtonText, string rewatrtText, UnityEngine.Events.UnityAction OnStart, Transform parent, int goldCount = 0, int expCount = 0, int energySmall = 0, int energyBig = 0, int healthSmall = 0, int healthBig = 0)
    {
        RectTransform prefab = Resources.Load<RectTransform>(endPanelName);
        RectTransform retObject = Instantiate<RectTransform>(prefab, parent, false);
        EndTutorialPanel itemParent = retObject.GetComponent<EndTutorialPanel>();

        itemParent.GetComponent<RectTransform>().localScale = Vector3.one;

        itemParent.panelNameTextBox.text = XLocalization.Get(panelName);
        itemParent.mainTextBox.text = XLocalization.Get(mainText);
        itemParent.rewardTextBox.text = XLocalization.Get(rewatrtText);

        itemParent.startButtonTextBox.text = XLocalization.Get(startButtonText);
        // UnityEvent calls listeners in the order they were added, so OnStart runs before
        // CollectReward grants gold and experience.
        itemParent.startButton.onClick.AddListener(OnStart);
        itemParent.startButton.onClick.AddListener(itemParent.CollectReward);

        // The bonus label and extraBonus start off; only a completed rewarded video turns them on.
        itemParent.bonusTextBox.gameObject.SetActive(false);

        itemParent.extraBonus = false;
        
        // Gold and experience rows appear for any non-zero amount, negative ones included, whereas
        // the consumable rows below need a positive amount.
        if (goldCount != 0)
        {
            itemParent.goldImage.enabled = true;
            itemParent.goldTextBox.enabled = true;
            itemParent.goldTextBox.text = goldCount.ToString();
        }
        else
        {
            itemParent.goldImage.enabled = false;
            itemParent.goldTextBox.enabled = false;
        }

        if (expCount != 0)
        {
            itemParent.expImage.enabled = true;
            itemParent.expTextBox.enabled = true;
            itemParent.expTextBox.text = expCount.ToString();
        }
        else
        {
            itemParent.expImage.enabled = false;
            itemParent.expTextBox.enabled = false;
        }

        if (energySmall > 0)
        {
            itemParent.energySmallImage.enabled = true;
            itemParent.energySmallTextBox.enabled = true;
            // Consumable rows append a space and the localized "pc_main" string, so an energySmall
            // of 3 reads as 3, a space, then that text.
            itemParent.energySmallTextBox.text = energySmall.ToString() + " " + XLocalization.Get("pc_main");
        }
        else
        {
            itemParent.energySmallImage.enabled = false;
            itemParent.energySmallTextBox.enabled = false;
        }

        if (energyBig > 0)
        {
            itemParent.energyBigImage.enabled = true;
            itemParent.energyBigTextBox.enabled = true;
            itemParent.energyBigTextBox.text = energyBig.ToString() + " " + XLocalization.Get("pc_main");
        }
        else
        {
            itemParent.energyBigImage.enabled = false;
            itemParent.energyBigTextBox.enabled = false;
        }

        if (healthSmall > 0)
        {
            itemParent.healthSmallImage.enabled = true;
            itemParent.healthSmallTextBox.enabled = true;
            itemParent.healthSmallTextBox.text = healthSmall.ToString() + " " + XLocalization.Get("pc_main");
        }
        else
        {
            itemParent.healthSmallImage.enabled = false;
            itemParent.healthSmallTextBox.enabled = false;
        }

        if (healthBig > 0)
        {
            itemParent.healthBigImage.enabled = true;
            itemParent.healthBigTextBox.enabled = true;
            itemParent.healthBigTextBox.text = healthBig.ToString() + " " + XLocalization.Get("pc_main");
        }
        else
        {
            itemParent.healthBigImage.enabled = false;
            itemParent.healthBigTextBox.enabled = false;
        }

        // Stored even when a row is hidden; CollectReward passes these amounts to the managers
        // unchanged, zeros included.
        itemParent.goldCount = goldCount;
        itemParent.expCount = expCount;
        itemParent.energySmall = energySmall;
        itemParent.energyBig = energyBig;
        itemParent.healthSmall = healthSmall;
        itemParent.healthBig = healthBig;

        return itemParent.GetComponent<RectTransform>();
    }

    public void AdsButtonClick()
    {
        // Logs the offer, start and count analytics events on every press, before it is known
        // whether a video can play.
        MediatorUnityAnalytics.ShowRewardedVideoOffer();
        MediatorUnityAnalytics.ShowRewardedVideoStart();
        MediatorUnityAnalytics.ShowRewardedVideoCount();

        // Wrapped in an action so the same request can run at once or be passed to
        // NoInternetWindow.Show when no video is ready.
        System.Action ShowRewardedVideo = delegate ()
        {
            AdsManager.Instance.ShowRewardedVideo(delegate 
            {
                MediatorUnityAnalytics.CustomEventStatic("RV_complete_tutorial");
                MediatorUnityAnalytics.ShowRewardedVideoStop();

                extraBonus = true;
                adsButton.gameObject.SetActive(false);
                blocker.gameObject.SetActive(false);
                bonusTextBox.gameObject.SetActive(true);
            });
            
        };

        // When no video is ready, the panel hides itself and hands NoInternetWindow the show
        // action plus a callback that re-activates this panel.
        if (AdsManager.Instance.IsReadyRewardedVideo())
        {
            ShowRewardedVideo.Invoke();
        }
        else
        {
            this.gameObject.SetActive(false);
            NoInternetWindow.Show(ShowRewardedVideo, () => this.gameObject.SetActive(true));
        }
    }

    /// <summary>
    /// Grants gold and medal-hero experience and launches collect particles from each reward icon
    /// toward its HUD element, passing the amount along as well.
    /// </summary>
    private void CollectReward()
    {
        AchievementsManager.AddGold(goldCount);
        UIParticlesManager.Instance.CreateDirectedUIParticles(ParticlesType.UICollectGold, goldImage.transform.position, UIElement.charHoodGold, goldCount);

        AchievementsManager.AddMedalHeroes(expCount);
        UIParticlesManager.Instance.CreateDirectedUIParticles(ParticlesType.UICollectXP, expImage.transform.position, UIElement.charHoodXP, expCount);

        // Consumables are granted only after a completed rewarded video. Without one, their rows
        // are still shown but nothing is added.
        if (extraBonus)
        {
            HeroesConsumables.EnergySmall += energySmall;
            HeroesConsumables.EnergyBig += energyBig;

            HeroesConsumables.HealthSmall += healthSmall;
            HeroesConsumables.HealthBig += healthBig;

            UIParticlesManager.Instance.CreateDirectedUIParticles(ParticlesType.UICollectHP, healthSmallImage.transform.position, UIElement.charAvatar, healthSmall);
            UIParticlesManager.Instance.CreateDirectedUIParticles(ParticlesType.UICollectHP, healthBigImage.transform.position, UIElement.charAvatar, healthBig);
            UIParticlesManager.Instance.CreateDirectedUIParticles(ParticlesType.UICollectEnergy, energySmallImage.transform.position, UIElement.charAvatar, energySmall);
            UIParticlesManager.Instance.CreateDirectedUIParticles(ParticlesType.UICollectEnergy, energyBigImage.transform.position, UIElement.charAvatar, energyBig);
        }
    }
}
