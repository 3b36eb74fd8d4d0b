/*
 * Moves the camera vertically from its scene position in proportion to how far the screen aspect
 * differs from 640:960.
 */
using UnityEngine;

public class GameOrthographicCameraScript : MonoBehaviour 
{
	protected Vector3 _startPosition;
	
	// Use this for initialization
	void Start () 
	{
		_startPosition = transform.localPosition;
		PositionForDevice();
	}
	
	protected void PositionForDevice ()
	{
		Vector2 gameViewSize = StdDefs.GetMainGameViewSize();
		float aspectRatio = gameViewSize.x / gameViewSize.y;
		float defaultAspectRatio = 640.0f / 960.0f;
		
		// For example, at 640x1136: (0.563 − 0.667) × 25 ≈ −2.58, so the camera moves up by 2.58.
		float dif = ( aspectRatio - defaultAspectRatio ) * 25.0f;
		
		transform.localPosition = _startPosition + new Vector3( 0.0f, -dif, 0.0f );
	}
}
