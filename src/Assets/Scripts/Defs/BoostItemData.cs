/*
 * Holds one boost's type, icon sprite name, description text and coin cost;
 * BoostDefs.GetDataForBoostType builds it, and purchase and refund read BoostCoinValue.
 */
using UnityEngine;

public class BoostItemData : System.EventArgs
{
	public BoostDefs.eBoostType BoostType;
	
	public string BoostIconSpriteName;
	public string BoostDescription;
	public int BoostCoinValue;
	
	public BoostItemData(BoostDefs.eBoostType boostType, string boostIconSpriteName, string boostDescription, int boostCoinValue)
	{
		BoostType = boostType;
		BoostIconSpriteName = boostIconSpriteName;
		BoostDescription = boostDescription;
		BoostCoinValue = boostCoinValue;
	}
}
