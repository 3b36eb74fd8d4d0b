/*
 * Keeps the player's selected projectile in the shared saved data and maps each bottle-cap shop
 * item to its material names and launch speed. SetCurrentProjectile writes the selection, saves at
 * once, then logs an analytics event with the item name, while GetCurrentProjectile reads the
 * stored value back. GetProjectileDataForShopItem builds a new ProjectileData for the six bottle
 * caps and returns null for any other item. GetVelocityForProjectile returns 100 unless projectile
 * speeds are enabled, in which case each cap tier is 20 faster than the one before.
 */
using UnityEngine;
using System.Collections;
using Managers;

public class ProjectileDefs : ScriptableObject {

	// all data pertaining to projectiles lives here! Get/set current projectile, and things like it.

	///////////////////////////////////////////////////////////////////
	//////////////////// setters and getters //////////////////////////
	public static void SetCurrentProjectile(ShopDefs.eShopItemType type)
	{
		ApplicationManager.SavedData.CurrentSelectedProjectile = type;
		// Saving right after the write persists the choice even when no other saved-data change
		// follows.
		ApplicationManager.SavedData.SaveData();
		
		// log the projectile set!
		Hashtable eventArgs = new Hashtable();
		eventArgs.Add(AppDefs.ANALYTICS_EVENT_BOTTLE_CAP_EQUIPPED_PARAM_NAME, type.ToString());
		ELLERAFlurry.LogEventWithParams(AppDefs.ANALYTICS_EVENT_BOTTLE_CAP_EQUIPPED, eventArgs);
	}
	
	public static ShopDefs.eShopItemType GetCurrentProjectile()	
	{
		return ApplicationManager.SavedData.CurrentSelectedProjectile;
	}


	///////////////////////////////////////////////////////////////////
	//////////////////// other projectile stuff ///////////////////////

	// gets the data associated with a specific projectile
	public static ProjectileData GetProjectileDataForShopItem(ShopDefs.eShopItemType shopItemType)
	{
		// Each call allocates a fresh ProjectileData, so callers get separate objects; any item
		// outside the six caps reaches the null return and must be checked.
		switch (shopItemType)
		{
		// bottle caps
		case ShopDefs.eShopItemType.SHOP_ITEM_BOTTLE_CAP_1:
			return new ProjectileData(shopItemType, "bottleCap21Soda", "bottleCapTrailSoda");
		case ShopDefs.eShopItemType.SHOP_ITEM_BOTTLE_CAP_2:
			return new ProjectileData(shopItemType, "bottleCap21BucksPils", "bottleCapTrailPils");
		case ShopDefs.eShopItemType.SHOP_ITEM_BOTTLE_CAP_3:
			return new ProjectileData(shopItemType, "bottleCap21Cola", "bottleCapTrailCola");
		case ShopDefs.eShopItemType.SHOP_ITEM_BOTTLE_CAP_4:
			return new ProjectileData(shopItemType, "bottleCap21RootBeer", "bottleCapTrailRootBeer");
		case ShopDefs.eShopItemType.SHOP_ITEM_BOTTLE_CAP_5:
			return new ProjectileData(shopItemType, "bottleCap21Bucks", "bottleCapTrailBucks");
		case ShopDefs.eShopItemType.SHOP_ITEM_BOTTLE_CAP_6:
			return new ProjectileData(shopItemType, "bottleCap21Stout", "bottleCapTrailStout");
		}		
		
		return null;
	}

	
	// returns the right velocity
	public static float GetVelocityForProjectile(ShopDefs.eShopItemType shopItemType)
	{
		// when projectile speeds are disabled, just return our normal speed no matter what
		float velocity = 100f;
		// Example: SHOP_ITEM_BOTTLE_CAP_4 gives 160 with the flag on and 100 with it off.
		if (AppDefs.kProjectileSpeedsEnabled)
		{
			switch (shopItemType)
			{
			// bottle caps
			case ShopDefs.eShopItemType.SHOP_ITEM_BOTTLE_CAP_1:
				velocity = 100f;
				break;
			case ShopDefs.eShopItemType.SHOP_ITEM_BOTTLE_CAP_2:
				velocity = 120f;
				break;
			case ShopDefs.eShopItemType.SHOP_ITEM_BOTTLE_CAP_3:
				velocity = 140f;
				break;
			case ShopDefs.eShopItemType.SHOP_ITEM_BOTTLE_CAP_4:
				velocity = 160f;
				break;
			case ShopDefs.eShopItemType.SHOP_ITEM_BOTTLE_CAP_5:
				velocity = 180f;
				break;
			case ShopDefs.eShopItemType.SHOP_ITEM_BOTTLE_CAP_6:
				velocity = 200f;
				break;
			// Items that are not bottle caps fall back to the base speed of 100.
			default:
				velocity = 100f;
				break;
			}
		}
		
		return velocity;
	}
}

// just a class to return projectile data
public class ProjectileData
{
	public ShopDefs.eShopItemType ShopItemType;
	public string CapMaterialName;
	public string TrailMaterialName;
	
	/// <summary>
	/// The constructor copies its three arguments into the public fields unchanged.
	/// </summary>
	public ProjectileData(ShopDefs.eShopItemType shopItemType,
	                      string capMaterialName,
	                      string trailMaterialName)
	{
		ShopItemType = shopItemType;
		CapMaterialName = capMaterialName;
		TrailMaterialName = trailMaterialName;
	}

}
