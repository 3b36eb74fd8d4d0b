/*
 * Runs one timed round. StartGame starts the countdown and the waves and enables firing.
 * FixedUpdate counts the time down, and the one-time extra-time boost can refill it once. The wave
 * manager's events pause the timer during specials and flag when every wave is done. Update checks
 * each frame for the end condition: all waves complete and no combo chain running. It then records
 * the completed game, disables input and switches to the results state after a delay.
 */
using System.Collections;
using UnityEngine;

public class InGameManagerScript : MonoBehaviour
{
    public delegate void InGameManagerInputHandler(bool activate);
    /// <summary>
    /// This is a public delegate field rather than an event. SetUserInputActive raises it with the
    /// new input state.
    /// </summary>
    public InGameManagerInputHandler UserInputSetEvent;

    [HideInInspector] public float TimeLeft = GameDefs.GAME_TIME;
    protected bool _gameTimerRunning;
    protected bool _gameFinished;
    protected bool _allWavesComplete;
    protected bool _extraTimeBoostAvailable;

    protected ScoreManagerScript _scoreManagerScript;
    protected WaveManager _waveManagerScript;
    protected ShooterScript _shooterMgrScript;

    public bool IsTimerRunning
    {
        get
        {
            return _gameTimerRunning;
        }
    }
    
    private void Start()
    {
        TimeLeft = GameDefs.GAME_TIME;
        
        // Whether the extra-time boost applies is read once here, and it is spent at most once per
        // round.
        if(BoostDefs.IsBoostTypeSelected(BoostDefs.eBoostType.BOOST_EXTRA_TIME))
        {
            _extraTimeBoostAvailable = true;
        }
        else
        {
            _extraTimeBoostAvailable = false;
        }

        _scoreManagerScript = GameObject.FindWithTag("ScoreManager").GetComponent<ScoreManagerScript>();
        _waveManagerScript = GameObject.FindWithTag("WaveManager").GetComponent<WaveManager>();
        _shooterMgrScript = GameObject.FindWithTag("ShooterManager").GetComponent<ShooterScript>();

        if(_waveManagerScript)
        {
            _waveManagerScript.SpecialStartEvent += SpecialStartHandler;
            _waveManagerScript.SpecialEndEvent += SpecialEndHandler;
            _waveManagerScript.AllWavesCompleteEvent += AllWavesCompleteHandler;
        }
    }

    private void OnDestroy()
    {
        if(_waveManagerScript)
        {
            _waveManagerScript.SpecialStartEvent -= SpecialStartHandler;
            _waveManagerScript.SpecialEndEvent -= SpecialEndHandler;
            _waveManagerScript.AllWavesCompleteEvent -= AllWavesCompleteHandler;
        }
    }

    private void Update()
    {
        CheckForGameOver();
    }

    private void FixedUpdate()
    {
        // The countdown is frozen during the tutorial.
        if(TutorialDefs.isGameInTutorial)
        {
            return;
        }

        float dt = (Time.fixedDeltaTime);

        if(_gameTimerRunning && TimeLeft > 0.0f)
        {
            TimeLeft -= (dt);

            // Overshoot carries over. With 0.01 left and a 0.02 step, TimeLeft reaches -0.01, and
            // the boost then leaves EXTRA_GAME_TIME_FOR_BOOST minus 0.01.
            if(TimeLeft <= 0.0f && _extraTimeBoostAvailable)
            {
                TimeLeft += GameDefs.EXTRA_GAME_TIME_FOR_BOOST;
                _extraTimeBoostAvailable = false;

                AudioClip sfx = Resources.Load(AudioDefs.SFX_POWER_UP) as AudioClip;
                
                Managers.AudioManager.PlaySFX(sfx, false, AudioDefs.SFX_V_POWER_UP);
            }
            else if(TimeLeft <= 0.0f)
            {
                // Running out of time only stops the timer. The round ends solely through
                // CheckForGameOver.
                _gameTimerRunning = false;
            }
        }
    }

    public void Pause()
    {
        SetUserInputActive(false);
    }

    public void UnPause()
    {
        SetUserInputActive(true);
    }

    /// <summary>
    /// Restarts the timer and the waves. Firing is enabled only outside the tutorial. Each call
    /// also logs boost usage and spends one energy.
    /// </summary>
    public void StartGame()
    {
        TimeLeft = GameDefs.GAME_TIME;
        _gameTimerRunning = true;
        _waveManagerScript.IsRunning = true;

        if (!TutorialDefs.isGameInTutorial)
        {
            SetUserInputActive(true);
        }

        ReportFlurryEventsForBoosts();
        EnergyDefs.RemoveEnergy(1);
    }

    protected void ReportFlurryEventsForBoosts()
    {
        bool areBoostsUnlocked = PlayerDefs.IsUnlockTypeUnlocked(PlayerDefs.eUnlockType.UNLOCK_BOOSTS);
     
        //No Point in reporting boosts if they aren't unlocked
        if(!areBoostsUnlocked)
        {
            return;
        }

        int totalBoostsSelected = BoostDefs.GetTheTotalBoostsSelected();

        Hashtable analytics = new Hashtable();
        analytics.Add(AppDefs.ANALYTICS_EVENT_GAME_PLAYED_WITH_BOOSTS_PARAM_NAME, totalBoostsSelected.ToString());
        ELLERAFlurry.LogEventWithParams(AppDefs.ANALYTICS_EVENT_GAME_PLAYED_WITH_BOOSTS, analytics);

        for(int i = 0; i < BoostDefs.BoostTypeCount; ++i)
        {
            // Adding 1 to the loop index reads boost types 1 through BoostTypeCount.
            BoostItemData data = BoostDefs.GetDataForBoostType((BoostDefs.eBoostType) i + 1);
            bool ability = BoostDefs.IsBoostTypeSelected(data.BoostType);
            
            if(ability == true)
            {
                analytics = new Hashtable();
                analytics.Add(AppDefs.ANALYTICS_EVENT_BOOST_USED_PARAM_NAME, data.BoostType.ToString());
                ELLERAFlurry.LogEventWithParams(AppDefs.ANALYTICS_EVENT_BOOST_USED, analytics);
            }
        }
    }

    protected void EndGame()
    {
        // Setting the flag first stops CheckForGameOver from ending the round a second time while
        // the delay runs.
        _gameFinished = true;

        SetUserInputActive(false);
        
        StartCoroutine(GoToResultsMenuAfterDelay(GameDefs.GAME_OVER_DELAY));
    }

    protected IEnumerator GoToResultsMenuAfterDelay(float delay)
    {
        yield return new WaitForSeconds(delay);

        Managers.ApplicationManager.SetState(typeof(ResultsMenuState));
    }

    public void SetUserInputActive(bool state)
    {
        if(_shooterMgrScript)
        {
            _shooterMgrScript.SetFiringEnabled(state);
        }
        
        if(UserInputSetEvent != null)
        {
            UserInputSetEvent(state);
        }
    }

    protected IEnumerator SetUserInputActiveAfterDelay(bool state, float delay)
    {
        yield return new WaitForSeconds(delay);

        SetUserInputActive(state);
    }

    //Special Event Handlers
    protected void SpecialStartHandler(SpecialEventArgs eventArgs)
    {
        switch(eventArgs.SpecialType)
        {
            case GameDefs.eSpecialType.SPECIAL_MEGA_CUBE:
                _gameTimerRunning = false;
                break;
            case GameDefs.eSpecialType.SPECIAL_FREEZE:
                _gameTimerRunning = false;
                break;
        }
    }

    private void SpecialEndHandler(SpecialEventArgs eventArgs)
    {
        switch(eventArgs.SpecialType)
        {
            // At the end of a mega cube special, firing is disabled and the timer stays stopped.
            // Only the end of a freeze special restarts it.
            case GameDefs.eSpecialType.SPECIAL_MEGA_CUBE:
                SetUserInputActive(false);
                break;
            case GameDefs.eSpecialType.SPECIAL_FREEZE:
                _gameTimerRunning = true;
                break;
        }
    }

    private void AllWavesCompleteHandler()
    {
        _allWavesComplete = true;
    }

    /// <summary>
    /// Ends the round only once, after every wave is done and the combo chain timer is exactly 0.
    /// The saved games-completed count is incremented and saved before EndGame runs.
    /// </summary>
    private void CheckForGameOver()
    {
        if(_gameFinished == true)
        {
            return;
        }

        if(_allWavesComplete == false) // check for waves being completed
        {
            return;
        }

        if(_scoreManagerScript.ComboChainTimer != 0 ) // check for combo chains in progress
        {
            return;
        }

        Managers.ApplicationManager.SavedData.TotalGamesCompleted++;
        Managers.ApplicationManager.SavedData.SaveData();

        EndGame();
    }
}
