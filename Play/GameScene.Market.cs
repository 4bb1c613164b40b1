using StandIn;
using UnityEditor.Events;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Consumables and the market: the game menu with the character window (the hero's potions) and the
/// market over it, whose entries are the four potions for sale; the HUD's health potion hot slot and
/// the button that opens the character window; the popups that offer a potion for gold or a video.
/// </summary>
public static partial class GameScene
{
	private static void BuildMarket(GameObject hud)
	{
		GameObject menu = MarketChild(null, "Menu");
		Inspector.Set(menu.AddComponent<GameMenu>(), ("userPanel", hud));

		GameObject market = MarketWindow(menu, "MarketWindow");
		ItemInventory health = MarketEntry(market, "HealthPotion", "life_extract", ItemInventory.TypeAction.Health, 100, 0.3f);
		ItemInventory bigHealth = MarketEntry(market, "BigHealthPotion", "life_extract_lux", ItemInventory.TypeAction.BigHealth, 250, 1f);
		ItemInventory energy = MarketEntry(market, "EnergyPotion", "energy_cocktail", ItemInventory.TypeAction.Energy, 100, 0f);
		ItemInventory bigEnergy = MarketEntry(market, "BigEnergyPotion", "energy_cocktail_lux", ItemInventory.TypeAction.BigEnergy, 250, 0f);

		GameObject character = MarketWindow(menu, "CharacterWindow");
		foreach (ItemInventory item in new[] { health, bigHealth, energy, bigEnergy })
		{
			GameObject row = MarketChild(character, item.name);
			Inspector.Set(row.AddComponent<ControllerItemInventory>(), ("currentItem", item),
				("NameItem", MarketChild(row, "Name").AddComponent<Text>()),
				("DescriptionItem", MarketChild(row, "Description").AddComponent<Text>()),
				("CountItem", MarketChild(row, "Count").AddComponent<Text>()),
				("SpriteItem", MarketChild(row, "Icon").AddComponent<Image>()),
				("ActionButton", MarketButton(row, "UseButton")),
				("GotoMarketButton", MarketButton(row, "MarketButton")));
		}
		Inspector.Set(menu.AddComponent<CharacterMenu>(), ("characterWindow", character), ("marketWindow", market));
		UnityEventTools.AddPersistentListener(MarketButton(hud, "CharacterButton").onClick, menu.GetComponent<CharacterMenu>().Open);

		GameObject slot = MarketChild(hud, "HotSlot");
		Image icon = MarketChild(slot, "Icon").AddComponent<Image>();
		icon.sprite = health.Icon;
		Button buy = MarketButton(slot, "BuyButton");
		Inspector.Set(slot.AddComponent<ControllerItemHotSlots>(), ("currentItem", health), ("itemForAds", health),
			("CountItem", MarketChild(slot, "Count").AddComponent<Text>()), ("SpriteItem", icon),
			("ActionButton", MarketButton(slot, "ActionButton")), ("GotoBuyButton", buy),
			("_addImage", MarketChild(buy.gameObject, "Add").AddComponent<Image>()),
			("_noAdsSprite", MarketSprite("no_video")), ("_goldSprite", MarketSprite("gold")), ("_adsSprite", MarketSprite("video")));

		BuyPopup<BuyConsumablesWindow>(menu, "BuyConsumablesWindow");
		BuyPopup<BuyConsumablesWindowAds>(menu, "BuyConsumablesWindowAds");
	}

	/// <summary>
	/// A window of the menu, closed, with its Back button.
	/// </summary>
	private static GameObject MarketWindow(GameObject menu, string name)
	{
		GameObject window = MarketChild(menu, name);
		window.AddComponent<Image>();
		UnityEventTools.AddPersistentListener(MarketButton(window, "BackButton").onClick, menu.GetComponent<GameMenu>().OnBack);
		window.SetActive(false);
		return window;
	}

	/// <summary>
	/// One entry of the market: the item for sale (its name key also picks its stock) and its Buy button.
	/// </summary>
	private static ItemInventory MarketEntry(GameObject market, string name, string key, ItemInventory.TypeAction kind, int price, float force)
	{
		GameObject entry = MarketChild(market, name);
		ItemInventory item = Inspector.Set(entry.AddComponent<ItemInventory>(), ("name", key), ("description", key + "_description"),
			("price", price), ("forceAction", force), ("currentTypeAction", kind));
		item.Icon = MarketSprite(key);
		Inspector.Set(entry.AddComponent<ControllerItemInventoryMarket>(), ("currentItem", item),
			("NameItem", MarketChild(entry, "Name").AddComponent<Text>()),
			("DescriptionItem", MarketChild(entry, "Description").AddComponent<Text>()),
			("priceText", MarketChild(entry, "Price").AddComponent<Text>()),
			("SpriteItem", MarketChild(entry, "Icon").AddComponent<Image>()),
			("ActionButton", MarketButton(entry, "BuyButton")),
			("GotoMarketButton", MarketButton(entry, "AddButton")));
		return item;
	}

	/// <summary>
	/// A popup that offers a potion: its window, closed, shows the potion and its price, with
	/// Confirm and Close.
	/// </summary>
	private static void BuyPopup<T>(GameObject menu, string name) where T : Component
	{
		GameObject popup = MarketChild(menu, name);
		GameObject window = MarketChild(popup, "Window");
		window.AddComponent<Image>();
		Inspector.Set(popup.AddComponent<T>(), ("window", window), ("icon", MarketChild(window, "Icon").AddComponent<Image>()),
			("nameText", MarketChild(window, "Name").AddComponent<Text>()),
			("descriptionText", MarketChild(window, "Description").AddComponent<Text>()),
			("priceText", MarketChild(window, "Price").AddComponent<Text>()),
			("confirmButton", MarketButton(window, "ConfirmButton")), ("closeButton", MarketButton(window, "CloseButton")));
		window.SetActive(false);
	}

	private static GameObject MarketChild(GameObject parent, string name)
	{
		GameObject child = new GameObject(name, typeof(RectTransform));
		if (parent != null)
		{
			child.transform.SetParent(parent.transform);
		}
		return child;
	}

	private static Button MarketButton(GameObject parent, string name)
	{
		GameObject button = MarketChild(parent, name);
		button.AddComponent<Image>();
		return button.AddComponent<Button>();
	}

	private static Sprite MarketSprite(string name)
	{
		Sprite sprite = Sprite.Create(new Texture2D(1, 1), new Rect(0f, 0f, 1f, 1f), Vector2.zero);
		sprite.name = name;
		return sprite;
	}
}
