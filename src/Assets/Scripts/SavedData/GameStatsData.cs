/*
 * Collects statistics and scoring bonuses for one game, then folds the lasting parts into the
 * saved player data. ResetData clears the counters. Callers then increment the public counters and
 * the per-item-type spawn and hit tallies. ApplyBonuses adds bonus points to PointsEarned and
 * records each one as a BonusEventArgs for GetBonusList. ApplyStatsToSaveData merges hit counts
 * and combo records into ApplicationManager.SavedData and saves it.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using Managers;

public class BonusEventArgs
{
	public BonusDefs.eScoreBonusType BonusType;
	public int BonusPoints;
	public string TitlePostfixStr;
	
	/// <summary>
	/// titlePostfixStr defaults to an empty string, so a bonus such as the no-pebbles one carries
	/// no suffix after its title.
	/// </summary>
	public BonusEventArgs(BonusDefs.eScoreBonusType bonusType, int bonusPoints, string titlePostfixStr = "")
	{
		BonusType = bonusType;
		BonusPoints = bonusPoints;
		TitlePostfixStr = titlePostfixStr;
	}
}

public class GameStatsData : ScriptableObject 
{
	// ENUM
	public enum eItemCategoryType
	{
		ITEM_CATEGORY_REGULAR_ICECUBE,
		ITEM_CATEGORY_SPECIAL,
		ITEM_CATEGORY_BAD
	}
	
	public int PointsEarned;
	public int PointsEarnedInDoublePoints;
	public int XpEarned;
	public int CoinsEarned;
	public float Accuracy;
	public float TimeLeft;
	public int BoostsUsedCount;
	
	public int CombosCount;
	public int HighestCombo;
	public int HighestComboChain;
	/// <summary>
	/// Holds how many combos of each size occurred, indexed by combo size. ResetData empties it,
	/// and AddComboHitToCount grows it on demand.
	/// </summary>
	public int[] CombosHit;
	
	public int CloseShaves;
	public int CloseShavesInBulletTime;
	public int CloseShavesOnOneProjectile;
	
	public int IceCubesHitByBomb;
	public int IceCubesHitInBulletTime;
	public int IceCubesHitInFreeze;
	public int HitsOnMegaCube;
	
	public int PebblesHitByCap;
	public int PebblesHitByBomb;
	public int PebblesHitInRapidFire;
	
	public int NumProjectilesFired;
	public int NumProjectilesMissed;
	
	/// <summary>
	/// Both tallies are indexed by (int)eItemType and sized from the enum's member count, so every
	/// item type has a slot. ResetData allocates new arrays instead of clearing these.
	/// </summary>
	protected int[] _itemsSpawned = new int[EnumUtils.EnumCount<GameDefs.eItemType>()];	
	protected int[] _itemsHit = new int[EnumUtils.EnumCount<GameDefs.eItemType>()];
	protected List<BonusEventArgs> _bonusList;
	
	public void ResetData()
	{
		PointsEarned = 0;
		PointsEarnedInDoublePoints = 0;
		XpEarned = 0;
		CoinsEarned = 0;
		Accuracy = 0.0f;
		TimeLeft = 0.0f;
		BoostsUsedCount = 0;
		
		CombosCount = 0;
		HighestCombo = 0;
		HighestComboChain = 0;
		CloseShaves = 0;
		CloseShavesInBulletTime = 0;
		CloseShavesOnOneProjectile = 0;
		// Set to an empty array rather than null, so AddComboHitToCount can read Length on the
		// first hit.
		CombosHit = new int[0];
		
		IceCubesHitByBomb = 0;
		IceCubesHitInBulletTime = 0;
		IceCubesHitInFreeze = 0;
		HitsOnMegaCube = 0;
		
		PebblesHitByCap = 0;
		PebblesHitByBomb = 0;
		PebblesHitInRapidFire = 0;
		
		NumProjectilesFired = 0;
		NumProjectilesMissed = 0;
		
		_itemsSpawned = new int[EnumUtils.EnumCount<GameDefs.eItemType>()];
		_itemsHit = new int[EnumUtils.EnumCount<GameDefs.eItemType>()];
	}
	
	/// <summary>
	/// Grows the array to combo+1 when the index is missing, keeping the old counts. For example,
	/// combo 3 on an empty array resizes it to length 4 and sets CombosHit[3] to 1.
	/// </summary>
	public void AddComboHitToCount(int combo)
	{
		if (CombosHit.Length <= combo)
		{
			System.Array.Resize(ref CombosHit, combo+1);
		}
		CombosHit[combo] += 1;
	}
	
	/// <summary>
	/// Sums from the given size upward, so it returns how many combos of at least that size
	/// occurred. With {0,0,2,1} and combo 2 the result is 3; any combo at or past the length gives
	/// 0.
	/// </summary>
	public int GetCountForComboHit(int combo)
	{
		int count = 0;
		for (int i = combo; i < CombosHit.Length; i++)
		{
			count += CombosHit[i];
		}
		return count;
	}
	
	public void IncrementItemSpawned(GameDefs.eItemType type, int amount)
	{
		_itemsSpawned[(int)type] += amount;
	}
	
	public int GetItemSpawnedCount(GameDefs.eItemType type)
	{
		return _itemsSpawned[(int)type];
	}

	/// <summary>
	/// Regular ice cubes include the mega cube alongside the four plain sizes. A type added to one
	/// of these groups must also be added in GetItemCategoryHitCount, or the category missed counts
	/// stop lining up.
	/// </summary>
	public int GetItemCategorySpawnedCount(eItemCategoryType type)
	{
		int count = 0;
		switch (type)
		{
		case eItemCategoryType.ITEM_CATEGORY_REGULAR_ICECUBE:
			count = GetItemSpawnedCount(GameDefs.eItemType.ICECUBE_PLAIN_TINY)
				+ GetItemSpawnedCount(GameDefs.eItemType.ICECUBE_PLAIN_SMALL)
				+ GetItemSpawnedCount(GameDefs.eItemType.ICECUBE_PLAIN_MEDIUM)
				+ GetItemSpawnedCount(GameDefs.eItemType.ICECUBE_PLAIN_LARGE)
				+ GetItemSpawnedCount(GameDefs.eItemType.ICECUBE_MEGA);
			break;
		case eItemCategoryType.ITEM_CATEGORY_SPECIAL:
			count = GetItemSpawnedCount(GameDefs.eItemType.SPECIAL_CHERRY)
				+ GetItemSpawnedCount(GameDefs.eItemType.SPECIAL_STRAWBERRY)
				+ GetItemSpawnedCount(GameDefs.eItemType.SPECIAL_WATERMELON)
				+ GetItemSpawnedCount(GameDefs.eItemType.SPECIAL_BLUEBERRY)
				+ GetItemSpawnedCount(GameDefs.eItemType.SPECIAL_ORANGE)
				+ GetItemSpawnedCount(GameDefs.eItemType.SPECIAL_APPLE)
				+ GetItemSpawnedCount(GameDefs.eItemType.SPECIAL_LIME);
			break;
		case eItemCategoryType.ITEM_CATEGORY_BAD:
			count = GetItemSpawnedCount(GameDefs.eItemType.BLACK_PEBBLE);
			break;
		}
		return count;
	}
	
	public void IncrementItemHit(GameDefs.eItemType type, int amount)
	{
		_itemsHit[(int)type] += amount;
	}
	
	public int GetItemHitCount(GameDefs.eItemType type)
	{
		return _itemsHit[(int)type];
	}

	public int GetItemCategoryHitCount(eItemCategoryType type)
	{
		int count = 0;
		switch (type)
		{
		case eItemCategoryType.ITEM_CATEGORY_REGULAR_ICECUBE:
			count = GetItemHitCount(GameDefs.eItemType.ICECUBE_PLAIN_TINY)
				+ GetItemHitCount(GameDefs.eItemType.ICECUBE_PLAIN_SMALL)
				+ GetItemHitCount(GameDefs.eItemType.ICECUBE_PLAIN_MEDIUM)
				+ GetItemHitCount(GameDefs.eItemType.ICECUBE_PLAIN_LARGE)
				+ GetItemHitCount(GameDefs.eItemType.ICECUBE_MEGA);
			break;
		case eItemCategoryType.ITEM_CATEGORY_SPECIAL:
			count = GetItemHitCount(GameDefs.eItemType.SPECIAL_CHERRY)
				+ GetItemHitCount(GameDefs.eItemType.SPECIAL_STRAWBERRY)
				+ GetItemHitCount(GameDefs.eItemType.SPECIAL_WATERMELON)
				+ GetItemHitCount(GameDefs.eItemType.SPECIAL_BLUEBERRY)
				+ GetItemHitCount(GameDefs.eItemType.SPECIAL_ORANGE)
				+ GetItemHitCount(GameDefs.eItemType.SPECIAL_APPLE)
				+ GetItemHitCount(GameDefs.eItemType.SPECIAL_LIME);
			break;
		case eItemCategoryType.ITEM_CATEGORY_BAD:
			count = GetItemHitCount(GameDefs.eItemType.BLACK_PEBBLE);
			break;
		}
		return count;
	}
	
	public int GetItemMissedCount(GameDefs.eItemType type)
	{
		int spawned = GetItemSpawnedCount(type);
		int hit = GetItemHitCount(type);
		// For example, 10 spawned and 7 hit give 3 missed.
		int missed = spawned - hit;
		return missed;
	}

	public int GetItemCategoryMissedCount(eItemCategoryType type)
	{
		int spawnedCount = GetItemCategorySpawnedCount(type);
		int hitCount = GetItemCategoryHitCount(type);
		int missed = spawnedCount - hitCount;
		return missed;
	}
	
	public void PrintOutStats()
	{
	}
	
	/// <summary>
	/// Loops over the saved ItemsSmashedArray's length and adds this game's hits at the same index.
	/// _itemsHit must therefore be at least that long, and both arrays must share eItemType
	/// ordering. The combo records keep the larger of the saved and current values, and the save is
	/// written at the end.
	/// </summary>
	public void ApplyStatsToSaveData()
	{
		for (int i = 0; i < ApplicationManager.SavedData.ItemsSmashedArray.Length; i++)
		{
			ApplicationManager.SavedData.ItemsSmashedArray[i] += _itemsHit[i];
		}
		ApplicationManager.SavedData.PebblesHitInRapidFireCount += PebblesHitInRapidFire;
		
		ApplicationManager.SavedData.HighestCombo = Mathf.Max(ApplicationManager.SavedData.HighestCombo, HighestCombo);
		ApplicationManager.SavedData.HighestComboChain = Mathf.Max(ApplicationManager.SavedData.HighestComboChain, HighestComboChain);
		
		ApplicationManager.SavedData.SaveData();
	}
	
	/// <summary>
	/// Starts a new list on each call but adds to PointsEarned, so calling it twice adds every
	/// bonus to the score twice. The percent bonus runs last because it is computed from
	/// PointsEarned, which by then includes the earlier bonuses.
	/// </summary>
	public void ApplyBonuses()
	{
		_bonusList = new List<BonusEventArgs>();
		AddMaxComboBonus();
		AddMaxComboChainBonus();
		AddAccuracyBonus();
		AddNoPebbleHitBonus();
		AddPercentScoreBonus();
	}
	
	/// <summary>
	/// Returns null until ApplyBonuses has run.
	/// </summary>
	public List<BonusEventArgs> GetBonusList()
	{
		return _bonusList;
	}
	
	protected void AddMaxComboBonus()
	{
		// Combos below 2 earn nothing. Otherwise a bonus is added only when BonusDefs returns a
		// positive amount, with " x" and the combo size as its suffix.
		if (HighestCombo < 2)
		{
			return;
		}
		int bonusPoints = BonusDefs.GetMaxComboBonusPoints(HighestCombo);
		if (bonusPoints > 0)
		{
			_bonusList.Add(new BonusEventArgs(BonusDefs.eScoreBonusType.MAX_COMBO, bonusPoints, " x" + HighestCombo));
			PointsEarned += bonusPoints;
		}
	}
	
	protected void AddMaxComboChainBonus()
	{
		if (HighestComboChain < 2)
		{
			return;
		}
		int bonusPoints = BonusDefs.GetMaxComboChainBonusPoints(HighestComboChain);
		if (bonusPoints > 0)
		{
			_bonusList.Add(new BonusEventArgs(BonusDefs.eScoreBonusType.MAX_COMBO_CHAIN, bonusPoints, " x" + HighestComboChain));
			PointsEarned += bonusPoints;
		}
	}
	
	protected void AddAccuracyBonus()
	{
		// The points come from BonusDefs using the raw fired and missed counts, apart from the
		// Accuracy field computed below.
		int bonusPoints = BonusDefs.GetAccuracyBonusPoints(NumProjectilesFired, NumProjectilesMissed);
		
		string accuracyStr = " 0%";
		if (NumProjectilesFired > 0)
		{
			// For example, 20 fired and 3 missed give (1 - 3/20) * 100 = 85, shown as " 85%". When
			// nothing was fired, Accuracy keeps its previous value and the label stays " 0%".
			Accuracy = (1.0f - (float)NumProjectilesMissed/(float)NumProjectilesFired) * 100;
			accuracyStr = " " + Mathf.FloorToInt(Accuracy).ToString() + "%";
		}
		
		if (bonusPoints > 0)
		{
			_bonusList.Add( new BonusEventArgs(BonusDefs.eScoreBonusType.ACCURACY, bonusPoints, accuracyStr) );
			PointsEarned += bonusPoints;
		}
	}
	
	protected void AddNoPebbleHitBonus()
	{
		if (!PlayerDefs.ArePebblesActive())
		{
			return;
		}
		
		// Only pebbles hit by a cap count here; PebblesHitByBomb has no effect on this bonus.
		bool hitPebbleByCap = PebblesHitByCap > 0 ? true : false;
		int bonusPoints = BonusDefs.GetNoPebblesHitBonusPoints(hitPebbleByCap);
		if (bonusPoints > 0)
		{
			_bonusList.Add(new BonusEventArgs(BonusDefs.eScoreBonusType.NO_PEBBLES_HIT, bonusPoints));
			PointsEarned += bonusPoints;
		}
	}
	
	protected void AddPercentScoreBonus()
	{
		int percentScoreBonus = ApplicationManager.SavedData.PercentScoreBonus;
		if (percentScoreBonus > 0)
		{
			// The amount comes from BonusDefs using the saved percentage and the running score. A
			// saved value of 10 gives the suffix " 10%".
			int bonusPoints = BonusDefs.GetPercentScoreBonusPoints(percentScoreBonus, PointsEarned);
			if (bonusPoints > 0)
			{
				string titlePostfixStr = " " + percentScoreBonus + "%";
				_bonusList.Add(new BonusEventArgs(BonusDefs.eScoreBonusType.PERCENT_SCORE_BONUS, bonusPoints, titlePostfixStr));
				PointsEarned += bonusPoints;
			}
		}
	}
	
	protected void AddAllFruitSmashedBonus()
	{
		int fruitHitCount = GetItemCategoryHitCount(eItemCategoryType.ITEM_CATEGORY_SPECIAL);
		// When no fruit spawned, both counts are 0 and therefore equal. BonusDefs is then asked
		// for a bonus on 0 fruits, and one is added only if it returns a positive amount.
		bool isFruitHitBonusEarned = GetItemCategorySpawnedCount(eItemCategoryType.ITEM_CATEGORY_SPECIAL) == fruitHitCount;
		if (isFruitHitBonusEarned)
		{
			int bonusPoints = BonusDefs.GetAllFruitHitBonusPoints(fruitHitCount);
			if (bonusPoints > 0)
			{
				_bonusList.Add(new BonusEventArgs(BonusDefs.eScoreBonusType.ALL_FRUIT_HIT, bonusPoints, " x" + fruitHitCount));
				PointsEarned += bonusPoints;
			}
		}
	}
}
