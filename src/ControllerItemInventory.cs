/*
 * Shows one inventory entry with its localized name, description, icon and count, rebuilding them
 * every 0.1 s of unscaled time. While stock is above zero the use button is shown; at zero a
 * button that opens the market replaces it. Using a health item heals the tagged player and spends
 * one unit, while energy items do nothing here.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.Characters.ThirdPerson;

public class ControllerItemInventory : MonoBehaviour
{
    [SerializeField]
    private ItemInventory currentItem;

    [SerializeField]
    private Text NameItem;

    [SerializeField]
    private Text DescriptionItem;

    [SerializeField]
    private Text CountItem;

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
            // Unity's object test skips the call when no character menu exists, leaving only the
            // log.
            if (CharacterMenu.Instance)
            {
                CharacterMenu.Instance.DirtyOpenMarket();
            }
            Debug.Log("open market in game");
        });
    }

    private void UpdateData()
    {
        this.NameItem.text = this.currentItem.Name;
        this.DescriptionItem.text = this.currentItem.Description;
        this.SpriteItem.sprite = this.currentItem.Icon;
        if (this.currentItem.CurrentCountMainCharacter > 0)
        {
            this.CountItem.text = this.currentItem.CurrentCountMainCharacter.ToString();
            this.ActionButton.gameObject.SetActive(true);
            this.GotoMarketButton.gameObject.SetActive(false);
        }
        else
        {
            this.CountItem.text = this.currentItem.CurrentCountMainCharacter.ToString();
            this.ActionButton.gameObject.SetActive(false);
            this.GotoMarketButton.gameObject.SetActive(true);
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
        GameObject player = GameObject.FindGameObjectWithTag("Player");
        if (player)
        {
            player.GetComponent<GTAThirdPersonCharacter>();
            CharLife life = player.GetComponent<CharLife>();
            switch (this.currentItem.CurrentTypeAction)
            {
                case ItemInventory.TypeAction.Health:
                case ItemInventory.TypeAction.BigHealth:
                    // Both health types heal only below 96 % of maximum: with max 200, a player at
                    // 190 is healed, while at 195 nothing happens and stock stays. The amount is
                    // MaxHealth × ForceAction, clamped to MaxHealth.
                    if (life.currentHealth < life.MaxHealth * 0.96)
                    {
                        life.currentHealth = Mathf.Clamp(life.currentHealth + life.MaxHealth * this.currentItem.ForceAction, 0f, life.MaxHealth);
                        // Here stock is spent whatever the tutorial progress; the clamp keeps it
                        // from going below zero.
                        this.currentItem.CurrentCountMainCharacter = Mathf.Clamp(this.currentItem.CurrentCountMainCharacter - 1, 0, this.currentItem.CurrentCountMainCharacter - 1);
                    }
                    break;
                case ItemInventory.TypeAction.Energy:
                // Energy items fall through with no effect, so the use button consumes nothing for
                // them.
                case ItemInventory.TypeAction.BigEnergy:
                    break;
            }
        }
    }

    public void AddItemCharacter()
    {
        this.currentItem.CurrentCountMainCharacter++;
    }
}
