/*
 * Shows what a new player level unlocks on the results screen: a title, a description and a
 * displayed item. SetUnlockForLevel gets the level's unlock type from PlayerDefs, fills the labels
 * through SetStringsForUnlockType and chooses a prefab through GetPrefabNameFromUnlockType. Fruit
 * unlocks are placed in a holder that spins by itself. The touch handlers registered in Start
 * share that holder and the drag script with SetUnlockForLevel: a touch inside the fruit's area
 * pauses the spin and turns on drag rotation, and a touch end reverses both. Awake must run before
 * SetUnlockForLevel, because the labels it writes are found there.
 */
using UnityEngine;

public class ResultsMenuUnlockedItemPanelScript : MonoBehaviour
{
	protected GameObject _unlockedItemObj;
	protected GameObject _unlockedItemAutoRotateObj;
	protected GameObject _spinningGlowObj;
	protected RotateObjectToTouchScript _unlockedItemDragRotationScript;

	protected UILabel _unlockedTitleLabel;
	protected UILabel _unlockedDescLabel;
	protected UILabel _unlockedDescShadowLabel;
	
	protected SpinningGlowScript _spinningGlowScript;
	
	/// <summary>
	/// Local position used for every unlocked item, and the centre from which the fruit's touch
	/// area is worked out.
	/// </summary>
	protected Vector3 _itemInitialPos = new Vector3(0f, 52f, -80f);
	/// <summary>
	/// The scale and Euler rotation below are applied to the fruit model inside the drag holder.
	/// </summary>
	protected Vector3 _itemInitialScale = new Vector3(24f, 24f, 24f);
	protected Vector3 _itemInitialRotation = new Vector3(225f, 35f, 0f);
	protected Vector3 _spinningGlowPos = new Vector3(0f, 52f, 0f);
	protected Vector3 _spinningGlowScale = new Vector3(1f, 1f, 1f);
	/// <summary>
	/// Rect in 320x480 units that starts manual rotation. It stays zero-sized until a fruit unlock
	/// is shown, so Contains matches no touch before then.
	/// </summary>
	protected Rect _stopAutoRotationTouchRect;
	/// <summary>
	/// Width and height of that touch area.
	/// </summary>
	protected Vector2 _highlightedTouchSize = new Vector2(210f, 210f);
	
	private void Awake()
	{
		CreateSpinningGlow();
		CreateTempBoostUnlockedPrefab();
		
		_unlockedTitleLabel = transform.Find("UnlockPanelTitleLabel").GetComponent<UILabel>();
		_unlockedDescLabel = transform.Find("UnlockDescriptionLabel").GetComponent<UILabel>();
		_unlockedDescShadowLabel = transform.Find("UnlockDescriptionShadowLabel").GetComponent<UILabel>();
	}

	private void Start()
	{
		// The handlers are added in Start and removed in OnDestroy, so the input manager stops
		// calling into this panel once it is destroyed.
		Managers.ApplicationManager.InputManager.OnTouchBegan += TouchBeganHandler;
		Managers.ApplicationManager.InputManager.OnTouchEnded += TouchEndedHandler;
	}
	
	private void OnDestroy()
	{
		Managers.ApplicationManager.InputManager.OnTouchBegan -= TouchBeganHandler;
		Managers.ApplicationManager.InputManager.OnTouchEnded -= TouchEndedHandler;
	}

	private void CreateSpinningGlow()
	{
		_spinningGlowObj = NGUICustomTools.LoadResourceToAnchor(ResourceDefs.SHARED_COMPONENTS_UI + "SpinningGlowPrefab", gameObject, _spinningGlowPos);
		_spinningGlowObj.transform.localScale = _spinningGlowScale;
		_spinningGlowScript = _spinningGlowObj.GetComponent<SpinningGlowScript>();
	}

	private void CreateTempBoostUnlockedPrefab()
	{
		// Boosts still need to be loaded, but are visible at first launch. So load the boosts prefab off screen to preload the atlas, then turn it off.
		GameObject boostTempObj = NGUICustomTools.LoadResourceToAnchor(ResourceDefs.RESULTS_MENU_UI + GetPrefabNameFromUnlockType(PlayerDefs.eUnlockType.UNLOCK_BOOSTS), gameObject, new Vector3(-10000, -10000, 0));
		// The preload object is not kept in a field and stays as an inactive child of this panel.
		boostTempObj.SetActive(false);
	}
	
	public void SetUnlockForLevel(int number)
	{
		// Only one unlocked item is shown at a time, so the previous one is destroyed before the
		// next is built.
		if(_unlockedItemObj != null)
		{
			Destroy(_unlockedItemObj);
		}
		
		PlayerDefs.eUnlockType unlockType = PlayerDefs.GetUnlockForLevel(number);
		SetStringsForUnlockType(unlockType);
		string prefabName = GetPrefabNameFromUnlockType(unlockType);
		
		// A type with no prefab name still gets its labels but no item.
		if(prefabName != null)
		{
			// Combo chain loads its prefab from the game HUD folder and boosts load from the
			// results menu folder. Neither branch sets up auto rotation or drag rotation.
			if(unlockType == PlayerDefs.eUnlockType.UNLOCK_COMBO_CHAIN)
			{
				_unlockedItemObj = NGUICustomTools.LoadResourceToAnchor(ResourceDefs.GAME_HUD_UI + prefabName, gameObject, _itemInitialPos);
				_unlockedItemObj.transform.localPosition = _itemInitialPos;
			}
			else if(unlockType == PlayerDefs.eUnlockType.UNLOCK_BOOSTS)
			{
				_unlockedItemObj = NGUICustomTools.LoadResourceToAnchor(ResourceDefs.RESULTS_MENU_UI + prefabName, gameObject, _itemInitialPos);
				_unlockedItemObj.transform.localPosition = _itemInitialPos;
			}
			else
			{
				// load takes care of instantiation
				_unlockedItemObj = NGUICustomTools.LoadResourceToAnchor(ResourceDefs.RESULTS_MENU_UI + "UnlockedItemPrefab", gameObject, _itemInitialPos);
				_unlockedItemObj.transform.localPosition = _itemInitialPos;
				
				// add the fruit
				GameObject itemObj = Instantiate(Resources.Load(ResourceDefs.RESULTS_MENU_UI + "UnlockItems/" + prefabName)) as GameObject;
				// The model is placed under AutoRotationHolder/DragRotationHolder at that holder's
				// origin: the outer holder spins and the inner holder takes touch rotation.
				itemObj.transform.parent = _unlockedItemObj.transform.Find("AutoRotationHolder/DragRotationHolder");
				itemObj.transform.localPosition = Vector3.zero;
				itemObj.transform.localScale = _itemInitialScale;
				itemObj.transform.localRotation = Quaternion.Euler(_itemInitialRotation);
				
				// set auto rotate for the fruit
				_unlockedItemAutoRotateObj = _unlockedItemObj.transform.Find("AutoRotationHolder").gameObject;
				// iTween RotateBy amounts are in whole turns, so y = 1 is one revolution about Y
				// every 5 seconds, looping at constant speed.
				iTween.RotateBy(_unlockedItemAutoRotateObj, iTween.Hash("amount", new Vector3(0f, 1f, 0f), "time", 5f, "looptype", "loop", "easetype", "linear"));
				
				// set drag rotate for the fruit
				_unlockedItemDragRotationScript = _unlockedItemObj.GetComponentInChildren<RotateObjectToTouchScript>();
				// Drag rotation starts off and is turned on only by TouchBeganHandler.
				_unlockedItemDragRotationScript.IsRotationEnabled = false;
				// Centres a 210x210 square on the item and adds 160 and 240, half of 320 and 480.
				// This gives x = 0 - 105 + 160 = 55 and y = 52 - 105 + 240 = 187, so the area
				// spans 55..265 by 187..397.
				_unlockedItemDragRotationScript.TouchArea = new Rect(_itemInitialPos.x - _highlightedTouchSize.x / 2f + 160f, _itemInitialPos.y - _highlightedTouchSize.y / 2f + 240f, _highlightedTouchSize.x, _highlightedTouchSize.y);
				// A separate copy of the same rect is kept for the touch-began test.
				_stopAutoRotationTouchRect = new Rect(_unlockedItemDragRotationScript.TouchArea.x, _unlockedItemDragRotationScript.TouchArea.y, _unlockedItemDragRotationScript.TouchArea.width, _unlockedItemDragRotationScript.TouchArea.height);
			}
		}
	}
	
	public void SetStringsForUnlockType(PlayerDefs.eUnlockType unlockType)
	{
		string titleStr = null;
		string descStr = null;
		string fruitUnlockedDescStr = null;
		
		// The description is built from three parts in order: the type's own text, one suffix
		// chosen below, and an optional pebbles note.
		int unlockEarnedCount = PlayerDefs.GetNumUnlocksEarned();
		int totalAvailableFruitThisGameCount = PlayerDefs.GetNumSpecialsPerGame();
		// Example: with three specials per game and the apple unlocked, the count shown is 4.
		if(PlayerDefs.IsUnlockTypeUnlocked(PlayerDefs.eUnlockType.UNLOCK_APPLE))
			totalAvailableFruitThisGameCount += 1; // to account for apple (available on that level, but not on this screen)

		// The first matching rule wins. A player's first unlock gets the look-out text whatever
		// its type, combo chain gets its own suffix, boosts and lime get none, and every other
		// type shows the fruit count per game.
		if(unlockEarnedCount == 1)
		{
			fruitUnlockedDescStr = TextDefs.TXT_UNLOCK_DESC_LOOK_OUT_FOR_IT;
		}
        else if(unlockType == PlayerDefs.eUnlockType.UNLOCK_COMBO_CHAIN)
        {
            fruitUnlockedDescStr = TextDefs.TXT_UNLOCK_DESC_COMBO_CHAIN_SND;
        }
        else if(unlockType == PlayerDefs.eUnlockType.UNLOCK_BOOSTS)
        {
            fruitUnlockedDescStr = string.Empty;
        }
        else if(unlockType == PlayerDefs.eUnlockType.UNLOCK_LIME)        // because of freeform bug (can't swap until faller lands)
        {
            fruitUnlockedDescStr = string.Empty;
        }
        else
        {
            // this is a fruit type unlock, tell how many fruits will be available per game now
			fruitUnlockedDescStr = string.Format(TextDefs.TXT_UNLOCK_DESC_NUM_FRUIT_PER_GAME, totalAvailableFruitThisGameCount);
		}
		
		// The pebbles note is added after a space whenever the saved player level equals the
		// pebbles level, even when the suffix above is empty.
		if(Managers.ApplicationManager.SavedData.PlayerLevel == GameDefs.PEBBLES_INTRODUCED_AT_LEVEL_NUM)
		{
			fruitUnlockedDescStr += " " + TextDefs.TXT_UNLOCK_DESC_PEBBLES_INTRODUCED;
		}
		
		// Types not listed here leave title and description null. String concatenation treats null
		// as empty, so the title becomes a leading space followed by the unlocked text.
		switch(unlockType)
		{
			case PlayerDefs.eUnlockType.UNLOCK_WATERMELON:
			titleStr = TextDefs.TXT_WATERMELON;
			descStr = TextDefs.TXT_WATERMELON_UNLOCKED_DESC;
			break;
			
			case PlayerDefs.eUnlockType.UNLOCK_APPLE:
			titleStr = TextDefs.TXT_APPLE;
			descStr = TextDefs.TXT_APPLE_UNLOCKED_DESC;
			break;
			
			case PlayerDefs.eUnlockType.UNLOCK_CHERRY:
			titleStr = TextDefs.TXT_CHERRY;
			descStr = TextDefs.TXT_CHERRY_UNLOCKED_DESC;
			break;
			
			case PlayerDefs.eUnlockType.UNLOCK_STRAWBERRY:
			titleStr = TextDefs.TXT_STRAWBERRY;
			descStr = TextDefs.TXT_STRAWBERRY_UNLOCKED_DESC;
			break;
			
			case PlayerDefs.eUnlockType.UNLOCK_BLUEBERRY:
			titleStr = TextDefs.TXT_BLUEBERRY;
			descStr = TextDefs.TXT_BLUEBERRY_UNLOCKED_DESC;
			break;
			
			case PlayerDefs.eUnlockType.UNLOCK_ORANGE:
			titleStr = TextDefs.TXT_ORANGE;
			descStr = TextDefs.TXT_ORANGE_UNLOCKED_DESC;
			break;
			
			case PlayerDefs.eUnlockType.UNLOCK_LIME:
			titleStr = TextDefs.TXT_LIME;
			descStr = TextDefs.TXT_LIME_UNLOCKED_DESC;
			break;

            case PlayerDefs.eUnlockType.UNLOCK_COMBO_CHAIN:
            titleStr = TextDefs.TXT_COMBO_CHAIN_LABEL;
            descStr = TextDefs.TXT_COMBO_CHAIN_UNLOCKED_DESC;
            break;

            case PlayerDefs.eUnlockType.UNLOCK_BOOSTS:
            titleStr = TextDefs.TXT_BOOSTS_MENU_TITLE;
            descStr = TextDefs.TXT_BOOSTS_UNLOCKED_DESC;
            break;

        }
		
		_unlockedTitleLabel.text = titleStr + " " + TextDefs.TXT_UNLOCKED;
		
		_unlockedDescLabel.text = descStr + fruitUnlockedDescStr;
		// The shadow label copies the finished text so the two labels match.
		_unlockedDescShadowLabel.text = _unlockedDescLabel.text;
		
	}
	
	/// <summary>
	/// Maps an unlock type to a prefab file name without its folder; callers add the folder prefix.
	/// Types not listed return null, and SetUnlockForLevel then loads nothing.
	/// </summary>
	public string GetPrefabNameFromUnlockType(PlayerDefs.eUnlockType unlockType)
	{
		string prefabName = null;
		
		switch(unlockType)
		{
			case PlayerDefs.eUnlockType.UNLOCK_LIME:
			prefabName = "UnlockLimeCubePrefab";
			break;
			
			case PlayerDefs.eUnlockType.UNLOCK_APPLE:
			prefabName = "UnlockAppleCubePrefab";
			break;

			case PlayerDefs.eUnlockType.UNLOCK_CHERRY:
			prefabName = "UnlockCherryCubePrefab";
			break;

			case PlayerDefs.eUnlockType.UNLOCK_WATERMELON:
			prefabName = "UnlockWatermelonCubePrefab";
			break;

			case PlayerDefs.eUnlockType.UNLOCK_ORANGE:
			prefabName = "UnlockOrangeCubePrefab";
			break;

			case PlayerDefs.eUnlockType.UNLOCK_BLUEBERRY:
			prefabName = "UnlockRaspberryCubePrefab";
			break;

			case PlayerDefs.eUnlockType.UNLOCK_STRAWBERRY:
			prefabName = "UnlockStrawberryCubePrefab";
			break;

            case PlayerDefs.eUnlockType.UNLOCK_COMBO_CHAIN:
            prefabName = "ComboChainPrefab";
            break;

            case PlayerDefs.eUnlockType.UNLOCK_BOOSTS:
            prefabName = "BoostsUnlockedPrefab";
            break;

            default:
			prefabName = null;
			break;
		}
		
		return prefabName;
	}
	
	protected void TouchBeganHandler(TouchEventArgs eventArgs)
	{
		// Example: on a screen 960 pixels high, a touch at (200, 600) becomes (100, 300), which
		// lies inside the fruit's 55..265 by 187..397 area.
		Vector2 unlockTouchPos = eventArgs.touchPosition * ( 480f / Screen.height ); // convert to 320x480
		
		// determine if the fruit was touched
		if(_stopAutoRotationTouchRect.Contains(unlockTouchPos))
		{
			// The null checks let the handler run when no fruit has been shown yet.
			if(_unlockedItemAutoRotateObj != null)
			{
			   // Pausing only the RotateBy tween keeps the current angle, so the spin resumes from
			   // there.
			   iTween.Pause(_unlockedItemAutoRotateObj, "RotateBy");
			}
			
			if(_unlockedItemDragRotationScript != null)
			{
			   _unlockedItemDragRotationScript.IsRotationEnabled = true;
			}
		}
	}
	
	protected void TouchEndedHandler(TouchEventArgs eventArgs)
	{
		// Runs on every touch end, wherever the touch began, and undoes both effects of
		// TouchBeganHandler.
		if(_unlockedItemAutoRotateObj != null)
		{
		   iTween.Resume(_unlockedItemAutoRotateObj, "RotateBy");
		}
		
		if(_unlockedItemDragRotationScript != null)
		{
		   _unlockedItemDragRotationScript.IsRotationEnabled = false;
		}
	}
	

}
