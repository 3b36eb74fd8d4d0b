/*
 * Moves a pooled projectile in a straight line after Launch, records the items it hits and
 * narrowly passes, and reports both lists once it leaves the screen. OnEnable resets the per-shot
 * state, and Launch sets the velocity and attaches a pooled trail. FixedUpdate then translates the
 * object by hand each physics step. A hit on a black pebble or mega cube deflects the shot once at
 * half speed. Update raises ProjectileFinishedEvent when the projectile leaves the screen, then
 * repools it once it is well beyond the edge. The pool's repool callback is passed on as
 * ProjectileRepoolEvent.
 */
using UnityEngine;
using System.Collections.Generic;

public class ProjectileFinishedEventArgs : System.EventArgs
{
    public GameObject ProjectileObj;
    /// <summary>
    /// Each entry pairs an item's type with the item's position at the moment of contact.
    /// </summary>
    public List<KeyValuePair<GameDefs.eItemType, Vector3>> ItemsHit;
    public List<KeyValuePair<GameDefs.eItemType, Vector3>> ItemsCloseShaved;

    public ProjectileFinishedEventArgs(
        GameObject projectileObj,
        List<KeyValuePair<GameDefs.eItemType, Vector3>> itemsHit,
        List<KeyValuePair<GameDefs.eItemType, Vector3>> itemsCloseShaved)
    {
        this.ProjectileObj = projectileObj;
        this.ItemsHit = itemsHit;
        this.ItemsCloseShaved = itemsCloseShaved;
    }
}

public class ProjectileScript : MonoBehaviour
{
    public delegate void ProjectileFinishedEventHandler(ProjectileFinishedEventArgs eventArgs);
    public delegate void ProjectileRepoolEventHandler(GameObject projectileObj);

    //
    // Values
    //

    [HideInInspector]
    public bool IsRapidFireProjectile;
    /// <summary>
    /// Must be set before Launch, because AttachTrail takes the trail from this pool without a null
    /// check.
    /// </summary>
    [HideInInspector]
    public ObjectPoolScript ObjectPool;
    /// <summary>
    /// Optional; when it is null, a deflection plays no spark.
    /// </summary>
    [HideInInspector]
    public PebbleSparkParticleManagerScript SparkParticleSystem;

    /// <summary>
    /// When true, the projectile never reports finished, so CheckForRemoval never repools it.
    /// </summary>
    [HideInInspector]
    public bool IsOffScreenCheckDisabled;

    /// <summary>
    /// Lets OnEnable skip SetMaterialForProjectile on the first activation, which runs before
    /// Start; Start then applies the material itself.
    /// </summary>
    protected bool _started;
    protected bool _launched;

    protected Vector3 _startPos;
    protected List<KeyValuePair<GameDefs.eItemType, Vector3>> _itemsHit;
    protected List<KeyValuePair<GameDefs.eItemType, Vector3>> _itemsCloseShaved;
    protected bool _disableComboCount = false;
    /// <summary>
    /// Given in world units per second; a deflection replaces it with the reflected vector at half
    /// length.
    /// </summary>
    protected Vector3 _velocityVector;
    protected bool _bounced;
    /// <summary>
    /// Set once the finished event is raised, so the event fires at most once per activation.
    /// </summary>
    protected bool _projectileFinished;
	protected GameObject _trailObj = null;
	protected bool _subscribedToRepool = false;

    //
    // Events
    //
    public event ProjectileFinishedEventHandler ProjectileFinishedEvent;
    public event ProjectileRepoolEventHandler ProjectileRepoolEvent;

    //
    // Runtime
    //
    void Start()
    {
        _started = true;
		
		SetMaterialForProjectile();
		
		// Subscribing once here, rather than in OnEnable, keeps repeated pool reuse from stacking
		// handlers.
		if (!_subscribedToRepool &&
			GetComponent<PooledObjectScript>() != null)
		{
			_subscribedToRepool = true;
			GetComponent<PooledObjectScript>().OnRepoolEvent += RepoolEventHandler;
		}
    }

    void OnEnable()
    {
        IsRapidFireProjectile = false;
        IsOffScreenCheckDisabled = false;
        _launched = false;
        _disableComboCount = false;
        _bounced = false;
        _projectileFinished = false;
        // Each activation gets new lists, so lists already handed to finished handlers are not
        // changed by later shots.
        _itemsHit = new List<KeyValuePair<GameDefs.eItemType, Vector3>>();
        _itemsCloseShaved = new List<KeyValuePair<GameDefs.eItemType, Vector3>>();
        _startPos = transform.position;
        // The collider stays a trigger until Launch, so a projectile that has not been launched
        // causes no physical contacts.
        collider.isTrigger = true;

        if (_started)
        {
            SetMaterialForProjectile();
        }
    }

    void OnCollisionEnter(Collision collision)
    {
        if (!_launched)
        {
            return;
        }

        if (!collision.gameObject.CompareTag("Item"))
        {
            return;
        }

        ItemScript itemScript = collision.gameObject.GetComponent<ItemScript>();
        // Every collision with an Item is recorded, whatever its type.
        _itemsHit.Add(
            new KeyValuePair<GameDefs.eItemType, Vector3>(
                itemScript.ItemType, itemScript.transform.position));

        if (itemScript.ItemType == GameDefs.eItemType.BLACK_PEBBLE ||
            itemScript.ItemType == GameDefs.eItemType.ICECUBE_MEGA)
        {
            // Rapid-fire projectiles never deflect, and any other projectile deflects at most
            // once.
            if (!_bounced
                && !IsRapidFireProjectile)
            {
                // Turning the collider back into a trigger ends collision callbacks, so the
                // deflected shot passes through later items.
                rigidbody.collider.isTrigger = true;
                rigidbody.constraints = RigidbodyConstraints.FreezePositionZ;

                // For example, a velocity of (0, 10, 0) meeting a normal of (0, -1, 0) reflects to
                // (0, -10, 0), which is then halved to (0, -5, 0).
                _velocityVector = Vector3.Reflect(_velocityVector, collision.contacts[0].normal) * .5f;
                if (transform.Find("ProjectileObject") != null)
                {
                    transform.Find("ProjectileObject").renderer.material.renderQueue = GameDefs.RENDER_QUEUE_DEFLECTED_PROJECTILE;
                }

                _bounced = true;

                // The trail is returned at once, so after a deflection UpdateTrail has nothing to
                // move.
                if (_trailObj)
                {
                    _trailObj.GetComponent<PooledObjectScript>().Repool(0);
                }
                _trailObj = null;

                if (SparkParticleSystem != null)
                {
                    SparkParticleSystem.EmitAt(collision.contacts[0].point);
                }
            }
        }
    }

    void Update()
    {
        // The finished check must run before the removal check, because removal does nothing until
        // the finished flag is set.
        UpdateTrail();
        CheckForProjectileFinished();
        CheckForRemoval();
    }

    void FixedUpdate()
    {
        if (_launched)
        {
            // Movement comes only from this world-space translation by _velocityVector. A
            // deflected shot also tumbles at 1000 degrees per second about X, on top of a constant
            // 500 about Y.
            gameObject.transform.Translate(_velocityVector * Time.fixedDeltaTime, Space.World);
            float rotYSpeed = _bounced ? 1000f : 0;
            gameObject.transform.Rotate(rotYSpeed* Time.fixedDeltaTime,
                                        500f * Time.fixedDeltaTime,
                                        0);
        }
    }

    //
    // Message Functions
    //
    public void ChildOnTriggerEnter(ChildTriggerEventArgs eventArgs)
    {
        // Only launched shots that have not been deflected count close shaves.
        if (!_launched ||
            _bounced)
        {
            return;
        }

        if (eventArgs.WithCollider.gameObject.CompareTag("Item"))
        {
            ItemScript itemScript = eventArgs.WithCollider.gameObject.GetComponent<ItemScript>();
            if (!itemScript.IsItemInView())
            {
                return;
            }

            // Only triggers reported for the child named CloseShaveCollider are recorded; other
            // child triggers are ignored.
            if (eventArgs.ThisCollider.gameObject.name == "CloseShaveCollider")
            {
                _itemsCloseShaved.Add(
                    new KeyValuePair<GameDefs.eItemType, Vector3>(
                        itemScript.ItemType, eventArgs.WithCollider.gameObject.transform.position));
            }
        }
    }

    //
    // Functions
    //
    public void Launch(Vector3 velocityVector)
    {
        _velocityVector = velocityVector;

        _launched = true;

        // Turns off trigger mode, so OnCollisionEnter starts receiving contacts with items.
        collider.isTrigger = false;

        AttachTrail();
    }

    protected void AttachTrail()
    {
        _trailObj = ObjectPool.GetObjectForType("CapTrailPrefab", false, null);

        ShopDefs.eShopItemType currentProjectile = ProjectileDefs.GetCurrentProjectile();

        string materialPath = ProjectileDefs.GetProjectileDataForShopItem(currentProjectile).TrailMaterialName;
        Material capMaterial = (Material)Resources.Load(materialPath, typeof(Material));

        _trailObj.renderer.material = capMaterial;

        // The trail's X angle follows the flight direction. For example, a velocity of (1, 1, 0)
        // gives an atan2 of 45 degrees, so X = 225.
        _trailObj.transform.rotation = Quaternion.Euler(
            180 + (Mathf.Atan2(_velocityVector.y, _velocityVector.x) * Mathf.Rad2Deg),
            -90f,
            90f);

        _trailObj.transform.localScale = new Vector3(10, 10, 10);

        // Scaling from z = 0 grows the trail from no length to its scale of 10 over 0.25 s.
        iTween.ScaleFrom(
            _trailObj,
            iTween.Hash(
                "z", 0,
                "time", .25f,
                "easetype", iTween.EaseType.easeOutQuad));

        // Places the trail at the projectile at once, rather than waiting for the next Update.
        UpdateTrail();
    }

    protected void UpdateTrail()
    {
        if (_trailObj == null)
        {
            return;
        }

        // The trail follows the projectile in X and Y but stays at a fixed depth of 200.
        _trailObj.transform.position = new Vector3(
            transform.position.x,
            transform.position.y,
            200f);
    }

    protected void CheckForProjectileFinished()
    {
        if (_projectileFinished)
        {
            return;
        }

        Vector3 screenPos = Camera.mainCamera.WorldToScreenPoint(gameObject.transform.position);
        // The finish check uses the exact screen rectangle in pixels.
        Rect screenBounds = new Rect(0, 0, Screen.width, Screen.height);
        if (!IsOffScreenCheckDisabled &&
            !screenBounds.Contains(screenPos))
        {
            if (ProjectileFinishedEvent != null)
            {
                ProjectileFinishedEvent(new ProjectileFinishedEventArgs(gameObject, _itemsHit, _itemsCloseShaved));
            }
            _projectileFinished = true;
        }
    }

    protected void CheckForRemoval()
    {
        if (!_projectileFinished)
        {
            return;
        }

        Vector3 screenPos = Camera.mainCamera.WorldToScreenPoint(gameObject.transform.position);
        // Removal uses a rectangle that reaches half a screen past each edge. On a 1000×800 screen
        // it covers x from -500 to 1500 and y from -400 to 1200, so repooling happens well after
        // the finish event.
        Rect screenBounds = new Rect(
            -Screen.width / 2, -Screen.height / 2, Screen.width * 2, Screen.height * 2);
        if (!screenBounds.Contains(screenPos))
        {
            Repool();
        }
    }

    protected void Repool()
    {
        if (transform.Find("ProjectileObject") != null)
        {
            // Restores the render queue that a deflection may have changed, so the next use draws
            // normally.
            transform.Find("ProjectileObject").renderer.material.renderQueue = GameDefs.RENDER_QUEUE_DEFAULT_TRANSPARENT;
        }

        if (_trailObj)
        {
            _trailObj.GetComponent<PooledObjectScript>().Repool(0);
        }
        _trailObj = null;

        GetComponent<PooledObjectScript>().Repool(0);
    }
	
	/// <summary>
	/// Called by the pool's repool event, and passes this object on to ProjectileRepoolEvent
	/// listeners.
	/// </summary>
	protected void RepoolEventHandler()
	{
        if (ProjectileRepoolEvent != null)
        {
            ProjectileRepoolEvent(gameObject);
        }
	}

    protected void SetMaterialForProjectile()
    {
        ShopDefs.eShopItemType currentProjectile = ProjectileDefs.GetCurrentProjectile();

        string materialName = ProjectileDefs.GetProjectileDataForShopItem(currentProjectile).CapMaterialName;
        Material capMaterial = (Material)Resources.Load(materialName, typeof(Material));

        // Expects a child named ProjectileObject, and takes the material from the currently
        // selected shop projectile.
        transform.Find("ProjectileObject").renderer.material = capMaterial;
    }
}
