/*
 * Drives the scrollable coin shop panel. Start builds one CoinShopMenuItemScript row per coin-pack
 * item inside the clipping panel, fills the rows from ShopDefs and asks the IAP manager for
 * product info, which later sets the row prices. A press does one of three things: it starts a
 * store purchase, plays a rewarded video through ELLERAVungle, or applies a non-IAP item directly
 * with coins, opening the Facebook or Twitter page for the social items and rebuilding the list.
 * Vungle view callbacks from iOS and Android both reach vungleMoviePlayedEvent, which grants coins
 * at most once per launched video.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;


public class CoinShopMenuScript : MonoBehaviour
{
	public delegate void ItemEventHandler();
	/// <summary>
	/// Carries a coin amount; NoOffersAvailableEvent is raised with zero.
	/// </summary>
	public delegate void CoinEventHandler( int coinCount );
	public ItemEventHandler	PurchasingItemEvent;
	
	public	ItemEventHandler	PurchaseItemSuccessEvent;
	public	ItemEventHandler	PurchaseItemFailedEvent;
	public	CoinEventHandler		FreeCoinsRewardedEvent;
	
	public  CoinEventHandler 	NoOffersAvailableEvent;
	
	protected CoinShopMenuItemScript[] _coinItemsArray;
	
	/// <summary>
	/// Default layout: row i sits at (1, 95 - 54 * i, 0), so rows are spaced 54 units apart
	/// starting at y = 95.
	/// </summary>
	protected Vector3 _coinItemObjectPos = new Vector3( 1f, 95f, 0f);
	protected Vector3 _coinItemObjectPosOffset = new Vector3( 0f, -54f, 0f);
	
	protected GameObject _clippingPanel;
	protected UILabel _titleLabelScript;
	
	protected UIDraggablePanel _draggablePanel;
	
	/// <summary>
	/// Cleared when a video is launched and set once coins are granted, so repeated view callbacks
	/// for the same video award nothing.
	/// </summary>
	protected bool	_hasVungleCoinsBeenRewardedSinceVideoLaunch;

	#region Unity Overrides
	private void Awake() 
	{
		if( AppDefs.kFreeCoinsForVideoAdsEnabled == false )
		{
			// With video ads disabled, row i sits at (1, 70 - 60 * i, 0) instead.
			_coinItemObjectPos = new Vector3( 1f, 70f, 0f);
			_coinItemObjectPosOffset = new Vector3( 0f, -60f, 0f);
		}
		
		// Rows are parented to this clipping panel, which also carries the UIDraggablePanel.
		_clippingPanel = transform.Find( "ClippingPanel" ).gameObject;
		_draggablePanel = _clippingPanel.GetComponent<UIDraggablePanel>();
		
		_titleLabelScript = transform.Find( "TitleLabel" ).GetComponent<UILabel>();
	}
	
	// Use this for initialization
	private void Start () 
	{
		// Rows are created in Start rather than Awake, so _coinItemsArray is null before this
		// runs; SetMenuPaused checks for that.
		CreateCoinMenuItems();
		_titleLabelScript.text = TextDefs.TXT_COIN_SHOP_PANEL_TITLE;
		SetItemsShopData();
		
		Managers.ApplicationManager.IAPManager.LoadProducts( AppDefs.GetAllIAPProductIds() );
	}

	private void OnDestroy()
	{
	}

	private void OnEnable()
	{
		if( Managers.ApplicationManager.IAPManager == null )
		{
			return;
		}
		
		Managers.ApplicationManager.IAPManager.ProductsLoadSuccessfulEventHandler += IAPManagerProductsLoadSuccessful;
		Managers.ApplicationManager.IAPManager.PurchaseSuccessfulEventHandler += IAPManagerPurchaseSuccessful;
		Managers.ApplicationManager.IAPManager.PurchaseFailedEventHandler += IAPManagerPurchaseFailed;
		Managers.ApplicationManager.IAPManager.PurchaseCancelledEventHandler += IAPManagerPurchaseCancelled;
		
		// Both platform events are subscribed whatever platform is running, and each one is routed
		// to the shared reward handler.
		VungleAndroidManager.onVungleViewEvent += vungleMoviePlayedOnAndroidEvent;
		VungleManager.onVungleViewEvent += vungleMoviePlayedOnIOSEvent;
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
		
        VungleAndroidManager.onVungleViewEvent -= vungleMoviePlayedOnAndroidEvent;
        VungleManager.onVungleViewEvent -= vungleMoviePlayedOnIOSEvent;
	}
	#endregion
	
	#region Virtual Class Methods
	
	public void SetMenuPaused( bool pause )
	{
		if( _coinItemsArray != null )
		{
			for( int i = 0; i<_coinItemsArray.Length; ++i )
			{
				CoinShopMenuItemScript itemScript = _coinItemsArray[i];
				itemScript.SetMenuItemPaused( pause );
			}
		}
	}
	
	protected void CreateCoinMenuItems()
	{		
		// SetItemsShopData repeats this exact query with the same true argument, so rows and data
		// line up by index.
		ShopItemData[] itemsArray = ShopDefs.GetAllItemDatasForCategory( ShopDefs.eShopCategoryType.SHOP_CATEGORY_COIN_PACK, true );
		
		_coinItemsArray = new CoinShopMenuItemScript[ itemsArray.Length ];
		for( int i = 0; i < itemsArray.Length; ++i )
		{
			// Rows go under the clipping panel so they scroll and clip with it.
			GameObject itemObject = NGUICustomTools.LoadResourceToAnchor( ResourceDefs.COIN_SHOP_MENU_UI + "CoinShopMenuItemPrefab",_clippingPanel, (_coinItemObjectPos + ( _coinItemObjectPosOffset*i )) );
			CoinShopMenuItemScript itemScript = (CoinShopMenuItemScript)itemObject.GetComponent( "CoinShopMenuItemScript" );
			itemScript.CoinPressedEvent += CoinItemPressedHandler;
			
			_coinItemsArray[i] = itemScript;
		}
	}
	
	protected void ResetScrollList()
	{
		// Destroys every current row before rebuilding. Unity destroys objects at the end of the
		// frame, so the old and new rows sit under the panel together for that frame.
		for( int i = 0; i < _coinItemsArray.Length; ++i )
		{
			CoinShopMenuItemScript itemScript = _coinItemsArray[i];
			Destroy( itemScript.gameObject );
		}
		
		_coinItemsArray = null;
		
		// Rebuilding queries the category again, so the list reflects any change ShopDefs made
		// during the purchase. The new rows show no store price until LoadProducts reports back.
		CreateCoinMenuItems();
		SetItemsShopData();
		Managers.ApplicationManager.IAPManager.LoadProducts( AppDefs.GetAllIAPProductIds() );
	}
	
	protected void SetItemsShopData()
	{
		ShopItemData[] itemsArray = ShopDefs.GetAllItemDatasForCategory( ShopDefs.eShopCategoryType.SHOP_CATEGORY_COIN_PACK, true );
		
		for( int i = 0; i < _coinItemsArray.Length; ++i )
		{
			CoinShopMenuItemScript itemScript = _coinItemsArray[i];
			itemScript.SetTheItemForShopData( itemsArray[i] );
		}	
	}
	
	protected void SetMenuItemsWithStoreKitProducts( List<BPSIAPInfo> products )
	{
		for( int i = 0; i < products.Count; ++i )
		{
			BPSIAPInfo product = products[i];
			
			CoinShopMenuItemScript itemScript = null;

			// Linear search for the row whose IAP item carries this product identifier; products
			// that match no row are ignored.
			for( int j = 0; j < _coinItemsArray.Length; ++j )
			{
				if( _coinItemsArray[j].ItemData.isIap() && 
					_coinItemsArray[j].ItemData.IAPProductIdentifier == product.productIdentifier )
				{
					itemScript = _coinItemsArray[j];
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
		ShopDefs.ePurchaseResult result = ShopDefs.PurchaseItem( type, PlayerDefs.eCurrencyType.COINS );
		return result;
	}
	
	protected void CoinItemPressedHandler( ShopDefs.eShopItemType type )
	{
		Hashtable parameters = new Hashtable();
		// Logs the press with the item type name before deciding how to fulfil it.
		parameters.Add( AppDefs.ANALYTICS_EVENT_COIN_PACK_BUY_PRESSED_PARAM_NAME, type.ToString() );
		ELLERAFlurry.LogEventWithParams( AppDefs.ANALYTICS_EVENT_COIN_PACK_BUY_PRESSED, parameters );
		
		ShopItemData itemData = ShopDefs.GetDataForShopItem( type );
		
		// Three paths: IAP items go to the store, the video-ad item plays a rewarded video, and
		// every other item is bought immediately with coins.
		if( itemData.isIap() )
		{
			if( PurchasingItemEvent != null )
			{
				PurchasingItemEvent();
			}
			
			Managers.ApplicationManager.IAPManager.PurchaseIAP( itemData.IAPProductIdentifier, 1 );	
		}
		else if( type == ShopDefs.eShopItemType.SHOP_ITEM_FREE_COINS_FOR_VIDEO_AD )
		{
			if( ELLERAVungle.IsAdAvailable() )
			{	
				// Reset before the launch so that this video's view callback can grant coins once.
				_hasVungleCoinsBeenRewardedSinceVideoLaunch = false;
				ELLERAVungle.PlayInsentivisedAd(null, false);
				
				ELLERAFlurry.LogEvent( AppDefs.ANALYTICS_EVENT_SHOP_VIDEO_AD_PRESSED_AVAIL );
			}
			else
			{
				if( NoOffersAvailableEvent != null )
				{
					// Zero is passed as the coin count because nothing was rewarded.
					NoOffersAvailableEvent( 0 );
				}
				
				ELLERAFlurry.LogEvent( AppDefs.ANALYTICS_EVENT_SHOP_VIDEO_AD_PRESSED_NOT_AVAIL );
			}	
		}
		else
		{
			// Non-IAP items, including the social ones, are applied through ShopDefs with coins
			// before any page is opened.
			ShopDefs.ePurchaseResult result = PurchaseItem( type );
			
			if( result == ShopDefs.ePurchaseResult.PURCHASE_SUCCESSFUL )
			{	
				if( type == ShopDefs.eShopItemType.SHOP_ITEM_FREE_FACEBOOK_COIN )
				{
					// Tries the app scheme first, then the web page through the iOS plugin, and
					// falls back to Application.OpenURL.
					if( IOSPluginUtils.CanOpenURL( "fb://profile/000000000000000" ) )
					{
						IOSPluginUtils.OpenURL( "fb://profile/000000000000000" );		
					}
					else if( IOSPluginUtils.CanOpenURL( "http://www.facebook.com/ExampleGamePage" ) )
					{
						IOSPluginUtils.OpenURL( "http://www.facebook.com/ExampleGamePage" );
					}
					else
					{
						Application.OpenURL( "http://www.facebook.com/ExampleGamePage" );		
					}
					
					ELLERAFlurry.LogEvent( AppDefs.ANALYTICS_EVENT_SHOP_FACEBOOK_LIKE_PRESSED );
					
					// Rebuilds the rows after the social item has been claimed.
					ResetScrollList();
				}
				else if( type == ShopDefs.eShopItemType.SHOP_ITEM_FREE_TWITTER_COIN )
				{
					if( IOSPluginUtils.CanOpenURL( "twitter:///user?screen_name=ExampleStudio" ) )
					{
						IOSPluginUtils.OpenURL( "twitter:///user?screen_name=ExampleStudio" );		
					}
					else if( IOSPluginUtils.CanOpenURL( "http://twitter.com/ExampleStudio" ) )
					{
						IOSPluginUtils.OpenURL( "http://twitter.com/ExampleStudio" );
					}
					else
					{
						Application.OpenURL( "http://twitter.com/ExampleStudio" );					
					}
					
					ELLERAFlurry.LogEvent( AppDefs.ANALYTICS_EVENT_SHOP_TWITTER_FOLLOW_PRESSED );
					
					ResetScrollList();
				}
				
				if( FreeCoinsRewardedEvent != null )
				{
					// Passes ItemCoinPrice as stored, without the negation used for the row label.
					FreeCoinsRewardedEvent( itemData.ItemCoinPrice );
				}
			}
		}
	}
	
	protected void IAPManagerProductsLoadSuccessful( List<BPSIAPInfo> productsEllera, string error )
	{
		SetMenuItemsWithStoreKitProducts( productsEllera );
	}

	protected void IAPManagerPurchaseSuccessful( string productID, string error )
	{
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
		
		// Unknown products and failed applies both go to the failure handler, which logs analytics
		// and raises PurchaseItemFailedEvent.
		IAPManagerPurchaseFailed( productID, error );
	}
	
	protected void IAPManagerPurchaseFailed( string productID, string error )
	{
		ShopItemData itemData = ShopDefs.GetShopItemThatContiansIAPID( productID );
		
		if( itemData != null )
		{
			// Analytics are logged only when the product maps to a shop item;
			// PurchaseItemFailedEvent is raised either way.
			Hashtable parameters = new Hashtable();
			parameters.Add( AppDefs.ANALYTICS_EVENT_COIN_PACK_FAILED_PARAM_NAME, itemData.ShopItemType.ToString() );
			ELLERAFlurry.LogEventWithParams( AppDefs.ANALYTICS_EVENT_COIN_PACK_FAILED, parameters );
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
			Hashtable parameters = new Hashtable();
			parameters.Add( AppDefs.ANALYTICS_EVENT_COIN_PACK_CANCELLED_PARAM_NAME, itemData.ShopItemType.ToString() );
			ELLERAFlurry.LogEventWithParams( AppDefs.ANALYTICS_EVENT_COIN_PACK_CANCELLED, parameters );
		}
		
		// A cancellation raises the same failure event as a store error but logs its own analytics
		// event.
		if( PurchaseItemFailedEvent != null )
		{
			PurchaseItemFailedEvent();
		}
	}
	
	// AdColony Rewarding
	private void AdColonyVideoStarted()
	{
	}
	
	private void AdColonyVideoFinished()
	{
	}
	
	private void AdColonyOnV4VCResult(bool success, string name, int amount)
	{
		// Adds the reported amount to the player's coins and forwards it, but only when success is
		// true.
		if (success)
		{
			PlayerDefs.IncrementPlayerCoins( amount );
			
			if(FreeCoinsRewardedEvent != null )
			{
				FreeCoinsRewardedEvent(amount);
			}
		}
	}
	
	private void vungleMoviePlayedOnIOSEvent( Dictionary<string, object> data ) 
	{
		// Reads both values from the iOS event dictionary by key; a missing key throws
		// KeyNotFoundException.
		float videoLength = System.Convert.ToInt32(data["videoLength"]);
		float videoViewed = System.Convert.ToInt32(data["videoViewed"]);
			
		// Passed as viewed first, then length, to match the shared handler's parameter order.
		vungleMoviePlayedEvent( videoViewed, videoLength );
	}
	
	private void vungleMoviePlayedOnAndroidEvent( double watched, double length ) 
	{
		// Narrows the Android doubles to float for the shared handler.
		vungleMoviePlayedEvent( (float)watched, (float)length );
	}
	
	private void vungleMoviePlayedEvent( float watched, float length ) 
	{	
		// Stops a second callback for the same video from granting coins again.
		if( _hasVungleCoinsBeenRewardedSinceVideoLaunch == true )
		{
			return;
		}
		
		// Only a full view earns coins: 30 watched of a 30-unit length passes, while 29 of 30
		// returns without a reward.
		if( watched < length )
		{
			return;
		}
		
		// The reward is the fixed ShopDefs value, not the video item's coin price.
		int coinCount = ShopDefs.kVideoAddValue;
		
		PlayerDefs.IncrementPlayerCoins( coinCount );
		
		ELLERAFlurry.LogEvent( AppDefs.ANALYTICS_EVENT_SHOP_VIDEO_AD_COINS_AWARDED );
			
		if( FreeCoinsRewardedEvent != null )
		{
			FreeCoinsRewardedEvent( coinCount );
		}
		
		// Set last, after the coins and events, so later callbacks are ignored until another video
		// is launched.
		_hasVungleCoinsBeenRewardedSinceVideoLaunch = true;
    }
	#endregion
}
