/*
 * Drives the in-game camera's reactions to gameplay events. Start records the starting pose and
 * field of view and subscribes to the wave, shooter and score managers found by tag; spawned items
 * are subscribed to as they appear and dropped when repooled, and OnDestroy removes these
 * subscriptions. Firing turns the parent object toward the aim angle, specials and bad hits play
 * shake animations, and bullet time moves the parent forward while widening the view. The flags
 * _zoomedIn, _lockRotation and _shakeWhenFiring are shared across handlers and gate zoom, rotation
 * and the looping shake. FreeCamera restores the parent pose and view, then removes this
 * component.
 */
using System.Collections;
using UnityEngine;

public class InGameMainCamera3DScript: MonoBehaviour
{
    protected ShooterScript    _shooterMgrScript;
    protected WaveManager      _waveMgrScript;
    protected ScoreManagerScript    _scoreMgrScript;

    protected bool              _shakeWhenFiring;
    protected bool              _zoomedIn;
    protected bool              _lockRotation;
    
    protected Vector3     _startPosition;
    protected Quaternion      _startRotation;
    protected float             _startFOV;

    protected Vector3     _parentStartPosition;
    protected Quaternion      _parentStartQuaternion;

    /// <summary>
    /// Largest parent yaw in degrees that the aim mapping in ShooterFireHandler produces for aim
    /// angles from 0 to 180.
    /// </summary>
    protected static float _MAX_CAMERA_LOOK_Y = 5f;

	void Start ()
    {
        _waveMgrScript = GameObject.FindWithTag("WaveManager").GetComponent<WaveManager>();
        _shooterMgrScript = GameObject.FindWithTag("ShooterManager").GetComponent<ShooterScript>();
        _scoreMgrScript = GameObject.FindWithTag("ScoreManager").GetComponent<ScoreManagerScript>();

        _startRotation = transform.rotation;
        _startPosition = transform.position;

        _startFOV = camera.fieldOfView;
        _zoomedIn = false;

        // Zoom and rotation tween the parent, not this object, so the parent pose is what
        // FreeCamera and EndBulletTime restore.
        _parentStartPosition = transform.parent.transform.position;
        _parentStartQuaternion = transform.parent.transform.rotation;
		
        if (_waveMgrScript)
        {
            _waveMgrScript.SpecialStartEvent += new WaveManager.SpecialHandler(SpecialStartHandler);
            _waveMgrScript.SpecialEndEvent += new WaveManager.SpecialHandler(SpecialEndHandler);
            _waveMgrScript.ItemSpawnedEvent += new WaveManager.ItemSpawnedEventHandler(ItemSpawnedHandler);
        }

        if (_shooterMgrScript)
        {
            _shooterMgrScript.FireEvent += new ShooterScript.FireEventHandler(ShooterFireHandler);
        }

        if (_scoreMgrScript)
        {
            _scoreMgrScript.HitBadItemEvent += new ScoreManagerScript.HitItemEventHandler(HitBadItemEventHandler);
        }
	}
	
	void OnDestroy ()
    {
        if (_waveMgrScript)
        {
            _waveMgrScript.SpecialStartEvent -= SpecialStartHandler;
            _waveMgrScript.SpecialEndEvent -= SpecialEndHandler;
            // Removing a freshly made delegate works because delegates compare equal when they
            // share target and method.
            _waveMgrScript.ItemSpawnedEvent -= new WaveManager.ItemSpawnedEventHandler(ItemSpawnedHandler);
        }

        if (_shooterMgrScript)
        {
            _shooterMgrScript.FireEvent -= new ShooterScript.FireEventHandler(ShooterFireHandler);
        }

        if (_scoreMgrScript)
        {
            _scoreMgrScript.HitBadItemEvent -= new ScoreManagerScript.HitItemEventHandler(HitBadItemEventHandler);
        }

        // Items subscribed through ItemSpawnedHandler but not yet repooled still hold handlers
        // pointing at this component, so they are released here.
        foreach (ItemScript itemScript in FindObjectsOfType(typeof(ItemScript)))
        {
            UnsubscribeFromItem(itemScript.gameObject);
        }
	}
	
	void Update ()
    {
        UpdateAutoFiringShake();
	}

    //----------------//
    //    CLEAN UP    //
    //----------------//

    public void FreeCamera()
    {
        StartCoroutine(FreeCameraWithWait());
    }

    protected IEnumerator FreeCameraWithWait()
    {
        // Tweens are stopped and the frame is allowed to end before the pose is reset, so no tween
        // step writes over the restored values.
        iTween.Stop(transform.parent.gameObject);
        iTween.Stop(gameObject);
        yield return new WaitForEndOfFrame();

        transform.parent.gameObject.transform.position = _parentStartPosition;
        transform.parent.gameObject.transform.rotation = _parentStartQuaternion;
        SetFieldOfView(_startFOV);

        // Destroys only this component; the camera and its parent stay.
        Destroy(this);
    }

    //----------------//
    //    FUNCTIONS   //
    //----------------//

    protected void UpdateAutoFiringShake()
    {
        if (_shooterMgrScript == null) return;
        // The shake loops while rapid fire is active and the player keeps trying to fire; the loop
        // only starts when nothing is playing, so a bomb or hit shake already in progress is not
        // cut off.
        if (_shakeWhenFiring && !animation.isPlaying && _shooterMgrScript.IsAtemptingToFire)
        {
            animation.Play("cameraShakeAnimation");
            animation.wrapMode = WrapMode.Loop;
        }
        else if (animation.isPlaying)
        {
            animation.wrapMode = WrapMode.Once;
        }
    }

    protected void SetFieldOfView(float value)
    {
        camera.fieldOfView = value;
    }


    //--------------------//
    //    ZOOM METHODS    //
    //--------------------//

    protected IEnumerator StartBulletTimeAfterDelay(float delay)
    {
        // _zoomedIn is set before yielding and checked again after, because EndBulletTime may
        // clear it during that wait; the zoom only starts if bullet time is still on.
        if (!_zoomedIn)
        {
            _zoomedIn = true;
            iTween.Stop(transform.parent.gameObject);
            iTween.Stop(gameObject);
            yield return new WaitForEndOfFrame();

            if (_zoomedIn)
            {
                // After the delay the parent moves to z 0.8 and the field of view eases from its
                // current value to 75 over one second; iTween calls SetFieldOfView by name on each
                // update.
                iTween.MoveTo(transform.parent.gameObject, iTween.Hash("delay", delay, "z", 0.8f, "time", 1f, "easetype", iTween.EaseType.easeOutQuad));
                iTween.ValueTo(gameObject, iTween.Hash("delay", delay, "onupdate", "SetFieldOfView", "from", camera.fieldOfView, "to", 75f, "time", 1f, "easetype", iTween.EaseType.easeOutQuad));
            }
        }
    }

    protected IEnumerator EndBulletTime(bool instantly)
    {
        if (_zoomedIn)
        {
            _zoomedIn = false;
            iTween.Stop(transform.parent.gameObject);
            iTween.Stop(gameObject);
            yield return new WaitForEndOfFrame();

            // Same recheck as in StartBulletTimeAfterDelay, so a bullet time started again during
            // the wait is not undone.
            if (!_zoomedIn)
            {
                // Instantly snaps the parent position and field of view back; otherwise both ease
                // back over one second. Rotation is not touched here.
                if (instantly)
                {
                    transform.parent.gameObject.transform.position = _parentStartPosition;
                    SetFieldOfView(_startFOV);
                }
                else
                {
                    iTween.MoveTo(transform.parent.gameObject, iTween.Hash("z", _parentStartPosition.z, "time", 1f, "easetype", iTween.EaseType.easeInQuad));
                    iTween.ValueTo(gameObject, iTween.Hash("onupdate", "SetFieldOfView", "from", camera.fieldOfView, "to", _startFOV, "time", 1f, "easetype", iTween.EaseType.easeInQuad));
                }

            }
        }
    }

    //--------------------//
    //    SHAKE METHODS   //
    //--------------------//

    protected void SpecialStartHandler(SpecialEventArgs eventArgs)
    {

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
                // Freeze cancels any turn in progress and blocks new ones until SpecialEndHandler
                // clears _lockRotation.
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
                StartCoroutine(EndBulletTime(eventArgs.Instantly));
                break;
            case GameDefs.eSpecialType.SPECIAL_FREEZE:
                _lockRotation = false;
                break;
        }
	}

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

    protected void BadHitShake()
    {
        animation.Play("cameraShakeAnimation");
        animation.wrapMode = WrapMode.Once;
    }

    //-------------------------//
    //     FIRING METHODS      //
    //-------------------------//

    protected void ShooterFireHandler(ShooterFireEventArgs eventArgs)
    {
        if (_zoomedIn) return;

        // The pending turn is stopped even when rotation is locked, so the camera holds its
        // current yaw.
        iTween.Stop(transform.parent.gameObject, "RotateTo");

        if (!_lockRotation)
        {
            // Maps aim to yaw: an aim of 90 gives 0, an aim of 0 gives (0-90)*-1/90*5 = 5, and an
            // aim of 180 gives -5.
            float angle = (eventArgs.AimAngleDeg - 90f) * -1f;
            angle /= 90f;
            angle *= _MAX_CAMERA_LOOK_Y;

            iTween.RotateTo(transform.parent.gameObject, iTween.Hash("y", angle, "time", 1f, "easetype", iTween.EaseType.easeOutQuad));
        }
	}

    //-------------------------//
    //     ITEM CALLBACKS      //
    //-------------------------//

    protected void ItemSpawnedHandler(GameObject itemObj)
    {
        if (itemObj == null) return;

        // Each spawned item gets all three handlers; ItemRepooledHandler removes them so a reused
        // pooled item does not collect duplicates.
        itemObj.GetComponent<ItemScript>().ItemExplodeEvent += new ItemScript.ItemEventHandler(ItemExplodeHandler);
        itemObj.GetComponent<ItemScript>().ItemHitEvent += new ItemScript.ItemEventHandler(ItemHitHandler);
        itemObj.GetComponent<ItemScript>().ItemRepooledEvent += new ItemScript.ItemEventHandler(ItemRepooledHandler);
    }

    protected void UnsubscribeFromItem(GameObject itemObj)
    {
        itemObj.GetComponent<ItemScript>().ItemExplodeEvent -= new ItemScript.ItemEventHandler(ItemExplodeHandler);
        itemObj.GetComponent<ItemScript>().ItemHitEvent -= new ItemScript.ItemEventHandler(ItemHitHandler);
        itemObj.GetComponent<ItemScript>().ItemRepooledEvent -= new ItemScript.ItemEventHandler(ItemRepooledHandler);
    }

    protected void ItemRepooledHandler(ItemEventArgs eventArgs)
    {
        UnsubscribeFromItem(eventArgs.ItemObj);
    }

    protected void ItemHitHandler(ItemEventArgs eventArgs)
    {
    }

    protected void ItemExplodeHandler(ItemEventArgs eventArgs)
    {
        if (eventArgs.ItemObj == null) return;

        // Only a mega ice cube explosion shakes the camera, using the bomb clip; other types do
        // nothing.
        GameDefs.eItemType itemType = eventArgs.ItemObj.GetComponent<ItemScript>().ItemType;

        switch (itemType)
        {
            case GameDefs.eItemType.ICECUBE_MEGA:
                BombShake();
                break;
        }
    }

    protected void HitBadItemEventHandler(ScoreEventArgs eventArgs)
    {
        if (eventArgs.ItemObj == null) return;

        // Only black pebble hits trigger the bad-hit shake.
        GameDefs.eItemType itemType = eventArgs.ItemObj.GetComponent<ItemScript>().ItemType;

        switch (itemType)
        {
            case GameDefs.eItemType.BLACK_PEBBLE:
                BadHitShake();
                break;
        }
    }


}
