using UnityEngine;

/// <summary>
/// Results screen state. Retry chooses between the main menu, the boost shop and play, based on
/// energy and boost unlocks. Deactivation waits for both the menu and the camera.
/// </summary>
public class ResultsMenuState : BaseStateClass
{
    protected MainCamera3DAnimationScript _mainCameraAnimationScript;
    
    protected ResultsMenuScript _resultsMenuScript;
    
    protected bool _isDeactivateCameraComplete;
    protected bool _isDeactivateMenuComplete;

    /*! 
     * \brief Constructor: Executes before Awake
     */
    public ResultsMenuState()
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
		// Both flags are reset on each activation, because the next deactivation finishes only
		// once each has been set again.
		_isDeactivateCameraComplete = false;
        _isDeactivateMenuComplete = false;
        
        //Play Soundtrack
        AudioClip introSoundtrackAud = (AudioClip)Resources.Load(AudioDefs.ST_MAIN_MENU);
        Managers.AudioManager.PlaySoundtrack(introSoundtrackAud, AudioDefs.ST_V_MAIN_MENU, 1f);
        
		_mainCameraAnimationScript = GameObject.FindWithTag("MainCamera3D").GetComponent<MainCamera3DAnimationScript>();
        
		CreateResultsMenu();
        _resultsMenuScript.AnimateOn();
        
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
		// The handler is subscribed before AnimateOff is called, so a completion raised during the
		// call is still caught.
		_resultsMenuScript.AnimateOffCompleteEvent += ResultsMenuAnimateOffCompleteHandler;
        _resultsMenuScript.AnimateOff();
        
		_mainCameraAnimationScript.OnAnimEvent += AnimCameraCompleteHandler;
        _mainCameraAnimationScript.AnimateFromAndTo(typeof(ResultsMenuState), nextTypeVal);
    }
    
    /*! 
     * \brief Create Results Menu
     */	
	private void CreateResultsMenu()
	{
		GameObject resultsMenuObj = NGUICustomTools.LoadResourceToAnchor(ResourceDefs.RESULTS_MENU_UI + "ResultsMenuPrefab", GameObject.FindWithTag("NGUIAnchor"), Vector3.zero);
		_resultsMenuScript = resultsMenuObj.GetComponent<ResultsMenuScript>();
		_resultsMenuScript.NavigateHomeEvent += ResultsMenuNavigateHomeHandler;
		_resultsMenuScript.NavigateRetryEvent += ResultsMenuNavigateRetryHandler;
	}
	
    /*! 
     * \brief Destroy Results Menu
     */	
	private void DestroyResultsMenu()
	{
		// These removals must match the subscriptions in CreateResultsMenu.
		_resultsMenuScript.NavigateHomeEvent -= ResultsMenuNavigateHomeHandler;
		_resultsMenuScript.NavigateRetryEvent -= ResultsMenuNavigateRetryHandler;
		Destroy(_resultsMenuScript.gameObject);
	}
	
    /*! 
     * \brief Results Menu Animate Off Complete Handler
     */
	protected void ResultsMenuAnimateOffCompleteHandler()
    {
		_resultsMenuScript.AnimateOffCompleteEvent -= ResultsMenuAnimateOffCompleteHandler;
		DestroyResultsMenu();
        
        _isDeactivateMenuComplete = true;
        // Whichever handler runs second starts the dispatch, so it starts once per deactivation.
        if (_isDeactivateCameraComplete) StartCoroutine(DispatchOnDeactivatedAfterFrame());
    }
    
    /*!
     * \brief Results Menu Navigate Home Handler
     */
    protected void ResultsMenuNavigateHomeHandler()
    {
		_resultsMenuScript.ActivateButtons(false);
        Managers.ApplicationManager.SetState(typeof(MainMenuState));
    }
    
    /*!
     * \brief Results Menu Navigate Retry Handler
     */
    protected void ResultsMenuNavigateRetryHandler()
    {
        _resultsMenuScript.ActivateButtons(false);

        // With the energy mechanic on and energy at zero or below, retry returns to the main menu.
        // It sets the one-shot flag that makes MainMenuState show the no-energy popup when it is
        // created.
        if (AppDefs.kEnergyMechanicEnabled && Managers.ApplicationManager.SavedData.CurrentEnergyCount <= 0)
        {
            Managers.ApplicationManager.SetState(typeof(MainMenuState));
            AppDefs.promptNoMoreEnergyOnMainMenuCreate = true;
        }
        else if (PlayerDefs.IsUnlockTypeUnlocked(PlayerDefs.eUnlockType.UNLOCK_BOOSTS))
        {
            //if player has just unlocked boosts, they need to buy their boosts again
            if (_resultsMenuScript.justUnlockedBoosts)
            {
                Managers.ApplicationManager.SetState(typeof(BoostShopState));
            }
            else
            {
                //HACK: Rewards for rewarded videos don't re-purchase the boosts, so do it here if it hasn't been done yet
                if (!Managers.ApplicationManager.SavedData.HaveBoostsBeenRepurchased)
                {
                    BoostDefs.RePurchaseLastSelectedBoosts();
                }

                Managers.ApplicationManager.SetState(typeof(BoostShopState));
            }
        }
        else
        {
            // Boosts are still locked, so play starts directly.
            Managers.ApplicationManager.SetState(typeof(InGameState));
        }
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
    protected System.Collections.IEnumerator DispatchOnDeactivatedAfterFrame()
    {
        // Completion is reported at the end of the frame, not from inside the animation callback.
        yield return new WaitForEndOfFrame();
        
        if (OnDeactivateCompleteEvent != null)
        {
            OnDeactivateCompleteEvent();
        }
    }
}
