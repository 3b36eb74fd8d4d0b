/*
 * Pulses an overlay sprite without end: each fade lasts one second and runs linearly from the
 * current alpha to the opposite end, and its completion callback starts the next fade.
 */
using UnityEngine;

public class DailyChallengeNewBtnScript : MonoBehaviour
{
	protected const float kOverlayAnimationTime = 1f;

	private GameObject _overlayObj;
	private UISprite _overlayScript;
	
	protected void Awake()
	{
		_overlayObj = transform.Find("OverlaySprite").gameObject;
		_overlayScript = _overlayObj.GetComponent<UISprite>();
		StartOverlayAnimation();
	}
	
	protected void StartOverlayAnimation()
	{
		// Any alpha other than exactly 0 targets 0, so a starting alpha of 0.4 fades out first.
		int toVal = _overlayScript.alpha == 0 ? 1 : 0;
		
		iTween.ValueTo(gameObject, iTween.Hash("time", kOverlayAnimationTime, "easeType", iTween.EaseType.linear, "onupdate", "SetOverlayAlpha", "from", _overlayScript.alpha, "to", toVal, "oncomplete", "OverlayAnimationFinished"));
	}
	
	public void SetOverlayAlpha(float alphaVal)
	{
		_overlayScript.alpha = alphaVal;
	}
	
	protected void OverlayAnimationFinished()
	{
		StartOverlayAnimation();
	}
}
