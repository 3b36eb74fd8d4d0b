/*
 * Drives one selected-boost slot. Awake loads a button prefab and finds the empty holder sprite.
 * SetItemSelectedData switches between a filled button with an icon and the empty holder. A click
 * reaches itemPressed through the button's UIButtonMessage and is raised as ItemPressedEvent with
 * the slot's boost type.
 */
using UnityEngine;

public class BoostShopMenuSelectedItemScript : MonoBehaviour {

	public delegate void BoostItemEventHandler(BoostDefs.eBoostType boostType);
	public BoostItemEventHandler ItemPressedEvent;
	
	protected BoostItemData _data;
	

	
	//NGUI objects
	protected GameObject _menuItemBtnObj;
	protected GameObject _menuItemIconObj;
	protected GameObject _menuItemHolderObj;
	
	protected UIImageButton _menuItemBtnScript;
	protected UISprite _menuItemIconSprite;
	
	void Awake()
	{
		CreateMenuItemButton();
		
		_menuItemHolderObj = transform.Find("MenuItemHolderSprite").gameObject;
	}
	
	public void SetMenuItemPaused(bool pause)
	{
		// Disabling the collider blocks clicks while the menu is paused.
		_menuItemBtnObj.collider.enabled = !pause;
	}
	
	protected void CreateMenuItemButton()
	{
		_menuItemBtnObj = NGUICustomTools.LoadResourceToAnchor(ResourceDefs.BOOST_SHOP_MENU_UI+"BoostMenuItemBtnprefab",gameObject,Vector3.zero);
		_menuItemBtnScript = _menuItemBtnObj.GetComponent<UIImageButton>();
		_menuItemBtnScript.GetComponent<UIButtonMessage>().target = gameObject;
		_menuItemBtnScript.GetComponent<UIButtonMessage>().functionName = "itemPressed";
		
		_menuItemIconObj = _menuItemBtnObj.transform.Find("ItemIconSprite").gameObject;
		_menuItemIconSprite = _menuItemIconObj.GetComponent<UISprite>();
	}
	
	
	public void SetItemSelectedData(BoostItemData data)
	{	
		_data = data;
		
		// A filled slot hides the holder and shows the icon button. BOOST_NONE hides the button as
		// well, so an empty slot cannot be clicked.
		if(_data.BoostType != BoostDefs.eBoostType.BOOST_NONE)
		{
			_menuItemBtnObj.SetActive(true);
			_menuItemIconObj.SetActive(true);
			_menuItemHolderObj.SetActive(false);
			
			_menuItemIconSprite.spriteName = data.BoostIconSpriteName;
			_menuItemIconSprite.MakePixelPerfect();

		}
		else
		{
			_menuItemBtnObj.SetActive(false);
			_menuItemIconObj.SetActive(false);
			_menuItemHolderObj.SetActive(true);
			
		}
	}
	
	protected void itemPressed()
	{
		if(ItemPressedEvent != null)
		{
			ItemPressedEvent(_data.BoostType);
		}
	}	
}
