/*
 * Shows a popup by snapping the object on screen and spring-scaling its container up from near
 * zero, and hides it by shrinking the container to zero. The background texture fades in and out
 * along with it. AnimateOff's completion calls AnimateOffComplete, which moves the object off
 * screen unless a subclass overrides it.
 */
using UnityEngine;

public class TutorialPopupBaseScript : MonoBehaviour 
{
	public UITexture				BackgroundTexture;
	public GameObject				PopupContainer;
	
	// Off screen position - centered bottom
	protected Vector3 				offScreenPosition 		= new Vector3(0f, -Screen.height * 2, -100f);
	// On screen position - fullscreen
	protected Vector3 				onScreenPosition 		= new Vector3(0f, 0f, -100f);
	// Percentage background texture fades to when the popup animates in
	protected float 				backgroundFadeAmount 	= .6f;
	
	
	public virtual void SetOnScreen()
	{
		transform.localPosition = onScreenPosition;
	}
	
	public virtual void SetOffScreen()
	{
		transform.localPosition = offScreenPosition;
	}
	
	/// <summary>
	/// Stopping the container's tweens first keeps a running shrink from fighting the new scale-up.
	/// The background fade runs on this object and is not stopped.
	/// </summary>
	public void AnimateOn()
	{
		iTween.Stop(PopupContainer);
		SetOnScreen();
		PopupContainer.transform.localScale = new Vector3(0.01f,0.01f,0.01f);
		iTween.ScaleTo(PopupContainer, iTween.Hash("islocal", true, "scale", new Vector3(1f,1f,1f), "time", .25f, "easetype", "spring"));
		AnimateOnBgTexture();
	}
	
	public void AnimateOff()
	{
		iTween.Stop(PopupContainer);
		iTween.ScaleTo(PopupContainer, iTween.Hash("islocal", true, "scale", new Vector3(0f,0f,0f), "time", .25f, "oncomplete", "AnimateOffComplete", "oncompletetarget", gameObject));
		AnimateOffBgTexture();
	}
	
	
	/// <summary>
	/// With no BackgroundTexture the tween still runs, and SetBgTextureAlpha ignores each value.
	/// </summary>
	protected void AnimateOnBgTexture()
	{
		// Animate from 0 to the background fade amount
		iTween.ValueTo(gameObject, iTween.Hash( "onupdate",	"SetBgTextureAlpha", 	"onupdatetarget", 		gameObject, 	"from", 0, 	"to", backgroundFadeAmount, "time", 0.2f));
	}
	
	protected void AnimateOffBgTexture()
	{
		if(BackgroundTexture == null)
			return;
		
		// Animate from current alpha to 0
		iTween.ValueTo(gameObject, iTween.Hash( "onupdate",	"SetBgTextureAlpha", 	"onupdatetarget", 		gameObject, 	"from", BackgroundTexture.alpha, 	"to", 0, "time", .2f));
	}
	
	protected void SetBgTextureAlpha(float val)
	{
		if(BackgroundTexture == null)
			return;
		
		BackgroundTexture.alpha = val;
	}

	
	protected virtual void AnimateOffComplete()
	{
		SetOffScreen();
	}

}
