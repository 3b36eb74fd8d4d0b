/*
 * Holds the game's persistent settings and player progress in private fields and moves them to and
 * from keyed storage provided by the inherited base class. LoadDefaultData gives each field a
 * fresh-game value. LoadData then overwrites only the fields whose keys are present, upgrades
 * older layouts through UpdateToCurrentVersion, and calls SaveData at once so the upgraded state
 * is written back. SaveData writes every field under its key and hands off to the base class last.
 * Callers read and change values through the properties, and a change reaches storage only through
 * the Set calls in SaveData.
 */
using UnityEngine;

public class GameSavedData : GameSavedDataBase
{
	// KEYS
	private string isSoundtrackSavDatKey			= "isSoundtrackSavDatKey";
	private string isSoundFXSavDatKey				= "isSoundFXSavDatKey";
	private string totalGamesCompletedKey			= "totalGamesCompletedKey";
	private string tutorialNumberCompletedKey		= "tutorialNumberCompletedKey";
	private string playerXPKey						= "playerXPKey";
	private string playerLevelKey					= "playerLevelKey";
	private string playerCoinsKey					= "coinsKey";
	private string playerBucksKey					= "playerBucksKey";
	private string bestScoreKey						= "bestScoreKey";
	private string scoreYetToBeSubmittedKey			= "scoreYetToBeSubmittedKey";
	private string percentScoreBonusKey				= "percentScoreBonusKey";
	private string shopPurchasedArrayKey			= "shopPurchasedArrayKey";
	private string currentSelectedProjectileKey		= "currentSelectedProjectileKey";
	private string unlocksEarnedArrayKey			= "unlocksEarnedArrayKey";
	private string currentSelectedBoostsArrayKey	= "currentSelectedBoostsArrayKey";
	private string haveBoostsBeenRepurchasedKey		= "haveBoostsBeenRepurchasedKey";
	private string itemsSmashedArrayKey				= "itemsSmashedArrayKey";
	private string pebblesHitInRapidFireCountKey	= "pebblesHitInRapidFireCountKey";
	private string highestComboKey					= "highestComboKey";
	private string highestComboChainKey				= "highestComboChainKey";
	private string currentEnergyCountKey			= "currentEnergyCountKey";
	private string appLastEnergyRegenTimeInSecondsKey	= "appLastEnergyRegenTimeInSecondsKey";
	private string dailyChallengeValue1Key			= "dailyChallengeValue1Key";
	private string dailyChallengeValue2Key			= "dailyChallengeValue2Key";
	private string dailyChallengeResetSecondTimeStampKey		= "dailyChallengeResetSecondTimeStampKey";
	private string dailyChallengeCompleteSecondTimeStampKey		= "dailyChallengeCompleteSecondTimeStampKey";
	private string dailyChallengesConsecutivelyCompleteKey		= "dailyChallengesConsecutivelyCompleteKey";
	private string dailyChallengeViewedKey			= "dailyChallengeViewedKey";
	private string dailyChallengeCurrentNumberKey	= "dailyChallengeCurrentNumberKey";
	private string rateAppViewedKey					= "rateAppViewedKey";
	
	// VALUES
	private bool isSoundtrackSavDat;
	private bool isSoundFXSavDat;
	private int totalGamesCompleted;
	private int tutorialNumberCompleted;
	private int playerXP;
	private int playerLevel;
	private int playerCoins;
	private int playerBucks;
	private int bestScore;
	private int scoreYetToBeSubmitted;
	private int percentScoreBonus;
	private bool[] shopPurchasedArray;
	private int currentSelectedProjectile;
	private bool[] unlocksEarnedArray;
	private int[] currentSelectedBoostsArray;
	private bool haveBoostsBeenRepurchased;
	private int[] itemsSmashedArray;
	private int pebblesHitInRapidFireCount;
	private int highestCombo;
	private int highestComboChain;
	private int currentEnergyCount;
	/// <summary>
	/// This double and the two daily challenge time stamps are saved as text with ToString and read
	/// back with double.Parse. The daily challenge values use the float accessors instead.
	/// </summary>
	private double appLastEnergyRegenTimeInSeconds;
	private float dailyChallengeValue1;
	private float dailyChallengeValue2;
	private double dailyChallengeResetSecondTimeStamp;
	private double dailyChallengeCompleteSecondTimeStamp;
	private int dailyChallengesConsecutivelyComplete;
	private bool dailyChallengeViewed;
	private int dailyChallengeCurrentNumber;
	private bool rateAppViewed;
	
	/// <summary>
	/// Starting balances used only by LoadDefaultData. They are static, so every instance shares
	/// them, and they are never saved themselves.
	/// </summary>
	private static int NUM_COINS_TO_START_WITH = 100;
	private static int NUM_BUCKS_TO_START_WITH = 5;
	
	// PROPERTIES
	public bool IsSoundtrackSavDat
	{
		get { return isSoundtrackSavDat; }
		set { isSoundtrackSavDat = value; }
	}
	public bool IsSoundFXSavDat
	{
		get { return isSoundFXSavDat; }
		set { isSoundFXSavDat = value; }
	}
	public int TotalGamesCompleted
	{
		get { return totalGamesCompleted; }
		set { totalGamesCompleted = value; }
	}
	public int TutorialNumberCompleted
	{
		// While TestDefs.TESTING_SKIP_TUTORIAL is set, the getter reports 1 whatever is stored.
		// The setter still records the real value, which reappears once the flag is off.
		get { return TestDefs.TESTING_SKIP_TUTORIAL ? 1 : tutorialNumberCompleted; }
		set { tutorialNumberCompleted = value; }
	}
	public int PlayerXP
	{
		get { return playerXP; }
		set { playerXP = value; }
	}
	public int PlayerLevel
	{
		get { return playerLevel; }
		set { playerLevel = value; }
	}
	public int PlayerCoins
	{
		get { return playerCoins; }
		set { playerCoins = value; }
	}
	public int PlayerBucks
	{
		get { return playerBucks; }
		set { playerBucks = value; }
	}
	public int BestScore
	{
		get { return bestScore; }
		set { bestScore = value; }
	}
	public int ScoreYetToBeSubmitted
	{
		get { return scoreYetToBeSubmitted; }
		set { scoreYetToBeSubmitted = value; }
	}
	public int PercentScoreBonus
	{
		get { return percentScoreBonus; }
		set { percentScoreBonus = value; }
	}
	public bool[] ShopPurchasedArray
	{
		get { return shopPurchasedArray; }
		set { shopPurchasedArray = value; }
	}
	/// <summary>
	/// The field and storage hold a plain int, and the property casts in both directions. A saved
	/// number is therefore the enum's underlying value, and reordering eShopItemType would change
	/// which item an existing save refers to.
	/// </summary>
	public ShopDefs.eShopItemType CurrentSelectedProjectile
	{
		get { return (ShopDefs.eShopItemType)currentSelectedProjectile; }
		set { currentSelectedProjectile = (int)value; }
	}
	public bool[] UnlocksEarnedArray
	{
		get { return unlocksEarnedArray; }
		set { unlocksEarnedArray = value; }
	}
	/// <summary>
	/// Counts the true entries, so {true, false, true} gives 2. It needs unlocksEarnedArray to be
	/// allocated, either by LoadDefaultData or by a stored array.
	/// </summary>
	public int GetNumUnlocksEarned()
	{
		int numUnlocks = 0;
		for (int i = 0; i < unlocksEarnedArray.Length; i++)
		{
			if (unlocksEarnedArray[i] == true)
				numUnlocks += 1;
		}
		return numUnlocks;
	}
	/// <summary>
	/// Decides from the inherited saveDataOriginalVersionNumber. Only a value of exactly 1 returns
	/// true; 0, 2 or any other value returns false.
	/// </summary>
	public bool DidUserPayForApp()
	{
		// PAID APP
		if (saveDataOriginalVersionNumber == 1)
		{
			return true;
		}
		
		return false;
	}
	public int[] CurrentSelectedBoostsArray
	{
		get { return currentSelectedBoostsArray; }
		set { currentSelectedBoostsArray = value; }
	}
	public bool HaveBoostsBeenRepurchased
	{
		get { return haveBoostsBeenRepurchased; }
		set { haveBoostsBeenRepurchased = value; }
	}
	public int[] ItemsSmashedArray
	{
		get { return itemsSmashedArray; }
		set { itemsSmashedArray = value; }
	}
	public int PebblesHitInRapidFireCount
	{
		get { return pebblesHitInRapidFireCount; }
		set { pebblesHitInRapidFireCount = value; }
	}
	public int HighestCombo
	{
		get { return highestCombo; }
		set { highestCombo = value; }
	}
	public int HighestComboChain
	{
		get { return highestComboChain; }
		set { highestComboChain = value; }
	}
	public int CurrentEnergyCount
	{
		get { return currentEnergyCount; }
		set { currentEnergyCount = value; }
	}
	public double AppLastEnergyRegenTimeInSeconds
	{
		get { return appLastEnergyRegenTimeInSeconds; }
		set { appLastEnergyRegenTimeInSeconds = value; }
	}
	public float DailyChallengeValue1
	{
		get { return dailyChallengeValue1; }
		set { dailyChallengeValue1 = value; }
	}
	public float DailyChallengeValue2
	{
		get { return dailyChallengeValue2; }
		set { dailyChallengeValue2 = value; }
	}
	public double DailyChallengeResetSecondTimeStamp
	{
		get { return dailyChallengeResetSecondTimeStamp; }
		set { dailyChallengeResetSecondTimeStamp = value; }
	}
	public double DailyChallengeCompleteSecondTimeStamp
	{
		get { return dailyChallengeCompleteSecondTimeStamp; }
		set { dailyChallengeCompleteSecondTimeStamp = value; }
	}
	public int DailyChallengesConsecutivelyComplete
	{
		get { return dailyChallengesConsecutivelyComplete; }
		set { dailyChallengesConsecutivelyComplete = value; }
	}
	public bool DailyChallengeViewed
	{
		get { return dailyChallengeViewed; }
		set { dailyChallengeViewed = value; }
	}
	public int DailyChallengeCurrentNumber
	{
		get { return dailyChallengeCurrentNumber; }
		set { dailyChallengeCurrentNumber = value; }
	}
	public bool RateAppViewed
	{
		// While TestDefs.TESTING_RATE_APP_ALWAYS_ON is set, the getter always reports false, so
		// callers see the prompt as not yet viewed. The stored flag is left as it is.
		get { return TestDefs.TESTING_RATE_APP_ALWAYS_ON ? false : rateAppViewed; }	
		set { rateAppViewed = value; }
	}
	
	/// <summary>
	/// Runs the base defaults first and then sets each field. Arrays are sized from the Defs counts
	/// so that indexing by shop item, unlock, boost slot or item type stays in range; new arrays
	/// start as all false or all zero.
	/// </summary>
	protected override void LoadDefaultData()
	{
		base.LoadDefaultData();
		
		isSoundtrackSavDat = true;
		isSoundFXSavDat = true;
		totalGamesCompleted = 0;
		tutorialNumberCompleted = 0;
		playerXP = 0;
		playerLevel = 1;
		playerCoins = NUM_COINS_TO_START_WITH;
		playerBucks = NUM_BUCKS_TO_START_WITH;
		bestScore = 0;
		scoreYetToBeSubmitted = 0;
		percentScoreBonus = 0;
		shopPurchasedArray = new bool[(int)ShopDefs.SHOP_ITEM_TYPE_COUNT];
		// At the end of this method the starting projectile is also marked as owned in
		// shopPurchasedArray. That step must come after both the array allocation and this
		// assignment, or the index would be wrong or out of range.
		currentSelectedProjectile = (int)ShopDefs.eShopItemType.SHOP_ITEM_BOTTLE_CAP_1;

		unlocksEarnedArray = new bool[PlayerDefs.UNLOCK_TYPE_COUNT];
		currentSelectedBoostsArray = new int[BoostDefs.kMaxBoostsSelectedAtOnce];
		haveBoostsBeenRepurchased = false;
		itemsSmashedArray = new int[GameDefs.ITEM_TYPE_COUNT];
		pebblesHitInRapidFireCount = 0;
		highestCombo = 0;
		highestComboChain = 0;
		currentEnergyCount = EnergyDefs.kStartingEnergy;
		// Time stamps default to -1.0 and the challenge number to -1, so a default can be told
		// apart from a stored zero.
		appLastEnergyRegenTimeInSeconds = -1.0;
		dailyChallengeValue1 = 0.0f;
		dailyChallengeValue2 = 0.0f;
		dailyChallengeResetSecondTimeStamp = -1.0;
		dailyChallengeCompleteSecondTimeStamp = -1.0;
		dailyChallengesConsecutivelyComplete = 0;
		dailyChallengeViewed = false;
		rateAppViewed = false;
		dailyChallengeCurrentNumber = -1;
		
		// Special Cases
		shopPurchasedArray[currentSelectedProjectile] = true;
	}
	
	/// <summary>
	/// Sets every entry of unlocksEarnedArray to true and the level to 11 through the PlayerLevel
	/// property. It changes memory only; LoadData relies on its own later SaveData call to persist
	/// the result.
	/// </summary>
	public void SetAllSpecialsUnlocked()
	{
		for (int i = 0; i < unlocksEarnedArray.Length; i++)
		{
			unlocksEarnedArray[i] = true;
		}
		this.PlayerLevel = 11;
	}
	
	/// <summary>
	/// Applies one migration step at a time until the inherited saveDataVersionNumber reaches
	/// kCurrentSaveDataVersionNumber. Each step must advance saveDataVersionNumber, or this loop
	/// never ends.
	/// </summary>
	protected void UpdateToCurrentVersion()
	{
		while (saveDataVersionNumber < kCurrentSaveDataVersionNumber)
		{
			UpdateToNextVersion();
		}
	}
	
	/// <summary>
	/// The version 1 step brings shopPurchasedArray to the current item count. Array.Resize keeps
	/// existing entries and fills new slots with false, or drops entries past the new length. It
	/// then sets the version to 2. A new version needs its own case that upgrades the data and sets
	/// the next number.
	/// </summary>
	protected void UpdateToNextVersion()
	{
		switch (saveDataVersionNumber)
		{
		case 1:
			System.Array.Resize(ref shopPurchasedArray, (int)ShopDefs.SHOP_ITEM_TYPE_COUNT);
			saveDataVersionNumber = 2;
			break;
		default:
			break;
		}
	}
	
	/// <summary>
	/// The base load runs first. Each field is then replaced only when its key exists, so a save
	/// made before a key was added keeps the value the field already held.
	/// </summary>
	public override void LoadData()
	{
		base.LoadData();
		
		// Load up all values with what's in memory, only if they exist
		if (CheckIfKeyExistsInSaveData(isSoundtrackSavDatKey))
		{
			isSoundtrackSavDat = GetBool(isSoundtrackSavDatKey);
		}
		if (CheckIfKeyExistsInSaveData(isSoundFXSavDatKey))
		{
			isSoundFXSavDat = GetBool(isSoundFXSavDatKey);
		}
		if (CheckIfKeyExistsInSaveData(totalGamesCompletedKey))
		{
			totalGamesCompleted = GetInt(totalGamesCompletedKey);
		}
		if (CheckIfKeyExistsInSaveData(tutorialNumberCompletedKey))
		{
			tutorialNumberCompleted = GetInt(tutorialNumberCompletedKey);
		}
		if (CheckIfKeyExistsInSaveData(playerXPKey))
		{
			playerXP = GetInt(playerXPKey);
		}
		if (CheckIfKeyExistsInSaveData(playerLevelKey))
		{
			playerLevel = GetInt(playerLevelKey);
		}
		if (CheckIfKeyExistsInSaveData(playerCoinsKey))
		{
			playerCoins = GetInt(playerCoinsKey);
		}
		if (CheckIfKeyExistsInSaveData(playerBucksKey))
		{
			playerBucks = GetInt(playerBucksKey);
		}
		if (CheckIfKeyExistsInSaveData(bestScoreKey))
		{
			bestScore = GetInt(bestScoreKey);
		}
		if (CheckIfKeyExistsInSaveData(scoreYetToBeSubmittedKey))
		{
			scoreYetToBeSubmitted = GetInt(scoreYetToBeSubmittedKey);
		}
		if (CheckIfKeyExistsInSaveData(percentScoreBonusKey))
		{
			percentScoreBonus = GetInt(percentScoreBonusKey);
		}
		if (CheckIfKeyExistsInSaveData(shopPurchasedArrayKey))
		{
			// A stored array replaces the default outright, so its length is whatever was saved,
			// not the current Defs count. Of the arrays, only shopPurchasedArray is resized later,
			// by the version step.
			shopPurchasedArray = GetBoolArray(shopPurchasedArrayKey);
		}
		if (CheckIfKeyExistsInSaveData(currentSelectedProjectileKey))
		{
			currentSelectedProjectile = GetInt(currentSelectedProjectileKey);
		}
		if (CheckIfKeyExistsInSaveData(unlocksEarnedArrayKey))
		{
			unlocksEarnedArray = GetBoolArray(unlocksEarnedArrayKey);
		}
		if (CheckIfKeyExistsInSaveData(currentSelectedBoostsArrayKey))
		{
			currentSelectedBoostsArray = GetIntArray(currentSelectedBoostsArrayKey);
		}
		if (CheckIfKeyExistsInSaveData(haveBoostsBeenRepurchasedKey))
		{
			haveBoostsBeenRepurchased = GetBool(haveBoostsBeenRepurchasedKey);
		}
		if (CheckIfKeyExistsInSaveData(itemsSmashedArrayKey))
		{
			itemsSmashedArray = GetIntArray(itemsSmashedArrayKey);
		}
		if (CheckIfKeyExistsInSaveData(pebblesHitInRapidFireCountKey))
		{
			pebblesHitInRapidFireCount = GetInt(pebblesHitInRapidFireCountKey);
		}
		if (CheckIfKeyExistsInSaveData(highestComboKey))
		{
			highestCombo = GetInt(highestComboKey);
		}
		if (CheckIfKeyExistsInSaveData(highestComboChainKey))
		{
			highestComboChain = GetInt(highestComboChainKey);
		}
		if (CheckIfKeyExistsInSaveData(currentEnergyCountKey))
		{
			currentEnergyCount = GetInt(currentEnergyCountKey);
		}
		if (CheckIfKeyExistsInSaveData(appLastEnergyRegenTimeInSecondsKey))
		{
			// The text was written by ToString in SaveData, so that format must stay one that
			// double.Parse accepts here.
			appLastEnergyRegenTimeInSeconds = double.Parse(GetString(appLastEnergyRegenTimeInSecondsKey));
		}
		if (CheckIfKeyExistsInSaveData(dailyChallengeValue1Key))
		{
			dailyChallengeValue1 = GetFloat(dailyChallengeValue1Key);
		}
		if (CheckIfKeyExistsInSaveData(dailyChallengeValue2Key))
		{
			dailyChallengeValue2 = GetFloat(dailyChallengeValue2Key);
		}
		if (CheckIfKeyExistsInSaveData(dailyChallengeResetSecondTimeStampKey))
		{
			dailyChallengeResetSecondTimeStamp = double.Parse(GetString(dailyChallengeResetSecondTimeStampKey));
		}
		if (CheckIfKeyExistsInSaveData(dailyChallengeCompleteSecondTimeStampKey))
		{
			dailyChallengeCompleteSecondTimeStamp = double.Parse(GetString(dailyChallengeCompleteSecondTimeStampKey));
		}
		if (CheckIfKeyExistsInSaveData(dailyChallengesConsecutivelyCompleteKey))
		{
			dailyChallengesConsecutivelyComplete = GetInt(dailyChallengesConsecutivelyCompleteKey);
		}
		if (CheckIfKeyExistsInSaveData(dailyChallengeViewedKey))
		{
			dailyChallengeViewed = GetBool(dailyChallengeViewedKey);
		}
		if (CheckIfKeyExistsInSaveData(rateAppViewedKey))
		{
			rateAppViewed = GetBool(rateAppViewedKey);
		}
		if (CheckIfKeyExistsInSaveData(dailyChallengeCurrentNumberKey))
		{
			dailyChallengeCurrentNumber = GetInt(dailyChallengeCurrentNumberKey);
		}
		
		// TESTING
		if (TestDefs.TESTING_ALL_SPECIALS_UNLOCKED)
		{
			SetAllSpecialsUnlocked();
		}
		
		// Migration has to follow the loads because it works on the loaded shopPurchasedArray and
		// version. The SaveData call after it writes the upgraded values back.
		UpdateToCurrentVersion();
		SaveData();
	}
	
	/// <summary>
	/// Writes every field under its key, turning doubles into text, and calls base.SaveData only
	/// after all the Set calls have run.
	/// </summary>
	public override void SaveData()
	{
		SetBool(isSoundtrackSavDatKey, isSoundtrackSavDat);
		SetBool(isSoundFXSavDatKey, isSoundFXSavDat);
		SetInt(totalGamesCompletedKey, totalGamesCompleted);
		SetInt(tutorialNumberCompletedKey, tutorialNumberCompleted);
		SetInt(playerXPKey, playerXP);
		SetInt(playerLevelKey, playerLevel);
		SetInt(playerCoinsKey, playerCoins);
		SetInt(playerBucksKey, playerBucks);
		SetInt(bestScoreKey, bestScore);
		SetInt(scoreYetToBeSubmittedKey, scoreYetToBeSubmitted);
		SetInt(percentScoreBonusKey, percentScoreBonus);
		SetBoolArray(shopPurchasedArrayKey, shopPurchasedArray);
		SetInt(currentSelectedProjectileKey, currentSelectedProjectile);
		SetBoolArray(unlocksEarnedArrayKey, unlocksEarnedArray);
		SetIntArray(currentSelectedBoostsArrayKey, currentSelectedBoostsArray);
		SetBool(haveBoostsBeenRepurchasedKey, haveBoostsBeenRepurchased);		
		SetIntArray(itemsSmashedArrayKey, itemsSmashedArray);
		SetInt(pebblesHitInRapidFireCountKey, pebblesHitInRapidFireCount);
		SetInt(highestComboKey, highestCombo);
		SetInt(highestComboChainKey, highestComboChain);
		SetInt(currentEnergyCountKey, currentEnergyCount);
		SetString(appLastEnergyRegenTimeInSecondsKey, appLastEnergyRegenTimeInSeconds.ToString());
		SetFloat(dailyChallengeValue1Key, dailyChallengeValue1);
		SetFloat(dailyChallengeValue2Key, dailyChallengeValue2);
		SetString(dailyChallengeResetSecondTimeStampKey, dailyChallengeResetSecondTimeStamp.ToString());
		SetString(dailyChallengeCompleteSecondTimeStampKey, dailyChallengeCompleteSecondTimeStamp.ToString());
		SetInt(dailyChallengesConsecutivelyCompleteKey, dailyChallengesConsecutivelyComplete);
		SetBool(dailyChallengeViewedKey, dailyChallengeViewed);
		SetBool(rateAppViewedKey, rateAppViewed);
		SetInt(dailyChallengeCurrentNumberKey, dailyChallengeCurrentNumber);
		
		base.SaveData();
	}
}
