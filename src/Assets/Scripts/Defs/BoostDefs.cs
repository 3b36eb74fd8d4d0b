using UnityEngine;

/// <summary>
/// This file holds all extra definitions that the player has bought at the boost shop
/// in the main menu that will be sent to the GameManager to modify the game play
/// </summary>
public class BoostDefs : ScriptableObject
{
	/// <summary>
	/// This enum holds the current available boosts that the player can purchase in the boost shop
	/// </summary>
	public enum eBoostType
	{
        /// <summary>
        /// These values are stored as ints in CurrentSelectedBoostsArray in the saved data, so
        /// renumbering changes what saved slots mean. 0 marks an empty slot.
        /// </summary>
        BOOST_NONE							= 0,
		BOOST_EXTRA_TIME					= 1,
		BOOST_PEBBLE_HITS_ALLOWED			= 2,
		BOOST_EXTRA_FRUIT					= 3,
		BOOST_COMBO_CHAIN					= 4,
		BOOST_DOUBLE_XP						= 5
	};

    /// <summary>
    /// This holds the total number of boosts that exists, minus 1 for BOOST_NONE
    /// (Use EnumUtils.cs and set this property to this class type)
    /// </summary>
    public static int BoostTypeCount = EnumUtils.EnumCount<eBoostType>() - 1;
	
	/// <summary>
	/// This enum holds the result of a boost purchase
	/// </summary>
	public enum eBoostPurchaseResult
	{
		FAILED = 0,
		SUCCESS = 1,
		NOT_ENOUGH_COINS = 2
	};
	
	/// <summary>
	/// The coin value of each boost available in the boost shop of the main menu
	/// </summary>
	public const int kBoostExtraTimeCoinValue = 50;
	public const int kBoostHitOnePebbleCoinValue = 75;
	public const int kBoostExtraFruitCoinValue = 100;
	public const int kBoostComboChainCoinValue = 150;
	public const int kBoostDoubleXpCoinValue = 200;
	
	/// <summary>
	/// This holds the number of pebbles allowed in a session when BOOST_PEBBLE_HITS_ALLOWED is bought
	/// </summary>
	public const int kNumPebbleHitsAllowed = 3;
	
	/// <summary>
	/// This holds the total number of boosts that can be selected at once
	/// </summary>
	public const int kMaxBoostsSelectedAtOnce = 3;
	
	/// <summary>
	/// This function sets the selected boost in the given slot
	/// </summary>
	public static void SetSelectedBoostInSlot(int slotNum, eBoostType type)
	{
		// An out-of-range slot is ignored without any error.
		if ( slotNum < 0 || slotNum >= Managers.ApplicationManager.SavedData.CurrentSelectedBoostsArray.Length )
		{
			return;
		}
		
		// Not saved here. PurchaseBoost, UnpurchaseBoost and RePurchaseLastSelectedBoosts call
		// SaveData after it.
		Managers.ApplicationManager.SavedData.CurrentSelectedBoostsArray[slotNum] = (int)type;
	}
	
	/// <summary>
	/// This function sets the next available slot and returns true if there was a spot available or false if there
	/// was no spots available
	/// </summary>
	public static bool SetSelectedBoostInNextAvailableSlot(eBoostType type)
	{
		// Does not check for duplicates; PurchaseBoost does that before calling it.
		int indexOfNextAvailableSlot = GetNextAvailableSlotIndex();
		
		if ( indexOfNextAvailableSlot >= 0 )
		{
			SetSelectedBoostInSlot(indexOfNextAvailableSlot, type);
			
			return true;
		}
		
		return false;
	}
	
	/// <summary>
	/// This function returns the boost type of a selected boost in the given slot
	/// </summary>
	public static eBoostType GetSelectedBoostInSlot(int slotNum)
	{
		// An out-of-range slot reads the same as an empty one.
		if ( slotNum < 0 || slotNum >= Managers.ApplicationManager.SavedData.CurrentSelectedBoostsArray.Length )
		{
			return eBoostType.BOOST_NONE;
		}
		
		eBoostType boostType = (eBoostType)Managers.ApplicationManager.SavedData.CurrentSelectedBoostsArray[slotNum];
		
		return boostType;
	}
	
	/// <summary>
	/// This function returns the index of a boost type that is equal to boostType and had been purchased, otherwise it returns -1
	/// </summary>
	public static int GetTheIndexOfASelectedBoost(eBoostType boostType)
	{
		// Returns the first matching slot. Asked for BOOST_NONE, it returns the first empty slot.
		for ( int i = 0; i < Managers.ApplicationManager.SavedData.CurrentSelectedBoostsArray.Length; ++i )
		{
			eBoostType tempBoostType = (eBoostType)Managers.ApplicationManager.SavedData.CurrentSelectedBoostsArray[i];
			
			if ( tempBoostType == boostType )
			{
				return i;
			}
		}
		
		return -1;
	}
	
	/// <summary>
	/// This function returns true or false if the boost type given has been purchased
	/// </summary>
	public static bool IsBoostTypeSelected(eBoostType boostType)
	{
		for ( int i = 0; i < Managers.ApplicationManager.SavedData.CurrentSelectedBoostsArray.Length; ++i )
		{
			eBoostType tempBoostType = (eBoostType)Managers.ApplicationManager.SavedData.CurrentSelectedBoostsArray[i];
			
			if ( tempBoostType == boostType )
			{
				return true;
			}
		}
		
		return false;
	}
	
	/// <summary>
	/// This function returns the index of the next available slot that has nothing in it, otherwise it returns -1
	/// </summary>
	public static int GetNextAvailableSlotIndex()
	{
		for ( int i = 0; i < Managers.ApplicationManager.SavedData.CurrentSelectedBoostsArray.Length; ++i )
		{
			eBoostType boostType = (eBoostType)Managers.ApplicationManager.SavedData.CurrentSelectedBoostsArray[i];
			
			if ( boostType == eBoostType.BOOST_NONE )
			{
				return i;
			}
		}
		
		return -1;
	}
	
	/// <summary>
	/// This function returns the total number of boosts that have been selected
	/// </summary>
	public static int GetTheTotalBoostsSelected()
	{
		int total = 0;
		
		for ( int i = 0; i < Managers.ApplicationManager.SavedData.CurrentSelectedBoostsArray.Length; ++i )
		{
			eBoostType boostType = GetSelectedBoostInSlot(i);
			
			if ( boostType != eBoostType.BOOST_NONE )
			{
				total++;
			}
		}
		
		return total;
	}
	
	/// <summary>
	/// This function purchases a boost, if the player has enough coins
	/// </summary>
	public static eBoostPurchaseResult PurchaseBoost(eBoostType type)
	{
		eBoostPurchaseResult result = eBoostPurchaseResult.FAILED;
		
		// A boost already selected, or no free slot, gives FAILED. NOT_ENOUGH_COINS comes only
		// when the coin change is refused.
		bool isBoostAlreadySelected = IsBoostTypeSelected(type);
		
		if ( !isBoostAlreadySelected )
		{
			int indexOfNextAvailableSlot = GetNextAvailableSlotIndex();
			
			if ( indexOfNextAvailableSlot >= 0 )
			{
				BoostItemData dataForType = GetDataForBoostType(type);
				
				// The negative increment takes the price, and its result is read as whether the
				// player could afford it. The slot is filled only after the coins are taken.
				bool hasEnoughCoins = PlayerDefs.IncrementPlayerCoins(-dataForType.BoostCoinValue);
				
				if ( hasEnoughCoins )
				{
					SetSelectedBoostInNextAvailableSlot(type);
					
					AudioClip clip = (AudioClip)Resources.Load(AudioDefs.SFX_PURCHASE_SUCCESSFUL);
					Managers.AudioManager.PlaySFX(clip, false, AudioDefs.SFX_V_PURCHASE_SUCCESSFUL);
					
					result = eBoostPurchaseResult.SUCCESS;
				}
				else
				{
					result = eBoostPurchaseResult.NOT_ENOUGH_COINS;
				}
			}
		}
		
		// Saved on every path, including failures.
		Managers.ApplicationManager.SavedData.SaveData();
		
		return result;
	}
	
	/// <summary>
	/// This function unpurchases a boost and refunds the player the points for that boost
	/// </summary>
	public static eBoostPurchaseResult UnpurchaseBoost(eBoostType type)
	{
		eBoostPurchaseResult result = eBoostPurchaseResult.FAILED;
		
		bool isBoostAlreadySelected = IsBoostTypeSelected(type);
		
		if ( isBoostAlreadySelected )
		{
			int indexOfBoostType = GetTheIndexOfASelectedBoost(type);
			
			if ( indexOfBoostType >= 0 )
			{
				// Calculate the amount of coins to refund the player
				BoostItemData dataForType = GetDataForBoostType(type);
				
				// Refunds the full price.
				bool hasBeenRefunded = PlayerDefs.IncrementPlayerCoins(dataForType.BoostCoinValue);
				
				if ( hasBeenRefunded )
				{
					AudioClip clip = (AudioClip)Resources.Load(AudioDefs.SFX_PURCHASE_SUCCESSFUL);
					Managers.AudioManager.PlaySFX(clip, false, AudioDefs.SFX_V_PURCHASE_SUCCESSFUL);
					
					// The slot is cleared only once the refund has gone through.
					SetSelectedBoostInSlot(indexOfBoostType, eBoostType.BOOST_NONE);
					
					result = eBoostPurchaseResult.SUCCESS;
				}
			}
		}
		
		Managers.ApplicationManager.SavedData.SaveData();
		
		return result;
	}
	
	/// <summary>
	/// This function checks to see if the players coins are adaquate to
	/// repurchase the last selected boosts that were played in the previous session
	/// </summary>
	public static bool CanRePurchaseAllLastSelectedBoosts()
	{
		// Empty slots add 0 through the default BoostItemData. Example: EXTRA_TIME, DOUBLE_XP and
		// an empty slot cost 50 + 200 + 0 = 250.
		int totalCost = 0;
		int playerCoins = Managers.ApplicationManager.SavedData.PlayerCoins;
		
		int[] boostsArray = Managers.ApplicationManager.SavedData.CurrentSelectedBoostsArray;
		
		for ( int i = 0; i < boostsArray.Length; ++i )
		{
			eBoostType boostType = (eBoostType)boostsArray[i];
			
			BoostItemData dataForType = GetDataForBoostType(boostType);
			
			// Add up what it will cost to repurchase every last selected boost
			totalCost += dataForType.BoostCoinValue;
		}
		
		if ( playerCoins >= totalCost )
		{
			return true;
		}
		
		return false;
	}
	
	/// <summary>
	/// This function forces the player to repruchase the boosts they choosed in their last session if they have sufficient coins
	/// false is returned if not all boosts can be repurchases because they do not have sufficient coins otherwise
	/// true is returned as all boosts were repurchased
	/// </summary>
	public static bool RePurchaseLastSelectedBoosts()
	{
		bool canBePurchased = true;
		
		// Loop through the boost array and purchase each boost a player bought in their previous session
		int[] boostsArray = Managers.ApplicationManager.SavedData.CurrentSelectedBoostsArray;
		
		// Charges slot by slot with no early stop, so a later cheaper boost can still be bought
		// after an earlier one fails. Example: with 120 coins and slots COMBO_CHAIN then
		// EXTRA_TIME, the first is cleared and the second costs 50. That leaves 70, and false is
		// returned.
		for ( int i = 0; i < boostsArray.Length; ++i )
		{
			eBoostType boostType = (eBoostType)boostsArray[i];
			
			BoostItemData dataForType = GetDataForBoostType(boostType);
			
			// Amount of coins that is already in the player purse minus what it will cost
			// to repurchase the last boost should be greater than the cost of the boost
			bool hasEnoughCoins = PlayerDefs.IncrementPlayerCoins(-dataForType.BoostCoinValue);
			
			if ( !hasEnoughCoins )
			{
				SetSelectedBoostInSlot(i, BoostDefs.eBoostType.BOOST_NONE);
				
				canBePurchased = false;
			}
		}
		
		// Set even when some boosts were dropped.
		Managers.ApplicationManager.SavedData.HaveBoostsBeenRepurchased = true;
		Managers.ApplicationManager.SavedData.SaveData();
		
		return canBePurchased;
	}
	
	/// <summary>
	/// This function returns the data for the selected boost in a BoostItemData class
	/// </summary>
	public static BoostItemData GetDataForBoostType(eBoostType type)
	{
		// Never null. BOOST_NONE and any unlisted value get an empty entry with a price of 0.
		BoostItemData data = null;
		
		switch ( type )
		{
			case eBoostType.BOOST_COMBO_CHAIN:
				data = new BoostItemData(eBoostType.BOOST_COMBO_CHAIN, "comboChainIcon", TextDefs.TXT_BOOSTS_COMBO_CHAIN_DESCRIPTION, kBoostComboChainCoinValue);
				break;
			
			case eBoostType.BOOST_PEBBLE_HITS_ALLOWED:
				data = new BoostItemData(eBoostType.BOOST_PEBBLE_HITS_ALLOWED, "onePebbleIcon", TextDefs.TXT_BOOSTS_PEBBLE_HITS_ALLOWED_DESCRIPTION, kBoostHitOnePebbleCoinValue);
				break;	
			
			case eBoostType.BOOST_EXTRA_TIME:
				data = new BoostItemData(eBoostType.BOOST_EXTRA_TIME, "extraTimeIcon", TextDefs.TXT_BOOSTS_EXTRA_TIME_DESCRIPTION, kBoostExtraTimeCoinValue);
				break;
			
			case eBoostType.BOOST_EXTRA_FRUIT:
				data = new BoostItemData(eBoostType.BOOST_EXTRA_FRUIT, "frozenFruitIcon", TextDefs.TXT_BOOSTS_EXTRA_FRUIT_DESCRIPTION, kBoostExtraFruitCoinValue);
				break;
			
			case eBoostType.BOOST_DOUBLE_XP:
				data = new BoostItemData(eBoostType.BOOST_DOUBLE_XP, "doubleXpIcon", TextDefs.TXT_BOOSTS_DOUBLE_XP_DESCRIPTION, kBoostDoubleXpCoinValue);
				break;
			
			default:
				data = new BoostItemData(eBoostType.BOOST_NONE, string.Empty, string.Empty, 0);
				break;
		}
		
		return data;
	}
}
