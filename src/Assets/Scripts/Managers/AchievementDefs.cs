/*
 * Checks the player's saved progress against fixed achievement thresholds and reports each result
 * to the social manager. Each of the three public checks reads counters from
 * Managers.ApplicationManager.SavedData and calls SocialManager.SubmitAchievement with an id
 * string and a progress value from 0 upward. Milestone achievements (levels, shop unlocks, combos)
 * are sent only once reached, and always at 100. Count achievements (pebbles, smashed items) are
 * sent on every end-of-game check as a percentage from GetPercentage, so partial progress is
 * reported too. The class keeps no state, so callers can run the checks in any order and as often
 * as they like.
 */
using UnityEngine;

public class AchievementDefs
{
	/// <summary>
	/// Id strings are the keys passed to SubmitAchievement. Most have a matching Value constant
	/// below, except the cap-unlock and three-boost ids, which are only ever submitted at 100.
	/// </summary>
	protected const string kReachLevel3Id = "ACHIEVEMENT_ID_REACH_LEVEL_3";

	protected const string kReachLevel5Id = "ACHIEVEMENT_ID_REACH_LEVEL_5";

	protected const string kReachLevel10Id = "ACHIEVEMENT_ID_REACH_LEVEL_10";

	protected const string kReachLevel15Id = "ACHIEVEMENT_ID_REACH_LEVEL_15";

	protected const string kReachLevel25Id = "ACHIEVEMENT_ID_REACH_LEVEL_25";

	protected const string kReachLevel35Id = "ACHIEVEMENT_ID_REACH_LEVEL_35";

	protected const string kReachLevel50Id = "ACHIEVEMENT_ID_REACH_LEVEL_50";

	protected const string kUnlockBucksPilsnerCapId = "ACHIEVEMENT_ID_UNLOCK_CAP_1";

	protected const string kUnlockBigPixelColaCapId = "ACHIEVEMENT_ID_UNLOCK_CAP_2";

	protected const string kUnlockBubsRootBeerCapId = "ACHIEVEMENT_ID_UNLOCK_CAP_3";

	protected const string kUnlockOrganicBucksCapId = "ACHIEVEMENT_ID_UNLOCK_CAP_4";

	protected const string kUnlockMcGuireStoutCapId = "ACHIEVEMENT_ID_UNLOCK_CAP_5";

	protected const string kPlayGameWith3BoostsId = "ACHIEVEMENT_ID_PLAY_WITH_3_BOOSTS";

	protected const string kHit25PebblesInRapidFireId = "ACHIEVEMENT_ID_HIT_25_PEBBLES_RAPID_FIRE";

	protected const string kSmash1000IceCubesId = "ACHIEVEMENT_ID_SMASH_1000_ICE_CUBES";

	protected const string kSmash25CherriesId = "ACHIEVEMENT_ID_SMASH_25_CHERRIES";

	protected const string kSmash50WatermelonsId = "ACHIEVEMENT_ID_SMASH_50_WATERMELONS";

	protected const string kSmash75BlueberriesId = "ACHIEVEMENT_ID_SMASH_75_BLUEBERRIES";

	protected const string kSmash100OrangesId = "ACHIEVEMENT_ID_SMASH_100_ORANGES";

	protected const string kSmash150StrawberriesId = "ACHIEVEMENT_ID_SMASH_150_STRAWBERRIES";

	protected const string kSmash200LimesId = "ACHIEVEMENT_ID_SMASH_200_LIMES";

	protected const string kSmash300ApplesId = "ACHIEVEMENT_ID_SMASH_300_APPLES";

	protected const string kGetACombox4Id = "ACHIEVEMENT_ID_COMBO_X4";

	protected const string kGetACombox6Id = "ACHIEVEMENT_ID_COMBO_X6";

	protected const string kGetACombox8Id = "ACHIEVEMENT_ID_COMBO_X8";

	protected const string kGetACombox10Id = "ACHIEVEMENT_ID_COMBO_X10";

	protected const string kGetAComboChainx8Id = "ACHIEVEMENT_ID_COMBO_CHAIN_X8";

	protected const string kGetAComboChainx12Id = "ACHIEVEMENT_ID_COMBO_CHAIN_X12";

	protected const string kGetAComboChainx14Id = "ACHIEVEMENT_ID_COMBO_CHAIN_X14";

	protected const string kGetAComboChainx16Id = "ACHIEVEMENT_ID_COMBO_CHAIN_X16";

	/// <summary>
	/// Thresholds in the units of the counter each is compared to: player level, items smashed,
	/// pebbles hit, combo size or combo chain length.
	/// </summary>
	protected const int kReachLevel3Value = 3;

	protected const int kReachLevel5Value = 5;

	protected const int kReachLevel10Value = 10;

	protected const int kReachLevel15Value = 15;

	protected const int kReachLevel25Value = 25;

	protected const int kReachLevel35Value = 35;

	protected const int kReachLevel50Value = 50;

	protected const int kHit25PebblesInRapidFireValue = 25;

	protected const int kSmash1000IceCubesValue = 1000;

	protected const int kSmash25CherriesValue = 25;

	protected const int kSmash50WatermelonsValue = 50;

	protected const int kSmash75BlueberriesValue = 75;

	protected const int kSmash100OrangesValue = 100;

	protected const int kSmash150StrawberriesValue = 150;

	protected const int kSmash200LimesValue = 200;

	protected const int kSmash300ApplesValue = 300;

	protected const int kGetACombox4Value = 4;

	protected const int kGetACombox6Value = 6;

	protected const int kGetACombox8Value = 8;

	protected const int kGetACombox10Value = 10;

	protected const int kGetAComboChainx8Value = 8;

	protected const int kGetAComboChainx12Value = 12;

	protected const int kGetAComboChainx14Value = 14;

	protected const int kGetAComboChainx16Value = 16;

	/// <summary>
	/// Submits every level achievement whose threshold the current level has reached, not just the
	/// newest one. For example, level 12 submits the 3, 5 and 10 ids at 100 and skips 15 and above.
	/// Already-earned achievements are sent again on every call.
	/// </summary>
	public static void CheckForPlayerLevelAchievements()
	{
		int playerLevel = Managers.ApplicationManager.SavedData.PlayerLevel;
		// The checks are independent ifs rather than else-ifs, so a high level counts for every
		// lower milestone as well.
		if (playerLevel >= kReachLevel3Value)
		{
			Managers.ApplicationManager.SocialManager.SubmitAchievement(kReachLevel3Id, 100f);
		}
		if (playerLevel >= kReachLevel5Value)
		{
			Managers.ApplicationManager.SocialManager.SubmitAchievement(kReachLevel5Id, 100f);
		}
		if (playerLevel >= kReachLevel10Value)
		{
			Managers.ApplicationManager.SocialManager.SubmitAchievement(kReachLevel10Id, 100f);
		}
		if (playerLevel >= kReachLevel15Value)
		{
			Managers.ApplicationManager.SocialManager.SubmitAchievement(kReachLevel15Id, 100f);
		}
		if (playerLevel >= kReachLevel25Value)
		{
			Managers.ApplicationManager.SocialManager.SubmitAchievement(kReachLevel25Id, 100f);
		}
		if (playerLevel >= kReachLevel35Value)
		{
			Managers.ApplicationManager.SocialManager.SubmitAchievement(kReachLevel35Id, 100f);
		}
		if (playerLevel >= kReachLevel50Value)
		{
			Managers.ApplicationManager.SocialManager.SubmitAchievement(kReachLevel50Id, 100f);
		}
	}

	/// <summary>
	/// Submits an unlock achievement at 100 for each purchased flag set in ShopPurchasedArray.
	/// Slots 1 to 5 map in order to the five cap ids, and slot 0 is never checked.
	/// </summary>
	public static void CheckForUnlockingShopItemsAchievements()
	{
		if (Managers.ApplicationManager.SavedData.ShopPurchasedArray[1])
		{
			Managers.ApplicationManager.SocialManager.SubmitAchievement(kUnlockBucksPilsnerCapId, 100f);
		}
		if (Managers.ApplicationManager.SavedData.ShopPurchasedArray[2])
		{
			Managers.ApplicationManager.SocialManager.SubmitAchievement(kUnlockBigPixelColaCapId, 100f);
		}
		if (Managers.ApplicationManager.SavedData.ShopPurchasedArray[3])
		{
			Managers.ApplicationManager.SocialManager.SubmitAchievement(kUnlockBubsRootBeerCapId, 100f);
		}
		if (Managers.ApplicationManager.SavedData.ShopPurchasedArray[4])
		{
			Managers.ApplicationManager.SocialManager.SubmitAchievement(kUnlockOrganicBucksCapId, 100f);
		}
		if (Managers.ApplicationManager.SavedData.ShopPurchasedArray[5])
		{
			Managers.ApplicationManager.SocialManager.SubmitAchievement(kUnlockMcGuireStoutCapId, 100f);
		}
	}

	/// <summary>
	/// Runs after a game and submits three kinds of results. The three-boost achievement depends on
	/// BoostDefs. The rapid-fire and smashed-item achievements are sent as percentages on every
	/// call. The combo and combo-chain milestones are sent at 100 once reached.
	/// </summary>
	public static void CheckForEndOfGameAchievements()
	{
		// Cumulative saved per-item smash counts. The indices used here are fixed, so the array
		// must hold at least twelve entries.
		int[] itemsSmashedArray = Managers.ApplicationManager.SavedData.ItemsSmashedArray;
		// Slots 0 to 3 are summed into one count for the ice cube achievement. For example, 200,
		// 150, 100 and 50 give 500, which is 50 percent of 1000.
		int iceCubesSmashedCount = itemsSmashedArray[2] + itemsSmashedArray[1] + itemsSmashedArray[0] + itemsSmashedArray[3];
		// A result of -1 from GetNextAvailableSlotIndex is the only condition for submitting the
		// three-boost achievement.
		if (BoostDefs.GetNextAvailableSlotIndex() == -1)
		{
			Managers.ApplicationManager.SocialManager.SubmitAchievement(kPlayGameWith3BoostsId, 100f);
		}
		int pebblesHitInRapidFireCount = Managers.ApplicationManager.SavedData.PebblesHitInRapidFireCount;
		// These submissions happen unconditionally, so the social manager receives current
		// progress even when it is far below the target.
		Managers.ApplicationManager.SocialManager.SubmitAchievement(kHit25PebblesInRapidFireId, AchievementDefs.GetPercentage((float)pebblesHitInRapidFireCount, kHit25PebblesInRapidFireValue));
		Managers.ApplicationManager.SocialManager.SubmitAchievement(kSmash1000IceCubesId, AchievementDefs.GetPercentage((float)iceCubesSmashedCount, kSmash1000IceCubesValue));
		// Each fruit achievement reads its own fixed slot of itemsSmashedArray: 5, 7, 8, 9, 6, 11
		// and 10 in the order the lines appear. The slot order does not follow the order of the
		// achievements.
		Managers.ApplicationManager.SocialManager.SubmitAchievement(kSmash25CherriesId, AchievementDefs.GetPercentage((float)itemsSmashedArray[5], kSmash25CherriesValue));
		Managers.ApplicationManager.SocialManager.SubmitAchievement(kSmash50WatermelonsId, AchievementDefs.GetPercentage((float)itemsSmashedArray[7], kSmash50WatermelonsValue));
		Managers.ApplicationManager.SocialManager.SubmitAchievement(kSmash75BlueberriesId, AchievementDefs.GetPercentage((float)itemsSmashedArray[8], kSmash75BlueberriesValue));
		Managers.ApplicationManager.SocialManager.SubmitAchievement(kSmash100OrangesId, AchievementDefs.GetPercentage((float)itemsSmashedArray[9], kSmash100OrangesValue));
		Managers.ApplicationManager.SocialManager.SubmitAchievement(kSmash150StrawberriesId, AchievementDefs.GetPercentage((float)itemsSmashedArray[6], kSmash150StrawberriesValue));
		Managers.ApplicationManager.SocialManager.SubmitAchievement(kSmash200LimesId, AchievementDefs.GetPercentage((float)itemsSmashedArray[11], kSmash200LimesValue));
		Managers.ApplicationManager.SocialManager.SubmitAchievement(kSmash300ApplesId, AchievementDefs.GetPercentage((float)itemsSmashedArray[10], kSmash300ApplesValue));
		// HighestCombo is compared against each of the four combo thresholds separately. A best
		// combo of 7 submits the x4 and x6 ids only.
		if (Managers.ApplicationManager.SavedData.HighestCombo >= kGetACombox4Value)
		{
			Managers.ApplicationManager.SocialManager.SubmitAchievement(kGetACombox4Id, 100f);
		}
		if (Managers.ApplicationManager.SavedData.HighestCombo >= kGetACombox6Value)
		{
			Managers.ApplicationManager.SocialManager.SubmitAchievement(kGetACombox6Id, 100f);
		}
		if (Managers.ApplicationManager.SavedData.HighestCombo >= kGetACombox8Value)
		{
			Managers.ApplicationManager.SocialManager.SubmitAchievement(kGetACombox8Id, 100f);
		}
		if (Managers.ApplicationManager.SavedData.HighestCombo >= kGetACombox10Value)
		{
			Managers.ApplicationManager.SocialManager.SubmitAchievement(kGetACombox10Id, 100f);
		}
		// Chain milestones follow the same pattern against HighestComboChain. A best chain of 13
		// submits the x8 and x12 ids.
		if (Managers.ApplicationManager.SavedData.HighestComboChain >= kGetAComboChainx8Value)
		{
			Managers.ApplicationManager.SocialManager.SubmitAchievement(kGetAComboChainx8Id, 100f);
		}
		if (Managers.ApplicationManager.SavedData.HighestComboChain >= kGetAComboChainx12Value)
		{
			Managers.ApplicationManager.SocialManager.SubmitAchievement(kGetAComboChainx12Id, 100f);
		}
		if (Managers.ApplicationManager.SavedData.HighestComboChain >= kGetAComboChainx14Value)
		{
			Managers.ApplicationManager.SocialManager.SubmitAchievement(kGetAComboChainx14Id, 100f);
		}
		if (Managers.ApplicationManager.SavedData.HighestComboChain >= kGetAComboChainx16Value)
		{
			Managers.ApplicationManager.SocialManager.SubmitAchievement(kGetAComboChainx16Id, 100f);
		}
	}

	/// <summary>
	/// Returns amount as a percentage of outOf. For example, 10 pebbles against a target of 25
	/// gives 10 / 25 * 100 = 40. Nothing caps the result, so 50 against 25 gives 200.
	/// </summary>
	protected static float GetPercentage(float amount, float outOf)
	{
		return amount / outOf * 100f;
	}
}
