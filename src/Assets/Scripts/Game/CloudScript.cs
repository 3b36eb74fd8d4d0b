/*
 * Moves a cloud in a circle around the world origin at a random radius (250–1100) and speed
 * (300–425), turning it to face the origin each frame. All clouds share one static wind direction,
 * set by whichever cloud starts first, which decides which way they all circle. When a cloud
 * crosses the far end of its arc, it gets a new radius, speed and facing and reappears at the
 * start end.
 */
using UnityEngine;

public class CloudScript : MonoBehaviour 
{
	public const float kFarRightAngle = (Mathf.Deg2Rad);
	public const float kFarLeftAngle = (2.18166161f);
	
	public const float kMinSpeed = 300.0f;
	public const float kMaxSpeed = 425.0f;
	
	public const float kMinDistToCamera = 250.0f;
	public const float kMaxDistToCamera = 1100.0f;
	
	protected float _distToCamera;
	protected float _moveSpeed;
	
	protected Vector3 _cameraCenter;
	
	/// <summary>
	/// Zero means not chosen yet; after the first Start it holds 1 or 2, and nothing here sets it
	/// back.
	/// </summary>
	public static int todaysWindDirection = 0;
	
	// Use this for initialization
	void Start () 
	{
		_cameraCenter = Vector3.zero;
		if(todaysWindDirection == 0){
			// The integer Random.Range excludes its max, so this yields 0 or 1, plus 1.
			todaysWindDirection = (Mathf.RoundToInt(Random.Range(0,2))+1);
		}
		InitCloudDistToCamera();
		InitCloudPosition(true); 
		InitCloudSpeed();
	}
	
	private void InitCloudSpeed ()
	{ 
		float newRand = Random.Range( 0.0f, (kMaxSpeed - kMinSpeed));
		_moveSpeed = ( kMinSpeed + newRand );
	}
	
	private void InitCloudDistToCamera ()
	{ 
		float newRand = Random.Range( 0.0f, (kMaxDistToCamera - kMinDistToCamera));
		_distToCamera = ( kMinDistToCamera + newRand );
	}
	
	private void InitCloudPosition(bool useRandomAngle) 
	{
		int moveDir = Mathf.RoundToInt(Random.Range(0,2));
		
		if (moveDir == 1)
		{
			// Negates the current x scale, so a 1 flips the facing relative to its previous state
			// rather than to a fixed side; a 0 leaves it as it is.
			transform.localScale = new Vector3( -transform.localScale.x, transform.localScale.y, transform.localScale.z );
		}
		else
		{
			transform.localScale = new Vector3( transform.localScale.x, transform.localScale.y, transform.localScale.z );
		}
		
		float angle;
		if ( useRandomAngle ){
			// Only the first placement is at a random point along the arc; respawns start at the
			// end the wind blows from.
			angle = Random.Range( kFarRightAngle, kFarLeftAngle);
		}else{
			if(todaysWindDirection == 2) 
			angle = kFarRightAngle;
			else 
			angle = kFarLeftAngle;
		}
		
		// Places the cloud on the XZ circle at the chosen angle and radius, keeping its height.
		transform.position = new Vector3( Mathf.Cos ( angle ) * _distToCamera, transform.position.y, Mathf.Sin ( angle ) * _distToCamera );
	}
	
	
	void Update()
	{	
		// The turn in degrees per second is speed over radius; for example, 300 at radius 600
		// gives 0.5°. A negative turn raises atan2(z, x) and a positive one lowers it, matching
		// the end checks below.
		if(todaysWindDirection == 2)
			transform.RotateAround( _cameraCenter, Vector3.up, -( _moveSpeed / _distToCamera ) * Time.deltaTime);
		else
			transform.RotateAround( _cameraCenter, Vector3.up, ( _moveSpeed / _distToCamera ) * Time.deltaTime);
		transform.LookAt( _cameraCenter );
		
		float yVal = transform.position.z - _cameraCenter.z;
		float xVal = transform.position.x - _cameraCenter.x;
		float angle = Mathf.Atan2( yVal, xVal );
		
		bool startOverFlag = false;
		if(todaysWindDirection == 2) {
			if ( angle >= kFarLeftAngle ){
				startOverFlag = true;
			}
		}else{
			if ( angle <= kFarRightAngle ){
				startOverFlag = true;
			}
		}
		if ( startOverFlag ){			
			InitCloudDistToCamera();
			InitCloudPosition( false );
			InitCloudSpeed();
		}
	}
}
