/*
 * Shows one earned bonus row with its title and "+score" and animates it onto the results list.
 * AnimateOn slides it in from x 315 to DestinationPosition. After 0.15 s it pulses a highlight
 * sprite up to 0.7 alpha and back to zero, and when the slide ends OnAnimOnCompleteEvent reports
 * this item. PositionOnScreen and the two Y methods stop running tweens, then place the row
 * directly or with a short ease.
 */
using UnityEngine;

public class ResultsBonusItemScript : MonoBehaviour
{
	public delegate void BonusItemEventHandler(ResultsBonusItemScript resultsBonusItemScript);
	public BonusItemEventHandler OnAnimOnCompleteEvent;
	
	protected BonusDefs.eScoreBonusType _bonusType;
	protected int _bonusScore;
	protected string _bonusTitlePostfix;
	
	public UILabel itemTitleLabel;
	public UILabel itemScoreLabel;
	public UISprite bonusScoreHighlightSpr;
	
	public Vector3 DestinationPosition;
	
	protected float _animOnDur = 0.3f;
	
	protected float _highlightFadeToAlpha = 0.7f;
	protected float _highlightFadeInDur = 0.15f;
	protected float _highlightFadeOutDur = 0.5f;
	protected float _highlightFadeDelay = 0.15f;
	
	private void Awake()
	{
		// The highlight starts hidden and only shows during the pulse.
		bonusScoreHighlightSpr.alpha = 0;
	}
	
	public void SetValuesFromEventArgs(BonusEventArgs bonusEventArgs)
	{
		_bonusType = bonusEventArgs.BonusType;
		_bonusScore = bonusEventArgs.BonusPoints;
		_bonusTitlePostfix = bonusEventArgs.TitlePostfixStr;
		
		DisplayValues();
	}
	
	protected void DisplayValues()
	{
		itemTitleLabel.text = 
			BonusDefs.GetBonusTitleFromType(_bonusType) + _bonusTitlePostfix;
		
		itemScoreLabel.text = "+" + _bonusScore.ToString();
	}
	
	public void PositionOnScreen()
	{
		// Stopping first keeps a running slide or pulse from moving or lighting the row after it
		// is placed.
		iTween.Stop(gameObject);
		
		bonusScoreHighlightSpr.alpha = 0;
		
		gameObject.transform.localPosition = DestinationPosition;
	}
	
	public void AnimateOn()
	{
		bonusScoreHighlightSpr.alpha = 0;
		
		gameObject.transform.localPosition = new Vector3(315f, DestinationPosition.y, -1f);
		
		iTween.MoveTo(gameObject, 
			iTween.Hash("islocal", true, "x", DestinationPosition.x, 
				"time", _animOnDur, "oncomplete", "AnimateOnComplete", "easetype", "easeOutSine"));
		
		StartBonusScoreHighlightAnim(_highlightFadeDelay);
	}
	
	public void IncrementYPosition(float amount)
	{
		// Only y comes from DestinationPosition; x and z are read from the current position, so a
		// row stopped mid-slide keeps its mid-slide x.
		DestinationPosition = new Vector3(gameObject.transform.localPosition.x, DestinationPosition.y + amount, gameObject.transform.localPosition.z);
		
		iTween.Stop(gameObject);
		
		transform.localPosition = DestinationPosition;
	}
	
	public void AnimateYPosition(float amount)
	{
		DestinationPosition = new Vector3(gameObject.transform.localPosition.x, DestinationPosition.y + amount, gameObject.transform.localPosition.z);
		
		iTween.Stop(gameObject);
		
		iTween.MoveTo(gameObject, iTween.Hash("islocal", true, "y", DestinationPosition.y, 
			"time", 0.5f, "easetype", "easeInSine"));
	}
	
	protected void StartBonusScoreHighlightAnim(float delay)
	{
		// Starting from the current alpha lets a restarted pulse continue from where it is. The
		// 0.15 s fade-in chains to BonusScoreHighlightFadeInFinished.
		iTween.ValueTo(gameObject, 
			iTween.Hash("onupdate", "SetBonusScoreHighlightAlpha", "onupdatetarget", gameObject,
				"delay", delay, "from", bonusScoreHighlightSpr.alpha, "to", _highlightFadeToAlpha,
				"time", _highlightFadeInDur, "easetype", "easeOutSine",
			"oncomplete", "BonusScoreHighlightFadeInFinished", "oncompletetarget", gameObject));
	}
	
	protected void SetBonusScoreHighlightAlpha(float val)
	{
		bonusScoreHighlightSpr.alpha = val;
	}
	
	private void BonusScoreHighlightFadeInFinished()
	{
		// Fades back to zero over 0.5 s, ending the pulse.
		iTween.ValueTo(gameObject, 
			iTween.Hash("onupdate", "SetBonusScoreHighlightAlpha", "onupdatetarget", gameObject,
				"from", bonusScoreHighlightSpr.alpha, "to", 0, "time", _highlightFadeOutDur, "easetype", "easeInSine"));
	}
	
	protected void AnimateOnComplete()
	{
		if(OnAnimOnCompleteEvent != null)
		{
			OnAnimOnCompleteEvent(this);
		}
	}
}
