/*
 * Shows a story-quest reward dialog with the quest name, description, gold and XP texts, and up to
 * two consumable rewards whose type and count live in static fields. Callers store the rewards
 * with SetFirstEssence and SetSecondEssence. Update then copies them into the count texts and
 * icons, once per slot, and keeps the app paused while the window is active. A rewarded-video
 * button sets a bonus flag. OnCloseWindow flies gold and XP particles, grants the consumables only
 * when that flag is set, and raises OnClose.
 */
using System;
using UnityEngine;
using UnityEngine.UI;


public class StoryQuestDialogWindow : MonoBehaviour
{
    [SerializeField] private Text _textNameQuest;
    [SerializeField] private Text _textDescriptionQuest;
    [SerializeField] private Text _textXP;
    [SerializeField] private Text _textGold;
    
    /// <summary>
    /// The update methods pick one of these four icons for each slot, one sprite per EssenceType
    /// value.
    /// </summary>
    [SerializeField] private Sprite _spriteSmallEnergy;
    [SerializeField] private Sprite _spriteBigEnergy ;
    [SerializeField] private Sprite _spriteSmallHealth;
    [SerializeField] private Sprite _spriteBigHealth;
    
    [SerializeField] private Text _textCountFirstEssence;
    /// <summary>
    /// These are static, so the stored reward type and count are shared by every instance of this
    /// window and stay until the next Set call overwrites them.
    /// </summary>
    private static int _countFirstEssence;
    private static EssenceType _typeFirstEssence;
    [SerializeField] private Image _iconFirstEssence;

    [SerializeField] private Text _textCountSecondEssence;
    private static int _countSecondEssence;
    private static EssenceType _typeSecondEssence;
    [SerializeField] private Image _iconSecondEssence;
    
    [SerializeField] private Image _actor;
    /// <summary>
    /// Hidden together with the ad button once the rewarded video completes.
    /// </summary>
    [SerializeField] private RectTransform _blocker;

    [SerializeField] private Button _adsButton;
    public Text _textAcceptButton;

    public delegate void OnCloseDialogWindowDelegate();
    /// <summary>
    /// Raised at the end of OnCloseWindow, after the particles and any bonus consumables have been
    /// handed out.
    /// </summary>
    public event OnCloseDialogWindowDelegate OnClose;


    public enum EssenceType
    {
        SmallEnergy,
        BigEnergy,
        SmallHealth,
        BigHealth
    }
    

    /// <summary>
    /// Only stores the values, and the next Update draws them. Once Update has already drawn this
    /// slot on an instance, a later call still changes what OnCloseWindow grants but no longer the
    /// displayed count or icon.
    /// </summary>
    public void SetFirstEssence(EssenceType essenceType, int count)
    {
        _countFirstEssence = count;
        _typeFirstEssence = essenceType;

    }

    public void SetSecondEssence(EssenceType essenceType, int count)
    {
        _countSecondEssence = count;
        _typeSecondEssence = essenceType;
        
    }
    /// <summary>
    /// One-shot guard: after the first slot has been drawn, later per-frame calls return at once.
    /// </summary>
    private bool SetFirstEssenceSuccess = false;
    public void SetFirstEssenceUpdate(EssenceType essenceType, int count)
    {
        if (SetFirstEssenceSuccess)
        {
            return;
        }

        // If either UI reference is unassigned, the flag stays false, so the method comes back
        // here every frame.
        if (!_textCountFirstEssence || !_iconFirstEssence)
        {
            return;
        }
        
        // A zero or negative count hides the text and icon, but the values below are still written
        // and the slot still counts as drawn.
        if (count < 1)
        {
            _textCountFirstEssence.enabled = false;
            _iconFirstEssence.enabled = false;
        }

        _countFirstEssence = count;
        _typeFirstEssence = essenceType;
        _textCountFirstEssence.text = count.ToString();
        switch (essenceType)
        {
            case EssenceType.SmallEnergy:
                _iconFirstEssence.sprite = _spriteSmallEnergy;
                break;
            case EssenceType.BigEnergy:
                _iconFirstEssence.sprite = _spriteBigEnergy;
                break;
            case EssenceType.SmallHealth:
                _iconFirstEssence.sprite = _spriteSmallHealth;
                break;
            case EssenceType.BigHealth:
                _iconFirstEssence.sprite = _spriteBigHealth;
                break;
        }

        SetFirstEssenceSuccess = true;
    }
    private bool SetSecondEssenceSuccess = false;
    /// <summary>
    /// Same one-shot logic as the first slot, applied to the second count text and icon.
    /// </summary>
    private void SetSecondEssenceUpdate(EssenceType essenceType, int count)
    {
        if (SetSecondEssenceSuccess)
        {
            return;
        }

        if (!_textCountSecondEssence || !_iconSecondEssence)
        {
            return;
        }
        
        
        if (count < 1)
        {
            _textCountSecondEssence.enabled = false;
            _iconSecondEssence.enabled = false;
        }
        _countSecondEssence = count;
        _typeSecondEssence = essenceType;
        _textCountSecondEssence.text = count.ToString();
        switch (essenceType)
        {
            case EssenceType.SmallEnergy:
                _iconSecondEssence.sprite = _spriteSmallEnergy;
                break;
            case EssenceType.BigEnergy:
                _iconSecondEssence.sprite = _spriteBigEnergy;
                break;
            case EssenceType.SmallHealth:
                _iconSecondEssence.sprite = _spriteSmallHealth;
                break;
            case EssenceType.BigHealth:
                _iconSecondEssence.sprite = _spriteBigHealth;
                break;
        }
        SetSecondEssenceSuccess = true;
        
    }


    public Text TextGold
    {
        get { return _textGold; }
        set { _textGold = value; }
    }

    public Text TextXP
    {
        get { return _textXP; }
        set { _textXP = value; }
    }

    void Start()
    {
    }

    /// <summary>
    /// Set only by the rewarded-video completion callback. It gates the consumable grant in
    /// OnCloseWindow.
    /// </summary>
    private bool _extraBonus;
    
    // Update is called once per frame
    void Update()
    {
        // Runs every frame, but each slot only refreshes until its success flag is set.
        SetFirstEssenceUpdate(_typeFirstEssence, _countFirstEssence);
        SetSecondEssenceUpdate(_typeSecondEssence, _countSecondEssence);
        // Set again every frame while the window is active, so the pause holds for as long as the
        // dialog is shown.
        AppInfo.Instance.Pause = true;
    }

    /// <summary>
    /// Logs the offer, count and start analytics events before any video is attempted.
    /// </summary>
    public void AdsButtonClick()
    {
        MediatorUnityAnalytics.ShowRewardedVideoOffer();
        MediatorUnityAnalytics.ShowRewardedVideoCount();
        MediatorUnityAnalytics.ShowRewardedVideoStart();
        // Wrapped in an action so it can run now or be handed to the no-internet window to run
        // later.
        Action action = () =>
        {
            AdsManager.Instance.ShowRewardedVideo(() =>
            {
                // Completion callback: records the end events, enables the bonus, and hides the ad
                // button and blocker so the bonus cannot be requested again.
                MediatorUnityAnalytics.CustomEventStatic("RV_end_episode");
                MediatorUnityAnalytics.ShowRewardedVideoStop();
                _extraBonus = true;
                _adsButton.gameObject.SetActive(false);
                _blocker.gameObject.SetActive(false);
            });
        };
        
        if (AdsManager.Instance.IsReadyRewardedVideo())
        {
            action();
        }
        else
        {
            // Hides this dialog while the no-internet window is up, passing a second callback that
            // reactivates it.
            gameObject.SetActive(false);
            NoInternetWindow.Show(action,
                () =>
                { gameObject.SetActive(true); });
        }
        

    }

    /// <summary>
    /// Name and description are used as localization keys. The actor sprite is replaced only when
    /// both the Image and a sprite are given; otherwise the current sprite stays.
    /// </summary>
    public void PrepareInfoPanel(string name, string description, Sprite actorSprite = null)
    {
        _textNameQuest.text = XLocalization.Get(name);
        _textDescriptionQuest.text = XLocalization.Get(description);
        
        if (_actor != null && actorSprite != null)
        {
            _actor.sprite = actorSprite;
        }
        
        
        

    }

    /// <summary>
    /// Adds count to the matching HeroesConsumables total. If an icon is given, it also flies
    /// particles from that icon to the avatar, using the energy effect for energy types and the HP
    /// effect for health types. UICollectHP is only the starting value before the switch.
    /// </summary>
    private void AddConsumables(EssenceType essenceType, int count, Image spriteImage)
    {
        ParticlesType particlesType = ParticlesType.UICollectHP;
        
        switch (essenceType)
        {
            case EssenceType.SmallEnergy:
                HeroesConsumables.EnergySmall += count;
                particlesType = ParticlesType.UICollectEnergy;
                break;
            case EssenceType.BigEnergy:
                HeroesConsumables.EnergyBig += count;
                particlesType = ParticlesType.UICollectEnergy;
                break;
            case EssenceType.SmallHealth:
                HeroesConsumables.HealthSmall += count;
                particlesType = ParticlesType.UICollectHP;
                break;
            case EssenceType.BigHealth:
                HeroesConsumables.HealthBig += count;
                particlesType = ParticlesType.UICollectHP;
                break;
        }

        if (spriteImage)
        {
            UIParticlesManager.Instance.CreateDirectedUIParticles(particlesType, spriteImage.transform.position,
                UIElement.charAvatar, count);
        }
        
    }

    public void OnCloseWindow()
    {
        if (_textGold)
        {
            // The amount is parsed back from the label, so a label of "150" passes 150 as the
            // count. Text that is not a whole number makes int.Parse throw before OnClose is
            // raised.
            UIParticlesManager.Instance.CreateDirectedUIParticles(ParticlesType.UICollectGold, _textGold.transform.position,
                UIElement.charHoodGold, int.Parse(_textGold.text));
        }

        if (_textXP)
        {
            UIParticlesManager.Instance.CreateDirectedUIParticles(ParticlesType.UICollectXP, _textXP.transform.position,
                UIElement.charHoodXP, int.Parse(_textXP.text));
        }

        // Consumables are granted only after a completed rewarded video; without it the essences
        // are shown but not awarded.
        if (_extraBonus)
        {

            AddConsumables(_typeFirstEssence, _countFirstEssence, _iconFirstEssence);
            AddConsumables(_typeSecondEssence, _countSecondEssence, _iconSecondEssence);
        }
        
        
        if (OnClose != null)
        {
            OnClose();
        }

    }
}
