/*
 * Fades a pooled freeze overlay's shader _Alpha from 0 to 1 whenever it is activated, and back to
 * 0 when Unfreeze asks for an animation. The object is repooled at the end of the fade-out, just
 * after AnimOutFinishedEvent fires. An Unfreeze without animation repools at once and raises no
 * event.
 */
using UnityEngine;
using System.Collections;

public class FreezeUnderlayScript : MonoBehaviour 
{
	public delegate void AnimOutFinishedEventHandler ();
	public AnimOutFinishedEventHandler AnimOutFinishedEvent;
	
	void OnEnable ()
	{
		StartCoroutine( DoFadeAnim( true ) );
	}
	
	public void Unfreeze ( bool withAnimation )
	{
		if ( withAnimation ){
			StartCoroutine( DoFadeAnim( false ) );
		}
		else{
			GetComponent<PooledObjectScript>().Repool(0.0f);
		}
	}
	
	protected IEnumerator DoFadeAnim( bool fadeIn ){
		
		float fadeFrom;
		float fadeTo;
		float fadeTime;
		
		if ( fadeIn ){
			fadeFrom = 0.0f;
			fadeTo = 1.0f;
			fadeTime = GameDefs.SPECIAL_FREEZE_IN_DURATION;
			// Starting at 0 keeps the overlay from showing at its last alpha during the short wait
			// below.
			gameObject.renderer.material.SetFloat( "_Alpha", 0.0f ); 
		}
		else{
			fadeFrom = 1.0f;
			fadeTo = 0.0f;
			fadeTime = GameDefs.SPECIAL_FREEZE_OUT_DURATION;
		}
		
		// Stops a fade still running, such as an unfreeze during fade-in, and waits briefly before
		// the new tween is added.
		iTween.Stop ( gameObject );
		yield return new WaitForSeconds( 0.02f );
		
		iTween.ValueTo( gameObject, iTween.Hash("onupdate", "SetAlpha",
										    "onupdatetarget", gameObject,
										    "from", fadeFrom,
											"to", fadeTo,
											"time", fadeTime,
											"easetype", iTween.EaseType.linear,
										    "oncomplete", "FadeAnimFinished",
											"oncompletetarget", gameObject
										    )
				        );
	}
	
	protected void SetAlpha ( float val ){
		gameObject.renderer.material.SetFloat( "_Alpha", val );
	}
	
	protected void FadeAnimFinished ()
	{
		// Fade-in ends at 1 and fade-out at 0, so only a finished fade-out passes this check.
		if ( gameObject.renderer.material.GetFloat( "_Alpha" ) == 0.0f ){
			if ( AnimOutFinishedEvent!=null ){
				AnimOutFinishedEvent();
			}
			gameObject.GetComponent<PooledObjectScript>().Repool(0.0f);
		}
	}
}
