/*
 * Builds one boost tile in the shop. On Awake it loads a button prefab, which holds an icon, and a
 * separate cost label prefab as children. SetItemData then fills the icon and both cost labels
 * from a BoostItemData. A click reaches itemPressed by message and is forwarded as
 * ItemPressedEvent with the stored boost type, so SetItemData has to run before the first click.
 */
using UnityEngine;

public class BoostShopMenuItemScript : MonoBehaviour {

	public delegate void BoostItemEventHandler(BoostDefs.eBoostType boostType);
	public BoostItemEventHandler ItemPressedEvent;

	private BoostItemData _data;
	
	protected UIImageButton _itemBtnScript;

	protected GameObject _itemIconObj;
	
	protected GameObject _itemBtnObj;
	protected GameObject _itemCostLabelObj;
	
	protected UISprite _itemIconSprite;
	
	protected UILabel _itemCostLabel;
	protected UILabel _itemCostShadowLabel;
	
	protected Vector3 _menuItemBtnPos = new Vector3(0, 0, 0);
	protected Vector3 _itemCostLabelPos = new Vector3(0, 0, -1);

	protected Vector3 _btnScale = new Vector3(.6f, .6f, .6f);
	

	void Awake()
	{
		CreateMenuItemButton();
		CreateItemCostLabel();
	}

	public void SetMenuItemPaused(bool pause)
	{
		// Turning off the button collider stops it from receiving clicks while the menu is paused.
		_itemBtnObj.collider.enabled = !pause;
	}
	
	protected void CreateMenuItemButton()
	{
		_itemBtnObj = NGUICustomTools.LoadResourceToAnchor(ResourceDefs.BOOST_SHOP_MENU_UI+"BoostMenuItemBtnprefab",gameObject,_menuItemBtnPos);
		_itemBtnObj.transform.localScale = _btnScale;
		_itemBtnScript = _itemBtnObj.GetComponent<UIImageButton>();
		// The button's UIButtonMessage sends the named message to this object, so a click lands in
		// itemPressed even though that method is protected.
		_itemBtnScript.GetComponent<UIButtonMessage>().target = this.gameObject;
		_itemBtnScript.GetComponent<UIButtonMessage>().functionName = "itemPressed";

		

		_itemIconObj = _itemBtnObj.transform.Find("ItemIconSprite").gameObject;
		_itemIconSprite = _itemIconObj.GetComponent<UISprite>();
	}

	protected void CreateItemCostLabel()
	{
		_itemCostLabelObj = NGUICustomTools.LoadResourceToAnchor(ResourceDefs.BOOST_SHOP_MENU_UI+"BoostShopMenuItemCostLabelPrefab",gameObject,_itemCostLabelPos);
		
		GameObject label = _itemCostLabelObj.transform.Find("CostLabel").gameObject;
		GameObject labelShadow = _itemCostLabelObj.transform.Find("CostShadowLabel").gameObject;
		
		_itemCostLabel = label.GetComponent<UILabel>();
		_itemCostShadowLabel = labelShadow.GetComponent<UILabel>();
	}


	public void SetItemData(BoostItemData data)
	{
		_data = data;

		_itemIconSprite.spriteName = data.BoostIconSpriteName;
		_itemIconSprite.MakePixelPerfect();

		// The cost label and its shadow label get the same text so the shadow always matches the
		// visible number.
		_itemCostLabel.text = data.BoostCoinValue.ToString();
		_itemCostShadowLabel.text = data.BoostCoinValue.ToString();
	}
	
	protected void itemPressed()
	{
		if(ItemPressedEvent != null)
		{
			ItemPressedEvent(_data.BoostType);
		}
	}
}
