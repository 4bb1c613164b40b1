/*
 * Runs one market entry, refreshed every 0.1 s of unscaled time with the item's localized text,
 * its icon and either a free label or its price. The action button buys: Money and SuperHeroCoins
 * entries grant gold equal to Price after a rewarded video, while consumables cost Price in gold
 * and add one to the shared stock. Each attempt logs an analytics event, and each granted reward
 * or purchase launches UI particles from the item icon.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class ControllerItemInventoryMarket : MonoBehaviour
{
    [SerializeField]
    private ItemInventory currentItem;

    [SerializeField]
    private Text NameItem;

    [SerializeField]
    private Text DescriptionItem;

    [SerializeField]
    private Text priceText;

    [SerializeField]
    private Image SpriteItem;

    [SerializeField]
    private Button ActionButton;

    [SerializeField]
    private Button GotoMarketButton;

    private float _lastTime;

    private const string tagPlayer = "Player";

    private void Start()
    {
        this.InitButtonClick();
        this.UpdateData();
    }

    private void InitButtonClick()
    {
        this.ActionButton.onClick.AddListener(delegate
        {
            Debug.Log("Action button");
            this.ActionItem();
        });
        this.GotoMarketButton.onClick.AddListener(delegate
        {
            // This button adds one unit to the stock directly, with no gold taken.
            this.AddItemCharacter();
            Debug.Log("open market in game");
        });
    }

    private void UpdateData()
    {
        this.NameItem.text = this.currentItem.Name;
        this.DescriptionItem.text = this.currentItem.Description;
        this.SpriteItem.sprite = this.currentItem.Icon;
        // Money and SuperHeroCoins entries are paid for with a rewarded video, so they show the
        // localized free label instead of a price.
        if (this.currentItem.CurrentTypeAction == ItemInventory.TypeAction.Money || this.currentItem.CurrentTypeAction == ItemInventory.TypeAction.SuperHeroCoins)
        {
            this.priceText.text = XLocalization.Get("free_market");
            this.ActionButton.gameObject.SetActive(true);
            this.GotoMarketButton.gameObject.SetActive(false);
        }
        else
        {
            this.priceText.text = this.currentItem.Price.ToString();
            this.ActionButton.gameObject.SetActive(true);
            this.GotoMarketButton.gameObject.SetActive(false);
        }
    }

    private void Update()
    {
        this._lastTime += Time.unscaledDeltaTime;
        if (this._lastTime >= 0.1f)
        {
            this._lastTime = 0f;
            this.UpdateData();
        }
    }

    private void ActionItem()
    {
        // The cast reads the Unity object name, not ItemInventory's serialized name key; an object
        // named "Big Potion" logs market_buy_big_potion.
        MediatorUnityAnalytics.CustomEventStatic(string.Format("market_buy_{0}", ((UnityEngine.Object)this.currentItem).name.Replace(" ", "_").ToLower()));
        switch (this.currentItem.CurrentTypeAction)
        {
            case ItemInventory.TypeAction.Money:
                {
                    MediatorUnityAnalytics.ShowRewardedVideoOffer();
                    MediatorUnityAnalytics.ShowRewardedVideoCount();
                    MediatorUnityAnalytics.ShowRewardedVideoStart();
                    // Offer, count and start are logged before ad readiness is known. The reward
                    // callback adds gold equal to Price and sends that many gold particles toward
                    // the market gold counter.
                    Action onDone = delegate
                    {
                        AdsManager.Instance.ShowRewardedVideo(delegate
                        {
                            MediatorUnityAnalytics.CustomEventStatic("RV_buy_market");
                            MediatorUnityAnalytics.ShowRewardedVideoStop();
                            AchievementsManager.AddGold(this.currentItem.Price);
                            UIParticlesManager.Instance.CreateDirectedUIParticles(ParticlesType.UICollectGold, SpriteItem.transform.position, UIElement.marketHoodGold, this.currentItem.Price);
                        });
                    };
                    if (AdsManager.IsReadyRewardedVideoStatic())
                    {
                        onDone();
                    }
                    else
                    {
                        // Without a ready ad, the retry window's first callback runs onDone, which
                        // asks for the video without checking readiness again.
                        NoInternetWindow.Show(onDone, null);
                    }
                    break;
                }
            // Same flow as Money: the reward is gold equal to this item's Price.
            case ItemInventory.TypeAction.SuperHeroCoins:
                {
                    MediatorUnityAnalytics.ShowRewardedVideoOffer();
                    MediatorUnityAnalytics.ShowRewardedVideoCount();
                    MediatorUnityAnalytics.ShowRewardedVideoStart();
                    Action onDone = delegate
                    {
                        AdsManager.Instance.ShowRewardedVideo(delegate
                        {
                            MediatorUnityAnalytics.CustomEventStatic("RV_buy_market");
                            MediatorUnityAnalytics.ShowRewardedVideoStop();
                            AchievementsManager.AddGold(this.currentItem.Price);
                            UIParticlesManager.Instance.CreateDirectedUIParticles(ParticlesType.UICollectGold, SpriteItem.transform.position, UIElement.marketHoodGold, this.currentItem.Price);
                        });
                    };
                    if (AdsManager.IsReadyRewardedVideoStatic())
                    {
                        onDone();
                    }
                    else
                    {
                        NoInternetWindow.Show(onDone, null);
                    }
                    break;
                }
            default:
                // Consumables need gold at least equal to the price, otherwise nothing happens;
                // with 120 gold and price 50, gold drops to 70 and stock grows by one.
                if (AchievementsManager.CurrentGold - this.currentItem.Price < 0)
                {
                    break;
                }
                AchievementsManager.RemoveGold(this.currentItem.Price);
                this.currentItem.CurrentCountMainCharacter++;
                // Health types send HP particles and energy types energy particles, one each,
                // toward the market avatar.
                switch (this.currentItem.CurrentTypeAction)
                {
                    case ItemInventory.TypeAction.Health:
                        UIParticlesManager.Instance.CreateDirectedUIParticles(ParticlesType.UICollectHP, SpriteItem.transform.position, UIElement.marketHoodAvatar, 1);
                        break;
                    case ItemInventory.TypeAction.Energy:
                        UIParticlesManager.Instance.CreateDirectedUIParticles(ParticlesType.UICollectEnergy, SpriteItem.transform.position, UIElement.marketHoodAvatar, 1);
                        break;
                    case ItemInventory.TypeAction.BigHealth:
                        UIParticlesManager.Instance.CreateDirectedUIParticles(ParticlesType.UICollectHP, SpriteItem.transform.position, UIElement.marketHoodAvatar, 1);
                        break;
                    case ItemInventory.TypeAction.BigEnergy:
                        UIParticlesManager.Instance.CreateDirectedUIParticles(ParticlesType.UICollectEnergy, SpriteItem.transform.position, UIElement.marketHoodAvatar, 1);
                        break;
                }
                break;
        }
    }

    public void AddItemCharacter()
    {
        this.currentItem.CurrentCountMainCharacter++;
    }
}
