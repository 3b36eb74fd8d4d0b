/*
 * Shows today's daily challenge in a box: its title, its description, a progress bar, and a live
 * countdown with an analog clock. Awake finds the child labels and loads the clock, the completion
 * bar and the complete gradient as child prefabs, so they exist before Start calls
 * ResetChallengeInfo. ResetChallengeInfo reads ChallengeManager and the saved progress, then
 * chooses one of two layouts. In the completed layout the gradient is shown and the bar is hidden.
 * In the in-progress layout the description and bar are placed and the bar's percentage is set.
 * Update runs every frame and refreshes only the countdown text and the clock hands.
 */
using UnityEngine;
using System;

public class DailyChallengeDescriptionBoxScript : MonoBehaviour {
    
    protected GameObject _clockObj;
    protected GameObject _completionBarObj;
    protected GameObject _timeLabelObj;
    protected GameObject _completeGradientObj;
    
    protected ClockScript _clockScript;
    protected DailyChallengeCompletionBarScript _completionBarScript;
    
    protected UILabel _titleScript;
    protected UILabel _descriptionScript;
    protected UILabel _timeLabelScript;
    protected UILabel _timeTitleLabelScript;
    
    /// <summary>
    /// The single-session position centres the description where the hidden bar would be. The
    /// normal position lifts it to leave room for the bar.
    /// </summary>
    protected Vector3 _descriptionSingleSessionPos = new Vector3(0.0f, 0.0f, -1.0f);
    protected Vector3 _descriptionNormalPos = new Vector3(0.0f, 32.0f, -1.0f);
    
    protected Vector3 _clockPosition = new Vector3(-86.0f, -68.0f, -1.0f);
    protected Vector3 _timeLabelPosition = new Vector3(54.0f, -69.5f, -1.0f);
    protected Vector3 _completionBarPosition = new Vector3(0.0f, -26.0f, -1.0f);

    /// <summary>
    /// These clock and time label positions are used only when today's challenge is complete, which
    /// is also when the bar is hidden.
    /// </summary>
    protected Vector3 _clockCompletePosition = new Vector3(-114.0f, -68.0f, -1.0f);
    protected Vector3 _timeLabelCompletePosition = new Vector3(81.0f, -69.5f, -1.0f);
    
	void Awake() {
        GameObject titleObj = transform.Find("TitleLabel").gameObject;
        GameObject descriptionObj = transform.Find("DescriptionLabel").gameObject;
        _timeLabelObj = transform.Find("TimeLabel").gameObject;
        GameObject timeTitleObj = transform.Find("TimeTitleLabel").gameObject;
        
        
        _titleScript = titleObj.GetComponent<UILabel>();
        _descriptionScript = descriptionObj.GetComponent<UILabel>();
        _timeLabelScript = _timeLabelObj.GetComponent<UILabel>();
        _timeTitleLabelScript = timeTitleObj.GetComponent<UILabel>();
        
        
        // These objects must exist before Start, because ResetChallengeInfo shows, hides and moves
        // them.
        CreateClockObject();
        CreateCompletionBarObject();
        CreateCompleteGradient();
	}
    
    void Start() {
        ResetChallengeInfo();
        _titleScript.text = TextDefs.TXT_CHALLENGE_DAILY_TITLE;
    }
    
    protected void CreateClockObject() {
        _clockObj = NGUICustomTools.LoadResourceToAnchor(ResourceDefs.SHARED_COMPONENTS_UI + "ClockPrefab",gameObject,_clockPosition);
        _clockScript = _clockObj.GetComponent<ClockScript>();
        _clockScript.SetCountDownLabelEnabled(false);
        _clockScript.IsHourAndMinutes = true;
    }
    
    protected void CreateCompletionBarObject() {
        _completionBarObj = NGUICustomTools.LoadResourceToAnchor(ResourceDefs.CHALLENGES_UI + "DailyChallengeCompletionBarPrefab", gameObject, _completionBarPosition);
        _completionBarScript = _completionBarObj.GetComponent<DailyChallengeCompletionBarScript>();
    }
    
    protected void CreateCompleteGradient() {
        // The gradient shares the completion bar's position. ResetChallengeInfo never shows both:
        // when the challenge is incomplete and single-session, it hides both.
        _completeGradientObj = NGUICustomTools.LoadResourceToAnchor(ResourceDefs.SHARED_COMPONENTS_UI + "CompleteGradientPrefab", gameObject, _completionBarPosition);
    }
    
    protected void Update() {
        TimeSpan timeSpan = ChallengeManager.DailyChallengeGetTimeRemainingForToday();
        // Only the Hours part of the TimeSpan is used, and each field is zero-padded. For example,
        // 5h 3m 9s shows as "05:03:09".
        _timeLabelScript.text = string.Format("{0}:{1}:{2}",timeSpan.Hours.ToString("00"),timeSpan.Minutes.ToString("00"),timeSpan.Seconds.ToString("00"));
        // The hand setters receive negated values, and the hour is reduced modulo 12. At 15:40 the
        // minute hand gets -40 and the hour hand gets -3.
        _clockScript.SetBigHandTo(-DateTime.Now.Minute);
        _clockScript.SetSmallHandTo(-DateTime.Now.Hour % 12);
    }
    
    public void ResetChallengeInfo() {
        ChallengeInfo info = ChallengeManager.DailyChallengeGetTodaysInfo();
        
        _descriptionScript.text = info.Description;
        // The description is reset to the normal position on every call, so a previous
        // single-session layout does not persist. The single-session branch below may override it.
        _descriptionScript.transform.localPosition = _descriptionNormalPos;
        
        // The "left to go" suffix is added only when the challenge is multi-session, has saved
        // progress above zero, and is not yet complete. For example, target 10 with value 3.5
        // leaves 6.5, which is floored to " 6 left to go."
        if(!info.IsSingleSession && Managers.ApplicationManager.SavedData.DailyChallengeValue1 > 0 && !ChallengeManager.DailyChallengeHasTodaysBeenCompleted()) {
            float remainder = info.TargetValue1 - Managers.ApplicationManager.SavedData.DailyChallengeValue1;
            _descriptionScript.text += string.Format(" {0} left to go.", Mathf.Floor(remainder));
        }
        
        if(ChallengeManager.DailyChallengeHasTodaysBeenCompleted()) {
            _completeGradientObj.SetActive(true);
            _completionBarObj.SetActive(false);
            _clockObj.transform.localPosition = _clockCompletePosition;
            _timeLabelObj.transform.localPosition = _timeLabelCompletePosition;
            _timeTitleLabelScript.text = TextDefs.TXT_CHALLENGE_DESCRIPTION_TIME_TITLE_1;
        } else {
            if(info.IsSingleSession) {
                _descriptionScript.transform.localPosition = _descriptionSingleSessionPos;
            }
            _completeGradientObj.SetActive(false);

            if(!info.IsSingleSession) {
                _completionBarObj.SetActive(true);
            } else {
                _completionBarObj.SetActive(false);
            }
            
            _clockObj.transform.localPosition = _clockPosition;
            _timeLabelObj.transform.localPosition = _timeLabelPosition;
            _timeTitleLabelScript.text = TextDefs.TXT_CHALLENGE_DESCRIPTION_TIME_TITLE_2;
            
            // This gives a 0-100 value: target 8 with value 2 gives 12.5 × 2 = 25. It is set even
            // when the bar is hidden for single-session challenges.
            float percent = (100.0f/info.TargetValue1)*Managers.ApplicationManager.SavedData.DailyChallengeValue1;
            _completionBarScript.SetBarPercentage(percent);
        }
        
    }
}
