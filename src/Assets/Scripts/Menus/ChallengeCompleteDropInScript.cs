/*
 * Shows a daily-challenge-complete banner that rises from below the screen, holds, drops back and
 * destroys its own object. Awake finds the labels by child name and computes positions, and Start
 * sets the title and parks the banner off screen. A caller sets the description and then calls
 * AnimateOnAndOffFromBottom.
 */
using UnityEngine;

public class ChallengeCompleteDropInScript : MonoBehaviour
{
	protected UILabel _titleLabel;
	protected UILabel _descLabel;
	protected UILabel _descShadowLabel;
	protected Vector3 _dropInOffScreenBottomPosition = new Vector3(0, -300, -10);
	protected Vector3 _dropInOnScreenBottomPosition = new Vector3(0, -200, -10);
	protected float _animOnDuration = .25f;
	protected float _onScreenDelay = 2.25f;
	protected float _animOffDuration = .35f;
	
	void Awake()
	{
		InitPositions();
		
		// The children must have exactly these names; a missing one makes Find return null and
		// this line throw.
		GameObject titleLabelObj = base.transform.Find("TitleLabel").gameObject;
		GameObject descLabelObj = base.transform.Find("DescriptionLabel").gameObject;
		GameObject descShadowLabelObj = base.transform.Find("DescriptionShadowLabel").gameObject;		
		
		_titleLabel = titleLabelObj.GetComponent<UILabel>();
		_descLabel = descLabelObj.GetComponent<UILabel>();
		_descShadowLabel = descShadowLabelObj.GetComponent<UILabel>();
	}
	
	void Start()
	{
		_titleLabel.text = TextDefs.TXT_CHALLENGE_DAILY_COMPLETE;
		SetOffScreen();
	}
	
	private void InitPositions()
	{
		Vector3 widgetOffset = GameDefs.GetOffsetVectorForNGUIWidgets();
		// Both positions shift down by the same widget offset, so the banner keeps its distance
		// from the bottom edge.
		_dropInOffScreenBottomPosition += new Vector3(0, -widgetOffset.y, 0);
		_dropInOnScreenBottomPosition += new Vector3(0, -widgetOffset.y, 0);
	}
	
	public void SetChallengeDescriptionText(string description)
	{
		_descLabel.text = description;
		_descShadowLabel.text = description;
	}
	
	public void SetOffScreen()
	{
		this.transform.localPosition = _dropInOffScreenBottomPosition;
	}
	
	public void AnimateOnAndOffFromBottom()
	{
		this.transform.localPosition = _dropInOffScreenBottomPosition;
		iTween.MoveTo(this.gameObject, iTween.Hash("islocal", true, "position", _dropInOnScreenBottomPosition, "time", _animOnDuration, "easetype", "easeOutSine"));
		// The delay counts from the call, so the banner arrives by 0.25 s, holds until 2.25 s and
		// is gone by 2.6 s.
		iTween.MoveTo(this.gameObject, iTween.Hash("islocal", true, "position", _dropInOffScreenBottomPosition, "time", _animOffDuration, "delay", _onScreenDelay, "easetype", "easeInSine", "oncomplete", "AnimateOnAndOffComplete"));
	}
	
	public void AnimateOnAndOffComplete()
	{
		// This is a one-shot banner; a new instance is needed for each use.
		Destroy(this.gameObject);
	}
}
