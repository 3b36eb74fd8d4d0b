/*
 * Tells the player they have run out and offers Cancel and Get More buttons. Awake builds the
 * buttons on the base class's popup box. Start then fills in the title and description. Each
 * button calls its handler with no arguments, if one is assigned.
 */
using UnityEngine;

public class NoMoreEnergyPopupScript : PopupBaseScript
{
    public delegate void NoMoreEnergyPopupButtonPressedEventHandler();
    public NoMoreEnergyPopupButtonPressedEventHandler GetMoreBtnPressedEventHandler;
    public NoMoreEnergyPopupButtonPressedEventHandler CancelBtnPressedEventHandler;

    private GameObject _getMoreBtnObj;
    private GameObject _cancelBtnObj;
    protected Vector3 _btn1Pos = new Vector3(-76, -52, -2);
    /// <summary>
    /// Get More sits at x 50, not at the mirrored 76 that other two-button popups use.
    /// </summary>
    protected Vector3 _btn2Pos = new Vector3(50, -52, -2);

    protected override void Awake()
    {
        base.Awake();
        // This must follow base.Awake, which creates the _popupBoxObj the buttons attach to.
        CreateButtons();
    }

	// Use this for initialization
	void Start () 
    {
        // The texts are set in Start, not Awake, so they are applied when the component first
        // becomes enabled rather than when the popup is created.
        SetPopupData();
	}

    private void CreateButtons()
    {
        _cancelBtnObj = NGUICustomTools.LoadResourceToAnchor(ResourceDefs.SHARED_BUTTONS_UI + "CancelBtnPrefab", _popupBoxObj, _btn1Pos);
        _getMoreBtnObj = NGUICustomTools.LoadResourceToAnchor(ResourceDefs.SHARED_BUTTONS_UI + "GetMoreBtnPrefab", _popupBoxObj, _btn2Pos);

        // These function names must match the handler methods below exactly, because the button
        // calls them by name.
        _getMoreBtnObj.GetComponent<UIButtonMessage>().target = gameObject;
        _getMoreBtnObj.GetComponent<UIButtonMessage>().functionName = "GetMoreBtnPressed";

        _cancelBtnObj.GetComponent<UIButtonMessage>().target = gameObject;
        _cancelBtnObj.GetComponent<UIButtonMessage>().functionName = "CancelBtnPressed";
    }

    public void SetPopupData()
    {
        _popupBoxScript.SetTitle(TextDefs.TXT_POP_UP_NO_MORE_LIVES_TITLE);
        _popupBoxScript.SetDescription(TextDefs.TXT_POP_UP_NO_MORE_LIVES_DESC);
    }

    protected void GetMoreBtnPressed()
    {
        // A press with no assigned handler does nothing.
        if (GetMoreBtnPressedEventHandler != null)
        {
            GetMoreBtnPressedEventHandler();
        }
    }

    protected void CancelBtnPressed()
    {
        if (CancelBtnPressedEventHandler != null)
        {
            CancelBtnPressedEventHandler();
        }
    }
}
