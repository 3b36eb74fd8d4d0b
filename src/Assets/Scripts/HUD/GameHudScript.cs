/*
 * Builds and drives the in-game heads-up display: Awake loads the pause button, score, clock,
 * point labels, combo chain tab, tutorial panel, particle swarm and aiming line as NGUI prefabs
 * under anchors, and Start finds the in-game, wave and score managers by tag and subscribes to
 * their events. Event handlers mostly record values or show, hide and restyle labels. Update and
 * FixedUpdate poll the managers to scale the combo bar, turn the clock hands, refresh the
 * countdown and tick the score label one point at a time toward the last reported score. Items
 * start off screen; AnimateOn and AnimateOff slide them in and out, the latter raising
 * OnAnimOffEvent once the slide ends. When a combo, rapid-fire run or double-points special ends
 * with points, a burst of particles flies from its label to the score.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class GameHudScript : MonoBehaviour
{
    //Declaring delegate signature
    public delegate void OnAnimOffEventHandler();
    //Declaring delegate
    public OnAnimOffEventHandler OnAnimOffEvent = null;
    //deal with combo chain labels
    protected List<GameObject> _comboChainLightObjList;
    //gameobjects that contain the other game objects
    protected GameObject _pauseButton;
    protected GameObject _hudScoreObj;
    protected GameObject _clockObj;
    protected GameObject _multipliedPointsObj;
    protected GameObject _rapidFirePointsObj;
    protected GameObject _megaCubeHitsObj;
    protected GameObject _comboChainObj;
    protected GameObject _comboChainBarObj;
    protected GameObject _tutorialPanelObj;
    protected GameObject _pointSwarmParticleSystemObj;
    protected GameObject _aimingLineObj;
    //containers for nested gameobjects
    protected UILabel _scoreLabel;
    protected ClockScript _clockScript;
    protected UILabel _multiplierPointsLabel;
    protected UILabel _rapidFirePointsLabel;
    protected UILabel _megaCubeCountLabel;
    protected UILabel _megaCubeTitleLabel;
    protected UILabel _comboChainCountLabel;
    protected UILabel _comboChainPointsLabel;
    protected SwarmParticleSystemScript _pointSwarmParticleSystemScript;
    protected AimingLineScript _aimingLineScript;
    protected GameObject _scoreIcon;

    //scripts for accessing data
    protected InGameManagerScript _inGameManagerScript;
    protected WaveManager _waveMgrScript;
    protected ScoreManagerScript _scoreMgrScript;
    //variables for remembering original scales of scoring UI items
    protected Vector3 _scoreLabelStartScale = new Vector3(0,0,0);
    protected Vector3 _comboLabelStartScale = new Vector3(0,0,0);
    protected Vector3 _rapidFirePointsLabelStartScale = new Vector3(0,0,0);
    protected Vector3 _megaCubeCountLabelStartScale = new Vector3(0,0,0);
    /// <summary>
    /// On-screen Y of the combo tab after the width offset; SlideComboTab compares against it to
    /// skip sliding in when the tab is already there.
    /// </summary>
    protected float _comboChainStartY = 0f;
    protected float _comboChainBarStartScaleX = 0f;

    protected int _lastChainCount = 0;
    protected float _chainLightScale = 1f;
    /// <summary>
    /// Last rapid-fire total shown; a non-zero value at the end of a run triggers the point swarm.
    /// </summary>
    protected int _rapidFirePoints = 0; //memory of actual rapid fire pointss
    protected int _multiplierPoints = 0; //memory of actual multiplier pointss
    /// <summary>
    /// Target score from the score manager; the label is not set directly but ticked toward this
    /// value in UpdateScoreLabel.
    /// </summary>
    protected int _score = 0; //memory of actual score
    //timers dealing with how the UI items update
    protected float scoreUpdateCounter = 0f;
    protected float scoreUpdateDelay = 0.1f;

    /// <summary>
    /// Vertical distance added to on-screen positions to get off-screen ones; the combo tab uses
    /// the larger value so it clears the top edge completely.
    /// </summary>
    protected const float _COMBO_CHAIN_OFF_SCREEN_OFFSET_Y = 90f;
    protected const float _HUD_ITEM_OFF_SCREEN_OFFSET_Y = 50f;
    /// <summary>
    /// Slide durations in seconds; all three HUD items share the same time, so they arrive
    /// together.
    /// </summary>
    protected const float _HUD_ITEM_ANIM_ON_TIME = 0.4f;
    protected const float _HUD_ITEM_ANIM_OFF_TIME = 0.25f;
    protected const iTween.EaseType _HUD_ITEM_ANIM_ON_EASE_TYPE = iTween.EaseType.easeOutSine;
    protected const iTween.EaseType _HUD_ITEM_ANIM_OFF_EASE_TYPE = iTween.EaseType.easeInSine;
    [HideInInspector]
    public float animateOffTime = 0.6f;
    protected Vector3 _pauseBtnOffScreenPos;
    protected Vector3 _scoreOffScreenPos;
    protected Vector3 _clockOffScreenPos;
    protected Vector3 _comboChainOffScreenPos;

    //on screen positions specific to this scene
    protected Vector3 _pauseBtnOnScreenPos = new Vector3(138f, -218f, 0f);
    protected Vector3 _scoreOnScreenPos = new Vector3(-140f, 220f, 0f);
    protected Vector3 _clockOnScreenPos = new Vector3(140f, 220f, 0f);
    protected Vector3 _multiplierPointsOnScreenPos = new Vector3(-134f, 122f, 0f);
    protected Vector3 _rapidFirePointsOnScreenPos = new Vector3(125f, 133f, 0f);
    protected Vector3 _megaCubeHitsOnScreenPos = new Vector3(0f, 82f, 0f);
    protected Vector3 _comboChainOnScreenPos = new Vector3(0f, 212f, 0f);
    protected float _comboChainHiddenOffsetY = 90f;

    protected int _displayingTutorialStageNum;

    protected AudioSource timeCounterAudSource;
    protected int oldSecsLeft;
    protected bool _isPauseMenuAccessible = false;


    /// <summary>
    /// Start point handed to the aiming line in CreateAimingLineScript, in the local space of the
    /// aiming-pointer anchor.
    /// </summary>
    protected Vector2 kAimingLineStartPos = new Vector2(0.0f, -230.0f);

    //called before start but after everything has been initiated.
    private void Awake()
    {
        // Must run first, because every Create call below places its prefab at the on-screen
        // positions this adjusts.
        InitPositions();
        CreatePauseButton();

        CreateScoreObject();
        CreateTimerObject();

        CreateLabels();
        CreateComboChainObject();
        CreateTutorialPanel();
        CreateParticleSystems();
        
        if (!TestDefs.TESTING_TURN_OFF_AIMING_LINE)
        {
            CreateAimingLineScript();
        }
        //storing initial scales of HUD items for media effects based on change to the label
        _scoreLabelStartScale = _scoreLabel.transform.localScale;
        _comboLabelStartScale = _comboChainCountLabel.transform.localScale;
        _rapidFirePointsLabelStartScale = _rapidFirePointsLabel.transform.localScale;
        _megaCubeCountLabelStartScale = _megaCubeCountLabel.transform.localScale;
        _comboChainBarStartScaleX = _comboChainBarObj.transform.localScale.x;
    }

    //runs before the update cycle starts
    private void Start()
    {
        // The managers are looked up by tag here rather than in Awake, so objects created in their
        // own Awake are in place; a missing tag would make FindWithTag return null and the
        // GetComponent call would throw.
        _inGameManagerScript = GameObject.FindWithTag("InGameManager").GetComponent<InGameManagerScript>();
        _waveMgrScript = GameObject.FindWithTag("WaveManager").GetComponent<WaveManager>();
        _scoreMgrScript = GameObject.FindWithTag("ScoreManager").GetComponent<ScoreManagerScript>();
        // Moves the HUD items from the on-screen positions used at creation to their off-screen
        // spots, so a later AnimateOn slides them in.
        PlaceOffScreen();

        // The score and combo labels must hold plain integers, since UpdateScoreLabel and
        // ComboEventHandler parse them with int.Parse.
        _scoreLabel.text = "0";
        _comboChainCountLabel.text = "0";
        _multiplierPointsLabel.enabled = false;
        _rapidFirePointsLabel.enabled = false;
        _megaCubeCountLabel.enabled = false;
        _megaCubeTitleLabel.enabled = false;
        _megaCubeTitleLabel.text = TextDefs.TXT_MEGA_CUBE_HITS_LABEL;

        if (_inGameManagerScript)
        {
            _inGameManagerScript.UserInputSetEvent += UserInputSetEventHandler;
        }

        if (_scoreMgrScript)
        {
            _scoreMgrScript.ScoreChangeEvent += ScoreChangeHandler;
            _scoreMgrScript.RapidFireComboEvent += RapidFireComboHandler;
            _scoreMgrScript.HitMegaCubeEvent += MegaCubeHitHandler;
            _scoreMgrScript.ComboEvent += ComboEventHandler;
            _scoreMgrScript.MultiplierPointsChangeEvent += MultiplierPointsChangeEventHandler;
        }

        if (_waveMgrScript)
        {
            _waveMgrScript.SpecialEndEvent += SpecialEndHandler;
            _waveMgrScript.SpecialStartEvent += SpecialStartHandler;

            // Tutorial popups are only wired up during a tutorial game; outside it the wave
            // manager's tutorial events have no listener here.
            if (TutorialDefs.isGameInTutorial)
            {
                _waveMgrScript.TutorialShouldDisplayPopupEvent += TutorialShouldDisplayPopupHandler;
                _waveMgrScript.TutorialShouldRemovePopupEvent += TutorialShouldRemovePopupHandler;
            }
        }
        // Makes the first score change wait about a tenth of a second of fixed steps before the
        // label starts counting.
        scoreUpdateCounter = scoreUpdateDelay; // wait for a small delay before updating so that the point tallying up anim has a chance to play
    }

    //runs before the monobhaviour is destroyed, but not when adding or subtracting a script
    private void OnDestroy()
    {
        //remove these event handlers, but check to make sure they exist first...
        if (_inGameManagerScript)
        {
            _inGameManagerScript.UserInputSetEvent -= UserInputSetEventHandler;
        }

        if (_scoreMgrScript)
        {
            _scoreMgrScript.ScoreChangeEvent -= ScoreChangeHandler;
            _scoreMgrScript.RapidFireComboEvent -= RapidFireComboHandler;
            _scoreMgrScript.HitMegaCubeEvent -= MegaCubeHitHandler;
            _scoreMgrScript.ComboEvent -= ComboEventHandler;
            _scoreMgrScript.MultiplierPointsChangeEvent -= MultiplierPointsChangeEventHandler;
        }

        if (_waveMgrScript)
        {
            _waveMgrScript.SpecialEndEvent -= SpecialEndHandler;
            _waveMgrScript.SpecialStartEvent -= SpecialStartHandler;
            _waveMgrScript.TutorialShouldDisplayPopupEvent -= TutorialShouldDisplayPopupHandler;
            _waveMgrScript.TutorialShouldRemovePopupEvent -= TutorialShouldRemovePopupHandler;
        }
    }

    /// <summary>
    /// Pushes each on-screen position outward by the NGUI width offset, mirrored per corner, then
    /// derives the off-screen position by shifting vertically away from the screen. For example,
    /// with an offset of (10, 5) the score moves from (-140, 220) to (-150, 225) and its off-screen
    /// spot becomes (-150, 275), while the pause button at the bottom is shifted down instead.
    /// </summary>
    private void InitPositions()
    {
        //offset these initial positions by NGUI Width offset and type of offset
        Vector3 offset = GameDefs.GetOffsetVectorForNGUIWidgets();
        _pauseBtnOnScreenPos += new Vector3(offset.x, -offset.y, 0);
        _scoreOnScreenPos += new Vector3(-offset.x, offset.y, 0);
        _clockOnScreenPos += new Vector3(offset.x, offset.y, 0);
        _comboChainOnScreenPos += new Vector3(0, offset.y, 0);
        _multiplierPointsOnScreenPos += new Vector3(-offset.x, offset.y, 0);
        _rapidFirePointsOnScreenPos += new Vector3(offset.x, offset.y, 0);

        _pauseBtnOffScreenPos = _pauseBtnOnScreenPos + new Vector3(0f, -_HUD_ITEM_OFF_SCREEN_OFFSET_Y, 0f);
        _scoreOffScreenPos = _scoreOnScreenPos + new Vector3(0f, _HUD_ITEM_OFF_SCREEN_OFFSET_Y, 0f);
        _clockOffScreenPos = _clockOnScreenPos + new Vector3(0f, _HUD_ITEM_OFF_SCREEN_OFFSET_Y, 0f);
        _comboChainOffScreenPos = _comboChainOnScreenPos + new Vector3(0f, _COMBO_CHAIN_OFF_SCREEN_OFFSET_Y, 0f);
        _comboChainStartY = _comboChainOnScreenPos.y;
    }

    private void CreatePauseButton()
    {
        // UIButtonMessage will send the message named below to this object when the button is
        // clicked; that is how the private PauseButtonPressed gets called.
        _pauseButton = NGUICustomTools.LoadResourceToAnchor(ResourceDefs.SHARED_BUTTONS_UI + "PauseBtnPrefab", this.gameObject, _pauseBtnOnScreenPos);
        _pauseButton.GetComponent<UIButtonMessage>().target = this.gameObject;
        _pauseButton.GetComponent<UIButtonMessage>().functionName = "PauseButtonPressed";
    }

    private void CreateScoreObject()
    {
        _hudScoreObj = NGUICustomTools.LoadResourceToAnchor(ResourceDefs.GAME_HUD_UI + "HudScorePrefab", this.gameObject, _scoreOnScreenPos);
        _scoreLabel = _hudScoreObj.transform.Find("ScoreLabel").GetComponent<UILabel>();
    }

    private void CreateTimerObject()
    {
        _clockObj = NGUICustomTools.LoadResourceToAnchor(ResourceDefs.SHARED_COMPONENTS_UI + "ClockPrefab", this.gameObject, _clockOnScreenPos);
        _clockScript = _clockObj.GetComponent<ClockScript>();
    }

    private void CreateLabels()
    {
        // Both point counters come from the same prefab, so each is told apart only by the field
        // it is stored in and the anchor position it gets.
        _multipliedPointsObj = NGUICustomTools.LoadResourceToAnchor(ResourceDefs.GAME_HUD_UI + "HudPointsPrefab", this.gameObject, _multiplierPointsOnScreenPos);
        _rapidFirePointsObj = NGUICustomTools.LoadResourceToAnchor(ResourceDefs.GAME_HUD_UI + "HudPointsPrefab", this.gameObject, _rapidFirePointsOnScreenPos);
        _megaCubeHitsObj = NGUICustomTools.LoadResourceToAnchor(ResourceDefs.GAME_HUD_UI + "HudMegaCubeHitsPrefab", this.gameObject, _megaCubeHitsOnScreenPos);

        _multiplierPointsLabel = _multipliedPointsObj.transform.Find("PointsLabel").GetComponent<UILabel>();
        _rapidFirePointsLabel = _rapidFirePointsObj.transform.Find("PointsLabel").GetComponent<UILabel>();
        _megaCubeCountLabel = _megaCubeHitsObj.transform.Find("CounterLabel").GetComponent<UILabel>();
        _megaCubeTitleLabel = _megaCubeHitsObj.transform.Find("HitsLabel").GetComponent<UILabel>();

        // The multiplier label sits on the left and the rapid-fire label on the right; pivoting
        // each on its outer edge keeps the text growing toward the centre of the screen as digits
        // are added.
        _multiplierPointsLabel.pivot = UIWidget.Pivot.Left;
        _rapidFirePointsLabel.pivot = UIWidget.Pivot.Right;
    }

    private void CreateComboChainObject()
    {
        _comboChainObj = NGUICustomTools.LoadResourceToAnchor(ResourceDefs.GAME_HUD_UI + "ComboChainPrefab", this.gameObject, _comboChainOnScreenPos);

        _comboChainBarObj = _comboChainObj.transform.Find("ComboChainBarSprite").gameObject;
        _comboChainCountLabel = _comboChainObj.transform.Find("ComboChainCountLabel").GetComponent<UILabel>();
        _comboChainPointsLabel = _comboChainObj.transform.Find("ComboChainPointsLabel").GetComponent<UILabel>();

        _comboChainLightObjList = new List<GameObject>();
        for (int i = 0; i < 8; i++)
        {
            // Looks up ComboLight1 through ComboLight8 by name; a prefab missing any of them makes
            // Find return null and the .gameObject access throw.
            _comboChainLightObjList.Add(_comboChainObj.transform.Find("ComboLight" + (i + 1)).gameObject);
        }
        // All lights are assumed to share the first light's X scale, which becomes the rest size
        // that SetComboLights pulses from and resets to.
        _chainLightScale = _comboChainLightObjList[0].transform.localScale.x;

        _comboChainObj.transform.Find("ComboChainTitleLabel").GetComponent<UILabel>().text = TextDefs.TXT_COMBO_CHAIN_LABEL;
    }

    private void CreateTutorialPanel()
    {
        // Acts as the parent for the hand and popup objects that TutorialShouldDisplayPopupHandler
        // creates.
        _tutorialPanelObj = NGUICustomTools.LoadResourceToAnchor(ResourceDefs.GAME_HUD_UI + "TutorialPanelPrefab", this.gameObject, Vector3.zero);
    }

    private void CreateParticleSystems()
    {
        _pointSwarmParticleSystemObj = NGUICustomTools.LoadResourceToAnchor(ResourceDefs.MENU_PARTICLES_UI + "PointSwarmParticleSystemPrefab", this.gameObject, Vector3.zero);

        _pointSwarmParticleSystemScript = _pointSwarmParticleSystemObj.GetComponent<SwarmParticleSystemScript>();
    }

    private void CreateAimingLineScript()
    {
        // The aiming line is parented to its own tagged anchor rather than to this HUD, so it is
        // laid out independently of the HUD items.
        GameObject anchorObj = GameObject.FindGameObjectWithTag("NGUIAnchorAimingPointer");
        _aimingLineObj = NGUICustomTools.LoadResourceToAnchor(ResourceDefs.GAME_HUD_UI + "AimingLinePrefab", anchorObj, Vector3.zero);
        _aimingLineScript = _aimingLineObj.GetComponent<AimingLineScript>();
        _aimingLineScript.SetLineStartPosition(kAimingLineStartPos);
        // UserInputSetEventHandler turns it back on when the in-game manager reports that user
        // input is active.
        _aimingLineObj.SetActive(false);    // Disable it as it does an upate with a Input.GetButtonDown, which then plays a sound.
    }

    private void Update()
    {
        // Shrinks the bar in proportion to the remaining combo time: with 1.5 of a maximum 3
        // seconds left and a start width of 200, the bar's X scale becomes 100. At zero the bar
        // keeps its last scale until SlideComboTab collapses it.
        if (_scoreMgrScript.ComboChainTimer > 0)
        {
            float scaleX = (_scoreMgrScript.ComboChainTimer / _scoreMgrScript.MaxComboChainTimer) * _comboChainBarStartScaleX;
            _comboChainBarObj.transform.localScale = new Vector3(scaleX, _comboChainBarObj.transform.localScale.y, _comboChainBarObj.transform.localScale.z);
        }

        // Both hands are driven from the same remaining-time value, the big hand receiving sixty
        // times what the small hand gets.
        _clockScript.SetBigHandTo(_inGameManagerScript.TimeLeft * 60);
        _clockScript.SetSmallHandTo(_inGameManagerScript.TimeLeft);

        //if players press the return/back button on Android, switch app state to the PauseGameState
        if (Input.GetKeyDown(KeyCode.Escape) && _isPauseMenuAccessible)
        {
            Managers.ApplicationManager.SetState(typeof(PauseGameState));
        }
    }

    private void FixedUpdate()
    {
        // Both label updates run on the fixed step, which makes the score count rate tied to
        // Time.fixedDeltaTime rather than the frame rate.
        UpdateTimeLabel();
        UpdateScoreLabel();
    }

    /// <summary>
    /// Rounds time up, so 4.2 seconds shows as 5, and rewrites the countdown only when that whole
    /// number changes. At 5 or below it turns red and pulses; the looping warning sound starts when
    /// the value first drops from above 5 to 5 or below, and is stopped and replaced by the time-up
    /// sound when it drops from above 0 to 0 or below.
    /// </summary>
    protected void UpdateTimeLabel()
    {
        //store old seconds and check new seconds value, because we only want to update label when seconds change
        int secsLeft = (int)Mathf.Ceil(_inGameManagerScript.TimeLeft);
        if (_clockScript.GetCountDownLabelValue() != secsLeft)
        {
            Color labelColor = Color.white;
            if (secsLeft <= 5f)        // 5 sec or less => warning of time running out
            {
                labelColor = Color.red;
            }
            _clockScript.SetCountDownLabel(secsLeft, labelColor);
            
            if (secsLeft <= 5f)
            {
                _clockScript.pulseCountDownLabel(1.2f);
            }

            if (oldSecsLeft > 5 && secsLeft <= 5)
            {
                AudioClip sound = (AudioClip)Resources.Load(AudioDefs.SFX_TIME_WARNING);
                // The returned source is kept so the looping warning can be stopped later in the
                // time-up branch.
                timeCounterAudSource = Managers.AudioManager.PlaySFX(sound, true, AudioDefs.SFX_V_TIME_WARNING);
            }
            else if (oldSecsLeft > 0 && secsLeft <= 0)
            {
                Managers.AudioManager.StopSFX(timeCounterAudSource, 0, true);
                AudioClip sound = (AudioClip)Resources.Load(AudioDefs.SFX_TIME_UP);
                Managers.AudioManager.PlaySFX(sound, false, AudioDefs.SFX_V_TIME_UP);
            }
        }
        // Stored every call, even when the label did not change, so the crossing checks above
        // always compare against the previous fixed step.
        oldSecsLeft = secsLeft;
    }

    /// <summary>
    /// Method that runs every fixed upate cycle to animate the UI text going up to the new score.
    /// </summary>
    protected void UpdateScoreLabel()
    {
        // Reads the displayed value back from the label itself, so the label's text must always be
        // a plain integer.
        int currentScoreInUI = int.Parse(_scoreLabel.text);
        if (currentScoreInUI != _score)
        {
            scoreUpdateCounter -= Time.fixedDeltaTime;
            // Once the counter is below zero it stays there until the label catches up, so the
            // label then moves one point per fixed step; a jump from 0 to 3 with a step of 0.02
            // waits five steps, then shows 1, 2 and 3 on the next three.
            if (scoreUpdateCounter < 0)
            {
                if (currentScoreInUI < _score)
                {
                    currentScoreInUI += 1;
                }
                else if (currentScoreInUI > _score)
                {
                    currentScoreInUI -= 1;
                }
                _scoreLabel.text = currentScoreInUI.ToString();

            }
        }
        else
        {
            // Resetting to zero rather than to scoreUpdateDelay means later changes start counting
            // on the next fixed step instead of after the initial delay.
            scoreUpdateCounter = 0f;
        }
    }

    /// <summary>
    /// Method that runs at the start to place all the HUD items off screen
    /// </summary>
    protected void PlaceOffScreen()
    {
        // Only these four items slide; the point labels and mega cube counter are shown and hidden
        // by enabling their labels instead.
        _pauseButton.transform.localPosition = _pauseBtnOffScreenPos;
        _hudScoreObj.transform.localPosition = _scoreOffScreenPos;
        _clockObj.transform.localPosition = _clockOffScreenPos;
        _comboChainObj.transform.localPosition = _comboChainOffScreenPos;
    }

    #region GameHUD Animations

    /// <summary>
    /// Method that iTween the HUD components to place on the screen
    /// </summary>
    public void AnimateOn()
    {
        //pause ButtonIn
        iTween.MoveTo(_pauseButton, iTween.Hash("position", _pauseBtnOnScreenPos, "time", _HUD_ITEM_ANIM_ON_TIME, "easeType", _HUD_ITEM_ANIM_ON_EASE_TYPE,
                                                "isLocal", true, "ignoretimescale", true));

        //score object in
        iTween.MoveTo(_hudScoreObj, iTween.Hash("position", _scoreOnScreenPos, "time", _HUD_ITEM_ANIM_ON_TIME, "easeType", _HUD_ITEM_ANIM_ON_EASE_TYPE,
                                                "isLocal", true, "ignoretimescale", true));

        //clock in
        iTween.MoveTo(_clockObj, iTween.Hash("position", _clockOnScreenPos, "time", _HUD_ITEM_ANIM_ON_TIME, "easeType", _HUD_ITEM_ANIM_ON_EASE_TYPE,
                                             "isLocal", true, "ignoretimescale", true));

        // Re-enables the pause button's collider and the back-key pause only after the slide-in
        // has been started.
        ActivateButtons(true);
    }

    /// <summary>
    /// Method that iTween the HUD compoenents off the screen.
    /// </summary>
    public void AnimateOff()
    {
        //pause button out
        iTween.MoveTo(_pauseButton, iTween.Hash("position", _pauseBtnOffScreenPos, "time", _HUD_ITEM_ANIM_OFF_TIME, "easeType", _HUD_ITEM_ANIM_OFF_EASE_TYPE,
                                                "isLocal", true, "ignoretimescale", true));

        //score object out
        iTween.MoveTo(_hudScoreObj, iTween.Hash("position", _scoreOffScreenPos, "time", _HUD_ITEM_ANIM_OFF_TIME, "easeType", _HUD_ITEM_ANIM_OFF_EASE_TYPE,
                                                "isLocal", true, "ignoretimescale", true));

        //clock out
        iTween.MoveTo(_clockObj, iTween.Hash("position", _clockOffScreenPos, "time", _HUD_ITEM_ANIM_OFF_TIME, "easeType", _HUD_ITEM_ANIM_OFF_EASE_TYPE,
                                             "isLocal", true, "ignoretimescale", true,
                                             "oncomplete", "AnimOffComplete", "oncompletetarget", this.gameObject));

        ActivateButtons(false);
    }

    /// <summary>
    /// Disabling the collider stops NGUI from delivering clicks to the pause button, and the flag
    /// gates both the click handler and the back key in Update.
    /// </summary>
    public void ActivateButtons(bool activate)
    {
        _isPauseMenuAccessible = activate;
        _pauseButton.collider.enabled = activate;
    }

    /// <summary>
    /// Runs as a coroutine so it can wait briefly after stopping the current tween before starting
    /// a new one on the same object. Sliding on does nothing when the tab is already at its
    /// on-screen Y; sliding off always collapses the bar and restarts the slide. These tweens do
    /// not ignore the time scale, unlike the main HUD slides.
    /// </summary>
    protected IEnumerator SlideComboTab(bool slideOn)
    {
        if (slideOn)
        {
            //when anim is on, make sure we are not already in the "on" position
            if (_comboChainObj.transform.localPosition.y != _comboChainStartY)
            {
                iTween.Stop(_comboChainObj);
                yield return new WaitForSeconds(0.02f);  //wait a little bit to make sure iTween has been stopped
                iTween.MoveTo(_comboChainObj, iTween.Hash("position", _comboChainOnScreenPos, "time", _HUD_ITEM_ANIM_ON_TIME, "easeType", _HUD_ITEM_ANIM_ON_EASE_TYPE,
                                                "isLocal", true));
            }
        }
        else
        {           
            //animate the bar going away as well
            _comboChainBarObj.transform.localScale = new Vector3(0.01f, _comboChainBarObj.transform.localScale.y, _comboChainBarObj.transform.localScale.z);
            iTween.Stop(_comboChainObj);
            yield return new WaitForSeconds(0.02f);  //wait a little bit to make sure iTween has been stopped
            iTween.MoveTo(_comboChainObj, iTween.Hash("position", _comboChainOffScreenPos, "time", _HUD_ITEM_ANIM_OFF_TIME, "easeType", _HUD_ITEM_ANIM_OFF_EASE_TYPE,
                                                "isLocal", true));
        }
    }

    //turn off the combo bar when there is only one kill
    protected void HideComboBar()
    {
        StartCoroutine(SlideComboTab(false));
    }

    #endregion

    #region Combo Chain Area

    /**
     * Function that sets the number of combo chain indicators to be lit up
     */ 
    protected void SetComboLights(int count)
    {
        int comboLightTotal = 8;
        for (int i = 1; i <= comboLightTotal; i++)
        {
            if (i <= count)
            {
                _comboChainLightObjList[i - 1].GetComponent<UISprite>().spriteName = "comboBulbOn";

                //play the combo light animation when the last light is lit
                if (i == count || count >= 8f)
                {
                    // Stopping any running scale tween and snapping back to rest size first keeps
                    // repeated pulses from starting at an already enlarged scale.
                    iTween.Stop(_comboChainLightObjList[i - 1]);
                    _comboChainLightObjList[i - 1].transform.localScale = new Vector3(_chainLightScale, _chainLightScale, 1);
                    iTween.ScaleTo(_comboChainLightObjList[i - 1], iTween.Hash("time", 0.1f, "x", _chainLightScale * 2f, "y", _chainLightScale * 2f, "easeType", iTween.EaseType.linear));
                    // The second tween is delayed by the first tween's length so the light shrinks
                    // back only after reaching double size.
                    iTween.ScaleTo(_comboChainLightObjList[i - 1], iTween.Hash("delay", 0.1f, "time", 0.1f, "x", _chainLightScale, "y", _chainLightScale, "easeType", iTween.EaseType.linear));
                }
            }
            else
            {
                iTween.Stop(_comboChainLightObjList[i - 1]);
                _comboChainLightObjList[i - 1].transform.localScale = new Vector3(_chainLightScale, _chainLightScale, 1);
                _comboChainLightObjList[i - 1].GetComponent<UISprite>().spriteName = "comboBulbOff";
            }
        }
    }

    #endregion

    #region Event Handlers

    protected void UserInputSetEventHandler(bool active)
    {
        // Shows the aiming line only while the in-game manager reports that input is active.
        _aimingLineObj.SetActive(active);
    }

    protected void ScoreChangeHandler(int score)
    {
        // Only records the target; UpdateScoreLabel animates the label toward it.
        _score = score;
    }

    /// <summary>
    /// Method that handles the combo chain event
    /// </summary>
    /// <param name="eventArgs"> The combo event arguments </param>
    protected void ComboEventHandler(ComboEventArgs eventArgs)
    {
        // A chain of one does not count as a combo here; the tab appears only from two hits
        // upward, and anything less clears the lights and hides the tab.
        if (eventArgs.ComboChainCount > 1)
        {
            // The count label pops to 1.1 times its start scale and eases back over 0.3 seconds
            // only when the chain grew compared with the number currently shown.
            if (eventArgs.ComboChainCount > int.Parse(_comboChainCountLabel.text))
            {
                _comboChainCountLabel.transform.localScale = _comboLabelStartScale;
                _comboChainCountLabel.gameObject.transform.localScale *= 1.1f;
                iTween.Stop(_comboChainCountLabel.gameObject);
                iTween.ScaleTo(_comboChainCountLabel.gameObject, iTween.Hash("scale", _comboLabelStartScale, "time", 0.3f, "easetype", iTween.EaseType.easeOutQuad));
            }

            _comboChainCountLabel.text = eventArgs.ComboChainCount.ToString();
            _comboChainPointsLabel.text = "+" + PointDefs.GetPointsForComboChain(eventArgs.ComboChainCount);
            
            SetComboLights(eventArgs.ComboChainCount);

            StartCoroutine(SlideComboTab(true));
        }
        else
        {
            SetComboLights(0);
            HideComboBar(); 
        }

        //if the combo chain was reset, fly the points to the hud and set the labels appropriately
        if (eventArgs.ComboChainCount == 0 && _lastChainCount > 1)
        {
            _pointSwarmParticleSystemScript.source = _comboChainObj.transform.position + new Vector3(0, 0, -0.5f);
            _pointSwarmParticleSystemScript.destination = _hudScoreObj.transform.position + new Vector3(0, 0, -0.5f);
            _pointSwarmParticleSystemScript.angle = 0;
            _pointSwarmParticleSystemScript.rndAngle = 20;
            _pointSwarmParticleSystemScript.UIWidgetDepth = 10;
            _pointSwarmParticleSystemScript.Emit(15);
        }

        // Remembered so the next event can tell whether a displayed combo has just ended.
        _lastChainCount = eventArgs.ComboChainCount;
    }

    protected void RapidFireComboHandler(int points)
    {
        // Zero marks the end of a rapid-fire run: any points shown fly to the score and the label
        // is hidden.
        if (points == 0)
        {
            if (_rapidFirePoints > 0)
            {
                _pointSwarmParticleSystemScript.source = _rapidFirePointsLabel.transform.position + new Vector3(0, 0, -0.5f);
                _pointSwarmParticleSystemScript.destination = _hudScoreObj.transform.position + new Vector3(0, 0, -0.5f);
                _pointSwarmParticleSystemScript.angle = 0;
                _pointSwarmParticleSystemScript.rndAngle = 20;
                _pointSwarmParticleSystemScript.UIWidgetDepth = 10;
                _pointSwarmParticleSystemScript.Emit(15);
            }

            _rapidFirePointsLabel.enabled = false;
        }
        else
        {
            if (_rapidFirePointsLabel.enabled == false)
            {
                _rapidFirePointsLabel.enabled = true;
            }

            // The label holds text like "+25"; int.Parse accepts the leading plus sign, so this
            // compares against the number last shown, and only an increase triggers the 0.2 second
            // pop.
            if (points > int.Parse(_rapidFirePointsLabel.text))
            {
                _rapidFirePointsLabel.transform.localScale = _rapidFirePointsLabelStartScale;
                _rapidFirePointsLabel.gameObject.transform.localScale *= 1.1f;
                iTween.Stop(_rapidFirePointsLabel.gameObject);
                iTween.ScaleTo(_rapidFirePointsLabel.gameObject, iTween.Hash("scale", _rapidFirePointsLabelStartScale, "time", 0.2f, "easetype", iTween.EaseType.easeOutQuad));
            }

            _rapidFirePointsLabel.text = "+" + points.ToString();
            _rapidFirePoints = points;
        }
    }

    /// <summary>
    /// Method that handles the mega cube hit event
    /// </summary>
    /// <param name="eventArgs"> Event arguments </param>
    protected void MegaCubeHitHandler(ScoreEventArgs eventArgs)
    {
        // Zero points hide both mega cube labels; any other value shows the hit count.
        if (eventArgs.Points == 0)
        {
            _megaCubeCountLabel.enabled = false;
            _megaCubeTitleLabel.enabled = false;
        }
        else
        {
            // The alpha check catches labels that EndMegaCube faded to zero while leaving them
            // enabled; either case restores full opacity and the starting red count colour.
            if (_megaCubeCountLabel.enabled == false || _megaCubeTitleLabel.alpha == 0f)
            {
                _megaCubeCountLabel.enabled = true;
                _megaCubeCountLabel.color = new Color(1f, 0.08f, 0.08f, 1f);
                _megaCubeTitleLabel.enabled = true;
                _megaCubeTitleLabel.alpha = 1f;
            }

            // Reaching exactly GameDefs.SPECIAL_MEGA_CUBE_HITS gives a larger 1.5 times pop and
            // switches the count to green.
            if (eventArgs.Points == GameDefs.SPECIAL_MEGA_CUBE_HITS)
            {
                _megaCubeCountLabel.transform.localScale = _megaCubeCountLabelStartScale;
                _megaCubeCountLabel.gameObject.transform.localScale *= 1.5f;
                iTween.Stop(_megaCubeCountLabel.gameObject);
                iTween.ScaleTo(_megaCubeCountLabel.gameObject, iTween.Hash("scale", _megaCubeCountLabelStartScale, "time", _HUD_ITEM_ANIM_ON_TIME, "easetype", iTween.EaseType.easeOutQuad));
                _megaCubeCountLabel.color = new Color(0.18f, 1.0f, 0.24f, 1.0f);
            }
            _megaCubeCountLabel.text = "+" + eventArgs.Points.ToString();
        }
    }

    /// <summary>
    /// Method that handles the power up event
    /// </summary>
    /// <param name="points"> Number of points received from special: double points</param>
    protected void MultiplierPointsChangeEventHandler(int points)
    {
        // The text is updated even for zero, but the label is only shown while the total is
        // positive.
        _multiplierPointsLabel.text = "+" + points.ToString();
        _multiplierPointsLabel.enabled = points > 0;
        _multiplierPoints = points;
    }

    protected void SpecialStartHandler(SpecialEventArgs eventArgs)
    {
        //ignore the other two specials since they aren't displayed prominently in the HUD for the player
        switch (eventArgs.SpecialType)
        {
            case GameDefs.eSpecialType.SPECIAL_DOUBLE_POINTS:
                StartDoublePoints();
                break;
        }
    }

    protected void SpecialEndHandler(SpecialEventArgs eventArgs)
    {
        switch (eventArgs.SpecialType)
        {
            case GameDefs.eSpecialType.SPECIAL_DOUBLE_POINTS:
                EndDoublePoints();
                break;
            case GameDefs.eSpecialType.SPECIAL_MEGA_CUBE:
                EndMegaCube();
                break;
        }
    }

    protected void StartDoublePoints()
    {
        // The label is shown at once with empty text when nothing has been earned yet, and is
        // filled later by MultiplierPointsChangeEventHandler.
        _multiplierPointsLabel.enabled = true;
        if (_multiplierPoints == 0)
        {
            _multiplierPointsLabel.text = string.Empty;
        }
        else
        {
            _multiplierPointsLabel.text = "+" + _multiplierPoints.ToString();
        }
    }

    protected void EndDoublePoints()
    {
        //fly the points from the power up into the main score
        if (_multiplierPoints > 0)
        {
            _pointSwarmParticleSystemScript.source = _multiplierPointsLabel.transform.position + new Vector3(0, 0, -0.5f);
            _pointSwarmParticleSystemScript.destination = _hudScoreObj.transform.position + new Vector3(0, 0, -0.5f);
            _pointSwarmParticleSystemScript.angle = 0;
            _pointSwarmParticleSystemScript.rndAngle = 20;
            _pointSwarmParticleSystemScript.UIWidgetDepth = 10;
            _pointSwarmParticleSystemScript.Emit(15);
        }

        _multiplierPointsLabel.enabled = false;
        _multiplierPoints = 0;
    }

    /// <summary>
    /// Method that ends the mega cube: 
    /// </summary>
    protected void EndMegaCube()
    {
        // Fades both mega cube labels from 1 to 0 over half a second after a 0.4 second delay;
        // iTween sends each interpolated value to SetMegaHitLabelsAlpha by name, so that method
        // must keep its name and single float parameter.
        iTween.ValueTo(this.gameObject, iTween.Hash("delay", _HUD_ITEM_ANIM_ON_TIME, "onupdate", "SetMegaHitLabelsAlpha", "onupdatetarget", this.gameObject, "from", 1f, "to", 0f, "time", 0.5f, "easetype", iTween.EaseType.easeInExpo));
    }

    protected void SetMegaHitLabelsAlpha(float val)
    {
        // The labels stay enabled at zero alpha, which MegaCubeHitHandler checks to bring them
        // back.
        _megaCubeTitleLabel.alpha = val;
        _megaCubeCountLabel.alpha = val;
    }

    /// <summary>
    /// Method that handles the tutorial popup request
    /// </summary>
    /// <param name="tutorialNumber"> tutorial number is 1 or 2 </param>
    /// <param name="tutorialSection"> tutorial section is the section of the current tutorial </param>
    protected void TutorialShouldDisplayPopupHandler(int tutorialNumber, int tutorialSection)
    {
        Vector3 handPosition= Vector3.zero;
        Vector3 textPosition = Vector3.zero;
        string textToDisplay = null;


        switch (tutorialNumber)
        {
            case 1:
                switch (tutorialSection)
                {
                    case 1:
                        handPosition = new Vector3(0, 10f, 0f);
                        textPosition = new Vector3(0, 120f, 0f);
                        textToDisplay = TextDefs.TXT_POP_UP_TUT_1_SECTION_1_DESC;
                        // Section 1 brings the touch line in and section 2 takes it out; later
                        // sections leave the touch line unchanged.
                        _tutorialPanelObj.GetComponent<TutorialPanelScript>().AnimateTouchLineIn();
                        break;
                    case 2:
                        textPosition = new Vector3(0f, -60f, 0f);
                        textToDisplay = TextDefs.TXT_POP_UP_TUT_1_SECTION_2_DESC;
                        _tutorialPanelObj.GetComponent<TutorialPanelScript>().AnimateTouchLineOut();
                        break;
                    case 3:
                        handPosition = new Vector3(0, 70f, 0f);
                        textPosition = new Vector3(0, -60f, 0f);
                        textToDisplay = TextDefs.TXT_POP_UP_TUT_1_SECTION_3_DESC;
                        break;
                    case 4:
                        handPosition = new Vector3(-70, 0, 0f);
                        textPosition = new Vector3(30, 120f, 0f);
                        textToDisplay = TextDefs.TXT_POP_UP_TUT_1_SECTION_4_DESC;
                        break;
                    case 5:
                        handPosition = new Vector3(70, 0, 0f);
                        textPosition = new Vector3(-30, 120f, 0f);
                        textToDisplay = TextDefs.TXT_POP_UP_TUT_1_SECTION_5_DESC;
                        break;
                    case 6:
                        handPosition = new Vector3(0, 70, 0f);
                        textPosition = new Vector3(0, -70f, 0f);
                        textToDisplay = TextDefs.TXT_POP_UP_TUT_1_SECTION_6_DESC;
                        break;
                    case 7:
                        handPosition = new Vector3(-33, -70, 0f);
                        textPosition = new Vector3(50f, 70f, 0f);
                        textToDisplay = TextDefs.TXT_POP_UP_TUT_1_SECTION_7_DESC;
                        break;
                    case 8:
                        textPosition = new Vector3(0f, 120f, 0f);
                        textToDisplay = TextDefs.TXT_POP_UP_TUT_1_SECTION_8_DESC;
                        break;
                }
                break;
        }

        if (handPosition != Vector3.zero)
        {
            GameObject handObj;
            // The hand is parented under the tutorial panel with unit scale, and the fixed name is
            // what TutorialShouldRemovePopupHandler later searches for.
            handObj = Instantiate(Resources.Load(ResourceDefs.GAME_HUD_UI + "TutorialHandPrefab")) as GameObject;
            handObj.transform.parent = _tutorialPanelObj.transform;
            handObj.transform.localScale = new Vector3(1f, 1f, 1f);
            handObj.name = "TutorialHandObject";
            handObj.transform.localPosition = handPosition;
        }

        // Text is only shown when a section set both a non-zero position and a message.
        if(textPosition != Vector3.zero && textToDisplay != null)
        {
            GameObject textObj;
            textObj = Instantiate(Resources.Load(ResourceDefs.GAME_HUD_UI + "TutorialPopupPrefab")) as GameObject;
            textObj.transform.parent = _tutorialPanelObj.transform;
            textObj.transform.localScale = new Vector3(1f, 1f, 1f);
            // Named so the removal handler can find it by name; the popup then receives its text
            // and plays its own slide-in.
            textObj.name = "TutorialTextObject";
            textObj.transform.localPosition = textPosition;

            textObj.GetComponent<TutorialPopup>().SetPopupText(textToDisplay);
            textObj.GetComponent<TutorialPopup>().AnimateOn();
        }
    }

    /// <summary>
    /// Method that handles the tutorial popup removal request
    /// </summary>
    /// <param name="tutorialNumber"> the tutorial number, 1 or 2 </param>
    /// <param name="tutorialSection"> the tutorial section </param>
    protected void TutorialShouldRemovePopupHandler(int tutorialNumber, int tutorialSection)
    {
        // GameObject.Find searches the whole scene by name and only returns active objects, so
        // removal depends on the names set when the popup was created; the tutorial number and
        // section arguments are not used.
        GameObject handObj = GameObject.Find("TutorialHandObject");
        GameObject textObj = GameObject.Find("TutorialTextObject");

        Destroy(handObj);

        if (textObj != null)
        {
            // The text is asked to animate off rather than destroyed here, whereas the hand is
            // destroyed at once.
            textObj.GetComponent<TutorialPopup>().AnimateOff();
        }
    }

    #endregion

    /// <summary>
    /// Helper method to repost the animate off complete back to base scene
    /// </summary>
    public void AnimOffComplete()
    {
        // Called by iTween through the oncomplete message set in AnimateOff; with no listener
        // assigned, completion is ignored.
        if (OnAnimOffEvent != null)
        {
            OnAnimOffEvent();
        }
    }

    /// <summary>
    /// Method that handles the pause menu button pressed message
    /// </summary>
    private void PauseButtonPressed()
    {
        // Ignores presses while the HUD is off or sliding away, matching the back-key check in
        // Update.
        if (_isPauseMenuAccessible)
        {
            Managers.ApplicationManager.SetState(typeof(PauseGameState));
        }
    }

}
