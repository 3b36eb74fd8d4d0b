/*
 * Tells the player they received free coins. It shows a coin bar and an OK button on the shared
 * popup box. The coin bar is created hidden and is shown only while the popup animates on.
 * SetCoinBarValue puts the reward amount into both the bar and the description.
 */
using UnityEngine;

public class FreeCoinSuccessPopupScript : PopupBaseScript
{
    public delegate void PopupButtonPressedEventHandler();
    public PopupButtonPressedEventHandler OkBtnPressedEventHandler;

    protected GameObject _coinBarObj;
    private GameObject _okBtnObj;
    protected CurrencyBarScript _coinBarScript;
    protected Vector3 _coinBarPosition = new Vector3(0, -16, -10);
    protected Vector3 _okButtonPosition = new Vector3(0, -65, -6);

    protected override void Awake()
    {
        base.Awake();

        CreateCoinBar();
        CreateButtons();
        // This sets the unformatted description; SetCoinBarValue later replaces it with the
        // formatted one.
        SetStrings();
    }

    protected void SetStrings()
    {
        _popupBoxScript.SetTitle(TextDefs.TXT_POP_UP_FREE_COIN_SUCCESS_TITLE);
        _popupBoxScript.SetDescription(TextDefs.TXT_POP_UP_FREE_COIN_SUCCESS_DESC);
    }
    
    protected void CreateCoinBar()
    {
        _coinBarObj = NGUICustomTools.LoadResourceToAnchor(ResourceDefs.SHARED_COMPONENTS_UI + "CoinBarPrefab", _popupBoxObj, _coinBarPosition);
        _coinBarScript = _coinBarObj.GetComponent<CurrencyBarScript>();
        // The bar starts hidden so it does not show before AnimateOn.
        _coinBarObj.SetActive(false);
    }

    protected void CreateButtons()
    {
        _okBtnObj = NGUICustomTools.LoadResourceToAnchor(ResourceDefs.SHARED_BUTTONS_UI + "OkBtnPrefab", _popupBoxObj, _okButtonPosition);
        _okBtnObj.GetComponent<UIButtonMessage>().target = gameObject;
        _okBtnObj.GetComponent<UIButtonMessage>().functionName = "OkBtnPressed";
    }

    public override void AnimateOn()
    {
        // The bar is shown before the base animation starts and hidden before the base fades out,
        // so it appears and disappears with the box.
        _coinBarObj.SetActive(true);
        base.AnimateOn();
    }

    public override void AnimateOff()
    {
        _coinBarObj.SetActive(false);
        base.AnimateOff();
    }

    public void SetCoinBarValue(int coinsReward)
    {
        // The description text is used as a composite format string, so the reward fills any {0}
        // placeholder in it.
        string descString = string.Format(TextDefs.TXT_POP_UP_FREE_COIN_SUCCESS_DESC, coinsReward);
        _coinBarScript.SetCurrencyAmount(coinsReward);
        _popupBoxScript.SetDescription(descString);
    }

    protected void OkBtnPressed()
    {
        if (OkBtnPressedEventHandler != null)
        {
            OkBtnPressedEventHandler();
        }
    }
}
