/*
 * Builds one row of the buck shop. On Awake it caches the icon and title widgets under the row,
 * then loads the shared buy-button prefab beside them and wires its UIButtonMessage to call
 * itemPressed on this object. The owning menu fills the row through SetTheItemForShopData. A press
 * then raises BuckPressedEvent with the row's item type, and SetMenuItemPaused toggles the button
 * collider so presses stop or resume.
 */
using UnityEngine;

public class BuckShopMenuItemScript : MonoBehaviour
{
	protected GameObject _buyBtnObj;
	
	protected UISprite _buckIconScript;
	protected UILabel _titleLabel;
	
	
	protected UIImageButton _buyBtnScript;
	protected UILabel _buyBtnLabel;
	
	/// <summary>
	/// Local offset of the buy button inside the row; it is passed as the anchor position when the
	/// prefab is loaded.
	/// </summary>
	protected Vector3 _buyBtnPosition = new Vector3( 88f, 1.0f, -1.0f);
	
	public delegate void BuckItemEventHandler( ShopDefs.eShopItemType type );
	public BuckItemEventHandler BuckPressedEvent;
	
	public ShopItemData ItemData;
	
	#region Unity Overrides
	private void Awake() 
	{
		_buckIconScript = transform.Find( "BuckIconSprite" ).GetComponent<UISprite>();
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
		// The name must match itemPressed exactly, because UIButtonMessage invokes the method by
		// name on the target object.
		_buyBtnScript.GetComponent<UIButtonMessage>().functionName = "itemPressed";
	}
	
	public void SetButtonTitle( string str )
	{
		// _buyBtnLabel stays null until CreateBuyBtn has run in Awake, and the Unity object check
		// skips the write in that case.
		if( _buyBtnLabel )
		{
			_buyBtnLabel.text = str;
		}
	}
	
	public void SetTheItemForShopData( ShopItemData itemData )
	{
		int buckCount = 0;
		ItemData = itemData;
		
		// The count is the negated buck price, so a price stored as -50 gives 50, and the title
		// reads "50" followed by the item name.
		buckCount = -ItemData.ItemBuckPrice;
		SetButtonTitle( TextDefs.TXT_BTN_BUY );
		
		_buckIconScript.spriteName = ItemData.ItemAssetName;
		_buckIconScript.MakePixelPerfect();
		
		_titleLabel.text = buckCount.ToString() + ItemData.ItemName;	
	}
	
	public void SetTheItemForStoreKitData( BPSIAPInfo product )
	{
		return;
	}
	
	protected void itemPressed()
	{
		// Null when no menu has subscribed; ItemData must already be set by SetTheItemForShopData,
		// because its item type is read here.
		if( BuckPressedEvent != null )
		{
			BuckPressedEvent( ItemData.ShopItemType );
		}
	}
	#endregion
}
