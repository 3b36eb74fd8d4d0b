/*
 * Builds one row of the coin shop. Awake caches the icon and title widgets and loads the shared
 * buy-button prefab, routing its press to itemPressed, which raises CoinPressedEvent with the
 * row's item type. The button also gets a UIDragPanelContents linked to the draggable panel on the
 * object named BgBox, so a drag that starts on the button still scrolls the list. Shop data sets
 * the icon, the count label and the buy or free button text, and store product data later replaces
 * the button text with the price.
 */
using UnityEngine;

public class CoinShopMenuItemScript : MonoBehaviour
{
	protected GameObject _buyBtnObj;
	
	protected UISprite _coinIconScript;
	protected UILabel _titleLabel;
	
	
	protected UIImageButton _buyBtnScript;
	protected UILabel _buyBtnLabel;
	
	protected Vector3 _buyBtnPosition = new Vector3( 92f, 1.0f, -1.0f);
	
	public delegate void CoinItemEventHandler( ShopDefs.eShopItemType type );
	public CoinItemEventHandler CoinPressedEvent;
	
	public ShopItemData ItemData;
	
	#region Unity Overrides
	private void Awake() 
	{
		_coinIconScript = transform.Find( "CoinIconSprite" ).GetComponent<UISprite>();
		_titleLabel = transform.Find( "TitleLabel" ).GetComponent<UILabel>();
		CreateBuyBtn();	
	}
	
	#endregion
	
	#region Virtual Class Methods
	
	public void SetMenuItemPaused( bool pause )
	{
		_buyBtnObj.collider.enabled = !pause;
	}
	
	protected void CreateBuyBtn()
	{
		_buyBtnObj = NGUICustomTools.LoadResourceToAnchor( ResourceDefs.SHARED_BUTTONS_UI + "CoinShopMenuItemBtnPrefab", gameObject, _buyBtnPosition );
		_buyBtnScript = _buyBtnObj.GetComponent<UIImageButton>();
		
		_buyBtnLabel = _buyBtnObj.transform.Find( "Label" ).gameObject.GetComponent<UILabel>();
		
		// NOTE: This assumes the prefab has one UIButtonMessage
		_buyBtnScript.GetComponent<UIButtonMessage>().target = this.gameObject;
		_buyBtnScript.GetComponent<UIButtonMessage>().functionName = "itemPressed";
		
		UIDragPanelContents dragPanelScript = _buyBtnObj.AddComponent<UIDragPanelContents>();
		// GameObject.Find searches the whole scene by name, so an object named BgBox with a
		// UIDraggablePanel must exist when this row is created.
		dragPanelScript.draggablePanel = GameObject.Find("BgBox").GetComponent<UIDraggablePanel>();
	}
	
	public void SetButtonTitle( string str )
	{
		if( _buyBtnLabel )
		{
			_buyBtnLabel.text = str;
		}
	}
	
	public void SetTheItemForShopData( ShopItemData itemData )
	{
		int coinCount = 0;
		ItemData = itemData;
		
		// Video-ad and social items get the free button text, while other items get the buy text.
		// All branches derive the count the same way, as the negated coin price: a price stored as
		// -100 shows "100" before the item name.
		if( ItemData.ShopItemType == ShopDefs.eShopItemType.SHOP_ITEM_FREE_COINS_FOR_VIDEO_AD )
		{
			coinCount = -ItemData.ItemCoinPrice;
			SetButtonTitle( TextDefs.TXT_BTN_FREE );
		}
		else if( ItemData.ShopItemType == ShopDefs.eShopItemType.SHOP_ITEM_FREE_FACEBOOK_COIN || 
				ItemData.ShopItemType == ShopDefs.eShopItemType.SHOP_ITEM_FREE_TWITTER_COIN )
		{
			coinCount = -ItemData.ItemCoinPrice;
			SetButtonTitle( TextDefs.TXT_BTN_FREE );
		}
		else
		{
			coinCount = -ItemData.ItemCoinPrice;
			SetButtonTitle( TextDefs.TXT_BTN_BUY );
		}
		
		_coinIconScript.spriteName = ItemData.ItemAssetName;
		_coinIconScript.MakePixelPerfect();
		
		_titleLabel.text = coinCount.ToString() + ItemData.ItemName;	
	}
	
	public void SetTheItemForStoreKitData( BPSIAPInfo product )
	{	
		// On iPhone the currency symbol is prefixed to the price; on other platforms the price
		// string is shown as given.
		if( Application.platform == RuntimePlatform.IPhonePlayer )
		{
			SetButtonTitle( product.currencySymbol + product.price );
		}
		else
		{
			SetButtonTitle( product.price );
		}
	}
	
	protected void itemPressed()
	{
		if( CoinPressedEvent != null )
		{
			CoinPressedEvent( ItemData.ShopItemType );
		}
	}
	#endregion
}
