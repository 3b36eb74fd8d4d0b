/*
 * Drives one pooled, physics-driven thrown item through the states Hold, Flying, Frozen and
 * Exploding. Fly launches the rigidbody. A projectile collision either deflects a pebble or
 * explodes other items. Freeze borrows an underlay object from the pool that tracks the item until
 * Unfreeze or its out-animation releases it. Exploding or leaving the screen raises an event and
 * returns the object to the pool. RepoolEventHandler then restores colliders, physics and sound,
 * so the next use starts clean. Listeners follow hits, explosions, drops and repools through the
 * four events.
 */
using UnityEngine;

public class ItemScript : MonoBehaviour
{
    public delegate void ItemEventHandler(ItemEventArgs eventArgs);
    public event ItemEventHandler ItemExplodeEvent;
    public event ItemEventHandler ItemDroppedEvent;
    public event ItemEventHandler ItemHitEvent;
    public event ItemEventHandler ItemRepooledEvent;

    /// <summary>
    /// Hold comes from Hold(), Flying from Fly and from leaving the frozen state, Frozen from
    /// Freeze, and Exploding from Explode.
    /// </summary>
    public enum eItemState
    {
        None = 0,
        Hold,
        Flying,
        Frozen,
        Exploding
    }

    public GameObject BurstGameObject;
    public GameObject FreezeUnderlay;
    public GameObject AdditionalExplosionGameObject;
    public IceExplodeParticleManagerScript IceExplodeEmitter;
    public IceTrailParticleManagerScript IceTrailEmitter;

    [HideInInspector] public GameDefs.eItemType ItemType;
    [HideInInspector] public bool IsSpecialItem;
    [HideInInspector] public GameObject FreezeUnderlayContainer;

    public float ZWidth = 7.0f;

    [HideInInspector] public ObjectPoolScript ObjectPool;
    [HideInInspector] public int HitCounter;
    [HideInInspector] public Vector3 ConstantForceVel = Vector3.zero;
    [HideInInspector] public float DistMovedInView;
    [HideInInspector] public float RndFreezePositionOffset;

    /// <summary>
    /// A deflected pebble leaves at speed 100 along the line from the projectile to the item. The
    /// torque value is the upper bound of a random spin on each axis.
    /// </summary>
    protected static float _DEFLECT_ITEM_VELOCITY = 100.0f;
    protected static float _DEFLECT_ITEM_TORQUE = 3000.0f;
    protected float _trailEmitDistance = 0.5f;
    /// <summary>
    /// This is the minimum number of seconds between trail emissions. It is far shorter than a
    /// frame: at 0.016 s per frame the countdown falls below zero every frame, so one particle is
    /// emitted per frame.
    /// </summary>
    protected float _particleDelay = 0.001f;

    protected GameObject _freezeUnderlay;
    protected GameObject _trailObj;
    protected bool _deflected;
    protected ParticleSystem _trailParticleSystem;
    protected bool _subscribedToRepool;
    protected Vector3 _lastTrailEmitPoint;
    protected float _particleCount;
    protected Camera _UICamera;
    protected AudioSource _itemThrownAudSource;
    protected eItemState _itemState;

    public eItemState ItemState
    {
        get
        {
            return _itemState;
        }
    }

    /// <summary>
    /// Resets the per-use counters each time the pooled object is activated. The int overload of
    /// Random.Range excludes its maximum, so the freeze offset is a whole number from 300 to 599.
    /// </summary>
    protected virtual void OnEnable()
    {
        HitCounter = 0;
        IsSpecialItem = false;
        _deflected = false;
        RndFreezePositionOffset = Random.Range(300, 600);
        DistMovedInView = 0.0f;
    }

    private void Start()
    {
        _UICamera = GameObject.FindWithTag("NGUICamera").camera;

        // The flag records the subscription, so OnDestroy only unsubscribes a handler that was
        // actually added.
        if(!_subscribedToRepool && GetComponent<PooledObjectScript>() != null)
        {
            _subscribedToRepool = true;
            GetComponent<PooledObjectScript>().OnRepoolEvent += RepoolEventHandler;
        }
    }

    private void OnDestroy()
    {
        if(_subscribedToRepool && GetComponent<PooledObjectScript>() != null)
        {
            _subscribedToRepool = false;
            GetComponent<PooledObjectScript>().OnRepoolEvent -= RepoolEventHandler;
        }
    }

    private void Update()
    {
        // Only pebbles and plain medium or large ice cubes leave a trail.
        if(ItemType == GameDefs.eItemType.BLACK_PEBBLE || ItemType == GameDefs.eItemType.ICECUBE_PLAIN_MEDIUM || ItemType == GameDefs.eItemType.ICECUBE_PLAIN_LARGE)
        {
            UpdateTrail();
        }

        if(_freezeUnderlay)
        {
            // The underlay follows the item's x and y but keeps its own z depth.
            _freezeUnderlay.transform.position = new Vector3(transform.position.x, transform.position.y, _freezeUnderlay.transform.position.z);
        }

        if(ItemState == eItemState.Flying && IsItemInView() == true)
        {
            // This adds the current speed once per frame without scaling by Time.deltaTime, so it
            // is a sum of per-frame speeds rather than a distance in world units.
            DistMovedInView += rigidbody.velocity.magnitude;
        }
    }

    private void FixedUpdate()
    {
        // Once deflected, the item gets no damping or constant force, so it keeps the velocity
        // Deflect gave it.
        if(rigidbody && _deflected == false)
        {
            if(ItemState == eItemState.Frozen)
            {
                // Frozen items lose 20 percent of their speed each physics step. After 10 steps
                // about 0.8^10, or 11 percent, of the original speed remains.
                rigidbody.velocity *= 0.8f;
                rigidbody.angularVelocity *= 0.8f;
            }
            else if(ConstantForceVel.magnitude > 0.0f && rigidbody)
            {
                // VelocityChange ignores mass. Each fixed step adds ConstantForceVel, scaled by
                // the time scale, straight to the velocity.
                rigidbody.AddForce(ConstantForceVel * Time.timeScale, ForceMode.VelocityChange);
            }
        }
    }

    private void LateUpdate()
    {
        CheckDroppedFromScreen();
    }

    private void OnCollisionEnter(Collision collision)
    {
        // TakeHitByProjectile reads contacts[0], so a collision with no contacts is ignored.
        if(collision.contacts.Length == 0)
        {
            return;
        }

        if(collision.gameObject.tag == "Projectile")
        {
            TakeHitByProjectile(collision);
        }
    }

    protected virtual void TakeHitByProjectile(Collision collision)
    {
        // The counter is incremented before the event fires, so the first hit reports 1.
        HitCounter++;
        if(ItemHitEvent != null)
        {
            ItemHitEvent(new ItemEventArgs(gameObject, collision.contacts[0].point, HitCounter));
        }
        
        AudioClip sfx;

        switch(ItemType)
        {
            case GameDefs.eItemType.BLACK_PEBBLE:
                //Deflect Pebble
                float deflectAngle = Mathf.Atan2((transform.position.y - collision.gameObject.transform.position.y), ((transform.position.x) - (collision.gameObject.transform.position.x)));
                Vector3 deflectVelocity = new Vector3(Mathf.Cos(deflectAngle) * _DEFLECT_ITEM_VELOCITY, Mathf.Sin(deflectAngle) * _DEFLECT_ITEM_VELOCITY, 0.0f);
                Vector3 deflectSpin = new Vector3(Random.value * _DEFLECT_ITEM_TORQUE, Random.value * _DEFLECT_ITEM_TORQUE , Random.value * _DEFLECT_ITEM_TORQUE);
                Deflect(deflectVelocity, deflectSpin);

                //SFX
                sfx = Resources.Load(AudioDefs.SFX_SPARK) as AudioClip; 
                Managers.AudioManager.PlaySFX(sfx, false, AudioDefs.SFX_V_SPARK);
                break;
            // A mega cube counts the hit and raises ItemHitEvent above, but does not explode here.
            case GameDefs.eItemType.ICECUBE_MEGA:
                break;
            default:
                // The angle runs from the contact point to the item's centre. A hit directly below
                // the item gives 90 degrees, which is passed to Explode as the burst direction.
                float angle = Mathf.Atan2((transform.position.y - collision.contacts[0].point.y), ((transform.position.x) - (collision.contacts[0].point.x))); // get angle of direction
                Explode(true, angle * Mathf.Rad2Deg);

                //SFX
                sfx = Resources.Load(AudioDefs.SFX_ICE_CUBE_SMASH) as AudioClip; 
                Managers.AudioManager.PlaySFX(sfx, false, AudioDefs.SFX_V_ICE_CUBE_SMASH);
                break;
        }
    }

    public void Repool()
    {
        GetComponent<PooledObjectScript>().Repool(0.0f);
    }

    public bool ColliderEnabled
    {
        get
        {
            if(GetComponent<Collider>() == null)
            {
                return false;
            }

            return GetComponent<Collider>().enabled;
        }
        set
        {
            if(GetComponent<Collider>())
            {
                GetComponent<Collider>().enabled = value;
            }
        }
    }

    /// <summary>
    /// The guard makes repeat calls do nothing and keeps held items from exploding. The state is
    /// set to Exploding before Unfreeze runs, so Unfreeze does not switch it back to Flying.
    /// </summary>
    public void Explode(bool useHitAngle, float hitAngleDeg = 0)
    {
        if(_itemState == eItemState.Exploding || _itemState == eItemState.Hold)
        {
            return;
        }

        _itemState = eItemState.Exploding;

        // The mega cube burst ignores the hit angle. Every other type aims its burst along
        // hitAngleDeg.
        if(ItemType == GameDefs.eItemType.ICECUBE_MEGA)
        {
            IceExplodeEmitter.AddIceBurst(ItemType, transform.position, false, 0.0f);
        }
        else
        {
            IceExplodeEmitter.AddIceBurst(ItemType, transform.position, true, hitAngleDeg);
        }

        if(AdditionalExplosionGameObject)
        {
            GameObject additionalExplosion = ObjectPool.GetObjectForType(AdditionalExplosionGameObject.name, false, null);
            additionalExplosion.transform.position = gameObject.transform.position;
        }

        AttachBurstObject();

        if(ItemExplodeEvent != null)
        {
            // The explode event carries Vector3.zero as its position. Listeners get the item
            // through ItemObj.
            ItemExplodeEvent(new ItemEventArgs(gameObject, Vector3.zero, HitCounter));
        }

        Unfreeze(false);
        Repool();
    }

    public void SetRenderQueue(int val)
    {
        if(renderer && renderer.material)
        {
            renderer.material.renderQueue = val;
        }
    }

    /// <summary>
    /// Projects the item's centre to screen pixels and tests it against the full screen rectangle.
    /// The item's size is not considered.
    /// </summary>
    public bool IsItemInView()
    {
        Vector2 itemPos = (Vector2)Camera.mainCamera.WorldToScreenPoint(collider.gameObject.transform.position);
        Rect cameraBounds = new Rect(0.0f, 0.0f, Screen.width, Screen.height);

        return cameraBounds.Contains(itemPos);
    }

    public void Freeze()
    {
        // Only a flying item that has not been deflected can freeze. With gravity off, the damping
        // in FixedUpdate brings it to a near stop.
        if(_itemState == eItemState.Flying && _deflected == false)
        {
            _itemState = eItemState.Frozen;
            rigidbody.useGravity = false;

            //Must not already have an underlay
            if(!_freezeUnderlay && FreezeUnderlay)
            {
                _freezeUnderlay = ObjectPool.GetObjectForType("FrozenUnderlay", false, null);
                _freezeUnderlay.transform.rotation = Quaternion.Euler(0.0f, -180.0f, 90.0f);

                if (FreezeUnderlayContainer) {
                    _freezeUnderlay.transform.parent = FreezeUnderlayContainer.transform;
                }

                // Update then keeps the underlay at the item's world x and y every frame.
                _freezeUnderlay.transform.localPosition = new Vector3(transform.position.x, transform.position.y, 0.0f); 

                //SFX
                string freezeSFXPath = (Mathf.Floor(Random.Range(0, 2)) == 1.0f) ? AudioDefs.SFX_FREEZE_1 : AudioDefs.SFX_FREEZE_2;
                AudioClip freezeSfx = Resources.Load(freezeSFXPath) as AudioClip;
                Managers.AudioManager.PlaySFX(freezeSfx, false, AudioDefs.SFX_V_FREEZE);
                
                // This subscription is removed either by Unfreeze(false) or by
                // FreezeUnderlayAnimOutHandler.
                _freezeUnderlay.GetComponent<FreezeUnderlayScript>().AnimOutFinishedEvent += FreezeUnderlayAnimOutHandler;
            }
        }
    }

    public void Hold()
    {
        _itemState = eItemState.Hold;
        // A kinematic body is not moved by physics. Fly later clears this flag.
        rigidbody.isKinematic = true;
    }

    public virtual void Fly(Vector3 velocity, Vector3 angularVelocity)
    {
        // Inactive pooled objects are not launched.
        if(gameObject.activeSelf == false)
        {
            return;
        }

        //Wake Up Rigid Body and Set It to Is Not Kinematic.
        _itemState = eItemState.Flying;
        rigidbody.WakeUp();
        rigidbody.isKinematic = false;
        rigidbody.velocity = velocity;
        rigidbody.angularVelocity = angularVelocity;
        // Locking z keeps the flight in the XY plane.
        rigidbody.constraints = RigidbodyConstraints.FreezePositionZ;

        // Any earlier throw sound is stopped before a new one starts, so launching again does not
        // stack sounds.
        Managers.AudioManager.StopSFX(_itemThrownAudSource, 0.0f, true);

        //Pebble sfx vs ice sfx
        if (ItemType == GameDefs.eItemType.BLACK_PEBBLE) { //black pebble
            AudioClip SFX = Resources.Load(AudioDefs.SFX_PEBBLE_THROW) as AudioClip; 
            _itemThrownAudSource = Managers.AudioManager.PlaySFX(SFX, true, AudioDefs.SFX_V_PEBBLE_THROW, 1.0f, 0.0f);
        }
        else { //ice cube
            AudioClip SFX = Resources.Load(AudioDefs.SFX_ICE_CUBE_THROW) as AudioClip; 
            _itemThrownAudSource = Managers.AudioManager.PlaySFX(SFX, false, AudioDefs.SFX_V_ICE_CUBE_THROW, 1.0f, 0.0f);
        }
    }

    /// <summary>
    /// Works only once per use. It turns off the item's collider, so later projectiles pass through
    /// it. Fly then sets the state back to Flying. RepoolEventHandler turns the collider on again.
    /// </summary>
    public void Deflect(Vector3 velocity, Vector3 angularVelocity)
    {
        if(_deflected)
        {
            return;
        }

        _deflected = true;

        if (ItemType == GameDefs.eItemType.BLACK_PEBBLE) {
            GetComponent<CapsuleCollider>().enabled = false;
        }
        else {
            GetComponent<BoxCollider>().enabled = false;
        }

        Managers.AudioManager.StopSFX(_itemThrownAudSource, 0.0f, true);

        Fly(velocity, angularVelocity);
    }

    /// <summary>
    /// Raises the drop event, releases any underlay at once and returns the item to the pool.
    /// </summary>
    public void ItemDropped()
    {
        if(ItemDroppedEvent != null)
        {
            ItemDroppedEvent(new ItemEventArgs(gameObject));
        }

        Unfreeze(false);
        Repool();
    }

    protected void AttachBurstObject()
    {
        if(BurstGameObject == null)
        {
            return;
        }

        GameObject burstItemObj = ObjectPool.GetObjectForType(BurstGameObject.name, false, null);
        burstItemObj.transform.position = new Vector3(transform.position.x, transform.position.y, transform.position.z); 
    }

    protected void UpdateTrail()
    {
        if(IceTrailEmitter && ItemState == eItemState.Flying)
        {
            // This is a countdown in seconds; an emission resets it to _particleDelay.
            _particleCount -= Time.deltaTime;
            
            if(_particleCount <= 0)
            {
                _particleCount = _particleDelay;

                IceTrailEmitter.Emit(ItemType, transform.position);
            }
        }
    }

    /// <summary>
    /// With animation, the underlay plays out and FreezeUnderlayAnimOutHandler restores physics
    /// later. Without it, the handler is unsubscribed and physics is restored immediately. In both
    /// cases a call with no underlay does nothing.
    /// </summary>
    public void Unfreeze(bool withAnimation)
    {
        if(_freezeUnderlay == null)
        {
            return;
        }

        if(withAnimation)
        {
            _freezeUnderlay.GetComponent<FreezeUnderlayScript>().Unfreeze(true);
        }
        else
        {
            _freezeUnderlay.GetComponent<FreezeUnderlayScript>().AnimOutFinishedEvent -= FreezeUnderlayAnimOutHandler;
            _freezeUnderlay.GetComponent<FreezeUnderlayScript>().Unfreeze(false);
            _freezeUnderlay = null;
            if(rigidbody)
            {
                rigidbody.drag = 0.0f;
                rigidbody.useGravity = true;
            }

            if(ItemState != eItemState.Exploding)
            {
                _itemState = eItemState.Flying;
            }
        }
    }

    protected void FreezeUnderlayAnimOutHandler()
    {
        _freezeUnderlay.GetComponent<FreezeUnderlayScript>().AnimOutFinishedEvent -= FreezeUnderlayAnimOutHandler;
        _freezeUnderlay = null;

        // Unlike Unfreeze(false), this sets Flying without checking for Exploding.
        _itemState = eItemState.Flying;

        if(rigidbody)
        {
            rigidbody.drag = 0.0f;
            rigidbody.useGravity = true;
        }
    }

    protected void CheckDroppedFromScreen()
    {
        // Viewport coordinates run from 0 to 1 across the screen. The tests allow a 0.2 margin
        // outside each edge.
        Vector3 screenPoint = Camera.mainCamera.WorldToViewportPoint(transform.position);
        
        //if the item is going down, and off screen
        //if the item is going up, and off screen
        //if the item is going right, and off screen
        //if the item is going left, and off screen
        if((rigidbody.velocity.y < 0.0f && screenPoint.y < -0.2f) ||
           (rigidbody.velocity.y > 0.0f && screenPoint.y > 1.2f) ||
           (rigidbody.velocity.x > 0.0f && screenPoint.x > 1.2f) ||
           (rigidbody.velocity.x < 0.0f && screenPoint.x < -0.2f))
        {
            ItemDropped();
        }
    }

    /// <summary>
    /// Clears all motion and constraints so the next Fly starts from rest at the origin.
    /// </summary>
    protected virtual void ResetRigidBody()
    {
        if(rigidbody)
        {
            rigidbody.isKinematic = false;
            rigidbody.drag = 0.0f;
            rigidbody.useGravity = true;
            rigidbody.velocity = Vector3.zero;
            rigidbody.angularVelocity = Vector3.zero;
            rigidbody.inertiaTensorRotation = Quaternion.identity;
            rigidbody.position = Vector3.zero;
            rigidbody.constraints = RigidbodyConstraints.None;
        }
    }

    /// <summary>
    /// Runs when the pool reclaims the item. It turns back on the collider that Deflect may have
    /// disabled, resets physics and fades the throw sound out over 0.3 seconds. Listeners then get
    /// the final position and hit count.
    /// </summary>
    protected void RepoolEventHandler()
    {
        SetRenderQueue(GameDefs.RENDER_QUEUE_DEFAULT_TRANSPARENT);

        if (ItemType == GameDefs.eItemType.BLACK_PEBBLE) {
            GetComponent<CapsuleCollider>().enabled = true;
        }
        else {
            GetComponent<BoxCollider>().enabled = true;
        }

        ResetRigidBody();
        Managers.AudioManager.StopSFX(_itemThrownAudSource, 0.3f, true);

        if(ItemRepooledEvent != null)
        {
            ItemRepooledEvent(new ItemEventArgs(gameObject, transform.position, HitCounter));
        }
    }
}

public class ItemEventArgs
{
    public GameObject ItemObj;
    public Vector3 Position;
    public int HitCount;

    /// <summary>
    /// Drop events use the defaults, which are a zero position and a hit count of 0.
    /// </summary>
    public ItemEventArgs(GameObject itemObj, Vector3 position = default(Vector3), int hitCount = 0)
    {
        ItemObj = itemObj;
        Position = position;
        HitCount = hitCount;
    }
}
