/*
 * Runs the end-of-game results screen as a timed state machine. It builds its panels, bars,
 * buttons, character and star particles as children, takes a snapshot of the pre-game coins, XP
 * and level, then applies the game's stats to the save data and animates each display from the old
 * totals to the new ones. SetState schedules each eResultsMenuState through a coroutine, and tween
 * and counter completion callbacks, funnelled through HasEveryThingFinished and
 * HaveAllLevelUpPanelsPlayed, choose the next state. Continue presses move from bonus counting
 * through one level-up panel per gained level, optional unlock and daily challenge panels, to the
 * highscore panel, and a touch during counting snaps every value to its final total.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Nothing slides on screen until AnimateOn is called, and the counting chain only starts when the
/// bonus panel's slide-on tween completes and schedules ADDING_BONUSES.
/// </summary>
public class ResultsMenuScript : MonoBehaviour
{
	/// <summary>
	/// Seconds to wait after counting finishes or is skipped before the Everyplay recording is
	/// stopped, so recording carries on for this half second of the results screen.
	/// </summary>
	protected const float delayTillEveryplayStopsRecording = 0.5f;
	
	/// <summary>
	/// The declared order matters: WaitBeforeStateChange, finishEarnedEarly and
	/// ContinueButtonPressed compare states by integer value and treat every state below
	/// SLIDING_OFF_BONUS_PANEL as the counting phase. A new state must therefore be inserted on the
	/// correct side of that value.
	/// </summary>
	public enum eResultsMenuState
	{
		NONE,
		SLIDING_ON_SCREEN,
		ADDING_BONUSES,
		ADDING_EARNED_VALUES,
		ANIMATING_EARNED_XP_REWARD,
		ADDING_GLOBAL_XP_VALUES,
		ANIMATING_EARNED_COINS_REWARD,
		ADDING_GLOBAL_COIN_VALUES,
		SLIDING_OFF_BONUS_PANEL,
		SLIDING_ON_LEVEL_UP_PANEL,
		ADDING_LEVEL_UP_REWARD_VALUES,
		SLIDING_OFF_LEVEL_UP_PANEL,
		SLIDING_ON_UNLOCK_PANEL,
		WAITING_FOR_UNLOCK_BUTTON_PRESS,
		SLIDING_OFF_UNLOCK_PANEL,
		SLIDING_ON_CHALLENGE_COMPLETE_PANEL,
		ADDING_CHALLENGE_COMPLETE_REWARD_VALUES,
		SLIDING_OFF_CHALLENGE_COMPLETE_PANEL,
		SLIDING_ON_HIGHSCORE_PANEL,
		FINISHED
	}
	
	/// <summary>
	/// Elements ease out when sliding on and ease in when sliding off.
	/// </summary>
	protected const iTween.EaseType _ANIM_ON_EASE_TYPE = iTween.EaseType.easeOutSine;
	protected const iTween.EaseType _ANIM_OFF_EASE_TYPE = iTween.EaseType.easeInSine;
	
	public delegate void AnimationCompleteHandler();
	public delegate void NavigationEventHandler();
	
	/// <summary>
	/// Raised when the highscore list panel finishes its slide-off, which AnimateOff starts. A null
	/// value means no listener is attached and nothing is raised.
	/// </summary>
	public AnimationCompleteHandler AnimateOffCompleteEvent = null;
	/// <summary>
	/// Raised by HomeButtonPressed and RetryButtonPressed only when no rate-app prompt was shown
	/// for that press.
	/// </summary>
	public NavigationEventHandler NavigateHomeEvent = null;
	public NavigationEventHandler NavigateRetryEvent = null;
	
	/// <summary>
	/// Set to true when a level reached during the level-up panels unlocks boosts. This script only
	/// sets it.
	/// </summary>
	public bool justUnlockedBoosts = false;
	
	/// <summary>
	/// Changed by WaitBeforeStateChange when a scheduled change actually runs, not when SetState is
	/// called, so it lags behind any delayed SetState.
	/// </summary>
	protected eResultsMenuState _currentResultsMenuState = eResultsMenuState.NONE;
	
	/// <summary>
	/// All of these are created in Awake as children of this object, and the matching script fields
	/// below are cached from them.
	/// </summary>
	private GameObject _levelUpBarObj = null;
	private GameObject _coinBarObj = null;
	private GameObject _earnedScorePanelObj = null;
	private GameObject _bestScorePanelObj = null;
	private GameObject _earnedBonusPanelObj = null;
	private GameObject _levelUpPanelObj = null;
	private GameObject _unlockedItemPanelObj = null;
	private GameObject _challengeCompletePanelObj = null;
	private GameObject _highscoreListPanelObj = null;
	private GameObject _homeBtnObj = null;
	private GameObject _retryBtnObj = null;
	private GameObject _continueBtnObj = null;
	private GameObject _shareBtnObj = null;
	private GameObject _characterObj = null;
	
	private LevelUpBarScript _levelUpBarScript = null;
	private CurrencyBarScript _coinBarScript = null;
	private ResultsMenuEarnedScorePanelScript _earnedScorePanelScript = null;
	private ResultsMenuBestScorePanelScript _bestScorePanelScript = null;
	private ResultsMenuEarnedBonusPanelScript _earnedBonusPanelScript = null;
	private ResultsMenuLevelUpPanelScript _levelUpPanelScript = null;
	private ResultsMenuUnlockedItemPanelScript _unlockedItemPanelScript = null;
	private ResultsMenuChallengeCompletePanelScript _challengeCompletePanelScript = null;
	private ResultsMenuHighscoreListPanelScript _highscoreListPanelScript = null;
	private CharacterScript _characterScript = null;
	
	/// <summary>
	/// Looked up by tag in Awake. Its StatsData supplies this game's points, earnings and bonus
	/// list.
	/// </summary>
	protected MainSceneManagerScript _mainSceneMgrScript = null;
	
	/// <summary>
	/// Each flag is true while its bar or counter animation runs and its completion handler is
	/// subscribed. HasEveryThingFinished waits until all six are false before advancing the
	/// counting phase.
	/// </summary>
	protected bool _isXpAnimating = false;
	protected bool _isCoinAnimating = false;
	protected bool _isScoreAnimating = false;
	protected bool _isEarnedXpAnimating = false;
	protected bool _isEarnedCoinAnimating = false;
	protected bool _isAllBonusItemsAdding = false;
	
	/// <summary>
	/// Set once by a touch during the counting phase. After that, HasEveryThingFinished does
	/// nothing and scheduled counting-phase states are dropped.
	/// </summary>
	protected bool _isAddingBonusFinishedEarly = false;
	
	/// <summary>
	/// 0 means the character enters and leaves on the left, 1 on the right, so its exit side
	/// matches the side it came in from.
	/// </summary>
	protected int _charAnimDir = 0;
	
	/// <summary>
	/// Values the bars and counters show or animate towards. Start fills them from the save data
	/// before this game's stats are applied, so they begin at the old totals.
	/// </summary>
	protected int _coinCountDisplay = 0;
	protected int _xpCountDisplay = 0;
	protected int _levelCountDisplay = 0;
	protected int _scoreCountDisplay = 0;
	protected int _coinEarnedCountDisplay = 0;
	protected int _xpEarnedCountDisplay = 0;
	/// <summary>
	/// Levels gained this game. It is counted down by one as each level-up panel slides off.
	/// </summary>
	protected int _amountOfLevelUps = 0;
	/// <summary>
	/// Player level before this game's stats were applied. It is incremented per level-up panel, so
	/// _toLevelUpFrom + 1 is the level the next panel shows.
	/// </summary>
	protected int _toLevelUpFrom = 0;
	/// <summary>
	/// Captured after CheckForNewBestScore, so it already includes this game's score when that
	/// score set a new best.
	/// </summary>
	protected int _bestScoreToDisplay = 0;
	
	/// <summary>
	/// Local positions under this object. InitPositions shifts and scales them before anything is
	/// created, because the Create methods place each object at its on-screen value.
	/// </summary>
	protected Vector3 _levelUpBarOnScreenPos = new Vector3(-54f, 200f, 0f);
	protected Vector3 _coinBarOnScreenPos = new Vector3(100f, 200f, 0f);
	protected Vector3 _earnedScorePanelOnScreenPos = new Vector3(0f, 120f, 0f);
	protected Vector3 _bestScorePanelOnScreenPos = new Vector3(0f, 120f, 0f);
	protected Vector3 _earnedBonusPanelOnScreenPos = new Vector3(0f, -60f, 0f);
	protected Vector3 _levelUpPanelOnScreenPos = new Vector3(0f, 4f, 0f);
	protected Vector3 _unlockedItemPanelOnScreenPos = new Vector3(0f, 4f, 0f);
	protected Vector3 _challengeCompletePanelOnScreenPos = new Vector3(0f, 4f, 0f);
	protected Vector3 _highscoreListPanelOnScreenPos = new Vector3(0f, -60f, 0f);
	protected Vector3 _homeBtnOnScreenPos = new Vector3(-120f, -200f, 0f);
	protected Vector3 _retryBtnOnScreenPos = new Vector3(120f, -200f, 0f);
	protected Vector3 _continueBtnOnScreenPos = new Vector3(120f, -200f, 0f);
	protected Vector3 _shareBtnOnScreenPos = new Vector3(4f, -204f, 0f);
	protected Vector3 _characterOnScreenLeftPos = new Vector3(-95f, -98f, -200f);
	protected Vector3 _characterOnScreenRightPos = new Vector3(102f, -98f, -200f);
	
	/// <summary>
	/// Starting points for the first slide-on of each panel, 384 units to the right. Slide-off
	/// tweens carry panels to x -384, so a panel shown a second time, such as the level-up panel
	/// for a second gained level, slides in from the left instead.
	/// </summary>
	protected Vector3 _earnedScorePanelStartOffScreenPos = new Vector3(384f, 120f, 0f);
	protected Vector3 _bestScorePanelStartOffScreenPos = new Vector3(384f, 120f, 0f);
	protected Vector3 _earnedBonusPanelStartOffScreenPos = new Vector3(384f, -60f, 0f);
	protected Vector3 _levelUpPanelStartOffScreenPos = new Vector3(384f, 4f, 0f);
	protected Vector3 _unlockedItemPanelStartOffScreenPos = new Vector3(384f, 4f, 0f);
	protected Vector3 _challengeCompletePanelStartOffScreenPos = new Vector3(384f, 4f, 0f);
	protected Vector3 _highscoreListPanelStartOffScreenPos = new Vector3(384f, -60f, 0f);
	
	/// <summary>
	/// Bars and buttons only move vertically: the bars hide 70 units above their on-screen y, and
	/// the buttons hide 100 units below theirs.
	/// </summary>
	protected Vector3 _levelUpBarOffScreenPos = new Vector3(-54f, 270f, 0f);
	protected Vector3 _coinBarOffScreenPos = new Vector3(100f, 270f, 0f);
	protected Vector3 _earnedScorePanelOffScreenPos = new Vector3(-384f, 120f, 0f);
	protected Vector3 _bestScorePanelOffScreenPos = new Vector3(-384f, 120f, 0f);
	protected Vector3 _earnedBonusPanelOffScreenPos = new Vector3(-384f, -60f, 0f);
	protected Vector3 _levelUpPanelOffScreenPos = new Vector3(-384f, 4f, 0f);
	protected Vector3 _unlockedItemPanelOffScreenPos = new Vector3(-384f, 4f, 0f);
	protected Vector3 _challengeCompletePanelOffScreenPos = new Vector3(-384f, 4f, 0f);
	protected Vector3 _highscoreListPanelOffScreenPos = new Vector3(-384f, -60f, 0f);
	protected Vector3 _homeBtnOffScreenPos = new Vector3(-120f, -300f, 0f);
	protected Vector3 _retryBtnOffScreenPos = new Vector3(120f, -300f, 0f);
	protected Vector3 _continueBtnOffScreenPos = new Vector3(120f, -300f, 0f);
	protected Vector3 _shareBtnOffScreenPos = new Vector3(4f, -304f, 0f);
	protected Vector3 _characterOffScreenLeftPos = new Vector3(-384f, -98f, -200f);
	protected Vector3 _characterOffScreenRightPos = new Vector3(384f, -98f, -200f);
	
	/// <summary>
	/// Offsets added to a source or target object's current local position to get where a flying XP
	/// or coin reward counter starts and ends.
	/// </summary>
	protected Vector3 _xpRewardStartOffsetPos = new Vector3(-109f, -20f, -5f);
	protected Vector3 _xpRewardEndOffsetPos = new Vector3(-77f, 8f, -5f);
	protected Vector3 _coinRewardStartOffsetPos = new Vector3(108f, -23f, -5f);
	protected Vector3 _coinRewardEndOffsetPos = new Vector3(39f, 4f, -5f);
	protected Vector3 _coinRewardLevelUpStartOffsetPos = new Vector3(40f, -49f, -5f);
	protected Vector3 _coinRewardChallengeCompleteStartOffsetPos = new Vector3(40f, -85f, -5f);
	protected Vector3 _coinRewardLevelUpEndOffsetPos = new Vector3(39f, 4f, -5f);
	
	/// <summary>
	/// Durations in seconds. The lower panels add _lowerPanelAnimDelayTime to these, so with the
	/// defaults they take 0.6 seconds and land after the 0.35-second upper elements.
	/// </summary>
	protected float _objectAnimationOnTime = 0.35f;
	protected float _objectAnimationOffTime = 0.35f;
	protected float _lowerPanelAnimDelayTime = 0.25f;
	protected float _xpRewardAnimationDuration = 0.5f;
	protected float _coinRewardAnimationDuration = 0.5f;
	protected float _coinRewardLevelUpAnimationDuration = 0.75f;
	/// <summary>
	/// Character timing: it waits 0.5 s, moves in over 0.4 s, stays 1.5 s after arriving, then
	/// moves off over 0.55 s.
	/// </summary>
	protected float _characterAnimationOnDuration = 0.4f;
	protected float _characterAnimationOffDuration = 0.55f;
	protected float _characterAnimationOffDelay = 1.5f;
	protected float _characterAnimationStartDelay = 0.5f;
	
	/// <summary>
	/// Instantiated without a parent in CreateParticleManagers, so OnDestroy removes it by hand.
	/// </summary>
	protected GameObject _starParticleCameraObj = null;
	protected StarExplodeParticleManagerScript _starExplodeEmitterScript = null;
	
	/// <summary>
	/// Shift from the level-up bar's position to where the level-up star burst appears.
	/// </summary>
	protected Vector3 _starExplosionLevelUpPosOffset = new Vector3(-70f, 0f, 0f);
	
	
	/// <summary>
	/// Positions must be adjusted before the Create calls, because each Create call places its
	/// object at an on-screen position.
	/// </summary>
	private void Awake()
	{
		InitPositions();
		
		CreateLevelUpBar();
		CreateCoinBar();
		CreateEarnedScorePanel();
		CreateBestScorePanel();
		CreateEarnedBonusPanel();
		CreateLevelUpPanel();
		CreateUnlockedItemPanel();
		CreateChallengeCompletePanel();
		CreateHighscoreListPanel();
		CreateButtons();
		
		CreateCharacter();
		CreateParticleManagers();
		
		// Runs in Awake, before Start applies this game's stats, so the ad conditions here see the
		// pre-game level and game count.
		CacheChartboostInterstitial();
		
		// Requires an object tagged MainSceneManager in the scene. Start reads its StatsData, so
		// this lookup has to succeed before Start.
		_mainSceneMgrScript = GameObject.FindWithTag("MainSceneManager").GetComponent<MainSceneManagerScript>();
	}

	// Use this for initialization
	private void  Start()
	{
		// Every counting flag begins cleared so HasEveryThingFinished is not held up by leftover
		// values.
		_isXpAnimating = false;
		_isCoinAnimating = false;
		_isScoreAnimating = false;
		_isEarnedXpAnimating = false;
		_isEarnedCoinAnimating = false;
		_isAllBonusItemsAdding = false;
		_isAddingBonusFinishedEarly = false;
		
		// Order matters here. The display values and _toLevelUpFrom are read before
		// UpdateForGameFinished and ApplyStatsToSaveData change the save data, so the screen
		// starts at the old coins, XP and level and the later states animate to the new ones.
		SetValuesToTrueStats();
		_toLevelUpFrom = Managers.ApplicationManager.SavedData.PlayerLevel;
		
		// After these two calls the save data holds the post-game totals, which
		// SetStateToAddingGlobalXPValues, SetStateToAddingGlobalCoinValues and finishEarnedEarly
		// read.
		PlayerDefs.UpdateForGameFinished(_mainSceneMgrScript.StatsData);
		_mainSceneMgrScript.StatsData.ApplyStatsToSaveData();
		
		AchievementDefs.CheckForPlayerLevelAchievements();
		AchievementDefs.CheckForEndOfGameAchievements();
		
		// Hands the bonus list to the bonus panel now. The panel only animates the bonuses once
		// ADDING_BONUSES begins.
		_earnedBonusPanelScript.SetBonusEventArgs(_mainSceneMgrScript.StatsData.GetBonusList());
		
		_highscoreListPanelScript.SubmitScoreToLeaderboard(_mainSceneMgrScript.StatsData.PointsEarned, AppDefs.resultsLeaderboardName);
		
		// Must run before BestScore is read, so the highscore panel shows the new best. For
		// example, a best of 900 and 1200 points earned stores 1200, and both labels later show
		// 1200.
		CheckForNewBestScore();
		
		_bestScoreToDisplay = Managers.ApplicationManager.SavedData.BestScore;
		
		// Even with a delay of 0 this runs through a coroutine, so the entry method executes after
		// Start returns.
		SetState(eResultsMenuState.SLIDING_ON_SCREEN, 0f);
	}
	
	private void OnDestroy()
	{
		// The handler was added in SetStateToSlidingOnScreen. Removing it here stops touches from
		// reaching this script once it is gone.
		Managers.ApplicationManager.InputManager.OnTouchEnded -= TouchEndedHandler;
		
		// The particle camera has no parent, so it is not destroyed along with this object.
		Destroy(_starParticleCameraObj);
	}
	
	/// <summary>
	/// Reads coins, XP and level from the save data, and score and earnings from StatsData. Start
	/// calls it before the stats are applied, which gives the old totals; finishEarnedEarly calls
	/// it afterwards, which gives the final totals.
	/// </summary>
	protected void SetValuesToTrueStats()
	{
		_coinCountDisplay = Managers.ApplicationManager.SavedData.PlayerCoins;
		_xpCountDisplay = Managers.ApplicationManager.SavedData.PlayerXP;
		_levelCountDisplay = Managers.ApplicationManager.SavedData.PlayerLevel;
		_scoreCountDisplay = _mainSceneMgrScript.StatsData.PointsEarned;
		_coinEarnedCountDisplay = _mainSceneMgrScript.StatsData.CoinsEarned;
		_xpEarnedCountDisplay = _mainSceneMgrScript.StatsData.XpEarned;
	}
	
	protected void CheckForNewBestScore()
	{
		// Strictly greater: a score equal to the best leaves the save untouched and skips
		// SaveData.
		if(_mainSceneMgrScript.StatsData.PointsEarned > Managers.ApplicationManager.SavedData.BestScore)
		{
			Managers.ApplicationManager.SavedData.BestScore = _mainSceneMgrScript.StatsData.PointsEarned;
			Managers.ApplicationManager.SavedData.SaveData();
		}
	}
	
	private void InitPositions()
	{
		// Top elements move by the full offset y, middle panels by half, and bottom elements by
		// the negative offset. For example, with an offset y of 40, the level-up bar's on-screen y
		// goes from 200 to 240, the earned score panel from 120 to 140, the bonus panel from -60
		// to -80, and the home button from -200 to -240.
		Vector3 offsetVect = GameDefs.GetOffsetVectorForNGUIWidgets();
		
		_levelUpBarOnScreenPos += new Vector3(0f, offsetVect.y, 0f);
		_coinBarOnScreenPos += new Vector3(0f, offsetVect.y, 0f);
		_earnedScorePanelOnScreenPos += new Vector3(0f, offsetVect.y / 2f, 0f);
		_bestScorePanelOnScreenPos += new Vector3(0f, offsetVect.y / 2f, 0f);
		_earnedBonusPanelOnScreenPos += new Vector3(0f, -offsetVect.y / 2f, 0f);
		_highscoreListPanelOnScreenPos += new Vector3(0f, -offsetVect.y / 2f, 0f);
		_homeBtnOnScreenPos += new Vector3(0f, -offsetVect.y, 0f);
		_retryBtnOnScreenPos += new Vector3(0f, -offsetVect.y, 0f);
		_continueBtnOnScreenPos += new Vector3(0f, -offsetVect.y, 0f);
		_shareBtnOnScreenPos += new Vector3(0f, -offsetVect.y, 0f);
		_characterOnScreenLeftPos += new Vector3(0f, -offsetVect.y, 0f);
		_characterOnScreenRightPos += new Vector3(0f, -offsetVect.y, 0f);
		
		_earnedScorePanelStartOffScreenPos += new Vector3(0f, offsetVect.y / 2f, 0f);
		_bestScorePanelStartOffScreenPos += new Vector3(0f, offsetVect.y / 2f, 0f);
		_earnedBonusPanelStartOffScreenPos += new Vector3(0f, -offsetVect.y / 2f, 0f);
		_highscoreListPanelStartOffScreenPos += new Vector3(0f, -offsetVect.y / 2f, 0f);
		
		_levelUpBarOffScreenPos += new Vector3(0f, offsetVect.y, 0f);
		_coinBarOffScreenPos += new Vector3(0f, offsetVect.y, 0f);
		_earnedScorePanelOffScreenPos += new Vector3(0f, offsetVect.y / 2f, 0f);
		_bestScorePanelOffScreenPos += new Vector3(0f, offsetVect.y / 2f, 0f);
		_earnedBonusPanelOffScreenPos += new Vector3(0f, -offsetVect.y / 2f, 0f);
		_highscoreListPanelOffScreenPos += new Vector3(0f, -offsetVect.y / 2f, 0f);
		_homeBtnOffScreenPos += new Vector3(0f, -offsetVect.y, 0f);
		_retryBtnOffScreenPos += new Vector3(0f, -offsetVect.y, 0f);
		_continueBtnOffScreenPos += new Vector3(0f, -offsetVect.y, 0f);
		_shareBtnOffScreenPos += new Vector3(0f, -offsetVect.y, 0f);
		_characterOffScreenLeftPos += new Vector3(0f, -offsetVect.y, 0f);
		_characterOffScreenRightPos += new Vector3(0f, -offsetVect.y, 0f);
		
		// Only the x values of the bars, the side buttons and the reward offsets are multiplied by
		// the global scale factor. Panels centred at x 0 and all y values are left as shifted
		// above.
		_levelUpBarOnScreenPos.x *= NGUICustomTools.GetGlobalScaleAdjust();
		_coinBarOnScreenPos.x *= NGUICustomTools.GetGlobalScaleAdjust();
		_homeBtnOnScreenPos.x *= NGUICustomTools.GetGlobalScaleAdjust();
		_retryBtnOnScreenPos.x *= NGUICustomTools.GetGlobalScaleAdjust();
		_continueBtnOnScreenPos.x *= NGUICustomTools.GetGlobalScaleAdjust();
		
		_levelUpBarOffScreenPos.x *= NGUICustomTools.GetGlobalScaleAdjust();
		_coinBarOffScreenPos.x *= NGUICustomTools.GetGlobalScaleAdjust();
		_homeBtnOffScreenPos.x *= NGUICustomTools.GetGlobalScaleAdjust();
		_retryBtnOffScreenPos.x *= NGUICustomTools.GetGlobalScaleAdjust();
		_continueBtnOffScreenPos.x *= NGUICustomTools.GetGlobalScaleAdjust();
		
		_xpRewardStartOffsetPos.x *= NGUICustomTools.GetGlobalScaleAdjust();
		_xpRewardEndOffsetPos.x *= NGUICustomTools.GetGlobalScaleAdjust();
		_coinRewardStartOffsetPos.x *= NGUICustomTools.GetGlobalScaleAdjust();
		_coinRewardEndOffsetPos.x *= NGUICustomTools.GetGlobalScaleAdjust();
		_coinRewardLevelUpEndOffsetPos.x *= NGUICustomTools.GetGlobalScaleAdjust();
	}

	// Update is called once per frame
	public void Update()
	{
		// Escape only counts once the state is FINISHED, when the Home button is on screen. It
		// takes the same route as the button, including the rate-app check.
		if(Input.GetKeyDown(KeyCode.Escape) && _currentResultsMenuState == eResultsMenuState.FINISHED)
		{
			HomeButtonPressed();
		}
	}
	
	private void CreateLevelUpBar()
	{
		// Each Create method loads a prefab as a child of this object at its on-screen position
		// and caches its script. AnimateOn moves them off screen before sliding them in.
		_levelUpBarObj = NGUICustomTools.LoadResourceToAnchor(ResourceDefs.RESULTS_MENU_UI + "LevelUpBarPrefab", gameObject, _levelUpBarOnScreenPos);
		_levelUpBarScript = _levelUpBarObj.GetComponent<LevelUpBarScript>();
	}
	
	private void CreateCoinBar()
	{
		_coinBarObj = NGUICustomTools.LoadResourceToAnchor(ResourceDefs.SHARED_COMPONENTS_UI + "CoinBarPrefab", gameObject, _coinBarOnScreenPos);
		_coinBarScript = _coinBarObj.GetComponent<CurrencyBarScript>();
	}
	
	private void CreateEarnedScorePanel()
	{
		_earnedScorePanelObj = NGUICustomTools.LoadResourceToAnchor(ResourceDefs.RESULTS_MENU_UI + "EarnedScorePanelPrefab", gameObject, _earnedScorePanelOnScreenPos);
		_earnedScorePanelScript = _earnedScorePanelObj.GetComponent<ResultsMenuEarnedScorePanelScript>();
	}
	
	private void CreateBestScorePanel()
	{
		_bestScorePanelObj = NGUICustomTools.LoadResourceToAnchor(ResourceDefs.RESULTS_MENU_UI + "BestScorePanelPrefab", gameObject, _bestScorePanelOnScreenPos);
		_bestScorePanelScript = _bestScorePanelObj.GetComponent<ResultsMenuBestScorePanelScript>();
	}
	
	private void CreateEarnedBonusPanel()
	{
		_earnedBonusPanelObj = NGUICustomTools.LoadResourceToAnchor(ResourceDefs.RESULTS_MENU_UI + "EarnedBonusPanelPrefab", gameObject, _earnedBonusPanelOnScreenPos);
		_earnedBonusPanelScript = _earnedBonusPanelObj.GetComponent<ResultsMenuEarnedBonusPanelScript>();
	}
	
	private void CreateLevelUpPanel()
	{
		_levelUpPanelObj = NGUICustomTools.LoadResourceToAnchor(ResourceDefs.RESULTS_MENU_UI + "LevelUpPanelPrefab", gameObject, _levelUpPanelOnScreenPos);
		_levelUpPanelScript = _levelUpPanelObj.GetComponent<ResultsMenuLevelUpPanelScript>();
	}
	
	private void CreateUnlockedItemPanel()
	{
		_unlockedItemPanelObj = NGUICustomTools.LoadResourceToAnchor(ResourceDefs.RESULTS_MENU_UI + "UnlockedItemPanelPrefab", gameObject, _unlockedItemPanelOnScreenPos);
		_unlockedItemPanelScript = _unlockedItemPanelObj.GetComponent<ResultsMenuUnlockedItemPanelScript>();
	}
	
	private void CreateChallengeCompletePanel()
	{
		_challengeCompletePanelObj = NGUICustomTools.LoadResourceToAnchor(ResourceDefs.RESULTS_MENU_UI + "ChallengeCompletePanelPrefab", gameObject, _challengeCompletePanelOnScreenPos);
		_challengeCompletePanelScript = _challengeCompletePanelObj.GetComponent<ResultsMenuChallengeCompletePanelScript>();
	}
	
	private void CreateHighscoreListPanel()
	{
		_highscoreListPanelObj = NGUICustomTools.LoadResourceToAnchor(ResourceDefs.RESULTS_MENU_UI + "HighscoreListPanelPrefab", gameObject, _highscoreListPanelOnScreenPos);
		_highscoreListPanelScript = _highscoreListPanelObj.GetComponent<ResultsMenuHighscoreListPanelScript>();
	}
	
	private void CreateButtons()
	{
		_homeBtnObj = NGUICustomTools.LoadResourceToAnchor(ResourceDefs.SHARED_BUTTONS_UI + "HomeBtnPrefab", gameObject, _homeBtnOnScreenPos);
		_retryBtnObj = NGUICustomTools.LoadResourceToAnchor(ResourceDefs.SHARED_BUTTONS_UI + "ContinueBtnPrefab", gameObject, _retryBtnOnScreenPos);
		_continueBtnObj = NGUICustomTools.LoadResourceToAnchor(ResourceDefs.SHARED_BUTTONS_UI + "ContinueBtnPrefab", gameObject, _continueBtnOnScreenPos);
		_shareBtnObj = NGUICustomTools.LoadResourceToAnchor(ResourceDefs.SHARED_BUTTONS_UI + "ShareBtnPrefab", gameObject, _shareBtnOnScreenPos);
		
		// UIButtonMessage sends functionName to the target object by name. These strings must
		// match the handler method names exactly, or the button silently stops reaching its
		// handler.
		_homeBtnObj.GetComponent<UIButtonMessage>().target = gameObject;
		_retryBtnObj.GetComponent<UIButtonMessage>().target = gameObject;
		_continueBtnObj.GetComponent<UIButtonMessage>().target = gameObject;
		_shareBtnObj.GetComponent<UIButtonMessage>().target = gameObject;
		
		_homeBtnObj.GetComponent<UIButtonMessage>().functionName = "HomeButtonPressed";
		_retryBtnObj.GetComponent<UIButtonMessage>().functionName = "RetryButtonPressed";
		_continueBtnObj.GetComponent<UIButtonMessage>().functionName = "ContinueButtonPressed";
		_shareBtnObj.GetComponent<UIButtonMessage>().functionName = "ShareButtonPressed";
	}
	
	private void CreateParticleManagers()
	{
		// The camera is a root object, while the emitter below is parented to this menu.
		// LevelUpBarFull relies on this camera being set on the emitter.
		_starParticleCameraObj = Instantiate(Resources.Load(ResourceDefs.MENU_PARTICLES_UI+"OrthographicParticleCameraPrefab")) as GameObject;
		GameObject starExplodeParticleManagerObj = NGUICustomTools.LoadResourceToAnchor(ResourceDefs.MENU_PARTICLES_UI+"StarExplodeParticleManager", gameObject, new Vector3(0f, 0f, 0f));
		_starExplodeEmitterScript = starExplodeParticleManagerObj.GetComponent<StarExplodeParticleManagerScript>();
		_starExplodeEmitterScript.ParticleCamera = _starParticleCameraObj.GetComponent<Camera>();
	}
	
	private void CreateCharacter()
	{
		// The character starts hidden on the left. AnimateTheHappyCharacterOn repositions it on
		// whichever side it picks.
		_characterObj = NGUICustomTools.LoadResourceToAnchor(ResourceDefs.SHARED_COMPONENTS_UI + "CharacterPrefab", gameObject, _characterOffScreenLeftPos);
		_characterScript = _characterObj.GetComponent<CharacterScript>();
	}
	
	protected void CacheChartboostInterstitial()
	{
		// These are the same three conditions SetStateToFinished checks: not paid, level at least
		// 4, and at least one completed game. AppDefs.chartboostResultsInterstitialNumber picks
		// which of the two placements to cache, and SetStateToFinished flips it each time the
		// conditions hold.
		if(!Managers.ApplicationManager.SavedData.DidUserPayForApp() && Managers.ApplicationManager.SavedData.PlayerLevel >= 4 && Managers.ApplicationManager.SavedData.TotalGamesCompleted >= 1)
		{
			if(AppDefs.chartboostResultsInterstitialNumber == 1)
			{
				Chartboost.cacheInterstitial("CBInterstitialResultsFinished1");
			}
			else if(AppDefs.chartboostResultsInterstitialNumber == 2)
			{
				Chartboost.cacheInterstitial("CBInterstitialResultsFinished2");
			}
		}
	}
	
	protected void PlaceMenuOffScreenStartPos()
	{
		// Running tweens are stopped first so a half-finished tween cannot pull an object away
		// after it has been placed. The character is not touched here.
		StopAllAnimation();
		
		_levelUpBarObj.transform.localPosition = _levelUpBarOffScreenPos;
		_coinBarObj.transform.localPosition = _coinBarOffScreenPos;
		_earnedScorePanelObj.transform.localPosition = _earnedScorePanelStartOffScreenPos;
		_bestScorePanelObj.transform.localPosition = _bestScorePanelStartOffScreenPos;
		_earnedBonusPanelObj.transform.localPosition = _earnedBonusPanelStartOffScreenPos;
		_levelUpPanelObj.transform.localPosition = _levelUpPanelStartOffScreenPos;
		_unlockedItemPanelObj.transform.localPosition = _unlockedItemPanelStartOffScreenPos;
		_challengeCompletePanelObj.transform.localPosition = _challengeCompletePanelStartOffScreenPos;
		_highscoreListPanelObj.transform.localPosition = _highscoreListPanelStartOffScreenPos;
		_homeBtnObj.transform.localPosition = _homeBtnOffScreenPos;
		_retryBtnObj.transform.localPosition = _retryBtnOffScreenPos;
		_continueBtnObj.transform.localPosition = _continueBtnOffScreenPos;
		_shareBtnObj.transform.localPosition = _shareBtnOffScreenPos;
	}
	public void PlaceMenuToFinishEarnedPos()
	{
		// Used by the touch skip: it stops tweens and snaps only the elements shown during
		// counting to their on-screen spots. The other panels stay where they are.
		StopAllAnimation();
		
		_levelUpBarObj.transform.localPosition = _levelUpBarOnScreenPos;
		_coinBarObj.transform.localPosition = _coinBarOnScreenPos;
		_earnedScorePanelObj.transform.localPosition = _earnedScorePanelOnScreenPos;
		_earnedBonusPanelObj.transform.localPosition = _earnedBonusPanelOnScreenPos;
	}
	
	protected void StopAllAnimation()
	{
		iTween.Stop(_levelUpBarObj);
		iTween.Stop(_coinBarObj);
		iTween.Stop(_earnedScorePanelObj);
		iTween.Stop(_bestScorePanelObj);
		iTween.Stop(_earnedBonusPanelObj);
		iTween.Stop(_levelUpPanelObj);
		iTween.Stop(_unlockedItemPanelObj);
		iTween.Stop(_challengeCompletePanelObj);
		iTween.Stop(_highscoreListPanelObj);
		
		iTween.Stop(_homeBtnObj);
		iTween.Stop(_retryBtnObj);
		iTween.Stop(_continueBtnObj);
		iTween.Stop(_shareBtnObj);
	}
	
	// Animation functions
	public void AnimateOn()
	{
		// Only the two bars and the two earned panels slide in. The bonus panel's completion
		// callback is what starts the state chain.
		PlaceMenuOffScreenStartPos();
		
		AnimateLevelUpBarObjOn();
		AnimateCoinBarObjOn();
		AnimateEarnedScorePanelObjOn();
		AnimateEarnedBonusPanelObjOn();
	}
	
	public void AnimateLevelUpBarObjOn()
	{
		// Only y is tweened, so x keeps the scaled value from InitPositions. The same applies to
		// the other bar and button tweens.
		iTween.MoveTo(_levelUpBarObj, iTween.Hash("islocal", true, "y", _levelUpBarOnScreenPos.y, "time", _objectAnimationOnTime, "easetype", _ANIM_ON_EASE_TYPE));
	}
	
	public void AnimateCoinBarObjOn()
	{
		iTween.MoveTo(_coinBarObj, iTween.Hash("islocal", true, "y", _coinBarOnScreenPos.y, "time", _objectAnimationOnTime, "easetype", _ANIM_ON_EASE_TYPE));
	}
	
	public void AnimateEarnedScorePanelObjOn()
	{
		// Panels tween only x, moving from wherever they currently sit to their on-screen x.
		iTween.MoveTo(_earnedScorePanelObj, iTween.Hash("islocal", true, "x", _earnedScorePanelOnScreenPos.x, "time", _objectAnimationOnTime, "easetype", _ANIM_ON_EASE_TYPE));
	}
	
	public void AnimateBestScorePanelObjOn()
	{
		iTween.MoveTo(_bestScorePanelObj, iTween.Hash("islocal", true, "x", _bestScorePanelOnScreenPos.x, "time", _objectAnimationOnTime, "easetype", _ANIM_ON_EASE_TYPE));
	}
	
	public void AnimateEarnedBonusPanelObjOn()
	{
		// The lower panel takes 0.6 s instead of 0.35 s. Its oncomplete string must name a method
		// on this object; that method schedules ADDING_BONUSES.
		iTween.MoveTo(_earnedBonusPanelObj, iTween.Hash("islocal", true, "x", _earnedBonusPanelOnScreenPos.x, "time", _objectAnimationOnTime + _lowerPanelAnimDelayTime,
				"easetype", _ANIM_ON_EASE_TYPE, "oncompletetarget", gameObject, "oncomplete", "AnimateEarnedBonusPanelObjOnComplete"));
	}
	
	public void AnimateLevelUpPanelObjOn()
	{
		// For a second or later level-up, this tween starts from x -384, where the previous
		// slide-off left the panel.
		iTween.MoveTo(_levelUpPanelObj, iTween.Hash("islocal", true, "x", _levelUpPanelOnScreenPos.x, "time", _objectAnimationOnTime,
				"easetype", _ANIM_ON_EASE_TYPE, "oncompletetarget", gameObject, "oncomplete", "AnimateLevelUpPanelObjOnComplete"));
	}
	
	public void AnimateUnlockedItemPanelObjOn()
	{
		iTween.MoveTo(_unlockedItemPanelObj, iTween.Hash("islocal", true, "x", _unlockedItemPanelOnScreenPos.x, "time", _objectAnimationOnTime,
				"easetype", _ANIM_ON_EASE_TYPE, "oncompletetarget", gameObject, "oncomplete", "AnimateUnlockedItemPanelObjOnComplete"));
	}
	
	public void AnimateChallengeCompletePanelObjOn()
	{
		iTween.MoveTo(_challengeCompletePanelObj, iTween.Hash("islocal", true, "x", _challengeCompletePanelOnScreenPos.x, "time", _objectAnimationOnTime,
				"easetype", _ANIM_ON_EASE_TYPE, "oncompletetarget", gameObject, "oncomplete", "AnimateChallengeCompletePanelObjOnComplete"));
	}
	
	public void AnimateHighscoreListPanelObjOn()
	{
		// When this slide-on completes, the state moves to FINISHED.
		iTween.MoveTo(_highscoreListPanelObj, iTween.Hash("islocal", true, "x", _highscoreListPanelOnScreenPos.x, "time", _objectAnimationOnTime + _lowerPanelAnimDelayTime,
				"easetype", _ANIM_ON_EASE_TYPE, "oncompletetarget", gameObject, "oncomplete", "AnimateHighscoreListPanelObjOnComplete"));
	}
	
	public void AnimateButtonsOnScreen(bool isHomeBtn, bool isRetryBtn, bool isContinueBtn, bool isShareBtn)
	{
		// Each requested button is tweened up and its collider turned back on. Buttons not
		// requested keep their current position and collider state.
		if(isHomeBtn)
		{
			iTween.MoveTo(_homeBtnObj, iTween.Hash("islocal", true, "y", _homeBtnOnScreenPos.y, "time", _objectAnimationOnTime, "easetype", _ANIM_ON_EASE_TYPE));
			_homeBtnObj.collider.enabled = true;
		}
		
		if(isRetryBtn)
		{
			iTween.MoveTo(_retryBtnObj, iTween.Hash("islocal", true, "y", _retryBtnOnScreenPos.y, "time", _objectAnimationOnTime, "easetype", _ANIM_ON_EASE_TYPE));
			_retryBtnObj.collider.enabled = true;
		}
		
		if(isContinueBtn)
		{
			iTween.MoveTo(_continueBtnObj, iTween.Hash("islocal", true, "y", _continueBtnOnScreenPos.y, "time", _objectAnimationOnTime, "easetype", _ANIM_ON_EASE_TYPE));
			_continueBtnObj.collider.enabled = true;
		}
		
		// The share button appears only when Everyplay is enabled, even if it was requested.
		if(isShareBtn && AppDefs.IsEveryplayEnabled())
		{
			iTween.MoveTo(_shareBtnObj, iTween.Hash("islocal", true, "y", _shareBtnOnScreenPos.y, "time", _objectAnimationOnTime, "easetype", _ANIM_ON_EASE_TYPE));
			_shareBtnObj.collider.enabled = true;
		}
	}
	
	public void AnimateOff()
	{
		// Moves the elements that are on screen in the FINISHED state. The share button is tweened
		// separately because AnimateAllButtonsOffScreen covers only the other three buttons.
		AnimateLevelUpBarObjOff();
		AnimateCoinBarObjOff();
		AnimateBestScorePanelObjOff();
		AnimateHighscoreListPanelObjOff();
		AnimateAllButtonsOffScreen();
		iTween.MoveTo(_shareBtnObj, iTween.Hash("islocal", true, "y", _shareBtnOffScreenPos.y, "time", _objectAnimationOffTime, "easetype", _ANIM_OFF_EASE_TYPE));
	}
	
	public void AnimateLevelUpBarObjOff()
	{
		iTween.MoveTo(_levelUpBarObj, iTween.Hash("islocal", true, "y", _levelUpBarOffScreenPos.y, "time", _objectAnimationOffTime, "easetype", _ANIM_OFF_EASE_TYPE));
	}
	
	public void AnimateCoinBarObjOff()
	{
		iTween.MoveTo(_coinBarObj, iTween.Hash("islocal", true, "y", _coinBarOffScreenPos.y, "time", _objectAnimationOffTime, "easetype", _ANIM_OFF_EASE_TYPE));
	}
	
	public void AnimateEarnedScorePanelObjOff()
	{
		iTween.MoveTo(_earnedScorePanelObj, iTween.Hash("islocal", true, "x", _earnedScorePanelOffScreenPos.x, "time", _objectAnimationOffTime, "easetype", _ANIM_OFF_EASE_TYPE));
	}
	
	public void AnimateBestScorePanelObjOff()
	{
		iTween.MoveTo(_bestScorePanelObj, iTween.Hash("islocal", true, "x", _bestScorePanelOffScreenPos.x, "time", _objectAnimationOffTime, "easetype", _ANIM_OFF_EASE_TYPE));
	}
	
	public void AnimateEarnedBonusPanelObjOff()
	{
		iTween.MoveTo(_earnedBonusPanelObj, iTween.Hash("islocal", true, "x", _earnedBonusPanelOffScreenPos.x, "time", _objectAnimationOffTime + _lowerPanelAnimDelayTime,
				"easetype", _ANIM_OFF_EASE_TYPE, "oncompletetarget", gameObject, "oncomplete", "AnimateEarnedBonusPanelObjOffComplete"));
	}
	
	public void AnimateLevelUpPanelObjOff()
	{
		iTween.MoveTo(_levelUpPanelObj, iTween.Hash("islocal", true, "x", _levelUpPanelOffScreenPos.x, "time", _objectAnimationOffTime,
				"easetype", _ANIM_OFF_EASE_TYPE, "oncompletetarget", gameObject, "oncomplete", "AnimateLevelUpPanelObjOffComplete"));
	}
	
	public void AnimateUnlockedItemPanelObjOff()
	{
		iTween.MoveTo(_unlockedItemPanelObj, iTween.Hash("islocal", true, "x", _unlockedItemPanelOffScreenPos.x, "time", _objectAnimationOffTime,
				"easetype", _ANIM_OFF_EASE_TYPE, "oncompletetarget", gameObject, "oncomplete", "AnimateUnlockedItemPanelObjOffComplete"));
	}
	
	public void AnimateChallengeCompletePanelObjOff()
	{
		iTween.MoveTo(_challengeCompletePanelObj, iTween.Hash("islocal", true, "x", _challengeCompletePanelOffScreenPos.x, "time", _objectAnimationOffTime,
				"easetype", _ANIM_OFF_EASE_TYPE, "oncompletetarget", gameObject, "oncomplete", "AnimateChallengeCompletePanelObjOffComplete"));
	}
	
	public void AnimateHighscoreListPanelObjOff()
	{
		iTween.MoveTo(_highscoreListPanelObj, iTween.Hash("islocal", true, "x", _highscoreListPanelOffScreenPos.x, "time", _objectAnimationOffTime + _lowerPanelAnimDelayTime,
				"easetype", _ANIM_OFF_EASE_TYPE, "oncompletetarget", gameObject, "oncomplete", "AnimateHighscoreListPanelObjOffComplete"));
	}
	
	public void AnimateAllButtonsOffScreen()
	{
		// Colliders are disabled first so a button cannot be pressed while it slides away.
		ActivateButtons(false);
		iTween.MoveTo(_homeBtnObj, iTween.Hash("islocal", true, "y", _homeBtnOffScreenPos.y, "time", _objectAnimationOffTime, "easetype", _ANIM_OFF_EASE_TYPE));
		iTween.MoveTo(_retryBtnObj, iTween.Hash("islocal", true, "y", _retryBtnOffScreenPos.y, "time", _objectAnimationOffTime, "easetype", _ANIM_OFF_EASE_TYPE));
		iTween.MoveTo(_continueBtnObj, iTween.Hash("islocal", true, "y", _continueBtnOffScreenPos.y, "time", _objectAnimationOffTime, "easetype", _ANIM_OFF_EASE_TYPE));
	}
	
	protected void SetState(eResultsMenuState type, float delay)
	{
		// The state never changes inside this call. Even with a delay of 0, the change runs from a
		// coroutine after at least one yield, so code after SetState still sees the old
		// _currentResultsMenuState.
		StartCoroutine(WaitBeforeStateChange(type, delay));
	}
	
	protected IEnumerator WaitBeforeStateChange(eResultsMenuState type, float delay)
	{
		yield return new WaitForSeconds(delay);
		// After a skip, any pending change to a counting-phase state is dropped, so late
		// completion callbacks cannot restart counting. For example, an ADDING_GLOBAL_XP_VALUES
		// scheduled just before the touch never runs.
		if(_isAddingBonusFinishedEarly && (int)type < (int)(eResultsMenuState.SLIDING_OFF_BONUS_PANEL))
		{
			yield break;
		}
		
		// The state is recorded before the entry method runs. This matters because entry methods
		// such as SetStateToAnimatingEarnedXPReward can call HasEveryThingFinished at once, and it
		// branches on this value.
		_currentResultsMenuState = type;
		switch(type)
		{
		case eResultsMenuState.NONE:
				break;
		case eResultsMenuState.SLIDING_ON_SCREEN:
				SetStateToSlidingOnScreen();
				break;
		case eResultsMenuState.ADDING_BONUSES:
				SetStateToAddingBonuses();
				break;
		case eResultsMenuState.ADDING_EARNED_VALUES:
				SetStateToAddingEarnedValues();
				break;
		case eResultsMenuState.ANIMATING_EARNED_XP_REWARD:
				SetStateToAnimatingEarnedXPReward();
				break;
		case eResultsMenuState.ADDING_GLOBAL_XP_VALUES:
				SetStateToAddingGlobalXPValues();
				break;
		case eResultsMenuState.ANIMATING_EARNED_COINS_REWARD:
				SetStateToAnimatingEarnedCoinsReward();
				break;
		case eResultsMenuState.ADDING_GLOBAL_COIN_VALUES:
				SetStateToAddingGlobalCoinValues();
				break;
		case eResultsMenuState.SLIDING_OFF_BONUS_PANEL:
				SetStateToSlidingOffBonusPanel();
				break;
		case eResultsMenuState.SLIDING_ON_LEVEL_UP_PANEL:
				SetStateToSlidingOnLevelUpPanel();
				break;
		case eResultsMenuState.ADDING_LEVEL_UP_REWARD_VALUES:
				SetStateToAddingLevelUpRewardValues();
				break;
		case eResultsMenuState.SLIDING_OFF_LEVEL_UP_PANEL:
				SetStateToSlidingOffLevelUpPanel();
				break;
		case eResultsMenuState.SLIDING_ON_UNLOCK_PANEL:
				SetStateToSlidingOnUnlockPanel();
				break;
		case eResultsMenuState.WAITING_FOR_UNLOCK_BUTTON_PRESS:
				SetStateToWaitingForUnlockButtonPress();
				break;
		case eResultsMenuState.SLIDING_OFF_UNLOCK_PANEL:
				SetStateToSlidingOffUnlockPanel();
				break;
		case eResultsMenuState.SLIDING_ON_CHALLENGE_COMPLETE_PANEL:
				SetStateToSlidingOnChallengeCompletePanel();
				break;
		case eResultsMenuState.ADDING_CHALLENGE_COMPLETE_REWARD_VALUES:
				SetStateToAddingChallengeCompleteRewardValues();
				break;
		case eResultsMenuState.SLIDING_OFF_CHALLENGE_COMPLETE_PANEL:
				SetStateToSlidingOffChallengeCompletePanel();
				break;
		case eResultsMenuState.SLIDING_ON_HIGHSCORE_PANEL:
				SetStateToSlidingOnHighscorePanel();
				break;
		case eResultsMenuState.FINISHED:
				SetStateToFinished();
				break;
		default:
				break;
		}
	}
	
	protected void SetStateToSlidingOnScreen()
	{
		// Snaps every display to the pre-game snapshot without animation.
		SetCoinBarToCurrentCoins(false);
		SetLevelUpBarToCurrentLevel(false);
		SetScoreToCurrentScore(false);
		SetEarnedXpToCurrentEarnedXp(false);
		SetEarnedCoinsToCurrentEarnedCoins(false);
		
		// Start has already applied the stats, so this is new level minus old level. For example,
		// going from level 3 to level 5 gives 2 level-up panels.
		_amountOfLevelUps = Managers.ApplicationManager.SavedData.PlayerLevel - _toLevelUpFrom;

		// Touches are only listened for from this point, so a tap before this state cannot trigger
		// the skip.
		Managers.ApplicationManager.InputManager.OnTouchEnded += TouchEndedHandler;
	}
	
	protected void SetStateToAddingBonuses()
	{
		// Each bonus item adds its points to _scoreCountDisplay. The all-added event then starts
		// the score count-up and unsubscribes both handlers.
		_earnedBonusPanelScript.OnAllItemsAddedCompleteEvent += ResultsBonusPanelAllItemsAddedComplete;
		_earnedBonusPanelScript.OnItemAddedCompleteEvent += ResultsBonusPanelItemAddedComplete;
		
		_isAllBonusItemsAdding = true;
		
		_earnedBonusPanelScript.AnimateBonusesToDisplay();
	}
	
	protected void SetStateToAddingEarnedValues()
	{
		// The earned XP and coin counters count up together. Each completion handler calls
		// HasEveryThingFinished, and only the one that finishes second advances the state.
		_coinEarnedCountDisplay = _mainSceneMgrScript.StatsData.CoinsEarned;
		_xpEarnedCountDisplay = _mainSceneMgrScript.StatsData.XpEarned;
		
		SetEarnedXpToCurrentEarnedXp(true);
		SetEarnedCoinsToCurrentEarnedCoins(true);
	}
	
	protected void SetStateToAnimatingEarnedXPReward()
	{
		// With no XP earned, the flying counter is skipped and HasEveryThingFinished runs at once.
		// Since the state is already ANIMATING_EARNED_XP_REWARD, it moves straight on to
		// ADDING_GLOBAL_XP_VALUES.
		if(_xpEarnedCountDisplay == 0)
		{
			HasEveryThingFinished();
			return;
		}
		
		// The counter flies from beside the earned score panel to the level-up bar, using both
		// objects' current positions.
		Vector3 xpRewardStartObjPos = _earnedScorePanelScript.transform.localPosition + _xpRewardStartOffsetPos;
		Vector3 xpRewardEndObjPos = _levelUpBarScript.transform.localPosition + _xpRewardEndOffsetPos;
		
		GameObject xpRewardObj = NGUICustomTools.LoadResourceToAnchor(ResourceDefs.RESULTS_MENU_UI + "XpRewardPrefab", gameObject, xpRewardStartObjPos);
		ResultsMenuXpRewardScript xpRewardScript = xpRewardObj.GetComponent<ResultsMenuXpRewardScript>();
		// The handler is removed again in EarnedXPRewardAnimComplete, using the object the reward
		// passes back.
		xpRewardScript.OnAnimCompleteEvent += EarnedXPRewardAnimComplete;
		
		xpRewardScript.SetCounterTo(_xpEarnedCountDisplay);
		xpRewardScript.AnimateToAndFadeOut(xpRewardEndObjPos, _xpRewardAnimationDuration);
	}
	
	protected void SetStateToAddingGlobalXPValues()
	{
		// The save data now holds the post-game XP and level, so the bar animates from the
		// pre-game values shown until now. Each bar fill runs LevelUpBarFull, and completion
		// returns through LevelUpBarAnimateToLevelComplete.
		_xpCountDisplay = Managers.ApplicationManager.SavedData.PlayerXP;
		_levelCountDisplay = Managers.ApplicationManager.SavedData.PlayerLevel;
		
		SetLevelUpBarToCurrentLevel(true);
	}
	
	protected void SetStateToAnimatingEarnedCoinsReward()
	{
		// With no coins earned, this goes straight on to ADDING_GLOBAL_COIN_VALUES, the same way
		// as the zero-XP case.
		if(_coinEarnedCountDisplay == 0)
		{
			HasEveryThingFinished();
			return;
		}
		
		Vector3 coinRewardStartObjPos = _earnedScorePanelScript.transform.localPosition + _coinRewardStartOffsetPos;
		Vector3 coinRewardEndObjPos = _coinBarScript.transform.localPosition + _coinRewardEndOffsetPos;
		
		GameObject coinRewardObj = NGUICustomTools.LoadResourceToAnchor(ResourceDefs.RESULTS_MENU_UI + "CoinRewardPrefab", gameObject, coinRewardStartObjPos);
		ResultsMenuCoinRewardScript coinRewardScript = coinRewardObj.GetComponent<ResultsMenuCoinRewardScript>();
		coinRewardScript.OnAnimCompleteEvent += EarnedCoinsRewardAnimComplete;
		
		coinRewardScript.SetCounterTo(_coinEarnedCountDisplay);
		coinRewardScript.AnimateToAndFadeOut(coinRewardEndObjPos, _coinRewardAnimationDuration);
	}
	
	protected void SetStateToAddingGlobalCoinValues()
	{
		// Once the coin bar finishes, HasEveryThingFinished shows Continue and ends the counting
		// phase.
		_coinCountDisplay = Managers.ApplicationManager.SavedData.PlayerCoins;
		SetCoinBarToCurrentCoins(true);
	}
	
	protected void SetStateToSlidingOffBonusPanel()
	{
		// Entered from ContinueButtonPressed. The bonus panel's slide-off completion then calls
		// HaveAllLevelUpPanelsPlayed to choose what follows.
		AnimateEarnedBonusPanelObjOff();
		AnimateEarnedScorePanelObjOff();
		AnimateAllButtonsOffScreen();
	}
	
	protected void SetStateToSlidingOnLevelUpPanel()
	{
		// The soundtrack is stopped for the level-up sequence; SetStateToSlidingOffLevelUpPanel
		// starts the main menu track again.
		Managers.AudioManager.StopSoundtrack(1f);
		// This is the level being reached. For example, from level 3 the first panel shows 4 and
		// the next shows 5.
		_levelUpPanelScript.SetLevelNumberTo(_toLevelUpFrom + 1);
		AnimateLevelUpPanelObjOn();
		AnimateTheHappyCharacterOn();
	}
	
	protected void SetStateToAddingLevelUpRewardValues()
	{
		// The reward belongs to the level just reached. Reward types other than the two handled
		// here grant nothing in this method.
		PlayerDefs.Reward reward = PlayerDefs.GetRewardForLevel(_toLevelUpFrom+1);
		if(reward.type == PlayerDefs.eRewardType.REWARD_COINS)
		{
			Vector3 coinRewardStartObjPos = _levelUpPanelScript.transform.localPosition + _coinRewardLevelUpStartOffsetPos;
			Vector3 coinRewardEndObjPos = _coinBarScript.transform.localPosition + _coinRewardLevelUpEndOffsetPos;
			
			GameObject coinRewardObj = NGUICustomTools.LoadResourceToAnchor(ResourceDefs.RESULTS_MENU_UI + "CoinRewardPrefab", gameObject, coinRewardStartObjPos);
			ResultsMenuCoinRewardScript coinRewardScript = coinRewardObj.GetComponent<ResultsMenuCoinRewardScript>();
			coinRewardScript.OnAnimCompleteEvent += LevelUpCoinsRewardAnimComplete;
			
			coinRewardScript.SetCounterTo(reward.val);
			coinRewardScript.AnimateToAndFadeOut(coinRewardEndObjPos, _coinRewardLevelUpAnimationDuration);
			// Coins are added to the display total and the save right away. The coin bar only
			// animates to the new total when the flying counter lands in
			// LevelUpCoinsRewardAnimComplete.
			_coinCountDisplay += reward.val;
			PlayerDefs.IncrementPlayerCoins(reward.val);
		}
		else if(reward.type == PlayerDefs.eRewardType.REWARD_SCORE_BONUS)
		{
			PlayerDefs.IncrementPlayerPercentScoreBonus(reward.val);
		}
		// Continue is shown at once, so the player can leave before the coin counter lands.
		AnimateButtonsOnScreen(false, false, true, false);
	}
	
	protected void SetStateToSlidingOffLevelUpPanel()
	{
		AudioClip mainMenuST = (AudioClip)Resources.Load(AudioDefs.ST_MAIN_MENU);
		Managers.AudioManager.PlaySoundtrack(mainMenuST, AudioDefs.ST_V_MAIN_MENU, 1f);
		// Snaps the coin bar to the total that already includes the reward, covering a Continue
		// press made before the flying coins arrived.
		SetCoinBarToCurrentCoins(false);
		AnimateLevelUpPanelObjOff();
		AnimateAllButtonsOffScreen();
		// AnimateTheCharacterOff stops the character's current tween first, so this immediate exit
		// replaces the delayed one scheduled on arrival.
		AnimateTheCharacterOff(0f);
	}
	
	protected void SetStateToSlidingOnUnlockPanel()
	{
		// AnimateLevelUpPanelObjOffComplete has already incremented _toLevelUpFrom, so this is the
		// level just reached.
		_unlockedItemPanelScript.SetUnlockForLevel(_toLevelUpFrom);
		AnimateUnlockedItemPanelObjOn();
	}
	
	protected void SetStateToWaitingForUnlockButtonPress()
	{
		AnimateButtonsOnScreen(false, false, true, false);
	}
	
	protected void SetStateToSlidingOffUnlockPanel()
	{
		// The slide-off completion returns to HaveAllLevelUpPanelsPlayed, which shows the next
		// level-up or moves on.
		AnimateUnlockedItemPanelObjOff();
		AnimateAllButtonsOffScreen();
		AnimateTheCharacterOff(0f);
	}
	
	protected void SetStateToSlidingOnChallengeCompletePanel()
	{
		_challengeCompletePanelScript.SetInfo(ChallengeManager.DailyChallengeWaitingToBeRewarded);
		// Clearing the pending challenge makes the next HaveAllLevelUpPanelsPlayed skip this panel
		// and go to the highscore panel.
		ChallengeManager.DailyChallengeWaitingToBeRewarded = null;
		AnimateChallengeCompletePanelObjOn();
	}
	
	protected void SetStateToAddingChallengeCompleteRewardValues()
	{
		// Same pattern as the level-up coins: the save and display totals rise now, and the coin
		// bar animates when the counter lands. The counter starts from its own offset below this
		// panel.
		int coins = ChallengeManager.DailyChallengeGetTodaysRewardValue();
		Vector3 coinRewardStartObjPos = _challengeCompletePanelScript.transform.localPosition + _coinRewardChallengeCompleteStartOffsetPos;
		Vector3 coinRewardEndObjPos = _coinBarScript.transform.localPosition + _coinRewardLevelUpEndOffsetPos;
		
		GameObject coinRewardObj = NGUICustomTools.LoadResourceToAnchor(ResourceDefs.RESULTS_MENU_UI + "CoinRewardPrefab", gameObject, coinRewardStartObjPos);
		ResultsMenuCoinRewardScript coinRewardScript = coinRewardObj.GetComponent<ResultsMenuCoinRewardScript>();
		coinRewardScript.OnAnimCompleteEvent += ChallengeCompleteCoinsRewardAnimComplete;
		
		coinRewardScript.SetCounterTo(coins);
		coinRewardScript.AnimateToAndFadeOut(coinRewardEndObjPos, _coinRewardLevelUpAnimationDuration);
		_coinCountDisplay += coins;
		PlayerDefs.IncrementPlayerCoins(coins);
		AnimateButtonsOnScreen(false, false, true, false);
	}
	
	protected void SetStateToSlidingOffChallengeCompletePanel()
	{
		// Snaps the coin bar in case Continue was pressed before the challenge coins landed.
		SetCoinBarToCurrentCoins(false);
		AnimateChallengeCompletePanelObjOff();
		AnimateAllButtonsOffScreen();
	}
	
	protected void SetStateToSlidingOnHighscorePanel()
	{
		// The score label shows only PointsEarned from StatsData, not the score display built up
		// with bonuses.
		_bestScorePanelScript.scoreNumberLabel.text = _mainSceneMgrScript.StatsData.PointsEarned.ToString();
		_bestScorePanelScript.bestNumberLabel.text = _bestScoreToDisplay.ToString();
		AnimateHighscoreListPanelObjOn();
		AnimateBestScorePanelObjOn();
	}
	
	protected void SetStateToFinished()
	{
		// The hasCachedInterstitial checks mean a placement that is not cached is skipped. The
		// placement number still flips 1 to 2 or 2 to 1 whenever the outer conditions hold,
		// whether or not an ad was shown.
		if(!Managers.ApplicationManager.SavedData.DidUserPayForApp() && Managers.ApplicationManager.SavedData.PlayerLevel >= 4 && Managers.ApplicationManager.SavedData.TotalGamesCompleted >= 1)
		{
			if(AppDefs.chartboostResultsInterstitialNumber == 1)
			{
				if(Chartboost.hasCachedInterstitial("CBInterstitialResultsFinished1"))
				{
					Chartboost.showInterstitial("CBInterstitialResultsFinished1");
				}
				AppDefs.chartboostResultsInterstitialNumber = 2;
			}
			else if(AppDefs.chartboostResultsInterstitialNumber == 2)
			{
				if(Chartboost.hasCachedInterstitial("CBInterstitialResultsFinished2"))
				{
					Chartboost.showInterstitial("CBInterstitialResultsFinished2");
				}
				AppDefs.chartboostResultsInterstitialNumber = 1;
			}
		}
		// Shows Home, Retry and Share; Continue stays hidden.
		AnimateButtonsOnScreen(true, true, false, true);
	}
	
	protected void AnimateTheHappyCharacterOn()
	{
		// Random.Range with int bounds excludes the upper bound, so the direction is 0 or 1.
		_charAnimDir = UnityEngine.Random.Range(0,2);
		
		// Stops any earlier tween, so a previous level-up's delayed exit cannot move the character
		// after it is placed.
		iTween.Stop(_characterObj);
		Vector3 endPos;
		if(_charAnimDir == 0)
		{
			_characterObj.transform.localPosition = _characterOffScreenLeftPos;
			endPos = _characterOnScreenLeftPos;
		}
		else
		{
			_characterObj.transform.localPosition = _characterOffScreenRightPos;
			endPos = _characterOnScreenRightPos;
		}
		// The happy state starts off and is switched on only when the character arrives, in
		// AnimateTheHappyCharacterOnComplete.
		_characterScript.SetCharacterStateToHappy(false);
		
		iTween.MoveTo(_characterObj, iTween.Hash("islocal", true, "position", endPos, "delay", _characterAnimationStartDelay, "time", _characterAnimationOnDuration,
				"easetype", _ANIM_ON_EASE_TYPE, "oncompletetarget", gameObject, "oncomplete", "AnimateTheHappyCharacterOnComplete"));
	}
	
	protected void AnimateTheHappyCharacterOnComplete()
	{
		// Schedules the exit 1.5 s after arrival, on the side the character came in from.
		_characterScript.SetCharacterStateToHappy(true);
		AnimateTheCharacterOff(_characterAnimationOffDelay);
	}
	
	protected void AnimateTheCharacterOff(float delay)
	{
		// Stops any running or delayed tween, so calling this again replaces a pending exit with
		// one that uses the given delay.
		iTween.Stop(_characterObj);
		Vector3 endPos;
		if(_charAnimDir == 0)
		{
			endPos = _characterOffScreenLeftPos;
		}
		else
		{
			endPos = _characterOffScreenRightPos;
		}
		
		iTween.MoveTo(_characterObj, iTween.Hash("islocal", true, "position", endPos, "delay", delay, "time", _characterAnimationOffDuration, "easetype", _ANIM_OFF_EASE_TYPE));
	}
	
	private void SetLevelUpBarToCurrentLevel(bool withAnimation)
	{
		if(withAnimation)
		{
			// The flag marks the bar as busy for HasEveryThingFinished and keeps the handlers from
			// being added twice if this runs again mid-animation. LevelUpBarAnimateToLevelComplete
			// removes both handlers.
			if(!_isXpAnimating)
			{
				_levelUpBarScript.OnAnimCompleteEvent += LevelUpBarAnimateToLevelComplete;
				_levelUpBarScript.OnBarFilledEvent += LevelUpBarFull;
				_isXpAnimating = true;
			}
			// XpEarned is passed along with the target level and XP; _levelCountDisplay and
			// _xpCountDisplay must already hold the post-game values.
			_levelUpBarScript.StartAnimatingToLevelAndXpAmount(_levelCountDisplay, _xpCountDisplay, _mainSceneMgrScript.StatsData.XpEarned);
		}
		else
		{
			// The snap path sets level and XP without raising the bar's events, so no star burst
			// plays here.
			_levelUpBarScript.SetLevelToAmount(_levelCountDisplay);
			_levelUpBarScript.SetXpToAmountWithAnimationReset(_xpCountDisplay);
		}
	}
	
	protected void SetCoinBarToCurrentCoins(bool withAnimation)
	{
		if(withAnimation)
		{
			// Same subscribe-once pattern as the level bar. It is also used for level-up and
			// challenge coins, where HasEveryThingFinished matches no counting state and only the
			// flag is cleared.
			if(!_isCoinAnimating)
			{
				_coinBarScript.OnAnimCompleteEvent += CoinBarAnimateToCoinCountComplete;
				_isCoinAnimating = true;
			}
			_coinBarScript.AnimateCurrencyToAmount(_coinCountDisplay);
		}
		else
		{
			_coinBarScript.SetCurrencyAmount(_coinCountDisplay);
		}
	}
	
	protected void SetScoreToCurrentScore(bool withAnimation)
	{
		if(withAnimation)
		{
			// The score count-up is started only from ResultsBonusPanelAllItemsAddedComplete, once
			// every bonus has been added to _scoreCountDisplay.
			if(!_isScoreAnimating)
			{
				_earnedScorePanelScript.OnScoreAnimCompleteEvent += ScoreAndEarnedPanelAnimateToScoreComplete;
				_isScoreAnimating = true;
			}
			_earnedScorePanelScript.AnimateScoreToAmount(_scoreCountDisplay);
		}
		else
		{
			_earnedScorePanelScript.SetScoreAmount(_scoreCountDisplay);
		}
	}
	
	protected void SetEarnedXpToCurrentEarnedXp(bool withAnimation)
	{
		if(withAnimation)
		{
			// The XP and coin counters use separate events and flags on the same panel, so they
			// can finish in either order.
			if(!_isEarnedXpAnimating)
			{
				_earnedScorePanelScript.OnXpAnimCompleteEvent += ScoreAndEarnedPanelAnimateToXpComplete;
				_isEarnedXpAnimating = true;
			}
			_earnedScorePanelScript.AnimateXpToAmount(_xpEarnedCountDisplay);
		}
		else
		{
			_earnedScorePanelScript.SetXpAmount(_xpEarnedCountDisplay);
		}
	}
	
	protected void SetEarnedCoinsToCurrentEarnedCoins(bool withAnimation)
	{
		if(withAnimation)
		{
			if(!_isEarnedCoinAnimating)
			{
				_earnedScorePanelScript.OnCoinAnimCompleteEvent += ScoreAndEarnedPanelAnimateToCoinComplete;
				_isEarnedCoinAnimating = true;
			}
			_earnedScorePanelScript.AnimateCoinToAmount(_coinEarnedCountDisplay);
		}
		else
		{
			_earnedScorePanelScript.SetCoinAmount(_coinEarnedCountDisplay);
		}
	}
	
	protected void HasEveryThingFinished()
	{
		// Acts as the gate for the counting phase. Traced: score done in ADDING_BONUSES goes to
		// ADDING_EARNED_VALUES after 0.1 s; both earned counters done go to the XP reward after
		// 0.5 s; the XP reward landing goes to ADDING_GLOBAL_XP_VALUES; the bar finishing goes to
		// the coin reward after 0.2 s; the coins landing go to ADDING_GLOBAL_COIN_VALUES; the coin
		// bar finishing shows Continue.
		if(_currentResultsMenuState == eResultsMenuState.FINISHED || _isAddingBonusFinishedEarly)
		{
			return;
		}
		
		// Any animation still running holds the chain here. The last animation to finish calls in
		// again and advances it.
		if(_isXpAnimating || _isCoinAnimating || _isScoreAnimating || _isEarnedXpAnimating || _isEarnedCoinAnimating || _isAllBonusItemsAdding)
		{
			return;
		}
		// States after the counting phase match no branch, so calls made from later coin bar
		// completions change nothing.
		if(_currentResultsMenuState == eResultsMenuState.ADDING_BONUSES)
		{
			SetState(eResultsMenuState.ADDING_EARNED_VALUES, 0.1f);
		}
		else if(_currentResultsMenuState == eResultsMenuState.ADDING_EARNED_VALUES)
		{
			SetState(eResultsMenuState.ANIMATING_EARNED_XP_REWARD, 0.5f);
		}
		else if(_currentResultsMenuState == eResultsMenuState.ANIMATING_EARNED_XP_REWARD)
		{
			SetState(eResultsMenuState.ADDING_GLOBAL_XP_VALUES, 0f);
		}
		else if(_currentResultsMenuState == eResultsMenuState.ADDING_GLOBAL_XP_VALUES)
		{
			SetState(eResultsMenuState.ANIMATING_EARNED_COINS_REWARD, 0.2f);
		}
		else if(_currentResultsMenuState == eResultsMenuState.ANIMATING_EARNED_COINS_REWARD)
		{
			SetState(eResultsMenuState.ADDING_GLOBAL_COIN_VALUES, 0f);
		}
		else if(_currentResultsMenuState == eResultsMenuState.ADDING_GLOBAL_COIN_VALUES)
		{
			// Counting ends here without a state change; the player's Continue press moves things
			// on.
			AnimateButtonsOnScreen(false, false, true, false);
			StartCoroutine(EveryplayStopRecordingAfterDelay());
		}
	}
	
	protected void HaveAllLevelUpPanelsPlayed()
	{
		// Picks the next panel in priority order: remaining level-ups, then a pending daily
		// challenge, then the highscore panel. It is called after each panel slides off, so it
		// loops once per gained level.
		if(_amountOfLevelUps > 0)
		{
			SetState(eResultsMenuState.SLIDING_ON_LEVEL_UP_PANEL, 0f);
		}
		else if(ChallengeManager.DailyChallengeWaitingToBeRewarded != null)
		{
			SetState(eResultsMenuState.SLIDING_ON_CHALLENGE_COMPLETE_PANEL, 0f);
		}
		else
		{
			SetState(eResultsMenuState.SLIDING_ON_HIGHSCORE_PANEL, 0f);
		}
	}
	
	protected IEnumerator finishEarnedEarly()
	{
		// Only acts during the counting phase. Touches after that still start this coroutine, but
		// it ends without doing anything.
		if((int)_currentResultsMenuState < (int)(eResultsMenuState.SLIDING_OFF_BONUS_PANEL))
		{
			// Set before the yield, so a second touch in the same frame does not start another
			// skip.
			_isAddingBonusFinishedEarly = true;
			
			PlaceMenuToFinishEarnedPos();
			// Positions are snapped and tweens stopped a frame before Continue is tweened in and
			// the values are reset.
			yield return new WaitForEndOfFrame();
			AnimateButtonsOnScreen(false, false, true, false);
			
			_earnedBonusPanelScript.InterruptAnimateBonusesToDisplay();
			
			// The save data already holds the post-game totals, so this loads the final values
			// rather than the pre-game ones read in Start.
			SetValuesToTrueStats();
			
			// Snapping the bar skips its fill events, so one star burst plays if any level was
			// gained. For example, a bar showing 3 with a final level of 5 gives a single burst.
			if(_levelUpBarScript.CurrentDisplayedLevel < _levelCountDisplay)
			{
				LevelUpBarFull();
			}
			
			SetCoinBarToCurrentCoins(false);
			SetLevelUpBarToCurrentLevel(false);
			SetScoreToCurrentScore(false);
			SetEarnedXpToCurrentEarnedXp(false);
			SetEarnedCoinsToCurrentEarnedCoins(false);
			
			StartCoroutine(EveryplayStopRecordingAfterDelay());
		}
		
	}
	
	protected IEnumerator EveryplayStopRecordingAfterDelay()
	{
		// Runs both at the normal end of counting and after a skip. It only stops a recording that
		// is actually in progress.
		yield return new WaitForSeconds(delayTillEveryplayStopsRecording);
		if(AppDefs.IsEveryplayEnabled() && Everyplay.SharedInstance.IsRecording())
		{
			Everyplay.SharedInstance.StopRecording();
		}
	}
	
	protected bool CheckForRateAppPrompt()
	{
		// Returns true when a rating prompt is shown, which makes Home and Retry skip navigation
		// for that press. Android gets this object's name and AndroidRateAppButtonPressed as the
		// callback and is skipped once RateAppViewed is set; other platforms return false.
		int levelsComplete = Managers.ApplicationManager.SavedData.PlayerLevel;
		if(Application.platform == RuntimePlatform.IPhonePlayer)
		{
			return ELLERARatePrompt.CheckForiOSPromptBasedOnNumLevelsComplete(levelsComplete);
		}
		else if(Application.platform == RuntimePlatform.Android && !Managers.ApplicationManager.SavedData.RateAppViewed)
		{
			return ELLERARatePrompt.CheckForAndroidPromptBasedOnNumLevelsComplete(levelsComplete, TextDefs.TXT_RATE_APP_TITLE, TextDefs.TXT_RATE_APP_MSG,
					TextDefs.TXT_RATE_APP_BTN_1_TITLE, TextDefs.TXT_RATE_APP_BTN_2_TITLE, gameObject.name, "AndroidRateAppButtonPressed");
		}
		return false;
	}
	
	protected void TouchEndedHandler(TouchEventArgs eventArgs)
	{
		// Any touch end during counting starts the skip, and the flag makes later touches do
		// nothing.
		if(!_isAddingBonusFinishedEarly)
		{
			StartCoroutine(finishEarnedEarly());
		}
	}
	
	public void ActivateButtons(bool isActive)
	{
		// Covers only the three navigation buttons; the share button's collider is left unchanged.
		_homeBtnObj.collider.enabled = isActive;
		_retryBtnObj.collider.enabled = isActive;
		_continueBtnObj.collider.enabled = isActive;
	}

	// Button methods here
	protected void HomeButtonPressed()
	{
		// A shown prompt uses up this press, so the player has to press again to navigate.
		if(!CheckForRateAppPrompt())
		{
			if(NavigateHomeEvent != null)
			{
				NavigateHomeEvent();
			}
		}
	}
	
	protected void RetryButtonPressed()
	{
		if(!CheckForRateAppPrompt())
		{
			if(NavigateRetryEvent != null)
			{
				NavigateRetryEvent();
			}
		}
	}
	
	protected void ContinueButtonPressed()
	{
		// Chooses the exit for the current panel. In any other state, such as while a panel is
		// still sliding in, the press does nothing.
		if((int)_currentResultsMenuState < (int)(eResultsMenuState.SLIDING_OFF_BONUS_PANEL))
		{
			SetState(eResultsMenuState.SLIDING_OFF_BONUS_PANEL, 0f);
		}
		else if(_currentResultsMenuState == eResultsMenuState.ADDING_LEVEL_UP_REWARD_VALUES)
		{
			SetState(eResultsMenuState.SLIDING_OFF_LEVEL_UP_PANEL, 0f);
		}
		else if(_currentResultsMenuState == eResultsMenuState.WAITING_FOR_UNLOCK_BUTTON_PRESS)
		{
			SetState(eResultsMenuState.SLIDING_OFF_UNLOCK_PANEL, 0f);
		}
		else if(_currentResultsMenuState == eResultsMenuState.ADDING_CHALLENGE_COMPLETE_REWARD_VALUES)
		{
			SetState(eResultsMenuState.SLIDING_OFF_CHALLENGE_COMPLETE_PANEL, 0f);
		}
	}
	
	protected void ShareButtonPressed()
	{
		// Plays back the last recording, which EveryplayStopRecordingAfterDelay stopped after
		// counting ended.
		Everyplay.SharedInstance.PlayLastRecording();
	}
	
	// Panel method complete handlers here
	protected void AnimateEarnedBonusPanelObjOnComplete()
	{
		// These handlers are called by iTween through oncomplete strings, so their names must
		// match the strings in the Animate methods.
		SetState(eResultsMenuState.ADDING_BONUSES, 0f);
	}
	
	protected void AnimateEarnedBonusPanelObjOffComplete()
	{
		// After the bonus panel leaves, the level-up, challenge and highscore sequence begins.
		HaveAllLevelUpPanelsPlayed();
	}
	
	protected void AnimateLevelUpPanelObjOnComplete()
	{
		// The level-up sound starts as the panel arrives, while the reward state is still pending
		// in its coroutine.
		SetState(eResultsMenuState.ADDING_LEVEL_UP_REWARD_VALUES, 0f);
		AudioClip levelUp = (AudioClip)Resources.Load(AudioDefs.SFX_LEVEL_UP);
		Managers.AudioManager.PlaySFX(levelUp, false, AudioDefs.SFX_V_LEVEL_UP);
	}
	
	protected void AnimateLevelUpPanelObjOffComplete()
	{
		// The level count is advanced before looking up the unlock, so both the lookup and the
		// unlock panel use the level just reached. For example, from level 3 with 2 level-ups,
		// this becomes level 4 with 1 remaining.
		_toLevelUpFrom++;
		_amountOfLevelUps--;
		PlayerDefs.eUnlockType unlockType = PlayerDefs.GetUnlockForLevel(_toLevelUpFrom);
		if(unlockType != PlayerDefs.eUnlockType.NONE)
		{
			if(unlockType == PlayerDefs.eUnlockType.UNLOCK_BOOSTS)
			{
				justUnlockedBoosts = true;
			}
			SetState(eResultsMenuState.SLIDING_ON_UNLOCK_PANEL, 0f);
		}
		else
		{
			HaveAllLevelUpPanelsPlayed();
		}
	}
	
	protected void AnimateUnlockedItemPanelObjOnComplete()
	{
		// The unlock panel waits for Continue, which ContinueButtonPressed maps to
		// SLIDING_OFF_UNLOCK_PANEL.
		SetState(eResultsMenuState.WAITING_FOR_UNLOCK_BUTTON_PRESS, 0f);
	}
	
	protected void AnimateUnlockedItemPanelObjOffComplete()
	{
		HaveAllLevelUpPanelsPlayed();
	}
	
	protected void AnimateChallengeCompletePanelObjOnComplete()
	{
		SetState(eResultsMenuState.ADDING_CHALLENGE_COMPLETE_REWARD_VALUES, 0f);
	}
	
	protected void AnimateChallengeCompletePanelObjOffComplete()
	{
		HaveAllLevelUpPanelsPlayed();
	}
	
	protected void AnimateHighscoreListPanelObjOnComplete()
	{
		// FINISHED is reached only after the highscore list has finished sliding in.
		SetState(eResultsMenuState.FINISHED, 0f);
	}
	
	protected void AnimateHighscoreListPanelObjOffComplete()
	{
		// The final step of AnimateOff: listeners learn that the screen has fully left.
		if(AnimateOffCompleteEvent != null)
		{
			AnimateOffCompleteEvent();
		}
	}
	
	public void AndroidRateAppButtonPressed(string buttonId)
	{
		// "button1" opens the store page. Any id, including unknown ones, marks the prompt as
		// viewed, so Android is not prompted again.
		if(buttonId == "button1")
		{
			Application.OpenURL("market://details?id=com.example.bottlecapblitz");
		}
		else if(buttonId == "button2")
		{
			// Do nothing
		}
		Managers.ApplicationManager.SavedData.RateAppViewed = true;
	}
	
	protected void EarnedXPRewardAnimComplete(GameObject obj)
	{
		// Reward objects pass themselves to the event, so the handler is removed from that
		// instance before counting moves on.
		obj.GetComponent<ResultsMenuXpRewardScript>().OnAnimCompleteEvent -= EarnedXPRewardAnimComplete;
		HasEveryThingFinished();
	}
	
	protected void EarnedCoinsRewardAnimComplete(GameObject obj)
	{
		obj.GetComponent<ResultsMenuCoinRewardScript>().OnAnimCompleteEvent -= EarnedCoinsRewardAnimComplete;
		HasEveryThingFinished();
	}
	
	protected void LevelUpCoinsRewardAnimComplete(GameObject obj)
	{
		obj.GetComponent<ResultsMenuCoinRewardScript>().OnAnimCompleteEvent -= LevelUpCoinsRewardAnimComplete;
		// Animates the coin bar to the total already raised in
		// SetStateToAddingLevelUpRewardValues.
		SetCoinBarToCurrentCoins(true);
	}
	
	protected void ChallengeCompleteCoinsRewardAnimComplete(GameObject obj)
	{
		obj.GetComponent<ResultsMenuCoinRewardScript>().OnAnimCompleteEvent -= ChallengeCompleteCoinsRewardAnimComplete;
		// Animates the coin bar to the total already raised in
		// SetStateToAddingChallengeCompleteRewardValues.
		SetCoinBarToCurrentCoins(true);
	}
	
	protected void LevelUpBarAnimateToLevelComplete()
	{
		// Both bar handlers are removed together, because SetLevelUpBarToCurrentLevel added them
		// together.
		_levelUpBarScript.OnAnimCompleteEvent -= LevelUpBarAnimateToLevelComplete;
		_levelUpBarScript.OnBarFilledEvent -= LevelUpBarFull;
		_isXpAnimating = false;
		HasEveryThingFinished();
	}
	
	protected void LevelUpBarFull()
	{
		// The bar's local position plus the offset is converted to world space through this
		// transform, then to viewport coordinates through the camera tagged NGUICamera. The
		// emitter takes that viewport point as the burst position.
		Vector3 starsStartPos = _levelUpBarObj.transform.localPosition + _starExplosionLevelUpPosOffset;

		GameObject cameraObj = GameObject.FindWithTag("NGUICamera");
		Camera particleCamera = cameraObj.camera;
		Vector3 starsVPStartPos = particleCamera.WorldToViewportPoint(transform.TransformPoint(starsStartPos));
		_starExplodeEmitterScript.AddStarBurst(starsVPStartPos, false, 0f);
		AudioClip levelUp = (AudioClip)Resources.Load(AudioDefs.SFX_POWER_UP);
		Managers.AudioManager.PlaySFX(levelUp, false, AudioDefs.SFX_V_POWER_UP);
	}
	
	protected void CoinBarAnimateToCoinCountComplete()
	{
		// Clearing the flag here lets HasEveryThingFinished advance past
		// ADDING_GLOBAL_COIN_VALUES.
		_coinBarScript.OnAnimCompleteEvent -= CoinBarAnimateToCoinCountComplete;
		_isCoinAnimating = false;
		HasEveryThingFinished();
	}
	
	protected void ScoreAndEarnedPanelAnimateToScoreComplete()
	{
		// The score count-up finishing is what moves ADDING_BONUSES on to ADDING_EARNED_VALUES.
		_earnedScorePanelScript.OnScoreAnimCompleteEvent -= ScoreAndEarnedPanelAnimateToScoreComplete;
		_isScoreAnimating = false;
		HasEveryThingFinished();
	}
	
	protected void ScoreAndEarnedPanelAnimateToXpComplete()
	{
		_earnedScorePanelScript.OnXpAnimCompleteEvent -= ScoreAndEarnedPanelAnimateToXpComplete;
		_isEarnedXpAnimating = false;
		HasEveryThingFinished();
	}
	
	protected void ScoreAndEarnedPanelAnimateToCoinComplete()
	{
		_earnedScorePanelScript.OnCoinAnimCompleteEvent -= ScoreAndEarnedPanelAnimateToCoinComplete;
		_isEarnedCoinAnimating = false;
		HasEveryThingFinished();
	}
	
	protected void ResultsBonusPanelItemAddedComplete(BonusEventArgs eventArgs)
	{
		// Only the display total grows here. For example, a display of 1000 with bonuses of 200
		// and 50 reaches 1250 before the count-up starts.
		_scoreCountDisplay += eventArgs.BonusPoints;
	}
	
	protected void ResultsBonusPanelAllItemsAddedComplete(BonusEventArgs eventArgs)
	{
		_earnedBonusPanelScript.OnAllItemsAddedCompleteEvent -= ResultsBonusPanelAllItemsAddedComplete;
		_earnedBonusPanelScript.OnItemAddedCompleteEvent -= ResultsBonusPanelItemAddedComplete;
		_isAllBonusItemsAdding = false;
		// Starting the count-up sets _isScoreAnimating, so the HasEveryThingFinished call below
		// returns early. The state advances when ScoreAndEarnedPanelAnimateToScoreComplete runs.
		SetScoreToCurrentScore(true);
		HasEveryThingFinished();
	}
}
