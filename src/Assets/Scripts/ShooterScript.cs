/*
 * Launches pooled projectiles from a flicker object using single-touch input. A touch that begins
 * while firing is enabled is tracked by its id, and each move above a minimum screen height tilts
 * the flicker toward the finger. On release, the loaded projectile is launched along the
 * screen-space vector from it to the touch. FixedUpdate drives the per-step work in order: swipe
 * counting, a reload countdown that pulls a fresh projectile from the pool and parents it to the
 * flicker, eased flicker rotation, and continuous firing in rapid-fire mode. Start must run before
 * AnimateOn, since it finds the pool, flicker, managers and camera by tag and subscribes to input
 * and wave-manager events. AnimateOn and AnimateOff play iTween entry and exit sequences.
 */
using UnityEngine;
using System.Collections;

public class ShooterScript : MonoBehaviour
{
#region Constants

	// Constants for flicker and cap animations

	// Initial animation values and start delay
	protected const float _FLICKER_START_ANIM_MOVE_1_DELAY = 0.5f;
	/// <summary>
	/// Move 1 runs from 0.5 s to 1.0 s after AnimateOn, so move 2 (delay 1.0) starts exactly as it
	/// ends and lands at 1.75 s. The rotation (0.75 s to 1.35 s) overlaps both moves, and the flick
	/// coroutine runs at 0.9 s, just before the rise finishes.
	/// </summary>
	protected const float _FLICKER_START_ANIM_MOVE_1_TIME = 0.5f;
	protected const float _FLICKER_START_ANIM_MOVE_2_DELAY = 1.0f;
	protected const float _FLICKER_START_ANIM_MOVE_2_TIME = 0.75f;
	protected const float _FLICKER_START_ANIM_ROTATE_DELAY = 0.75f;
	protected const float _FLICKER_START_ANIM_ROTATE_TIME = 0.6f;
	protected const float _FLICKER_START_ANIM_INIT_ROTATION = 25.0f;
	protected const float _FLICKER_START_ANIM_FLICK_DELAY = 0.9f;

	// Cap animation values and start delay
	protected const float _CAP_START_ANIM_MOVE_1_TIME = 0.45f;
	/// <summary>
	/// These times are counted from the flick at 0.9 s. The cap rises for 0.45 s, falls from 0.45 s
	/// to 1.05 s, and spins for the full 1.05 s, so it is caught 1.95 s after AnimateOn.
	/// </summary>
	protected const float _CAP_START_ANIM_MOVE_2_DELAY = 0.45f;
	protected const float _CAP_START_ANIM_MOVE_2_TIME = 0.6f;
	protected const float _CAP_START_ANIM_ROTATE_TIME = 1.05f;

	// End animation values
	protected const float _FLICKER_END_ANIM_TIME = 0.25f;

	// Constants for touch sprites
	protected const float _DEFAULT_RELOAD_DELAY = 0.2f;
	/// <summary>
	/// Seconds counted down in FixedUpdate after each shot before Reload runs; rapid fire uses the
	/// shorter delay.
	/// </summary>
	protected const float _AUTO_FIRE_RELOAD_DELAY = 0.05f;
	protected const float _TOUCH_SPRITE_POS_Z = 3;

#endregion


#region Events

	/// <summary>
	/// ReloadEvent is raised at the end of each Reload that loads a projectile, FireEvent after
	/// each launch with the angle in degrees, and UserTryingToSwipeEvent on every third recorded
	/// low swipe.
	/// </summary>
	public event ReloadEventHandler ReloadEvent;
	public event FireEventHandler FireEvent;
	public event UserTryingToSwipeEventHandler UserTryingToSwipeEvent;
	public delegate void ReloadEventHandler( ShooterReloadEventArgs eventArgs );
	public delegate void FireEventHandler( ShooterFireEventArgs eventArgs );
	public delegate void UserTryingToSwipeEventHandler();

#endregion


#region Public Members

	public GameObject ProjectileObject;
	/// <summary>
	/// True from the tracked touch's begin until its end, whether or not a shot results.
	/// </summary>
	public bool IsAtemptingToFire = false;
	/// <summary>
	/// Set and cleared by the wave manager's rapid-fire special events; it makes UpdateFiring shoot
	/// every fixed step while a touch is held and shortens the reload delay.
	/// </summary>
	public bool IsInRapidFireMode = false;

#endregion


#region Protected Members

	/// <summary>
	/// Gates touch tracking, Fire and the flicker's easing toward its target rotation.
	/// </summary>
	protected bool _isFiringEnabled = false;
	protected GameObject _loadedProjectile;
	protected Vector2 _touchStartPos;
	protected bool _isTouching;
	protected Vector3 _currentTouchPosition;
	protected bool _firstProjectileLoaded = false;
	protected Vector3 _flickerRotation;
	/// <summary>
	/// -1 means no touch is tracked; only the first touch to begin is followed until it ends.
	/// </summary>
	protected int _currentTouchIndex = -1;
	protected float _flickerRotationSpeed = 15.0f;
	/// <summary>
	/// Screen-pixel Y below which touches neither aim nor fire, and above which swipes are ignored.
	/// </summary>
	protected float _minTouchYForShot = 0;
	/// <summary>
	/// Written by SwipeHandler and consumed, then cleared, by the next UpdateSwipeCheck.
	/// </summary>
	protected SwipeEventArgs _lastSwipeEvent = null;
	protected float _reloadCounter = 0.0f;
	protected Camera _orthoCamera;
	protected int _swipesInARow = 0;
	protected AudioSource _bottleCapFlyingAudSource;

	// Set the capture cap's height to account for the perspective difference
	protected Vector3 _loadedCapLocalPosition = new Vector3(-0.19f, 1.1f, 1.1f);
	/// <summary>
	/// Together with the position above, this is the pose a loaded projectile takes under the
	/// flicker, applied in Reload and again in AnimateOnCapCaught.
	/// </summary>
	protected Vector3 _loadedCapLocalEulerAngles = new Vector3(-20, 0, 0);
	/// <summary>
	/// Recorded by Reload as the aim origin for flicker rotation; it stays at zero until the first
	/// Reload.
	/// </summary>
	[System.NonSerialized]
	protected Vector3 _loadedCapWorldPosition = Vector3.zero;

	protected GameObject _touchPulseContainerObj;
	protected GameObject _flickerObj;
	protected float animationFlickSpeed = 1.0f;
	/// <summary>
	/// Flicker and cap Y targets for the entry and exit tweens, each shifted by the ortho camera's
	/// offset before use.
	/// </summary>
	protected float _flickerTopY = -12.0f;
	protected float _flickerLandY = -24.5f;
	protected float _flickerBotY = -34.0f;
	protected float _capStartAnimTopY = 11.0f;
	protected float _capStartAnimLandY = -16.0f;

#endregion


#region Private Members
	
	/// <summary>
	/// Found by tag in Start.
	/// </summary>
	protected ObjectPoolScript _objectPoolScript;
	protected InGameManagerScript _inGameManagerScript;
	protected PebbleSparkParticleManagerScript _sparkParticleManagerScript;
	protected WaveManager _waveManagerScript;

#endregion


#region MonoBehaviour Methods

	void Awake()
	{
		// The panel that AddTouchSprite parents touch pulses to; OnDestroy destroys it.
		_touchPulseContainerObj = NGUICustomTools.LoadResourceToAnchor( ResourceDefs.TOUCH_PULSE_UI + "TouchPulsePanelPrefab",
			GameObject.FindWithTag( "NGUIAnchor" ),
			Vector3.zero );
	}

	void Start()
	{
		// Each lookup calls GetComponent or reads a field on the FindWithTag result, so every
		// tagged object must exist before Start.
		_waveManagerScript = GameObject.FindWithTag( "WaveManager" ).GetComponent<WaveManager>();
		_flickerObj = GameObject.FindWithTag( "CapFlicker" );
		_objectPoolScript = GameObject.FindWithTag( "ObjectPool" ).GetComponent<ObjectPoolScript>();
		_inGameManagerScript = GameObject.FindWithTag( "InGameManager" ).GetComponent<InGameManagerScript>();
		_sparkParticleManagerScript = GameObject.FindWithTag( "PebbleSparkParticleManager" ).GetComponent<PebbleSparkParticleManagerScript>();
		_orthoCamera = GameObject.FindWithTag( "MainCamera" ).camera;
		_isTouching = false;
		_firstProjectileLoaded = false;
		// Seeds the target with the current rotation so UpdateFlickerRotation holds still until a
		// touch sets a new target.
		_flickerRotation = _flickerObj.transform.eulerAngles;
		_reloadCounter = 0.0f;
		_isFiringEnabled = false;

		_flickerObj.animation[ "fullHandFlickAnim" ].speed = animationFlickSpeed;

		// Scales the threshold from a 480-pixel-high reference; on a 960-pixel screen the factor
		// is 2, doubling MIN_TOUCH_Y_FOR_FIRE.
		_minTouchYForShot = Screen.height / 480.0f * GameDefs.MIN_TOUCH_Y_FOR_FIRE;

		SetTouchesActive( true );

		// Special handlers are attached only when the WaveManager component was found; OnDisable
		// detaches them under the same check.
		if (_waveManagerScript)
		{
			_waveManagerScript.SpecialStartEvent += SpecialStartHandler;
			_waveManagerScript.SpecialEndEvent += SpecialEndHandler;
		}
	}
	
	void OnDisable()
	{
		SetTouchesActive( false );

		if (_waveManagerScript)
		{
			_waveManagerScript.SpecialStartEvent -= SpecialStartHandler;
			_waveManagerScript.SpecialEndEvent -= SpecialEndHandler;
		}
	}

	void OnDestroy()
	{
		Destroy( _touchPulseContainerObj );
	}

	/// <summary>
	/// Reload runs before UpdateFiring, so in rapid fire a projectile loaded this step can be fired
	/// in the same step.
	/// </summary>
	void FixedUpdate()
	{
		UpdateSwipeCheck();
		UpdateReloadCounter();
		UpdateFlickerRotation();
		UpdateFiring();
	}

#endregion

#region Update Methods

	/// <summary>
	/// Each recorded swipe adds one to the count; the third raises the event and resets the count.
	/// Without listeners nothing is counted and _lastSwipeEvent is left pending.
	/// </summary>
	protected void UpdateSwipeCheck()
	{
		if (UserTryingToSwipeEvent == null)
			return;

		if (_lastSwipeEvent != null)
		{
			_swipesInARow++;
			_lastSwipeEvent = null;
			
			if (_swipesInARow == 3)
			{
				UserTryingToSwipeEvent();
				_swipesInARow = 0;
			}
		}
	}

	/// <summary>
	/// With a 0.02 s fixed step, the 0.2 s default delay reaches zero after 10 steps, then reloads.
	/// </summary>
	protected void UpdateReloadCounter()
	{
		if ( _reloadCounter > 0.0f )
		{
			_reloadCounter -= Time.fixedDeltaTime;
			if ( _reloadCounter <= 0.0f )
			{
				_reloadCounter = 0.0f;
				Reload();
			}
		}
	}

	/// <summary>
	/// Time.deltaTime inside FixedUpdate equals the fixed step; at 0.02 s the factor is 15 × 0.02 =
	/// 0.3, closing 30% of the remaining gap each step.
	/// </summary>
	protected void UpdateFlickerRotation()
	{
		if ( _isFiringEnabled )
		{
			_flickerObj.transform.rotation = Quaternion.Lerp( _flickerObj.transform.rotation, Quaternion.Euler( _flickerRotation ), Time.deltaTime * _flickerRotationSpeed );
		}
	}

	/// <summary>
	/// Fire sets a 0.05 s reload after each shot, so the shot rate is bounded by the reload
	/// countdown, not by touch events.
	/// </summary>
	protected void UpdateFiring()
	{
		if ( IsInRapidFireMode && _currentTouchIndex != -1 && _loadedProjectile != null )
		{
			FireWithVector( GetFireVector( _currentTouchPosition, _loadedProjectile.transform.position ) );
		}
	}

#endregion


#region Public Methods

	/// <summary>
	/// Dropping the tracked touch means a touch already down when the state changes can no longer
	/// fire on release.
	/// </summary>
	public void SetFiringEnabled( bool activate )
	{
		_isFiringEnabled = activate;
		_currentTouchIndex = -1;
	}

	/// <summary>
	/// C# events keep duplicate subscriptions, so calling this with true twice attaches each
	/// handler twice.
	/// </summary>
	public void SetTouchesActive( bool activate )
	{
		if (activate)
		{
			if (Managers.ApplicationManager.InputManager)
			{
				Managers.ApplicationManager.InputManager.OnTouchBegan += TouchBeganHandler;
				Managers.ApplicationManager.InputManager.OnTouchEnded += TouchEndedHandler;
				Managers.ApplicationManager.InputManager.OnTouchMoved += TouchMovedHandler;
				Managers.ApplicationManager.InputManager.OnCompleteSwipe += SwipeHandler;

				// Scaled like the fire threshold: 30 pixels on a 480-pixel screen, 60 on a
				// 960-pixel one.
				Managers.ApplicationManager.InputManager.MinSwipeDistance = Screen.height / 480.0f * 30.0f;
			}
		}
		else
		{
			if (Managers.ApplicationManager.InputManager)
			{
				Managers.ApplicationManager.InputManager.OnTouchBegan -= TouchBeganHandler;
				Managers.ApplicationManager.InputManager.OnTouchEnded -= TouchEndedHandler;
				Managers.ApplicationManager.InputManager.OnTouchMoved -= TouchMovedHandler;
				Managers.ApplicationManager.InputManager.OnCompleteSwipe -= SwipeHandler;
			}
		}
	}

#endregion


#region Protected Methods

	protected void TouchBeganHandler( TouchEventArgs eventArgs )
	{
		if ( !_isFiringEnabled )
			return;

		if ( _currentTouchIndex == -1 )
		{
			_currentTouchIndex = eventArgs.touchId;
			_currentTouchPosition = eventArgs.touchPosition;
			IsAtemptingToFire = true;

			// A touch below the threshold is still tracked but does not aim.
			if (_currentTouchPosition.y >= _minTouchYForShot)
			{
				SetFlickerRotationValue( eventArgs.touchPosition, _loadedCapWorldPosition );
			}
		}
	}

	protected void TouchMovedHandler( TouchEventArgs eventArgs )
	{
		if ( _currentTouchIndex == eventArgs.touchId )
		{
			_currentTouchPosition = eventArgs.touchPosition;

			if (_currentTouchPosition.y >= _minTouchYForShot)
			{
				SetFlickerRotationValue( eventArgs.touchPosition, _loadedCapWorldPosition );
			}
		}		
	}

	protected void TouchEndedHandler( TouchEventArgs eventArgs )
	{
		if ( _currentTouchIndex == eventArgs.touchId )
		{
			// A release below the threshold ends the touch without firing.
			if (eventArgs.touchPosition.y >= _minTouchYForShot)
			{
				SetFlickerRotationValue( eventArgs.touchPosition, _loadedCapWorldPosition );
				// Loads at once instead of waiting for the countdown; Reload also zeroes the
				// counter.
				if (_loadedProjectile == null)
					Reload();
				
				// Fire returns false when firing is disabled, so no touch sprite appears then.
				bool firedSuccess = FireWithVector( GetFireVector( eventArgs.touchPosition, _loadedProjectile.transform.position ) );

				if ( !IsInRapidFireMode && firedSuccess )
				{
					AddTouchSprite( eventArgs.touchPosition );
				}
			}

			_currentTouchIndex = -1;
			IsAtemptingToFire = false;
		}
	}

	protected void SwipeHandler( SwipeEventArgs eventArgs )
	{
		// Only swipes starting in the no-fire band are counted toward UserTryingToSwipeEvent.
		if (eventArgs.StartPos.y < _minTouchYForShot)
		{
			_lastSwipeEvent = eventArgs;
		}
	}

	protected void SpecialStartHandler( SpecialEventArgs eventArgs )
	{
		if (eventArgs.SpecialType == GameDefs.eSpecialType.SPECIAL_RAPID_FIRE)
		{
			IsInRapidFireMode = true;
		}
	}

	protected void SpecialEndHandler( SpecialEventArgs eventArgs )
	{
		if (eventArgs.SpecialType == GameDefs.eSpecialType.SPECIAL_RAPID_FIRE)
		{
			IsInRapidFireMode = false;
		}
	}

	/// <summary>
	/// Does nothing while a projectile is loaded. Otherwise it takes one from the pool by prefab
	/// name, seats it under the flicker, records its world position for aiming, and passes it the
	/// pool and spark manager.
	/// </summary>
	protected void Reload()
	{
		if (_loadedProjectile != null)
			return;

		_reloadCounter = 0;
		_loadedProjectile = _objectPoolScript.GetObjectForType( ProjectileObject.name, false, null );
		_loadedProjectile.transform.parent = _flickerObj.transform;
		_loadedProjectile.transform.localPosition = _loadedCapLocalPosition;
		_loadedProjectile.transform.localEulerAngles = _loadedCapLocalEulerAngles;
		_loadedCapWorldPosition = _loadedProjectile.transform.position;
		_loadedProjectile.GetComponent<ProjectileScript>().ObjectPool = _objectPoolScript;
		_loadedProjectile.GetComponent<ProjectileScript>().SparkParticleSystem = _sparkParticleManagerScript;

		if ( ReloadEvent != null )
			ReloadEvent ( new ShooterReloadEventArgs( _loadedProjectile ) );
	}

	/// <summary>
	/// Differences in screen pixels: a touch at (200, 300) with the projectile projected to (160,
	/// 100) gives (40, 200).
	/// </summary>
	protected Vector2 GetFireVector(Vector2 touchPos, Vector2 projectilePos)
	{
		Vector3 projectileScreenPosition = Camera.mainCamera.WorldToScreenPoint( projectilePos );
		Vector2 fireVec = new Vector2( touchPos.x - projectileScreenPosition.x, touchPos.y - projectileScreenPosition.y );
		return fireVec;
	}
	
	/// <summary>
	/// Atan2 yields −π to π. Negatives are mirrored so downward drags aim upward, then the angle is
	/// clamped to π/2 ± 1 rad (about 32.7° to 147.3°). (40, 200) gives 1.373 rad (78.7°), which is
	/// kept, while (200, 10) gives 0.05 rad and is raised to 0.5708.
	/// </summary>
	protected float GetFireAngleInRadians( Vector2 fireVec )
	{
		float angleRad = Mathf.Atan2( fireVec.y, fireVec.x );
		if ( angleRad < 0 )
			angleRad *= -1;
		angleRad = Mathf.Clamp( angleRad, 0.5707964f, 2.5707965f );
		return angleRad;
	}

	protected bool FireWithVector( Vector2 fireVec )
	{
		bool firedSuccess = false;

		// Make sure there is a valid vector	
		if ( fireVec.x == 0 && fireVec.y == 0 )
		{
			// A zero vector would otherwise still launch at the clamped minimum angle.
			return false;
		}
		
		// Get the angle in radians
		float angleRad = GetFireAngleInRadians( fireVec );
		firedSuccess = Fire( angleRad );

		return firedSuccess;
	}

	protected bool Fire( float angleRad )
	{
		bool fireSuccess = false;

		// If firing is not enabled, do nothing
		if ( !_isFiringEnabled )
		{
			return false;
		}

		float fireAngleDegrees;

		// Fire the loaded projectile
		if ( _loadedProjectile != null )
		{
			// Move the projectile out of the base object so it does not rotate to follow along
			_loadedProjectile.transform.parent = transform.parent;
			// Fixed launch pose, independent of the flicker's tilt.
			_loadedProjectile.transform.localEulerAngles = new Vector3( -90, 0, 0 );
			
			// Send it flying
			float projectileVelocity = ProjectileDefs.GetVelocityForProjectile( ProjectileDefs.GetCurrentProjectile() );
			ProjectileScript projectileScript = _loadedProjectile.GetComponent<ProjectileScript>();
			// Velocity in the z = 0 plane: at 1.5708 rad, x is about 0 and y equals the full
			// projectile velocity.
			projectileScript.Launch( new Vector3( Mathf.Cos( angleRad ) * projectileVelocity,
												Mathf.Sin( angleRad ) * projectileVelocity,
												0 ) );
			projectileScript.IsRapidFireProjectile = IsInRapidFireMode;

			// Play any animation for the fire
			// This must occur after the rotation is properly set so the "fire" sprite points in the direct of the cap
			PlayFireAnimation();

			// Calculate the fire angle for the event
			fireAngleDegrees = Mathf.Rad2Deg * angleRad;

			// Send the fire event
			if ( FireEvent != null )
				FireEvent ( new ShooterFireEventArgs( _loadedProjectile, fireAngleDegrees ) );
			
			// The projectile is handed off and forgotten, so the next Reload can load another one.
			fireSuccess = true;

			// Nullify the projectile object
			_loadedProjectile = null;

			// Start the reload counter
			_reloadCounter = IsInRapidFireMode ? _AUTO_FIRE_RELOAD_DELAY : _DEFAULT_RELOAD_DELAY;

			// Play the shoot sound
			AudioClip shootSND = (AudioClip)Resources.Load( AudioDefs.SFX_BOTTLE_CAP_WHOOSH );
			Managers.AudioManager.PlaySFX( shootSND, false, AudioDefs.SFX_V_BOTTLE_CAP_WHOOSH );

			return fireSuccess;
		}

		return fireSuccess;
	}

	protected void SetFlickerRotationValue( Vector2 touchPos, Vector2 projectilePos )
	{
		Vector2 fireVec = GetFireVector( touchPos, projectilePos );
		float angleRad = GetFireAngleInRadians( fireVec );
		float angleDeg = Mathf.Rad2Deg * angleRad;

		// Tilt is 30% of the deviation from vertical: 78.7° gives (78.7 − 90) × 0.3 = −3.4.
		// Because angles are already within 32.7°–147.3°, the result stays within ±17.2°.
		float rotation = Mathf.Clamp( ( angleDeg - 90 ) * 0.3f,
									-20.0f, 
									20.0f );

		// X is fixed at −70; the tilt goes to both Y and Z.
		_flickerRotation = new Vector3( -70.0f, rotation, rotation );
	}

	protected void AddTouchSprite( Vector3 position )
	{
		// Instantiate
		GameObject newTouchPulse = Instantiate( Resources.Load( ResourceDefs.TOUCH_PULSE_UI + "TouchPulseSprPrefab" ) ) as GameObject;
		
		// Hold on to the scale since setting the transform's parent will mess it up
		Vector3 origScale = newTouchPulse.transform.localScale;

		// Set the touch sprite's parent to be the panel, scale, then center on the touch point
		newTouchPulse.transform.parent = _touchPulseContainerObj.transform;
		// Restores the prefab scale that reparenting changed.
		newTouchPulse.transform.localScale = origScale;

		// Converts the touch pixels, subtracts (160, 240), then subtracts the NGUI widget offset
		// to place the sprite in the panel's local space.
		Vector3 newPos = GameDefs.PixelsToPoints(position) - new Vector3( 160.0f, 240.0f, 0 );
		Vector3 offset = GameDefs.GetOffsetVectorForNGUIWidgets();
		newTouchPulse.transform.localPosition = newPos - offset;
	}

	protected void PlayFireAnimation()
	{
		if (_flickerObj != null)
		{
			// Stops any running playback before starting the default animation again for this
			// shot.
			if (_flickerObj.animation.isPlaying)
				_flickerObj.animation.Stop();
			_flickerObj.animation.Play();
		}
	}


	// 
	// Attack Animations
	// 

	public void AnimateOn()
	{
		// Reload immediately
		Reload();
		// Reload does nothing if a projectile is already loaded, so the existing one is used.
		// Off-screen checks stay off until AnimateOnComplete, when the flicker lands at 1.75 s.
		_loadedProjectile.GetComponent<ProjectileScript>().IsOffScreenCheckDisabled = true;

		Vector3 offsetVec = GameDefs.GetOffsetVectorForGameOrthoCamera(_orthoCamera);
		
		// Flick Up
		float newFlickTopY = _flickerTopY - offsetVec.y;
		// Both targets subtract the ortho camera offset's Y, matching the cap targets below.
		float newFlickLandY = _flickerLandY - offsetVec.y;

		// Set initial flicker rotation
		_flickerObj.transform.localRotation = Quaternion.Euler( new Vector3( _flickerRotation.x + _FLICKER_START_ANIM_INIT_ROTATION,
										_flickerRotation.y,
										_flickerRotation.z ));

		// Rises with ease-out to the top Y.
		iTween.MoveTo( _flickerObj, iTween.Hash( "delay", _FLICKER_START_ANIM_MOVE_1_DELAY, "time", _FLICKER_START_ANIM_MOVE_1_TIME,
			"y", newFlickTopY, "easetype", iTween.EaseType.easeOutSine ));

		// Falls to the landing Y; its completion calls AnimateOnComplete on this object.
		iTween.MoveTo( _flickerObj, iTween.Hash( "delay", _FLICKER_START_ANIM_MOVE_2_DELAY, "time", _FLICKER_START_ANIM_MOVE_2_TIME,
			"y", newFlickLandY, "easetype", iTween.EaseType.easeInSine, "oncomplete", "AnimateOnComplete", "oncompletetarget", gameObject ));

		// Removes the initial +25° tilt set just above.
		iTween.RotateAdd( _flickerObj, iTween.Hash( "delay", _FLICKER_START_ANIM_ROTATE_DELAY, "time", _FLICKER_START_ANIM_ROTATE_TIME,
			"amount", new Vector3( -_FLICKER_START_ANIM_INIT_ROTATION, 0, 0 ), "easetype", iTween.EaseType.easeOutQuart ));

		// Flick the flicker
		StartCoroutine( FlickForAnimateOnAfterDelay( _FLICKER_START_ANIM_FLICK_DELAY ) );
	}
	
	// This occurs after a delay to time the "flick" with the bounce
	protected IEnumerator FlickForAnimateOnAfterDelay( float delay )
	{
		// Waits 0.9 s; the cap is then unparented so later flicker moves no longer carry it.
		yield return new WaitForSeconds( delay );
		
		// Remove cap parenting now, the rest of the animation should take place independently from the flicker
		_loadedProjectile.transform.parent = transform.parent;
		
		// Play flicker animation
		PlayFireAnimation();

		// Animate cap flying
		Vector3 offsetVec = GameDefs.GetOffsetVectorForGameOrthoCamera(_orthoCamera);
		float capTopY = _capStartAnimTopY - offsetVec.y;
		float capLandY = _capStartAnimLandY - offsetVec.y;
		
		// The cap rises, then its second move's completion calls AnimateOnCapCaught.
		iTween.MoveTo( _loadedProjectile, iTween.Hash( "time", _CAP_START_ANIM_MOVE_1_TIME, "y", capTopY, "easetype", iTween.EaseType.easeOutQuad ));

		iTween.MoveTo( _loadedProjectile, iTween.Hash( "delay", _CAP_START_ANIM_MOVE_2_DELAY, "time", _CAP_START_ANIM_MOVE_2_TIME,
			"y", capLandY, "easetype", iTween.EaseType.easeInSine, "oncomplete", "AnimateOnCapCaught", "oncompletetarget", gameObject ));

		// iTween's RotateBy amount is in full turns, so this is 3 turns about X over 1.05 s.
		iTween.RotateBy( _loadedProjectile, iTween.Hash( "time", _CAP_START_ANIM_ROTATE_TIME,
			"amount", new Vector3(3, 0, 0), "easetype", iTween.EaseType.linear ));

		// Play swoosh
		AudioClip audioClip = (AudioClip)Resources.Load(AudioDefs.SFX_BOTTLE_CAP_WHOOSH);
		Managers.AudioManager.PlaySFX(audioClip, false, AudioDefs.SFX_V_BOTTLE_CAP_WHOOSH);

		// Play spinning cap loop
		audioClip = (AudioClip)Resources.Load(AudioDefs.SFX_BOTTLE_CAP_FLYING);
		// Kept so AnimateOnCapCaught can stop the looping sound.
		_bottleCapFlyingAudSource = Managers.AudioManager.PlaySFX(audioClip, true, AudioDefs.SFX_V_BOTTLE_CAP_FLYING, 1, 0);
	}
	
	/// <summary>
	/// Stops every tween on the cap, including the spin, and snaps it back into the loaded pose
	/// under the flicker.
	/// </summary>
	public void AnimateOnCapCaught()
	{
		// This callback occurs when the cap animation completes so we can re-parent it to the flicker
		_loadedProjectile.transform.parent = _flickerObj.transform;
		
		// Stop the cap position ease
		iTween.Stop(_loadedProjectile);
		
		_loadedProjectile.transform.localPosition = _loadedCapLocalPosition;
		_loadedProjectile.transform.localEulerAngles = _loadedCapLocalEulerAngles;
		
		// Stop sound loop
		Managers.AudioManager.StopSFX(_bottleCapFlyingAudSource, 0, true);
	}
	
	/// <summary>
	/// Runs at 1.75 s, before the cap is caught at 1.95 s.
	/// </summary>
	protected void AnimateOnComplete()
	{
		_loadedProjectile.GetComponent<ProjectileScript>().IsOffScreenCheckDisabled = false;
	}
	
	public void AnimateOff()
	{
		// Calculate offset position
		Vector3 offsetVec = GameDefs.GetOffsetVectorForGameOrthoCamera(_orthoCamera);
		// ignoretimescale lets the exit tween run even when Time.timeScale is 0.
		float newFlickBotY = _flickerBotY - offsetVec.y;

		// Flick Down
		iTween.MoveTo( _flickerObj, iTween.Hash( "time", _FLICKER_END_ANIM_TIME,
			"y", newFlickBotY, "easetype", iTween.EaseType.easeInQuad, "ignoretimescale", true ));
	}

#endregion
}

public class ShooterReloadEventArgs : System.EventArgs
{
	public GameObject ProjectileObj;

	public ShooterReloadEventArgs( GameObject projectileObj )
	{
		ProjectileObj = projectileObj;
	}
}

public class ShooterFireEventArgs : System.EventArgs
{
	public GameObject ProjectileObj;
	/// <summary>
	/// Degrees from the clamped angle, so the value always lies between about 32.7 and 147.3.
	/// </summary>
	public float AimAngleDeg;

	public ShooterFireEventArgs( GameObject projectileObj, float aimAngleDeg )
	{
		ProjectileObj = projectileObj;
		AimAngleDeg = aimAngleDeg;
	}
}
