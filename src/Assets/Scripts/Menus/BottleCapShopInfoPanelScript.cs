/*
 * Drives the information panel shown under a highlighted shop item. It fills the name,
 * description, price and flick speed labels from ShopItemData, and it chooses which of two
 * overlapping buttons to show. It slides itself between an on-screen and an off-screen local
 * position with iTween. Button clicks arrive as NGUI UIButtonMessage calls and are passed on
 * through two public delegates. The label and button methods rely on the child objects that Awake
 * looks up.
 */
using UnityEngine;
using Managers;

public class BottleCapShopInfoPanelScript : MonoBehaviour
{
    protected Vector3 _onScreenPosition = new Vector3(0, 0, 0);
    /// <summary>
    /// The off-screen point is 300 units below the on-screen origin; AnimateOn and AnimateOff
    /// travel between these two points in 0.35 seconds.
    /// </summary>
    protected Vector3 _offScreenPosition = new Vector3(0, -300, 0);
    /// <summary>
    /// Both buttons are placed at this same point, so SetCorrectButtonsActive keeps at most one of
    /// them visible.
    /// </summary>
    protected Vector3 _itemInfoBtnPosition = new Vector3(0, -128, 0);

    public delegate void ButtonPressedEventHandler();
    /// <summary>
    /// Invoked from GetItButtonPressed when the Get It button is clicked; while it is null the
    /// press is dropped.
    /// </summary>
    public ButtonPressedEventHandler GetItBtnEventHandler;
    public ButtonPressedEventHandler EquipBtnEventHandler;

    private GameObject _getItBtnObj = null;
    private GameObject _equipBtnObj = null;
    private GameObject _nameLabelObj = null;
    private GameObject _descLabelObj = null;
    private GameObject _descShadowLabelObj = null;
    private GameObject _getItBtnLabelObj = null;
    private GameObject _speedLabelObj = null;

    private void Awake()
    {
        CreateButtons();
        InitialiseLabelObjects();
    }

    private void Start()
    {

    }

    private void CreateButtons()
    {
        _getItBtnObj = NGUICustomTools.LoadResourceToAnchor(ResourceDefs.SHARED_BUTTONS_UI + "GetItBtnPrefab", this.gameObject, _itemInfoBtnPosition);
        _equipBtnObj = NGUICustomTools.LoadResourceToAnchor(ResourceDefs.SHARED_BUTTONS_UI + "EquipBtnPrefab", this.gameObject, _itemInfoBtnPosition);

        _getItBtnObj.GetComponent<UIButtonMessage>().target = this.gameObject;
        // UIButtonMessage calls the method with this name on the target by message, so renaming
        // GetItButtonPressed or EquipButtonPressed breaks the link without a compile error.
        _getItBtnObj.GetComponent<UIButtonMessage>().functionName = "GetItButtonPressed";

        _equipBtnObj.GetComponent<UIButtonMessage>().target = this.gameObject;
        _equipBtnObj.GetComponent<UIButtonMessage>().functionName = "EquipButtonPressed";

        // The price is written into the Get It button's own Label child, not into a panel label.
        _getItBtnLabelObj = _getItBtnObj.transform.Find("Label").gameObject;
    }

    private void InitialiseLabelObjects()
    {
        // These children must exist under these exact names; Find returns null otherwise, and the
        // .gameObject access then throws.
        _nameLabelObj = this.gameObject.transform.Find("NameLabel").gameObject;
        _descLabelObj = this.gameObject.transform.Find("DescLabel").gameObject;
        _descShadowLabelObj = this.gameObject.transform.Find("DescShadowLabel").gameObject;
        _speedLabelObj = this.gameObject.transform.Find("SpeedLabel").gameObject;
        if (!AppDefs.kProjectileSpeedsEnabled)
        {
            // The speed label is only hidden; SetPanelStats still writes its text.
            _speedLabelObj.SetActive(false);
        }
    }

    public void SetPositionOn()
    {
        // Stopping first keeps a running slide from moving the panel away again after the snap.
        iTween.Stop(this.gameObject);
        this.transform.localPosition = _onScreenPosition;
    }

    public void SetPositionOff()
    {
        iTween.Stop(this.gameObject);
        this.transform.localPosition = _offScreenPosition;
    }

    public void AnimateOn()
    {
        // Snapping off-screen first makes the slide always start from y -300, whatever position a
        // half-finished tween left behind.
        SetPositionOff();
        iTween.MoveTo(this.gameObject, iTween.Hash(
                        "islocal", true,
                        "x", _onScreenPosition.x,
                        "y", _onScreenPosition.y,
                        "z", _onScreenPosition.z,
                        "time", 0.35f,
                        "easetype", "easeOutSine"));
    }

    public void AnimateOff()
    {
        // Snaps on-screen first for the same reason, so the slide always runs the full 300 units
        // down.
        SetPositionOn();
        iTween.MoveTo(this.gameObject, iTween.Hash(
                        "islocal", true,
                        "x", _offScreenPosition.x,
                        "y", _offScreenPosition.y,
                        "z", _offScreenPosition.z,
                        "time", 0.35f,
                        "easetype", "easeOutSine"));
    }

    public void SetPanelStats(ShopDefs.eShopItemType type)
    {
        ShopItemData data = ShopDefs.GetDataForShopItem(type);
        // Looks up the data for the type and reuses the ShopItemData overload.
        SetPanelStats(data);
    }

    public void SetPanelStats(ShopItemData data)
    {
        _nameLabelObj.GetComponent<UILabel>().text = data.ItemName;
        _descLabelObj.GetComponent<UILabel>().text = data.ItemDescription;
        // The shadow label gets the same description text as the main label.
        _descShadowLabelObj.GetComponent<UILabel>().text = data.ItemDescription;
        _getItBtnLabelObj.GetComponent<UILabel>().text = data.ItemCoinPrice.ToString();
        // Speed comes from ProjectileDefs for the item's type; for example, a value of 40 shows as
        // "Flick Speed: 40Mph".
        _speedLabelObj.GetComponent<UILabel>().text = string.Format("Flick Speed: {0}Mph",
            ProjectileDefs.GetVelocityForProjectile(data.ShopItemType));
    }

    public void SetCorrectButtonsActive(ShopDefs.eShopItemType type)
    {
        // Hiding both buttons first leaves neither visible when no branch below matches.
        _getItBtnObj.SetActive(false);
        _equipBtnObj.SetActive(false);

        // Check if this item has been purchased
        ShopItemData data = ShopDefs.GetDataForShopItem(type);

        // Cases: an item not yet bought shows Get It. A bought projectile that is not the current
        // one shows Equip. A bought projectile that is already current, or a bought non-projectile
        // item, shows no button.
        if(ShopDefs.IsItemPurchased(type) == false)
        {
            _getItBtnObj.SetActive(true);
        }
        else if (data.ShopCategoryType == ShopDefs.eShopCategoryType.SHOP_CATEGORY_PROJECTILE 
            && ProjectileDefs.GetCurrentProjectile() != type)
        {
            _equipBtnObj.SetActive(true);
        }
    }

    public void ActivateButtons(bool active)
    {
        // Only the colliders are toggled, so the buttons stay visible but stop receiving clicks
        // while the menu is paused.
        _getItBtnObj.collider.enabled = active;
        _equipBtnObj.collider.enabled = active;
    }

    protected void GetItButtonPressed()
    {
        if (GetItBtnEventHandler != null)
            GetItBtnEventHandler.Invoke();
    }

    protected void EquipButtonPressed()
    {
        if (EquipBtnEventHandler != null)
            EquipBtnEventHandler.Invoke();
    }
}
