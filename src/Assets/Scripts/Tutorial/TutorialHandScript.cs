/*
 * Loops a tap hint. The hand fades in, shrinks as if pressing, and triggers a ring that grows and
 * fades; then the hand scales back, fades out, waits and starts again. Awake derives the scale
 * targets from the sprites' current scales, hides the ring and starts the first cycle.
 * StartHandAnimation queues every tween at once, using delays computed from the shared durations.
 */
using UnityEngine;

public class TutorialHandScript : MonoBehaviour 
{
	/// <summary>
	/// Both objects must be assigned and carry a UISprite, because Awake and the alpha setters use
	/// them directly.
	/// </summary>
	public GameObject 	HandeSprite;
	public GameObject 	HandRingSprite;
	
	protected Vector3 	_handScaleStart;
	protected Vector3	_handScaleEnd;
	protected Vector3	_ringScaleStart;
	protected Vector3	_ringScaleEnd;
	
	protected float 	_handScaleMultiEnd		= 0.7f;
	protected float		_ringScaleMultiStart 	= 0.25f;
	protected float		_ringScaleMultiEnd 		= 1.5f;
	
	protected float 	_handFadeDuration 		= 0.6f;
	protected float 	_handScaleDelay 		= 0.5f;
	protected float 	_handScaleDuration	 	= 0.25f;
	protected float 	_handPressedDuration 	= 0.2f;
	
	protected float 	_ringPulseDuration		= 1.1f;
	
	protected float 	_delayBetweenRestart 	= 1.5f;
	
	
	private void Awake()
	{
		// Initialize dependent values
		_handScaleStart		= HandeSprite.transform.localScale;
		_handScaleEnd 		= _handScaleStart * _handScaleMultiEnd;
		
		_ringScaleStart 	= HandRingSprite.transform.localScale * _ringScaleMultiStart;
		_ringScaleEnd 		= HandRingSprite.transform.localScale * _ringScaleMultiEnd;
		
		SetRingAlpha(0f);
		
		StartHandAnimation();
	}

	
	/// <summary>
	/// With the defaults, ringAppearTime = 0.5 + 0.6 = 1.1 s, backScaleDelay = 1.1 + 0.25 + 0.2 =
	/// 1.55 s and handFadeOutDelay = 1.55 + 0.25 = 1.8 s, so the hand is gone at 2.4 s.
	/// </summary>
	protected void StartHandAnimation()
	{		
		float ringAppearTime 	= _handScaleDelay + _handFadeDuration;
		float backScaleDelay 	= ringAppearTime + _handScaleDuration + _handPressedDuration;
		float handFadeOutDelay 	= backScaleDelay + _handScaleDuration;
		
		
		// Hand fade in
		iTween.ValueTo(gameObject, iTween.Hash("time", _handFadeDuration,	"onupdate",	"SetHandAlpha",	"onupdatetarget", 	gameObject, 				"from", 0f, 					"to", 1.0f));
		
		// Hand scale down
		iTween.ScaleTo(HandeSprite, iTween.Hash("delay", ringAppearTime, 	"time", _handScaleDuration, "scale", _handScaleEnd,		"oncompletetarget", gameObject, "oncomplete", "StartPulseAnimation"));
		
		// Back to normal
		iTween.ScaleTo(HandeSprite, iTween.Hash("delay", backScaleDelay,	"time", _handScaleDuration, "scale", _handScaleStart));		
		
		// Fade hand out
		iTween.ValueTo(gameObject, iTween.Hash("delay", handFadeOutDelay,	"time", _handFadeDuration,	"onupdate",	"SetHandAlpha",	"onupdatetarget", gameObject, 	"from", 1.0f, "to", 0f, "oncompletetarget", gameObject, "oncomplete", "HandFadeOutFinished"));
	}
	
	
	/// <summary>
	/// Runs when the press-down scale finishes. It resets the ring to its small scale and full
	/// alpha, so every cycle pulses from the same start.
	/// </summary>
	protected void StartPulseAnimation()
	{
		HandRingSprite.transform.localScale = _ringScaleStart;
		SetRingAlpha(1f);

		// Scale from small to bigger than normal
		iTween.ScaleTo(HandRingSprite, iTween.Hash("time", _ringPulseDuration, "scale", _ringScaleEnd, "easeType", "easeOutQuad"));
		
		// Fade from visible to transparent
		iTween.ValueTo(gameObject, iTween.Hash("time", _ringPulseDuration, "onupdate", "SetRingAlpha", "onupdatetarget", gameObject, "from", 1.0f, "to", 0f));
	}
	
	/// <summary>
	/// Scaling to the scale the hand already has only serves as a 1.5 s timer, and its completion
	/// restarts the cycle.
	/// </summary>
	protected void HandFadeOutFinished()
	{
		// Delay time to wait until restart
		iTween.ScaleTo(HandeSprite, iTween.Hash("delay", 0f, "time", _delayBetweenRestart, "scale", _handScaleStart, "oncompletetarget", gameObject, "oncomplete", "StartHandAnimation"));
	}
	
	
	protected void SetRingAlpha(float val)
	{
		// Set the ring alpha
		HandRingSprite.GetComponent<UISprite>().alpha = val;
	}
	
	protected void SetHandAlpha(float val)
	{
		// Set the hand alpha
		HandeSprite.GetComponent<UISprite>().alpha = val;
	}
}
