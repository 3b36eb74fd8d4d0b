/*
 * Runs a shop screen built under its own object: a back button, a coin bar, a buck bar, three
 * sub-menus (bottle caps, coins, bucks) and seven popups, all loaded in Awake. One sub-menu is
 * shown at a time. SetShopMenuState slides the old one out to the left and the new one in from the
 * right, and remembers which menu to return to. Each popup pauses the sub-menus and disables the
 * screen's buttons while it is up, and Escape closes some popups or acts as the back button. The
 * owner is told through NavigateBackEvent when back is pressed at the top, and through
 * AnimateOffCompleteEvent once AnimateOff finishes.
 */
using UnityEngine;
using System.Collections;

public class ShopMenuScript : MonoBehaviour
{
	public delegate void AnimationCompleteHandler();
	public delegate void NavigationEventHandler();
	
	public enum ShopMenuState
	{
		None = 0,
		BottleCapMenu,
		CoinMenu,
		BuckMenu
	}

	/// <summary>
	/// Durations and the delay are in seconds and are passed to iTween.
	/// </summary>
	static protected float _defaultAnimationOnDuration = 0.3f;
	static protected float _defaultAnimationOffDuration = 0.25f;
	static protected float _shopMenuAnimationOnDuration = 0.3f;
	static protected float _shopMenuAnimationOffDuration = 0.25f;
	static protected float _shopMenuAnimationOnDelay = 0.25f;
	
	/// <summary>
	/// Raised once the timer tween started by AnimateOff completes.
	/// </summary>
	public AnimationCompleteHandler AnimateOffCompleteEvent;
	/// <summary>
	/// Raised when back is pressed with nothing left to unhighlight or return from in this screen.
	/// </summary>
	public NavigationEventHandler NavigateBackEvent;
	
	protected ShopMenuState _currentShopMenuState;
	/// <summary>
	/// The menu to return to from the coin or buck menu. It never holds CoinMenu or BuckMenu,
	/// because SetShopMenuState only records other states.
	/// </summary>
	protected ShopMenuState _lastShopMenuState;

	protected GameObject _bottleCapShopMenuObj;
	protected GameObject _coinShopMenuObj;
	protected GameObject _buckShopMenuObj;
	protected GameObject _confirmPurchasePopupObj;
	protected GameObject _notEnoughCoinsPopupObj;
	protected GameObject _iapWaitingPopupObj;
	protected GameObject _purchaseFailedPopupObj;
	protected GameObject _purchaseSuccessPopupObj;
	protected GameObject _freeCoinSuccessPopupObj;
	protected GameObject _noOffersAvailablePopupObj;
	protected GameObject _currentShopMenuObj;
	protected GameObject _backBtnObj;
	protected GameObject _coinBarObj;
	protected GameObject _buckBarObj;
	
	protected BottleCapShopMenuScript _bottleCapShopMenuScript;
	protected CoinShopMenuScript _coinShopMenuScript;
	protected BuckShopMenuScript _buckShopMenuScript;
	protected CurrencyBarScript _coinBarScript;
	protected CurrencyBarScript _buckBarScript;
	protected ConfirmPurchasePopupScript _confirmPurchasePopupScript;
	protected NotEnoughCoinsPopupScript _notEnoughCoinsPopupScript;
	protected IAPWaitingPopupScript _iapWaitingPopupScript;
	protected PurchaseFailedPopupScript _purchaseFailedPopupScript;
	protected PurchaseSuccessPopupScript _purchaseSuccessPopupScript;
	protected FreeCoinSuccessPopupScript _freeCoinSuccessPopupScript;
	protected NoOffersAvailablePopupScript _noOffersAvailablePopupScript;
	/// <summary>
	/// The popup now shown, or null. Update reads it to decide what Escape closes.
	/// </summary>
	protected PopupBaseScript _currentOnScreenPopup;
	
	protected Vector3 _backBtnOffScreenPosition;
	protected Vector3 _coinBarOffScreenPosition;
	protected Vector3 _buckBarOffScreenPosition;
	/// <summary>
	/// True from the start of a sub-menu slide-in until that slide completes; the navigation
	/// buttons do nothing meanwhile.
	/// </summary>
	protected bool _isAnimatingToNewState;
	protected bool _areButtonsActive;
	/// <summary>
	/// These are base values. InitPositions shifts and scales the back button and bar positions
	/// before anything is placed.
	/// </summary>
	protected Vector3 _menuOnScreenPosition = new Vector3(0, +10, 0);
	protected Vector3 _backBtnOnScreenPosition = new Vector3(-120, -200, 0);
	protected Vector3 _coinBarOnScreenPosition = new Vector3(90, 210, 0);
	protected Vector3 _buckBarOnScreenPosition = new Vector3(-90, 210, 0);
	protected Vector3 _popupOnScreenPosition = new Vector3(0, 0, -300);
	/// <summary>
	/// Sub-menus enter from the right (x +384) and leave to the left (x -384), keeping y at 10.
	/// </summary>
	protected Vector3 _menuOffScreenStartPosition = new Vector3(+384, +10, 0);
	protected Vector3 _menuOffScreenEndPosition = new Vector3(-384, +10, 0);
	
	void Awake()
	{
		_currentShopMenuState = ShopMenuState.None;
		_lastShopMenuState = ShopMenuState.None;
		
		// Positions must be set before anything is created, since the button and bars are loaded
		// at their off-screen positions.
		InitPositions();
		
		CreateBackButton();
		CreateCurrencyBars();
		
		CreateShopMenus();
		CreatePopups();
	}
	
	void Start()
	{
		// Buttons are enabled only in Start, after Awake has created everything they touch.
		ActivateButtons(true);
		UpdateCurrencyBarsDisplay();
	}
	
	protected void InitPositions()
	{
		// The back button moves down by the offset, the bars move up, and x is scaled. For
		// example, an offset y of 20 and a scale of 1.5 put the coin bar at (135, 230).
		Vector3 widgetOffset = GameDefs.GetOffsetVectorForNGUIWidgets();
		_backBtnOnScreenPosition += new Vector3(0, -widgetOffset.y, 0);
		_coinBarOnScreenPosition += new Vector3(0, +widgetOffset.y, 0);
		_buckBarOnScreenPosition += new Vector3(0, +widgetOffset.y, 0);
		
		_backBtnOnScreenPosition.x *= NGUICustomTools.GetGlobalScaleAdjust();
		_coinBarOnScreenPosition.x *= NGUICustomTools.GetGlobalScaleAdjust();
		_buckBarOnScreenPosition.x *= NGUICustomTools.GetGlobalScaleAdjust();
		
		// Off-screen points come from the already adjusted on-screen ones, so each sits 100 units
		// past it. The coin bar above would rest at (135, 330).
		_backBtnOffScreenPosition = _backBtnOnScreenPosition + new Vector3(0, -100, 0f);
		_coinBarOffScreenPosition = _coinBarOnScreenPosition + new Vector3(0, +100, 0f);
		_buckBarOffScreenPosition = _buckBarOnScreenPosition + new Vector3(0, +100, 0f);
	}

	void OnDestroy()
	{
		RemoveEventHandlers();
	}
	
	/// <summary>
	/// Popup handlers are not removed here; each Hide method removes its own.
	/// </summary>
	protected void RemoveEventHandlers()
	{
		_bottleCapShopMenuScript.GetItemEventHandler -= BottleCapShopGetItemHandler;
		_bottleCapShopMenuScript.EquipItemEventHandler -= BottleCapShopEquipItemHandler;

		_coinShopMenuScript.PurchasingItemEvent -= ShopPurchasingItemHandler;
		_coinShopMenuScript.PurchaseItemFailedEvent -= ShopPurchaseItemFailedHandler;
		_coinShopMenuScript.PurchaseItemSuccessEvent -= ShopPurchaseItemSuccessHandler;
		_coinShopMenuScript.FreeCoinsRewardedEvent -= FreeCoinsRewardedHandler;
		_coinShopMenuScript.NoOffersAvailableEvent -= NoMoreOffersAvailableHandler;

		_buckShopMenuScript.PurchasingItemEvent -= ShopPurchasingItemHandler;
		_buckShopMenuScript.PurchaseItemFailedEvent -= ShopPurchaseItemFailedHandler;
		_buckShopMenuScript.PurchaseItemSuccessEvent -= ShopPurchaseItemSuccessHandler;
		
		_coinBarScript.GetCurrencyButtonPressedEvent -= GetCoinsButtonPressed;
		_buckBarScript.GetCurrencyButtonPressedEvent -= GetBucksButtonPressed;
	}
	
	
	// Create UI Elements
	
	protected void CreateBackButton()
	{
		_backBtnObj = NGUICustomTools.LoadResourceToAnchor(	
			ResourceDefs.SHARED_BUTTONS_UI + "BackBtnPrefab", 
			this.gameObject, 
			_backBtnOffScreenPosition
		);

		// The button calls this object's method by its name string, so renaming BackButtonPressed
		// breaks the back button without a compile error.
		UIButtonMessage backBtnMessage = _backBtnObj.GetComponent<UIButtonMessage>();
		backBtnMessage.target = base.gameObject;
		backBtnMessage.functionName = "BackButtonPressed";
	}
	
	protected void CreateCurrencyBars()
	{
		_coinBarObj = NGUICustomTools.LoadResourceToAnchor(
			ResourceDefs.SHARED_COMPONENTS_UI + "CoinBarPrefab", 
			this.gameObject, 
			_coinBarOffScreenPosition
		);
		_buckBarObj = NGUICustomTools.LoadResourceToAnchor(
			ResourceDefs.SHARED_COMPONENTS_UI + "BuckBarPrefab", 
			this.gameObject, 
			_buckBarOffScreenPosition
		);
		
		_coinBarScript = _coinBarObj.GetComponent<CurrencyBarScript>();
		_coinBarScript.AddGetCurrencyButton(ResourceDefs.SHARED_BUTTONS_UI + "GetCoinsBtnPrefab");
		_coinBarScript.GetCurrencyButtonPressedEvent += GetCoinsButtonPressed;
		
		_buckBarScript = _buckBarObj.GetComponent<CurrencyBarScript>();
		_buckBarScript.AddGetCurrencyButton(ResourceDefs.SHARED_BUTTONS_UI + "GetBucksBtnPrefab");
		_buckBarScript.GetCurrencyButtonPressedEvent += GetBucksButtonPressed;
	}
	
	protected void CreateShopMenus()
	{
		// All sub-menus wait at the right-hand start point and stay inactive until
		// SetShopMenuState picks one.
		_bottleCapShopMenuObj = NGUICustomTools.LoadResourceToAnchor(
			ResourceDefs.BOTTLE_CAP_SHOP_MENU_UI + "BottleCapShopMenuPrefab", 
			this.gameObject, 
			_menuOffScreenStartPosition
		);
	
		_coinShopMenuObj = NGUICustomTools.LoadResourceToAnchor(
			ResourceDefs.COIN_SHOP_MENU_UI + "CoinShopMenuPrefab", 
			this.gameObject, 
			_menuOffScreenStartPosition
		);
	
		_buckShopMenuObj = NGUICustomTools.LoadResourceToAnchor(
			ResourceDefs.BUCK_SHOP_MENU_UI + "BuckShopMenuPrefab", 
			this.gameObject, 
			_menuOffScreenStartPosition
		);

		_bottleCapShopMenuScript = _bottleCapShopMenuObj.GetComponent<BottleCapShopMenuScript>();
		_coinShopMenuScript = _coinShopMenuObj.GetComponent<CoinShopMenuScript>();
		_buckShopMenuScript = _buckShopMenuObj.GetComponent<BuckShopMenuScript>();

		_bottleCapShopMenuScript.GetItemEventHandler += BottleCapShopGetItemHandler;
		_bottleCapShopMenuScript.EquipItemEventHandler += BottleCapShopEquipItemHandler;

		// The coin and buck menus share the same purchase handlers, so both drive the same
		// waiting, failed and success popups.
		_coinShopMenuScript.PurchasingItemEvent += ShopPurchasingItemHandler;
		_coinShopMenuScript.PurchaseItemFailedEvent += ShopPurchaseItemFailedHandler;
		_coinShopMenuScript.PurchaseItemSuccessEvent += ShopPurchaseItemSuccessHandler;
		_coinShopMenuScript.FreeCoinsRewardedEvent += FreeCoinsRewardedHandler;
		_coinShopMenuScript.NoOffersAvailableEvent += NoMoreOffersAvailableHandler;

		_buckShopMenuScript.PurchasingItemEvent += ShopPurchasingItemHandler;
		_buckShopMenuScript.PurchaseItemFailedEvent += ShopPurchaseItemFailedHandler;
		_buckShopMenuScript.PurchaseItemSuccessEvent += ShopPurchaseItemSuccessHandler;

		_bottleCapShopMenuObj.SetActive(false);
		_coinShopMenuObj.SetActive(false);
		_buckShopMenuObj.SetActive(false);
	}
	
	protected void CreatePopups()
	{
		// Popups are placed at z -300, in front of the menus, and kept inactive until shown.
		_confirmPurchasePopupObj = NGUICustomTools.LoadResourceToAnchor(
			ResourceDefs.POPUPS_UI + "ConfirmPurchasePopupPrefab", 
			this.gameObject, 
			_popupOnScreenPosition
		);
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
		
		_confirmPurchasePopupScript = _confirmPurchasePopupObj.GetComponent<ConfirmPurchasePopupScript>();
		_notEnoughCoinsPopupScript = _notEnoughCoinsPopupObj.GetComponent<NotEnoughCoinsPopupScript>();
		_iapWaitingPopupScript = _iapWaitingPopupObj.GetComponent<IAPWaitingPopupScript>();
		_purchaseFailedPopupScript = _purchaseFailedPopupObj.GetComponent<PurchaseFailedPopupScript>();
		_purchaseSuccessPopupScript = _purchaseSuccessPopupObj.GetComponent<PurchaseSuccessPopupScript>();
		_freeCoinSuccessPopupScript = _freeCoinSuccessPopupObj.GetComponent<FreeCoinSuccessPopupScript>();
		_noOffersAvailablePopupScript = _noOffersAvailablePopupObj.GetComponent<NoOffersAvailablePopupScript>();
		
		_confirmPurchasePopupObj.SetActive(false);
		_notEnoughCoinsPopupObj.SetActive(false);
		_iapWaitingPopupObj.SetActive(false);
		_purchaseFailedPopupObj.SetActive(false);
		_purchaseSuccessPopupObj.SetActive(false);
		_freeCoinSuccessPopupObj.SetActive(false);
		_noOffersAvailablePopupObj.SetActive(false);
	}
	
	public void Update()
	{
		// Only an Escape press this frame does anything here.
		if(Input.GetKeyDown(KeyCode.Escape) == false)
		{
			return;
		}
		
		// With no popup up, Escape acts as back, but only while the buttons are enabled. The
		// waiting, failed and success popups have no branch, so Escape is ignored while they are
		// up.
		if(_currentOnScreenPopup == null)
		{
			if(_areButtonsActive)
			{
				BackButtonPressed();
			}
		}
		else if(_currentOnScreenPopup == _confirmPurchasePopupScript)
		{
			HideConfirmPurchasePopup();
		}
		else if(_currentOnScreenPopup == _notEnoughCoinsPopupScript)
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
	
	protected void SetPaused(bool pause)
	{
		// Pausing also disables this screen's own buttons, and unpausing enables them again.
		ActivateButtons(!pause);
		_bottleCapShopMenuScript.SetMenuPaused(pause);
		_coinShopMenuScript.SetMenuPaused(pause);
		_buckShopMenuScript.SetMenuPaused(pause);
	}
	
	protected void UpdateCurrencyBarsDisplay()
	{
		_coinBarScript.SetCurrencyAmount(Managers.ApplicationManager.SavedData.PlayerCoins);
		_buckBarScript.SetCurrencyAmount(Managers.ApplicationManager.SavedData.PlayerBucks);
	}
	
	
	// Animations
	
	public void AnimateOn()
	{
		// Only the bars and the back button slide in; the sub-menu comes in through
		// SetShopMenuState.
		iTween.MoveTo(_coinBarObj, iTween.Hash("islocal", true, "position", _coinBarOnScreenPosition, "time", _defaultAnimationOnDuration, "delay", .0f, "easetype", "easeOutSine"));
		iTween.MoveTo(_buckBarObj, iTween.Hash("islocal", true, "position", _buckBarOnScreenPosition, "time", _defaultAnimationOnDuration, "delay", .0f, "easetype", "easeOutSine"));
		iTween.MoveTo(_backBtnObj, iTween.Hash("islocal", true, "position", _backBtnOnScreenPosition, "time", _defaultAnimationOnDuration, "delay", .0f, "easetype", "easeOutSine"));
	}
	
	public void AnimateOff()
	{
		AnimateOffTheCurrentShopMenuObject();
		
		iTween.MoveTo(_coinBarObj, iTween.Hash("islocal", true, "position", _coinBarOffScreenPosition, "time", _defaultAnimationOffDuration, "delay", .0f, "easetype", "easeInSine"));
		iTween.MoveTo(_buckBarObj, iTween.Hash("islocal", true, "position", _buckBarOffScreenPosition, "time", _defaultAnimationOffDuration, "delay", .0f, "easetype", "easeInSine"));
		iTween.MoveTo(_backBtnObj, iTween.Hash("islocal", true, "position", _backBtnOffScreenPosition, "time", _defaultAnimationOffDuration, "delay", .0f, "easetype", "easeInSine"));
		
		// This tween is given only a time. It is used for its completion call to
		// OnAnimateOffComplete after the off duration.
		iTween.MoveTo(base.gameObject, iTween.Hash("time", _shopMenuAnimationOffDuration, "oncomplete", "OnAnimateOffComplete", "oncompletetarget", base.gameObject));
	}
	
	protected void AnimateOffTheCurrentShopMenuObject()
	{
		if(_currentShopMenuObj == null)
		{
			return;
		}
		
		// The leaving object is passed as the callback parameter. This way the right menu is
		// deactivated even after _currentShopMenuObj has moved on to the next one.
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
		
		// Stopping any tween still moving this object, such as its own slide-out, keeps that tween
		// from moving it elsewhere. The jump to the start point makes every entry come from the
		// right.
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
		
		// Cleared in CurrentShopMenuAnimateOnComplete; until then, back and the currency buttons
		// are ignored.
		_isAnimatingToNewState = true;
	}
	
	protected void ShowConfirmPurchasePopup(ShopDefs.eShopItemType type)
	{
		SetPaused(true);
		// Handlers are added on each show and removed on each hide, so each press reaches this
		// screen once.
		_confirmPurchasePopupScript.BuyBtnPressedEventHandler += ConfirmPurchasePopupBuyBtnPressed;
		_confirmPurchasePopupScript.CancelBtnPressedEventHandler += ConfirmPurchasePopupCancelBtnPressed;
		// Bottle caps bought here are always priced in coins.
		_confirmPurchasePopupScript.SetPopupData(type, PlayerDefs.eCurrencyType.COINS);
		_confirmPurchasePopupScript.AnimateOn();
		_currentOnScreenPopup = _confirmPurchasePopupScript;
	}
	
	protected void HideConfirmPurchasePopup()
	{
		SetPaused(false);
		_confirmPurchasePopupScript.BuyBtnPressedEventHandler -= ConfirmPurchasePopupBuyBtnPressed;
		_confirmPurchasePopupScript.CancelBtnPressedEventHandler -= ConfirmPurchasePopupCancelBtnPressed;
		_confirmPurchasePopupScript.AnimateOff();
		_currentOnScreenPopup = null;
	}
	
	protected void ShowNotEnoughCoinsPopup()
	{
		SetPaused(true);
		_notEnoughCoinsPopupScript.OkBtnPressedEventHandler += NotEnoughCoinsPopupOkBtnPressed;
		_notEnoughCoinsPopupScript.GetMoreBtnPressedEventHandler += NotEnoughCoinsPopupGetMoreBtnPressed;
		_notEnoughCoinsPopupScript.AnimateOn();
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
		// The failed and success popups close themselves after their popupDuration instead of
		// waiting for a button.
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
		// The popup shows only the count rewarded; the coin bar has already been set to the saved
		// total.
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
	
	public void SetShopMenuState(ShopMenuState state)
	{
		// The first menu shown slides in at once. On a switch, the new menu waits until the old
		// one has started leaving; for example, a bottle cap to coin switch starts the coin menu
		// 0.25 s later.
		float delay = .0f;
		if(_currentShopMenuState != ShopMenuState.None)
		{
			AnimateOffTheCurrentShopMenuObject();
			delay = _shopMenuAnimationOnDelay;
		}
		
		switch (state) 
		{
			case ShopMenuState.BottleCapMenu:
				_currentShopMenuObj = _bottleCapShopMenuObj;
				break;
			case ShopMenuState.CoinMenu:
				_currentShopMenuObj = _coinShopMenuObj;
				break;
			case ShopMenuState.BuckMenu:
				_currentShopMenuObj = _buckShopMenuObj;
				break;
		}
		
		// The coin and buck menus go back to the menu they were opened from, not to each other
		if(_currentShopMenuState != ShopMenuState.CoinMenu && _currentShopMenuState != ShopMenuState.BuckMenu)
		{
			// For example, bottle caps, then coins, then bucks keeps BottleCapMenu here, so back
			// from the buck menu returns to bottle caps.
			_lastShopMenuState = _currentShopMenuState;
		}
		
		// The object is activated before the slide so it is visible while it moves in.
		_currentShopMenuObj.SetActive(true);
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
	
	protected void CurrentShopMenuAnimateOffComplete(GameObject obj)
	{
		// The menu is deactivated only once it is fully off screen.
		obj.SetActive(false);
	}
	
	public void ActivateButtons(bool activate)
	{
		_areButtonsActive = activate;
		// Disabling the collider makes the back button ignore taps.
		_backBtnObj.collider.enabled = activate;
		_coinBarScript.ActivateButtons(activate);
		_buckBarScript.ActivateButtons(activate);
	}
	

	// Event Handlers
	
	protected void BackButtonPressed()
	{
		if(_isAnimatingToNewState)
		{
			return;
		}
		
		// Back undoes the smallest step first. A highlighted bottle cap is unhighlighted; a coin
		// or buck menu returns to the remembered menu; only otherwise is the owner told.
		if(_currentShopMenuState == ShopMenuState.BottleCapMenu && _bottleCapShopMenuScript.isItemHighlighted)
		{
			_bottleCapShopMenuScript.UnhighlightCurrentItem();
		}
		else if(_currentShopMenuState == ShopMenuState.CoinMenu || _currentShopMenuState == ShopMenuState.BuckMenu)
		{
			SetShopMenuState(_lastShopMenuState);
		}
		else if(NavigateBackEvent != null)
		{
			NavigateBackEvent();
		}
	}
	
	protected void GetCoinsButtonPressed()
	{
		if(_isAnimatingToNewState)
		{
			return;
		}
		
		// The button toggles: pressed while the coin menu is shown, it returns to the remembered
		// menu.
		if(_currentShopMenuState == ShopMenuState.CoinMenu)
		{
			SetShopMenuState(_lastShopMenuState);
		}
		else
		{
			SetShopMenuState(ShopMenuState.CoinMenu);
		}
	}
	
	protected void GetBucksButtonPressed()
	{
		if(_isAnimatingToNewState)
		{
			return;
		}
		
		if(_currentShopMenuState == ShopMenuState.BuckMenu)
		{
			SetShopMenuState(_lastShopMenuState);
		}
		else
		{
			SetShopMenuState(ShopMenuState.BuckMenu);
		}
	}
	
	protected void BottleCapShopGetItemHandler(ShopDefs.eShopItemType type)
	{
		ShopDefs.ePurchaseResult result = ShopDefs.CheckIfItemCanBePurchased(type, PlayerDefs.eCurrencyType.COINS);
		
		// Purchase results other than these two show nothing.
		if(result == ShopDefs.ePurchaseResult.PURCHASE_FAILED_NOT_ENOUGH_CURRENCY)
		{
			ShowNotEnoughCoinsPopup();
		}
		else if(result == ShopDefs.ePurchaseResult.PURCHASE_SUCCESSFUL)
		{
			ShowConfirmPurchasePopup(type);
		}
	}
	
	protected void BottleCapShopEquipItemHandler(ShopDefs.eShopItemType type)
	{
		// Equipping sets the current projectile and marks the item in the menu; no currency is
		// checked.
		ProjectileDefs.SetCurrentProjectile(type);
		_bottleCapShopMenuScript.SetItemAsEquipped(type);
	}
	
	protected void ConfirmPurchasePopupBuyBtnPressed(ShopDefs.eShopItemType type)
	{
		// The popup is hidden first, which unpauses the menus. Its currency type is still read
		// from the popup script afterwards.
		HideConfirmPurchasePopup();
		
		if(ShopDefs.PurchaseItem(type, _confirmPurchasePopupScript.PurchaseCurrencyType) == ShopDefs.ePurchaseResult.PURCHASE_SUCCESSFUL)
		{
			_bottleCapShopMenuScript.SetItemToPurchased(type);
			// The coin bar animates to the total saved after the purchase.
			_coinBarScript.AnimateCurrencyToAmount(Managers.ApplicationManager.SavedData.PlayerCoins);
		}
	}
	
	protected void ConfirmPurchasePopupCancelBtnPressed(ShopDefs.eShopItemType type)
	{
		HideConfirmPurchasePopup();
	}
	
	protected void ShopPurchasingItemHandler()
	{
		ShowIAPWaitingPopup();
	}
	
	protected void ShopPurchaseItemFailedHandler()
	{
		// Both result handlers hide the waiting popup before the result popup pauses the screen
		// again. They then refresh both bars from saved data, since either amount may have
		// changed.
		HideIAPWaitingPopup();
		ShowPurchaseFailedPopup();
		UpdateCurrencyBarsDisplay();
	}
	
	protected void ShopPurchaseItemSuccessHandler()
	{
		HideIAPWaitingPopup();
		ShowPurchaseSuccessPopup();
		UpdateCurrencyBarsDisplay();
	}
	
	protected void FreeCoinsRewardedHandler(int coinCount)
	{
		_coinBarScript.SetCurrencyAmount(Managers.ApplicationManager.SavedData.PlayerCoins);
		// The popup gets the absolute amount; for example, -50 shows as 50.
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
		// When this comes from the bottle cap menu, back from the coin menu then returns there.
		SetShopMenuState(ShopMenuState.CoinMenu);
	}
	
	protected void FreeCoinPopupOkBtnPressed()
	{
		HideFreeCoinsSuccessPopup();
	}
	
	protected void NoMoreOffersAvailableHandler(int coinCount)
	{
		// The coin count is not used.
		ShowNoMoreOffersSuccessPopup();
	}
}
