/*
 * Shows a title-only popup while an in-app purchase connects. It clears the description and moves
 * the title to the middle of the box.
 */
using UnityEngine;

public class IAPWaitingPopupScript : PopupBaseScript
{
    protected Vector3 _titlePos = new Vector3(0, 0, -3);

    protected override void Awake()
    {
        base.Awake();
        SetStrings();
    }

    protected void SetStrings()
    {
        _popupBoxScript.SetTitle(TextDefs.TXT_POP_UP_IAP_CONNECTING_TITLE);
        // The description is cleared so that the popup shows only the title.
        _popupBoxScript.SetDescription(string.Empty);
        _popupBoxScript.SetTitlePos(_titlePos);
    }
}
