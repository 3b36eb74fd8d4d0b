/*
 * Fills the daily challenge complete panel. Awake loads a coin bar prefab and a gradient prefab
 * under the panel and finds the title, description and reward labels, and Start writes the fixed
 * titles. SetInfo shows the challenge description, asks ChallengeManager for the reward earned by
 * the saved consecutive-day count, and displays that amount on the coin bar.
 */
using UnityEngine;

public class ResultsMenuChallengeCompletePanelScript : MonoBehaviour
{
	protected GameObject _completeGradientObj;
	protected CurrencyBarScript _consecutiveRewardBarScript;
	
	// Labels
	protected UILabel _titleScript;
	protected UILabel _descriptionScript;
	protected UILabel _rewardTitleScript;
	
	protected Vector3 _consecutiveRewardBarPosition = new Vector3(0, -96, -1);
	protected Vector3 _completeGradientPosition = new Vector3(0, 100, -1);
	
	private void Awake()
	{
		// The coin bar must exist before SetInfo, which writes to its script.
		CreateConsecutiveRewardBox();
		CreateCompleteGradientObj();
		
		_titleScript = transform.Find("TitleLabel").GetComponent<UILabel>();
		_descriptionScript = transform.Find("DescriptionLabel").GetComponent<UILabel>();
		_rewardTitleScript = transform.Find("RewardLabel").GetComponent<UILabel>();
	}
	
	private void Start()
	{
		_titleScript.text = TextDefs.TXT_CHALLENGE_DAILY_TITLE;
		
		_rewardTitleScript.text = TextDefs.TXT_CHALLENGE_REWARD;
	}
	
	private void CreateConsecutiveRewardBox()
	{
		GameObject consecutiveRewardBarObj = 
			NGUICustomTools.LoadResourceToAnchor(ResourceDefs.SHARED_COMPONENTS_UI + "CoinBarPrefab", 
				gameObject, _consecutiveRewardBarPosition);
		
		_consecutiveRewardBarScript = consecutiveRewardBarObj.GetComponent<CurrencyBarScript>();
	}
	
	private void CreateCompleteGradientObj()
	{
		NGUICustomTools.LoadResourceToAnchor(ResourceDefs.SHARED_COMPONENTS_UI + "CompleteGradientPrefab", 
			gameObject, _completeGradientPosition);
	}
	
	public void SetInfo(ChallengeInfo info)
	{
		_descriptionScript.text = info.Description;
		
		// The saved streak count, not the passed challenge, decides the reward amount.
		int numOfDays = Managers.ApplicationManager.SavedData.DailyChallengesConsecutivelyComplete;
		
		PlayerDefs.eCurrencyType barType;
		
		int rewardAmount;
		
		ChallengeManager.DailyChallengeGetRewardForConsecutiveDaysComplete(numOfDays, out barType, out rewardAmount);
		
		_consecutiveRewardBarScript.SetCurrencyAmount(rewardAmount);
	}
}
