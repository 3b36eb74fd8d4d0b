/*
 * Runs the gameplay state. Activation takes one of three paths. If QuitToStateOnActivation is set,
 * it pauses the scene and redirects straight to that state. If arriving from PauseGameState, it
 * only unpauses. Otherwise it adds the in-game camera script when that script is missing,
 * instantiates the game prefab if no "Game" object exists, and starts the game's intro coroutine.
 * Leaving for PauseGameState only pauses the game. Leaving for any other state runs the game's
 * exit animation and then the camera move, one after the other, before OnDeactivateCompleteEvent
 * is raised.
 */
using UnityEngine;

public class InGameState : BaseStateClass
{
    /// <summary>
    /// The first activation that finds this set consumes it and clears it, so the redirect happens
    /// only once.
    /// </summary>
    [HideInInspector] public System.Type QuitToStateOnActivation;
    
    protected MainCamera3DAnimationScript _mainCameraAnimationScript;
    protected MainSceneManagerScript _mainSceneMgrScript;
    
    protected GameScript _gameScript;
    
    protected bool _isDeactivateCameraComplete;
	protected bool _isDeactivateViewComplete;
    
    /*! 
     * \brief Constructor: Executes before Awake
     */
    public InGameState()
        : base()
    {
    }
    
    /*! 
     * \brief Called when the script instance is being loaded (this is called after Constructor)
     */
	private void Awake()
    {
        
    }
    
    private void Start()
    {
        // This reference is looked up in Start. The redirect path in OnActivate calls PauseActive
        // on it, so that path needs Start to have run.
        _mainSceneMgrScript = GameObject.FindWithTag("MainSceneManager").GetComponent<MainSceneManagerScript>();
    }
    
    /*! 
     * \brief Notifies Script On Activate
     */
    public override void OnActivate()
    {
        // The soundtrack is stopped on every activation, including the redirect and
        // resume-from-pause paths.
        Managers.AudioManager.StopSoundtrack(1f);
        
        //Check if this state being entered is a redirection from PauseState and QuitToGameState has been set
        if (QuitToStateOnActivation != null)
        {
            // This path returns early, so OnActivateCompleteEvent is not raised for this
            // activation.
            _mainSceneMgrScript.PauseActive();
			Managers.ApplicationManager.SetState(QuitToStateOnActivation);
			
			QuitToStateOnActivation = null;
			
			return;
        }
        
		_mainCameraAnimationScript = GameObject.FindWithTag("MainCamera3D").GetComponent<MainCamera3DAnimationScript>();
        
        //Check if this state being entered is a redirection from PauseState
        if (Managers.ApplicationManager.LastState.GetType() == typeof(PauseGameState))
        {
            // The game object survives a trip to the pause state, because OnDeactivate only paused
            // it. The cached _gameScript from the earlier activation is reused here.
            _gameScript.SetPaused(false);
        }
        else
        {
    		// The component is added only when missing, so repeated entries don't stack duplicate
    		// camera scripts.
    		if (GameObject.Find("MainCamera3D").GetComponent<InGameMainCamera3DScript>() == null)
    		{
                GameObject.Find("MainCamera3D").AddComponent<InGameMainCamera3DScript>();
    		}
    		
    		if (_mainCameraAnimationScript == null) _mainCameraAnimationScript = GameObject.FindWithTag("MainCamera3D").GetComponent<MainCamera3DAnimationScript>();
            
            // A new game prefab is created only when no object tagged "Game" exists.
            if (GameObject.FindWithTag("Game") == null) Object.Instantiate( Resources.Load(ResourceDefs.GAME + "GamePrefab") );
    		// Unity's overloaded null check treats a destroyed component as null, so the reference
    		// is fetched again after an earlier game object has been destroyed.
    		if (_gameScript == null) _gameScript = GameObject.FindWithTag("Game").GetComponent<GameScript>();

            StartCoroutine(_gameScript.AnimateOn());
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
        // Pausing keeps the game alive under the pause state and completes deactivation
        // immediately, with no animation.
        if (nextTypeVal == typeof(PauseGameState))
        {
            _gameScript.SetPaused(true);
            if (OnDeactivateCompleteEvent != null) OnDeactivateCompleteEvent();
        }
        else
        {
    		// The in-game camera script releases the camera before the game animates off.
    		GameObject.Find("MainCamera3D").GetComponent<InGameMainCamera3DScript>().FreeCamera();
    		
    		_gameScript.OnAnimOffEvent += AnimOffViewCompleteHandler;
    		_gameScript.AnimateOff();
		}
    }
    
    /*!
     * \brief Game AnimOff Complete Handler
     */
    protected void AnimOffViewCompleteHandler()
    {
        _gameScript.OnAnimOffEvent -= AnimOffViewCompleteHandler;
        // The camera animation only starts after the game has been cleaned up. Its target comes
        // from ApplicationManager.NextState rather than from the OnDeactivate parameter.
        _gameScript.CleanUpAndDestroy();
        
		_mainCameraAnimationScript.OnAnimEvent += AnimOffCameraCompleteHandler;
        _mainCameraAnimationScript.AnimateFromAndTo(typeof(InGameState), Managers.ApplicationManager.NextState.GetType());
    }
    
    /*!
     * \brief Anim Camera Anim Off Complete Handler
     */
    protected void AnimOffCameraCompleteHandler()
    {
        _mainCameraAnimationScript.OnAnimEvent -= AnimOffCameraCompleteHandler;
        StartCoroutine(DispatchOnDeactivatedAfterFrame());
    }
    
    /*!
     * \brief Dispatch Changed After Frame
     */
    protected  System.Collections.IEnumerator DispatchOnDeactivatedAfterFrame()
    {
        // This waits for the end of the frame so that objects destroyed during this frame are gone
        // before listeners react.
        yield return new WaitForEndOfFrame();
        
        if (OnDeactivateCompleteEvent != null)
        {
            OnDeactivateCompleteEvent();
        }
    }
}
