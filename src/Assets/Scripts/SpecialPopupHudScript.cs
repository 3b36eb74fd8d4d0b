/*
 * Moves a pooled popup from its intro animation onto a HUD slot and later away from it. Enabling
 * plays the default animation. Update waits for it to stop, then tweens position, scale and
 * rotation over 0.5 s toward HudPosition, HudScale and HudRotation. Both positions are offsets
 * from a top corner of the UI 3D camera's view. AnimateOffHud slides the popup to OffHudPosition
 * and repools it when the move ends.
 */
using UnityEngine;

public class SpecialPopupHudScript : MonoBehaviour
{
	public int AtHudFrameNum;
	public int TotalFrames;
	public eAnchorPoint AnchorPoint;
	public Vector3 HudPosition;		// Relative to Anchor Point
	public Vector3 HudScale;
	public Vector3 HudRotation;
	public Vector3 OffHudPosition;	// Relative to Anchor Point
	public enum eAnchorPoint { TOP_LEFT, TOP_RIGHT }
	protected bool _animatingIn;

	void OnEnable()
	{
		_animatingIn = true;
		animation.Play();
	}

	void Update()
	{
		// _animatingIn makes the tweens start only once per enable.
		if (!animation.isPlaying && _animatingIn)
		{
			_animatingIn = false;
			Vector3 hudPos = GetWorldPointFromAnchor( HudPosition );
			iTween.MoveTo( gameObject, iTween.Hash( "position", hudPos,
				"time", 0.5f, 
				"easeType", iTween.EaseType.easeInOutQuint ) );
			iTween.ScaleTo( gameObject, iTween.Hash( "scale", HudScale,
				"time", 0.5f, 
				"easeType", iTween.EaseType.easeOutQuint ) );
			iTween.RotateTo( gameObject, iTween.Hash( "rotation", HudRotation,
				"time", 0.5f,
				"easeType", iTween.EaseType.easeOutQuint ) );
		}
	}

	public void AnimateOffHud()
	{
		// If still animating in, repool immediately
		if (transform.localScale != HudScale)
		{
			// Until the scale tween exactly reaches HudScale, the popup counts as still arriving
			// and is repooled at once.
			GetComponent<PooledObjectScript>().Repool( 0f );
			return;
		}

		Vector3 offHudPos = GetWorldPointFromAnchor( OffHudPosition );
		iTween.MoveTo( gameObject, iTween.Hash( "position", offHudPos,
			"time", 0.5f, 
			"easeType", iTween.EaseType.linear ) );
		
		// The repool delay matches the 0.5 s move.
		GetComponent<PooledObjectScript>().Repool( 0.5f );
	}

	protected Vector3 GetWorldPointFromAnchor( Vector3 distFromAnchor )
	{
		Camera ui3DCamera = GameObject.FindWithTag( "UI3DCamera" ).camera;
		Vector3 pointInWorld = Vector3.zero;

		switch (AnchorPoint)
		{
		case eAnchorPoint.TOP_LEFT:
			// Viewport (0, 1) is top-left and (1, 1) top-right; the z gap between this object and
			// the camera is used as the depth.
			pointInWorld = ui3DCamera.ViewportToWorldPoint(
				new Vector3( 0, 1, transform.position.z - ui3DCamera.transform.position.z ));
			break;
		case eAnchorPoint.TOP_RIGHT:
			pointInWorld = ui3DCamera.ViewportToWorldPoint(
				new Vector3( 1, 1, transform.position.z - ui3DCamera.transform.position.z ));
			break;
		}

		return pointInWorld + distFromAnchor;
	}
}
