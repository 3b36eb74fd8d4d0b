/*
 * Builds a row of four reward tiles from a prefab in Awake. ResetRewardBoxInfo then fills each
 * tile with its day title, icon and reward amount from ChallengeManager. It highlights the tile
 * that matches the player's current streak, using a yellow background and the "today" title.
 */
using UnityEngine;

public class DailyChallengeRewardsScript : MonoBehaviour {
    
    private DailyChallengeRewardBoxScript[] _rewardBoxesArray = new DailyChallengeRewardBoxScript[kRewardBoxesCount];
    
    protected const int kRewardBoxesCount = 4;
    
    protected Vector3 _rewardBoxPosition = new Vector3(-114.0f, 0f, 0.0f);
    protected Vector3 _rewardBoxOffsetPosition = new Vector3(76.0f, 0.0f, 0.0f);
    
	
	void Awake() {
        CreateRewardBoxes();
	}
    
    protected void CreateRewardBoxes() {
        for(int i=0; i < kRewardBoxesCount; i++) {
            // The tiles step 76 units to the right starting at x = -114, giving x positions of
            // -114, -38, 38 and 114.
            Vector3 finalPosition = _rewardBoxPosition + _rewardBoxOffsetPosition*i;
            GameObject rewardBoxObj = NGUICustomTools.LoadResourceToAnchor(ResourceDefs.CHALLENGES_UI + "DailyChallengeRewardBoxPrefab",gameObject,finalPosition);
            
            DailyChallengeRewardBoxScript rewardBoxScript = rewardBoxObj.GetComponent<DailyChallengeRewardBoxScript>();
            _rewardBoxesArray[i] = rewardBoxScript;
        }
    }
    
    public void ResetRewardBoxInfo() {
        int consecutivelyComplete = Managers.ApplicationManager.SavedData.DailyChallengesConsecutivelyComplete;
        if(ChallengeManager.DailyChallengeHasTodaysBeenCompleted()) {
            // When today's challenge is complete, the streak is reduced by one. A streak of 3 with
            // today done therefore selects index 2, and a streak of 0 with today done gives -1, so
            // no tile is highlighted.
            consecutivelyComplete--;
        }
        // The index is clamped to the last tile, so every streak of 3 or more selects index 3.
        int selectedIndex = Mathf.Min(_rewardBoxesArray.Length-1,consecutivelyComplete);
        
        for(int i=0; i < _rewardBoxesArray.Length; i++) {
            DailyChallengeRewardBoxScript boxScript = _rewardBoxesArray[i];
            int daysConsecutive = i+1;
            string backgroundImageName = (i == selectedIndex) ? "dailyChaBoardYellow" : "dailyChaBoardRed";
            boxScript.SetBackgroundSprite(backgroundImageName);
            
            boxScript.SetIconSprite("storeItem" + daysConsecutive.ToString());
            
            PlayerDefs.eCurrencyType currencyType;
            int rewardAmount;
            ChallengeManager.DailyChallengeGetRewardForConsecutiveDaysComplete(daysConsecutive, out currencyType, out rewardAmount);
            boxScript.SetCoinLabel(rewardAmount.ToString());
            
            string boxTitle;
            if (i == selectedIndex) {
                boxTitle = TextDefs.TXT_CHALLENGE_TODAY_TEXT;
            }
            else {
                boxTitle = TextDefs.TXT_CHALLENGE_DAY_TEXT + " " + daysConsecutive.ToString();
            }
            // The last tile gets a "+" unless it is the highlighted one, giving the day text
            // followed by " 4+".
            if (i == _rewardBoxesArray.Length - 1 && i != selectedIndex) {
                boxTitle += "+";
            }
            boxScript.SetTitleLabel(boxTitle);
        }
    }
}
