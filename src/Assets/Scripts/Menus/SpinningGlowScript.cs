/*
 * Spins two glow sprites in opposite directions without end and can fade them out and back in.
 * Awake records each sprite's starting alpha, which FadeIn later restores. Fades are iTween value
 * tweens on this object that call SetGlow1Alpha and SetGlow2Alpha.
 */
using UnityEngine;

public class SpinningGlowScript : MonoBehaviour
{
	public UISprite glow1Sprite;
	public UISprite glow2Sprite;
	
	protected float glow1StartAlpha;
	protected float glow2StartAlpha;
	
	private void Awake()
	{
		glow1StartAlpha = glow1Sprite.alpha;
		glow2StartAlpha = glow2Sprite.alpha;
	}
	
	private void Start()
	{
		// spin these things!
		iTween.RotateBy(glow1Sprite.gameObject, iTween.Hash("z", 1, "time", 6f, "looptype", "loop", "easetype", "linear"));
		// The first glow turns once every 6 seconds, and this one turns the other way once every
		// 18 seconds.
		iTween.RotateBy(glow2Sprite.gameObject, iTween.Hash("z", -1, "time", 18f, "looptype", "loop", "easetype", "linear"));
	}
	
	public void FadeIn(float delay, float duration)
	{
		// Cancels any fade still running on this object, so the new fade starts from the sprites'
		// current alpha.
		iTween.Stop(gameObject);
		iTween.ValueTo(gameObject, iTween.Hash("onupdate","SetGlow1Alpha", "delay", delay, "from", glow1Sprite.alpha, "to", glow1StartAlpha, "time", duration));
		iTween.ValueTo(gameObject, iTween.Hash("onupdate","SetGlow2Alpha", "delay", delay, "from", glow2Sprite.alpha, "to", glow2StartAlpha, "time", duration));
	}
	
	public void FadeOut(float delay, float duration)
	{
		iTween.Stop(gameObject);
		// A sprite whose alpha is already 0 gets no fade tween.
		if(glow1Sprite.alpha > 0)
		{
			iTween.ValueTo(gameObject, iTween.Hash("onupdate","SetGlow1Alpha", "delay", delay, "from", glow1Sprite.alpha, "to", 0f, "time", duration));
		}
		if(glow2Sprite.alpha > 0)
		{
			iTween.ValueTo(gameObject, iTween.Hash("onupdate","SetGlow2Alpha", "delay", delay, "from", glow2Sprite.alpha, "to", 0f, "time", duration));
		}
	}
	
    /// <summary>
    /// Sets both alphas at once without a tween. Fades that are still running keep writing their
    /// own values.
    /// </summary>
    public void SetAlpha( float alphaVal )
    {
        glow1Sprite.alpha = alphaVal;
        glow2Sprite.alpha = alphaVal;
    }

	protected void SetGlow1Alpha(float val)
	{
		glow1Sprite.alpha = val;
	}
	
	protected void SetGlow2Alpha(float val)
	{
		glow2Sprite.alpha = val;
	}
}
