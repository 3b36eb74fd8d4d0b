/*
 * Builds and runs the bottle cap shop screen. On Awake it creates a spinning glow, an ice particle
 * camera and manager, one item per projectile entry laid out in two columns, and the info panel,
 * then starts listening for touches. A released touch that raycasts onto an item highlights it:
 * the other items slide off to the sides, the panel is filled and shown, and the glow fades in if
 * the item is owned. Panel button presses become GetItemEventHandler or EquipItemEventHandler
 * calls carrying the highlighted item's type. Callers report results back through
 * SetItemToPurchased and SetItemAsEquipped.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Managers;

public class BottleCapShopMenuScript : MonoBehaviour
{
    /// <summary>
    /// Listeners receive the type of the item currently shown in the info panel.
    /// </summary>
    public delegate void ItemActionEventHandler(ShopDefs.eShopItemType type);
    public ItemActionEventHandler GetItemEventHandler;
    public ItemActionEventHandler EquipItemEventHandler;


    /// <summary>
    /// The top-left grid slot. Even layout ids sit at this x, odd ids sit 128 to the right, and
    /// each row is 105 lower.
    /// </summary>
    protected Vector3 _shopItem1Position = new Vector3(-64, 110, -100);
    protected int _itemDistWidth = 128;
    protected int _itemDistHeight = 105;

    protected static float _animOnTime = 0.3f;
    protected static float _animOffTime = 0.25f;

    protected Vector3 _spinningGlowPos = new Vector3(0,80, 0);
    protected Vector3 _spinningGlowScale = new Vector3(0.85f, 0.85f, 1);


    protected static float _spinningGlowFadeInDelay = 0.15f;
    protected static float _spinningGlowFadeInTime = 0.4f;
    protected static float _spinningGlowFadeOutTime = 0.15f;

    /// <summary>
    /// Time after a slide starts before touches are taken again; the item moves themselves take
    /// 0.35 seconds.
    /// </summary>
    protected static float _allItemsAnimationDuration = 0.4f;

    private GameObject _itemInfoPanelObj;
    private GameObject _spinningGlowObj;
    /// <summary>
    /// Holds BottleCapShopMenuItemScript entries in layout order, so each index equals that item's
    /// ItemLayoutId.
    /// </summary>
    private IList _itemsList;
    private GameObject _iceParticleMgrObj;
    private GameObject _iceParticleCameraObj;

    private BottleCapShopInfoPanelScript _itemInfoPanelScript;
    private SpinningGlowScript _spinningGlowScript;

    protected bool _areTouchEventsActive = false;

    /// <summary>
    /// Kept in step with _highlightedItem and isItemHighlighted: these are -1, null and false when
    /// nothing is highlighted.
    /// </summary>
    protected int _highlightedItemLayoutId = 0;
    protected BottleCapShopMenuItemScript _highlightedItem = null;
    [HideInInspector]
    public bool isItemHighlighted = false;
    /// <summary>
    /// Set while other items slide off or back, and cleared by a coroutine; both touch handlers
    /// ignore input while it is true.
    /// </summary>
    protected bool _isAllItemsAnimatingOffOrOn = false;
    
    private void Awake()
    {
        _highlightedItem = null;
        _highlightedItemLayoutId = -1;
        isItemHighlighted = false;

        InitPositions();

        // The particle manager must exist before the items are created so each item is given it;
        // the info panel must exist before any touch can highlight an item.
        CreateSpinningGlow();
        CreateIceParticleManager();
        CreateShopItems();
        CreateItemInfoPanel();

        ActivateTouchEvents(true);
    }


    private void InitPositions()
    {

    }

    /// <summary>
    /// The touch handlers are removed first. The particle camera was instantiated with no parent,
    /// so it is destroyed explicitly.
    /// </summary>
    private void OnDestroy()
    {
        // Remove event handlers
        ActivateTouchEvents(false);

        // Unhooking the panel delegates stops them from pointing at this destroyed menu.
        _itemInfoPanelScript.GetItBtnEventHandler -= GetItButtonPressed;
        _itemInfoPanelScript.EquipBtnEventHandler -= EquipButtonPressed;

        // Destroy the particle camera
        Destroy(_iceParticleCameraObj);
    }

    private void OnEnable()
    {
        // Unity stops coroutines when the object is disabled, so the flag is cleared here in case
        // AllItemsFinishedAnimatingOffOrOn never finished.
        _isAllItemsAnimatingOffOrOn = false;
    }

    public void SetMenuPaused(bool pause)
    {
        SetAllItemsPaused(pause);
        // Pausing also turns off menu touches and the panel buttons' colliders; SetAllItemsPaused
        // switches the highlighted item's drag touches.
        ActivateTouchEvents(!pause);
        
        _itemInfoPanelScript.ActivateButtons(!pause);
    }

    public void SetAllItemsPaused(bool pause)
    {
        for (int i = 0; i < _itemsList.Count; i++)
        {
            BottleCapShopMenuItemScript item = GetItemForLayoutID(i);
            item.SetAutoRotationPaused(pause);

            // Only the highlighted item has touch events to switch; the others keep theirs off.
            if (item == _highlightedItem)
            {
                item.ActivateTouchEvents(!pause);
            }
        }
    }

    private void CreateItemInfoPanel()
    {
        _itemInfoPanelObj = NGUICustomTools.LoadResourceToAnchor(ResourceDefs.BOTTLE_CAP_SHOP_MENU_UI + "BottleCapShopInfoPanelPrefab", this.gameObject, new Vector3(0, 0, 0));
        _itemInfoPanelScript = _itemInfoPanelObj.GetComponent<BottleCapShopInfoPanelScript>();

        _itemInfoPanelScript.GetItBtnEventHandler += GetItButtonPressed;
        _itemInfoPanelScript.EquipBtnEventHandler += EquipButtonPressed;

        _itemInfoPanelScript.SetPositionOff();
    }

    private void CreateSpinningGlow()
    {
        _spinningGlowObj = NGUICustomTools.LoadResourceToAnchor(ResourceDefs.SHARED_COMPONENTS_UI + "SpinningGlowPrefab", gameObject, _spinningGlowPos);
        _spinningGlowObj.transform.localScale = _spinningGlowScale;

        _spinningGlowScript = _spinningGlowObj.GetComponent<SpinningGlowScript>();
        // The glow starts invisible and is faded in only for owned items.
        _spinningGlowScript.SetAlpha(0);
    }

    private void CreateIceParticleManager()
    {
        // Instantiated without a parent, which is why OnDestroy destroys it explicitly.
        _iceParticleCameraObj = Instantiate(Resources.Load(ResourceDefs.MENU_PARTICLES_UI + "OrthographicParticleCameraPrefab")) as GameObject;

        _iceParticleMgrObj = NGUICustomTools.LoadResourceToAnchor(ResourceDefs.MENU_PARTICLES_UI + "MenuIceExplodeParticleManagerPrefab", gameObject, new Vector3(0, 0, 0));
        // The manager renders its bursts through this separate camera.
        _iceParticleMgrObj.GetComponent<MenuIceExplodeParticleManagerScript>().ParticleCamera = _iceParticleCameraObj.GetComponent<Camera>();
    }

    private void CreateShopItems()
    {
        _itemsList = new List<BottleCapShopMenuItemScript>();

        // Only projectiles for now
        ShopItemData[] allShopItemDatas = ShopDefs.GetAllItemDatasForCategory(ShopDefs.eShopCategoryType.SHOP_CATEGORY_PROJECTILE, false);

        // Example: i = 3 is odd, so x = -64 + 128 = 64, and floor(3 / 2) = 1 row down gives y =
        // 110 - 105 = 5.
        for (int i = 0; i < allShopItemDatas.Length; i++)
        {
            // Order items left to right in two columns
            float newPosX = _shopItem1Position.x + ((i / 2.0f == Mathf.Floor(i / 2.0f) ? 0 : _itemDistWidth));
            // i / 2 is already integer division here, so Floor only converts the result to float.
            float newPosY = _shopItem1Position.y - (Mathf.Floor(i / 2) * _itemDistHeight);

            Vector3 position = new Vector3(newPosX, newPosY, _shopItem1Position.z);

            GameObject shopItemObj = NGUICustomTools.LoadResourceToAnchor(ResourceDefs.BOTTLE_CAP_SHOP_MENU_UI + "BottleCapShopMenuItemPrefab", 
                this.gameObject, position);
            shopItemObj.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);

            BottleCapShopMenuItemScript itemScript = shopItemObj.GetComponent<BottleCapShopMenuItemScript>();
            itemScript.SetItemType(allShopItemDatas[i]);
            // The layout id must match the list index, because AnimateAllItemsOffOrOnExcept
            // derives each item's column from it.
            itemScript.ItemLayoutId = i;

            if (_iceParticleMgrObj != null)
            {
                itemScript.MenuIceExplodeParticleManager = _iceParticleMgrObj;
            }

            _itemsList.Add(itemScript);
        }
    }

    public void SetItemToPurchased(ShopDefs.eShopItemType type)
    {
        for (int i = 0; i < _itemsList.Count; i++)
        {
            BottleCapShopMenuItemScript item = GetItemForLayoutID(i);
            if (item.ItemData.ShopItemType == type)
            {
                // Only the first item with the type is updated. The panel then swaps Get It for
                // Equip or for no button, and the glow fades in as it does for any owned item.
                item.PurchaseItem(true);
                _itemInfoPanelScript.SetCorrectButtonsActive(type);
                _spinningGlowScript.FadeIn(_spinningGlowFadeInDelay, _spinningGlowFadeInTime);
                break;
            }
        }
    }

    public void SetItemAsEquipped(ShopDefs.eShopItemType type)
    {
        // Deactivate all items
        for (int i = 0; i < _itemsList.Count; i++)
        {
            BottleCapShopMenuItemScript item = GetItemForLayoutID(i);
            // Every item is cleared and only items of the given type are re-ticked, so no tick
            // remains when the type is not in the list.
            item.DeactivateItem();

            if (item.ItemData.ShopItemType == type)
            {
                item.ActivateItem();
            }
        }

        // Equipping also returns the highlighted item to the grid and hides the panel.
        UnhighlightCurrentItem();
    }

    public void UnhighlightCurrentItem()
    {
        if (_highlightedItem != null && _highlightedItemLayoutId != -1)
        {
            UnhighlightItem(_highlightedItemLayoutId);
        }
        
        // The glow fades out even when nothing was highlighted.
        _spinningGlowScript.FadeOut(0, _spinningGlowFadeOutTime);
    }

    protected void HighlightItem(int itemLayoutId)
    {
        // The other items slide off first; the chosen item is moved to the centre by its own
        // HighlightItem.
        AnimateAllItemsOffOrOnExcept(itemLayoutId, false);

        // Indexed directly, so itemLayoutId must be a valid list index.
        BottleCapShopMenuItemScript item = _itemsList[itemLayoutId] as BottleCapShopMenuItemScript;

        item.HighlightItem();

        _itemInfoPanelScript.SetPanelStats(item.ItemData);
        _itemInfoPanelScript.SetCorrectButtonsActive(item.ItemData.ShopItemType);
        _itemInfoPanelScript.AnimateOn();

        isItemHighlighted = true;
        _highlightedItem = item;
        // Together these fields make both touch handlers ignore input until UnhighlightItem clears
        // them.
        _highlightedItemLayoutId = itemLayoutId;

        if (ShopDefs.IsItemPurchased(item.ItemData.ShopItemType)) 
        { 
            _spinningGlowScript.FadeIn(_spinningGlowFadeInDelay, _spinningGlowFadeInTime);
        }
    }

    protected void UnhighlightItem(int itemLayoutId)
    {
        // The other items slide back into their columns, keeping their current y and z.
        AnimateAllItemsOffOrOnExcept(itemLayoutId, true);

        BottleCapShopMenuItemScript item = _itemsList[itemLayoutId] as BottleCapShopMenuItemScript;

        item.UnhighlightItem();

        _itemInfoPanelScript.AnimateOff();

        isItemHighlighted = false;
        _highlightedItem = null;
        _highlightedItemLayoutId = -1;
    }

    /// <summary>
    /// Returns null for any id outside 0 to Count - 1 instead of throwing.
    /// </summary>
    protected BottleCapShopMenuItemScript GetItemForLayoutID(int itemLayoutId)
    {
        if (itemLayoutId >= _itemsList.Count || itemLayoutId < 0)
        {
            return null;
        }

        BottleCapShopMenuItemScript item = _itemsList[itemLayoutId] as BottleCapShopMenuItemScript;
        return item;
    }

    protected void AnimateAllItemsOffOrOnExcept(int itemToStayID, bool isAnimatingOn)
    {
        for (int i = 0; i < _itemsList.Count; i++)
        {
            if (itemToStayID != i)
            {
                BottleCapShopMenuItemScript item = GetItemForLayoutID(i);

                float newPosX;
                bool deactivateOnComplete = false;

                if(isAnimatingOn == false)
                {
                    // Even ids go to x -340 and odd ids to x +340, so the left column exits left
                    // and the right column exits right; each item deactivates on arrival.
                    newPosX = 340 * ((item.ItemLayoutId / 2.0f == Mathf.Floor(item.ItemLayoutId / 2.0f) ? -1 : 1));
                    deactivateOnComplete = true;
                }
                else
                {
                    // Same column formula as in CreateShopItems, so the items return to their
                    // original x.
                    newPosX = _shopItem1Position.x + ((item.ItemLayoutId / 2.0f == Mathf.Floor(item.ItemLayoutId / 2.0f) ? 0 : _itemDistWidth));
                }

                Vector3 position = new Vector3(newPosX, item.transform.localPosition.y, item.transform.localPosition.z);

                // Passing true also rewinds each item's spin to its start angle.
                item.AnimatePositionTo(position, true, deactivateOnComplete);
            }
        }

        _isAllItemsAnimatingOffOrOn = true;
        // Touches stay blocked until 0.4 seconds after this point.
        StartCoroutine(AllItemsFinishedAnimatingOffOrOn());
    }

    protected IEnumerator AllItemsFinishedAnimatingOffOrOn()
    {
        yield return new WaitForSeconds(_allItemsAnimationDuration);
        _isAllItemsAnimatingOffOrOn = false;
    }

    public void ActivateTouchEvents(bool activate)
    {
        if (activate == true && _areTouchEventsActive == false)
        {
            ApplicationManager.InputManager.OnTouchBegan += TouchBeganHandler;
            ApplicationManager.InputManager.OnTouchEnded += TouchEndedHandler;

            _areTouchEventsActive = true;
        }
        else if (activate == false && _areTouchEventsActive == true)
        {
            ApplicationManager.InputManager.OnTouchBegan -= TouchBeganHandler;
            ApplicationManager.InputManager.OnTouchEnded -= TouchEndedHandler;

            _areTouchEventsActive = false;
        }
    }

    /// <summary>
    /// Touch began only plays the click sound; selection waits for the touch to end over an item.
    /// </summary>
    protected void TouchBeganHandler(TouchEventArgs eventArgs)
    {
        // Don't do anything if this game object is not active
        if (this.gameObject.activeSelf == false) { return; }

        // Don't do anything if an item is currently highlighted from this menu
        if (isItemHighlighted || _isAllItemsAnimatingOffOrOn) { return; }

        Vector2 touchPosition = eventArgs.touchPosition;
        Transform hittedObj = null;

        RaycastHit hit;
        Camera NGUICamera = GameObject.FindGameObjectWithTag("NGUICamera").camera;
        // The touch becomes a ray from the NGUI camera. Only a hit on an item's own root transform
        // matches; a collider on a child would return the child's transform.
        Ray ray = NGUICamera.ScreenPointToRay(new Vector3(touchPosition.x, touchPosition.y, 0));

        if (Physics.Raycast(ray, out hit))
        {
            hittedObj = hit.transform;
        }

        for (int i = 0; i < _itemsList.Count; i++)
        {
            BottleCapShopMenuItemScript item = _itemsList[i] as BottleCapShopMenuItemScript;

            // No break is needed, since at most one item transform can equal the hit.
            if (item.transform == hittedObj)
            {
                // Play click sound
                AudioClip selectAudioClip = Resources.Load(AudioDefs.SFX_BUTTON) as AudioClip;
                AudioManager.PlaySFX(selectAudioClip, false, AudioDefs.SFX_V_BUTTON);
            }
        }
    }

    protected void TouchEndedHandler(TouchEventArgs eventArgs)
    {
        // Don't do anything if this game object is not active
        if (this.gameObject.activeSelf == false) { return; }

        // Don't do anything if an item is currently highlighted from this menu
        if (isItemHighlighted || _isAllItemsAnimatingOffOrOn) { return; }

        Vector2 touchPosition = eventArgs.touchPosition;
        Transform hittedObj = null;

        RaycastHit hit;
        Camera NGUICamera = GameObject.FindGameObjectWithTag("NGUICamera").camera;
        Ray ray = NGUICamera.ScreenPointToRay(new Vector3(touchPosition.x, touchPosition.y, 0));

        if (Physics.Raycast(ray, out hit))
        {
            hittedObj = hit.transform;
        }

        for (int i = 0; i < _itemsList.Count; i++)
        {
            BottleCapShopMenuItemScript item = _itemsList[i] as BottleCapShopMenuItemScript;
            
            if (item.transform == hittedObj)
            {
                // Highlighting sets isItemHighlighted, so further touches are ignored until the
                // item is unhighlighted.
                HighlightItem(i);
            }
        }
    }

    protected void GetItButtonPressed()
    {
        // Forwarded only while an item is highlighted, and always with that item's type.
        if (GetItemEventHandler != null && _highlightedItem != null)
        {
            GetItemEventHandler(_highlightedItem.ItemData.ShopItemType);
        }
    }

    protected void EquipButtonPressed()
    {
        if (EquipItemEventHandler != null && _highlightedItem != null)
        {
            EquipItemEventHandler(_highlightedItem.ItemData.ShopItemType);
        }
    }
}
