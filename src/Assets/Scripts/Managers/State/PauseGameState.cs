/*
 * Runs the pause screen as a state. On activation it saves the time scale, sets it to 0, loads the
 * pause menu under the NGUIAnchor object and slides it in. On deactivation it restores the saved
 * scale and slides the menu out, and it destroys the menu and reports completion only when the
 * slide-off ends. Each of the three menu buttons switches to InGameState, and home and replay
 * first set that state's QuitToStateOnActivation.
 */
using UnityEngine;

public class PauseGameState : BaseStateClass
{
    protected PauseMenuScript _pauseMenuScript;
    
    protected float _timeScaleBeforePause = 1f;
    
    /*! 
     * \brief Constructor: Executes before Awake
     */
    public PauseGameState()
        : base()
    {
    }
    
    /*! 
     * \brief Notifies Script On Activate
     */
    public override void OnActivate()
    {
        //Freeze game time under the menu
        _timeScaleBeforePause = Time.timeScale;
        Managers.ApplicationManager.SetTimeScale(0f);
        
        // Must come before the slide, because CreatePauseMenu is what sets _pauseMenuScript.
        CreatePauseMenu();
        _pauseMenuScript.SlideMenuOnScreen();
        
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
        // The scale is restored before the slide-off starts, so the game runs again while the menu
        // is still leaving.
        Managers.ApplicationManager.SetTimeScale(_timeScaleBeforePause);
        
        // Subscribed just before the slide. The handler unsubscribes itself before destroying the
        // menu, so it runs once.
        _pauseMenuScript.OnAnimOffEvent += PauseMenuAnimOffHandler;
        _pauseMenuScript.SlideMenuOffScreen();
    }
    
    /*! 
     * \brief Create Pause Menu
     */	
    private void CreatePauseMenu()
    {
        GameObject pauseMenuObj = NGUICustomTools.LoadResourceToAnchor(ResourceDefs.PAUSE_MENU_UI + "PauseMenuPrefab", GameObject.FindWithTag("NGUIAnchor"), Vector3.zero);
        _pauseMenuScript = pauseMenuObj.GetComponent<PauseMenuScript>();
        _pauseMenuScript.NavigateHomeEvent += PauseMenuNavigateHomeHandler;
        _pauseMenuScript.NavigateReplayEvent += PauseMenuNavigateReplayHandler;
        _pauseMenuScript.NavigateResumeEvent += PauseMenuNavigateResumeHandler;
    }
    
    /*! 
     * \brief Destroy Pause Menu
     */	
    private void DestroyPauseMenu()
    {
        _pauseMenuScript.NavigateHomeEvent -= PauseMenuNavigateHomeHandler;
        _pauseMenuScript.NavigateReplayEvent -= PauseMenuNavigateReplayHandler;
        _pauseMenuScript.NavigateResumeEvent -= PauseMenuNavigateResumeHandler;
        Destroy(_pauseMenuScript.gameObject);
    }
    
    /*!
     * \brief Pause Menu Navigate Resume Handler
     */
    protected void PauseMenuNavigateResumeHandler()
    {
        Managers.ApplicationManager.SetState(typeof(InGameState));
    }
    
    /*!
     * \brief Pause Menu Navigate Home Handler
     */
    protected void PauseMenuNavigateHomeHandler()
    {
        // The flag is set on the InGameState on this same object before the switch, so it is in
        // place when that state activates.
        GetComponent<InGameState>().QuitToStateOnActivation = typeof(MainMenuState);
        Managers.ApplicationManager.SetState(typeof(InGameState));
    }
    
    /*!
     * \brief Pause Menu Navigate Replay Handler
     */
    protected void PauseMenuNavigateReplayHandler()
    {
        GetComponent<InGameState>().QuitToStateOnActivation = typeof(InGameState);
        Managers.ApplicationManager.SetState(typeof(InGameState));
    }
    
    /*!
     * \brief Pause Menu Anim Off Handler
     */
    protected void PauseMenuAnimOffHandler()
    {
        _pauseMenuScript.OnAnimOffEvent -= PauseMenuAnimOffHandler;
        DestroyPauseMenu();
        
        if (OnDeactivateCompleteEvent != null)
        {
            OnDeactivateCompleteEvent();
        }
    }
}
