/*
 * Defines the shop's item and category enums and their prices, and turns each item into a
 * ShopItemData through one switch. The lookups by IAP id and by category loop over the item enum's
 * integer values and rebuild each item on every call. PurchaseItem takes the chosen currency
 * through PlayerDefs, then sets the item's flag in the saved ShopPurchasedArray and saves. It then
 * checks shop achievements and logs an analytics event. CheckIfItemCanBePurchased runs the same
 * already-owned and currency checks with no side effects. Pack items store negative prices, so
 * "paying" for them adds currency.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Every member used here is static, so the shop is used without creating an instance.
/// </summary>
public class ShopDefs : ScriptableObject
{
	/// <summary>
	/// An item's integer value indexes ShopPurchasedArray, and the loops cast 0 up to
	/// SHOP_ITEM_TYPE_COUNT - 1 back to this enum. Reordering or inserting members therefore
	/// changes which saved flag an item reads. A new member also needs a case in
	/// GetDataForShopItem. Without one, that method returns null, and the loops then throw when
	/// they read its fields.
	/// </summary>
	public enum eShopItemType
	{
		SHOP_ITEM_BOTTLE_CAP_1,
		SHOP_ITEM_BOTTLE_CAP_2,
		SHOP_ITEM_BOTTLE_CAP_3,
		SHOP_ITEM_BOTTLE_CAP_4,
		SHOP_ITEM_BOTTLE_CAP_5,
		SHOP_ITEM_BOTTLE_CAP_6,
		
		SHOP_ITEM_COIN_PACK_1,
		SHOP_ITEM_COIN_PACK_2,
		SHOP_ITEM_COIN_PACK_3,
		SHOP_ITEM_COIN_PACK_4,
		SHOP_ITEM_FREE_COINS_FOR_VIDEO_AD,
		
		SHOP_ITEM_FREE_TWITTER_COIN,
		SHOP_ITEM_FREE_FACEBOOK_COIN,
		
		SHOP_ITEM_BUCK_PACK_1,
		SHOP_ITEM_BUCK_PACK_2,
		SHOP_ITEM_BUCK_PACK_3,
		SHOP_ITEM_BUCK_PACK_4
	}
	
	/// <summary>
	/// Used as the exclusive upper bound of the loops that cast ints back to eShopItemType.
	/// </summary>
	public static int SHOP_ITEM_TYPE_COUNT = EnumUtils.EnumCount<eShopItemType>();
	
	public enum eShopCategoryType
	{
		SHOP_CATEGORY_PROJECTILE,
		SHOP_CATEGORY_COIN_PACK,
		SHOP_CATEGORY_BUCK_PACK
	}
	
	public static int SHOP_CATEGORY_TYPE_COUNT = EnumUtils.EnumCount<eShopCategoryType>();
	
	/// <summary>
	/// Coin prices of the six bottle caps. Cap 1 costs 0, so it passes the currency check with any
	/// balance.
	/// </summary>
	public const int kBottleCap1CoinValue = 0;
	public const int kBottleCap2CoinValue = 250;
	public const int kBottleCap3CoinValue = 750;
	public const int kBottleCap4CoinValue = 1500;
	public const int kBottleCap5CoinValue = 3000;
	public const int kBottleCap6CoinValue = 7500;

	/// <summary>
	/// These amounts are stored negated as coin prices. In PurchaseItem, -ItemCoinPrice then
	/// becomes a positive change: COIN_PACK_1 has price -2000 and passes +2000 to
	/// IncrementPlayerCoins.
	/// </summary>
	public const int kCoinPack1Value = 2000;
	public const int kCoinPack2Value = 5000;
	public const int kCoinPack3Value = 15000;
	public const int kCoinPack4Value = 50000;
	public const int kVideoAddValue = 50;
	public const int kFacebookFreeValue = 75;
	public const int kTwitterFreeValue = 75;
	
	/// <summary>
	/// Buck pack amounts are negated into ItemBuckPrice the same way. BUCK_PACK_3 stores -50, so
	/// buying it with BUCKS passes +50.
	/// </summary>
	public const int kBuckPack1Value = 5;
	public const int kBuckPack2Value = 10;
	public const int kBuckPack3Value = 50;
	public const int kBuckPack4Value = 100;
	
	/// <summary>
	/// Builds a new ShopItemData on every call instead of caching one. An integer cast to the enum
	/// that has no case returns null.
	/// </summary>
	public static ShopItemData GetDataForShopItem(eShopItemType type)
	{
		ShopItemData data = null;
		switch(type)
		{
		// Bottle caps are non-consumable and have no IAP id, so they are bought once with coins.
		// After that, purchases return PURCHASE_FAILED_ALREADY_PURCHASED, and the excluding
		// category query leaves them out.
		case eShopItemType.SHOP_ITEM_BOTTLE_CAP_1:
			data = new ShopItemData(type,
			                        eShopCategoryType.SHOP_CATEGORY_PROJECTILE,
			                        TextDefs.TXT_SHOP_ITEM_BOTTLE_CAP_1_TITLE,
			                        TextDefs.TXT_SHOP_ITEM_BOTTLE_CAP_1_DESC,
			                        "bottleCap21SodaPrefab",
			                        kBottleCap1CoinValue,
			                        0,
			                        false,
			                        null);
			break;
		case eShopItemType.SHOP_ITEM_BOTTLE_CAP_2:
			data = new ShopItemData(type,
			                        eShopCategoryType.SHOP_CATEGORY_PROJECTILE,
			                        TextDefs.TXT_SHOP_ITEM_BOTTLE_CAP_2_TITLE,
			                        TextDefs.TXT_SHOP_ITEM_BOTTLE_CAP_2_DESC,
			                        "bottleCap21BucksPilsPrefab",
			                        kBottleCap2CoinValue,
			                        0,
			                        false,
			                        null);
			break;
		case eShopItemType.SHOP_ITEM_BOTTLE_CAP_3:
			data = new ShopItemData(type,
			                        eShopCategoryType.SHOP_CATEGORY_PROJECTILE,
			                        TextDefs.TXT_SHOP_ITEM_BOTTLE_CAP_3_TITLE,
			                        TextDefs.TXT_SHOP_ITEM_BOTTLE_CAP_3_DESC,
			                        "bottleCap21ColaPrefab",
			                        kBottleCap3CoinValue,
			                        0,
			                        false,
			                        null);
			break;
		case eShopItemType.SHOP_ITEM_BOTTLE_CAP_4:
			data = new ShopItemData(type,
			                        eShopCategoryType.SHOP_CATEGORY_PROJECTILE,
			                        TextDefs.TXT_SHOP_ITEM_BOTTLE_CAP_4_TITLE,
			                        TextDefs.TXT_SHOP_ITEM_BOTTLE_CAP_4_DESC,
			                        "bottleCap21RootBeerPrefab",
			                        kBottleCap4CoinValue,
			                        0,
			                        false,
			                        null);
			break;
		case eShopItemType.SHOP_ITEM_BOTTLE_CAP_5:
			data = new ShopItemData(type,
			                        eShopCategoryType.SHOP_CATEGORY_PROJECTILE,
			                        TextDefs.TXT_SHOP_ITEM_BOTTLE_CAP_5_TITLE,
			                        TextDefs.TXT_SHOP_ITEM_BOTTLE_CAP_5_DESC,
			                        "bottleCap21BucksPrefab",
			                        kBottleCap5CoinValue,
			                        0,
			                        false,
			                        null);
			break;
		case eShopItemType.SHOP_ITEM_BOTTLE_CAP_6:
			data = new ShopItemData(type,
			                        eShopCategoryType.SHOP_CATEGORY_PROJECTILE,
			                        TextDefs.TXT_SHOP_ITEM_BOTTLE_CAP_6_TITLE,
			                        TextDefs.TXT_SHOP_ITEM_BOTTLE_CAP_6_DESC,
			                        "bottleCap21StoutPrefab",
			                        kBottleCap6CoinValue,
			                        0,
			                        false,
			                        null);
			break;
		
		// Coin packs are consumable and carry an AppDefs IAP id, so isIap is true and
		// GetShopItemThatContiansIAPID can find them.
		case eShopItemType.SHOP_ITEM_COIN_PACK_1:
			data = new ShopItemData(type,
			                        eShopCategoryType.SHOP_CATEGORY_COIN_PACK,
			                        TextDefs.TXT_SHOP_ITEM_COIN_PACK_TITLE,
			                        null,
			                        "storeItem2",
			                        -kCoinPack1Value,
			                        0,
			                        true,
			                        AppDefs.kIAPIdCoinPack1);
			break;
		case eShopItemType.SHOP_ITEM_COIN_PACK_2:
			data = new ShopItemData(type,
			                        eShopCategoryType.SHOP_CATEGORY_COIN_PACK,
			                        TextDefs.TXT_SHOP_ITEM_COIN_PACK_TITLE,
			                        null,
			                        "storeItem3",
			                        -kCoinPack2Value,
			                        0,
			                        true,
			                        AppDefs.kIAPIdCoinPack2);
			break;
		case eShopItemType.SHOP_ITEM_COIN_PACK_3:
			data = new ShopItemData(type,
			                        eShopCategoryType.SHOP_CATEGORY_COIN_PACK,
			                        TextDefs.TXT_SHOP_ITEM_COIN_PACK_TITLE,
			                        null,
			                        "storeItem4",
			                        -kCoinPack3Value,
			                        0,
			                        true,
			                        AppDefs.kIAPIdCoinPack3);
			break;
		case eShopItemType.SHOP_ITEM_COIN_PACK_4:
			data = new ShopItemData(type,
			                        eShopCategoryType.SHOP_CATEGORY_COIN_PACK,
			                        TextDefs.TXT_SHOP_ITEM_COIN_PACK_TITLE,
			                        null,
			                        "storeItem5",
			                        -kCoinPack4Value,
			                        0,
			                        true,
			                        AppDefs.kIAPIdCoinPack4);
			break;
		// Consumable with no IAP id, so the IAP lookup never returns this item. Its -50 coin price
		// grants 50 coins each time it is bought.
		case eShopItemType.SHOP_ITEM_FREE_COINS_FOR_VIDEO_AD:
			data = new ShopItemData(type,
			                        eShopCategoryType.SHOP_CATEGORY_COIN_PACK,
			                        TextDefs.TXT_SHOP_ITEM_VIDEO_AD_COIN_PACK_TITLE,
			                        null,
			                        "storeItem1",
			                        -kVideoAddValue,
			                        0,
			                        true,
			                        null);
			break;
		
		// Unlike the video item, the Twitter and Facebook rewards are non-consumable. Once their
		// flag is set they cannot be bought again, and excludeNonPurchasable hides them.
		case eShopItemType.SHOP_ITEM_FREE_TWITTER_COIN:
			data = new ShopItemData(type,
			                        eShopCategoryType.SHOP_CATEGORY_COIN_PACK,
			                        TextDefs.TXT_SHOP_ITEM_TWITTER_COIN_PACK_TITLE,
			                        null,
			                        "storeItem1",
			                        -kTwitterFreeValue,
			                        0,
			                        false,
			                        null);
			break;
		
		case eShopItemType.SHOP_ITEM_FREE_FACEBOOK_COIN:
			data = new ShopItemData(type,
			                        eShopCategoryType.SHOP_CATEGORY_COIN_PACK,
			                        TextDefs.TXT_SHOP_ITEM_FACEBOOK_COIN_PACK_TITLE,
			                        null,
			                        "storeItem1", 
			                        -kFacebookFreeValue,
			                        0,
			                        false,
			                        null);
			break;
		
		// Buck packs have coin price 0 and a negative buck price, so they add bucks only when
		// bought with the BUCKS currency.
		case eShopItemType.SHOP_ITEM_BUCK_PACK_1:
			data = new ShopItemData(type,
			                        eShopCategoryType.SHOP_CATEGORY_BUCK_PACK,
			                        TextDefs.TXT_SHOP_ITEM_BUCK_PACK_TITLE,
			                        null,
			                        "BuckIconMedium",
			                        0,
			                        -kBuckPack1Value,
			                        true,
			                        AppDefs.kIAPIdBuckPack1);
			break;
		case eShopItemType.SHOP_ITEM_BUCK_PACK_2:
			data = new ShopItemData(type,
			                        eShopCategoryType.SHOP_CATEGORY_BUCK_PACK,
			                        TextDefs.TXT_SHOP_ITEM_BUCK_PACK_TITLE,
			                        null,
			                        "BuckIconMedium",
			                        0,
			                        -kBuckPack2Value,
			                        true,
			                        AppDefs.kIAPIdBuckPack2);
			break;
		case eShopItemType.SHOP_ITEM_BUCK_PACK_3:
			data = new ShopItemData(type,
			                        eShopCategoryType.SHOP_CATEGORY_BUCK_PACK,
			                        TextDefs.TXT_SHOP_ITEM_BUCK_PACK_TITLE,
			                        null,
			                        "BuckIconMedium",
			                        0,
			                        -kBuckPack3Value,
			                        true,
			                        AppDefs.kIAPIdBuckPack3);
			break;
		case eShopItemType.SHOP_ITEM_BUCK_PACK_4:
			data = new ShopItemData(type,
			                        eShopCategoryType.SHOP_CATEGORY_BUCK_PACK,
			                        TextDefs.TXT_SHOP_ITEM_BUCK_PACK_TITLE,
			                        null,
			                        "BuckIconMedium",
			                        0,
			                        -kBuckPack4Value,
			                        true,
			                        AppDefs.kIAPIdBuckPack4);
			break;
		}
		
		return data;
	}
	
	/// <summary>
	/// Returns the first item, in enum order, whose IAP id equals idString, or null if none does.
	/// Items with a null or empty id are skipped, so a null idString returns null.
	/// </summary>
	public static ShopItemData GetShopItemThatContiansIAPID(string idString)
	{
		for(int i = 0; i < ShopDefs.SHOP_ITEM_TYPE_COUNT; i++)
		{
			ShopItemData data = GetDataForShopItem((ShopDefs.eShopItemType)i);
			// isIap runs first, so items with no id are never compared.
			if(data.isIap() && data.IAPProductIdentifier == idString)
			{
				return data;
			}
		}
		
		return null;
	}
	
	/// <summary>
	/// Returns the category's items in enum order, except that the video-ad coin item is moved to
	/// the front. With the flag on and nothing excluded, the coin-pack category comes out as video,
	/// packs 1 to 4, Twitter, Facebook.
	/// </summary>
	public static ShopItemData[] GetAllItemDatasForCategory(eShopCategoryType type, bool excludeNonPurchasable = false)
	{
		List<ShopItemData> items = new List<ShopItemData>();
		
		for(int i = 0; i < ShopDefs.SHOP_ITEM_TYPE_COUNT; i++)
		{
			ShopItemData data = GetDataForShopItem((ShopDefs.eShopItemType)i);
			
			if(data.ShopCategoryType == type)
			{
				// Only non-consumable items that are already bought are dropped, and only when the
				// caller asks for it. Consumables always stay.
				if(excludeNonPurchasable && !data.IsConsumable && IsItemPurchased(data.ShopItemType))
				{
					continue;
				}
				
				// When free coins for video ads are enabled, this item goes in at index 0;
				// otherwise it is left out. Either way, continue stops it from also being appended
				// at its enum position.
				if(data.ShopItemType == ShopDefs.eShopItemType.SHOP_ITEM_FREE_COINS_FOR_VIDEO_AD)
				{
					if(AppDefs.kFreeCoinsForVideoAdsEnabled)
					{
						items.Insert(0, data);
					}
					continue;
				}
				
				items.Add(data);
			}
		}
		
		ShopItemData[] datas = items.ToArray();
		return datas;
	}
	
	public enum ePurchaseResult
	{
		PURCHASE_SUCCESSFUL,
		PURCHASE_FAILED_ALREADY_PURCHASED,
		PURCHASE_FAILED_NOT_ENOUGH_CURRENCY
	}
	
	/// <summary>
	/// currencyType decides which price is charged, whatever the item's category. A currencyType
	/// that matches neither case leaves purchaseSuccessful false, so the call returns
	/// PURCHASE_FAILED_NOT_ENOUGH_CURRENCY.
	/// </summary>
	public static ePurchaseResult PurchaseItem(eShopItemType type, PlayerDefs.eCurrencyType currencyType)
	{		
		ShopItemData data = GetDataForShopItem(type);
		
		//If it's a non consumable already purchased item, bail out.
		if(!data.IsConsumable && IsItemPurchased(type))
		{
			return ePurchaseResult.PURCHASE_FAILED_ALREADY_PURCHASED;
		}
		
		bool purchaseSuccessful = false;
		
		switch(currencyType)
		{
		case PlayerDefs.eCurrencyType.COINS:
			// The price is negated before the call: a bottle cap costing 750 passes -750, and a
			// coin pack with price -2000 passes +2000. A false return is reported as not enough
			// currency.
			purchaseSuccessful = PlayerDefs.IncrementPlayerCoins(-data.ItemCoinPrice);
			break;
		case PlayerDefs.eCurrencyType.BUCKS:
			purchaseSuccessful = PlayerDefs.IncrementPlayerBucks(-data.ItemBuckPrice);
			break;
		}

		
		// Returning here happens before the sound, the purchased flag and the save, so a failed
		// purchase changes no saved state.
		if(purchaseSuccessful == false)
		{
			return ePurchaseResult.PURCHASE_FAILED_NOT_ENOUGH_CURRENCY;
		}
		
		// The clip is loaded from Resources again on every successful purchase.
		AudioClip purchaseSuccessfulClip = (AudioClip)Resources.Load(AudioDefs.SFX_PURCHASE_SUCCESSFUL);
		Managers.AudioManager.PlaySFX(purchaseSuccessfulClip, false, AudioDefs.SFX_V_PURCHASE_SUCCESSFUL);
		
		// The flag is set for consumables too. The purchase checks only read it for
		// non-consumables, so buying a consumable again still works.
		Managers.ApplicationManager.SavedData.ShopPurchasedArray[(int)type] = true;
		
		// The flag is saved before the achievement check and the analytics call that follow.
		Managers.ApplicationManager.SavedData.SaveData();
		
		AchievementDefs.CheckForUnlockingShopItemsAchievements();

		
		string eventName = null;
		string eventParamName = null;
		
		Hashtable paramsData = new Hashtable();
		
		// Only bottle caps and coin packs map to an analytics event. Buck packs leave eventName
		// null, so nothing is logged for them.
		switch(data.ShopCategoryType)
		{
		case eShopCategoryType.SHOP_CATEGORY_PROJECTILE:
			eventName = AppDefs.ANALYTICS_EVENT_BOTTLE_CAP_UNLOCKED;
			eventParamName = AppDefs.ANALYTICS_EVENT_BOTTLE_CAP_UNLOCKED_PARAM_NAME;
			break;
		case eShopCategoryType.SHOP_CATEGORY_COIN_PACK:
			eventName = AppDefs.ANALYTICS_EVENT_COIN_PACK_PURCHASED;
			eventParamName = AppDefs.ANALYTICS_EVENT_COIN_PACK_PURCHASED_PARAM_NAME;
			break;
		}
		
		if(eventName != null && eventParamName != null)
		{
			// The parameter value is the enum member's name, for example "SHOP_ITEM_BOTTLE_CAP_3".
			paramsData.Add(eventParamName, type.ToString());
			ELLERAFlurry.LogEventWithParams(eventName, paramsData);
		}
		
		return ePurchaseResult.PURCHASE_SUCCESSFUL;
	}
	
	/// <summary>
	/// Reads the saved flag at the item's integer value, so ShopPurchasedArray must hold at least
	/// SHOP_ITEM_TYPE_COUNT entries.
	/// </summary>
	public static bool IsItemPurchased(eShopItemType type)
	{
		bool value = Managers.ApplicationManager.SavedData.ShopPurchasedArray[(int)type];
		return value;
	}
	
	/// <summary>
	/// Repeats PurchaseItem's checks without changing anything. With 1000 coins, BOTTLE_CAP_3 (750)
	/// leaves 250 and succeeds, while BOTTLE_CAP_4 (1500) leaves -500 and fails. The result comes
	/// back as PURCHASE_SUCCESSFUL even though nothing was bought.
	/// </summary>
	public static ePurchaseResult CheckIfItemCanBePurchased(eShopItemType type, PlayerDefs.eCurrencyType currencyType)
	{		
		ShopItemData data = GetDataForShopItem(type);
		
		//If it's a non consumable already purchased item, bail out.
		if(!data.IsConsumable && IsItemPurchased(type))
		{
			return ePurchaseResult.PURCHASE_FAILED_ALREADY_PURCHASED;
		}
		
		// Starting at -1 means a currencyType with no case fails as not enough currency, matching
		// PurchaseItem.
		int currencyAmount = -1;
		
		switch(currencyType)
		{
		case PlayerDefs.eCurrencyType.COINS:
			currencyAmount = Managers.ApplicationManager.SavedData.PlayerCoins - data.ItemCoinPrice;
			break;
		case PlayerDefs.eCurrencyType.BUCKS:
			currencyAmount = Managers.ApplicationManager.SavedData.PlayerBucks - data.ItemBuckPrice;
			break;
		}
		
		
		// A remainder of exactly zero counts as affordable.
		if(currencyAmount < 0)
		{
			return ePurchaseResult.PURCHASE_FAILED_NOT_ENOUGH_CURRENCY;
		}
		
		return ePurchaseResult.PURCHASE_SUCCESSFUL;
	}
}

/// <summary>
/// Data for one shop item. A negative price means buying the item grants that much currency instead
/// of taking it.
/// </summary>
public class ShopItemData : EventArgs
{
	public ShopDefs.eShopItemType ShopItemType;
	public ShopDefs.eShopCategoryType ShopCategoryType;
	
	public string ItemName;	
	public string ItemDescription;
	
	public string ItemAssetName;

	/// <summary>
	/// Only one of the two prices is charged, chosen by the currencyType passed to PurchaseItem.
	/// Every item here sets one of them to 0.
	/// </summary>
	public int ItemCoinPrice;
	public int ItemBuckPrice;

	/// <summary>
	/// Non-consumable items can be bought only once, checked through ShopPurchasedArray. Consumable
	/// items skip that check.
	/// </summary>
	public bool IsConsumable;

	public string IAPProductIdentifier;

	public ShopItemData(ShopDefs.eShopItemType shopItemType,
	                    ShopDefs.eShopCategoryType shopCategoryType,
	                    
	                    string itemName,
	                    string itemDescription,
	                    
	                    string itemAssetName,
	                    int itemCoinPrice,
	                    int itemBuckPrice,
	                    
	                    bool isConsumable,
	                    string iAPProductIdentifier)
	{
		this.ShopItemType = shopItemType;
		this.ShopCategoryType = shopCategoryType;
		
		this.ItemName = itemName;
		this.ItemDescription = itemDescription;
		
		this.ItemAssetName = itemAssetName;
		this.ItemCoinPrice = itemCoinPrice;
		this.ItemBuckPrice = itemBuckPrice;
		
		this.IsConsumable = isConsumable;
		this.IAPProductIdentifier = iAPProductIdentifier;
	}
	
	/// <summary>
	/// True only when the identifier is neither null nor empty.
	/// </summary>
	public bool isIap()
	{
		if(this.IAPProductIdentifier == null)
		{
			return false;
		}
		else if(this.IAPProductIdentifier == string.Empty)
		{
			return false;
		}
		else
		{
			return true;
		}
	}
}
