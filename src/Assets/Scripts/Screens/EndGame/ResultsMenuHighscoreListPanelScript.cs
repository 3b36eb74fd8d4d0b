/*
 * Shows the leaderboard on the results screen and drives its loading. Awake sets the row layout,
 * finds the message label and pending wheel, creates the login button and spins the wheel
 * endlessly. Start picks the first display state and subscribes to the SocialManager score events,
 * which OnDestroy removes. A successful score submit leads to a score load, and a successful load
 * builds one row per entry; either failure shows the failed message. _isLoadingScores is true
 * while a submit or load is outstanding.
 */
using System.Collections.Generic;
using UnityEngine;

public class ResultsMenuHighscoreListPanelScript : MonoBehaviour
{	
	protected Vector3 _loginBtnPosition = new Vector3(0, -40, -1);
	
	private GameObject _loginBtnObj;
	private GameObject _pendingWheelObj;
	protected UILabel _msgLabelScript;
	protected UIImageButton _loginBtnScript;
	protected UISprite _pendingWheelScript;
	
	protected Vector3 _itemStartPosition;
	protected int _itemHeight;
	
	protected bool _isLoadingScores;
	
	protected float _animatedWheelFullRotationTime = 1f;
	
	public GameObject itemScrollPanelObject;
	
	private void Awake()
	{
		_itemStartPosition = new Vector3(0, 155, 0);
		_itemHeight = 45;
		
		_pendingWheelObj = transform.Find("PendingWheelSprite").gameObject;
		_msgLabelScript = transform.Find("MsgLabel").GetComponent<UILabel>();
		_pendingWheelScript = _pendingWheelObj.GetComponent<UISprite>();
		
		CreateLoginButton();
		
		// One full turn per second, linear and looping, so the wheel keeps spinning whenever it is
		// shown.
		iTween.RotateAdd(_pendingWheelObj,
			iTween.Hash("z", -360, "time", _animatedWheelFullRotationTime,
				"looptype", iTween.LoopType.loop, "easetype", iTween.EaseType.linear));
	}
	
	private void Start()
	{
		// Authenticated users see the loading state. On iPhone players an unauthenticated user
		// gets the login button; other platforms go straight to the failed message.
		if(Managers.ApplicationManager.SocialManager.IsAuthenticated())
		{
			SetTheDisplayToLoading();
		}
		else if(Application.platform == RuntimePlatform.IPhonePlayer)
		{
			// If not authenticated show the not logged in display
			SetTheDisplayToNotLoggedIn();
		}
		else
		{
			// We will just set the display to loading failed
			SetTheDisplayToLoadingFailed();
		}
		
		// Create EventHandler listeners
		Managers.ApplicationManager.SocialManager.ScoreSubmittedSuccessEventHandler += SubmitScoretoLeaderboardSuccessful;
		// These listeners are added only in Start, so score events raised before Start runs never
		// reach this panel.
		Managers.ApplicationManager.SocialManager.ScoreSubmittedFailedEventHandler += SubmitScoretoLeaderboardFailed;
		Managers.ApplicationManager.SocialManager.ScoreLoadedSuccessEventHandler += RefreshLeaderboardDataSuccessful;
		Managers.ApplicationManager.SocialManager.ScoreLoadedFailedEventHandler += RefreshLeaderboardDataFailed;
	}
	
	private void OnDestroy()
	{
		// Unsubscribing keeps SocialManager from calling into this panel after it is destroyed.
		Managers.ApplicationManager.SocialManager.ScoreSubmittedSuccessEventHandler -= SubmitScoretoLeaderboardSuccessful;
		Managers.ApplicationManager.SocialManager.ScoreSubmittedFailedEventHandler -= SubmitScoretoLeaderboardFailed;
		Managers.ApplicationManager.SocialManager.ScoreLoadedSuccessEventHandler -= RefreshLeaderboardDataSuccessful;
		Managers.ApplicationManager.SocialManager.ScoreLoadedFailedEventHandler -= RefreshLeaderboardDataFailed;
	}
	
	protected void CreateLoginButton()
	{
		_loginBtnObj = 
			NGUICustomTools.LoadResourceToAnchor(ResourceDefs.SHARED_BUTTONS_UI + 
				"LoginBtnPrefab", gameObject, _loginBtnPosition);
		
		_loginBtnScript = _loginBtnObj.GetComponent<UIImageButton>();
		
		// Pressing the button sends the LoginBtnPressed message to this panel.
		_loginBtnObj.GetComponent<UIButtonMessage>().target = gameObject;
		_loginBtnObj.GetComponent<UIButtonMessage>().functionName = "LoginBtnPressed";
	}
	
	
	private void OnApplicationPause(bool pause)
	{
		// Unity calls this on pause and on resume; an inactive panel ignores both.
		if(!gameObject.activeSelf)
		{
			return;
		}
		
		if(pause == false)
		{
			// Try to refresh the leaderboard
			if(!_isLoadingScores && itemScrollPanelObject.transform.childCount == 0)
			{
				// Retries only on resume, when no request is outstanding and no rows have been
				// built yet.
				RefreshLeaderboardData(AppDefs.resultsLeaderboardName);
			}
		}
	}
	
	public void SubmitScoreToLeaderboard(int score, string board)
	{
		// The flag stays set until one of the four SocialManager handlers clears it.
		_isLoadingScores = true;
		
		Managers.ApplicationManager.SocialManager.SubmitScore(score, board);
	}
	
	public void RefreshLeaderboardData(string boardId)
	{
		_isLoadingScores = true;
		
		Managers.ApplicationManager.SocialManager.LoadScores(boardId);
	}
	
	protected void RefreshLeaderboardDisplay(List<ELLERASocialScoreInfo> scoreList)
	{
		// Make all of the labels inactive
		_msgLabelScript.gameObject.SetActive(false);
		_loginBtnObj.SetActive(false);
		_pendingWheelObj.SetActive(false);
		
		// List out all of the score values
		for(int i = 0; i < scoreList.Count ; i++)
		{
			ELLERASocialScoreInfo scoreInfo = scoreList[i];
			
			GameObject itemObj = Instantiate(Resources.Load(ResourceDefs.RESULTS_MENU_UI + "HighscoreItemPrefab")) as GameObject;
			itemObj.transform.parent = itemScrollPanelObject.transform;
			itemObj.transform.localScale = new Vector3(1, 1, 1);
			
			// Row i sits at y 155 minus 45 times i, so the fourth row is at y 20.
			itemObj.transform.localPosition = new Vector3(_itemStartPosition.x, _itemStartPosition.y - (_itemHeight * i), _itemStartPosition.z);
			
			ResultsHighscoreItemScript itemScript = itemObj.GetComponent<ResultsHighscoreItemScript>();
			
			itemScript.SetTheItemForData(scoreInfo);
			
			// Show that the icon is active user
			if(Managers.ApplicationManager.SocialManager.GetLocalUserID() == scoreInfo.playerId)
			{
				// The row whose player id matches the local user's id gets the active-user
				// background sprite.
				itemScript.SetAsActiveUser();
			}
		}
	}
	
	protected void SetTheDisplayToLoading()
	{
		// The message label stays active in each of these states; only a successful load hides it.
		_loginBtnObj.SetActive(false);
		_pendingWheelObj.SetActive(true);
		
		_msgLabelScript.text = TextDefs.TXT_RESULTS_HIGHSCORE_LOADING;
	}
	
	protected void SetTheDisplayToLoadingFailed()
	{
		_loginBtnObj.SetActive(false);
		_pendingWheelObj.SetActive(false);
		
		_msgLabelScript.text = TextDefs.TXT_RESULTS_HIGHSCORE_LOADING_FAILED;
	}
	
	protected void SetTheDisplayToNotLoggedIn()
	{
		_pendingWheelObj.SetActive(false);
		_loginBtnObj.SetActive(true);
		
		_msgLabelScript.text = TextDefs.TXT_RESULTS_HIGHSCORE_NOT_AUTHENT;
	}
	
	protected void LoginBtnPressed()
	{
	}

	// Leaderboard event handlers
	protected void RefreshLeaderboardDataSuccessful(List<ELLERASocialScoreInfo> scoreList)
	{
		_isLoadingScores = false;
		
		RefreshLeaderboardDisplay(scoreList);
	}
	protected void RefreshLeaderboardDataFailed(List<ELLERASocialScoreInfo> scoresList)
	{
		_isLoadingScores = false;
		
		SetTheDisplayToLoadingFailed();
	}

	protected void SubmitScoretoLeaderboardSuccessful(string leaderboardID)
	{
		_isLoadingScores = false;
		
		if(leaderboardID == null)
		{
			// Should be the default aka the current board
			leaderboardID = AppDefs.resultsLeaderboardName;
		}
		
		// Loading sets _isLoadingScores again, so the flag also covers the gap between the submit
		// and the load.
		RefreshLeaderboardData(leaderboardID);
	}
	protected void SubmitScoretoLeaderboardFailed(string leaderboardID)
	{
		_isLoadingScores = false;
		
		SetTheDisplayToLoadingFailed();
	}
}
