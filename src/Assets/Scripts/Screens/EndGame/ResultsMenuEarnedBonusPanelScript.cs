/*
 * Adds earned bonus rows to the results panel one by one. After SetBonusEventArgs,
 * AnimateBonusesToDisplay starts a chain: each row slides in, and its completion handler plays a
 * combo sound and adds the next row. Stepping past the list raises OnAllItemsAddedCompleteEvent.
 * InterruptAnimateBonusesToDisplay ends the chain by placing the animating row and adding the rest
 * without animation.
 */
using System.Collections.Generic;
using System.Collections;
using UnityEngine;

public class ResultsMenuEarnedBonusPanelScript : MonoBehaviour
{
	public delegate void BonusPanelEventHandler(BonusEventArgs eventArgs);
	public BonusPanelEventHandler OnAllItemsAddedCompleteEvent;
	public BonusPanelEventHandler OnItemAddedCompleteEvent;
	
	protected List<BonusEventArgs> _bonusEventArgs;
	protected IList _itemList = new List<ResultsBonusItemScript>();
	
	/// <summary>
	/// Index of the last row added; -1 so the first AddNextBonus uses index 0.
	/// </summary>
	protected int _lastBonusAdded = -1;
	
	protected int _itemRow1X = -134;
	protected int _itemRow1Y = 57;
	protected int _itemRowHeight = 35;

	private void Awake()
	{
		
	}
	
	public void SetBonusEventArgs(List<BonusEventArgs> bonusEventArgs)
	{
		_bonusEventArgs = bonusEventArgs;
	}
	
	public void AnimateBonusesToDisplay()
	{
		AddNextBonus(true);
	}
	
	public void InterruptAnimateBonusesToDisplay()
	{
		if(_itemList.Count > 0)
		{
			ResultsBonusItemScript lastBonusScript = _itemList[_itemList.Count -1] as ResultsBonusItemScript;
			
			// Delegate equality holds only when this handler is the row's sole subscriber, meaning
			// the row is still sliding in. Detaching it keeps the chain from adding another row
			// later.
			if(lastBonusScript.OnAnimOnCompleteEvent == new ResultsBonusItemScript.BonusItemEventHandler(bonusItemAnimOnCompleteHandler))
			{
				lastBonusScript.OnAnimOnCompleteEvent -= bonusItemAnimOnCompleteHandler;
				
				lastBonusScript.PositionOnScreen();
			}
		}
		
		// Each call advances the index, and the loop ends on the call that passes the end and
		// raises the finish event. It does not run at all if the chain already finished.
		while(_lastBonusAdded < _bonusEventArgs.Count)
		{
			AddNextBonus(false);
		}
	}
	
	protected void AddNextBonus(bool withAnim)
	{
		_lastBonusAdded += 1;
			
		if(_lastBonusAdded >= this._bonusEventArgs.Count)
		{
			FinishAddingBonuses();
			
			return;
		}
		
		GameObject itemObj = Instantiate(
			Resources.Load(ResourceDefs.RESULTS_MENU_UI + "BonusItemPanelPrefab")) as GameObject;
		itemObj.transform.parent = gameObject.transform;
		itemObj.transform.localScale = new Vector3(1, 1, 1);
		
		ResultsBonusItemScript bonusScript = itemObj.GetComponent<ResultsBonusItemScript>();
			
		BonusEventArgs bonusEventArgs = this._bonusEventArgs[_lastBonusAdded];
			
		bonusScript.SetValuesFromEventArgs(bonusEventArgs);
			
		_itemList.Add(bonusScript);
			
		// Rows step down 35 units from y 57: index 0 sits at y 57, index 2 at y -13.
		bonusScript.DestinationPosition = new Vector3(_itemRow1X, _itemRow1Y - (_lastBonusAdded * _itemRowHeight), -1f);
			
		if(withAnim)
		{
			bonusScript.OnAnimOnCompleteEvent += bonusItemAnimOnCompleteHandler;
				
			bonusScript.AnimateOn();
		}
		else
		{
			bonusScript.PositionOnScreen();
		}
		
		if(OnItemAddedCompleteEvent != null)
		{
			OnItemAddedCompleteEvent(bonusEventArgs);
		}
	}
	
	protected void FinishAddingBonuses()
	{
		if(OnAllItemsAddedCompleteEvent != null)
		{
			OnAllItemsAddedCompleteEvent(null);
		}
	}
	
	public void bonusItemAnimOnCompleteHandler(ResultsBonusItemScript resultsBonusItemScript)
	{
		resultsBonusItemScript.OnAnimOnCompleteEvent -= bonusItemAnimOnCompleteHandler;
		
		// The clip number is one past the finished row's index, so after the first row the name
		// ends in 1.
		AudioClip sfx = (AudioClip)Resources.Load(AudioDefs.SFX_COMBO + (_lastBonusAdded+1));
		Managers.AudioManager.PlaySFX(sfx, false, AudioDefs.SFX_V_COMBO); 
		
		AddNextBonus(true);
	}
}
