/*
 * Shows a title-only popup saying the purchase failed. It clears the description and centres the
 * title in the box.
 */
using UnityEngine;

public class PurchaseFailedPopupScript : PopupBaseScript
{
    public float popupDuration = 2.5f;
    protected Vector3 _titlePos = new Vector3(0, 0, -3);

    protected override void Awake()
    {
        base.Awake();
        SetStrings();
    }

    protected void SetStrings()
    {
        _popupBoxScript.SetTitle(TextDefs.TXT_POP_UP_PURCHASE_FAILED_TITLE);
        // The description is cleared and the title is moved to (0, 0, -3), so only the title shows
        // in the middle.
        _popupBoxScript.SetDescription(string.Empty);
        _popupBoxScript.SetTitlePos(_titlePos);
    }
}
