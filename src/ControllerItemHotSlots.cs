/*
 * Runs one consumable quick-use slot: every 0.1 s of real time UpdateData weighs the item's stock,
 * the player's gold and rewarded-ad readiness to choose the visible button, count text and badge.
 * The use button applies the item to the tagged player through ActionItem. The buy button opens a
 * gold purchase, a rewarded-video offer or the market, in the same order UpdateData ranks the
 * badge. Static low-health and low-energy events set FlashingLow, which Update turns into a
 * pulsing alpha. Awake's cached references must exist before Start wires the buttons and first
 * refreshes the slot.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.Characters.ThirdPerson;

public class ControllerItemHotSlots : MonoBehaviour
{
    [SerializeField]
    private ItemInventory currentItem;

    /// <summary>
    /// Item applied after a watched rewarded video; its icon, name, description and price fill the
    /// ad offer window instead of currentItem's.
    /// </summary>
    [SerializeField]
    private ItemInventory itemForAds;

    [SerializeField]
    private Text CountItem;

    [SerializeField]
    private Image SpriteItem;

    /// <summary>
    /// Angular speed of the low-stat pulse: alpha is 0.5 + cos(_time × 4.5) / 2, which swings
    /// between 0 and 1 with a period of 2π / 4.5 ≈ 1.4 s.
    /// </summary>
    private float _imageFlashingFrequency = 4.5f;

    /// <summary>
    /// Grey, partly transparent tint for an empty slot after the tutorial while it is not flashing.
    /// </summary>
    private Color _notEnoughColor = new Color(0.65f, 0.65f, 0.65f, 0.65f);

    private Sprite _normalSprite;

    [SerializeField]
    private Sprite _noAdsSprite;

    [SerializeField]
    private Button ActionButton;

    [SerializeField]
    private Button GotoBuyButton;

    private Image GoToBuyImage;

    /// <summary>
    /// When set, the second callback of either purchase window restarts the level through GameMenu.
    /// </summary>
    [SerializeField]
    private bool reloadScenes;

    /// <summary>
    /// Corner badge on an empty slot: the gold sprite for a gold purchase, the ad sprite for a
    /// rewarded-video offer, or hidden.
    /// </summary>
    [SerializeField]
    private Image _addImage;

    [SerializeField]
    private Sprite _goldSprite;

    [SerializeField]
    private Sprite _adsSprite;

    private float _lastTime;

    private const string tagPlayer = "Player";

    private float _time;

    /// <summary>
    /// True while health or energy is low and the slot holds the matching kind of item; only the
    /// four event handlers change it.
    /// </summary>
    private bool FlashingLow;

    private bool isProgressTutorial;

    private void Awake()
    {
        // Both lookups must happen before Start, because CheckStockOrRewardedVideo may replace
        // SpriteItem's sprite and UpdateData writes to GoToBuyImage.
        this.GoToBuyImage = this.GotoBuyButton.GetComponent<Image>();
        this._normalSprite = this.SpriteItem.sprite;
    }

    private void Start()
    {
        this.InitButtonClick();
        this.UpdateData();
        this.CheckStockOrRewardedVideo();
    }

    /// <summary>
    /// Tests stock and rewarded-ad readiness. With stock above zero it returns true without asking
    /// the ad manager; with zero stock it also swaps the slot sprite as a side effect.
    /// </summary>
    private bool CheckStockOrRewardedVideo()
    {
        if (this.currentItem.CurrentCountMainCharacter > 0)
        {
            this.SpriteItem.sprite = this._normalSprite;
            return true;
        }
        this.SpriteItem.sprite = ((!AdsManager.Instance.IsReadyRewardedVideo()) ? this._noAdsSprite : this._normalSprite);
        return AdsManager.Instance.IsReadyRewardedVideo();
    }

    private void OnEnable()
    {
        // Low-stat events fire on threshold crossings, so health is checked here. At or below 17 %
        // of maximum (34 of 200) a health slot starts flashing at once; above it, flashing stops.
        // Energy has no such check and waits for the next energy event.
        if (ControllerHealthPlayer.CurrentHealth <= ControllerHealthPlayer.MaxHealth * 0.17)
        {
            this.ControllerHealthPlayerOnLowHealthPlayer();
        }
        else
        {
            this.ControllerHealthPlayerOnRestoreLowHealthPlayer();
        }
        // These are static events, so the handlers must be removed in OnDisable or the events
        // would keep calling this slot after it is disabled.
        ControllerEnegryPlayer.LowEnergyPlayer += this.ControllerEnegryPlayerOnLowEnergyPlayer;
        ControllerEnegryPlayer.RestoreEnergyPlayer += this.ControllerEnegryPlayerOnRestoreEnergyPlayer;
        ControllerHealthPlayer.LowHealthPlayer += this.ControllerHealthPlayerOnLowHealthPlayer;
        ControllerHealthPlayer.RestoreLowHealthPlayer += this.ControllerHealthPlayerOnRestoreLowHealthPlayer;
    }

    private void OnDisable()
    {
        ControllerEnegryPlayer.LowEnergyPlayer -= this.ControllerEnegryPlayerOnLowEnergyPlayer;
        ControllerEnegryPlayer.RestoreEnergyPlayer -= this.ControllerEnegryPlayerOnRestoreEnergyPlayer;
        ControllerHealthPlayer.LowHealthPlayer -= this.ControllerHealthPlayerOnLowHealthPlayer;
        ControllerHealthPlayer.RestoreLowHealthPlayer -= this.ControllerHealthPlayerOnRestoreLowHealthPlayer;
    }

    private void ControllerHealthPlayerOnRestoreLowHealthPlayer()
    {
        // Each handler reacts only when the item fits its stat, so an energy event never stops a
        // health slot flashing; Money and SuperHeroCoins slots never flash.
        if (this.currentItem.CurrentTypeAction == ItemInventory.TypeAction.Health || this.currentItem.CurrentTypeAction == ItemInventory.TypeAction.BigHealth)
        {
            this.FlashingLow = false;
        }
    }

    private void ControllerHealthPlayerOnLowHealthPlayer()
    {
        if (this.currentItem.CurrentTypeAction == ItemInventory.TypeAction.Health || this.currentItem.CurrentTypeAction == ItemInventory.TypeAction.BigHealth)
        {
            this.FlashingLow = true;
        }
    }

    private void ControllerEnegryPlayerOnRestoreEnergyPlayer()
    {
        if (this.currentItem.CurrentTypeAction == ItemInventory.TypeAction.Energy || this.currentItem.CurrentTypeAction == ItemInventory.TypeAction.BigEnergy)
        {
            this.FlashingLow = false;
        }
    }

    private void ControllerEnegryPlayerOnLowEnergyPlayer()
    {
        if (this.currentItem.CurrentTypeAction == ItemInventory.TypeAction.Energy || this.currentItem.CurrentTypeAction == ItemInventory.TypeAction.BigEnergy)
        {
            this.FlashingLow = true;
        }
    }

    private void InitButtonClick()
    {
        this.ActionButton.onClick.AddListener(delegate
        {
            Debug.Log("Action button");
            this.ActionItem(this.currentItem);
        });
        this.GotoBuyButton.onClick.AddListener(delegate
        {
            // Enough gold: offer a direct purchase. For example, 120 gold against a price of 50
            // passes, since 120 − 50 = 70 ≥ 0.
            if (AchievementsManager.CurrentGold - this.currentItem.Price >= 0)
            {
                Sprite icon = this.currentItem.Icon;
                string name = this.currentItem.Name;
                string description = this.currentItem.Description;
                int price = this.currentItem.Price;
                BuyConsumablesWindow.Show(icon, name, description, price, delegate
                {
                    // Gold is checked again on confirm because it may have changed while the
                    // window was open; with too little, the confirm does nothing.
                    if (AchievementsManager.CurrentGold - this.currentItem.Price < 0)
                    {
                        return;
                    }
                    AchievementsManager.RemoveGold(this.currentItem.Price);
                    // A health potion is drunk from the stock, so one bought while the hero is too
                    // healthy to drink it stays there.
                    if (this.currentItem.CurrentTypeAction == ItemInventory.TypeAction.Health || this.currentItem.CurrentTypeAction == ItemInventory.TypeAction.BigHealth)
                    {
                        this.AddItemCharacter();
                    }
                    // Energy items are drunk at once with no stock change; health items go through
                    // ActionItem's 96 % check, which may spend the unit just added.
                    this.ActionItem(this.currentItem);
                }, delegate
                {
                    if (this.reloadScenes)
                    {
                        GameMenu.Instance.OnRestart();
                    }
                });
            }
            else if (this.currentItem.CurrentTypeAction == ItemInventory.TypeAction.BigEnergy || this.currentItem.CurrentTypeAction == ItemInventory.TypeAction.Health)
            {
                // Not enough gold for a BigEnergy or Health item: offer itemForAds for a rewarded
                // video. The buy button is visible only while stock is zero, so this check in
                // effect reports whether an ad is ready.
                if (this.CheckStockOrRewardedVideo())
                {
                    MediatorUnityAnalytics.ShowRewardedVideoOffer();
                    BuyConsumablesWindowAds.Show(this.itemForAds.Icon, this.itemForAds.Name, this.itemForAds.Description, this.itemForAds.Price, delegate
                    {
                        MediatorUnityAnalytics.ShowRewardedVideoCount();
                        MediatorUnityAnalytics.ShowRewardedVideoStart();
                        AdsManager.Instance.ShowRewardedVideo(delegate
                        {
                            this.ActionItem(this.itemForAds);
                        });
                    }, delegate
                    {
                        MediatorUnityAnalytics.CustomEventStatic("RV_fighting_consumable");
                        MediatorUnityAnalytics.ShowRewardedVideoStop();
                        if (this.reloadScenes)
                        {
                            GameMenu.Instance.OnRestart();
                        }
                    });
                }
                else
                {
                    this.CheckInternetClick();
                }
            }
            else
            {
                // Any other unaffordable item opens the market in the character panel.
                // UpdateNeededPanel runs between setting and reading NeededUIPanel, so the UI
                // manager receives whatever value that call leaves.
                PlayerState.Instance.NeededUIPanel = UIPanelState.character;
                PlayerState.Instance.UpdateNeededPanel();
                UIPanelState neededUIPanel = PlayerState.Instance.NeededUIPanel;
                GTAUIManager.Instance.UIType = neededUIPanel;
                CharacterMenu.Instance.DirtyOpenMarket();
            }
        });
    }

    private void CheckInternetClick()
    {
        // Shows a retry window while no rewarded video is ready. Its first callback checks again
        // and either plays the video for itemForAds or reopens the window through this method, so
        // retries continue until an ad loads or the second, empty callback is taken.
        if (!this.CheckStockOrRewardedVideo())
        {
            NoInternetWindow.Show(delegate
            {
                if (this.CheckStockOrRewardedVideo())
                {
                    MediatorUnityAnalytics.ShowRewardedVideoCount();
                    MediatorUnityAnalytics.ShowRewardedVideoStart();
                    AdsManager.Instance.ShowRewardedVideo(delegate
                    {
                        this.ActionItem(this.itemForAds);
                    });
                }
                else
                {
                    this.CheckInternetClick();
                }
            }, delegate
            {
            });
        }
    }

    private void UpdateData()
    {
        // During the tutorial the slot always offers the use button with the normal sprite and no
        // count, since ActionItem spends no stock until the tutorial is passed.
        bool tutorialPassed = FirstExperienceController.FirstExpirienceController.Instance.GetProgress(TutorialType.tutorial);
        this.isProgressTutorial = !tutorialPassed;
        if (!tutorialPassed)
        {
            this.SpriteItem.sprite = this._normalSprite;
            this.CountItem.text = string.Empty;
            this.ActionButton.gameObject.SetActive(true);
            this.GotoBuyButton.gameObject.SetActive(false);
            this._addImage.enabled = false;
            return;
        }
        bool stockOrVideoReady = this.CheckStockOrRewardedVideo();
        if (this.currentItem.CurrentCountMainCharacter > 0)
        {
            this.CountItem.text = this.currentItem.CurrentCountMainCharacter.ToString();
            this.ActionButton.gameObject.SetActive(true);
            this.GotoBuyButton.gameObject.SetActive(false);
            this._addImage.enabled = false;
        }
        else
        {
            this._addImage.enabled = true;
            this.CountItem.text = XLocalization.Get("need_to_renew");
            this.ActionButton.gameObject.SetActive(false);
            this.GotoBuyButton.gameObject.SetActive(true);
            // Gold badge when the price is affordable, and also for Energy and BigHealth, which
            // the click handler sends to the purchase window or the market.
            if (AchievementsManager.CurrentGold >= this.currentItem.Price || this.currentItem.CurrentTypeAction == ItemInventory.TypeAction.Energy || this.currentItem.CurrentTypeAction == ItemInventory.TypeAction.BigHealth)
            {
                this._addImage.sprite = this._goldSprite;
            }
            else if (this.currentItem.CurrentTypeAction == ItemInventory.TypeAction.BigEnergy || this.currentItem.CurrentTypeAction == ItemInventory.TypeAction.Health)
            {
                // Ad offer case: the buy image copies the slot sprite, which is _noAdsSprite when
                // no ad is ready, and in that case the badge is hidden.
                this.GoToBuyImage.sprite = this.SpriteItem.sprite;
                if (!stockOrVideoReady)
                {
                    this._addImage.enabled = false;
                }
                else
                {
                    this._addImage.enabled = true;
                    this._addImage.sprite = this._adsSprite;
                }
            }
            else
            {
                this._addImage.enabled = false;
            }
        }
    }

    private void Update()
    {
        // Unscaled time keeps the 0.1 s refresh running while Time.timeScale is 0; at 60 fps it
        // fires about every sixth frame.
        this._lastTime += Time.unscaledDeltaTime;
        if (this._lastTime >= 0.1f)
        {
            this._lastTime = 0f;
            this.UpdateData();
        }
        if (this.isProgressTutorial)
        {
            // The pulse keeps the sprite's RGB and rewrites only alpha; the buy image, badge and
            // count text copy the same colour.
            if (this.FlashingLow)
            {
                this.SpriteItem.color = new Vector4(this.SpriteItem.color.r, this.SpriteItem.color.g, this.SpriteItem.color.b, 0.5f + Mathf.Cos(this._time * this._imageFlashingFrequency) / 2f);
                this.GoToBuyImage.color = this.SpriteItem.color;
                this._addImage.color = this.SpriteItem.color;
                this.CountItem.color = this.SpriteItem.color;
            }
            else
            {
                this.SpriteItem.color = Color.white;
                this.GoToBuyImage.color = this.SpriteItem.color;
                this._addImage.color = Color.white;
                this.CountItem.color = this.SpriteItem.color;
            }
            // The flash phase advances by real time, so the pulse keeps its speed at any frame rate
            // and while paused.
            this._time += Time.unscaledDeltaTime;
        }
        else
        {
            if (this.FlashingLow)
            {
                this.SpriteItem.color = new Vector4(this.SpriteItem.color.r, this.SpriteItem.color.g, this.SpriteItem.color.b, 0.5f + Mathf.Cos(this._time * this._imageFlashingFrequency) / 2f);
                this.GoToBuyImage.color = this.SpriteItem.color;
                this._addImage.color = this.SpriteItem.color;
                this.CountItem.color = this.SpriteItem.color;
            }
            else
            {
                // After the tutorial an empty slot is greyed; the buy image and count follow that
                // tint while the badge stays white.
                this.SpriteItem.color = ((this.currentItem.CurrentCountMainCharacter > 0) ? Color.white : this._notEnoughColor);
                this.GoToBuyImage.color = this.SpriteItem.color;
                this._addImage.color = Color.white;
                this.CountItem.color = this.SpriteItem.color;
            }
            this._time += Time.unscaledDeltaTime;
        }
    }

    private void ActionItem(ItemInventory currentItem)
    {
        // Applies the given item to the object tagged Player; with no such object nothing happens.
        // The parameter hides the field of the same name, so the ad paths apply itemForAds here.
        GameObject player = GameObject.FindGameObjectWithTag("Player");
        if (player)
        {
            GTAThirdPersonCharacter character = player.GetComponent<GTAThirdPersonCharacter>();
            CharLife life = player.GetComponent<CharLife>();
            switch (currentItem.CurrentTypeAction)
            {
                case ItemInventory.TypeAction.Health:
                    // Health items act only below 96 % of maximum health; at or above it the click
                    // does nothing and no stock is spent.
                    if (life.currentHealth < life.MaxHealth * 0.96)
                    {
                        // Heal is a share of maximum health, clamped to it: max 100, current 50,
                        // ForceAction 0.3 gives 80; current 90 gives 100.
                        life.currentHealth = Mathf.Clamp(life.currentHealth + life.MaxHealth * currentItem.ForceAction, 0f, life.MaxHealth);
                        character.DrinkConsumables(currentItem.CurrentTypeAction);
                        bool tutorialPassed = FirstExperienceController.FirstExpirienceController.Instance.GetProgress(TutorialType.tutorial);
                        if (tutorialPassed)
                        {
                            // Stock is spent only after the tutorial. The clamp keeps it at zero
                            // or above: 3 becomes 2, and 0 gives Clamp(−1, 0, −1), where the lower
                            // bound wins, so 0.
                            currentItem.CurrentCountMainCharacter = Mathf.Clamp(currentItem.CurrentCountMainCharacter - 1, 0, currentItem.CurrentCountMainCharacter - 1);
                        }
                    }
                    break;
                case ItemInventory.TypeAction.BigEnergy:
                    // Energy items only trigger the drinking action; no stat or stock changes
                    // here.
                    character.DrinkConsumables(currentItem.CurrentTypeAction);
                    break;
                case ItemInventory.TypeAction.BigHealth:
                    if (life.currentHealth < life.MaxHealth * 0.96)
                    {
                        life.currentHealth = Mathf.Clamp(life.currentHealth + life.MaxHealth * currentItem.ForceAction, 0f, life.MaxHealth);
                        character.DrinkConsumables(currentItem.CurrentTypeAction);
                        bool tutorialPassed = FirstExperienceController.FirstExpirienceController.Instance.GetProgress(TutorialType.tutorial);
                        if (tutorialPassed)
                        {
                            currentItem.CurrentCountMainCharacter = Mathf.Clamp(currentItem.CurrentCountMainCharacter - 1, 0, currentItem.CurrentCountMainCharacter - 1);
                        }
                    }
                    break;
                case ItemInventory.TypeAction.Energy:
                    character.DrinkConsumables(currentItem.CurrentTypeAction);
                    break;
            }
        }
    }

    public void AddItemCharacter()
    {
        this.currentItem.CurrentCountMainCharacter++;
    }
}
