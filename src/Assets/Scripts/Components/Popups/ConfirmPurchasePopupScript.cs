/*
 * Confirms the purchase of a shop item. It adds Buy and Cancel buttons to the popup box that the
 * base class builds. SetPopupData stores the item type and currency and shows that item's price in
 * the chosen currency. Each button press passes the stored item type to the matching handler, if
 * one is assigned.
 */
using UnityEngine;

public class ConfirmPurchasePopupScript : PopupBaseScript
{
    /// <summary>
    /// Both buttons use this signature, so a handler receives the item type that SetPopupData
    /// recorded.
    /// </summary>
    public delegate void ConfirmPurchasePopupButtonPressedEventHandler(ShopDefs.eShopItemType type);
    public ConfirmPurchasePopupButtonPressedEventHandler BuyBtnPressedEventHandler;
    public ConfirmPurchasePopupButtonPressedEventHandler CancelBtnPressedEventHandler;

    private GameObject _buyBtnObj;
    private GameObject _cancelBtnObj;
    protected ShopDefs.eShopItemType _shopItemType;
    public PlayerDefs.eCurrencyType PurchaseCurrencyType;
    /// <summary>
    /// Cancel sits on the left and Buy on the right, in the box's local space.
    /// </summary>
    protected Vector3 _btn1Pos = new Vector3(-76, -52, -2);
    protected Vector3 _btn2Pos = new Vector3(76, -52, -2);

    protected override void Awake()
    {
        base.Awake();
        // This must follow base.Awake, because the buttons are parented to _popupBoxObj, which the
        // base creates there.
        CreateButtons();
    }

    private void CreateButtons()
    {
        _cancelBtnObj = NGUICustomTools.LoadResourceToAnchor(ResourceDefs.SHARED_BUTTONS_UI + "CancelBtnPrefab", _popupBoxObj, _btn1Pos);
        _buyBtnObj = NGUICustomTools.LoadResourceToAnchor(ResourceDefs.SHARED_BUTTONS_UI + "BuyBtnPrefab", _popupBoxObj, _btn2Pos);

        // The button sends a message naming this method to this object, so renaming BuyBtnPressed
        // or CancelBtnPressed silently breaks the button.
        _buyBtnObj.GetComponent<UIButtonMessage>().target = gameObject;
        _buyBtnObj.GetComponent<UIButtonMessage>().functionName = "BuyBtnPressed";

        _cancelBtnObj.GetComponent<UIButtonMessage>().target = gameObject;
        _cancelBtnObj.GetComponent<UIButtonMessage>().functionName = "CancelBtnPressed";
    }

    public void SetPopupData(ShopDefs.eShopItemType type, PlayerDefs.eCurrencyType currencyType)
    {
        ShopItemData itemData = ShopDefs.GetDataForShopItem(type);

        _shopItemType = type;
        PurchaseCurrencyType = currencyType;

        string priceString = string.Empty;
        // A currency other than COINS or BUCKS leaves the price empty, but SetCoinCost still shows
        // the coin sprite and label.
        switch (currencyType)
        {
            case PlayerDefs.eCurrencyType.COINS:
                priceString = itemData.ItemCoinPrice.ToString() + " ?";
                break;
            case PlayerDefs.eCurrencyType.BUCKS:
                priceString = itemData.ItemBuckPrice.ToString() + " ?";
                break;
        }

        _popupBoxScript.SetTitle(TextDefs.TXT_POP_UP_CONFIRM_UNLOCK_TITLE);
        _popupBoxScript.SetDescription(TextDefs.TXT_POP_UP_CONFIRM_UNLOCK_DESC);
        _popupBoxScript.SetCoinCost(priceString);
    }

    protected void BuyBtnPressed()
    {
        // If no handler is assigned, the press does nothing.
        if (BuyBtnPressedEventHandler != null)
        {
            BuyBtnPressedEventHandler(_shopItemType);
        }
    }

    protected void CancelBtnPressed()
    {
        if (CancelBtnPressedEventHandler != null)
        {
            CancelBtnPressedEventHandler(_shopItemType);
        }
    }
}
