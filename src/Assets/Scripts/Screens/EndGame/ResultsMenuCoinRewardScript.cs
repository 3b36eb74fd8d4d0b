/*
 * Floating "+N" coin reward that moves to a point and then disappears. AnimateToAndFadeOut tweens
 * it there over toDuration and raises OnAnimCompleteEvent with this object on arrival. A second
 * tween, delayed by the same duration, fades label and sprite from full alpha to zero over 0.5 s,
 * after which FadeOutComplete destroys the object.
 */
using UnityEngine;

public class ResultsMenuCoinRewardScript : MonoBehaviour
{
	public delegate void AnimCompleteEventHandler(GameObject obj);
	public AnimCompleteEventHandler OnAnimCompleteEvent;
	
	private GameObject _coinLabelObj;
	private GameObject _coinSpriteObj;
	
	private UILabel _coinLabelScript;
	private UISprite _coinSpriteScript;
	
	private float _gameObjectAlpha = 1f;
	
	private const float kAnimationToPointFadeDuration = 0.5f;
	
	private void Awake()
	{
		_coinLabelObj = transform.Find("CoinValueLabel").gameObject;
		_coinSpriteObj = transform.Find("CoinSprite").gameObject;
		
		_coinLabelScript = _coinLabelObj.GetComponent<UILabel>();
		_coinSpriteScript = _coinSpriteObj.GetComponent<UISprite>();
	}
	
	public void SetCounterTo(float val)
	{
		// A value of 12 shows as "+12"; fractional values keep their decimals.
		_coinLabelScript.text = string.Format("+{0}", val);
	}
	
	public void SetGameObjectAlphaTo(float val)
	{
		_coinLabelScript.alpha = val;
		_coinSpriteScript.alpha = val;
	}
	
	public void AnimateToAndFadeOut(Vector3 toVal, float toDuration)
	{
		iTween.MoveTo(gameObject, 
			iTween.Hash("islocal", true, "position", toVal, 
				"time", toDuration, "easetype", "easeOutSine", "oncompletetarget", gameObject,
				"oncomplete", "AnimationComplete"));
		
		iTween.ValueTo(gameObject, 
			iTween.Hash("onupdate", "SetGameObjectAlphaTo", "delay", toDuration, "from", _gameObjectAlpha, "to", 0f, "time", kAnimationToPointFadeDuration,
				"oncompletetarget", gameObject, "oncomplete", "FadeOutComplete"));
	}
	
	private void AnimationComplete()
	{
		if(OnAnimCompleteEvent != null)
		{
			// The object passed here is destroyed about 0.5 s later, once the fade ends.
			OnAnimCompleteEvent(gameObject);
		}
	}
	
	private void FadeOutComplete()
	{
		Destroy(gameObject);
	}
}
