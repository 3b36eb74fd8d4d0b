/*
 * Moves a ship along a fixed-radius arc of 160 around the origin, facing the origin, and sounds a
 * fog horn once per pass as it crosses π/2. Each pass picks a speed from 100 to 175 and one of the
 * two ends to start from, mirroring the model for the reverse trip. Once the ship reaches the
 * opposite end, InitShipPosition starts a new pass.
 */
using UnityEngine;

public class CruiseShipScript : MonoBehaviour 
{
	protected const float kFarRightAngle = (Mathf.Deg2Rad);
	protected const float kFarLeftAngle = (3.12413931f);
	
	protected const float kMinSpeed = 100.0f;
	protected const float kMaxSpeed = 175.0f;
	
	protected const float kDistToCamera = 160.0f;
	
	/// <summary>
	/// Angles are measured as atan2(z, x), so π/2 lies along +z from the centre.
	/// </summary>
	protected const float kAudioTriggerAngle = ( Mathf.PI / 2.0f );
	
	protected Vector3 _cameraCenter;
	protected float _distToCamera;
	protected int _moveDir;
	protected float _moveSpeed;
	protected bool _soundPlayed;
	protected Vector3 _scaleVec;
	
	// Use this for initialization
	void Start () 
	{
		_cameraCenter = Vector3.zero;
		_scaleVec = new Vector3( 10.0f, 10.0f, 10.0f );
		InitShipPosition();
	}
	
	private void InitShipPosition()
	{
		// Clearing the flag here lets the horn sound once on every pass.
		_soundPlayed = false;
		float newRand = Random.Range( 0.0f, (kMaxSpeed - kMinSpeed));
		_moveSpeed = ( kMinSpeed + newRand );
		
		_distToCamera = kDistToCamera;
		
		// Both arguments are ints, so the result is 0 or 1.
		float moveDir = Random.Range( 0, 2 );
		_moveDir = Mathf.RoundToInt( moveDir );
		
		float angle;
		if ( _moveDir == 0 ){
			angle = kFarRightAngle;
			transform.localScale = new Vector3( _scaleVec.x, _scaleVec.y, _scaleVec.z );
		}
		else{
			angle = kFarLeftAngle;
			transform.localScale = new Vector3( -_scaleVec.x, _scaleVec.y, _scaleVec.z );
		}
		
		transform.position = new Vector3( Mathf.Cos ( angle ) * _distToCamera, transform.position.y, Mathf.Sin ( angle ) * _distToCamera );
	}
	
	void Update()
	{
		//0 : clockwise
		//1 : counterclockwise
		
		if ( _moveDir == 0 ){
			// The turn in degrees per second is speed over 160; for example, speed 160 gives 1°
			// and speed 100 gives 0.625°.
			transform.RotateAround( _cameraCenter, Vector3.up, -( _moveSpeed / _distToCamera ) * Time.deltaTime );
		}else{
			transform.RotateAround( _cameraCenter, Vector3.up, ( _moveSpeed / _distToCamera ) * Time.deltaTime );
		}
		
		transform.LookAt( _cameraCenter );
		
		float yVal = transform.position.z - _cameraCenter.z;
		float xVal = transform.position.x - _cameraCenter.x;
		
		float angle = Mathf.Atan2( yVal, xVal );
		
		if ( _moveDir == 0 ){
			// Direction 0 starts at the low angle and climbs, so the horn fires on reaching π/2
			// and the ship restarts at the high end.
			if ( !_soundPlayed && angle >= kAudioTriggerAngle ){
				PlayFogHornSound();
			}
			if ( angle >= kFarLeftAngle ){
				InitShipPosition();
			}
		}else{
			// Direction 1 runs from the high angle down, so the same midpoint is crossed from
			// above.
			if ( !_soundPlayed && angle <= kAudioTriggerAngle ){
				PlayFogHornSound();
			}
			if ( angle <= kFarRightAngle ){
				InitShipPosition();
			}
		}
	}
	
	public void PlayFogHornSound ()
	{
		_soundPlayed = true;
		AudioClip audClip = (AudioClip)Resources.Load( AudioDefs.SFX_FOG_HORN );
		Managers.AudioManager.PlaySFX( audClip, false, AudioDefs.SFX_V_FOG_HORN );
	}
}
