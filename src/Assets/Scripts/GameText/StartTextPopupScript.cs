/*
 * Variant of the text popup that animates child sprites instead of labels: it starts large and
 * transparent, shrinks in after a short delay while turning opaque, plays a sound, then fades all
 * sprites out. The base Awake runs these InitValues and GetComponentLinks overrides, so both
 * scales are adjusted once before StartAnim.
 */
using UnityEngine;

public class StartTextPopupScript : TextPopupScript 
{
	protected UISprite[] _uiSprites;
	
	protected Vector3 _spriteScaleStart     = new Vector3(3.5f, 3.5f, 1);
	protected Vector3 _spriteScaleEnd       = new Vector3(0.75f, 0.75f, 1);
	
	protected float _animationInDelay      = 0.2f;
	protected float _animationInDuration   = 0.35f;
	protected iTween.EaseType _animationInEase = iTween.EaseType.easeOutSine;
	
	protected float _animationOutDelay      = 0.05f;
	protected float _animationOutDuration   = 0.75f;
	protected iTween.EaseType _animationOutEase = iTween.EaseType.easeInSine;	
	

	protected override void InitValues()
	{
		// Scale so it fits across the screen regardless of resolution
		_spriteScaleStart *= NGUICustomTools.GetGlobalScaleAdjust();
		_spriteScaleEnd *= NGUICustomTools.GetGlobalScaleAdjust();
	}
	
	protected override void GetComponentLinks()
	{
		base.GetComponentLinks();
		
		// Get the NGUI sprites
		_uiSprites                      = GetComponentsInChildren<UISprite>();
	}
	

	/// <summary>
	/// holdOnScreen is ignored here, because the ScaleTo completion always calls AnimateOut.
	/// Sprites stay at alpha 0 during the 0.2 s delay and become visible when OnAnimationInStart
	/// fires as the scale begins.
	/// </summary>
	public override void StartAnim(bool holdOnScreen = false)
	{		
		// Start as invisible 
		transform.localScale = _spriteScaleStart;
		foreach(UISprite spr in _uiSprites)
		{
			spr.alpha = 0;
		}
		
		// Scale down and then timeout to back out
		iTween.ScaleTo(gameObject, iTween.Hash("scale", _spriteScaleEnd, "delay", _animationInDelay, "time", _animationInDuration, "easetype", _animationInEase, "onstart", "OnAnimationInStart", "oncomplete", "AnimateOut"));
		
		// Play SFX audio
		AudioClip go 	= Resources.Load(AudioDefs.SFX_GO) as AudioClip;
		Managers.AudioManager.PlaySFX(go, false, AudioDefs.SFX_V_GO, 1.0f, 0f);
	}
	
	/// <summary>
	/// Fades every child sprite from 1 to 0 over 0.75 s after a 0.05 s delay, then sends
	/// AnimFinished so the popup is repooled.
	/// </summary>
	public void AnimateOut()
	{
		// Animate from in to out
		iTween.ValueTo(gameObject, iTween.Hash( "delay", _animationOutDelay, "onupdate", "SetSpritesAlpha", "onupdatetarget", gameObject, "from", 1, "to", 0, "time", _animationOutDuration, "easetype", _animationOutEase, "oncomplete", "AnimFinished", "oncompletetarget",gameObject));				
	}
	
	public void OnAnimationInStart()
	{		
		foreach(UISprite spr in _uiSprites)
		{
			spr.alpha = 1;
		}
	}
	
	
	private void SetSpritesAlpha(float val)
	{
		foreach(UISprite spr in _uiSprites)
		{
			spr.alpha = val;
		}
	}
}
