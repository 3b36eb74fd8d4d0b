/*
 * Sets a fill sprite and a percentage label, found as the children FillSprite and PercentageLabel,
 * so that both show the same 0-100 progress value.
 */
using UnityEngine;

public class DailyChallengeCompletionBarScript : MonoBehaviour {
    
    protected GameObject _fillSpriteObj;
    protected GameObject _percentageLabelObj;

    protected UISprite _fillSpriteScript;
    protected UILabel _percentageLabelScript;
    

	
	void Awake() {
        _fillSpriteObj = transform.Find("FillSprite").gameObject;
        _percentageLabelObj = transform.Find("PercentageLabel").gameObject;
        _fillSpriteScript = _fillSpriteObj.GetComponent<UISprite>();
        _percentageLabelScript = _percentageLabelObj.GetComponent<UILabel>();
	}    

    //percent takes a 0-100 value
    public void SetBarPercentage(float percent) {
        // NGUI's fillAmount runs from 0 to 1, so the value is divided by 100. For example, 37.6
        // gives a fill of 0.376, and the "0" format rounds the label to "38%".
        _fillSpriteScript.fillAmount = percent / 100.0f;
        _percentageLabelScript.text = percent.ToString("0") + "%";
    }
}
