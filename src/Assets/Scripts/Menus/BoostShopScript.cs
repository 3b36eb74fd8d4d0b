/*
 * Runs a shop screen that switches between a boost-purchase menu and a coin-purchase menu, and
 * slides a play button, a coin bar and a free-coins button on and off screen. Awake loads each
 * prefab under this object, places it off screen or hides it, and subscribes to the child menus'
 * events. Start then enables the buttons and shows the saved coin count. Every menu switch goes
 * through SetBoostShopState, which slides the old menu out to the left and the new one in from the
 * right. Popups pause the menus and buttons until they are hidden. A fully watched rewarded video,
 * reported by either platform's ad callback, grants coins at most once per launch from the
 * free-coins button.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class BoostShopScript : MonoBehaviour
{
	public delegate void AnimationCompleteHandler();
	public delegate void NavigationEventHandler();
	
	/// <summary>
	/// None means no menu has been shown yet, so the first switch animates nothing off and starts
	/// the new menu with no delay.
	/// </summary>
	public enum BoostShopState
	{
		None = 0,
		BoostShopMenu,
		CoinMenu
	}

	/// <summary>
	/// These two eases are used only by the free-coins button tweens; the other tweens pass their
	/// ease by name as a string.
	/// </summary>
	protected const iTween.EaseType _ANIM_ON_EASE_TYPE = iTween.EaseType.easeOutSine;
	protected const iTween.EaseType _ANIM_OFF_EASE_TYPE = iTween.EaseType.easeInSine;
 	static protected float _defaultAnimationOnDuration = 0.3f;
  	static protected float _defaultAnimationOffDuration = 0.25f;
	static protected float _shopMenuAnimationOnDuration = 0.3f;
  	static protected float _shopMenuAnimationOffDuration = 0.25f;
	/// <summary>
	/// The delay before the incoming menu starts sliding equals the outgoing menu's 0.25 s slide,
	/// so one follows the other. For example, the old menu leaves from 0 to 0.25 s and the new one
	/// arrives from 0.25 to 0.55 s.
	/// </summary>
	static protected float _shopMenuAnimationOnDelay = 0.25f;
	
	/// <summary>
	/// Raised when the timing tween started by AnimateOff completes.
	/// </summary>
	public AnimationCompleteHandler AnimateOffCompleteEvent;
	/// <summary>
	/// Raised by the play button only when the coin menu is not showing; in the coin menu the play
	/// button acts as a back button instead.
	/// </summary>
	public NavigationEventHandler NavigatePlayEvent;
	
	protected BoostShopState _currentShopMenuState;
	/// <summary>
	/// Holds the state shown before the current one, so leaving the coin menu can return to
	/// wherever it was opened from.
	/// </summary>
	protected BoostShopState _lastShopMenuState;

	protected GameObject _boostShopMenuObj;
	protected GameObject _coinShopMenuObj;
	protected GameObject _notEnoughCoinsPopupObj;
	protected GameObject _iapWaitingPopupObj;
	protected GameObject _purchaseFailedPopupObj;
	protected GameObject _purchaseSuccessPopupObj;
	protected GameObject _freeCoinSuccessPopupObj;
	protected GameObject _noOffersAvailablePopupObj;
	protected GameObject _freeCoinsBtnObj;
	/// <summary>
	/// Stays null until the first SetBoostShopState, and both slide helpers return early while it
	/// is null.
	/// </summary>
	protected GameObject _currentShopMenuObj;
	protected GameObject _playBtnObj;
	protected GameObject _coinBarObj;
	
	protected BoostShopMenuScript _boostShopMenuScript;
	protected CoinShopMenuScript _coinShopMenuScript;
	protected CurrencyBarScript _coinBarScript;
	protected NotEnoughCoinsPopupScript _notEnoughCoinsPopupScript;
	protected IAPWaitingPopupScript _iapWaitingPopupScript;
	protected PurchaseFailedPopupScript _purchaseFailedPopupScript;
	protected PurchaseSuccessPopupScript _purchaseSuccessPopupScript;
	protected FreeCoinSuccessPopupScript _freeCoinSuccessPopupScript;
	protected NoOffersAvailablePopupScript _noOffersAvailablePopupScript;
	/// <summary>
	/// Tracks the popup now on screen, or null when there is none, so Escape in Update can close
	/// the right one.
	/// </summary>
	protected PopupBaseScript _currentOnScreenPopup;
	
	protected Vector3 _playBtnOffScreenPosition;
	protected Vector3 _freeCoinsBtnOffScreenPosition;
	protected Vector3 _coinBarOffScreenPosition;
	/// <summary>
	/// Set when a menu starts sliding in and cleared when that slide completes; while set, the coin
	/// bar's get-coins button is ignored so a second switch can't start mid-slide.
	/// </summary>
	protected bool _isAnimatingToNewState;
	protected Vector3 _menuOnScreenPosition = new Vector3(0, +10, 0);
	protected Vector3 _playBtnOnScreenPosition = new Vector3(120, -200, 0);
	protected Vector3 _freeCoinsBtnOnScreenPosition = new Vector3(4, -204, 0);
	protected Vector3 _coinBarOnScreenPosition = new Vector3(90, 210, 0);
	protected Vector3 _popupOnScreenPosition = new Vector3(0, 0, -300);
	/// <summary>
	/// Menus enter from x = +384 and leave to x = -384, so every switch sweeps from right to left
	/// through x = 0.
	/// </summary>
	protected Vector3 _menuOffScreenStartPosition = new Vector3(+384, +10, 0);
	protected Vector3 _menuOffScreenEndPosition = new Vector3(-384, +10, 0);
	
	/// <summary>
	/// Cleared when a video is launched and set once its coins are granted, so repeated view events
	/// for one launch pay out at most once.
	/// </summary>
	protected bool _hasVungleCoinsBeenRewardedSinceVideoLaunch;
	
	void Awake()
	{
		_currentShopMenuState = BoostShopState.None;
		_lastShopMenuState = BoostShopState.None;
		
		// Must run before the Create calls, because they place the play button, coin bar and
		// free-coins button at the off-screen positions it computes.
		InitPositions();
		
		CreatePlayButton();
		CreateCoinBar();
		CreateFreeCoinsButton();
		
		CreateShopMenus();
		CreatePopups();
	}
	
	void Start()
	{
		ActivateButtons(true);
		UpdateCoinBarDisplay();
	}
	
	/// <summary>
	/// Pushes the bottom widgets down and the coin bar up by the screen's vertical widget offset,
	/// then scales the x of the play button and coin bar; the free-coins x is left unscaled. Each
	/// off-screen position is 100 units further past its edge. For example, with offset.y = 20 and
	/// a scale of 1, the play button sits at (120, -220) on screen and at (120, -320) off screen.
	/// </summary>
	protected void InitPositions()
	{
		Vector3 widgetOffset = GameDefs.GetOffsetVectorForNGUIWidgets();
		_playBtnOnScreenPosition += new Vector3(0, -widgetOffset.y, 0);
		_coinBarOnScreenPosition += new Vector3(0, +widgetOffset.y, 0);
		_freeCoinsBtnOnScreenPosition += new Vector3(0, -widgetOffset.y, 0);
		
		_playBtnOnScreenPosition.x *= NGUICustomTools.GetGlobalScaleAdjust();
		_coinBarOnScreenPosition.x *= NGUICustomTools.GetGlobalScaleAdjust();
		
		_playBtnOffScreenPosition = _playBtnOnScreenPosition + new Vector3(0, -100, 0f);
		_coinBarOffScreenPosition = _coinBarOnScreenPosition + new Vector3(0, +100, 0f);
		_freeCoinsBtnOffScreenPosition = _freeCoinsBtnOnScreenPosition + new Vector3(0, -100, 0f);
	}

	void OnEnable()
	{
		// Ad subscriptions follow this component's enabled state, so a disabled shop gets no video
		// results.
		VungleAndroidManager.onVungleViewEvent += vungleMoviePlayedOnAndroidEvent;
		VungleManager.onVungleViewEvent += vungleMoviePlayedOnIOSEvent;
	}

	void OnDisable()
	{
		VungleAndroidManager.onVungleViewEvent -= vungleMoviePlayedOnAndroidEvent;
		VungleManager.onVungleViewEvent -= vungleMoviePlayedOnIOSEvent;
	}

	void OnDestroy()
	{
		RemoveEventHandlers();
	}
	
	/// <summary>
	/// Undoes the menu and coin-bar subscriptions made during creation. Popup button handlers are
	/// removed by the matching Hide methods instead.
	/// </summary>
	protected void RemoveEventHandlers()
	{
		_boostShopMenuScript.ItemPurchasedEvent -= BoostShopItemPurchasedHandler;
		_boostShopMenuScript.ItemUnpurchasedEvent -= BoostShopItemUnpurchasedHandler;
		_boostShopMenuScript.ItemPurchaseNotEnoughCoinsEvent -= BoostShopItemPurchaseNotEnoughCoinsHandler;

		_coinShopMenuScript.PurchasingItemEvent -= CoinShopPurchasingItemHandler;
		_coinShopMenuScript.PurchaseItemFailedEvent -= CoinShopPurchaseItemFailedHandler;
		_coinShopMenuScript.PurchaseItemSuccessEvent  -= CoinShopPurchaseItemSuccessHandler;
		_coinShopMenuScript.FreeCoinsRewardedEvent -= FreeCoinsRewardedHandler;
		_coinShopMenuScript.NoOffersAvailableEvent -= NoMoreOffersAvailableHandler;
		
		_coinBarScript.GetCurrencyButtonPressedEvent -= GetCoinsButtonPressed;
	}
	
	
	// Create UI Elements
	
	protected void CreatePlayButton()
	{
		_playBtnObj = NGUICustomTools.LoadResourceToAnchor(	
			ResourceDefs.SHARED_BUTTONS_UI + "ContinueBtnPrefab", 
			this.gameObject, 
			_playBtnOffScreenPosition
		);

		UIButtonMessage playBtnMessage = _playBtnObj.GetComponent<UIButtonMessage>();
		// UIButtonMessage calls the method by its name string on this object, so renaming
		// PlayButtonPressed would break the button without a compile error.
		playBtnMessage.target = base.gameObject;
		playBtnMessage.functionName = "PlayButtonPressed";
	}
	
	protected void CreateFreeCoinsButton()
	{
		// Left off screen by AnimateOn; only SetBoostShopState slides this button in, when the
		// boost menu is chosen.
		_freeCoinsBtnObj = NGUICustomTools.LoadResourceToAnchor(	
			ResourceDefs.SHARED_BUTTONS_UI + "FreeCoinsBtnPrefab", 
			this.gameObject, 
			_freeCoinsBtnOffScreenPosition
		);

		UIButtonMessage freeCoinsBtnMessage = _freeCoinsBtnObj.GetComponent<UIButtonMessage>();
		freeCoinsBtnMessage.target = base.gameObject;
		freeCoinsBtnMessage.functionName = "FreeCoinsButtonPressed";
	}
	
	protected void CreateCoinBar()
	{
		_coinBarObj = NGUICustomTools.LoadResourceToAnchor(
			ResourceDefs.SHARED_COMPONENTS_UI + "CoinBarPrefab", 
			this.gameObject, 
			_coinBarOffScreenPosition
		);
		
		_coinBarScript = _coinBarObj.GetComponent<CurrencyBarScript>();
		_coinBarScript.AddGetCurrencyButton(ResourceDefs.SHARED_BUTTONS_UI + "GetCoinsBtnPrefab");
		// The coin bar's extra button reports through this event instead of a named message.
		_coinBarScript.GetCurrencyButtonPressedEvent += GetCoinsButtonPressed;
	}
	
	protected void CreateShopMenus()
	{
		
		// Both menus are created inactive. AnimateOnTheCurrentShopMenuObject snaps a menu to the
		// right-hand start position before sliding it, so these spawn positions matter only until
		// the first switch.
		_boostShopMenuObj = NGUICustomTools.LoadResourceToAnchor(
			ResourceDefs.BOOST_SHOP_MENU_UI + "BoostShopMenuPrefab", 
			this.gameObject, 
			_menuOnScreenPosition
		);
	
		_coinShopMenuObj = NGUICustomTools.LoadResourceToAnchor(
			ResourceDefs.COIN_SHOP_MENU_UI + "CoinShopMenuPrefab", 
			this.gameObject, 
			_menuOffScreenStartPosition
		);

		_boostShopMenuScript = _boostShopMenuObj.GetComponent<BoostShopMenuScript>();
		_coinShopMenuScript = _coinShopMenuObj.GetComponent<CoinShopMenuScript>();

		_boostShopMenuScript.ItemPurchasedEvent += BoostShopItemPurchasedHandler;
		_boostShopMenuScript.ItemUnpurchasedEvent += BoostShopItemUnpurchasedHandler;
		_boostShopMenuScript.ItemPurchaseNotEnoughCoinsEvent += BoostShopItemPurchaseNotEnoughCoinsHandler;

		_coinShopMenuScript.PurchasingItemEvent += CoinShopPurchasingItemHandler;
		_coinShopMenuScript.PurchaseItemFailedEvent += CoinShopPurchaseItemFailedHandler;
		_coinShopMenuScript.PurchaseItemSuccessEvent  += CoinShopPurchaseItemSuccessHandler;
		_coinShopMenuScript.FreeCoinsRewardedEvent += FreeCoinsRewardedHandler;
		_coinShopMenuScript.NoOffersAvailableEvent += NoMoreOffersAvailableHandler;

		_boostShopMenuObj.SetActive(false);
		_coinShopMenuObj.SetActive(false);
	}
	
	/// <summary>
	/// Every popup shares one centred position, pulled forward on z, and stays inactive until a
	/// Show method calls its AnimateOn.
	/// </summary>
	protected void CreatePopups()
	{
		_notEnoughCoinsPopupObj = NGUICustomTools.LoadResourceToAnchor(
			ResourceDefs.POPUPS_UI + "NotEnoughCoinsPopupPrefab", 
			this.gameObject, 
			_popupOnScreenPosition
		);
		_iapWaitingPopupObj = NGUICustomTools.LoadResourceToAnchor(
			ResourceDefs.POPUPS_UI + "IAPWaitingPopupPrefab", 
			this.gameObject, 
			_popupOnScreenPosition
		);
		_purchaseFailedPopupObj = NGUICustomTools.LoadResourceToAnchor(
			ResourceDefs.POPUPS_UI + "PurchaseFailedPopupPrefab", 
			this.gameObject, 
			_popupOnScreenPosition
		);
		_purchaseSuccessPopupObj = NGUICustomTools.LoadResourceToAnchor(
			ResourceDefs.POPUPS_UI + "PurchaseSuccessPopupPrefab", 
			this.gameObject, 
			_popupOnScreenPosition
		);
		_freeCoinSuccessPopupObj = NGUICustomTools.LoadResourceToAnchor(
			ResourceDefs.POPUPS_UI + "FreeCoinSuccessPopupPrefab", 
			this.gameObject, 
			_popupOnScreenPosition
		);
		_noOffersAvailablePopupObj = NGUICustomTools.LoadResourceToAnchor(
			ResourceDefs.POPUPS_UI + "NoOffersAvailablePopupPrefab", 
			this.gameObject, 
			_popupOnScreenPosition
		);
		
		_notEnoughCoinsPopupScript = _notEnoughCoinsPopupObj.GetComponent<NotEnoughCoinsPopupScript>();
		_iapWaitingPopupScript = _iapWaitingPopupObj.GetComponent<IAPWaitingPopupScript>();
		_purchaseFailedPopupScript = _purchaseFailedPopupObj.GetComponent<PurchaseFailedPopupScript>();
		_purchaseSuccessPopupScript = _purchaseSuccessPopupObj.GetComponent<PurchaseSuccessPopupScript>();
		_freeCoinSuccessPopupScript = _freeCoinSuccessPopupObj.GetComponent<FreeCoinSuccessPopupScript>();
		_noOffersAvailablePopupScript = _noOffersAvailablePopupObj.GetComponent<NoOffersAvailablePopupScript>();
		
		_notEnoughCoinsPopupObj.SetActive(false);
		_iapWaitingPopupObj.SetActive(false);
		_purchaseFailedPopupObj.SetActive(false);
		_purchaseSuccessPopupObj.SetActive(false);
		_freeCoinSuccessPopupObj.SetActive(false);
		_noOffersAvailablePopupObj.SetActive(false);
	}
	
	public void Update()
	{
		// Escape closes only the three popups that have an OK button. The waiting popup and the
		// purchase result popups ignore it, because store results or their own timers close them.
		if(Input.GetKeyDown(KeyCode.Escape) && _currentOnScreenPopup != null)
		{
			if(_currentOnScreenPopup == _notEnoughCoinsPopupScript)
			{
				HideNotEnoughCoinsPopup();
			}
			else if(_currentOnScreenPopup == _freeCoinSuccessPopupScript)
			{
				HideFreeCoinsSuccessPopup();
			}
			else if(_currentOnScreenPopup == _noOffersAvailablePopupScript)
			{
				HideNoMoreOffersSuccessPopup();
			}
		}
	}
	
	/// <summary>
	/// Used by every popup so that nothing behind an open popup reacts to taps.
	/// </summary>
	protected void SetPaused(bool pause)
	{
		ActivateButtons(!pause);
		_boostShopMenuScript.SetMenuPaused(pause);
		_coinShopMenuScript.SetMenuPaused(pause);
	}
	
	protected void UpdateCoinBarDisplay()
	{
		_coinBarScript.SetCurrencyAmount(Managers.ApplicationManager.SavedData.PlayerCoins);
	}
	
	
	// Animations
	
	public void AnimateOn()
	{
		// Choosing the boost menu also slides in the free-coins button, while the coin bar and
		// play button arrive together over 0.3 s.
		SetBoostShopState(BoostShopState.BoostShopMenu);
		iTween.MoveTo(_coinBarObj, iTween.Hash("islocal", true, "position", _coinBarOnScreenPosition, "time", _defaultAnimationOnDuration, "delay", .0f, "easetype", "easeOutSine"));
		iTween.MoveTo(_playBtnObj, iTween.Hash("islocal", true, "position", _playBtnOnScreenPosition, "time", _defaultAnimationOnDuration, "delay", .0f, "easetype", "easeOutSine"));
	}
	
	public void AnimateOff()
	{
		AnimateOffTheCurrentShopMenuObject();
		AnimateOffFreeCoinsButton();
		
		iTween.MoveTo(_coinBarObj, iTween.Hash("islocal", true, "position", _coinBarOffScreenPosition, "time", _defaultAnimationOffDuration, "delay", .0f, "easetype", "easeInSine"));
		iTween.MoveTo(_playBtnObj, iTween.Hash("islocal", true, "position", _playBtnOffScreenPosition, "time", _defaultAnimationOffDuration, "delay", .0f, "easetype", "easeInSine"));
		
		// This tween carries no position. It calls OnAnimateOffComplete after
		// _shopMenuAnimationOffDuration, which matches the 0.25 s of the other off tweens.
		iTween.MoveTo(base.gameObject, iTween.Hash("time", _shopMenuAnimationOffDuration, "oncomplete", "OnAnimateOffComplete", "oncompletetarget", base.gameObject));
	}
	
	protected void AnimateOffTheCurrentShopMenuObject()
	{
		if(_currentShopMenuObj == null)
		{
			return;
		}
		
		// The leaving object is passed as the completion parameter because SetBoostShopState
		// reassigns _currentShopMenuObj straight after this call. The callback must deactivate the
		// menu that actually left.
		iTween.MoveTo(_currentShopMenuObj, 
			iTween.Hash(
				"islocal", true, 
				"position", _menuOffScreenEndPosition, 
				"time", _shopMenuAnimationOffDuration, 
				"delay", .0f,
				"easetype", "easeOutSine",
				"oncomplete", "CurrentShopMenuAnimateOffComplete",
				"oncompletetarget", base.gameObject,
				"oncompleteparams", _currentShopMenuObj
			)
		);
	}

	protected void AnimateOnTheCurrentShopMenuObject(float delay)
	{
		if(_currentShopMenuObj == null)
		{
			return;
		}
		
		// Cancels any slide still running on this menu, such as an off-slide when switching back
		// quickly, so that its completion can't deactivate the menu after it has returned.
		iTween.Stop(_currentShopMenuObj);
		_currentShopMenuObj.transform.localPosition = _menuOffScreenStartPosition;
		iTween.MoveTo(
			_currentShopMenuObj, 
			iTween.Hash(
				"islocal", true, 
				"position", _menuOnScreenPosition, 
				"time", _shopMenuAnimationOnDuration, 
				"delay", delay, 
				"easetype", "easeOutSine", 
				"oncomplete", "CurrentShopMenuAnimateOnComplete",
				"oncompletetarget", base.gameObject
			)
		);
		
		_isAnimatingToNewState = true;
	}
	
	protected void AnimateOnFreeCoinsButton()
	{
		iTween.MoveTo(_freeCoinsBtnObj, iTween.Hash("islocal", true, "position", _freeCoinsBtnOnScreenPosition, "time", _defaultAnimationOnDuration, "easetype", _ANIM_ON_EASE_TYPE));
		// The collider follows the slide, so the button can't be tapped while it is off screen.
		_freeCoinsBtnObj.collider.enabled = true;
	}
	
	protected void AnimateOffFreeCoinsButton()
	{
		iTween.MoveTo(_freeCoinsBtnObj, iTween.Hash("islocal", true, "position", _freeCoinsBtnOffScreenPosition, "time", _defaultAnimationOffDuration, "easetype", _ANIM_OFF_EASE_TYPE));
		_freeCoinsBtnObj.collider.enabled = false;
	}
	
	protected void ShowNotEnoughCoinsPopup()
	{
		SetPaused(true);
		// The popup's button handlers are attached only while it is shown and removed in
		// HideNotEnoughCoinsPopup, so repeated shows don't stack duplicate calls.
		_notEnoughCoinsPopupScript.OkBtnPressedEventHandler += NotEnoughCoinsPopupOkBtnPressed;
		_notEnoughCoinsPopupScript.GetMoreBtnPressedEventHandler += NotEnoughCoinsPopupGetMoreBtnPressed;
		_notEnoughCoinsPopupScript.AnimateOn();
		ELLERAFlurry.LogEvent(AppDefs.ANALYTICS_EVENT_NOT_ENOUGH_COINS_BOOST_STORE_DISPLAYED);
		_currentOnScreenPopup = _notEnoughCoinsPopupScript;
	}
	
	protected void HideNotEnoughCoinsPopup()
	{
		SetPaused(false);
		_notEnoughCoinsPopupScript.OkBtnPressedEventHandler -= NotEnoughCoinsPopupOkBtnPressed;
		_notEnoughCoinsPopupScript.GetMoreBtnPressedEventHandler -= NotEnoughCoinsPopupGetMoreBtnPressed;
		_notEnoughCoinsPopupScript.AnimateOff();
		_currentOnScreenPopup = null;
	}
	
	/// <summary>
	/// Has no buttons and stays up until a purchase success or failure handler hides it.
	/// </summary>
	protected void ShowIAPWaitingPopup()
	{
		SetPaused(true);
		_iapWaitingPopupScript.AnimateOn();
		_currentOnScreenPopup = _iapWaitingPopupScript;
	}
	
	protected void HideIAPWaitingPopup()
	{
		SetPaused(false);
		_iapWaitingPopupScript.AnimateOff();
		_currentOnScreenPopup = null;
	}
	
	protected void ShowPurchaseFailedPopup()
	{
		SetPaused(true);
		_purchaseFailedPopupScript.AnimateOn();
		// The failure popup closes itself after its popupDuration through the coroutine, so it
		// needs no button handler.
		StartCoroutine(HidePurchaseFailedPopupCoroutine());
		_currentOnScreenPopup = _purchaseFailedPopupScript;
	}
	
	protected IEnumerator HidePurchaseFailedPopupCoroutine()
	{	
		yield return new WaitForSeconds(_purchaseFailedPopupScript.popupDuration);
		SetPaused(false);
		_purchaseFailedPopupScript.AnimateOff();
		_currentOnScreenPopup = null;
	}
	
	protected void ShowPurchaseSuccessPopup()
	{
		SetPaused(true);
		_purchaseSuccessPopupScript.AnimateOn();
		StartCoroutine(HidePurchaseSuccessPopupCoroutine());
		_currentOnScreenPopup = _purchaseSuccessPopupScript;
	}
	
	protected IEnumerator HidePurchaseSuccessPopupCoroutine()
	{	
		yield return new WaitForSeconds(_purchaseSuccessPopupScript.popupDuration);
		SetPaused(false);
		_purchaseSuccessPopupScript.AnimateOff();
		_currentOnScreenPopup = null;
	}
	
	protected void ShowFreeCoinsSuccessPopup(int coinCount)
	{
		SetPaused(true);
		_freeCoinSuccessPopupScript.OkBtnPressedEventHandler += FreeCoinPopupOkBtnPressed;
		// Shows the granted amount before the popup appears.
		_freeCoinSuccessPopupScript.SetCoinBarValue(coinCount);
		_freeCoinSuccessPopupScript.AnimateOn();
		_currentOnScreenPopup = _freeCoinSuccessPopupScript;
	}
	
	protected void HideFreeCoinsSuccessPopup()
	{
		SetPaused(false);
		_freeCoinSuccessPopupScript.OkBtnPressedEventHandler -= FreeCoinPopupOkBtnPressed;
		_freeCoinSuccessPopupScript.AnimateOff();
		_currentOnScreenPopup = null;
	}
	
	protected void ShowNoMoreOffersSuccessPopup()
	{
		SetPaused(true);
		_noOffersAvailablePopupScript.OkBtnPressedEventHandler += NoMoreOffersPopupOkBtnPressed;
		_noOffersAvailablePopupScript.AnimateOn();
		_currentOnScreenPopup = _noOffersAvailablePopupScript;
	}
	
	protected void HideNoMoreOffersSuccessPopup()
	{
		SetPaused(false);
		_noOffersAvailablePopupScript.OkBtnPressedEventHandler -= NoMoreOffersPopupOkBtnPressed;
		_noOffersAvailablePopupScript.AnimateOff();
		_currentOnScreenPopup = null;
	}
	
	
	// Change Shop Menu State
	
	public void SetBoostShopState(BoostShopState state)
	{
		float delay = .0f;
		if(_currentShopMenuState != BoostShopState.None)
		{
			AnimateOffTheCurrentShopMenuObject();
			delay = _shopMenuAnimationOnDelay;
		}
		
		switch (state) 
		{
			case BoostShopState.BoostShopMenu:
				_currentShopMenuObj = _boostShopMenuObj;
				AnimateOnFreeCoinsButton();
				break;
			case BoostShopState.CoinMenu:
				_currentShopMenuObj = _coinShopMenuObj;
				AnimateOffFreeCoinsButton();
				break;
		}
		
		// Menus are inactive after creation and after each off-slide, so the chosen menu must be
		// activated before it can move or be seen.
		_currentShopMenuObj.SetActive(true);
		_lastShopMenuState = _currentShopMenuState;
		_currentShopMenuState = state;
		AnimateOnTheCurrentShopMenuObject(delay);
	}
	
	
	// Animation Callbacks 
	
	protected void OnAnimateOffComplete()
	{
		if(AnimateOffCompleteEvent != null)
		{
			AnimateOffCompleteEvent();
		}
	}
	
	protected void CurrentShopMenuAnimateOnComplete()
	{
		if(_isAnimatingToNewState)
		{
			_isAnimatingToNewState = false;
		}
	}
	
	/// <summary>
	/// Receives the object that left, which may no longer be the current menu.
	/// </summary>
	protected void CurrentShopMenuAnimateOffComplete(GameObject obj)
	{
		obj.SetActive(false);
	}
	
	public void ActivateButtons(bool activate)
	{
		// Leaving the free-coins collider on or off here overrides the state set by its slide
		// helpers.
		_playBtnObj.collider.enabled = activate;
		_coinBarScript.ActivateButtons(activate);
		_freeCoinsBtnObj.collider.enabled = activate;
	}
	

	// Event Handlers
	
	protected void GetCoinsButtonPressed()
	{
		if(_isAnimatingToNewState)
		{
			return;
		}
		
		if(_currentShopMenuState == BoostShopState.CoinMenu)
		{
			SetBoostShopState(_lastShopMenuState);
		}
		else if(_currentShopMenuState == BoostShopState.BoostShopMenu)
		{
			ELLERAFlurry.LogEvent(AppDefs.ANALYTICS_EVENT_COIN_BTN_BOOST_STORE_PRESSED);
			SetBoostShopState(BoostShopState.CoinMenu);
		}
	}
	
	/// <summary>
	/// Unlike the get-coins button, this does not check _isAnimatingToNewState.
	/// </summary>
	protected void PlayButtonPressed()
	{
		if(_currentShopMenuState == BoostShopState.CoinMenu)
		{
			SetBoostShopState(_lastShopMenuState);
			return;
		}
		
		if(NavigatePlayEvent != null)
		{
			NavigatePlayEvent();
		}
	}
	
	protected void FreeCoinsButtonPressed()
	{
		if (ELLERAVungle.IsAdAvailable())
		{
			// Cleared before launch so that this video can grant coins exactly once.
			_hasVungleCoinsBeenRewardedSinceVideoLaunch = false;
			ELLERAVungle.PlayInsentivisedAd(null, false);
			ELLERAFlurry.LogEvent(AppDefs.ANALYTICS_EVENT_BOOSTSHOP_VIDEO_AD_PRESSED_AVAIL);
		}
		else
		{
			// Reuses the no-offers handler, which ignores its count, so 0 is passed only to fit
			// the signature.
			NoMoreOffersAvailableHandler(0);
			ELLERAFlurry.LogEvent(AppDefs.ANALYTICS_EVENT_BOOSTSHOP_VIDEO_AD_PRESSED_NOT_AVAIL);
		}
	}
	
	protected void BoostShopItemPurchasedHandler()
	{
		UpdateCoinBarDisplay();
	}
	
	protected void BoostShopItemUnpurchasedHandler()
	{
		UpdateCoinBarDisplay();
	}
	
	protected void BoostShopItemPurchaseNotEnoughCoinsHandler()
	{
		ShowNotEnoughCoinsPopup();
	}
	
	protected void CoinShopPurchasingItemHandler()
	{
		ShowIAPWaitingPopup();
	}
	
	protected void CoinShopPurchaseItemFailedHandler()
	{
		// The waiting popup is hidden before the result popup is shown. The coin bar is then
		// refreshed from the saved coin total the store result may have changed.
		HideIAPWaitingPopup();
		ShowPurchaseFailedPopup();
		_coinBarScript.SetCurrencyAmount(Managers.ApplicationManager.SavedData.PlayerCoins);
	}
	
	protected void CoinShopPurchaseItemSuccessHandler()
	{
		HideIAPWaitingPopup();
		ShowPurchaseSuccessPopup();
		_coinBarScript.SetCurrencyAmount(Managers.ApplicationManager.SavedData.PlayerCoins);
	}
	
	protected void FreeCoinsRewardedHandler(int coinCount)
	{
		_coinBarScript.SetCurrencyAmount(Managers.ApplicationManager.SavedData.PlayerCoins);
		// Mathf.Abs makes the popup show a positive count even if a negative amount is passed.
		ShowFreeCoinsSuccessPopup(Mathf.Abs(coinCount));
	}
	
	protected void NoMoreOffersPopupOkBtnPressed()
	{
		HideNoMoreOffersSuccessPopup();
	}
	
	protected void NotEnoughCoinsPopupOkBtnPressed()
	{
		HideNotEnoughCoinsPopup();
	}
	
	protected void NotEnoughCoinsPopupGetMoreBtnPressed()
	{
		HideNotEnoughCoinsPopup();
		SetBoostShopState(BoostShopState.CoinMenu);
	}
	
	protected void FreeCoinPopupOkBtnPressed()
	{
		HideFreeCoinsSuccessPopup();
	}
	
	/// <summary>
	/// The count is unused; the parameter exists to match the coin menu's NoOffersAvailableEvent.
	/// </summary>
	protected void NoMoreOffersAvailableHandler(int coinCount)
	{
		ShowNoMoreOffersSuccessPopup();
	}
	
	
	// Vungle Callbacks
	
	private void vungleMoviePlayedOnIOSEvent(Dictionary<string, object> data)
	{
		// Both values go through Convert.ToInt32 before the float comparison, so fractional
		// seconds are rounded. For example, a viewed time of 29.6 against a length of 30.2 becomes
		// 30 against 30, which counts as a full view.
		float length = System.Convert.ToInt32(data["videoLength"]);
		float watched = System.Convert.ToInt32(data["videoViewed"]);
		vungleMoviePlayedEvent(watched, length);
	}
	
	private void vungleMoviePlayedOnAndroidEvent(double watched, double length)
	{
		// Android reports doubles directly, so no rounding happens on this path.
		vungleMoviePlayedEvent((float)watched, (float)length);
	}

	private void vungleMoviePlayedEvent(float watched, float length)
	{
		// Grants nothing if this launch already paid out or if the coin menu is showing.
		if(_hasVungleCoinsBeenRewardedSinceVideoLaunch || _currentShopMenuState == BoostShopState.CoinMenu)
		{
			return;
		}
		// Only a full view pays, where the watched time reaches the video length.
		if(watched < length)
		{
			return;
		}
		
		int amount = ShopDefs.kVideoAddValue;
		// Coins are added to saved data before FreeCoinsRewardedHandler reads that total for the
		// coin bar.
		PlayerDefs.IncrementPlayerCoins(amount);
		ELLERAFlurry.LogEvent(AppDefs.ANALYTICS_EVENT_SHOP_VIDEO_AD_COINS_AWARDED);
		FreeCoinsRewardedHandler(amount);
		
		// The flag is set last, after the coins and popup, so the next view event for this launch
		// returns early.
		_hasVungleCoinsBeenRewardedSinceVideoLaunch = true;
	}
}
