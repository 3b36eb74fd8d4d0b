/*
 * Runs the item shop. Activation starts the menu soundtrack and runs the achievement check for
 * shop items before the shop is built. It then loads the shop prefab on the bottle-cap tab,
 * animates it on and reports activation complete. The back button returns to MainMenuState.
 * Deactivation joins the shop's exit animation and the camera move with two flags, destroying the
 * shop before OnDeactivateCompleteEvent is raised at the end of the frame.
 */
using UnityEngine;

public class ShopMenuState : BaseStateClass
{
	protected MainCamera3DAnimationScript _mainCameraAnimationScript;
    
    protected bool _isDeactivateCameraComplete;
    protected bool _isDeactivateMenuComplete;

	protected GameObject _shopObj;    
    protected ShopMenuScript _shopScript;
    
    /*! 
     * \brief Constructor: Executes before Awake
     */
    public ShopMenuState()
        : base()
    {
    }
    
    /*! 
     * \brief Called when the script instance is being loaded (this is called after Constructor)
     */
	private void Awake()
    {
        
    }
    
    /*! 
     * \brief Notifies Script On Activate
     */
    public override void OnActivate()
    {
		// Resetting the flags lets each deactivation start its join from nothing.
		_isDeactivateCameraComplete = false;
        _isDeactivateMenuComplete = false;
        
        //Play Soundtrack
        AudioClip introSoundtrackAud = (AudioClip)Resources.Load(AudioDefs.ST_MAIN_MENU);
        Managers.AudioManager.PlaySoundtrack(introSoundtrackAud, AudioDefs.ST_V_MAIN_MENU, 1f);
        
		_mainCameraAnimationScript = GameObject.FindWithTag("MainCamera3D").GetComponent<MainCamera3DAnimationScript>();
        
        // The achievement check runs before CreateItemShop, so the shop is built after any unlocks
        // the check makes.
        AchievementDefs.CheckForUnlockingShopItemsAchievements();
        
		CreateItemShop();
        _shopScript.AnimateOn();
        
        if (OnActivateCompleteEvent != null)
        {
            OnActivateCompleteEvent();
        }
    }
    
    /*! 
     * \brief Notifies Script On Deactivate
     */
    public override void OnDeactivate(System.Type nextTypeVal)
    {
		_shopScript.AnimateOffCompleteEvent += ShopAnimateOffCompleteHandler;
        _shopScript.AnimateOff();
        
		_mainCameraAnimationScript.OnAnimEvent += AnimCameraCompleteHandler;
        _mainCameraAnimationScript.AnimateFromAndTo(typeof(ShopMenuState), nextTypeVal);
    }
    
    /*! 
     * \brief Create Shop
     */	
	private void CreateItemShop()
	{
		_shopObj = NGUICustomTools.LoadResourceToAnchor(ResourceDefs.SHOP_MENU_UI + "ShopPrefab", GameObject.FindWithTag("NGUIAnchor"), Vector3.zero);
		_shopScript = _shopObj.GetComponent<ShopMenuScript>();
		// The shop always opens on the bottle-cap tab, whatever tab was shown on the last visit.
		_shopScript.SetShopMenuState(ShopMenuScript.ShopMenuState.BottleCapMenu);
		// This is the only navigation event wired up, and DestroyItemShop removes it again.
		_shopScript.NavigateBackEvent += ShopNavigateBackHandler;
	}
	
    /*! 
     * \brief Destroy Shop
     */	
	private void DestroyItemShop()
	{
		_shopScript.NavigateBackEvent -= ShopNavigateBackHandler;
		Destroy(_shopScript.gameObject);
	}

    /*!
     * \brief Shop Navigate Back Handler
     */
    protected void ShopNavigateBackHandler()
    {
		// Disabling the buttons stops a second back press while the change to MainMenuState is
		// running.
		_shopScript.ActivateButtons(false);
        Managers.ApplicationManager.SetState(typeof(MainMenuState));
    }
    
    /*!
     * \brief Shop Animate Off Complete Handler
     */
	protected void ShopAnimateOffCompleteHandler()
    {
        // The handler unsubscribes before the shop object is destroyed, so no reference to this
        // state is left behind.
        _shopScript.AnimateOffCompleteEvent -= ShopAnimateOffCompleteHandler;
        DestroyItemShop();
        
        _isDeactivateMenuComplete = true;
        // If the camera finished first, the dispatch starts here. If not,
        // AnimCameraCompleteHandler starts it when the camera finishes.
        if (_isDeactivateCameraComplete) StartCoroutine(DispatchOnDeactivatedAfterFrame());
    }
    
    /*!
     * \brief Anim Camera Complete Handler
     */
    protected void AnimCameraCompleteHandler()
    {
        _mainCameraAnimationScript.OnAnimEvent -= AnimCameraCompleteHandler;
        
        _isDeactivateCameraComplete = true;
        if (_isDeactivateMenuComplete) StartCoroutine(DispatchOnDeactivatedAfterFrame());
    }
    
    /*!
     * \brief Dispatch Changed After Frame
     */
    protected  System.Collections.IEnumerator DispatchOnDeactivatedAfterFrame()
    {
        // The deferred Destroy from DestroyItemShop has taken effect by the end of the frame,
        // before listeners continue the transition.
        yield return new WaitForEndOfFrame();
        
        if (OnDeactivateCompleteEvent != null)
        {
            OnDeactivateCompleteEvent();
        }
    }
}
