using UnityEngine;
using System.Collections;
using Managers;

public class PlayerDefs : ScriptableObject
{
	// maximum number of specials that can be added to any given game
	public const int MAX_SPECIALS_PER_GAME = 6;

	// currencies the player can earn and spend
	public enum eCurrencyType { COINS, BUCKS }
	
	/// <summary>
	/// The values of eUnlockType index SavedData.UnlocksEarnedArray, so reordering them changes
	/// which stored flag each unlock reads.
	/// </summary>
	public static int UNLOCK_TYPE_COUNT = EnumUtils.EnumCount<eUnlockType>();

	/// <summary>
	/// Order matters here. Coins and XP are computed from PointsEarned as it stands after
	/// ApplyBonuses. Mathf.Round sends .5 to the even number. Double XP is applied after the game's
	/// own XP is added, so it doubles both.
	/// </summary>
	public static void UpdateForGameFinished(GameStatsData statsData)
	{
		// first apply any bonuses
		statsData.ApplyBonuses();

		// calculate coins gained
		int coinsEarned = (int)Mathf.Round(PointDefs.COINS_PER_SCORE_POINT * statsData.PointsEarned);

		// calculate our starting XP
		int xpEarned = (int)Mathf.Round(PointDefs.XP_PER_SCORE_POINT * statsData.PointsEarned);
		
		// but cap our xp earned until we're past level 2
		xpEarned = GetCappedXPEarnedForEarlyLevels(xpEarned);

		// add the earned values to what the game already recorded
		statsData.CoinsEarned += coinsEarned;
		statsData.XpEarned += xpEarned;

		// apply 2x XP if needed
		if (BoostDefs.IsBoostTypeSelected(BoostDefs.eBoostType.BOOST_DOUBLE_XP))
		{
			// This runs after the early-level cap, so at levels 1 and 2 the doubled total can
			// exceed the capped range.
			statsData.XpEarned = statsData.XpEarned * 2;
		}
		
		// while testing we want to make sure every game levels up
		if (TestDefs.TESTING_LEVEL_UP)
		{
			// This tops XpEarned up to exactly what the saved XP still lacks for the next level.
			// Larger amounts are left alone.
			int xpRequiredForNextLevel = GetRequiredXpForLevel(ApplicationManager.SavedData.PlayerLevel+1)-
				ApplicationManager.SavedData.PlayerXP;
			if (xpRequiredForNextLevel > statsData.XpEarned)
			{
				int delta = xpRequiredForNextLevel - statsData.XpEarned;
				statsData.XpEarned += delta;
			}
		}
		
		// apply xp
		IncrementPlayerXP(statsData.XpEarned);
		
		// apply coins
		IncrementPlayerCoins(statsData.CoinsEarned);
	}

	/// <summary>
	/// At levels 1 and 2 this clamps earned XP to between the next level's requirement and that
	/// requirement + 5: 5 to 10 at level 1, 10 to 15 at level 2. So any game there earns at least a
	/// full level. Other levels pass through unchanged.
	/// </summary>
	private static int GetCappedXPEarnedForEarlyLevels(int actualXpEarned)
	{
		int cappedXpEarned = actualXpEarned;
		int currentLevel = ApplicationManager.SavedData.PlayerLevel;

		if (currentLevel == 1 || currentLevel == 2)
		{
			// required amount to get to next level
			int requiredXp = GetRequiredXpForLevel(currentLevel+1);

			// lower cap of the range we want to set xp earned inclusively
			int lowerCap = requiredXp;

			// upper cap of the range we want to set xp earned inclusively
			int upperCap = requiredXp + 5;

			// if less than the required amount, cap him at that amount
			if (actualXpEarned < lowerCap)
			{
				cappedXpEarned = lowerCap;
			}
			else if (actualXpEarned > upperCap) // max bonus awarded
			{
				cappedXpEarned = upperCap;
			}
		}
		

		return cappedXpEarned;
	}

	/// <summary>
	/// This is the XP needed within the previous level to reach levelVal, since XP restarts at 0 on
	/// each level up. Levels 1 and below need 1, and levels 19 and up need 450.
	/// </summary>
	public static int GetRequiredXpForLevel(int levelVal)
	{
		int rVal = 1;
		switch (levelVal) 
		{
		case 2:
			rVal = 5;
			break;
		case 3:
			rVal = 10;
			break;
		case 4:
			rVal = 32;
			break;
		case 5:
			rVal = 64;
			break;
		case 6:
			rVal = 116;
			break;
		case 7:
			rVal = 155;
			break;
		case 8:
			rVal = 175;
			break;
		case 9:
			rVal = 225;
			break;
		case 10:
			rVal = 240;
			break;
		case 11:
			rVal = 297;
			break;
		case 12:
			rVal = 315;
			break;
		case 13:
			rVal = 360;
			break;
		case 14:
			rVal = 360;
			break;
		case 15:
			rVal = 380;
			break;
		case 16:
			rVal = 380;
			break;
		case 17:
			rVal = 410;
			break;
		case 18:
			rVal = 410;
			break;
		default:
			rVal = 450;
			break;
		}

		return rVal;
	}

	/// <summary>
	/// This sums the requirements from start to finish inclusive, e.g. (2, 4) gives 5 + 10 + 32 =
	/// 47. It returns 0 if either end is below 2 or start is past finish.
	/// </summary>
	public static int GetRequiredXpBetweenLevels(int start, int finish)
	{
		int result = 0;
		if (start < 2 || finish < 2) {
			return 0;
		}

		for (int i = start; i <= finish; i++) {
			int next = GetRequiredXpForLevel(i);
			if (next != -1) {
				result += next;
			}
		}

		return result;
	}

	/// <summary>
	/// The player levels up repeatedly while the amount covers what the current level still needs,
	/// carrying the remainder forward. It saves once at the end, even for zero or negative amounts,
	/// which leave level and XP unchanged.
	/// </summary>
	public static void IncrementPlayerXP(int amount)
	{
		// check for level up
		int currentLevel = ApplicationManager.SavedData.PlayerLevel;
		int currentXp = ApplicationManager.SavedData.PlayerXP;
		int xpRequired = GetRequiredXpForLevel(currentLevel+1);
		int xpEarned = amount;
		
		while (xpEarned > 0)
		{
			// means we've hit max
			if (xpRequired == -1)
			{
				// break out, we're done
				break;
			}

			int xpStillNeeded = xpRequired - currentXp;
			int xpLeftover = xpEarned - xpStillNeeded;
			// An exact match also levels up, leaving 0 to carry. For example, level 3 with 4 XP
			// earning 30 needs 28, so it reaches level 4 and keeps 2 of the 64 needed for level 5.
			if (xpLeftover > 0 || xpStillNeeded == xpEarned)
			{
				// we got to a new level!
				currentLevel++;
				currentXp = 0;
				xpRequired = GetRequiredXpForLevel(currentLevel+1);
				xpEarned = xpLeftover;

				// unlock it!
				UnlockType(GetUnlockForLevel(currentLevel));

				// log it apparently
				Hashtable eventArgs = new Hashtable();
				// One event is logged per level gained, so a multi-level jump logs several.
				eventArgs.Add(AppDefs.ANALYTICS_EVENT_NEW_LEVEL_REACHED_PARAM_NAME, currentLevel.ToString());
				ELLERAFlurry.LogEventWithParams(AppDefs.ANALYTICS_EVENT_NEW_LEVEL_REACHED, eventArgs);
			}
			else
			{
				// just add our xp
				currentXp += xpEarned;
				xpEarned = 0;
			}
		}
		
		// set our values
		ApplicationManager.SavedData.PlayerLevel = currentLevel;
		ApplicationManager.SavedData.PlayerXP = currentXp;
		
		// save our data
		ApplicationManager.SavedData.SaveData();
	}

	/// <summary>
	/// A negative amount spends coins. If the balance would drop below zero, nothing changes,
	/// nothing is saved and false is returned.
	/// </summary>
	public static bool IncrementPlayerCoins(int amount)	
	{
		if (ApplicationManager.SavedData.PlayerCoins+amount < 0)
		{
			// not enough coins
			return false;
		}
		else
		{
			// set the new value
			ApplicationManager.SavedData.PlayerCoins += amount;
			
			// save!
			ApplicationManager.SavedData.SaveData();
			
			// return success!
			return true;
		}
	}

	/// <summary>
	/// Same rule as coins: a change that would leave the balance negative is rejected without
	/// saving.
	/// </summary>
	public static bool IncrementPlayerBucks(int amount)	
	{
		// if not enough bucks, return false
		if (ApplicationManager.SavedData.PlayerBucks+amount < 0)
		{
			// not enough bucks
			return false;
		}
		else
		{
			// set the new value
			ApplicationManager.SavedData.PlayerBucks += amount;
			
			// save!
			ApplicationManager.SavedData.SaveData();
			
			// return success!
			return true;
		}
	}


	// used to score rewards earned at each level
	// the reward is given by calling GetRewardForLevel(Current player level)
	public enum eRewardType { NONE, REWARD_COINS, REWARD_SCORE_BONUS }
	public struct Reward 
	{
		public eRewardType type; // type of reward
		public int val;	// the reward value, currently in coins or percent score bonus, whole numbers only
	
		public Reward(eRewardType _type, int _val)
		{
			type = _type;
			val = _val;
		}
	}

	/// <summary>
	/// Levels past 19 alternate: even levels give a 1% score bonus and odd ones 500 coins. Levels
	/// below 2 fall into the same default.
	/// </summary>
	public static PlayerDefs.Reward GetRewardForLevel(int levelVal)
	{
		PlayerDefs.Reward reward;

		switch (levelVal) 
		{
		case 2:
			reward = new PlayerDefs.Reward(PlayerDefs.eRewardType.REWARD_COINS, 25);
			break;
		case 3:
			reward = new PlayerDefs.Reward(PlayerDefs.eRewardType.REWARD_COINS, 50);
			break;
		case 4:
			reward = new PlayerDefs.Reward(PlayerDefs.eRewardType.REWARD_SCORE_BONUS, 5);
			break;
		case 5:
			reward = new PlayerDefs.Reward(PlayerDefs.eRewardType.REWARD_COINS, 100);
			break;
		case 6:
			reward = new PlayerDefs.Reward(PlayerDefs.eRewardType.REWARD_SCORE_BONUS, 1);
			break;
		case 7:
			reward = new PlayerDefs.Reward(PlayerDefs.eRewardType.REWARD_COINS, 200);
			break;
		case 8:
			reward = new PlayerDefs.Reward(PlayerDefs.eRewardType.REWARD_SCORE_BONUS, 1);
			break;
		case 9:
			reward = new PlayerDefs.Reward(PlayerDefs.eRewardType.REWARD_COINS, 250);
			break;
		case 10:
			reward = new PlayerDefs.Reward(PlayerDefs.eRewardType.REWARD_SCORE_BONUS, 1);
			break;
		case 11:
			reward = new PlayerDefs.Reward(PlayerDefs.eRewardType.REWARD_COINS, 300);
			break;
		case 12:
			reward = new PlayerDefs.Reward(PlayerDefs.eRewardType.REWARD_SCORE_BONUS, 1);
			break;
		case 13:
			reward = new PlayerDefs.Reward(PlayerDefs.eRewardType.REWARD_COINS, 350);
			break;
		case 14:
			reward = new PlayerDefs.Reward(PlayerDefs.eRewardType.REWARD_SCORE_BONUS, 1);
			break;
		case 15:
			reward = new PlayerDefs.Reward(PlayerDefs.eRewardType.REWARD_COINS, 400);
			break;
		case 16:
			reward = new PlayerDefs.Reward(PlayerDefs.eRewardType.REWARD_SCORE_BONUS, 1);
			break;
		case 17:
			reward = new PlayerDefs.Reward(PlayerDefs.eRewardType.REWARD_COINS, 450);
			break;
		case 18:
			reward = new PlayerDefs.Reward(PlayerDefs.eRewardType.REWARD_SCORE_BONUS, 1);
			break;
		case 19:
			reward = new PlayerDefs.Reward(PlayerDefs.eRewardType.REWARD_COINS, 500);
			break;
		default:
			if (levelVal % 2 == 0) {
				reward = new PlayerDefs.Reward (PlayerDefs.eRewardType.REWARD_SCORE_BONUS, 1);
			} else {
				reward = new PlayerDefs.Reward (PlayerDefs.eRewardType.REWARD_COINS, 500);
			}
			break;
		}

		return reward;
	}

	/// <summary>
	/// The loop ends because every even level from 4 up gives a score bonus. For example, level 1
	/// returns 3 (levels 2 and 3 give coins) and level 5 returns 1.
	/// </summary>
	public static int HowManyLevelsUntilNextScoreBonusReward(int currLevel) {
		int result = 0;
		int i = currLevel + 1;
		while(result == 0) {
			if (GetRewardForLevel(i).type == eRewardType.REWARD_SCORE_BONUS) {
				result = i - currLevel;
			} else {
				i++;
			}
		}

		return result;
	}
	
	public static void IncrementPlayerPercentScoreBonus(int amount)
	{
		ApplicationManager.SavedData.PercentScoreBonus += amount;
		ApplicationManager.SavedData.SaveData();
	}

	public static int GetPlayerPercentScoreBonus()
	{
		return ApplicationManager.SavedData.PercentScoreBonus;
	}

	public static bool ArePebblesActive()
	{
		if (ApplicationManager.SavedData.PlayerLevel >= GameDefs.PEBBLES_INTRODUCED_AT_LEVEL_NUM)
		{
			return true;
		}

		return false;
	}

	public static bool AreDailyChallengesActive()
	{
		if (ApplicationManager.SavedData.PlayerLevel >= GameDefs.DAILY_CHALLENGES_AT_LEVEL_NUM)
		{
			return true;
		}

		return false;
	}

	// used for unlocking features and mechanics by level, specified below.
	public enum eUnlockType
	{
		NONE, // no unlock for this level
		UNLOCK_APPLE, // apple projectile and fruit target
		UNLOCK_CHERRY,	// cherry projectile and fruit target
		UNLOCK_WATERMELON, // watermelon projectile and fruit target
		UNLOCK_STRAWBERRY, // strawberry projectile and fruit target
		UNLOCK_LIME,	// lime projectile and fruit target
		UNLOCK_ORANGE,	// orange projectile and fruit target
		UNLOCK_BLUEBERRY,	// blueberry projectile and fruit target
		UNLOCK_COMBO_CHAIN,	// combo chain target
		UNLOCK_BOOSTS		// unlock the boosts power ups (for powerup selection panel)
	}
	
	// the way to check for level-based unlocks. This returns the unlock for the specified level.
	public static PlayerDefs.eUnlockType GetUnlockForLevel(int levelVal)
	{
		// Levels 2 to 10 each unlock one thing, and every unlock type except NONE appears exactly
		// once. Any other level gives NONE.
		PlayerDefs.eUnlockType unlock = PlayerDefs.eUnlockType.NONE;

		switch (levelVal)
		{
		case 2 :
			unlock = PlayerDefs.eUnlockType.UNLOCK_CHERRY;
			break;
		case 3 :
			unlock = PlayerDefs.eUnlockType.UNLOCK_COMBO_CHAIN;
			break;
		case 4 :
			unlock = PlayerDefs.eUnlockType.UNLOCK_WATERMELON;
			break;
		case 5 :
			unlock = PlayerDefs.eUnlockType.UNLOCK_APPLE;
			break;
		case 6 :
			unlock = PlayerDefs.eUnlockType.UNLOCK_BLUEBERRY;
			break;
		case 7 :
			unlock = PlayerDefs.eUnlockType.UNLOCK_BOOSTS;
			break;
		case 8 :
			unlock = PlayerDefs.eUnlockType.UNLOCK_ORANGE;
			break;
		case 9 :
			unlock = PlayerDefs.eUnlockType.UNLOCK_STRAWBERRY;
			break;
		case 10 :
			unlock = PlayerDefs.eUnlockType.UNLOCK_LIME;
			break;
		default :
			break;
		}

		return unlock;
	}

	// if a level produced an unlock, unlocks it, else does nothing.  Automatically updates saved data.
	public static bool UnlockType(PlayerDefs.eUnlockType type) 
	{
		if (type == PlayerDefs.eUnlockType.NONE)
		{
			return false;
		}
			

		// Saving and the analytics event happen only on the first unlock; later calls for the same
		// type return false.
		if (IsUnlockTypeUnlocked(type) == false)
		{
			// The enum value is the array index, so the array needs at least UNLOCK_TYPE_COUNT
			// entries.
			ApplicationManager.SavedData.UnlocksEarnedArray[(int)type] = true;
			ApplicationManager.SavedData.SaveData();

			// log it!
			Hashtable eventArgs = new Hashtable();
			eventArgs.Add(AppDefs.ANALYTICS_EVENT_ITEM_UNLOCKED_PARAM_NAME, type.ToString());
			ELLERAFlurry.LogEventWithParams(AppDefs.ANALYTICS_EVENT_ITEM_UNLOCKED, eventArgs);

			return true;
		}
		
		return false;

	}

	// returns true if that unlock has been unlocked
	public static bool IsUnlockTypeUnlocked(PlayerDefs.eUnlockType type)
	{
		if (ApplicationManager.SavedData.UnlocksEarnedArray[(int)type])
			return true;
		return false;
	}

	// gets number of unlocks earned
	public static int GetNumUnlocksEarned()
	{
		return ApplicationManager.SavedData.GetNumUnlocksEarned();
	}

	public static int GetNumSpecialsPerGame()
	{
		int numUnlocksEarned = 0;
		int numSpecials = 0;

		GameSavedData data = ApplicationManager.SavedData;
		// count the fruit unlocks earned (combo chain, apple and boosts don't count)
		for(int i = 0; i < data.UnlocksEarnedArray.Length; i++) {
			eUnlockType unlocktype = (eUnlockType)i;
			// This counts the six fruit unlocks. NONE is not excluded, but UnlockType never sets
			// its flag.
			if(data.UnlocksEarnedArray[i] == true && unlocktype != eUnlockType.UNLOCK_COMBO_CHAIN && unlocktype != eUnlockType.UNLOCK_APPLE && unlocktype != eUnlockType.UNLOCK_BOOSTS) {
				numUnlocksEarned += 1;
			}
		}

		// One fruit gives 2 specials and each further fruit adds one, reaching
		// MAX_SPECIALS_PER_GAME (6) at five. For example, cherry and watermelon unlocked by level
		// 4 give 3.
		switch(numUnlocksEarned) {
		case 0:
			numSpecials = 0;
			break;
		case 1:
			numSpecials = 2;
			break;
		case 2:
			numSpecials = 3;
			break;
		case 3:
			numSpecials = 4;
			break;
		case 4:
			numSpecials = 5;
			break;
		case 5:
			numSpecials = 6;
			break;
		default:
			numSpecials = 6;
			break;
		}

		return numSpecials;
	}

}
