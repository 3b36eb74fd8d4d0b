/*
 * Builds the main menu out of NGUI prefabs under this object and slides it on and off the screen
 * with iTween. Awake first computes each widget's on-screen position (a fixed base plus a screen
 * offset) and its off-screen position, then loads the logo, character, buttons, audio checkboxes
 * and hidden popups, snaps them into place and caches a Chartboost interstitial that Start shows.
 * Button presses come back through UIButtonMessage by method name and are passed on as navigation
 * delegates that other code subscribes to. Popups pause the menu by disabling button colliders.
 * The daily challenge button is rebuilt whenever the challenge state changes.
 */
using System.Collections;
using UnityEngine;


public class MainMenuScript : MonoBehaviour
{
    /// <summary>
    /// Raised when the logo's exit tween ends. Every exit tween uses the same time and zero delay,
    /// so at that point the whole menu has left the screen.
    /// </summary>
    public delegate void AnimationCompleteHandler();
    public AnimationCompleteHandler AnimateOffCompleteEvent;
  
    /// <summary>
    /// These delegates are only raised here, never handled. Each is null-checked, so a press with
    /// no subscriber does nothing.
    /// </summary>
    public delegate void NavigationEventHandler();
    public NavigationEventHandler NavigatePlayEvent;
    public NavigationEventHandler NavigateShopEvent;
    public NavigationEventHandler NavigateHighscoresEvent;
    public NavigationEventHandler NavigateAchievementsEvent;
    public NavigationEventHandler NavigateDailyChallengeEvent;

    // UI Objects
    private GameObject _playBtnObj = null;
    /// <summary>
    /// Filled by the Create methods during Awake. The placement, animation and ActivateButtons
    /// methods use these without null checks, so they must not run before Awake.
    /// </summary>
    private GameObject _gameLogoObj = null;
    private GameObject _storeBtnObj = null;
    private GameObject _highscoreBtnObj = null;
    private GameObject _achievementsBtnObj = null;
    private GameObject _characterObj = null;

    /// <summary>
    /// Each checkbox takes its checked state from saved data once, at creation.
    /// </summary>
    private GameObject _musicUICheckboxObj = null;
    private GameObject _soundUICheckboxObj = null;

    /// <summary>
    /// The energy info box and the no-more-energy popup are created only when
    /// AppDefs.kEnergyMechanicEnabled is true; otherwise these fields and their scripts stay null.
    /// </summary>
    private GameObject _energyInfoBoxObj = null;
    private GameObject _noMoreEnergyPopupObj = null;
    private GameObject _dailyChallengeBtnObj = null;
    private GameObject _dailyChallengePopupObj = null;

    protected CharacterScript _characterScript = null;
    protected GameLogoScript _gameLogoScript = null;
    protected EnergyInfoBoxScript _energyInfoBoxScript = null;
    protected NoMoreEnergyPopupScript _noMoreEnergyPopupScript = null;
    protected DailyChallengePopupScript _dailyChallengePopupScript = null;

    // positioning
    protected Vector3 _logoOnScreenPosition = new Vector3(0, 166, 0);
    /// <summary>
    /// Base positions in the anchor's local space. InitPositions adds the screen offset to them in
    /// place, so a second run would add the offset again.
    /// </summary>
    protected Vector3 _playButtonOnScreenPosition = new Vector3(0, -50, 0);
    protected Vector3 _dailyChallengeButtonOnScreenPosition = new Vector3(0, -120, 0);
    protected Vector3 _storeButtonOnScreenPosition = new Vector3(-116, -190, 0);
    protected Vector3 _highscoreButtonOnScreenPosition = new Vector3(0, -190, 0);
    protected Vector3 _achievementButtonOnScreenPosition = new Vector3(116, -190, 0);
    protected Vector3 _musicButtonOnScreenPosition = new Vector3(138, 220, 0);
    protected Vector3 _sfxButtonOnScreenPosition = new Vector3(100, 220, 0);
    protected Vector3 _characterOnScreenPosition = new Vector3(94, -78, 10);

    /// <summary>
    /// Derived in InitPositions from the final on-screen positions: 200 up for the logo and audio
    /// checkboxes, 250 down for the buttons, 400 right for the character.
    /// </summary>
    protected Vector3 _logoOffScreenPosition;
    protected Vector3 _playButtonOffScreenPosition;
    protected Vector3 _dailyChallengeButtonOffScreenPosition;
    protected Vector3 _storeButtonOffScreenPosition;
    protected Vector3 _highscoreButtonOffScreenPosition;
    protected Vector3 _achievementButtonOffScreenPosition;
    protected Vector3 _musicButtonOffScreenPosition;
    protected Vector3 _sfxButtonOffScreenPosition;
    protected Vector3 _characterOffScreenPosition;

    /// <summary>
    /// Both popups are loaded here and then hidden. They appear through their own AnimateOn and are
    /// never moved by this script.
    /// </summary>
    protected Vector3 _popupOnScreenPosition = new Vector3(0, 0, -300);
    /// <summary>
    /// Seconds to wait before the menu slides back on after the daily challenge popup closes.
    /// </summary>
    protected float kDailyChallengeAnimateOffDelay = 0.2f;


    //##############################################################################################
    // animation variables
    //##############################################################################################
    protected static float _animOnTime  = 0.30f;
    /// <summary>
    /// Tween durations in seconds.
    /// </summary>
    protected static float _animOffTime = 0.25f;

    /// <summary>
    /// Static initializers run in declaration order, so these public copies read 0.25 and 0.30.
    /// Later changes to the protected fields are not reflected in them.
    /// </summary>
    [HideInInspector]
    public static float ANIM_OFF_TIME   = _animOffTime;
    [HideInInspector]
    public static float ANIM_ON_TIME    = _animOnTime;


    //##############################################################################################
    // MonoBehavior methods
    //##############################################################################################
    private void Awake()
    {
        // Must come first, because each Create method loads its prefab at an on-screen position
        // computed here.
        InitPositions();

        CreateLogo();

        CreateCharacter();

        CreatePlayButton();

        CreateDailyChallengeButton();

        CreateShopButton();

        CreateHighScoreButton();

        CreateAchievementsButton();

        CreateSoundCheckbox();

        CreateMusicCheckbox();

        // Subscribes to the daily challenge popup's back event; OnDestroy removes that
        // subscription.
        CreatePopups();

        if (AppDefs.kEnergyMechanicEnabled)
        {
            CreateEnergyInfoBox();
        }

        // Needs every widget created above. It snaps them to their final places and parks the
        // locked buttons off screen.
        PlaceMenuOnScreen();

        // Cached here so that Start can show it. If nothing is cached by then, Start shows
        // nothing.
        Chartboost.cacheInterstitial("CBInterstitialMainMenu");

        // Static event; unsubscribed in OnDestroy.
        ChallengeManager.DailyChallengeEndedEvent += DailyChallengeEnded;
    }

    private void Start()
    {
        InitIddiction();
        ShowChartboostInterstitial();
    }

    //##############################################################################################
    // Initilization methods
    //##############################################################################################
    private void InitPositions()
    {
        // Example with offset (20,30,0): the logo moves from (0,166) to (0,196), and the store
        // button moves from (-116,-190) to (-136,-220). With a positive offset, widgets move away
        // from the centre toward the edges.
        Vector3 ngui_offset = GameDefs.GetOffsetVectorForNGUIWidgets();

        if (!PlayerDefs.AreDailyChallengesActive())
        {
            // Without daily challenges, the play button starts at (0,-106) instead of (0,-50)
            // before the offset is added.
            _playButtonOnScreenPosition += new Vector3(0, -56, 0);
        }

        _logoOnScreenPosition               += new Vector3(0, ngui_offset.y, 0);
        _playButtonOnScreenPosition         += new Vector3(0, -ngui_offset.y, 0);
        _dailyChallengeButtonOnScreenPosition += new Vector3(0, -ngui_offset.y, 0);
        _storeButtonOnScreenPosition        += new Vector3(-ngui_offset.x, -ngui_offset.y, 0);
        _highscoreButtonOnScreenPosition    += new Vector3(0, -ngui_offset.y, 0);
        _achievementButtonOnScreenPosition  += new Vector3(ngui_offset.x, -ngui_offset.y, 0);
        _musicButtonOnScreenPosition        += new Vector3(ngui_offset.x, ngui_offset.y, 0);
        _sfxButtonOnScreenPosition          += new Vector3(ngui_offset.x, ngui_offset.y, 0);
        _characterOnScreenPosition          += new Vector3(0, -ngui_offset.y, 0);

        // calculate the off screen positions
        _logoOffScreenPosition              = _logoOnScreenPosition + new Vector3(0, 200, 0);
        // Computed after the offset, so each off-screen point stays a fixed distance from its
        // adjusted on-screen point. For example, a play button at (0,-80) gets (0,-330).
        _playButtonOffScreenPosition        = _playButtonOnScreenPosition + new Vector3(0, -250, 0);
        _dailyChallengeButtonOffScreenPosition = _dailyChallengeButtonOnScreenPosition + new Vector3(0, -250, 0);
        _storeButtonOffScreenPosition       = _storeButtonOnScreenPosition + new Vector3(0, -250f, 0);
        _highscoreButtonOffScreenPosition   = _highscoreButtonOnScreenPosition + new Vector3(0, -250f, 0);
        _achievementButtonOffScreenPosition = _achievementButtonOnScreenPosition + new Vector3(0, -250f, 0);
        _musicButtonOffScreenPosition       = _musicButtonOnScreenPosition + new Vector3(0, 200, 0);
        _sfxButtonOffScreenPosition         = _sfxButtonOnScreenPosition + new Vector3(0, 200, 0);
        // The character leaves sideways, 400 to the right, rather than vertically.
        _characterOffScreenPosition         = _characterOnScreenPosition + new Vector3(400, 0, 0);
    }

    protected void InitIddiction()
    {
    }

    /// <summary>
    /// Shows only an interstitial already cached for this location. Nothing is requested or cached
    /// here.
    /// </summary>
    protected void ShowChartboostInterstitial()
    {
        if (Chartboost.hasCachedInterstitial("CBInterstitialMainMenu"))
        {
            Chartboost.showInterstitial("CBInterstitialMainMenu");
        }
    }

    //##############################################################################################
    // Clean up methods
    //##############################################################################################
    protected void OnDestroy()
    {
        // Null check covers the case where the object is destroyed before CreatePopups ran.
        if (_dailyChallengePopupScript != null) {
            _dailyChallengePopupScript.NavigateBackEvent -= DailyChallengePopupCloseEventHandler;
        }

        // Without this, the static event would keep calling DailyChallengeEnded on a destroyed
        // menu.
        ChallengeManager.DailyChallengeEndedEvent -= DailyChallengeEnded;
    }

    //##############################################################################################
    // access methods
    //##############################################################################################
    protected void SetPaused(bool pause)
    {
        // Pausing only toggles button colliders. Tweens and the Escape check in Update keep
        // running.
        ActivateButtons(!pause);
    }

    //##############################################################################################
    // creation and initial placement methods
    //##############################################################################################
    private void CreateLogo()
    {
        // Each widget is loaded under this object at its on-screen position.
        _gameLogoObj = NGUICustomTools.LoadResourceToAnchor(ResourceDefs.MAIN_MENU_UI + "GameLogoPrefab", gameObject, _logoOnScreenPosition);
        _gameLogoScript = _gameLogoObj.GetComponent<GameLogoScript>();
        _gameLogoScript.StartSparkleAnimation();
    }

    private void CreateCharacter()
    {
        _characterObj = NGUICustomTools.LoadResourceToAnchor(ResourceDefs.SHARED_COMPONENTS_UI + "CharacterPrefab", gameObject, _characterOnScreenPosition);
        _characterScript = _characterObj.GetComponent<CharacterScript>();
        _characterScript.SetCharacterStateToNormal();
    }

    private void CreatePlayButton()
    {
        _playBtnObj = NGUICustomTools.LoadResourceToAnchor(ResourceDefs.SHARED_BUTTONS_UI + "PlayBtnPrefab", gameObject, _playButtonOnScreenPosition);
        // UIButtonMessage calls functionName on target by name, so renaming a handler means
        // changing this string too.
        _playBtnObj.GetComponent<UIButtonMessage>().target = gameObject;
        _playBtnObj.GetComponent<UIButtonMessage>().functionName = "PlayButtonPressed";
    }

    /// <summary>
    /// Called from Awake, after the popup closes and when a challenge ends; each later call
    /// replaces the existing button.
    /// </summary>
    protected void CreateDailyChallengeButton()
    {
        Vector3 buttonLocation = _dailyChallengeButtonOnScreenPosition;
        Vector3 buttonScale = new Vector3(1, 1, 1);

        // On a rebuild, the new button keeps the old one's current position and scale, so it does
        // not jump. On the first call there is no old button, so it uses the on-screen position
        // and unit scale.
        if (_dailyChallengeBtnObj != null)
        {
            buttonLocation = _dailyChallengeBtnObj.transform.localPosition;
            buttonScale = _dailyChallengeBtnObj.transform.localScale;
            // Unity defers the actual destroy to the end of the frame; the field is reassigned
            // just below.
            Destroy(_dailyChallengeBtnObj);
        }

        // Prefab choice: completed today gives Complete; otherwise, not yet viewed gives New;
        // otherwise Old. Completion wins even if the popup was never viewed.
        string buttonPrefab = "DailyChallengeOldBtnPrefab";
        if (ChallengeManager.DailyChallengeHasTodaysBeenCompleted()) {
            buttonPrefab = "DailyChallengeCompleteBtnPrefab";
        } else if (!Managers.ApplicationManager.SavedData.DailyChallengeViewed) {
            buttonPrefab = "DailyChallengeNewBtnPrefab";
        }

        _dailyChallengeBtnObj = NGUICustomTools.LoadResourceToAnchor(
                                        ResourceDefs.SHARED_BUTTONS_UI + buttonPrefab,
                                        gameObject,
                                        buttonLocation);
        // Scale is reapplied because the new prefab loads at its own scale.
        _dailyChallengeBtnObj.transform.localScale = buttonScale;
        _dailyChallengeBtnObj.GetComponent<UIButtonMessage>().target = gameObject;
        _dailyChallengeBtnObj.GetComponent<UIButtonMessage>().functionName = "DailyChallengeButtonPressed";
    }

    private void CreateShopButton()
    {
        _storeBtnObj = NGUICustomTools.LoadResourceToAnchor(ResourceDefs.SHARED_BUTTONS_UI + "ShopBtnPrefab", gameObject, _storeButtonOnScreenPosition);
        _storeBtnObj.GetComponent<UIButtonMessage>().target = gameObject;
        _storeBtnObj.GetComponent<UIButtonMessage>().functionName = "ShopButtonPressed";
    }

    private void CreateHighScoreButton()
    {
        _highscoreBtnObj = NGUICustomTools.LoadResourceToAnchor(ResourceDefs.SHARED_BUTTONS_UI + "HighscoreBtnPrefab", gameObject, _highscoreButtonOnScreenPosition);
        _highscoreBtnObj.GetComponent<UIButtonMessage>().target = gameObject;
        _highscoreBtnObj.GetComponent<UIButtonMessage>().functionName = "HighscoresButtonPressed";
    }

    private void CreateAchievementsButton()
    {
        _achievementsBtnObj = NGUICustomTools.LoadResourceToAnchor(ResourceDefs.SHARED_BUTTONS_UI + "AchievementsBtnPrefab", gameObject, _achievementButtonOnScreenPosition);
        _achievementsBtnObj.GetComponent<UIButtonMessage>().target = gameObject;
        _achievementsBtnObj.GetComponent<UIButtonMessage>().functionName = "AchievementsButtonPressed";
    }

    private void CreateSoundCheckbox()
    {
        _soundUICheckboxObj = NGUICustomTools.LoadResourceToAnchor(ResourceDefs.SHARED_BUTTONS_UI + "SoundCheckboxPrefab", gameObject, _sfxButtonOnScreenPosition);
        _soundUICheckboxObj.GetComponent<UIButtonMessage>().target = gameObject;
        _soundUICheckboxObj.GetComponent<UIButtonMessage>().functionName = "SoundButtonPressed";
        // Sets only the initial look. Presses toggle AudioManager and never read this checkbox.
        _soundUICheckboxObj.GetComponent<UICheckbox>().isChecked = Managers.ApplicationManager.SavedData.IsSoundFXSavDat;
    }

    private void CreateMusicCheckbox()
    {
        _musicUICheckboxObj = NGUICustomTools.LoadResourceToAnchor(ResourceDefs.SHARED_BUTTONS_UI + "MusicCheckboxPrefab", gameObject, _musicButtonOnScreenPosition);
        _musicUICheckboxObj.GetComponent<UIButtonMessage>().target = gameObject;
        _musicUICheckboxObj.GetComponent<UIButtonMessage>().functionName = "MusicButtonPressed";
        _musicUICheckboxObj.GetComponent<UICheckbox>().isChecked = Managers.ApplicationManager.SavedData.IsSoundtrackSavDat;
    }

    private void CreateEnergyInfoBox()
    {
        // Loaded at the anchor origin. No placement or animation method moves it.
        _energyInfoBoxObj = NGUICustomTools.LoadResourceToAnchor(ResourceDefs.SHARED_COMPONENTS_UI + "EnergyInfoBox", gameObject, Vector3.zero);
        _energyInfoBoxScript = _energyInfoBoxObj.GetComponent<EnergyInfoBoxScript>();
    }

    private void CreatePopups()
    {
        if (AppDefs.kEnergyMechanicEnabled)
        {
            _noMoreEnergyPopupObj = NGUICustomTools.LoadResourceToAnchor(ResourceDefs.POPUPS_UI + "NoMoreEnergyPopupPrefab", gameObject, _popupOnScreenPosition);
            _noMoreEnergyPopupScript = _noMoreEnergyPopupObj.GetComponent<NoMoreEnergyPopupScript>();
            // Hidden right after loading; the popup's own AnimateOn brings it up later.
            _noMoreEnergyPopupObj.SetActive(false);
        }

        _dailyChallengePopupObj = NGUICustomTools.LoadResourceToAnchor(ResourceDefs.CHALLENGES_UI + "DailyChallengePopupPrefab", gameObject, _popupOnScreenPosition);
        _dailyChallengePopupScript = _dailyChallengePopupObj.GetComponent<DailyChallengePopupScript>();
        _dailyChallengePopupObj.SetActive(false);
        // The popup's back action arrives at DailyChallengePopupCloseEventHandler, which restores
        // the menu.
        _dailyChallengePopupScript.NavigateBackEvent += DailyChallengePopupCloseEventHandler;
    }

    public void Update()
    {
        // On Android the back button reports as KeyCode.Escape, so it opens a quit confirmation.
        // The answer is sent by name to QuitAlertButtonPressed on this object.
        if (Input.GetKeyDown(KeyCode.Escape)) {
          ELLERAAndroidAlert.ShowAlert(TextDefs.TXT_QUIT_ALERT_TITLE,
            TextDefs.TXT_QUIT_ALERT_BTN_1_TITLE,
            TextDefs.TXT_QUIT_ALERT_BTN_2_TITLE,
            this.gameObject.name,
            "QuitAlertButtonPressed");
        }
    }

    /// <summary>
    /// Moves every widget except the energy box straight to its off-screen point, with no tween.
    /// </summary>
    public void PlaceMenuOffScreen()
    {
        _gameLogoObj.transform.localPosition = _logoOffScreenPosition;
        _characterObj.transform.localPosition = _characterOffScreenPosition;
        _playBtnObj.transform.localPosition = _playButtonOffScreenPosition;
        _dailyChallengeBtnObj.transform.localPosition = _dailyChallengeButtonOffScreenPosition;
        _storeBtnObj.transform.localPosition = _storeButtonOffScreenPosition;
        _highscoreBtnObj.transform.localPosition = _highscoreButtonOffScreenPosition;
        _achievementsBtnObj.transform.localPosition = _achievementButtonOffScreenPosition;
        _musicUICheckboxObj.transform.localPosition = _musicButtonOffScreenPosition;
        _soundUICheckboxObj.transform.localPosition = _sfxButtonOffScreenPosition;
    }

    /// <summary>
    /// Store, highscore and achievements go on screen only once all tutorials are complete. The
    /// daily challenge button goes on screen only while challenges are active. Otherwise they stay
    /// parked off screen.
    /// </summary>
    public void PlaceMenuOnScreen()
    {
        _gameLogoObj.transform.localPosition = _logoOnScreenPosition;
        _characterObj.transform.localPosition = _characterOnScreenPosition;
        _playBtnObj.transform.localPosition = _playButtonOnScreenPosition;
        _musicUICheckboxObj.transform.localPosition = _musicButtonOnScreenPosition;
        _soundUICheckboxObj.transform.localPosition = _sfxButtonOnScreenPosition;
        if (TutorialDefs.AreAllTutorialsComplete()) {
            _storeBtnObj.transform.localPosition = _storeButtonOnScreenPosition;
            _highscoreBtnObj.transform.localPosition = _highscoreButtonOnScreenPosition;
            _achievementsBtnObj.transform.localPosition = _achievementButtonOnScreenPosition;
        } else {
            _storeBtnObj.transform.localPosition = _storeButtonOffScreenPosition;
            _highscoreBtnObj.transform.localPosition = _highscoreButtonOffScreenPosition;
            _achievementsBtnObj.transform.localPosition = _achievementButtonOffScreenPosition;
        }

        if (PlayerDefs.AreDailyChallengesActive()) {
            _dailyChallengeBtnObj.transform.localPosition = _dailyChallengeButtonOnScreenPosition;
        } else {
            _dailyChallengeBtnObj.transform.localPosition = _dailyChallengeButtonOffScreenPosition;
        }
    }

    /// <summary>
    /// Coroutine: start it with StartCoroutine, or the wait and AnimateOn never run.
    /// </summary>
    public IEnumerator AnimateOnAfterDelay(float delay) {
        yield return new WaitForSeconds(delay);
        AnimateOn();
    }

    //##############################################################################################
    // animation methods
    //##############################################################################################
    public void AnimateOn()
    {
        // Resets everything off screen first, so each tween starts from a known point. Gated
        // buttons get no tween and simply stay off.
        PlaceMenuOffScreen();
        // Only the logo tween carries a completion callback, which is OnAnimateOnComplete.
        iTween.MoveTo(_gameLogoObj, iTween.Hash("islocal", true, "position", _logoOnScreenPosition,
                                                "time", _animOnTime, "delay", 0f,
                                                "easetype", "easeOutSine", "oncomplete", "OnAnimateOnComplete", "oncompletetarget", gameObject));

        // The character uses a fixed 0.5 s, so it lands after everything else. The latest other
        // widget is achievements, ending at 0.18 + 0.30 = 0.48 s.
        iTween.MoveTo(_characterObj, iTween.Hash("islocal", true, "position", _characterOnScreenPosition,
                                                            "time", .5f, "delay", 0f,
                                                            "easetype", "easeOutSine"));

        iTween.MoveTo(_playBtnObj, iTween.Hash("islocal", true, "position", _playButtonOnScreenPosition,
                                                        "time", _animOnTime, "delay", 0f,
                                                        "easetype", "easeOutSine"));

        // Stagger by delay: logo, play and character at 0, daily challenge at 0.03, store at 0.06,
        // highscore and audio at 0.12, achievements at 0.18.
        iTween.MoveTo(_musicUICheckboxObj, iTween.Hash("islocal", true, "position", _musicButtonOnScreenPosition,
                                                               "time", _animOnTime, "delay", .12f,
                                                               "easetype", "easeOutSine"));

        iTween.MoveTo(_soundUICheckboxObj, iTween.Hash("islocal", true, "position", _sfxButtonOnScreenPosition,
                                                               "time", _animOnTime, "delay", .12f,
                                                               "easetype", "easeOutSine"));

        // Same tutorial and challenge gating as PlaceMenuOnScreen, so AnimateOn and
        // PlaceMenuOnScreen end in the same layout.
        if (TutorialDefs.AreAllTutorialsComplete()) {
            iTween.MoveTo(_storeBtnObj, iTween.Hash("islocal", true, "position", _storeButtonOnScreenPosition,
                                                                "time", _animOnTime, "delay", .06f,
                                                                "easetype", "easeOutSine"));

            iTween.MoveTo(_highscoreBtnObj, iTween.Hash("islocal", true, "position", _highscoreButtonOnScreenPosition,
                                                                    "time", _animOnTime, "delay", .12f,
                                                                    "easetype", "easeOutSine"));

            iTween.MoveTo(_achievementsBtnObj, iTween.Hash("islocal", true, "position", _achievementButtonOnScreenPosition,
                                                                       "time", _animOnTime, "delay", .18f,
                                                                       "easetype", "easeOutSine"));
        }

        if (PlayerDefs.AreDailyChallengesActive()) {
            iTween.MoveTo(_dailyChallengeBtnObj, iTween.Hash("islocal", true, "position", _dailyChallengeButtonOnScreenPosition,
                                                                       "time", _animOnTime, "delay", .03f,
                                                                       "easetype", "easeOutSine"));
        }

    }

    public void AnimateOff()
    {
        // OnAnimateOffComplete fires after 0.25 s, when this tween ends.
        iTween.MoveTo(_gameLogoObj, iTween.Hash("islocal", true, "position", _logoOffScreenPosition,
                                                "time", _animOffTime, "delay", 0f,
                                                "easetype", "easeInSine", "oncomplete", "OnAnimateOffComplete", "oncompletetarget", gameObject));

        iTween.MoveTo(_characterObj, iTween.Hash("islocal", true, "position", _characterOffScreenPosition,
                                                            "time", _animOffTime, "delay", 0f,
                                                            "easetype", "easeInSine"));

        iTween.MoveTo(_playBtnObj, iTween.Hash("islocal", true, "position", _playButtonOffScreenPosition,
                                                        "time", _animOffTime, "delay", 0f,
                                                        "easetype", "easeInSine"));

        // Every button is tweened whatever the tutorial or challenge state; a button already
        // parked off screen has no distance to travel.
        iTween.MoveTo(_dailyChallengeBtnObj, iTween.Hash("islocal", true, "position", _dailyChallengeButtonOffScreenPosition,
                                                            "time", _animOffTime, "delay", 0f,
                                                            "easetype", "easeInSine"));

        iTween.MoveTo(_storeBtnObj, iTween.Hash("islocal", true, "position", _storeButtonOffScreenPosition,
                                                            "time", _animOffTime, "delay", 0f,
                                                            "easetype", "easeInSine"));

        iTween.MoveTo(_highscoreBtnObj, iTween.Hash("islocal", true, "position", _highscoreButtonOffScreenPosition,
                                                                "time", _animOffTime, "delay", 0f,
                                                                "easetype", "easeInSine"));

        iTween.MoveTo(_achievementsBtnObj, iTween.Hash("islocal", true, "position", _achievementButtonOffScreenPosition,
                                                                    "time", _animOffTime, "delay", 0f,
                                                                    "easetype", "easeInSine"));

        iTween.MoveTo(_musicUICheckboxObj, iTween.Hash("islocal", true, "position", _musicButtonOffScreenPosition,
                                                               "time", _animOffTime, "delay", 0f,
                                                               "easetype", "easeOutSine"));

        iTween.MoveTo(_soundUICheckboxObj, iTween.Hash("islocal", true, "position", _sfxButtonOffScreenPosition,
                                                               "time", _animOffTime, "delay", 0f,
                                                               "easetype", "easeOutSine"));

        // Collider input is cut at the start of the exit, so nothing can be pressed mid-tween.
        // AnimateOn does not turn it back on.
        ActivateButtons(false);
    }

    public void OnAnimateOnComplete()
    {
    }

    /// <summary>
    /// Forwards to AnimateOffCompleteEvent when it has a subscriber.
    /// </summary>
    public void OnAnimateOffComplete()
    {
        if (AnimateOffCompleteEvent != null)
            AnimateOffCompleteEvent();
    }

    //##############################################################################################
    // Popup related methods
    //##############################################################################################
    public void ShowNoMoreEnergyPopup()
    {
        // The popup exists only when the energy mechanic is on, so Show and Hide both return early
        // when it is off.
        if (!AppDefs.kEnergyMechanicEnabled)
        {
            return;
        }
        SetPaused(true);
        // Handlers are added on each show and removed in HideNoMoreEnergyPopup. Show and Hide must
        // alternate; otherwise a handler attaches twice and runs twice per press.
        _noMoreEnergyPopupScript.GetMoreBtnPressedEventHandler += NoMoreEnergyPopupGetMorePressed;
        _noMoreEnergyPopupScript.CancelBtnPressedEventHandler += NoMoreEnergyPopupCancelPressed;
        _noMoreEnergyPopupScript.AnimateOn();
    }

    protected void HideNoMoreEnergyPopup()
    {
        if (!AppDefs.kEnergyMechanicEnabled)
        {
            return;
        }
        SetPaused(false);
        _noMoreEnergyPopupScript.GetMoreBtnPressedEventHandler -= NoMoreEnergyPopupGetMorePressed;
        _noMoreEnergyPopupScript.CancelBtnPressedEventHandler -= NoMoreEnergyPopupCancelPressed;
        _noMoreEnergyPopupScript.AnimateOff();
    }

    public void ShowDailyChallengePopup()
    {
        SetPaused(true);

        // Popup data is reset before it animates on.
        _dailyChallengePopupScript.ResetDisplayData();
        _dailyChallengePopupScript.AnimateOn();
        // Marks the challenge as viewed and saves at once, so the next CreateDailyChallengeButton
        // picks the Old or Complete prefab instead of New.
        Managers.ApplicationManager.SavedData.DailyChallengeViewed = true;
        Managers.ApplicationManager.SavedData.SaveData();
    }

    protected void HideDailyChallengePopup() {
        SetPaused(false);
        _dailyChallengePopupScript.AnimateOff();
    }

    //##############################################################################################
    // private/protected methods
    //##############################################################################################
    protected void NoMoreEnergyPopupGetMorePressed()
    {
        // The popup is hidden and the menu unpaused before navigating to the shop.
        HideNoMoreEnergyPopup();
        if (NavigateShopEvent != null)
            NavigateShopEvent();
    }

    protected void NoMoreEnergyPopupCancelPressed()
    {
        HideNoMoreEnergyPopup();
    }

    /// <summary>
    /// Runs on the popup's back event.
    /// </summary>
    protected void DailyChallengePopupCloseEventHandler() {
        HideDailyChallengePopup();
        // Rebuilt so the prefab reflects the viewed flag just saved.
        CreateDailyChallengeButton();
        // AnimateOn snaps the widgets off screen and slides them back in after 0.2 s.
        StartCoroutine(AnimateOnAfterDelay(kDailyChallengeAnimateOffDelay));
    }

    /// <summary>
    /// NGUI buttons receive input through their colliders, so this blocks presses while leaving the
    /// buttons visible. The logo and character are not touched.
    /// </summary>
    public void ActivateButtons(bool isActive)
    {
        _playBtnObj.collider.enabled = isActive;
        _dailyChallengeBtnObj.collider.enabled = isActive;
        _storeBtnObj.collider.enabled = isActive;
        _highscoreBtnObj.collider.enabled = isActive;
        _achievementsBtnObj.collider.enabled = isActive;
        _musicUICheckboxObj.collider.enabled = isActive;
        _soundUICheckboxObj.collider.enabled = isActive;
    }
    //##############################################################################################
    // event handlers
    //##############################################################################################
    public void PlayButtonPressed()
    {
        // With no subscriber, the press is ignored.
        if (NavigatePlayEvent != null)
            NavigatePlayEvent();
    }

    public void DailyChallengeButtonPressed()
    {
        if (NavigateDailyChallengeEvent != null) {
            NavigateDailyChallengeEvent();
        }
    }

    protected void ShopButtonPressed()
    {
        // The analytics event is logged even when nothing is subscribed to the navigation.
        ELLERAFlurry.LogEvent(AppDefs.ANALYTICS_EVENT_STORE_BTN_PRESSED);
        if (NavigateShopEvent != null)
            NavigateShopEvent();
    }

    protected void HighscoresButtonPressed()
    {
        ELLERAFlurry.LogEvent(AppDefs.ANALYTICS_EVENT_LEADERBOARD_BTN_PRESSED);
        if (NavigateHighscoresEvent != null)
            NavigateHighscoresEvent();
    }

    protected void AchievementsButtonPressed()
    {
        ELLERAFlurry.LogEvent(AppDefs.ANALYTICS_EVENT_ACHIEVEMENTS_BTN_PRESSED);
        if (NavigateAchievementsEvent != null)
            NavigateAchievementsEvent();
    }

    protected void MusicButtonPressed()
    {
        // Toggles the music flag, then saves immediately.
        Managers.AudioManager.IsSoundTrack = !Managers.AudioManager.IsSoundTrack;
        Managers.ApplicationManager.SavedData.SaveData();

        if (Managers.AudioManager.IsSoundTrack == false)
        {
            Managers.AudioManager.StopSoundtrack(0);
        }
        else
        {
            // Turning music on reloads the main menu track from Resources each time.
            AudioClip clip = (AudioClip)Resources.Load(AudioDefs.ST_MAIN_MENU);
            Managers.AudioManager.PlaySoundtrack(clip, AudioDefs.ST_V_MAIN_MENU, 1f);
        }
    }

    protected void SoundButtonPressed()
    {
        // Toggles the sound-effects flag, then saves immediately.
        Managers.AudioManager.IsSoundFX = !Managers.AudioManager.IsSoundFX;
        Managers.ApplicationManager.SavedData.SaveData();

        if (Managers.AudioManager.IsSoundFX == false)
        {
            Managers.AudioManager.StopAllSFX();

        }
        else
        {
            // Turning effects off stops all of them, the waves included. Turning them on restarts
            // the sea-waves clip.
            AudioClip clip = (AudioClip)Resources.Load(AudioDefs.SFX_SEA_WAVES);
            Managers.AudioManager.PlaySFX(clip, true, AudioDefs.SFX_V_SEA_WAVES);
        }
    }

    /// <summary>
    /// "button1" quits the app; any other id leaves the menu as it is. Application.Quit has no
    /// effect in the editor.
    /// </summary>
    public void QuitAlertButtonPressed(string buttonId) {
      if (buttonId == "button1") {
        Application.Quit();
      } else if (buttonId == "button2") {
      }
    }

    /// <summary>
    /// The challenge info is ignored. The button is only rebuilt, keeping its position, so it shows
    /// the new state.
    /// </summary>
    public void DailyChallengeEnded(ChallengeInfo info) {
        CreateDailyChallengeButton();
    }
}
