/*
 * Each time the object is enabled, fades its NGUI sprite from its current alpha to zero over
 * kFadeDuration seconds, then destroys the object.
 */
using UnityEngine;

public class TouchPulseScript : MonoBehaviour 
{
	public const float kFadeDuration = 0.6f;
	
	protected UISprite _uiSprite;
	
	
	private void Awake()
	{
		_uiSprite = GetComponent<UISprite>();
	}
	
	private void OnEnable()
	{
		// Start the animation
		StartAnimation();
	}

	
	/// <summary>
	/// iTween calls SetAlpha each update and AnimFinished at the end by method name, so renaming
	/// either one stops the fade or the cleanup.
	/// </summary>
	protected void StartAnimation()
	{
		// Start the fade
		iTween.ValueTo(gameObject, iTween.Hash( 
			"time", kFadeDuration, "easeType", iTween.EaseType.linear, 
			"onupdate", "SetAlpha", "onupdatetarget", gameObject,
			"from", _uiSprite.alpha, "to", 0f,
			"oncompletetarget", gameObject, "oncomplete", "AnimFinished"));
	}
	
	protected void AnimFinished()
	{
		// Just destroy it because it shouldn't be reused
		Destroy(gameObject);
	}
	
	protected void SetAlpha(float val)
	{
		_uiSprite.alpha = val;
	}
}
