/*
 * Holds the popup's title, description, shadow and coin-cost children and the box's show and hide
 * animation. Awake finds the children by exact name and hides the coin parts until a cost is set.
 * The setters change label text and positions. The popup base calls AnimateOn and AnimateOff and
 * reads animTime so that its background fade keeps pace with the box.
 */
using UnityEngine;

public class PopupBoxScript : MonoBehaviour
{
    private GameObject _titleLabelObj;
    private GameObject _descLabelObj;
    private GameObject _descShadowLabelObj;
    private GameObject _coinSprObj;
    private GameObject _coinLabelObj;
    /// <summary>
    /// Duration in seconds of the grow animation; PopupBaseScript also uses it for the background
    /// fade.
    /// </summary>
    public float animTime = 0.25f;

    private void Awake()
    {
        // Each child must exist under these exact names, because the lookups are not checked for
        // null.
        _titleLabelObj = gameObject.transform.Find("TitleLabel").gameObject;
        _descLabelObj = gameObject.transform.Find("DescLabel").gameObject;
        _descShadowLabelObj = gameObject.transform.Find("DescShadowLabel").gameObject;
        _coinSprObj = gameObject.transform.Find("CoinSpr").gameObject;
        _coinLabelObj = gameObject.transform.Find("CoinLabel").gameObject;
        // The coin sprite and label stay hidden until SetCoinCost runs, so popups with no price do
        // not show them.
        _coinSprObj.SetActive(false);
        _coinLabelObj.SetActive(false);
    }

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    public void SetTitle(string val)
    {
        _titleLabelObj.GetComponent<UILabel>().text = val;
    }

    public void SetTitlePos(Vector3 position)
    {
        _titleLabelObj.transform.localPosition = position;
    }

    public void SetDescription(string val)
    {
        // The description and its shadow always get the same text.
        _descLabelObj.GetComponent<UILabel>().text = val;
        _descShadowLabelObj.GetComponent<UILabel>().text = val;
    }

    public void SetDescPos(Vector3 position)
    {
        _descLabelObj.transform.localPosition = position;
        // The shadow follows the description, 2 units right and 2 units down.
        _descShadowLabelObj.transform.localPosition = position + new Vector3(2, -2, 0);
    }

    public void SetCoinCost(string val)
    {
        _coinLabelObj.GetComponent<UILabel>().text = val;
        // Setting a cost reveals the coin parts, even when the text is empty.
        _coinSprObj.SetActive(true);
        _coinLabelObj.SetActive(true);
    }

    public void AnimateOn()
    {
        // Any unfinished scale tween is stopped first, so repeated calls restart cleanly from a
        // small size.
        iTween.Stop(gameObject);
        gameObject.transform.localScale = new Vector3(0.01f, 0.01f, 0.01f);

        // The spring ease can overshoot the full size before it settles at 1.
        iTween.ScaleTo(gameObject,
            iTween.Hash(
                "islocal", true,
                "scale", new Vector3(1, 1, 1),
                "time", animTime,
                "easetype", "spring"
            ));
    }

    /// <summary>
    /// There is no shrink tween. The box snaps to nearly zero at once, while the parent's
    /// background fade sets how long the popup takes to close.
    /// </summary>
    public void AnimateOff()
    {
        iTween.Stop(gameObject);

        gameObject.transform.localScale = new Vector3(0.01f, 0.01f, 0.01f);
    }
}
