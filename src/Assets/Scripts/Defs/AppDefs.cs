/*
 * Holds the game's fixed settings in one place: compile-time feature switches, a few static fields
 * that menus share while the game runs, the in-app product ids and the analytics event names. Each
 * const value is copied into its callers when they are compiled, so a change to one takes effect
 * only once those callers are rebuilt. The static fields are a single shared copy that any code
 * may read or overwrite at run time.
 */
using UnityEngine;

public class AppDefs : ScriptableObject
{
	//##############################################################################################
	// features
	//##############################################################################################
	public const bool kEnergyMechanicEnabled = true;
	/// <summary>
	/// Because these switches are const bool, setting one to false lets the compiler treat a branch
	/// guarded by it as unreachable, so that code must still compile but never runs.
	/// </summary>
	public const bool kProjectileSpeedsEnabled = true;
	public const bool kFreeCoinsForVideoAdsEnabled = true;

	// recording and sharing only where the device supports it
	public static bool IsEveryplayEnabled()
	{
		// Asks the recording library on every call instead of caching the answer, so the result
		// reflects the device at that moment; it needs SharedInstance to be non-null.
		return Everyplay.SharedInstance.IsRecordingSupported();
	}

	//##############################################################################################
	// app state
	//##############################################################################################

	// set when a retry found no energy left: the main menu then says so
	public static bool promptNoMoreEnergyOnMainMenuCreate = false;

	// the results screen takes turns between its two interstitials (1 or 2)
	public static int chartboostResultsInterstitialNumber = 1;

	/// <summary>
	/// A static field rather than a const, so unlike the product ids below it can be replaced while
	/// the game runs, and callers read whatever value it holds at that time.
	/// </summary>
	public static string resultsLeaderboardName = "com.example.bottlecapblitz.highscores";

	//##############################################################################################
	// in-app purchases
	//##############################################################################################
	public const string kIAPIdCoinPack1 = "com.example.bottlecapblitz.coinpack1";
	public const string kIAPIdCoinPack2 = "com.example.bottlecapblitz.coinpack2";
	public const string kIAPIdCoinPack3 = "com.example.bottlecapblitz.coinpack3";
	public const string kIAPIdCoinPack4 = "com.example.bottlecapblitz.coinpack4";

	public const string kIAPIdBuckPack1 = "com.example.bottlecapblitz.buckpack1";
	public const string kIAPIdBuckPack2 = "com.example.bottlecapblitz.buckpack2";
	public const string kIAPIdBuckPack3 = "com.example.bottlecapblitz.buckpack3";
	public const string kIAPIdBuckPack4 = "com.example.bottlecapblitz.buckpack4";

	/// <summary>
	/// Builds a new array on every call, so a caller may change its copy without affecting any
	/// other caller. The order is the four coin packs, then the four buck packs, eight ids in all.
	/// A pack constant added above is left out of this list until it is also added here.
	/// </summary>
	public static string[] GetAllIAPProductIds()
	{
		return new string[] {
			kIAPIdCoinPack1, kIAPIdCoinPack2, kIAPIdCoinPack3, kIAPIdCoinPack4,
			kIAPIdBuckPack1, kIAPIdBuckPack2, kIAPIdBuckPack3, kIAPIdBuckPack4
		};
	}

	//##############################################################################################
	// analytics events
	//##############################################################################################

	// main menu
	public const string ANALYTICS_EVENT_STORE_BTN_PRESSED = "Store Button Pressed";
	public const string ANALYTICS_EVENT_LEADERBOARD_BTN_PRESSED = "Leaderboard Button Pressed";
	public const string ANALYTICS_EVENT_ACHIEVEMENTS_BTN_PRESSED = "Achievements Button Pressed";

	// tutorial and player
	public const string ANALYTICS_EVENT_TUT_1_COMPLETE = "Tutorial 1 Complete";
	public const string ANALYTICS_EVENT_NEW_LEVEL_REACHED = "New Level Reached";
	/// <summary>
	/// A _PARAM_NAME constant pairs with the event name just above it and holds the key for that
	/// event's value. The key text need not be unique: both bottle cap events below use the same
	/// one.
	/// </summary>
	public const string ANALYTICS_EVENT_NEW_LEVEL_REACHED_PARAM_NAME = "Level";
	public const string ANALYTICS_EVENT_ITEM_UNLOCKED = "Item Unlocked";
	public const string ANALYTICS_EVENT_ITEM_UNLOCKED_PARAM_NAME = "Unlock Type";

	// boosts
	public const string ANALYTICS_EVENT_GAME_PLAYED_WITH_BOOSTS = "Game Played With Boosts";
	public const string ANALYTICS_EVENT_GAME_PLAYED_WITH_BOOSTS_PARAM_NAME = "Number Of Boosts";
	public const string ANALYTICS_EVENT_BOOST_USED = "Boost Used";
	public const string ANALYTICS_EVENT_BOOST_USED_PARAM_NAME = "Boost Type";
	public const string ANALYTICS_EVENT_COIN_BTN_BOOST_STORE_PRESSED = "Boost Store Coin Button Pressed";
	public const string ANALYTICS_EVENT_NOT_ENOUGH_COINS_BOOST_STORE_DISPLAYED = "Boost Store Not Enough Coins Displayed";
	/// <summary>
	/// Two event names for the same button press, told apart only by their Available / Not
	/// Available endings; the caller chooses which one to send.
	/// </summary>
	public const string ANALYTICS_EVENT_BOOSTSHOP_VIDEO_AD_PRESSED_AVAIL = "Boost Store Video Ad Pressed Available";
	public const string ANALYTICS_EVENT_BOOSTSHOP_VIDEO_AD_PRESSED_NOT_AVAIL = "Boost Store Video Ad Pressed Not Available";

	// not enough coins popup
	public const string ANALYTICS_EVENT_NOT_ENOUGH_COIN_CANCEL_BTN_PRESSED = "Not Enough Coins Cancel Pressed";
	public const string ANALYTICS_EVENT_NOT_ENOUGH_COIN_GET_MORE_BTN_PRESSED = "Not Enough Coins Get More Pressed";

	// bottle caps
	public const string ANALYTICS_EVENT_BOTTLE_CAP_UNLOCKED = "Bottle Cap Unlocked";
	public const string ANALYTICS_EVENT_BOTTLE_CAP_UNLOCKED_PARAM_NAME = "Bottle Cap";
	public const string ANALYTICS_EVENT_BOTTLE_CAP_EQUIPPED = "Bottle Cap Equipped";
	public const string ANALYTICS_EVENT_BOTTLE_CAP_EQUIPPED_PARAM_NAME = "Bottle Cap";

	// coin shop
	public const string ANALYTICS_EVENT_COIN_PACK_BUY_PRESSED = "Coin Pack Buy Pressed";
	public const string ANALYTICS_EVENT_COIN_PACK_BUY_PRESSED_PARAM_NAME = "Coin Pack";
	/// <summary>
	/// Bought, failed and cancelled purchases share one key text, so only the event name tells the
	/// outcome apart.
	/// </summary>
	public const string ANALYTICS_EVENT_COIN_PACK_PURCHASED = "Coin Pack Purchased";
	public const string ANALYTICS_EVENT_COIN_PACK_PURCHASED_PARAM_NAME = "Coin Pack";
	public const string ANALYTICS_EVENT_COIN_PACK_FAILED = "Coin Pack Purchase Failed";
	public const string ANALYTICS_EVENT_COIN_PACK_FAILED_PARAM_NAME = "Coin Pack";
	public const string ANALYTICS_EVENT_COIN_PACK_CANCELLED = "Coin Pack Purchase Cancelled";
	public const string ANALYTICS_EVENT_COIN_PACK_CANCELLED_PARAM_NAME = "Coin Pack";
	public const string ANALYTICS_EVENT_SHOP_VIDEO_AD_PRESSED_AVAIL = "Shop Video Ad Pressed Available";
	public const string ANALYTICS_EVENT_SHOP_VIDEO_AD_PRESSED_NOT_AVAIL = "Shop Video Ad Pressed Not Available";
	public const string ANALYTICS_EVENT_SHOP_VIDEO_AD_COINS_AWARDED = "Video Ad Coins Awarded";
	public const string ANALYTICS_EVENT_SHOP_FACEBOOK_LIKE_PRESSED = "Shop Facebook Like Pressed";
	public const string ANALYTICS_EVENT_SHOP_TWITTER_FOLLOW_PRESSED = "Shop Twitter Follow Pressed";
}
