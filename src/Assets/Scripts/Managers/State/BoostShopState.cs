/*
 * Runs the boost-shop screen as one state of the application state machine. On activation it loads
 * the shop prefab under the NGUI anchor and starts its intro animation. It then reports activation
 * complete at once, without waiting for that animation. Deactivation runs two animations side by
 * side: the shop's exit and the 3D camera's move toward the next state. Each completion handler
 * sets its own flag, and whichever finishes second starts the coroutine that raises
 * OnDeactivateCompleteEvent at the end of the frame.
 */
using UnityEngine;

public class BoostShopState : BaseStateClass
{
	protected MainCamera3DAnimationScript _mainCameraAnimationScript;
    
    protected bool _isDeactivateCameraComplete;
    protected bool _isDeactivateMenuComplete;
    
	protected GameObject _boostShopObj;
    protected BoostShopScript _boostShopScript;
    
    /*! 
     * \brief Constructor: Executes before Awake
     */
    public BoostShopState()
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
		// These flags are reset on each activation so that completions left over from an earlier
		// deactivation can't count toward the next one.
		_isDeactivateCameraComplete = false;
        _isDeactivateMenuComplete = false;
        
		_mainCameraAnimationScript = GameObject.FindWithTag("MainCamera3D").GetComponent<MainCamera3DAnimationScript>();
        
		CreateShop();
        _boostShopScript.AnimateOn();
        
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
		// The handler is subscribed before AnimateOff is called, so it is already attached even if
		// the animation finishes immediately.
		_boostShopScript.AnimateOffCompleteEvent += ShopAnimateOffCompleteHandler;
        _boostShopScript.AnimateOff();
        
		_mainCameraAnimationScript.OnAnimEvent += AnimCameraCompleteHandler;
        _mainCameraAnimationScript.AnimateFromAndTo(typeof(BoostShopState), nextTypeVal);
    }
    
    /*! 
     * \brief Create Shop
     */	
	private void CreateShop()
	{
		// The shop is parented to the object tagged "NGUIAnchor" at zero offset. Every later
		// method uses _boostShopScript, so CreateShop must run first.
		_boostShopObj = NGUICustomTools.LoadResourceToAnchor(ResourceDefs.BOOST_SHOP_MENU_UI + "BoostShopPrefab", GameObject.FindWithTag("NGUIAnchor"), Vector3.zero);
		_boostShopScript = _boostShopObj.GetComponent<BoostShopScript>();
		_boostShopScript.NavigatePlayEvent += ShopNavigatePlayHandler;
	}
	
    /*! 
     * \brief Destroy Shop
     */	
	private void DestroyShop()
	{
		_boostShopScript.NavigatePlayEvent -= ShopNavigatePlayHandler;
		Destroy(_boostShopScript.gameObject);
	}

    /*!
     * \brief Shop Navigate Play Handler
     */
    protected void ShopNavigatePlayHandler()
    {
		// Disabling the buttons stops a second press from requesting another state change while
		// this transition is running.
		_boostShopScript.ActivateButtons(false);
        Managers.ApplicationManager.SetState(typeof(InGameState));
    }
    
    /*!
     * \brief Shop Animate Off Complete Handler
     */
	protected void ShopAnimateOffCompleteHandler()
    {
        // The handler unsubscribes before DestroyShop, so the destroyed shop script no longer
        // refers back to this state.
        _boostShopScript.AnimateOffCompleteEvent -= ShopAnimateOffCompleteHandler;
        DestroyShop();
        
        _isDeactivateMenuComplete = true;
        // This is a two-flag join. If the camera finished first, its flag is already true and the
        // dispatch starts here. Otherwise AnimCameraCompleteHandler starts it later.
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
        // Unity's Destroy is deferred within the frame. Waiting until the end of the frame lets
        // the shop object be removed before listeners continue the transition.
        yield return new WaitForEndOfFrame();
        
        if (OnDeactivateCompleteEvent != null)
        {
            OnDeactivateCompleteEvent();
        }
    }
}
