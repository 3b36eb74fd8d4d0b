/*
 * Runs the rotating daily challenge. The day index counts whole days since
 * ChallengeDefs.kDailyChallengeStartDate and picks a challenge from one of two number arrays,
 * depending on player level. Progress, reset and completion times are saved in SavedData as
 * seconds since that same start date. DailyChallengeUpdate compares live GameStatsData values,
 * fetched through GetStats, with the challenge targets. It does nothing until
 * DailyChallengeStatsReset has set _areStatsUsable, and a day rollover clears that flag again. On
 * completion it records a timestamp, shows a drop-in and raises DailyChallengeCompleteEvent.
 * Separate helpers schedule reminder notifications and turn the consecutive-completion streak into
 * a coin reward.
 */
using System;
using UnityEngine;

public class ChallengeManager : ScriptableObject
{
	/// <summary>
	/// Raised by DailyChallengeUpdate with the challenge that was just completed. Checked for null
	/// before invoking.
	/// </summary>
	public static ChallengeManager.ChallengeHandler DailyChallengeCompleteEvent = null;

	/// <summary>
	/// Raised with a null argument by DailyChallengeResetSaveData when a new day's challenge
	/// replaces the old one.
	/// </summary>
	public static ChallengeManager.ChallengeHandler DailyChallengeEndedEvent;

	/// <summary>
	/// Keys that identify each scheduled notification: one end reminder and three start reminders
	/// on consecutive days.
	/// </summary>
	protected const string kDailyChallengeEndNotifKey = "DailyChallengeEndNotifKey";

	protected const string kDailyChallengeStartDay1NotifKey = "DailyChallengeStartDay1NotifKey";

	protected const string kDailyChallengeStartDay2NotifKey = "DailyChallengeStartDay2NotifKey";

	protected const string kDailyChallengeStartDay3NotifKey = "DailyChallengeStartDay3NotifKey";

	/// <summary>
	/// Hours before the day's end for the end reminder, and hours after it for the start reminders.
	/// The end value is also formatted into the end reminder's text.
	/// </summary>
	protected const int kDailyChallengeEndNotifValue = 2;

	protected const int kDailyChallengeStartNotifValue = 2;

	/// <summary>
	/// Cached stats source, filled on first use by GetStats.
	/// </summary>
	protected static GameStatsData _statsData;

	/// <summary>
	/// Stat values captured at the end of the previous Update. Multi-session progress subtracts
	/// them so each call adds only what changed since then.
	/// </summary>
	protected static float _dailyChallengeOldValue1;

	protected static float _dailyChallengeOldValue2;

	/// <summary>
	/// Gate for progress tracking. It is set by DailyChallengeStatsReset and cleared by
	/// DailyChallengeResetSaveData, so a day rollover stops tracking until stats are reset again.
	/// </summary>
	protected static bool _areStatsUsable;

	/// <summary>
	/// Holds the last completed challenge until DailyChallengeStatsReset clears it.
	/// </summary>
	public static ChallengeInfo DailyChallengeWaitingToBeRewarded;

	/// <summary>
	/// Returns the challenge stored in SavedData. A negative stored number means none has been
	/// chosen yet, so one is picked from today's day index, then stored and saved. Once stored, the
	/// same challenge is returned for the rest of the day, even if a level change would pick
	/// another.
	/// </summary>
	public static ChallengeInfo DailyChallengeGetTodaysInfo()
	{
		int dailyChallengeCurrentNumber = Managers.ApplicationManager.SavedData.DailyChallengeCurrentNumber;
		ChallengeInfo challengeInfo = null;
		if (dailyChallengeCurrentNumber < 0)
		{
			int dayFromDate = ChallengeManager.DailyChallengeGetDayFromDate(DateTime.Now);
			challengeInfo = ChallengeManager.DailyChallengeGetInfoForDay(dayFromDate);
			Managers.ApplicationManager.SavedData.DailyChallengeCurrentNumber = challengeInfo.Number;
			Managers.ApplicationManager.SavedData.SaveData();
		}
		else
		{
			challengeInfo = ChallengeDefs.GetChallengeInfoForNumber(dailyChallengeCurrentNumber);
		}
		return challengeInfo;
	}

	/// <summary>
	/// Computes tomorrow's challenge from the current player level without storing it. The result
	/// can differ from what tomorrow actually gets if the level crosses the large-array threshold
	/// first.
	/// </summary>
	public static ChallengeInfo DailyChallengeGetTomorrowsInfo()
	{
		DateTime dateTime = DateTime.Now.AddDays(1.0);
		int dayFromDate = ChallengeManager.DailyChallengeGetDayFromDate(dateTime);
		return ChallengeManager.DailyChallengeGetInfoForDay(dayFromDate);
	}

	/// <summary>
	/// Converts the saved completion time in seconds back into a date and compares its day index
	/// with today's. A completion stamped on any earlier day returns false.
	/// </summary>
	public static bool DailyChallengeHasTodaysBeenCompleted()
	{
		double dailyChallengeCompleteSecondTimeStamp = Managers.ApplicationManager.SavedData.DailyChallengeCompleteSecondTimeStamp;
		DateTime completeDate = ChallengeDefs.kDailyChallengeStartDate.AddSeconds(dailyChallengeCompleteSecondTimeStamp);
		int completeDay = ChallengeManager.DailyChallengeGetDayFromDate(completeDate);
		int today = ChallengeManager.DailyChallengeGetDayFromDate(DateTime.Now);
		return completeDay == today;
	}

	/// <summary>
	/// Main progress step. It skips everything once today is complete, and rolls the saved data
	/// over to a new challenge when the last reset fell on an earlier day. A rollover clears
	/// _areStatsUsable, so the same call then skips tracking.
	/// </summary>
	public static void DailyChallengeUpdate()
	{
		if (!ChallengeManager.DailyChallengeHasTodaysBeenCompleted())
		{
			double dailyChallengeResetSecondTimeStamp = Managers.ApplicationManager.SavedData.DailyChallengeResetSecondTimeStamp;
			DateTime lastReset = ChallengeDefs.kDailyChallengeStartDate.AddSeconds(dailyChallengeResetSecondTimeStamp);
			if (ChallengeManager.DailyChallengeGetDayFromDate(lastReset) != ChallengeManager.DailyChallengeGetDayFromDate(DateTime.Now))
			{
				ChallengeManager.DailyChallengeResetSaveData();
			}
			if (ChallengeManager._areStatsUsable)
			{
				ChallengeInfo challengeInfo = ChallengeManager.DailyChallengeGetTodaysInfo();
				float value1;
				float value2;
				// Single-session challenges compare the live stats directly. Others turn them into
				// a running total: saved total + current − last snapshot. For example, saved 10,
				// snapshot 3 and current 5 give 12.
				ChallengeManager.GetCurrentStatValuesForChallenge(challengeInfo.Number, out value1, out value2);
				if (!challengeInfo.IsSingleSession)
				{
					value1 += Managers.ApplicationManager.SavedData.DailyChallengeValue1;
					value2 += Managers.ApplicationManager.SavedData.DailyChallengeValue2;
					value1 -= ChallengeManager._dailyChallengeOldValue1;
					value2 -= ChallengeManager._dailyChallengeOldValue2;
				}
				// Both targets must be met. Types that use only one value leave value2 at 0, which
				// meets a second target of 0 or less.
				bool isComplete = value1 >= challengeInfo.TargetValue1 && value2 >= challengeInfo.TargetValue2;
				if (isComplete)
				{
					// The streak is increased here. DailyChallengeResetSaveData later sets it back
					// to 0 unless the completion fell on the previous day.
					Managers.ApplicationManager.SavedData.DailyChallengesConsecutivelyComplete++;
					TimeSpan timeSpanSinceDateToNow = TimeDefs.GetTimeSpanSinceDateToNow(ChallengeDefs.kDailyChallengeStartDate);
					// Storing the completion time makes DailyChallengeHasTodaysBeenCompleted
					// return true, so later Update calls today return at once.
					Managers.ApplicationManager.SavedData.DailyChallengeCompleteSecondTimeStamp = timeSpanSinceDateToNow.TotalSeconds;
					Managers.ApplicationManager.SavedData.SaveData();
					ChallengeManager.DailyChallengeWaitingToBeRewarded = challengeInfo;
					ChallengeManager.DisplayCompleteDropIn(challengeInfo);
					if (ChallengeManager.DailyChallengeCompleteEvent != null)
					{
						ChallengeManager.DailyChallengeCompleteEvent(challengeInfo);
					}
				}
				else
				{
					// The running totals are saved only while incomplete. This assignment is not
					// followed by SaveData, so it persists only if something saves later.
					Managers.ApplicationManager.SavedData.DailyChallengeValue1 = value1;
					Managers.ApplicationManager.SavedData.DailyChallengeValue2 = value2;
				}
				// Captures the current stats as the new snapshot so the next call counts only
				// further changes.
				ChallengeManager.GetCurrentStatValuesForChallenge(challengeInfo.Number, out ChallengeManager._dailyChallengeOldValue1, out ChallengeManager._dailyChallengeOldValue2);
			}
		}
	}

	/// <summary>
	/// Loads the completion prefab under the object tagged NGUIAnchor, sets the challenge
	/// description and starts its animation.
	/// </summary>
	public static void DisplayCompleteDropIn(ChallengeInfo info)
	{
		GameObject anchorObj = GameObject.FindWithTag("NGUIAnchor");
		GameObject dropInObj = NGUICustomTools.LoadResourceToAnchor(ResourceDefs.CHALLENGES_UI + "ChallengeCompleteDropInPrefab", anchorObj, Vector3.zero);
		ChallengeCompleteDropInScript component = dropInObj.GetComponent<ChallengeCompleteDropInScript>();
		component.SetChallengeDescriptionText(info.Description);
		component.AnimateOnAndOffFromBottom();
	}

	public static TimeSpan DailyChallengeGetTimeRemainingForToday()
	{
		return ChallengeManager.DailyChallengeGetTodaysEndDate() - DateTime.Now;
	}

	/// <summary>
	/// Truncates the whole days since the start date and adds one. For example, 10.4 days elapsed
	/// gives start + 11 days, which is midnight relative to the start date's time of day.
	/// </summary>
	protected static DateTime DailyChallengeGetTodaysEndDate()
	{
		TimeSpan timeSpanSinceDateToNow = TimeDefs.GetTimeSpanSinceDateToNow(ChallengeDefs.kDailyChallengeStartDate);
		int daysSinceStart = Mathf.FloorToInt((float)(int)timeSpanSinceDateToNow.TotalDays);
		return ChallengeDefs.kDailyChallengeStartDate.AddDays((double)daysSinceStart + 1.0);
	}

	/// <summary>
	/// Floors the elapsed days, so a date before the start date gives a negative index, such as
	/// −0.5 days giving −1.
	/// </summary>
	protected static int DailyChallengeGetDayFromDate(DateTime dateForChallenge)
	{
		TimeSpan timeSpanSinceDateToDate = TimeDefs.GetTimeSpanSinceDateToDate(ChallengeDefs.kDailyChallengeStartDate, dateForChallenge);
		return Mathf.FloorToInt((float)timeSpanSinceDateToDate.TotalDays);
	}

	/// <summary>
	/// Chooses the large or small challenge list by player level, then wraps the day index into it.
	/// For example, day 10 with 7 entries gives index 3. Math.Abs maps negative days to valid
	/// indices: −1 % 7 = −1, giving index 1.
	/// </summary>
	protected static ChallengeInfo DailyChallengeGetInfoForDay(int dailyChallengeDay)
	{
		int[] challengeNumbers = new int[0];
		int challengeCount = 0;
		if (Managers.ApplicationManager.SavedData.PlayerLevel >= GameDefs.DAILY_CHALLENGES_LARGE_ARRAY_AT_LEVEL_NUM)
		{
			challengeNumbers = ChallengeDefs.DailyChallengeLargeNumberArray;
			challengeCount = challengeNumbers.Length;
		}
		else
		{
			challengeNumbers = ChallengeDefs.DailyChallengeSmallNumberArray;
			challengeCount = challengeNumbers.Length;
		}
		int index = Math.Abs(dailyChallengeDay % challengeCount);
		return ChallengeDefs.GetChallengeInfoForNumber(challengeNumbers[index]);
	}

	/// <summary>
	/// Starts a new day. It stamps the reset time, stores today's challenge number, clears the
	/// running totals and the viewed flag, saves, raises DailyChallengeEndedEvent and stops
	/// tracking until DailyChallengeStatsReset.
	/// </summary>
	protected static void DailyChallengeResetSaveData()
	{
		TimeSpan timeSpanSinceDateToNow = TimeDefs.GetTimeSpanSinceDateToNow(ChallengeDefs.kDailyChallengeStartDate);
		Managers.ApplicationManager.SavedData.DailyChallengeResetSecondTimeStamp = timeSpanSinceDateToNow.TotalSeconds;
		int dayFromDate = ChallengeManager.DailyChallengeGetDayFromDate(DateTime.Now);
		Managers.ApplicationManager.SavedData.DailyChallengeCurrentNumber = ChallengeManager.DailyChallengeGetInfoForDay(dayFromDate).Number;
		Managers.ApplicationManager.SavedData.DailyChallengeValue1 = 0f;
		Managers.ApplicationManager.SavedData.DailyChallengeValue2 = 0f;
		double dailyChallengeCompleteSecondTimeStamp = Managers.ApplicationManager.SavedData.DailyChallengeCompleteSecondTimeStamp;
		DateTime completeDate = ChallengeDefs.kDailyChallengeStartDate.AddSeconds(dailyChallengeCompleteSecondTimeStamp);
		// Keeps the streak only if the completion lies between two days and one day before today's
		// end, which is yesterday's window. With today's end at start + 11 days, a completion
		// between start + 9 and start + 10 keeps it.
		if (completeDate > ChallengeManager.DailyChallengeGetTodaysEndDate().AddDays(-1.0) || completeDate < ChallengeManager.DailyChallengeGetTodaysEndDate().AddDays(-2.0))
		{
			Managers.ApplicationManager.SavedData.DailyChallengesConsecutivelyComplete = 0;
		}
		Managers.ApplicationManager.SavedData.DailyChallengeViewed = false;
		Managers.ApplicationManager.SavedData.SaveData();
		if (ChallengeManager.DailyChallengeEndedEvent != null)
		{
			ChallengeManager.DailyChallengeEndedEvent(null);
		}
		ChallengeManager._areStatsUsable = false;
	}

	public static void DailyChallengeStatsReset()
	{
		ChallengeManager._dailyChallengeOldValue1 = 0f;
		ChallengeManager._dailyChallengeOldValue2 = 0f;
		ChallengeManager._areStatsUsable = true;
		ChallengeManager.DailyChallengeWaitingToBeRewarded = null;
	}

	/// <summary>
	/// Schedules three start reminders, two hours into each of the next three challenge days, and
	/// one end reminder two hours before a challenge ends. If today is already complete, the end
	/// reminder targets tomorrow's end instead. For example, with a midnight end, reminders fire at
	/// 02:00 and at 22:00.
	/// </summary>
	public static void DailyChallengeAddLocalNotifications()
	{
		DateTime startDay1NotifDate = ChallengeManager.DailyChallengeGetTodaysEndDate();
		DateTime endNotifDate = startDay1NotifDate;
		if (ChallengeManager.DailyChallengeHasTodaysBeenCompleted())
		{
			endNotifDate = endNotifDate.AddDays(1.0);
		}
		startDay1NotifDate = startDay1NotifDate.AddHours(kDailyChallengeStartNotifValue);
		endNotifDate = endNotifDate.AddHours(-kDailyChallengeEndNotifValue);
		// A reminder time already in the past moves forward one day. The day-2 and day-3 start
		// reminders are derived after this shift.
		if (startDay1NotifDate < DateTime.Now)
		{
			startDay1NotifDate = startDay1NotifDate.AddDays(1.0);
		}
		if (endNotifDate < DateTime.Now)
		{
			endNotifDate = endNotifDate.AddDays(1.0);
		}
		DateTime startDay2NotifDate = startDay1NotifDate.AddDays(1.0);
		DateTime startDay3NotifDate = startDay1NotifDate.AddDays(2.0);
		NotificationDefs.ScheduleLocalNotification(startDay1NotifDate, TextDefs.TXT_CHALLENGE_START_NOTIFICATION_DESC, kDailyChallengeStartDay1NotifKey);
		NotificationDefs.ScheduleLocalNotification(startDay2NotifDate, TextDefs.TXT_CHALLENGE_START_NOTIFICATION_DESC, kDailyChallengeStartDay2NotifKey);
		NotificationDefs.ScheduleLocalNotification(startDay3NotifDate, TextDefs.TXT_CHALLENGE_START_NOTIFICATION_DESC, kDailyChallengeStartDay3NotifKey);
		NotificationDefs.ScheduleLocalNotification(endNotifDate, string.Format(TextDefs.TXT_CHALLENGE_END_NOTIFICATION_DESC, kDailyChallengeEndNotifValue), kDailyChallengeEndNotifKey);
	}

	public static void DailyChallengeRemoveLocalNotifications()
	{
		NotificationDefs.UnscheduleAllLocalNotifications();
	}

	/// <summary>
	/// Returns only the coin count for the current streak and discards the currency type.
	/// </summary>
	public static int DailyChallengeGetTodaysRewardValue()
	{
		int dailyChallengesConsecutivelyComplete = Managers.ApplicationManager.SavedData.DailyChallengesConsecutivelyComplete;
		PlayerDefs.eCurrencyType currencyType;
		int currencyCount;
		ChallengeManager.DailyChallengeGetRewardForConsecutiveDaysComplete(dailyChallengesConsecutivelyComplete, out currencyType, out currencyCount);
		return currencyCount;
	}

	/// <summary>
	/// Maps a streak length to a reward. Negative or 0 gives 0, 1 gives 75, 2 gives 100, 3 gives
	/// 150, and 4 or more gives 250. Every branch uses coins.
	/// </summary>
	public static void DailyChallengeGetRewardForConsecutiveDaysComplete(int daysCount, out PlayerDefs.eCurrencyType currencyType, out int currencyCount)
	{
		if (daysCount < 0)
		{
			currencyType = PlayerDefs.eCurrencyType.COINS;
			currencyCount = 0;
			return;
		}
		switch (daysCount)
		{
		case 0:
			currencyType = PlayerDefs.eCurrencyType.COINS;
			currencyCount = 0;
			break;
		case 1:
			currencyType = PlayerDefs.eCurrencyType.COINS;
			currencyCount = 75;
			break;
		case 2:
			currencyType = PlayerDefs.eCurrencyType.COINS;
			currencyCount = 100;
			break;
		case 3:
			currencyType = PlayerDefs.eCurrencyType.COINS;
			currencyCount = 150;
			break;
		default:
			currencyType = PlayerDefs.eCurrencyType.COINS;
			currencyCount = 250;
			break;
		}
	}

	/// <summary>
	/// Reads the stats that the given challenge type measures into one or two values. It returns
	/// zeros when no stats object is available or the type is not handled.
	/// </summary>
	public static void GetCurrentStatValuesForChallenge(int challengeNumber, out float value1, out float value2)
	{
		ChallengeInfo challengeInfoForNumber = ChallengeDefs.GetChallengeInfoForNumber(challengeNumber);
		GameStatsData stats = ChallengeManager.GetStats();
		if (stats == null)
		{
			value1 = 0f;
			value2 = 0f;
			return;
		}
		switch (challengeInfoForNumber.Type)
		{
		case ChallengeDefs.eChallengeType.SMASH_X_ICE_CUBES:
			value1 = (float)(stats.GetItemCategoryHitCount(GameStatsData.eItemCategoryType.ITEM_CATEGORY_REGULAR_ICECUBE) + stats.GetItemCategoryHitCount(GameStatsData.eItemCategoryType.ITEM_CATEGORY_SPECIAL));
			value2 = 0f;
			return;
		case ChallengeDefs.eChallengeType.SMASH_X_CHERRIES:
			value1 = (float)stats.GetItemHitCount(GameDefs.eItemType.SPECIAL_CHERRY);
			value2 = 0f;
			return;
		case ChallengeDefs.eChallengeType.SMASH_X_STRAWBERRIES:
			value1 = (float)stats.GetItemHitCount(GameDefs.eItemType.SPECIAL_STRAWBERRY);
			value2 = 0f;
			return;
		case ChallengeDefs.eChallengeType.SMASH_X_WATERMELONS:
			value1 = (float)stats.GetItemHitCount(GameDefs.eItemType.SPECIAL_WATERMELON);
			value2 = 0f;
			return;
		case ChallengeDefs.eChallengeType.SMASH_X_BLUEBERRIES:
			value1 = (float)stats.GetItemHitCount(GameDefs.eItemType.SPECIAL_BLUEBERRY);
			value2 = 0f;
			return;
		case ChallengeDefs.eChallengeType.SMASH_X_ORANGES:
			value1 = (float)stats.GetItemHitCount(GameDefs.eItemType.SPECIAL_ORANGE);
			value2 = 0f;
			return;
		case ChallengeDefs.eChallengeType.SMASH_X_APPLES:
			value1 = (float)stats.GetItemHitCount(GameDefs.eItemType.SPECIAL_APPLE);
			value2 = 0f;
			return;
		case ChallengeDefs.eChallengeType.SMASH_X_LIMES:
			value1 = (float)stats.GetItemHitCount(GameDefs.eItemType.SPECIAL_LIME);
			value2 = 0f;
			return;
		case ChallengeDefs.eChallengeType.GET_X_CLOSE_SHAVES:
			value1 = (float)stats.CloseShaves;
			value2 = 0f;
			return;
		case ChallengeDefs.eChallengeType.GET_X_CLOSE_SHAVES_WITHOUT_BULLET_TIME:
			value1 = (float)(stats.CloseShaves - stats.CloseShavesInBulletTime);
			value2 = 0f;
			return;
		case ChallengeDefs.eChallengeType.GET_X_CLOSE_SHAVES_WITH_ONE_BOTTLE_CAP:
			value1 = (float)stats.CloseShavesOnOneProjectile;
			value2 = 0f;
			return;
		case ChallengeDefs.eChallengeType.SMASH_UP_X_ICE_CUBES_USING_CHERRY:
			value1 = (float)stats.IceCubesHitByBomb;
			value2 = 0f;
			return;
		case ChallengeDefs.eChallengeType.TAKE_OUT_X_PEBBLES_USING_CHERRY:
			value1 = (float)stats.PebblesHitByBomb;
			value2 = 0f;
			return;
		case ChallengeDefs.eChallengeType.HIT_X_PEBBLES_IN_RAPID_FIRE:
			value1 = (float)stats.PebblesHitInRapidFire;
			value2 = 0f;
			return;
		case ChallengeDefs.eChallengeType.SMASH_X_ICE_CUBES_IN_BULLET_TIME:
			value1 = (float)stats.IceCubesHitInBulletTime;
			value2 = 0f;
			return;
		case ChallengeDefs.eChallengeType.SMASH_X_FROZEN_ICE_CUBES:
			value1 = (float)stats.IceCubesHitInFreeze;
			value2 = 0f;
			return;
		case ChallengeDefs.eChallengeType.HIT_X_BOTTLE_CAPS_AGAINST_MEGA_CUBE:
			value1 = (float)stats.HitsOnMegaCube;
			value2 = 0f;
			return;
		case ChallengeDefs.eChallengeType.EARN_X_POINTS_IN_DOUBLE_POINTS_MODE:
			value1 = (float)stats.PointsEarnedInDoublePoints;
			value2 = 0f;
			return;
		case ChallengeDefs.eChallengeType.GET_A_X_OR_GREATER_COMBO_X_TIMES:
		{
			// The second target holds the combo size, floored to an int. value1 counts combos of
			// that size, and value2 echoes the target so the second comparison always passes.
			int comboLevel = Mathf.FloorToInt(challengeInfoForNumber.TargetValue2);
			value1 = (float)stats.GetCountForComboHit(comboLevel);
			value2 = challengeInfoForNumber.TargetValue2;
			return;
		}
		case ChallengeDefs.eChallengeType.GET_A_COMBO_CHAIN_OF_X:
			value1 = (float)stats.HighestComboChain;
			value2 = 0f;
			return;
		case ChallengeDefs.eChallengeType.FINISH_A_GAME_WITH_AN_ACCURACY_OF_X:
			value1 = stats.Accuracy;
			value2 = 0f;
			return;
		case ChallengeDefs.eChallengeType.EARN_X_XP:
			value1 = (float)stats.XpEarned;
			value2 = 0f;
			return;
		case ChallengeDefs.eChallengeType.USE_X_BOOSTS:
			value1 = (float)stats.BoostsUsedCount;
			value2 = 0f;
			return;
		case ChallengeDefs.eChallengeType.SCORE_X_POINTS_WITHOUT_HITTING_ANY_FRUIT:
			value1 = (float)stats.PointsEarned;
			// value2 is 1 while no special-category item has been hit and 0 after any such hit.
			value2 = (float)((stats.GetItemCategoryHitCount(GameStatsData.eItemCategoryType.ITEM_CATEGORY_SPECIAL) != 0) ? 0 : 1);
			return;
		case ChallengeDefs.eChallengeType.HIT_A_PEBBLE_AND_SCORE_X:
			value1 = (float)stats.PointsEarned;
			value2 = (float)stats.PebblesHitByCap;
			return;
		default:
			value1 = 0f;
			value2 = 0f;
			return;
		}
	}

	/// <summary>
	/// Fetches StatsData from the MainSceneManagerScript on the object tagged MainSceneManager.
	/// Once that result is non-null, it is reused on every later call. A null result is looked up
	/// again next time.
	/// </summary>
	protected static GameStatsData GetStats()
	{
		if (ChallengeManager._statsData == null)
		{
			ChallengeManager._statsData = GameObject.FindWithTag("MainSceneManager").GetComponent<MainSceneManagerScript>().StatsData;
		}
		return ChallengeManager._statsData;
	}

	/// <summary>
	/// Signature shared by both challenge events. DailyChallengeEndedEvent passes null.
	/// </summary>
	public delegate void ChallengeHandler(ChallengeInfo info);
}
