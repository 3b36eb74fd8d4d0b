/*
 * Displays a currency count with an optional get-currency button and passes two events on to
 * listeners. SetCurrencyAmount sets the count at once, and AnimateCurrencyToAmount counts up
 * through the counting label and raises OnAnimCompleteEvent when it finishes. AddGetCurrencyButton
 * replaces the currency icon with a button whose presses arrive as GetCurrencyButtonPressedEvent.
 */
using UnityEngine;

public class CurrencyBarScript : MonoBehaviour
{
	public AnimCompleteEventHandler OnAnimCompleteEvent;
	public delegate void AnimCompleteEventHandler();
	public ButtonPressedEventHandler GetCurrencyButtonPressedEvent;
	public delegate void ButtonPressedEventHandler();

	protected GameObject _currencySprObj;
	protected GameObject _getCurrencyBtnObj;
	
	protected CountingLabelScript _currencyCountingScript;
	
	private void Awake()
	{
		_currencyCountingScript = transform.Find("CurrencyNumberLabel").GetComponent<CountingLabelScript>();
		
		_currencySprObj = transform.Find("CurrencySprite").gameObject;
	}

	private void Start()
	{
	}
	
	public void AddGetCurrencyButton(string buttonLocation)
	{
		// The button is built only once and later calls do nothing. It is placed at the icon's
		// position, and the icon is hidden.
		if(!_getCurrencyBtnObj)
		{ 
			_getCurrencyBtnObj = NGUICustomTools.LoadResourceToAnchor(buttonLocation, gameObject, _currencySprObj.transform.localPosition);
			UIButtonMessage btnMsgScript = _getCurrencyBtnObj.GetComponent<UIButtonMessage>();
			btnMsgScript.target = gameObject;
			btnMsgScript.functionName = "GetCurrencyButtonPressed";
			
			_currencySprObj.SetActive(false);
		}
	}

	public void ActivateButtons(bool activate)
	{
		if(_getCurrencyBtnObj)
		{
			// Turning the collider off makes the button ignore touches. The call does nothing
			// before a button has been added.
			_getCurrencyBtnObj.collider.enabled = activate;	
		}
	}

	public void SetCurrencyAmount(int val)
	{
		_currencyCountingScript.SetToNumber(val);
	}
	
	public void AnimateCurrencyToAmount(int val)
	{
		_currencyCountingScript.OnAnimCompleteEvent += AnimateCountToAmountComplete;
		_currencyCountingScript.CountToNumberWithSpeed(val, PointDefs.COIN_SCORE_COUNT_SPEED);
	}
	
	protected void AnimateCountToAmountComplete()
	{
		// The handler removes itself, so each AnimateCurrencyToAmount call adds one subscription
		// and gets one notice.
		_currencyCountingScript.OnAnimCompleteEvent -= AnimateCountToAmountComplete;
		
		if(OnAnimCompleteEvent != null)
		{
			OnAnimCompleteEvent();
		}
	}
	
	protected void GetCurrencyButtonPressed()
	{
		if(GetCurrencyButtonPressedEvent != null)
		{
			GetCurrencyButtonPressedEvent();
		}
	}

}
