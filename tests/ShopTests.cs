// Jobs 16-22: character, pet and map shops, collections, the coin shop and the featured popup.
using System;
using UnityEngine;
using Xunit;

/// <summary>
/// Each test calls Start() first and then drives the UI with Do commands. Balances are written
/// straight into User, and the tests check the live state, the saved strings and the Android log
/// lines in Output.
/// </summary>
public class ShopTests : GameTest
{
	[Fact]
	public void BuySelectCharacter ()
	{
		Start();
		// 4000 coins is short of the character's price: 6000 drops to 1000 after buying below, so
		// the price is 5000.
		User.coinCount = 4000;
		// Three left taps from the first character land on CHAR_KENDO.
		Do("tap GameMgr onShopButtonTouch", "tap CharacterShopManager onShopLeftButtonTouch",
			"tap CharacterShopManager onShopLeftButtonTouch", "tap CharacterShopManager onShopLeftButtonTouch");
		Assert.Equal(GameData.CHAR_ID.CHAR_KENDO, Game.SelectCharacter);
		// Selecting a locked character the player cannot afford opens the coin shop instead of the
		// buy panel.
		Do("tap CharacterShopManager onSelectButtonTouch");
		Assert.True(Find("CoinShopUI").activeSelf);
		Do("tap CoinShopManager onExitCoinShop");
		User.coinCount = 6000;
		Do("tap CharacterShopManager onSelectButtonTouch");
		// With enough coins, the same select tap arms the buy button rather than opening the coin
		// shop.
		Assert.True(Find("ShopUI").GetComponent<CharacterShopManager>().isActiveShopBuyButton);
		Do("tap CharacterShopManager onShopBuyButton");
		Assert.Equal(1000, User.coinCount);
		Assert.True(User.charDictionary[GameData.CHAR_ID.CHAR_KENDO]);
		// Once the character is owned, select makes it the player's character and returns to the
		// start scene.
		Do("tap CharacterShopManager onSelectButtonTouch");
		Assert.Equal(GameData.UI_SCENE.UI_START, Game.UIScene);
		Assert.Equal(GameData.CHAR_ID.CHAR_KENDO, User.selectedCharID);
		// A second Start reloads from storage, so these asserts check the purchase and the
		// selection were saved, not just held in memory.
		Start();
		Assert.Equal(GameData.CHAR_ID.CHAR_KENDO, User.selectedCharID);
		Assert.Equal(1000, User.coinCount);
	}

	[Fact]
	public void BuySelectSkin ()
	{
		Start();
		// 150 gems is short of the skin's price: 250 drops to 50 after buying below, so the price
		// is 200.
		User.gemCount = 150;
		Do("tap GameMgr onShopButtonTouch", "tap CharacterShopManager onSelectSkinIcon2", "tap CharacterShopManager onSelectButtonTouch");
		Assert.True(Find("GemShopUI").activeSelf);
		Do("tap GemShopManager onSelectCloseButton");
		User.gemCount = 250;
		Do("tap CharacterShopManager onSelectButtonTouch", "tap CharacterShopManager onShopBuyGemButton");
		Assert.Equal(50, User.gemCount);
		Assert.Equal("50", Saved(SaveData.SAVE_DATA.GEM_COUNT));
		// The saved unlock map gains index 1 under key "0"; after the restart this shows as skin 1
		// unlocked for CHAR_SALESMAN.
		Assert.Contains("\"0\":[1]", Saved(SaveData.SAVE_DATA.SKIN_ISUNLOCK));
		Do("tap CharacterShopManager onSelectButtonTouch");
		// Selecting the bought skin is when the gem-use analytics event is logged.
		Assert.Contains("[Android] AndroidSendAnalyticsEvent gem use skin_business2", Output);
		Start();
		Assert.Equal(1, Game.CharacterPath[GameData.CHAR_ID.CHAR_SALESMAN].selectedSkinIndex);
		Assert.Contains(1, User.charSkinIsUnlockDictionary[GameData.CHAR_ID.CHAR_SALESMAN]);
	}

	[Fact]
	public void BrowseCollections ()
	{
		Start();
		Do("tap GameMgr onShopButtonTouch", "tap CharacterShopManager onSelectButtonCharCollection");
		Assert.Equal(GameData.UI_SCENE.UI_CHAR_COLLECTION, Game.UIScene);
		// The counter reads owned/total, and only the starting character is owned in a fresh game.
		Assert.Equal("1/68", Collection.collectionCountLabel.text);
		// Left from the first page wraps to the last of 5 pages.
		Do("tap CollectionManager onCollectionLeftButton");
		Assert.Equal("5/5", Collection.collectionIndexLabel.text);
		// Opening the collection sets its icon flag.
		Assert.True(User.iconDictionary[GameData.ICON_ID.ICON_CHAR_COLLECTION]);
		// Tapping a skin collection entry jumps to the character shop on that item, where the buy
		// label shows a 600 coin price.
		Do("tap CollectionManager onCollectionSkinButton", "tap CollectionManager onClickCollectionButton collection2");
		Assert.Equal(GameData.UI_SCENE.UI_SHOP, Game.UIScene);
		Assert.Equal("600", Label("CoinBuyLabel"));
		// On the pet side, right from page 1 of 2 gives "2/2".
		Do("tap GameMgr onPetShopButtonTouch", "tap PetShopManager onSelectButtonPetCollection", "tap CollectionManager onCollectionRightButton");
		Assert.Equal("2/2", Collection.collectionIndexLabel.text);
		// A pet collection entry opens the pet shop with that pet selected.
		Do("tap CollectionManager onClickCollectionButton collection3");
		Assert.Equal(GameData.PET_ID.PET_SEAL, Game.SelectPet);
		Assert.Equal(GameData.UI_SCENE.UI_PET_SHOP, Game.UIScene);
	}

	[Fact]
	public void BuySelectPet ()
	{
		Start();
		// 500 coins is short of the cat's price: 1500 drops to 500, so the price is 1000.
		User.coinCount = 500;
		Do("tap GameMgr onPetShopButtonTouch", "tap PetShopManager onPetShopRightButtonTouch", "tap PetShopManager onPetShopRightButtonTouch");
		Assert.Equal(GameData.PET_ID.PET_CAT, Game.SelectPet);
		Do("tap PetShopManager onPetSelectButtonTouch");
		Assert.True(Game.isActiveCoinShop);
		Do("tap CoinShopManager onExitCoinShop");
		User.coinCount = 1500;
		Do("tap PetShopManager onPetSelectButtonTouch", "tap PetShopManager onPetBuyButton");
		Assert.Equal(500, User.coinCount);
		// The cat is saved under key "2" as "1/0".
		Assert.Contains("\"2\":\"1/0\"", Saved(SaveData.SAVE_DATA.USER_PET));
		// The evolution gauge starts at 0 of 3000.
		Assert.Equal("0/3000", Label("PetEvolutionLabel"));
		Do("tap PetShopManager onPetSelectButtonTouch");
		Assert.Equal(GameData.UI_SCENE.UI_START, Game.UIScene);
		// The count grows by the number passed to Run while the cat is selected: 0 after buying, 2
		// after Run(2), 5 after Run(3) following the restart.
		Run(2);
		Do("tap GameMgr onPetShopButtonTouch");
		Assert.Equal("2/3000", Label("PetEvolutionLabel"));
		Start();
		Assert.Equal(GameData.PET_ID.PET_CAT, User.selectedPetID);
		Assert.True(Game.getIsUnlockPet(GameData.PET_ID.PET_CAT));
		Run(3);
		Assert.Equal(5, User.getPetInfo(GameData.PET_ID.PET_CAT).count);
		User.gemCount = 1000;
		Do("tap GameMgr onPetShopButtonTouch");
		// Five left taps from the cat reach PET_GOLDENPIG, which is sold for gems.
		for (int i = 0; i < 5; i++) Do("tap PetShopManager onPetShopLeftButtonTouch");
		Do("tap PetShopManager onPetSelectButtonTouch", "tap PetShopManager onPetGemBuyButton");
		Assert.True(Game.getIsUnlockPet(GameData.PET_ID.PET_GOLDENPIG));
		// The pet_gem label reads "0" after the gem purchase.
		Assert.Equal("0", Label("pet_gem"));
		Assert.Contains("[Android] AndroidSendAnalyticsEvent gem use shop_goldpig", Output);
		Do("tap PetShopManager onPetSelectButtonTouch");
		Run(2);
		// After a run with the golden pig selected, the coin multiplier is 2.
		Assert.Equal(2, User.multipleCoin);
	}

	[Fact]
	public void CollaborationPetUnlocksFromTheHost ()
	{
		// Set before Start, so the game reads the Korean device language when it launches.
		Environment.SetEnvironmentVariable("DEVICE_LANGUAGE", "ko");
		Start();
		Do("tap GameMgr onPetShopButtonTouch");
		// Eight left taps from the first pet reach the collaboration pet PET_RAIKY.
		for (int i = 0; i < 8; i++) Do("tap PetShopManager onPetShopLeftButtonTouch");
		Assert.Equal(GameData.PET_ID.PET_RAIKY, Game.SelectPet);
		// Resuming the app asks the host for provided pets. Before the select tap below, this
		// leaves RAIKY locked.
		Do("tap GameMgr OnApplicationPause False");
		Assert.Contains("[Android] AndroidUpdateProvidedPet", Output);
		Assert.False(Game.getIsUnlockPet(GameData.PET_ID.PET_RAIKY));
		// Selecting a locked collaboration pet sends the player to the collaboration page rather
		// than to a buy panel.
		Do("tap PetShopManager onPetSelectButtonTouch");
		Assert.Contains("[Android] AndroidMoveCollaborationPage", Output);
		// The second resume, after that visit, unlocks RAIKY and saves it under key "24".
		Do("tap GameMgr OnApplicationPause False");
		Assert.Contains("\"24\":\"1/0\"", Saved(SaveData.SAVE_DATA.USER_PET));
		Assert.Equal("ui_button_select", Find("pet_select").GetComponent<UISprite>().spriteName);
		Do("tap PetShopManager onPetSelectButtonTouch");
		Assert.Equal(GameData.PET_ID.PET_RAIKY, User.selectedPetID);
	}

	[Fact]
	public void BuySelectMap ()
	{
		Start();
		Do("tap GameMgr onMapShopButtonLockTouch");
		// The locked map popup shows a 0 of 6000 gauge in a fresh game.
		Assert.Equal("0/6000", Label("popupLockGaugeLabel"));
		Do("tap PopupLockManager onExitPopup");
		// Browsing right and then leaving with back keeps MAP_CITY as the selected map.
		Do("tap GameMgr onMapShopButtonTouch", "tap MapShopManager onMapShopRightButtonTouch", "back");
		Assert.Equal(GameData.MAP_ID.MAP_CITY, Game.SelectMap);
		// 4000 coins is short of the jungle map: 6000 drops to 1000, so the price is 5000.
		User.coinCount = 4000;
		Do("tap GameMgr onMapShopButtonTouch", "tap MapShopManager onMapShopRightButtonTouch", "tap MapShopManager onMapSelectButtonTouch");
		Assert.True(Game.isActiveCoinShop);
		Do("tap CoinShopManager onExitCoinShop");
		User.coinCount = 6000;
		Do("tap MapShopManager onMapSelectButtonTouch", "tap MapShopManager onMapBuyButton");
		Assert.Equal("1000", Saved(SaveData.SAVE_DATA.COIN_COUNT));
		Do("tap MapShopManager onMapSelectButtonTouch");
		Assert.Equal("1", Saved(SaveData.SAVE_DATA.SELECTED_MAP));
		Run(2);
		Start();
		// A run on the jungle map after selecting it records a CONDITION_JUNGLE value of 2.
		Assert.Equal(2, User.conditionDictionary[GameData.CHAR_CONDITION.CONDITION_JUNGLE]);
		Assert.Equal(GameData.MAP_ID.MAP_JUNGLE, User.selectedMapID);
		Assert.True(Game.getIsUnlockMap(GameData.MAP_ID.MAP_JUNGLE));
	}

	[Fact]
	public void CoinShopSellsCoinsForGems ()
	{
		Start();
		User.gemCount = 100;
		int coins = User.coinCount;
		// Item 2 shows no confirmation panel with 100 gems, but still turns touch off until the
		// "wait 1" below.
		Do("tap GameMgr onShopButtonTouch", "tap CharacterShopManager onSelectCoinShop", "tap CoinShopManager onSelectItem2");
		Assert.False(Find("CoinShopUI").GetComponent<CoinShopManager>().isShowConfirmationPanel);
		Assert.False(Find("Camera").GetComponent<UICamera>().useTouch);
		Do("wait 1");
		Assert.True(Find("Camera").GetComponent<UICamera>().useTouch);
		// Item 1 plus yes takes 90 gems (100 down to 10) and adds 1500 coins.
		Do("tap CoinShopManager onSelectItem1", "tap CoinShopManager onBuyCoinConfirmationYes");
		Assert.Equal(10, User.gemCount);
		Assert.Equal((coins + 1500).ToString(), Saved(SaveData.SAVE_DATA.COIN_COUNT));
		Assert.Equal((coins + 1500).ToString(), Label("shop_coin"));
		Assert.Contains("[Android] AndroidSendAnalyticsEvent gem use coin_1500", Output);
	}

	[Fact]
	public void FeaturedPopupSellsTheGoldenPig ()
	{
		Start();
		// A featured flag of 1, two shown ads and ten games make the popup appear after the Run(2)
		// below.
		User.isShowFeaturedDictionary[GameData.FEATURED_TYPE.CHAR_ANIMAL] = 1;
		User.gemCount = 700;
		Game.showAdsCount = 2;
		Game.nGameCount = 10;
		Run(2);
		Assert.True(Find("FeaturedPanel").activeSelf);
		// The golden pig sells here for 800 gems, so 700 opens the gem shop and 900 leaves 100.
		Assert.Equal("800", Label("salePriceLabel"));
		Do("tap FeaturedPopupManager onSelectBuyButton");
		Assert.True(Find("GemShopUI").activeSelf);
		Do("tap GemShopManager onSelectCloseButton");
		User.gemCount = 900;
		Do("tap FeaturedPopupManager onSelectBuyButton", "tap FeaturedPopupManager onSelectGemBuyButton");
		Assert.Equal(100, User.gemCount);
		Assert.True(Game.getIsUnlockPet(GameData.PET_ID.PET_GOLDENPIG));
		// Once the pig is owned, the buy button selects it (pet 29) and closes the panel.
		Do("tap FeaturedPopupManager onSelectBuyButton");
		Assert.False(Find("FeaturedPanel").activeSelf);
		Assert.Equal("29", Saved(SaveData.SAVE_DATA.SELECTED_PET));
		// The CHAR_ANIMAL entry was set to 1 above and entry 1 is now 1 as well. In the featured
		// counts only entry 0 is 1.
		Assert.Equal("{\"0\":1,\"1\":1}", Saved(SaveData.SAVE_DATA.IS_SHOW_FEATURED));
		Assert.Equal("{\"0\":1,\"1\":0}", Saved(SaveData.SAVE_DATA.FEATURED_COUNT));
	}

	/// <summary>
	/// Static and looked up through Player on each use, so it follows the current game after every
	/// Start.
	/// </summary>
	static CollectionManager Collection => Player.Find("CollectionUI").GetComponent<CollectionManager>();
	/// <summary>
	/// Reads the text of a UILabel found by object name.
	/// </summary>
	string Label (string name) => Find(name).GetComponent<UILabel>().text;
}
