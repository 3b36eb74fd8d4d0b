/*
 * Lays out the boost shop: a row of selected-boost slots, one tile per boost type, and title and
 * description labels. Pressing a tile shows its description and tries to buy that boost. Pressing
 * a filled slot tries to return its boost. After either one succeeds, the slots are reloaded from
 * saved data and the matching public event is raised. Awake creates the children and finds the
 * labels, and Start fills them, so the labels and slots exist before any text is set.
 */
using UnityEngine;



public class BoostShopMenuScript : MonoBehaviour
{
	public delegate void ItemEventHandler();
	
	public ItemEventHandler ItemPurchasedEvent;
	public ItemEventHandler ItemUnpurchasedEvent;
	public ItemEventHandler ItemPurchaseNotEnoughCoinsEvent;


	protected UILabel _menuTitleLabel;
	protected UILabel _menuBoostDescLabel;
	protected UILabel _menuBoostDescShadowLabel;


	
	protected BoostShopMenuSelectedItemScript[] _selectedBoostItemsArray = new BoostShopMenuSelectedItemScript[BoostDefs.kMaxBoostsSelectedAtOnce];
	protected BoostShopMenuItemScript[] _boostItemsArray = new BoostShopMenuItemScript[BoostDefs.BoostTypeCount];
	
	protected Vector3 _boostsPosition = new Vector3(-70, -49, -1);
	protected Vector3 _boostsOffsetPosition = new Vector3(36, -68, 0);

	protected Vector3 _selectedBoostsPosition = new Vector3(-84, 86, -1);
	protected Vector3 _selectedBoostsOffsetPosition = new Vector3(86, 0, 0);
		
	void Awake()
	{
		CreateSelectedBoostItems();
		CreateBoostItems();

		_menuTitleLabel = transform.Find("TitleLabel").GetComponent<UILabel>();
		_menuBoostDescLabel = transform.Find("DescriptionLabel").GetComponent<UILabel>();
		_menuBoostDescShadowLabel = transform.Find("DescriptionShadowLabel").GetComponent<UILabel>();
	}
	
	
	
	void Start()
	{
		_menuTitleLabel.text = TextDefs.TXT_BOOSTS_MENU_TITLE;
		SetDescriptionToBoostType(BoostDefs.eBoostType.BOOST_NONE);

		SetSelectedBoostItemsFromSaveData();
	}

	void OnDestroy()
	{
		RemoveEventHandlers();
	}

	protected void RemoveEventHandlers()
	{
		for (int i = 0; i < _selectedBoostItemsArray.Length; i++) {
		
			BoostShopMenuSelectedItemScript sel = _selectedBoostItemsArray[i];
			sel.ItemPressedEvent-=SelectedItemPressedEventHandler;
		}
	}
	
	/// <summary>
	/// Pausing disables input on every slot and every tile, and unpausing restores it.
	/// </summary>
	public void SetMenuPaused(bool pause)
	{
		for (int i = 0; i < _selectedBoostItemsArray.Length; i++) {
		
			BoostShopMenuSelectedItemScript sel = _selectedBoostItemsArray[i];
			sel.SetMenuItemPaused(pause);
			
		}
		
		for (int i = 0; i < _boostItemsArray.Length; i++) {
		
			BoostShopMenuItemScript item = _boostItemsArray[i];
			item.SetMenuItemPaused(pause);
			
		}
	}
	
	
	
	
	
	
	
	protected void CreateSelectedBoostItems()
	{
		for(int i = 0; i < BoostDefs.kMaxBoostsSelectedAtOnce; i++)
		{
			// Slots sit in one row, each 86 units to the right of the previous one, starting at
			// (-84, 86, -1).
			Vector3 pos = _selectedBoostsPosition + _selectedBoostsOffsetPosition * (float)i;
			
			// add and wire up event
			GameObject obj = NGUICustomTools.LoadResourceToAnchor(ResourceDefs.BOOST_SHOP_MENU_UI + "BoostShopMenuSelectedItemPrefab", gameObject, pos);
			BoostShopMenuSelectedItemScript menuItem = obj.GetComponent<BoostShopMenuSelectedItemScript>();
			menuItem.ItemPressedEvent += SelectedItemPressedEventHandler;
			_selectedBoostItemsArray[i] = menuItem;
		}
	}
	
	protected void CreateBoostItems()
	{
		
		for(int i = 0; i < BoostDefs.BoostTypeCount; i++)
		{
			BoostDefs.eBoostType boostType = (BoostDefs.eBoostType)(i+1);//BoostType is 1-based
			
			// Tiles zigzag over two rows: x grows by 36 per tile, and odd indices drop 68 units.
			// For i = 0..3 that gives x -70, -34, 2, 38 and y -49, -117, -49, -117.
			Vector3 offset = _boostsOffsetPosition;
			offset.x*=i;
			offset.y = ((i%2!=0)?offset.y:0);
			
			Vector3 pos = _boostsPosition + offset;

			GameObject obj = NGUICustomTools.LoadResourceToAnchor(ResourceDefs.BOOST_SHOP_MENU_UI+"BoostShopMenuItemPrefab",gameObject,pos);
			BoostShopMenuItemScript menuItem = obj.GetComponent<BoostShopMenuItemScript>();
			
			BoostItemData data = BoostDefs.GetDataForBoostType(boostType);
			
			menuItem.SetItemData(data);
			
			//add event handlers
			menuItem.ItemPressedEvent += ItemPressedEventHandler;
			
			_boostItemsArray[i] = menuItem;
		}
	}
	
	
	protected void SetSelectedBoostItemsFromSaveData()
	{
		// Saved data holds one int per slot, which is cast straight to a boost type, so the array
		// must have at least as many entries as there are slots. A slot shows as empty when the
		// data for its entry has BoostType BOOST_NONE.
		int[] arr = Managers.ApplicationManager.SavedData.CurrentSelectedBoostsArray;
		
		for(int i = 0; i < _selectedBoostItemsArray.Length; i++)
		{
			BoostDefs.eBoostType boostType = (BoostDefs.eBoostType)arr[i];
			
			BoostShopMenuSelectedItemScript menuItem = _selectedBoostItemsArray[i];
			
			BoostItemData data = BoostDefs.GetDataForBoostType(boostType);
			
			menuItem.SetItemSelectedData(data);
		}
	}
	
	
	public void SetDescriptionToBoostType(BoostDefs.eBoostType boostType)
	{
		// BOOST_NONE shows the default text instead of looking up boost data.
		if(boostType == BoostDefs.eBoostType.BOOST_NONE)
		{
			_menuBoostDescLabel.text = TextDefs.TXT_BOOSTS_DEFAULT_DESC;
			_menuBoostDescShadowLabel.text = TextDefs.TXT_BOOSTS_DEFAULT_DESC;
			
			
		}
		else
		{
			
			BoostItemData data = BoostDefs.GetDataForBoostType(boostType);
			
			_menuBoostDescLabel.text = data.BoostDescription;
			_menuBoostDescShadowLabel.text = data.BoostDescription;
		}
	}
	
	
	
	
	
	protected void ItemPressedEventHandler(BoostDefs.eBoostType boostType)
	{
		// The description changes before the purchase attempt, so it updates even when the
		// purchase fails.
		SetDescriptionToBoostType(boostType);
		
		BoostDefs.eBoostPurchaseResult result = BoostDefs.PurchaseBoost(boostType);
		
		// Only SUCCESS refreshes the slots, because they are read back from saved data. Results
		// other than SUCCESS and NOT_ENOUGH_COINS raise no event.
		if(result == BoostDefs.eBoostPurchaseResult.SUCCESS)
		{
			SetSelectedBoostItemsFromSaveData();
			
			if(ItemPurchasedEvent != null)
			{
				ItemPurchasedEvent();
			}
		}
		else if(result == BoostDefs.eBoostPurchaseResult.NOT_ENOUGH_COINS)
		{
			if(ItemPurchaseNotEnoughCoinsEvent != null)
			{
				ItemPurchaseNotEnoughCoinsEvent();
			}

		}
	}
	
	
	
	protected void SelectedItemPressedEventHandler(BoostDefs.eBoostType boostType)
	{
		// A failed return leaves the slots, the description and the events untouched.
		BoostDefs.eBoostPurchaseResult result = BoostDefs.UnpurchaseBoost(boostType);
		
		if(result == BoostDefs.eBoostPurchaseResult.SUCCESS)
		{
			// On success the description goes back to the default text, because the returned boost
			// is no longer shown in any slot.
			SetDescriptionToBoostType(BoostDefs.eBoostType.BOOST_NONE);
			SetSelectedBoostItemsFromSaveData();
			
			if(ItemUnpurchasedEvent != null)
			{
				ItemUnpurchasedEvent();
			}
		}
	}
}
