/*
 * Describes one inventory item: serialized name and description keys that are localized on read, a
 * price, an effect strength and a kind. The item keeps no count of its own;
 * CurrentCountMainCharacter routes reads and writes to a static HeroesConsumables counter chosen
 * by the raw name key.
 */
using UnityEngine;

public class ItemInventory : MonoBehaviour
{
    public enum TypeAction
    {
        Health,
        Energy,
        Money,
        SuperHeroCoins,
        BigHealth,
        BigEnergy
    }

    public Sprite Icon;

    public Sprite InNoActiveIcon;

    [SerializeField]
    private string name;

    [SerializeField]
    private string description;

    [SerializeField]
    private int price;

    /// <summary>
    /// The controllers read this as a share of maximum health per use; 0.25 heals a quarter of
    /// MaxHealth.
    /// </summary>
    [SerializeField]
    private float forceAction;

    [SerializeField]
    private ItemInventory.TypeAction currentTypeAction;

    private const string _predicateKeyPlayerPrefs = "character_main_item_inventory_";

    public string Name
    {
        get
        {
            return XLocalization.Get(this.name);
        }
    }

    public string Description
    {
        get
        {
            return XLocalization.Get(this.description);
        }
    }

    public int Price
    {
        get
        {
            return this.price;
        }
    }

    public float ForceAction
    {
        get
        {
            return this.forceAction;
        }
    }

    public ItemInventory.TypeAction CurrentTypeAction
    {
        get
        {
            return this.currentTypeAction;
        }
    }

    public int CurrentCountMainCharacter
    {
        get
        {
            // Matching uses the unlocalized key. Four keys map to the big and small energy and
            // health counters; any other key reads 0 and its writes are dropped, so such items
            // always look out of stock.
            if (this.name == "energy_cocktail_lux")
            {
                return HeroesConsumables.EnergyBig;
            }
            if (this.name == "energy_cocktail")
            {
                return HeroesConsumables.EnergySmall;
            }
            if (this.name == "life_extract_lux")
            {
                return HeroesConsumables.HealthBig;
            }
            if (this.name == "life_extract")
            {
                return HeroesConsumables.HealthSmall;
            }
            return 0;
        }
        set
        {
            if (this.name == "energy_cocktail_lux")
            {
                HeroesConsumables.EnergyBig = value;
            }
            if (this.name == "energy_cocktail")
            {
                HeroesConsumables.EnergySmall = value;
            }
            if (this.name == "life_extract_lux")
            {
                HeroesConsumables.HealthBig = value;
            }
            if (this.name == "life_extract")
            {
                HeroesConsumables.HealthSmall = value;
            }
        }
    }
}
