/*
 * Base for the modal popups. Awake builds a full-screen translucent background and a popup box as
 * children. AnimateOn fades the background in and grows the box. AnimateOff shrinks the box at
 * once and fades the background out, then deactivates the popup and raises
 * AnimOffFinishedEventHandler. Subclasses must call base.Awake before using _popupBoxObj or
 * _popupBoxScript.
 */
using UnityEngine;

public class PopupBaseScript : MonoBehaviour
{
    public delegate void PopupAnimOffFinishedEventHandler();
    public PopupAnimOffFinishedEventHandler AnimOffFinishedEventHandler;

    protected GameObject _popupBoxObj;
    protected GameObject _transBgObj;
    protected PopupBoxScript _popupBoxScript;
    protected UITexture _transBgTexture;
    /// <summary>
    /// The prefab's own alpha, read once in Awake; it is the target alpha for each fade-in.
    /// </summary>
    protected float _transBgAlpha;
    protected Vector3 _popupBoxPos = new Vector3(0, 0, 0);
    /// <summary>
    /// At z 1 the background sits behind the box, which is at z 0.
    /// </summary>
    protected Vector3 _transBgPos = new Vector3(0, 0, 1);

    protected virtual void Awake()
    {
        // The background is created before the box, and both must exist before any AnimateOn call.
        CreateTransparentBg();
        CreatePopupBox();
    }

    private void CreatePopupBox()
    {
        _popupBoxObj = NGUICustomTools.LoadResourceToAnchor(ResourceDefs.POPUPS_UI + "PopupBoxPrefab", gameObject, _popupBoxPos);
        _popupBoxScript = _popupBoxObj.GetComponent<PopupBoxScript>();
    }

    private void CreateTransparentBg()
    {
        _transBgObj = NGUICustomTools.LoadResourceToAnchor(ResourceDefs.SHARED_COMPONENTS_UI + "TransBgTexturePrefab", gameObject, _transBgPos);

        // The background is scaled to the screen size in pixels so that it covers the view.
        _transBgObj.transform.localScale = new Vector3(Screen.width, Screen.height, 1);

        _transBgTexture = _transBgObj.GetComponent<UITexture>();

        _transBgAlpha = _transBgTexture.alpha;
    }

    /// <summary>
    /// iTween calls this by name on each update, so its name and float parameter must stay as they
    /// are.
    /// </summary>
    protected void SetBgTextureAlpha(float val)
    {
        if (_transBgTexture == null)
        {
            return;
        }

        _transBgTexture.alpha = val;
    }

    protected void AnimateOnTransBgTexture()
    {
        // The background fade uses the box's animTime, so the fade and the box growth finish
        // together.
        iTween.ValueTo(gameObject,
            iTween.Hash(
                "onupdate", "SetBgTextureAlpha",
                "onupdatetarget", gameObject,
                "from", 0,
                "to", _transBgAlpha,
                "time", _popupBoxScript.animTime
            ));
    }

    protected void AnimateOffTransBgTexture()
    {
        iTween.ValueTo(gameObject,
            iTween.Hash(
                "onupdate", "SetBgTextureAlpha",
                "onupdatetarget", gameObject,
                "from", _transBgTexture.alpha,
                "to", 0,
                "time", _popupBoxScript.animTime,
                "oncomplete", "AnimateOffComplete",
                "oncompletetarget", gameObject
            ));
    }

    public virtual void AnimateOn()
    {
        // The popup is activated first, so the tweens run on an active object.
        gameObject.SetActive(true);

        // Stopping tweens here cancels an unfinished fade-out, so its completion callback cannot
        // deactivate the popup that is now opening.
        iTween.Stop(gameObject);
        AnimateOnTransBgTexture();

        _popupBoxScript.AnimateOn();
    }

    public virtual void AnimateOff()
    {
        // The previous tweens are stopped, so a fade-in still running cannot fight the fade-out.
        iTween.Stop(gameObject);
        AnimateOffTransBgTexture();

        _popupBoxScript.AnimateOff();
    }

    protected void AnimateOffComplete()
    {
        // The popup is deactivated before the handler runs, so a handler may call AnimateOn again
        // to reopen it.
        gameObject.SetActive(false);
        if (AnimOffFinishedEventHandler != null)
        {
            AnimOffFinishedEventHandler();
        }
    }
}
