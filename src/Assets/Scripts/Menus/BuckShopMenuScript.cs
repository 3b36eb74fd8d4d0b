/*
 * Drives the buck shop panel. Awake spawns one BuckShopMenuItemScript row per buck-pack item from
 * ShopDefs and subscribes to each row's press event, and Start fills the rows with shop data and
 * asks the IAP manager to load products. While enabled, the panel listens to the IAP manager:
 * loaded products are matched to rows by product identifier, and a press on an IAP row starts a
 * store purchase. A completed store purchase is applied through ShopDefs.PurchaseItem with bucks
 * as the currency, and the result is reported through PurchaseItemSuccessEvent or
 * PurchaseItemFailedEvent.
 */
using UnityEngine;
using System.Collections.Generic;


public class BuckShopMenuScript : MonoBehaviour
{
	public delegate void ItemEventHandler();
	/// <summary>
	/// Raised just before PurchaseIAP is called for a pressed IAP row.
	/// </summary>
	public ItemEventHandler	PurchasingItemEvent;

	public ItemEventHandler	PurchaseItemSuccessEvent;
	public ItemEventHandler	PurchaseItemFailedEvent;
	
	protected BuckShopMenuItemScript[] _buckItemsArray;
	
	/// <summary>
	/// Row i sits at _buckItemObjectPos + i * _buckItemObjectPosOffset, so the third row (i = 2) is
	/// at (1, 70 - 120, 0) = (1, -50, 0).
	/// </summary>
	protected Vector3 _buckItemObjectPos = new Vector3( 1f, 70f, 0f);
	protected Vector3 _buckItemObjectPosOffset = new Vector3( 0f, -60f, 0f);
	
	protected UILabel _titleLabelScript;

	#region Unity Overrides
	private void Awake() 
	{
		// Rows are built in Awake because SetItemsShopData and SetMenuPaused index _buckItemsArray
		// without a null check.
		CreateBuckMenuItems();
		_titleLabelScript = transform.Find( "TitleLabel" ).GetComponent<UILabel>();
	}
	
	// Use this for initialization
	private void Start () 
	{
		_titleLabelScript.text = TextDefs.TXT_BUCK_SHOP_PANEL_TITLE;
		SetItemsShopData();
		// Product info arrives later through IAPManagerProductsLoadSuccessful, but only while the
		// handlers added in OnEnable are attached.
		Managers.ApplicationManager.IAPManager.LoadProducts( AppDefs.GetAllIAPProductIds() );
	}

	private void OnDestroy()
	{

	}
	
	private void OnEnable()
	{
		// Skips subscribing when the IAP manager does not exist yet; OnDisable makes the same
		// check before removing the handlers.
		if( Managers.ApplicationManager.IAPManager == null )
		{
			return;
		}
		
		Managers.ApplicationManager.IAPManager.ProductsLoadSuccessfulEventHandler += IAPManagerProductsLoadSuccessful;
		Managers.ApplicationManager.IAPManager.PurchaseSuccessfulEventHandler += IAPManagerPurchaseSuccessful;
		Managers.ApplicationManager.IAPManager.PurchaseFailedEventHandler += IAPManagerPurchaseFailed;
		Managers.ApplicationManager.IAPManager.PurchaseCancelledEventHandler += IAPManagerPurchaseCancelled;
	}
	
	private void OnDisable()
	{
		if( Managers.ApplicationManager.IAPManager == null )
		{
			return;
		}
	
		Managers.ApplicationManager.IAPManager.ProductsLoadSuccessfulEventHandler -= IAPManagerProductsLoadSuccessful;
		Managers.ApplicationManager.IAPManager.PurchaseSuccessfulEventHandler -= IAPManagerPurchaseSuccessful;
		Managers.ApplicationManager.IAPManager.PurchaseFailedEventHandler -= IAPManagerPurchaseFailed;
		Managers.ApplicationManager.IAPManager.PurchaseCancelledEventHandler -= IAPManagerPurchaseCancelled;
	}
	#endregion
	
	#region Virtual Class Methods
	
	public void SetMenuPaused( bool pause )
	{
		for( int i = 0; i<_buckItemsArray.Length; ++i )
		{
			BuckShopMenuItemScript itemScript = _buckItemsArray[i];
			itemScript.SetMenuItemPaused( pause );
		}
	}
	
	protected void CreateBuckMenuItems()
	{		
		// SetItemsShopData repeats this exact query, and rows are paired with data by index, so
		// both calls must return the same items in the same order.
		ShopItemData[] itemsArray = ShopDefs.GetAllItemDatasForCategory( ShopDefs.eShopCategoryType.SHOP_CATEGORY_BUCK_PACK, false );
		
		_buckItemsArray = new BuckShopMenuItemScript[ itemsArray.Length ];
		for( int i = 0; i < itemsArray.Length; ++i )
		{
			// Each row is parented under this panel and stacked downward by the offset times its
			// index.
			GameObject itemObject = NGUICustomTools.LoadResourceToAnchor( ResourceDefs.BUCK_SHOP_MENU_UI + "BuckShopMenuItemPrefab",this.gameObject, (_buckItemObjectPos + ( _buckItemObjectPosOffset*i )) );
			BuckShopMenuItemScript itemScript = (BuckShopMenuItemScript)itemObject.GetComponent( "BuckShopMenuItemScript" );
			itemScript.BuckPressedEvent += BuckItemPressedHandler;
			
			_buckItemsArray[i] = itemScript;
		}
	}

	protected void SetItemsShopData()
	{
		ShopItemData[] itemsArray = ShopDefs.GetAllItemDatasForCategory( ShopDefs.eShopCategoryType.SHOP_CATEGORY_BUCK_PACK, false );
		
		for( int i = 0; i < _buckItemsArray.Length; ++i )
		{
			BuckShopMenuItemScript itemScript = _buckItemsArray[i];
			// Row i receives itemsArray[i]; the arrays are assumed to be the same length as when
			// the rows were created.
			itemScript.SetTheItemForShopData( itemsArray[i] );
		}	
	}
	
	protected void SetMenuItemsWithStoreKitProducts( List<BPSIAPInfo> products )
	{
		for( int i = 0; i < products.Count; ++i )
		{
			BPSIAPInfo product = products[i];
			
			BuckShopMenuItemScript itemScript = null;

			// Linear search for the row whose IAP item carries this product identifier; products
			// that match no row are ignored.
			for( int j = 0; j < _buckItemsArray.Length; ++j )
			{
				if( _buckItemsArray[j].ItemData.isIap() && 
					_buckItemsArray[j].ItemData.IAPProductIdentifier == product.productIdentifier )
				{
					itemScript = _buckItemsArray[j];
					break;
				}
			}
			
			if( itemScript != null )
			{
				itemScript.SetTheItemForStoreKitData( product );
			}
		}
	}

	protected ShopDefs.ePurchaseResult PurchaseItem( ShopDefs.eShopItemType type )
	{
		// Applies the item through ShopDefs, charging bucks; the returned enum decides success in
		// the purchase callback.
		ShopDefs.ePurchaseResult result = ShopDefs.PurchaseItem( type, PlayerDefs.eCurrencyType.BUCKS );
		return result;
	}
	
	protected void BuckItemPressedHandler( ShopDefs.eShopItemType type )
	{
		ShopItemData itemData = ShopDefs.GetDataForShopItem( type );
		
		// Only IAP items act on a press; pressing a non-IAP buck row does nothing here.
		if( itemData.isIap() )
		{
			if( PurchasingItemEvent != null )
			{
				PurchasingItemEvent();
			}
			
			// Requests a quantity of one; the outcome comes back through the IAP manager's
			// purchase events handled below.
			Managers.ApplicationManager.IAPManager.PurchaseIAP( itemData.IAPProductIdentifier, 1 );	
		}
	}
	
	protected void IAPManagerProductsLoadSuccessful( List<BPSIAPInfo> products, string error )
	{
		SetMenuItemsWithStoreKitProducts( products );
	}

	protected void IAPManagerPurchaseSuccessful( string productID, string error )
	{
		// Maps the store product back to its shop item; an unknown product or a PurchaseItem
		// result other than success falls through to the failure path.
		ShopItemData itemData = ShopDefs.GetShopItemThatContiansIAPID( productID );
		
		if( itemData != null )
		{
			ShopDefs.ePurchaseResult result = PurchaseItem( itemData.ShopItemType );
		
			if( result == ShopDefs.ePurchaseResult.PURCHASE_SUCCESSFUL )
			{
				if( PurchaseItemSuccessEvent != null )
				{
					PurchaseItemSuccessEvent();
				}
				
				return;
			}
		}
		
		// Because of this forward, listeners get PurchaseItemFailedEvent both for store errors and
		// for products that could not be applied.
		IAPManagerPurchaseFailed( productID, error );
	}
	
	protected void IAPManagerPurchaseFailed( string productID, string error )
	{
		ShopItemData itemData = ShopDefs.GetShopItemThatContiansIAPID( productID );
		
		if( itemData != null )
		{
		}
		
		if( PurchaseItemFailedEvent != null )
		{
			PurchaseItemFailedEvent();
		}
	}
	
	protected void IAPManagerPurchaseCancelled( string productID, string error )
	{
		ShopItemData itemData = ShopDefs.GetShopItemThatContiansIAPID( productID );
		
		if( itemData != null )
		{
		}
		
		// A cancellation is reported through the same failure event as a store error.
		if( PurchaseItemFailedEvent != null )
		{
			PurchaseItemFailedEvent();
		}
	}
	
	#endregion
}
