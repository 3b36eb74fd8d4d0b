/*
 * Shows a daily challenge popup made of a description box, a reward strip and a back button, each
 * loaded as a child prefab in Awake. It also subscribes to ChallengeManager's
 * daily-challenge-ended event, which it removes in OnDestroy, to refresh both panels through
 * ResetDisplayData. AnimateOn activates the popup, snaps the parts off screen and tweens them in.
 * AnimateOff tweens them out and deactivates the popup when the description box's tween completes.
 * A tap on the back button or the Escape key reaches PopupBackButtonPressed. That method disables
 * the button's collider, so further presses are ignored until the next AnimateOn, and then raises
 * NavigateBackEvent.
 */
using UnityEngine;

public class DailyChallengePopupScript : MonoBehaviour {

    public delegate void NavigationEventHandler();
    /// <summary>
    /// If no handler is attached, a back press only disables the button.
    /// </summary>
    public NavigationEventHandler NavigateBackEvent;
    
    protected GameObject _descriptionBoxObj;
    protected GameObject _rewardsObj;
    protected GameObject _popupBackBtnObj;

    protected DailyChallengeDescriptionBoxScript _descriptionBoxScript;
    protected DailyChallengeRewardsScript _rewardsScript;

    protected const iTween.EaseType _ANIM_ON_EASE_TYPE = iTween.EaseType.easeOutSine;
    protected const iTween.EaseType _ANIM_OFF_EASE_TYPE = iTween.EaseType.easeInSine;
    
    /// <summary>
    /// These durations are static, so every popup instance shares them.
    /// </summary>
    protected static float _animOnTime = 0.3f;
    protected static float _animOffTime = 0.25f;

    //ancilary positions
    protected Vector3 _popupBackBtnOffScreenPosition;
    protected Vector3 _descriptionBoxOnScreenPosition = new Vector3(0.0f,90.0f,-1.0f);
    protected Vector3 _rewardBoxOnScreenPosition = new Vector3(0.0f,-90.0f,-1.0f);
    /// <summary>
    /// InitPositions shifts this position by the NGUI widget offset before the button is created.
    /// </summary>
    protected Vector3 _popupBackBtnOnScreenPosition = new Vector3(-116.0f,-190.0f,-1);    
    
    protected Vector3 _descriptionBoxOffScreenLeftPosition = new Vector3(-400.0f,90.0f,-1.0f);
    protected Vector3 _rewardBoxOffScreenLeftPosition = new Vector3(-400.0f,-90.0f,-1.0f);
    

    //off screen positions
    protected Vector3 _descriptionBoxOffScreenRightPosition = new Vector3(400.0f,90.0f,-1.0f);
    protected Vector3 _rewardBoxOffScreenRightPosition = new Vector3(400.0f,-90.0f,-1.0f);
    
	
	void Awake() {
        // InitPositions must run first, because CreatePopupBackBtn places the button at the
        // adjusted on-screen position.
        InitPositions();
        CreateDescriptionBox();
        CreateRewards();
        CreatePopupBackBtn();
        ChallengeManager.DailyChallengeEndedEvent += DailyChallengeEnded;
	}
    
    protected void InitPositions() {
        Vector3 offset = GameDefs.GetOffsetVectorForNGUIWidgets();
        // The widget offset is subtracted from the position, and the off-screen spot sits 250
        // units below it. For example, an offset of (10,20) moves (-116,-190) to (-126,-210), with
        // the off-screen spot at (-126,-460).
        _popupBackBtnOnScreenPosition += new Vector3(-offset.x,-offset.y,0.0f);
        _popupBackBtnOffScreenPosition = _popupBackBtnOnScreenPosition + new Vector3(0.0f,-250.0f,0.0f);
    }
    
    protected void OnDestroy() {
        ChallengeManager.DailyChallengeEndedEvent -= DailyChallengeEnded;
    }
    
    protected void CreateDescriptionBox() {
        _descriptionBoxObj = NGUICustomTools.LoadResourceToAnchor(ResourceDefs.CHALLENGES_UI + "DailyChallengeDescriptionBoxPrefab",gameObject,_descriptionBoxOnScreenPosition);
        _descriptionBoxScript = _descriptionBoxObj.GetComponent<DailyChallengeDescriptionBoxScript>();
    }
    
    protected void CreateRewards() {
        _rewardsObj = NGUICustomTools.LoadResourceToAnchor(ResourceDefs.CHALLENGES_UI + "DailyChallengeRewardsPrefab",gameObject,_rewardBoxOnScreenPosition);
        _rewardsScript = _rewardsObj.GetComponent<DailyChallengeRewardsScript>();
    }
    
    protected void CreatePopupBackBtn() {
        _popupBackBtnObj = NGUICustomTools.LoadResourceToAnchor(ResourceDefs.SHARED_BUTTONS_UI + "BackBtnPrefab",gameObject,_popupBackBtnOnScreenPosition);
        _popupBackBtnObj.GetComponent<UIButtonMessage>().target = gameObject;
        _popupBackBtnObj.GetComponent<UIButtonMessage>().functionName = "PopupBackButtonPressed";
    }
    
    public void Update() {
        // Escape is honoured only while the button's collider is enabled, so it follows the same
        // one-press rule as a tap.
        if (Input.GetKeyDown(KeyCode.Escape) && _popupBackBtnObj.collider.enabled) {
            PopupBackButtonPressed();
        }   
    }
    
    public void AnimationStop() {
        // Running tweens are stopped on all three parts so a new animation does not compete with
        // an unfinished one. A pending AnimateOff completion therefore cannot deactivate the popup
        // after AnimateOn.
        iTween.Stop(_descriptionBoxObj);
        iTween.Stop(_rewardsObj);
        iTween.Stop(_popupBackBtnObj);
    }
    
    public void AnimateOn() {
        AnimationStop();
        gameObject.SetActive(true);
        _popupBackBtnObj.collider.enabled = true;
        // The description enters from the right and the rewards from the left, while the back
        // button rises from below. All three start after a 0.1s delay.
        _descriptionBoxObj.transform.localPosition = _descriptionBoxOffScreenRightPosition;
        _rewardsObj.transform.localPosition = _rewardBoxOffScreenLeftPosition;
        _popupBackBtnObj.transform.localPosition = _popupBackBtnOffScreenPosition;
        iTween.MoveTo(_descriptionBoxObj,iTween.Hash("islocal",true,"position",_descriptionBoxOnScreenPosition,"time",_animOnTime,"delay", 0.1f, "easetype", _ANIM_ON_EASE_TYPE));
        iTween.MoveTo(_rewardsObj,iTween.Hash("islocal",true,"position",_rewardBoxOnScreenPosition,"time",_animOnTime,"delay", 0.1f, "easetype", _ANIM_ON_EASE_TYPE));
        iTween.MoveTo(_popupBackBtnObj,iTween.Hash("islocal",true,"position",_popupBackBtnOnScreenPosition,"time",_animOnTime, "delay", 0.1f, "easetype", _ANIM_ON_EASE_TYPE));

    }
    
    public void AnimateOff() {
        AnimationStop();
        // Only the description tween carries the completion callback. The other two tweens have
        // the same duration and no delay, so they finish together.
        iTween.MoveTo(_descriptionBoxObj,iTween.Hash("islocal",true,"position",_descriptionBoxOffScreenRightPosition,"time",_animOffTime,"easetype",_ANIM_OFF_EASE_TYPE, "oncomplete", "AnimateOffComplete", "oncompletetarget", gameObject));
        iTween.MoveTo(_rewardsObj,iTween.Hash("islocal",true,"position",_rewardBoxOffScreenLeftPosition,"time",_animOffTime,"easetype",_ANIM_OFF_EASE_TYPE));
        iTween.MoveTo(_popupBackBtnObj,iTween.Hash("islocal",true,"position",_popupBackBtnOffScreenPosition,"time",_animOffTime,"easetype",_ANIM_OFF_EASE_TYPE));
    }
    
    public void ResetDisplayData() {
        _descriptionBoxScript.ResetChallengeInfo();
        _rewardsScript.ResetRewardBoxInfo();
    }
    
    protected void AnimateOffComplete() {
        gameObject.SetActive(false);
    }
    
    public void DailyChallengeEnded(ChallengeInfo info) {
        ResetDisplayData();
    }
    
    protected void PopupBackButtonPressed() {
        // The collider is disabled before the event is raised, so repeated taps or Escape presses
        // are ignored. AnimateOn re-enables it.
        _popupBackBtnObj.collider.enabled = false;
        
        if(NavigateBackEvent != null) { NavigateBackEvent();
        }

    }

}
