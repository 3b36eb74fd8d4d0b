/*
 * Runs the main menu. Activation starts the menu soundtrack, loads the menu prefab and wires its
 * five navigation events. It plays the intro animation unless the previous state was
 * PreloaderState. The navigation handlers either pick the next state (boost shop, game or item
 * shop) or open a popup or platform overlay. QA flags in TestDefs can turn the high-score and
 * achievements buttons into save-data tools. Deactivation joins the menu and camera exit
 * animations with two flags: the menu is destroyed, and once both have finished
 * OnDeactivateCompleteEvent is raised at the end of the frame.
 */
using UnityEngine;

public class MainMenuState : BaseStateClass
{
    protected MainCamera3DAnimationScript _mainCameraAnimationScript;
    
    protected bool _isDeactivateCameraComplete;
    protected bool _isDeactivateMenuComplete;
    
    private MainMenuScript _mainMenuScript;

    /////////////////////////////////////////////////////////
    /// \name STATE METHODS
    /////////////////////////////////////////////////////////
    /// @{

    /*!
     * \brief Constructor: Executes before Awake
     */
    public MainMenuState() : base() { }
    
    /*!
     * \brief Notifies Script On Activate
     */
    public override void OnActivate()
    {
        // Both flags are cleared so that the join in the completion handlers only counts
        // animations from the next deactivation.
        _isDeactivateCameraComplete = false;
        _isDeactivateMenuComplete = false;
        
        //Play Soundtrack
        AudioClip introSoundtrackAud = (AudioClip)Resources.Load(AudioDefs.ST_MAIN_MENU);
        // This clip and volume are the same ones ResultsMenuState and ShopMenuState start.
        Managers.AudioManager.PlaySoundtrack(introSoundtrackAud, AudioDefs.ST_V_MAIN_MENU, 1f);
        
        _mainCameraAnimationScript = GameObject.FindWithTag("MainCamera3D").GetComponent<MainCamera3DAnimationScript>();
        
        CreateMainMenu();
        
        //Handle in the case of a replay
        if (Managers.ApplicationManager.LastState.GetType() != typeof(PreloaderState))
        {
            // Coming from PreloaderState, the menu is not animated on here. Any other previous
            // state, such as a replay from the results screen, starts the intro animation.
            _mainMenuScript.AnimateOn();
        }
        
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
        _mainMenuScript.AnimateOffCompleteEvent += MainMenuAnimateOffCompleteHandler;
        _mainMenuScript.AnimateOff();
        
        _mainCameraAnimationScript.OnAnimEvent += AnimCameraCompleteHandler;
        _mainCameraAnimationScript.AnimateFromAndTo(typeof(MainMenuState), nextTypeVal);
    }
	
	/*!
	 * \brief Create MAin Menu
	 */	
	private void CreateMainMenu()
	{
		GameObject mainMenuObj = NGUICustomTools.LoadResourceToAnchor(ResourceDefs.MAIN_MENU_UI + "MainMenuPrefab", GameObject.FindWithTag("NGUIAnchor"), Vector3.zero);
		_mainMenuScript = mainMenuObj.GetComponent<MainMenuScript>();

        // ResultsMenuState sets this flag when retry is pressed with no energy left. Clearing it
        // here shows the popup once, on the next menu creation only.
        if (AppDefs.promptNoMoreEnergyOnMainMenuCreate)
        {
            _mainMenuScript.ShowNoMoreEnergyPopup();
            AppDefs.promptNoMoreEnergyOnMainMenuCreate = false;
        }

		// Each subscription here has a matching removal in DestroyMainMenu, so a new navigation
		// event must be added in both places.
		_mainMenuScript.NavigatePlayEvent += MainMenuNavigatePlayHandler;
		_mainMenuScript.NavigateDailyChallengeEvent += MainMenuNavigateDailyChallengeHandler;
		_mainMenuScript.NavigateShopEvent += MainMenuNavigateShopHandler;
		_mainMenuScript.NavigateHighscoresEvent += MainMenuNavigateHighscoresHandler;
		_mainMenuScript.NavigateAchievementsEvent += MainMenuNavigateAchievementsHandler;
	}
	
	/*!
	 * \brief Destroy MAin Menu
	 */	
	private void DestroyMainMenu()
	{
		_mainMenuScript.NavigatePlayEvent -= MainMenuNavigatePlayHandler;
		_mainMenuScript.NavigateDailyChallengeEvent -= MainMenuNavigateDailyChallengeHandler;
		_mainMenuScript.NavigateShopEvent -= MainMenuNavigateShopHandler;
		_mainMenuScript.NavigateHighscoresEvent -= MainMenuNavigateHighscoresHandler;
		_mainMenuScript.NavigateAchievementsEvent -= MainMenuNavigateAchievementsHandler;
		
		// The events are detached before the object is destroyed, so the menu script holds no
		// references back to this state.
		Destroy(_mainMenuScript.gameObject);
	}
	
    /*! 
     * \brief Main Menu Animate Off Complete Handler
     */
    protected void MainMenuAnimateOffCompleteHandler()
    {
        _mainMenuScript.AnimateOffCompleteEvent -= MainMenuAnimateOffCompleteHandler;
        DestroyMainMenu();
        
        _isDeactivateMenuComplete = true;
        if (_isDeactivateCameraComplete) StartCoroutine(DispatchOnDeactivatedAfterFrame());
    }
    
    /*! 
     * \brief Main Menu Navigate Play Handler
     */
    protected void MainMenuNavigatePlayHandler()
    {
		_mainMenuScript.ActivateButtons(false);

        // With the energy mechanic on, a count of zero or below shows the popup and changes no
        // state. For example, a count of 0 stops here, while a count of 1 continues.
        if (AppDefs.kEnergyMechanicEnabled && Managers.ApplicationManager.SavedData.CurrentEnergyCount <= 0)
        {
            _mainMenuScript.ShowNoMoreEnergyPopup();
            return;
        }
        
        // Once boosts are unlocked, play goes through BoostShopState. Otherwise it goes straight
        // to InGameState.
        if (PlayerDefs.IsUnlockTypeUnlocked(PlayerDefs.eUnlockType.UNLOCK_BOOSTS))
        {
            //HACK: Rewards for rewarded videos don't re-purchase the boosts, so do it here if it hasn't been done yet
            if (!Managers.ApplicationManager.SavedData.HaveBoostsBeenRepurchased)
            {
                // The boosts are re-purchased only when the saved flag shows it hasn't already
                // been done.
                BoostDefs.RePurchaseLastSelectedBoosts();
            }

            Managers.ApplicationManager.SetState(typeof(BoostShopState));
        }
        else
        {
            Managers.ApplicationManager.SetState(typeof(InGameState));
        }
    }

    /*!
     * \brief Main Menu Navigate Store Handler
     */
    protected void MainMenuNavigateShopHandler()
    {
		_mainMenuScript.ActivateButtons(false);
        // Disabling the buttons first stops repeated presses while the state change to the item
        // shop is requested.
        Managers.ApplicationManager.SetState(typeof(ShopMenuState));
    }
    
    /*!
     * 
     * \brief Daily Challenge Handler
     */
    protected void MainMenuNavigateDailyChallengeHandler()
    {
		// This animates the menu off without a state change. AnimateOffCompleteEvent is not
		// subscribed here, so the menu object is not destroyed.
		_mainMenuScript.ActivateButtons(false);
		_mainMenuScript.AnimateOff();
		
        _mainMenuScript.ShowDailyChallengePopup();
    }
    
    /*! 
     * \brief Main Menu Navigate HighScore Handler
     */
    protected void MainMenuNavigateHighscoresHandler()
    {
        // With the QA flag set, the button unlocks every special and saves immediately, and the
        // leaderboard is not shown.
        if (TestDefs.TESTING_UNLOCK_SPECIALS_ON_HS_BTN)
        {
            //QA : Force unlock specials when HS button pressed
            Managers.ApplicationManager.SavedData.SetAllSpecialsUnlocked();
            Managers.ApplicationManager.SavedData.SaveData();
        }
        else
        {
            //QA : Normal menu navigation
            Managers.ApplicationManager.SocialManager.ShowLeaderboardUIOverlay();
        }
    }
    
    /*! 
     * \brief Main Menu Navigate Achievements Handler
     */
    protected void MainMenuNavigateAchievementsHandler()
    {
        // With the QA flag set, the button resets saved data instead of opening the achievements
        // overlay.
        if (TestDefs.TESTING_WIPE_SAVE_DATA_ON_ACH_BTN)
        {
            //QA : wipe data on achievement btn pressed
            Managers.ApplicationManager.SavedData.ResetData();
        }
        else
        {
            //QA : Normal menu navigation
            Managers.ApplicationManager.SocialManager.ShowAchievementUIOverlay();
        }
    }

    /*!
     * \brief Anim Camera Complete Handler
     */
    protected void AnimCameraCompleteHandler()
    {
        _mainCameraAnimationScript.OnAnimEvent -= AnimCameraCompleteHandler;
        
        _isDeactivateCameraComplete = true;
        // This is the camera half of the join. The dispatch starts only if the menu exit has
        // already finished. Otherwise MainMenuAnimateOffCompleteHandler starts it.
        if (_isDeactivateMenuComplete) StartCoroutine(DispatchOnDeactivatedAfterFrame());
    }
    
    /*!
     * \brief Dispatch Changed After Frame
     */
    protected  System.Collections.IEnumerator DispatchOnDeactivatedAfterFrame()
    {
        // Waiting for the end of the frame lets the Destroy requested in DestroyMainMenu take
        // effect before listeners react.
        yield return new WaitForEndOfFrame();
        
        if (OnDeactivateCompleteEvent != null)
        {
            OnDeactivateCompleteEvent();
        }
    }
    
    /// @}
}
