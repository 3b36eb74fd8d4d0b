/*
 * Tells the player there are no offers and shows a single OK button. It moves the description up
 * in the box and calls the OK handler, if one is assigned.
 */
using UnityEngine;

public class NoOffersAvailablePopupScript : PopupBaseScript
{
    public delegate void PopupButtonPressedEventHandler();
    public PopupButtonPressedEventHandler OkBtnPressedEventHandler;

    private GameObject _okBtnObj;
    protected Vector3 _descPosition = new Vector3(0, 36, -1);
    protected Vector3 _okButtonPosition = new Vector3(0, -55, -6);

    protected override void Awake()
    {
        base.Awake();

        // The button is created after base.Awake, because it is parented to the popup box that the
        // base builds.
        CreateButtons();
        SetStrings();
    }

    protected void SetStrings()
    {
        _popupBoxScript.SetTitle(TextDefs.TXT_POP_UP_NO_MORE_OFFERS_TITLE);
        _popupBoxScript.SetDescription(TextDefs.TXT_POP_UP_NO_MORE_OFFERS_DESC);
        // SetDescPos also moves the shadow label, keeping its fixed offset from the description.
        _popupBoxScript.SetDescPos(_descPosition);
    }

    protected void CreateButtons()
    {
        _okBtnObj = NGUICustomTools.LoadResourceToAnchor(ResourceDefs.SHARED_BUTTONS_UI + "OkBtnPrefab", _popupBoxObj, _okButtonPosition);
        _okBtnObj.GetComponent<UIButtonMessage>().target = gameObject;
        // The name must match OkBtnPressed exactly, because the button calls it by name.
        _okBtnObj.GetComponent<UIButtonMessage>().functionName = "OkBtnPressed";
    }

    protected void OkBtnPressed()
    {
        if (OkBtnPressedEventHandler != null)
        {
            OkBtnPressedEventHandler();
        }
    }
}
