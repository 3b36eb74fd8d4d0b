/*
 * Holds one reward tile's background, icon, title and coin label, found by child name in Awake.
 * Its setters let DailyChallengeRewardsScript fill the tile each time it refreshes.
 */
using UnityEngine;

public class DailyChallengeRewardBoxScript : MonoBehaviour {

    protected UISprite _backgroundScript;
    protected UISprite _itemIconScript;
    
    protected UILabel _titleLabelScript;
    protected UILabel _coinLabelScript;

	
	void Awake() {
        GameObject backgroundObj = transform.Find("BackgroundSprite").gameObject;
        GameObject itemIconObj = transform.Find("ItemIconSprite").gameObject;
        GameObject titleObj = transform.Find("TitleLabel").gameObject;
        GameObject coinObj = transform.Find("CoinLabel").gameObject;
        
        _backgroundScript = backgroundObj.GetComponent<UISprite>();
        _itemIconScript = itemIconObj.GetComponent<UISprite>();
        _titleLabelScript = titleObj.GetComponent<UILabel>();
        _coinLabelScript = coinObj.GetComponent<UILabel>();
	}
    
    public void SetBackgroundSprite(string imageName) {
        _backgroundScript.spriteName = imageName;
    }

    public void SetIconSprite(string imageName) {
        _itemIconScript.spriteName = imageName;
        // The icon is resized to the new sprite's pixel size, so it does not keep the size of the
        // previous sprite.
        _itemIconScript.MakePixelPerfect();
    }
    
    public void SetTitleLabel(string titleLabel) {
        _titleLabelScript.text = titleLabel;
    }
    
    public void SetCoinLabel(string coinLabel) {
        _coinLabelScript.text = coinLabel;
    }
	

}
