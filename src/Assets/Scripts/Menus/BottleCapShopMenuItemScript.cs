/*
 * Controls one shop item in the grid. Its parts are an instantiated model parented under a
 * drag-rotation object, a looping spin on an auto-rotation object, an ice cube that hides once the
 * item is bought, and a tick sprite marking the equipped item. The shop menu moves it with
 * AnimatePositionTo and swaps it between grid and centre with HighlightItem and UnhighlightItem.
 * The menu also calls PurchaseItem, ActivateItem and DeactivateItem as the shop state changes.
 * While highlighted, the item listens to the input manager's touches: a touch inside the centre
 * rectangle pauses the spin and any release resumes it.
 */
using UnityEngine;
using Managers;

public class BottleCapShopMenuItemScript : MonoBehaviour
{
    public GameObject IceCubeObject;
    public GameObject DragRotationObject;
    public GameObject AutoRotationObject;
    public GameObject TickSpriteObject;
    
    protected GameObject _itemObject;
    public GameObject MenuIceExplodeParticleManager;

    /// <summary>
    /// Shared by every move in AnimatePositionTo; the reset spin runs 0.05 seconds longer than the
    /// move.
    /// </summary>
    protected static float _defaultAnimationDuration = 0.35f;

    /// <summary>
    /// The Y angle the auto-rotation object starts at, and the angle it is returned to whenever a
    /// move resets rotation.
    /// </summary>
    protected Vector3 _startRotation = new Vector3(0, 280, 0);
    /// <summary>
    /// Local position of the item while it is shown in the centre; the touch rectangle in Start is
    /// built around it.
    /// </summary>
    protected Vector3 _highlightedPosition = new Vector3(0, 80, -150);
    protected Vector3 _highlightedScale = new Vector3(1.8f, 1.8f, 1.8f);
    protected Vector2 _highlightedTouchSize = new Vector2(210, 210);

    protected RotateObjectToTouchScript _dragRotationScript;

    [HideInInspector]
    public int ItemLayoutId;
    [HideInInspector]
    public ShopItemData ItemData;
    /// <summary>
    /// Saved by HighlightItem so UnhighlightItem can send the item back to its grid slot and size.
    /// </summary>
    protected Vector3 _unhighlightedPosition;
    protected Vector3 _unhighlightedScale;
    protected Rect _stopAutoRotationTouchRect;

    /// <summary>
    /// True while this item is the equipped one; UnhighlightItem reads it to decide whether the
    /// tick reappears.
    /// </summary>
    protected bool _isInActiveState;

    public bool IsTouchEventsActive = false;

    private void Awake()
    {
        // Searched among the children here; Start and the touch methods depend on it being found.
        _dragRotationScript = gameObject.GetComponentInChildren<RotateObjectToTouchScript>();
    }

    private void Start()
    {
        _dragRotationScript.IsRotationEnabled = false;
        // With highlighted position (0, 80) and size 210, this gives a rectangle at x 55, y 215,
        // 210 by 210, in the same units as the scaled touch position in TouchBeganHandler.
        _dragRotationScript.TouchArea = new Rect(_highlightedPosition.x - _highlightedTouchSize.x / 2 
                                                + 160f, _highlightedPosition.y - _highlightedTouchSize.y / 2 
                                                + 240f, _highlightedTouchSize.x, _highlightedTouchSize.y);
        // Copied into a separate rect, so touches that pause the spin are tested against the same
        // area as drag rotation.
        _stopAutoRotationTouchRect = new Rect(_dragRotationScript.TouchArea.x, _dragRotationScript.TouchArea.y, _dragRotationScript.TouchArea.width, _dragRotationScript.TouchArea.height);

        // A random orientation for each ice cube.
        IceCubeObject.transform.rotation = UnityEngine.Random.rotation;
        AutoRotationObject.transform.localRotation = Quaternion.Euler(_startRotation);
        // Adds one full turn about Y every 5 seconds, looping at constant speed;
        // SetAutoRotationPaused pauses and resumes this tween.
        iTween.RotateBy(AutoRotationObject, iTween.Hash("amount", new Vector3(0, 1, 0), "time", 5.0f, "looptype", "loop", "easetype", "linear"));
    }

    // This should be called when this instance is repooled in a list
    public void Repool()
    {

    }

    // This should be called when the object is destroying this instance of the class
    private void OnDestroy()
    {
    }

    public void SetAutoRotationPaused(bool pause)
    {
        if (pause)
        {
            iTween.Pause(AutoRotationObject);
        }
        else
        {
            iTween.Resume(AutoRotationObject);
        }
    }

    public void AnimatePositionTo(Vector3 newPos, bool isResetRotation)
    {
        AnimatePositionTo(newPos, isResetRotation, false);
    }

    public void AnimatePositionTo(Vector3 newPos, bool isResetRotation, bool deactivateWhenFinished)
    {
        // Stop any other animations happening
        iTween.Stop(this.gameObject, "MoveTo");

        // The object is activated before each move, so a slot that was deactivated after sliding
        // off screen is visible again when it slides back.
        SetItemActive(true);

        if (deactivateWhenFinished)
        {
            // With this option the tween calls AnimatePositionToComplete at the end, which
            // deactivates the object once it has left the screen.
            iTween.MoveTo(this.gameObject, iTween.Hash(
                            "islocal", true,
                            "x", newPos.x,
                            "y", newPos.y,
                            "z", newPos.z,
                            "time", _defaultAnimationDuration,
                            "easetype", "easeOutSine",
                           "oncomplete", "AnimatePositionToComplete",
                           "oncompletetarget", this.gameObject));
        }
        else
        {
            iTween.MoveTo(this.gameObject, iTween.Hash(
                                "islocal", true,
                                "x", newPos.x,
                                "y", newPos.y,
                                "z", newPos.z,
                                "time", _defaultAnimationDuration,
                                "easetype", "easeOutSine"));
        }

        if (isResetRotation)
        {
            // Cancels a reset spin still running from an earlier move, so two RotateAdd amounts do
            // not stack.
            iTween.Stop(AutoRotationObject, "RotateAdd");
            // Works out a forward spin of at least 100 degrees that ends at the start angle of
            // 280. At 300 degrees: 280 - 300 = -20, plus 360 gives 340. At 250 the difference of
            // 30 is under 100 and becomes 390. At 100 the difference stays 180.
            float rotationDif = _startRotation.y - AutoRotationObject.transform.rotation.eulerAngles.y;

            if (AutoRotationObject.transform.rotation.eulerAngles.y > _startRotation.y)
            {
                rotationDif += 360;
            }
            if (rotationDif < 100)
            {
                rotationDif += 360;
            }

            Vector3 addRotation = new Vector3(0, rotationDif, 0);

            iTween.RotateAdd(AutoRotationObject, iTween.Hash(
                            "amount", addRotation,
                            "time", _defaultAnimationDuration + 0.05f,
                            "easetype", "easeOutSine"));
        }
    }

    protected void AnimatePositionToComplete()
    {
        // Runs as the iTween oncomplete callback, which finds this method by its name.
        SetItemActive(false);
    }

    protected void SetItemActive(bool activate)
    {
        gameObject.SetActive(activate);
    }

    public void SetItemType(ShopItemData itemData)
    {
        // Stored before the model is loaded because the asset name and the purchase checks below
        // read it.
        ItemData = itemData;

        // Create a new item prefab
        _itemObject = Instantiate(Resources.Load(ResourceDefs.BOTTLE_CAP_SHOP_MENU_UI
            + "ShopItems/" + (ShopDefs.GetDataForShopItem(ItemData.ShopItemType)).ItemAssetName)) as GameObject;
        // Parenting under the drag-rotation object makes the model turn with drags.
        _itemObject.transform.parent = DragRotationObject.transform;

        _itemObject.transform.localScale = new Vector3(8.5f, 8.5f, 8.5f);
        _itemObject.transform.localPosition = Vector3.zero;
        // Random.Range with int arguments excludes the top value, so the tilt is -10 to 9 degrees.
        _itemObject.transform.rotation = Quaternion.Euler(new Vector3(UnityEngine.Random.Range(-10, 10), 180, 180));

        // Set as purchased
        if (ShopDefs.IsItemPurchased(ItemData.ShopItemType))
        {
            // Items already bought lose their ice silently, with no smash sound or burst.
            PurchaseItem(false);
        }

        // Only the currently equipped projectile shows the tick.
        if (ProjectileDefs.GetCurrentProjectile() == ItemData.ShopItemType)
        {
            ActivateItem();
        }
        else
        {
            DeactivateItem();
        }
    }

    public void HighlightItem()
    {
        // Must be read before the move starts; calling HighlightItem twice without UnhighlightItem
        // in between would save the centre values instead of the grid slot.
        _unhighlightedPosition = transform.localPosition;
        _unhighlightedScale = transform.localScale;

        // Only MoveTo and ScaleTo tweens are stopped, leaving the auto-rotation tween running.
        iTween.Stop(gameObject, "MoveTo");
        iTween.Stop(gameObject, "ScaleTo");

        AnimatePositionTo(_highlightedPosition, true);

        iTween.ScaleTo(gameObject, iTween.Hash(
                        "islocal", true,
                        "x", _highlightedScale.x,
                        "y", _highlightedScale.y,
                        "z", _highlightedScale.z,
                        "time", 0.5f,
                        "easetype", "easeOutQuad"));

        // The tick is hidden while the item is centred and restored in UnhighlightItem if the item
        // is equipped.
        TickSpriteObject.SetActive(false);

        _dragRotationScript.IsRotationEnabled = true;

        ActivateTouchEvents(true);
    }

    public void UnhighlightItem()
    {
        // Unsubscribed first, so a touch during the return trip cannot pause the spin.
        ActivateTouchEvents(false);

        iTween.Stop(gameObject, "MoveTo");
        iTween.Stop(gameObject, "ScaleTo");

        AnimatePositionTo(_unhighlightedPosition, true);

        iTween.ScaleTo(gameObject, iTween.Hash(
                        "islocal", true,
                        "x", _unhighlightedScale.x,
                        "y", _unhighlightedScale.y,
                        "z", _unhighlightedScale.z,
                        "time", 0.5f,
                        "easetype", "easeOutQuad"));

        if (_isInActiveState)
        {
            TickSpriteObject.SetActive(true);
        }

        // Eases the dragged model back to its rest orientation over 2 seconds.
        iTween.RotateTo(_dragRotationScript.gameObject, iTween.Hash(
                            "islocal", true,
                            "rotation", Vector3.zero,
                            "time", 2.0f));

        _dragRotationScript.IsRotationEnabled = false;
        // Resumes the spin, which TouchBeganHandler may have left paused.
        SetAutoRotationPaused(false);
    }

    public void PurchaseItem(bool withAnimation = false)
    {       
        // Hiding the cube is what marks the item as bought on screen.
        if (IceCubeObject != null)
        {
            IceCubeObject.SetActive(false);
        }

        if (withAnimation)
        {
            AudioClip smashClip = Resources.Load(AudioDefs.SFX_ICE_CUBE_SMASH) as AudioClip;
            AudioManager.PlaySFX(smashClip, false, 1.0f);

            // Get the correct relative location  from the GUICamera
            Camera NGUICamera = GameObject.FindWithTag("NGUICamera").camera;
            // The item origin is converted to NGUI camera viewport coordinates, 0 to 1 on each
            // axis, and these are passed to the particle manager to place the burst.
            Vector3 newPos = NGUICamera.WorldToViewportPoint(transform.TransformPoint(0, 0, 0));            

            // Without a particle manager assigned, the sound still plays but no burst appears.
            if (MenuIceExplodeParticleManager != null)
            {
                MenuIceExplodeParticleManager.GetComponent<MenuIceExplodeParticleManagerScript>().AddIceBurst(newPos);
            }
        }
    }

    public void ActivateItem()
    {
        TickSpriteObject.SetActive(true);
        _isInActiveState = true;
    }

    public void DeactivateItem()
    {
        TickSpriteObject.SetActive(false);
        _isInActiveState = false;
    }

    public void ActivateTouchEvents(bool isActive)
    {
        // The flag keeps the handlers from being added twice or removed when not added; the
        // rotation flag below is set in every case.
        if(isActive == true && IsTouchEventsActive == false)
        {
            ApplicationManager.InputManager.OnTouchBegan += TouchBeganHandler;
            ApplicationManager.InputManager.OnTouchEnded += TouchEndedHandler;
            IsTouchEventsActive = true;
        }
        else if(isActive == false && IsTouchEventsActive == true)
        {
            ApplicationManager.InputManager.OnTouchBegan -= TouchBeganHandler;
            ApplicationManager.InputManager.OnTouchEnded -= TouchEndedHandler;
            IsTouchEventsActive = false;
        }

        _dragRotationScript.IsRotationEnabled = isActive;
    }

    protected void TouchBeganHandler(TouchEventArgs eventArgs)
    {
        // Scales the touch to a 480-unit screen height before the rectangle test. On a
        // 960-pixel-tall screen, a touch at (200, 600) becomes (100, 300), which falls inside the
        // rectangle and pauses the spin.
        Vector2 scaledPos = eventArgs.touchPosition * (480f / (float)Screen.height);

        if (_stopAutoRotationTouchRect.Contains(scaledPos))
        {
            SetAutoRotationPaused(true);
        }
    }

    protected void TouchEndedHandler(TouchEventArgs eventArgs)
    {
        // Any release resumes the spin, wherever on screen it happened.
        SetAutoRotationPaused(false);
    }
}
