/*
 * Builds and runs one game session. Awake picks tutorial or normal mode from saved progress, then
 * instantiates the HUD, managers and particle managers from Resources and parents all but the HUD
 * under this object. AnimateOn is a coroutine that brings the shooter in, waits, and then either
 * starts play at once or, in the tutorial, defers the HUD, recording and GameStartingEvent until
 * the wave manager reports every tutorial wave done. AnimateOff and CleanUpAndDestroy tear the
 * session down, and SetPaused forwards pause state to the in-game manager, HUD buttons and shooter
 * touches.
 */
using System.Collections;
using UnityEngine;

public class GameScript : MonoBehaviour
{
    //The amount of seconds until the game start event is dispatched after the Animated On event
    protected const float _DELAY_UNTIL_GAME_START = 2.1f;

    //Public event handlers
    public event GameEventHandler GameStartingEvent; //When the game starts
    /// <summary>
    /// A public delegate field rather than an event, so outside code may assign or invoke it
    /// directly; HudAnimOffEventHandler raises it once the HUD finishes animating off.
    /// </summary>
    public AnimCompleteEventHandler OnAnimOffEvent; //When the game has animated off

    //Public delegates
    public  delegate void GameEventHandler();
    public  delegate void AnimCompleteEventHandler();


    //References to the game objects controlled by this script
    protected GameObject    _gameHudObj;
    protected GameObject    _gameOverlayAndPopupMgrObj;

    protected GameObject    _inGameMgrObj;

    protected GameObject    _waveMgrObj;
    protected GameObject    _scoreMgrObj;
    protected GameObject    _shooterMgrObj;
    protected GameObject    _statsMgrObj;

    protected GameObject    _iceExplodeParticleMgrObj;
    protected GameObject    _iceTrailParticleMgrObj;
    protected GameObject    _pebbleSparkParticleMgrObj;

    //References to the scripts on the objects controlled by this script
    protected GameHudScript     _gameHudScript;
    protected InGameManagerScript   _inGameMgrScript;
    protected WaveManager _waveMgrScript;
    protected ShooterScript _shooterMgrScript;

    //flags for tutorials
    protected int _tutorialNumber = -1;
    
    

    //----------------------//
    // UNITY EVENT HANDLERS //
    //----------------------//

    void Awake()
    {
        // Must be set before CreateWaveManager, which passes it on to the wave manager; -1 means
        // no tutorial.
        _tutorialNumber = GetTutorialNumberToBeInitialized();

        if (_tutorialNumber > -1)
        {
            // AnimateOn reads this static flag to choose the tutorial path, and
            // TutorialAllWavesCompleteHandler clears it.
            TutorialDefs.isGameInTutorial = true;
        }
    
        CreateGameHUD();
        CreateOverlayAndPopupManager();        

        CreateInGameManager();
        CreateShooterManager();
        CreateWaveManager();
        CreateScoreManager();
        CreateStatsManager();

        CreateParticleSystems();
        // The pool's default parent becomes this transform; RepoolActiveObjects only reaches
        // pooled objects within this object's hierarchy.
        GameObject objectPoolObj = GameObject.FindWithTag("ObjectPool");

        if (objectPoolObj)
        {
            objectPoolObj.GetComponent<ObjectPoolScript>().DefaultParentTransform = this.transform;
        }
    }

    // This is a hack to address a bug reported by users that
    // selecting boosts resulted in more boosts being purchased after
    // the game had ended. The initial define of SavedData.HaveBoostsBeenRepurchased
    // did not consider that the game could end where repurchasing wasn't handled
    void Start()
    {
        Managers.ApplicationManager.SavedData.HaveBoostsBeenRepurchased = false;
        Managers.ApplicationManager.SavedData.SaveData();
    }


    //---------------------//
    //       FUNCTIONS     //
    //---------------------//

    public void CleanUpAndDestroy()
    {
        // Wave spawning is stopped first, then every pooled child is repooled before this object
        // and its children are destroyed; the HUD is destroyed on its own.
        _waveMgrScript.IsRunning = false;
        RepoolActiveObjects();
        Destroy(gameObject);
        Destroy(_gameHudObj);
    }

    public void SetPaused(bool pause)
    {
        if (pause) 
        { 
            _inGameMgrScript.Pause(); 
        }
        else
        {
            _inGameMgrScript.UnPause(); 
        }

        // Buttons and shooter touches are disabled while paused and re-enabled on unpause.
        _gameHudScript.ActivateButtons(!pause);
        _shooterMgrScript.SetTouchesActive(!pause);
    }

    protected void RepoolActiveObjects()
    {
        // Only active children are found, since GetComponentsInChildren is called without
        // includeInactive.
        PooledObjectScript[] pooledObjectScripts = gameObject.GetComponentsInChildren<PooledObjectScript>();
            foreach (PooledObjectScript pooledObjectScript in pooledObjectScripts) 
            { 
                pooledObjectScript.Repool(0f); 
            }
    }


    //-------------------------//
    //    CREATE ANIMATED      //
    //-------------------------//

    public IEnumerator AnimateOn()
    {
        // Must be run through StartCoroutine; the shooter animates on after the current frame
        // ends.
        yield return new WaitForEndOfFrame();

        _shooterMgrScript.AnimateOn();

        yield return new WaitForSeconds(_DELAY_UNTIL_GAME_START);

        if (!TutorialDefs.isGameInTutorial) 
        {
            _gameHudScript.AnimateOn();
            if (AppDefs.IsEveryplayEnabled())
            {
                Everyplay.SharedInstance.StartRecording();
            }

            if (GameStartingEvent != null) 
            { 
                GameStartingEvent();
            }
        }
        else
        { 
            // In a tutorial the HUD, recording and GameStartingEvent are skipped here and run from
            // TutorialAllWavesCompleteHandler instead; StartGame below still runs in both cases.
            _waveMgrScript.TutorialAllWavesCompleteEvent += new WaveManager.TutorialWavesEventHandler(TutorialAllWavesCompleteHandler);
        }

        _inGameMgrScript.StartGame();
    }

    public void AnimateOff()
    {
        // The handler unsubscribes itself on its first call, so each AnimateOff forwards one HUD
        // completion to OnAnimOffEvent.
        _gameHudScript.OnAnimOffEvent += HudAnimOffEventHandler;
        _gameHudScript.AnimateOff();
        _shooterMgrScript.AnimateOff();
    }
    
    protected void HudAnimOffEventHandler()
    {
        _gameHudScript.OnAnimOffEvent -= HudAnimOffEventHandler;

        if (OnAnimOffEvent != null) 
        { 
            OnAnimOffEvent();
        }
    }

    //-------------------------//
    //       CREATE SCENE      //
    //-------------------------//

    protected void CreateGameHUD()
    {
        // The HUD is parented to the object tagged NGUIAnchor rather than to this object, which is
        // why CleanUpAndDestroy destroys it separately.
        _gameHudObj = NGUICustomTools.LoadResourceToAnchor(ResourceDefs.GAME_HUD_UI + "GameHudPrefab",  GameObject.FindWithTag("NGUIAnchor"), Vector3.zero);
        _gameHudScript = _gameHudObj.GetComponent<GameHudScript>();
    }

    protected void CreateOverlayAndPopupManager()
    {
        _gameOverlayAndPopupMgrObj = Instantiate(Resources.Load(ResourceDefs.GAME + "GameOverlayAndPopupManagerPrefab")) as GameObject;
        // Parenting under this object means the Destroy in CleanUpAndDestroy removes it with the
        // rest of the session.
        _gameOverlayAndPopupMgrObj.transform.parent = this.gameObject.transform;
    }

    protected void CreateInGameManager()
    {
        _inGameMgrObj = Instantiate(Resources.Load(ResourceDefs.GAME + "InGameManagerPrefab")) as GameObject;
        _inGameMgrObj.transform.parent = this.gameObject.transform;

        _inGameMgrScript = _inGameMgrObj.GetComponent<InGameManagerScript>();
    }

    protected void CreateWaveManager()
    {
        _waveMgrObj = Instantiate(Resources.Load(ResourceDefs.GAME + "WaveManagerPrefab")) as GameObject;
        _waveMgrObj.transform.parent = this.gameObject.transform;

        _waveMgrScript = _waveMgrObj.GetComponent<WaveManager>();
        // Only a non-negative tutorial number configures the wave manager for a tutorial; with -1
        // the wave manager is left as instantiated.
        if (_tutorialNumber > -1)
        {
            _waveMgrScript.SetTutorialForTutorialNumber(_tutorialNumber);  
        }
    }

    protected void CreateScoreManager()
    {
        _scoreMgrObj = Instantiate(Resources.Load(ResourceDefs.GAME + "ScoreManagerPrefab")) as GameObject;
        _scoreMgrObj.transform.parent = this.gameObject.transform;
    }

    protected void CreateShooterManager()
    {
        _shooterMgrObj = Instantiate(Resources.Load(ResourceDefs.GAME + "ShooterManagerPrefab")) as GameObject;
        _shooterMgrObj.transform.parent = this.gameObject.transform;

        _shooterMgrScript = _shooterMgrObj.GetComponent<ShooterScript>();
    }

    protected void CreateStatsManager()
    {
        _statsMgrObj = Instantiate(Resources.Load(ResourceDefs.GAME + "StatsManagerPrefab")) as GameObject;
        _statsMgrObj.transform.parent = this.gameObject.transform;
    }

    protected void CreateParticleSystems()
    {
        _iceExplodeParticleMgrObj = Instantiate(Resources.Load(ResourceDefs.GAME_PARTICLES + "IceExplodeParticleManagerPrefab")) as GameObject;
        _iceTrailParticleMgrObj = Instantiate(Resources.Load(ResourceDefs.GAME_PARTICLES + "IceTrailParticleManagerPrefab")) as GameObject;
        _pebbleSparkParticleMgrObj = Instantiate(Resources.Load(ResourceDefs.GAME_PARTICLES + "PebbleSparkParticleManagerPrefab")) as GameObject;

        // Like the managers, the particle managers are parented here so they are removed with this
        // object.
        _iceExplodeParticleMgrObj.transform.parent = this.gameObject.transform;
        _iceTrailParticleMgrObj.transform.parent = this.gameObject.transform;
        _pebbleSparkParticleMgrObj.transform.parent = this.gameObject.transform;
    }

    protected int GetTutorialNumberToBeInitialized()
    {
        // Only a player who has completed no tutorial (saved value 0) gets tutorial 1; any other
        // saved value yields -1, meaning a normal game.
        if (Managers.ApplicationManager.SavedData.TutorialNumberCompleted == 0) return 1;

        return -1;
    }

    protected void TutorialAllWavesCompleteHandler(int tutorialNumber, int tutorialSection)
    {
        TutorialDefs.isGameInTutorial = false;

        if (tutorialNumber == 1)
        {
            ELLERAFlurry.LogEvent(AppDefs.ANALYTICS_EVENT_TUT_1_COMPLETE);
        }

        // Stores the field, not the tutorialNumber argument; after tutorial 1 the saved value
        // becomes 1, so the next GetTutorialNumberToBeInitialized returns -1 and later games skip
        // the tutorial.
        Managers.ApplicationManager.SavedData.TutorialNumberCompleted = _tutorialNumber;
        Managers.ApplicationManager.SavedData.SaveData();

        // The remaining steps repeat the non-tutorial branch of AnimateOn, then turn user input
        // on.
        _waveMgrScript.TutorialAllWavesCompleteEvent -= TutorialAllWavesCompleteHandler;
        _gameHudScript.AnimateOn();
        if (AppDefs.IsEveryplayEnabled())
        {
            Everyplay.SharedInstance.StartRecording();
        }

        if (GameStartingEvent != null) { GameStartingEvent(); }

        _inGameMgrScript.SetUserInputActive(true);
    }

}
