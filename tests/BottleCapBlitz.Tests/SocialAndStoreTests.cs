using System.Linq;
using UnityEngine;
using Xunit;

namespace BottleCapBlitz.Tests
{
	public class SocialAndStoreTests
	{
		static readonly string Board = AppDefs.resultsLeaderboardName;

		/// Presses the buy button of the coin shop's item of that type.
		static void Buy(ShopDefs.eShopItemType type)
		{
			var item = Object.FindObjectsOfType(typeof(CoinShopMenuItemScript)).Cast<CoinShopMenuItemScript>().First(i => i.ItemData.ShopItemType == type);
			item.GetComponentInChildren<UIButtonMessage>().SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);
			Play.Run(0.5f);
		}

		static void OpenCoinShop()
		{
			Play.Do("click ShopBtn", "wait 1", "click GetCoinsBtn", "wait 1");
		}

		[Fact]
		public void AFinishedRoundSubmitsItsScoreListsTheLoadedBoardWithThePlayersRowMarkedAndReportsAchievements()
		{
			Play.Start(() =>
			{
				Play.SkipTutorial();
				PlayerPrefs.SetInt("playerLevelKey", 2);
				PlayerPrefs.SetInt("playerXPKey", PlayerDefs.GetRequiredXpForLevel(3) - 1);
				SocialStandIn.AddScore(Board, "ann", "Ann", 999999);
				SocialStandIn.AddScore(Board, "bob", "Bob", 0);
			});
			Play.Do("click PlayBtn");
			Play.TapItems(75f);
			Play.Run(1f);

			int score = Play.Saved.BestScore;
			Assert.True(score > 0);
			Assert.Equal(new[] { "ann 999999", "local_player " + score, "bob 0" },
				SocialStandIn.GetScores(Board).Select(s => s.userID + " " + s.value));
			var rows = Object.FindObjectsOfType(typeof(ResultsHighscoreItemScript)).Cast<ResultsHighscoreItemScript>()
				.OrderByDescending(r => r.transform.localPosition.y)
				.Select(r => string.Join(" ", new[] { "UserNameLabel", "UserRankLabel", "UserScoreLabel" }
					.Select(n => r.transform.Find(n).GetComponent<UILabel>().text))
					+ (r.transform.Find("BackgroundSprite").GetComponent<UISprite>().spriteName == "goldenBarBack" ? " (you)" : ""));
			Assert.Equal(new[] { "Ann #1 999999", "Player #2 " + score + " (you)", "Bob #3 0" }, rows);

			Assert.Equal(3, Play.Saved.PlayerLevel);
			Assert.Equal(100.0, SocialStandIn.Achievements["ACHIEVEMENT_ID_REACH_LEVEL_3"]);
			Assert.False(SocialStandIn.Achievements.ContainsKey("ACHIEVEMENT_ID_REACH_LEVEL_5"));
			Assert.True(SocialStandIn.Achievements["ACHIEVEMENT_ID_SMASH_1000_ICE_CUBES"] > 0);
			Assert.Empty(Play.Errors);
		}

		[Fact]
		public void ChartboostInterstitialsShowOnTheMainMenuAndAtTheEndOfTheResultsOnlyWhenCached()
		{
			Play.Start();
			Assert.Contains("CBInterstitialMainMenu", Chartboost.CacheRequests);
			Assert.Empty(Chartboost.Shown);

			Play.Start(() =>
			{
				Play.SkipTutorial();
				PlayerPrefs.SetInt("playerLevelKey", 4);
				AppDefs.chartboostResultsInterstitialNumber = 1;
				Chartboost.SetCachedInterstitial("CBInterstitialMainMenu", true);
				Chartboost.SetCachedInterstitial("CBInterstitialResultsFinished1", true);
			});
			Assert.Equal(new[] { "CBInterstitialMainMenu" }, Chartboost.Shown);
			Play.Do("click PlayBtn");
			Play.TapItems(75f);
			Play.Run(3f);
			Assert.Single(Chartboost.Shown);

			var continueBtn = Object.FindObjectsOfType(typeof(UIButtonMessage)).Cast<UIButtonMessage>().First(b => b.functionName == "ContinueButtonPressed");
			continueBtn.SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);
			Play.Run(3f);
			Assert.Equal(new[] { "CBInterstitialMainMenu", "CBInterstitialResultsFinished1" }, Chartboost.Shown);
			Assert.Empty(Play.Errors);
		}

		[Fact]
		public void ACoinPackFailsUnpaidAndAddsItsCoinsWhenThePurchaseGoesThrough()
		{
			Play.Start(() => Play.SkipTutorial());
			OpenCoinShop();

			Buy(ShopDefs.eShopItemType.SHOP_ITEM_COIN_PACK_1);
			Assert.Equal(new[] { AppDefs.kIAPIdCoinPack1 }, AppStore.Purchases);
			Assert.Contains("Purchase Failed", Play.Screen());
			Assert.Equal(100, Play.Saved.PlayerCoins);

			Play.Run(3f);
			AppStore.Paid = true;
			Buy(ShopDefs.eShopItemType.SHOP_ITEM_COIN_PACK_1);
			Assert.Contains("Purchase Successful", Play.Screen());
			Assert.DoesNotContain("Purchase Failed", Play.Screen());
			Assert.Contains("CurrencyNumberLabel: 2100", Play.Screen());
			Assert.Equal(2100, PlayerPrefs.GetInt("coinsKey"));
			Assert.Empty(Play.Errors);
		}

		[Fact]
		public void ABuckPackIsBoughtByInAppPurchaseOnlyWhenThePurchaseGoesThrough()
		{
			Play.Start(() => Play.SkipTutorial());
			Play.Do("click ShopBtn", "wait 1", "click GetBucksBtn", "wait 1");
			var pack = Object.FindObjectsOfType(typeof(BuckShopMenuItemScript)).Cast<BuckShopMenuItemScript>()
				.First(i => i.ItemData.ShopItemType == ShopDefs.eShopItemType.SHOP_ITEM_BUCK_PACK_1).GetComponentInChildren<UIButtonMessage>();

			pack.SendMessage("OnClick");
			Play.Run(3.5f);
			Assert.Equal(5, Play.Saved.PlayerBucks);

			AppStore.Paid = true;
			pack.SendMessage("OnClick");
			Play.Run(0.5f);
			Assert.Contains("Purchase Successful", Play.Screen());
			Assert.True(PlayerPrefs.GetInt("playerBucksKey") > 5);
			Assert.Equal(new[] { AppDefs.kIAPIdBuckPack1, AppDefs.kIAPIdBuckPack1 }, AppStore.Purchases);
			Assert.Empty(Play.Errors);
		}

		[Fact]
		public void FacebookAndTwitterFreeCoinsArePaidOnce()
		{
			Play.Start(() => Play.SkipTutorial());
			OpenCoinShop();

			Buy(ShopDefs.eShopItemType.SHOP_ITEM_FREE_FACEBOOK_COIN);
			Assert.Contains("You earned 75 free coins!", Play.Screen());
			Play.Do("click OkBtn");
			Buy(ShopDefs.eShopItemType.SHOP_ITEM_FREE_TWITTER_COIN);
			Play.Do("click OkBtn");
			Assert.Equal(250, Play.Saved.PlayerCoins);
			Assert.Equal(new[] { "http://www.facebook.com/ExampleGamePage", "http://twitter.com/ExampleStudio" }, IOSPluginUtils.OpenedURLs);
			Assert.DoesNotContain("Coins for a Like", Play.Screen());
			Assert.DoesNotContain("Coins for a Follow", Play.Screen());

			Play.Restart();
			OpenCoinShop();
			Assert.Contains("Coins for a Video", Play.Screen());
			Assert.DoesNotContain("Coins for a Like", Play.Screen());
			Assert.DoesNotContain("Coins for a Follow", Play.Screen());
			Assert.Equal(250, Play.Saved.PlayerCoins);
			Assert.Empty(Play.Errors);
		}

		[Fact]
		public void VideoAdFreeCoinsArePaidOnceForAWholeVideoInTheBoostShop()
		{
			Play.Start(() => Play.SkipTutorial());
			Play.Saved.UnlocksEarnedArray[(int)PlayerDefs.eUnlockType.UNLOCK_BOOSTS] = true;
			Play.Do("click PlayBtn", "wait 1", "click GetCoinsBtn", "wait 1");
			Assert.Equal("BoostShopState", Play.State);

			Buy(ShopDefs.eShopItemType.SHOP_ITEM_FREE_COINS_FOR_VIDEO_AD);
			Assert.Contains("No Offers", Play.Screen());
			Play.Do("click OkBtn");
			ELLERAVungle.AdAvailable = true;
			Buy(ShopDefs.eShopItemType.SHOP_ITEM_FREE_COINS_FOR_VIDEO_AD);
			ELLERAVungle.FinishVideo(10, 30);
			Play.Run(0.5f);
			Assert.Equal(100, Play.Saved.PlayerCoins);

			Buy(ShopDefs.eShopItemType.SHOP_ITEM_FREE_COINS_FOR_VIDEO_AD);
			ELLERAVungle.FinishVideo(30, 30);
			Play.Run(0.5f);
			Assert.Equal(2, ELLERAVungle.PlayCount);
			Assert.Contains("You earned 50 free coins!", Play.Screen());
			Assert.Equal(150, Play.Saved.PlayerCoins);

			Play.Do("click OkBtn", "click GetCoinsBtn", "wait 1", "click FreeCoinsBtn");
			ELLERAVungle.FinishVideo(30, 30);
			Play.Run(0.5f);
			Assert.Equal(200, Play.Saved.PlayerCoins);
			Assert.Empty(Play.Errors);
		}

		[Fact]
		public void TheBackKeyOnTheMainMenuAsksToQuitAndQuitsOnlyWhenTheAnswerIsQuit()
		{
			Play.Start();
			Play.Do("key escape");
			Assert.Equal("Quit Bottle Cap Blitz?", ELLERAAndroidAlert.Pending.Title);
			ELLERAAndroidAlert.Answer("button2");
			Play.Run(0.5f);
			Assert.False(Application.QuitRequested);
			Assert.Equal("MainMenuState", Play.State);
			Assert.Contains("button PlayBtn", Play.Screen());

			Play.Do("key escape");
			ELLERAAndroidAlert.Answer("button1");
			Assert.True(Application.QuitRequested);
			Assert.Empty(Play.Errors);
		}

		[Fact]
		public void TheMainMenuOpensTheLeaderboardAndTheAchievementsOverlays()
		{
			Play.Start();
			Play.Do("click HighscoreBtn", "click AchievementsBtn");

			Assert.Equal(1, SocialStandIn.LeaderboardUIShown);
			Assert.Equal(1, SocialStandIn.AchievementsUIShown);
			Assert.Equal("MainMenuState", Play.State);
		}

		[Fact]
		public void FromLevelThreeLeavingTheResultsFirstAsksToRateTheApp()
		{
			Play.Start(() =>
			{
				Play.SkipTutorial();
				PlayerPrefs.SetInt("playerLevelKey", 3);
			});
			Play.Do("click PlayBtn");
			Play.TapItems(75f);
			Play.Run(3f);

			Play.Do("click HomeBtn");
			Assert.Equal("ResultsMenuState", Play.State);
			ELLERARatePrompt.Answer("button1");
			Assert.Contains("market://details?id=com.example.bottlecapblitz", Application.OpenedURLs);
			Assert.True(Play.Saved.RateAppViewed);

			Play.Do("click HomeBtn", "wait 2");
			Assert.Equal("MainMenuState", Play.State);
			Assert.Single(ELLERARatePrompt.Shown);
			Assert.Empty(Play.Errors);
		}
	}
}
