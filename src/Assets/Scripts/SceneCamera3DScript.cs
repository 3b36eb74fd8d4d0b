/*
 * Moves and shakes the scene camera in response to gameplay. It shakes on specials and while the
 * player is firing during rapid fire, zooms in for bullet time, and turns its parent toward the
 * aim angle on each shot. Start caches the starting transform and field of view, then subscribes
 * to the wave manager's special events and the shooter's fire event; OnDestroy removes those same
 * handlers. Position and rotation tweens run on the parent and field-of-view tweens on this
 * object, while _zoomedIn and _lockRotation decide which tweens may start.
 */
using UnityEngine;
using System.Collections;
using Prime31;

public class SceneCamera3DScript : MonoBehaviour
{
	/// <summary>
	/// This is the largest parent yaw in degrees that ShooterFireHandler applies at the ends of the
	/// aim range: an aim of 0 gives 5 and an aim of 180 gives -5.
	/// </summary>
	protected static float _MAX_CAMERA_LOOK_Y = 5.0f;
	
	//
	// Values
	//
	protected ShooterScript _shooterMgrScript;
	protected WaveManager _waveMgrScript;

	protected bool _shakeWhenFiring;
	protected bool _zoomedIn;
	protected bool _lockRotation;

	protected Vector3 _startPosition;
	protected Quaternion _startRotation;
	protected float _startFOV;

	protected Vector3 _parentStartPosition;
	protected Quaternion _parentStartQuaternion;

	//
	// Start
	//
	void Start()
	{
		_waveMgrScript = GameObject.FindWithTag("WaveManager").GetComponent<WaveManager>();
		_shooterMgrScript = GameObject.FindWithTag("ShooterManager").GetComponent<ShooterScript>();

		_startRotation = transform.rotation;
		_startPosition = transform.position;
		_startFOV = camera.fieldOfView;
		// Only the z value of this stored position is used, to restore the parent's depth when
		// bullet time ends.
		_parentStartPosition = transform.parent.transform.position;
		_parentStartQuaternion = transform.parent.transform.rotation;

		// If the tagged object lacks the component, GetComponent gives null and these
		// subscriptions are skipped.
		if (_waveMgrScript)
		{
			_waveMgrScript.SpecialStartEvent += SpecialStartHandler;
			_waveMgrScript.SpecialEndEvent += SpecialEndHandler;
		}

		if (_shooterMgrScript)
		{
			_shooterMgrScript.FireEvent += ShooterFireHandler;
		}
	}

	void OnDestroy()
	{
		if (_waveMgrScript)
		{
			_waveMgrScript.SpecialStartEvent -= SpecialStartHandler;
			_waveMgrScript.SpecialEndEvent -= SpecialEndHandler;
		}

		if (_shooterMgrScript)
		{
			_shooterMgrScript.FireEvent -= ShooterFireHandler;
		}
	}

	//
	// Update
	//
	void Update()
	{
		UpdateAutoFiringShake();
	}

	protected void UpdateAutoFiringShake()
	{
		if (_shooterMgrScript == null)
		{
			return;
		}

		// During rapid fire the shake loops while the shooter is trying to fire. Otherwise any
		// playing animation has its wrap mode switched from Loop to Once.
		if (_shakeWhenFiring &&
		    !animation.isPlaying &&
		    _shooterMgrScript.IsAtemptingToFire)
		{
			animation.Play("cameraShakeAnimation");
			animation.wrapMode = WrapMode.Loop;
		}
		else if (animation.isPlaying)
		{
			animation.wrapMode = WrapMode.Once;
		}
	}

	/// <summary>
	/// Receives each step of the ValueTo tweens through their onupdate message.
	/// </summary>
	protected void SetFieldOfView(float value)
	{
		camera.fieldOfView = value;
	}

    /// <summary>
    /// After the delay it zooms only if not already zoomed in. Earlier MoveTo and ValueTo tweens
    /// are stopped first, so they do not pull against the new ones: the parent moves to z = 0.8 and
    /// the view eases to 75 over 1 s.
    /// </summary>
    protected IEnumerator StartBulletTimeAfterDelay(float delay)
    {
        yield return new WaitForSeconds(delay);
        if (!_zoomedIn)
        {
            _zoomedIn = true;
            iTween.Stop(transform.parent.gameObject, "MoveTo");
            iTween.Stop(gameObject, "ValueTo");

            iTween.MoveTo(transform.parent.gameObject, iTween.Hash("z", .8f, "time", 1f, "easetype", iTween.EaseType.easeOutQuad));
            iTween.ValueTo(gameObject, iTween.Hash("onupdate", "SetFieldOfView", "from", camera.fieldOfView, "to", 75f, "time", 1f, "easetype", iTween.EaseType.easeOutQuad));
        }
    }

	protected void EndBulletTime()
	{
		// Zooms back out only once the zoom-in move has finished; while the parent is still
		// moving, _zoomedIn stays true and nothing is restored.
		if (_zoomedIn &&
		    iTween.Count(transform.parent.gameObject, "MoveTo") == 0)
		{
			_zoomedIn = false;
			iTween.MoveTo(transform.parent.gameObject, iTween.Hash("z", _parentStartPosition.z, "time", 1f, "easetype", iTween.EaseType.easeInQuad));
			iTween.ValueTo(gameObject, iTween.Hash("onupdate", "SetFieldOfView", "from", 75f, "to", _startFOV, "time", 1f, "easetype", iTween.EaseType.easeInQuad));
		}
	}

	//
	// SpecialStartHandler
	//
	protected void SpecialStartHandler(SpecialEventArgs eventArgs)
	{
		// Each special type picks a camera reaction, and any type not listed gets a single shake.
		switch (eventArgs.SpecialType)
		{
		case GameDefs.eSpecialType.SPECIAL_RAPID_FIRE:
			SpecialShake();
			_shakeWhenFiring = true;
			break;

		case GameDefs.eSpecialType.SPECIAL_BOMB:
			BombShake();
			break;

		case GameDefs.eSpecialType.SPECIAL_BULLET_TIME:
			StartCoroutine(StartBulletTimeAfterDelay(GameDefs.SPECIAL_BULLET_TIME_DELAY));
			break;

		case GameDefs.eSpecialType.SPECIAL_FREEZE:
			SpecialShake();
			// Freeze stops any aim turn in progress and blocks new ones until the special ends.
			iTween.Stop(transform.parent.gameObject, "RotateTo");
			_lockRotation = true;
			break;

		default:
			SpecialShake();
			break;
		}
	}

	protected void SpecialEndHandler(SpecialEventArgs eventArgs)
	{
		switch (eventArgs.SpecialType)
		{
		case GameDefs.eSpecialType.SPECIAL_RAPID_FIRE:
			_shakeWhenFiring = false;
			break;

		case GameDefs.eSpecialType.SPECIAL_BULLET_TIME:
			EndBulletTime();
			break;

		case GameDefs.eSpecialType.SPECIAL_FREEZE:
			_lockRotation = false;
			break;

		default:
			// No Op
			break;
		}
	}
	
	//
	// Functions
	//
	protected void BombShake()
	{
		animation.Play("cameraCherryBombAnimation");
		animation.wrapMode = WrapMode.Once;
	}

	protected void SpecialShake()
	{
		animation.Play("cameraShakeAnimation");
		animation.wrapMode = WrapMode.Once;
	}

	protected void ShooterFireHandler(ShooterFireEventArgs eventArgs)
	{
		// Aim turns are skipped entirely while zoomed in.
		if (_zoomedIn)
		{
			return;
		}

		// A running turn is stopped even when rotation is locked.
		iTween.Stop(transform.parent.gameObject, "RotateTo");

		if (!_lockRotation)
		{
			// The aim angle maps linearly onto the yaw. For example, an aim of 45 gives (45 − 90)
			// × -1 = 45, then 45 / 90 × 5 = 2.5 degrees.
			float camRotYDeg = (eventArgs.AimAngleDeg - 90) * -1.0f;

			camRotYDeg /= 90.0f;
			camRotYDeg *= _MAX_CAMERA_LOOK_Y;

			iTween.RotateTo(
				transform.parent.gameObject, 
				iTween.Hash("y", camRotYDeg, "time", 1f, "easetype", iTween.EaseType.easeOutQuad));
		}
	}

}
