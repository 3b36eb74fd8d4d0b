/*
 * Plays full rounds to the results and through the shops: XP, level-up, unlock, coins and best
 * score saved; the energy a round costs and the out-of-energy popup; the daily challenge's
 * progress and reward; notifications on app pause; and buying, refunding and rebuying boosts. The
 * save is seeded with PlayerPrefs keys in Play.Start's beforeStart, before the scene reads it.
 * Rounds are finished by tapping items each second until the state leaves InGameState, and saved
 * values are checked on Play.Saved, sometimes again after a Restart.
 */
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using Xunit;

namespace BottleCapBlitz.Tests
{
	public class ResultsAndShopsTests
	{
		/// Seconds from the daily challenges' start date to now, as the save keeps its challenge time stamps.
		static string ChallengeTimeNow()
		{
			// The invariant culture keeps the decimal point the same whatever the machine's
			// locale.
			return (DateTime.Now - ChallengeDefs.kDailyChallengeStartDate).TotalSeconds.ToString(CultureInfo.InvariantCulture);
		}

		/// A player past the tutorial at the given level who has answered the rate prompt and done today's challenge.
		static void Veteran(int level)
		{
			Play.SkipTutorial();
			PlayerPrefs.SetInt("playerLevelKey", level);
			PlayerPrefs.SetInt("rateAppViewedKey", 1);
			PlayerPrefs.SetString("dailyChallengeCompleteSecondTimeStampKey", ChallengeTimeNow());
		}

		/// Level 7: the fruit, the combo chain and the boosts unlocked.
		static void BoostsUnlocked()
		{
			Veteran(7);
			PlayerPrefs.SetString("unlocksEarnedArrayKey", "0,1,1,1,0,0,0,1,1,1");
		}

		/// From Play (or Retry) to the results: taps the items until the round is over, then lets the results count up.
		static void PlayARound(string start = "click PlayBtn")
		{
			Play.Do(start, "wait 3");
			ToTheResults();
		}

		static void ToTheResults()
		{
			// Taps for up to 90 one-second turns, stopping once the round ends, then runs 10 more
			// seconds so the results menu is current.
			for (int i = 0; i < 90 && Play.State == "InGameState"; i++) Play.TapItems(1f);
			Play.Run(10f);
			Assert.Equal("ResultsMenuState", Play.State);
		}

		/// Clicks a boost in the boost shop by its icon: in the list, or in the slots of the boosts bought.
		static void TapBoost(string icon, bool bought = false)
		{
			// Picks the sprite with that icon whose grandparent's name contains "Selected" exactly
			// when bought, then clicks its parent; First throws if none matches.
			var button = UnityEngine.Object.FindObjectsOfType(typeof(UISprite)).Cast<UISprite>()
				.First(s => s.spriteName == icon && s.transform.parent.parent.name.Contains("Selected") == bought).transform.parent;
			button.gameObject.SendMessage("OnClick");
			Play.Run(0.5f);
		}

		static int Clock()
		{
			var line = Play.Screen().Split('\n').First(l => l.Contains("CountDownLabel:"));
			// Reads the countdown from the screen listing as the integer after the line's first
			// colon.
			return int.Parse(line.Substring(line.IndexOf(':') + 1));
		}

		[Fact]
		public void ResultsAddBonusesXpLevelUpRewardUnlockCoinsAndBestScoreAllSaved()
		{
			Play.Start(() =>
			{
				Play.SkipTutorial();
				// The round must not lower these seeded bests, as the final asserts expect 40 and
				// 40.
				PlayerPrefs.SetInt("highestComboKey", 40);	// best combos of earlier rounds
				PlayerPrefs.SetInt("highestComboChainKey", 40);
			});
			PlayARound();
			var stats = GameObject.FindWithTag("MainSceneManager").GetComponent<MainSceneManagerScript>().StatsData;

			Assert.Contains("itemTitleLabel: Accuracy", Play.Screen());
			Assert.Contains("ScoreNumberLabel: " + stats.PointsEarned, Play.Screen());
			Play.Do("click ContinueBtn", "wait 1");
			// On an empty save one round's XP reaches level 2, whose unlock panel shows the
			// cherry.
			Assert.Contains("LevelUpNumberLabel: 2", Play.Screen());
			Play.Do("click ContinueBtn", "wait 3");	// while the soundtrack fades out for the level-up: it comes back
			Assert.Contains("UnlockPanelTitleLabel: Cherry Unlocked!", Play.Screen());
			Assert.True(GameObject.Find("AudioManager").GetComponent<AudioSource>().isPlaying);
			Play.Do("click ContinueBtn", "wait 3");
			Assert.Contains("bestNumberLabel: " + stats.PointsEarned, Play.Screen());

			// The same saved values are checked twice: after going Home in this run, and after a
			// Restart that reloads the save.
			foreach (var saved in new Action[] { () => Play.Do("click HomeBtn", "wait 3"), Play.Restart })
			{
				saved();
				Assert.Equal("MainMenuState", Play.State);
				Assert.Equal(2, Play.Saved.PlayerLevel);
				Assert.True(Play.Saved.UnlocksEarnedArray[(int)PlayerDefs.eUnlockType.UNLOCK_CHERRY]);
				// The starting 100 coins of an unseeded save, plus the round's earnings, plus 25.
				Assert.Equal(100 + stats.CoinsEarned + 25, Play.Saved.PlayerCoins);
				Assert.Equal(stats.PointsEarned, Play.Saved.BestScore);
				Assert.Equal(new[] { 40, 40 }, new[] { Play.Saved.HighestCombo, Play.Saved.HighestComboChain });
			}
			Assert.Empty(Play.Errors);
		}

		[Fact]
		public void ARoundCostsOneEnergyAndWithoutEnergyRetryAndPlayShowTheNoMoreEnergyPopup()
		{
			// Two energy: each round costs one, so after the second round none is left.
			Play.Start(() => { Veteran(5); PlayerPrefs.SetInt("currentEnergyCountKey", 2); });
			PlayARound();
			Assert.Equal(1, Play.Saved.CurrentEnergyCount);
			// Continue to the best score; then Retry, the same arrow button, is the one on screen
			Play.Do("click ContinueBtn", "wait 3");
			PlayARound("click ContinueBtn");
			Assert.Equal(0, Play.Saved.CurrentEnergyCount);

			// Leaving with no energy shows Out of Energy on the main menu; Cancel hides it and
			// Play shows it again without leaving the menu.
			Play.Do("click ContinueBtn", "wait 3", "click ContinueBtn", "wait 3");
			Assert.Equal("MainMenuState", Play.State);
			Assert.Contains("Out of Energy", Play.Screen());
			Play.Do("click CancelBtn", "wait 1");
			Assert.DoesNotContain("Out of Energy", Play.Screen());
			Play.Do("click PlayBtn", "wait 3");
			Assert.Equal("MainMenuState", Play.State);
			Assert.Contains("Out of Energy", Play.Screen());
			Assert.Empty(Play.Errors);
		}

		[Fact]
		public void TodaysChallengeShowsItsProgressAndARoundThatMeetsItShowsTheDropInAndPaysByStreak()
		{
			Play.Start(() =>
			{
				Veteran(5);
				PlayerPrefs.DeleteKey("dailyChallengeCompleteSecondTimeStampKey");
				// Seeds challenge number 2 with 499 counted and a streak of 2, so one more ice
				// cube meets "Smash 500 ice cubes" and the streak becomes 3.
				PlayerPrefs.SetString("dailyChallengeResetSecondTimeStampKey", ChallengeTimeNow());
				PlayerPrefs.SetInt("dailyChallengeCurrentNumberKey", 2);
				PlayerPrefs.SetFloat("dailyChallengeValue1Key", 499f);
				PlayerPrefs.SetInt("dailyChallengesConsecutivelyCompleteKey", 2);
			});
			Play.Do("click DailyChallengeNewBtn", "wait 1");
			Assert.Contains("DescriptionLabel: Smash 500 ice cubes. 1 left to go.", Play.Screen());
			Assert.Contains("TitleLabel: Today\n  label  CoinLabel: 150", Play.Screen());
			Play.Do("click BackBtn", "wait 1", "click PlayBtn", "wait 3");
			// Taps for up to 20 seconds, stopping as soon as the completion drop-in appears.
			for (int i = 0; i < 20 && !Play.Screen().Contains("Daily Challenge Complete!"); i++) Play.TapItems(1f);

			Assert.Contains("Daily Challenge Complete!", Play.Screen());
			Assert.Equal(3, Play.Saved.DailyChallengesConsecutivelyComplete);
			ToTheResults();
			var coins = Play.Saved.PlayerCoins;
			Play.Do("click ContinueBtn", "wait 3");
			Assert.Contains("DescriptionLabel: Smash 500 ice cubes.", Play.Screen());
			// The 150 coins are paid on Continue from the results, after the round's own coins are
			// already in the save.
			Assert.Equal(coins + 150, Play.Saved.PlayerCoins);
			Assert.Empty(Play.Errors);
		}

		[Fact]
		public void ChallengeNotificationsAreScheduledWhenTheAppPausesAndRemovedOnResume()
		{
			Play.Start();
			Play.Do("pause");
			// Pausing the app schedules four notifications, all in the future; resuming removes
			// every one.
			Assert.Equal(4, LocalNotifications.Scheduled.Count);
			Assert.All(LocalNotifications.Scheduled, n => Assert.True(n.When > DateTime.Now));
			Play.Do("resume");
			Assert.Empty(LocalNotifications.Scheduled);
		}

		[Fact]
		public void PlayGoesThroughTheBoostShopWhereBoughtExtraTimeLengthensTheRoundAndIsBoughtAgainOnRetry()
		{
			Play.Start(BoostsUnlocked);
			Play.Do("click PlayBtn", "wait 2");
			Assert.Equal("BoostShopState", Play.State);
			TapBoost("extraTimeIcon");
			// 100 starting coins minus 50 for extra time leaves 50.
			Assert.Equal(50, Play.Saved.PlayerCoins);

			Play.Do("click ContinueBtn", "wait 3");
			Assert.Equal("InGameState", Play.State);
			Play.TapItems(62f);
			// After 62 seconds of tapping the clock still shows between 1 and the boost's extra
			// time, so the round was lengthened.
			Assert.InRange(Clock(), 1, (int)GameDefs.EXTRA_GAME_TIME_FOR_BOOST);
			ToTheResults();
			var coins = Play.Saved.PlayerCoins;
			// Two Continues from the results lead back to the boost shop, where extra time is
			// bought again for 50 and kept in slot 0.
			Play.Do("click ContinueBtn", "wait 3", "click ContinueBtn", "wait 3");
			Assert.Equal("BoostShopState", Play.State);
			Assert.Equal(coins - 50, Play.Saved.PlayerCoins);
			Assert.Equal((int)BoostDefs.eBoostType.BOOST_EXTRA_TIME, Play.Saved.CurrentSelectedBoostsArray[0]);
			Assert.Empty(Play.Errors);
		}

		[Fact]
		public void ASecondTapRefundsABoostAndTooFewCoinsShowsItsPopup()
		{
			Play.Start(BoostsUnlocked);
			Play.Do("click PlayBtn", "wait 2");
			TapBoost("extraTimeIcon");
			// Tapping the bought slot refunds the 50, back to 100, and empties every slot.
			TapBoost("extraTimeIcon", bought: true);
			Assert.Equal(100, Play.Saved.PlayerCoins);
			Assert.All(Play.Saved.CurrentSelectedBoostsArray, b => Assert.Equal(0, b));

			TapBoost("doubleXpIcon");
			// Double XP costs more than the 100 held, so the popup shows and nothing is charged or
			// selected.
			Assert.Contains("Not Enough Coins", Play.Screen());
			Assert.Equal(100, Play.Saved.PlayerCoins);
			Assert.All(Play.Saved.CurrentSelectedBoostsArray, b => Assert.Equal(0, b));
			Assert.Empty(Play.Errors);
		}
	}
}
