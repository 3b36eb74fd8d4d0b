/*
 * Tells the player they lack coins and offers OK and Get More buttons. Awake builds the buttons on
 * the base class's popup box and sets the texts. Each press first logs an analytics event and then
 * calls its handler, if one is assigned.
 */
using UnityEngine;

public class NotEnoughCoinsPopupScript : PopupBaseScript
{
    public delegate void PopupButtonPressedEventHandler();
    public PopupButtonPressedEventHandler OkBtnPressedEventHandler;
    public PopupButtonPressedEventHandler GetMoreBtnPressedEventHandler;

    private GameObject _okBtnObj;
    private GameObject _getMoreBtnObj;
    protected Vector3 _okbtnPos = new Vector3(-76, -52, -2);
    /// <summary>
    /// OK sits on the left at -76 and Get More sits right of centre at 54.
    /// </summary>
    protected Vector3 _getMorebtnPos = new Vector3(54, -52, -2);

    protected override void Awake()
    {
        base.Awake();
        // Buttons are created after base.Awake, because _popupBoxObj does not exist before then.
        CreateButtons();
        SetStrings();
    }

    private void CreateButtons()
    {
        _okBtnObj = NGUICustomTools.LoadResourceToAnchor(ResourceDefs.SHARED_BUTTONS_UI + "OkBtnPrefab", _popupBoxObj, _okbtnPos);
        _getMoreBtnObj = NGUICustomTools.LoadResourceToAnchor(ResourceDefs.SHARED_BUTTONS_UI + "GetMoreBtnPrefab", _popupBoxObj, _getMorebtnPos);

        // Each functionName must match a method below exactly, because the button calls it by
        // name.
        _okBtnObj.GetComponent<UIButtonMessage>().target = gameObject;
        _okBtnObj.GetComponent<UIButtonMessage>().functionName = "OkBtnPressed";

        _getMoreBtnObj.GetComponent<UIButtonMessage>().target = gameObject;
        _getMoreBtnObj.GetComponent<UIButtonMessage>().functionName = "GetMoreBtnPressed";
    }

    protected void SetStrings()
    {
        _popupBoxScript.SetTitle(TextDefs.TXT_POP_UP_NOT_ENOUGH_COINS_TITLE);
        _popupBoxScript.SetDescription(TextDefs.TXT_POP_UP_NOT_ENOUGH_COINS_DESC);
    }

    protected void OkBtnPressed()
    {
        // The event is logged even when no handler is assigned.
        ELLERAFlurry.LogEvent(AppDefs.ANALYTICS_EVENT_NOT_ENOUGH_COIN_CANCEL_BTN_PRESSED);

        if (OkBtnPressedEventHandler != null)
        {
            OkBtnPressedEventHandler();
        }
    }

    protected void GetMoreBtnPressed()
    {
        // The event is logged before the handler runs, so a handler that closes the popup does not
        // stop the logging.
        ELLERAFlurry.LogEvent(AppDefs.ANALYTICS_EVENT_NOT_ENOUGH_COIN_GET_MORE_BTN_PRESSED);

        if (GetMoreBtnPressedEventHandler != null)
        {
            GetMoreBtnPressedEventHandler();
        }
    }
}
