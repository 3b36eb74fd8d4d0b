/*
 * Shows the points, xp and coins earned in a round. Awake finds the counting score label and loads
 * the xp and coin bar prefabs on either side of the panel's centre. Set methods display values at
 * once. Each Animate method subscribes a handler to the child's completion event and starts the
 * count, and that handler unsubscribes and raises this panel's matching event. The three
 * animations run independently, so any ordering comes from the listener.
 */
using UnityEngine;

public class ResultsMenuEarnedScorePanelScript : MonoBehaviour
{
	public delegate void AnimCompleteEventHandler();
	public AnimCompleteEventHandler OnScoreAnimCompleteEvent;
	public AnimCompleteEventHandler OnXpAnimCompleteEvent;
	public AnimCompleteEventHandler OnCoinAnimCompleteEvent;
	
	/// <summary>
	/// The two bars sit 68 units left and right of centre, 26 units below it.
	/// </summary>
	private Vector3 _earnedXpBarObjPosition = new Vector3(-68, -26, 0);
	private Vector3 _earnedCoinBarObjPosition = new Vector3(68, -26, 0);
	
	private GameObject _earnedXpBarObj;
	private GameObject _earnedCoinBarObj;
	
	// Xp and Currency Bar Scripts
	private XpBarScript _earnedXpBarScript;
	private CurrencyBarScript _earnedCoinBarScript;
	
	private CountingLabelScript _scoreCountingScript;
	
	private void Awake()
	{
		CreateXpBarObj();
		
		CreateCoinBarObj();
		
		_scoreCountingScript = transform.Find("ScoreNumberLabel").GetComponent<CountingLabelScript>();
	}
	
	private void CreateXpBarObj()
	{
		_earnedXpBarObj = NGUICustomTools.LoadResourceToAnchor(ResourceDefs.RESULTS_MENU_UI + "EarnedXpBarPrefab", 
			gameObject, _earnedXpBarObjPosition);
		
		_earnedXpBarScript = _earnedXpBarObj.GetComponent<XpBarScript>();
	}
	
	private void CreateCoinBarObj()
	{
		_earnedCoinBarObj = NGUICustomTools.LoadResourceToAnchor(ResourceDefs.RESULTS_MENU_UI + "EarnedCoinBarPrefab", 
			gameObject, _earnedCoinBarObjPosition);
		
		_earnedCoinBarScript = _earnedCoinBarObj.GetComponent<CurrencyBarScript>();
	}
	
	public void SetScoreAmount(int val)
	{
		_scoreCountingScript.SetToNumber(val);
	}
		
	public void SetXpAmount(int val)
	{
		_earnedXpBarScript.SetXpAmount(val);
	}
	
	public void SetCoinAmount(int val)
	{
		_earnedCoinBarScript.SetCurrencyAmount(val);
	}
	
	public void AnimateScoreToAmount(int val)
	{
		// Subscribing before the call keeps a completion raised during CountToNumber from being
		// missed.
		_scoreCountingScript.OnAnimCompleteEvent += AnimateScoreToAmountComplete;
		
		_scoreCountingScript.CountToNumber(val);
	}
	
	public void AnimateXpToAmount(int val)
	{
		_earnedXpBarScript.OnAnimCompleteEvent += AnimateXpToAmountComplete;
		
		_earnedXpBarScript.AnimateXpToAmount(val);
	}
	
	public void AnimateCoinToAmount(int val)
	{
		_earnedCoinBarScript.OnAnimCompleteEvent += AnimateCoinToAmountComplete;
		
		_earnedCoinBarScript.AnimateCurrencyToAmount(val);
	}
	
	protected void AnimateScoreToAmountComplete()
	{
		// Removing itself, as the xp and coin handlers also do, means the next
		// AnimateScoreToAmount starts with a single subscription and forwards one event.
		_scoreCountingScript.OnAnimCompleteEvent -= AnimateScoreToAmountComplete;
		
		if(OnScoreAnimCompleteEvent != null)
		{
			OnScoreAnimCompleteEvent();
		}
	}
	
	protected void AnimateXpToAmountComplete()
	{
		_earnedXpBarScript.OnAnimCompleteEvent -= AnimateXpToAmountComplete;
		
		if(OnXpAnimCompleteEvent != null)
		{
			OnXpAnimCompleteEvent();
		}
	}
	
	protected void AnimateCoinToAmountComplete()
	{
		_earnedCoinBarScript.OnAnimCompleteEvent -= AnimateCoinToAmountComplete;
		
		if(OnCoinAnimCompleteEvent != null)
		{
			OnCoinAnimCompleteEvent();
		}
	}
}
