/*
 * A floating "+XP" label and icon that move to a given local point, report their arrival, then
 * fade and destroy themselves. AnimateToAndFadeOut starts both tweens at once. The move lasts
 * toDuration and then raises OnAnimCompleteEvent with this object; the fade waits toDuration,
 * takes 0.5 s to reach alpha 0, and then destroys the object.
 */
using UnityEngine;

public class ResultsMenuXpRewardScript : MonoBehaviour
{
	public AnimCompleteEventHandler OnAnimCompleteEvent;
	public delegate void AnimCompleteEventHandler(GameObject obj);
	
	private const float kAnimationToPointFadeDuration = 0.5f;

	private GameObject _xpLabelObj;
	private GameObject _xpSpriteObj;
	private UILabel _xpLabelScript;
	private UISprite _xpSpriteScript;

	/// <summary>
	/// Starting alpha for the fade; nothing in this class changes it from 1.
	/// </summary>
	private float _gameObjectAlpha = 1f;

	private void Awake()
	{
		_xpLabelObj = transform.Find("XpValueLabel").gameObject;
		_xpSpriteObj = transform.Find("XpSprite").gameObject; 
		_xpLabelScript = _xpLabelObj.GetComponent<UILabel>();
		_xpSpriteScript = _xpSpriteObj.GetComponent<UISprite>();
	}
	
	public void SetCounterTo(float val)
	{
		_xpLabelScript.text = string.Format("+{0}", val);
	}
	
	public void SetGameObjectAlphaTo(float val)
	{
		_xpLabelScript.alpha = val;
		_xpSpriteScript.alpha = val;
	}
	
	public void AnimateToAndFadeOut(Vector3 toVal, float toDuration)
	{
		iTween.MoveTo(gameObject, iTween.Hash("islocal", true, "position", toVal, "time", toDuration, "easetype", "easeOutSine", "oncompletetarget", gameObject, "oncomplete", "AnimationComplete"));
		iTween.ValueTo(gameObject, iTween.Hash("onupdate", "SetGameObjectAlphaTo", "delay", toDuration, "from", _gameObjectAlpha, "to", 0f, "time", kAnimationToPointFadeDuration, "oncompletetarget", gameObject, "oncomplete", "FadeOutComplete"));
	}
	
	private void AnimationComplete()
	{
		if(OnAnimCompleteEvent != null)
		{
			OnAnimCompleteEvent(gameObject);
		}
	}
	
	private void FadeOutComplete()
	{
		Destroy(gameObject);
	}

}
