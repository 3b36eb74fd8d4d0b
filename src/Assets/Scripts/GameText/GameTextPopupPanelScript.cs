using UnityEngine;
using System;

public class GameTextPopupPanelScript : MonoBehaviour 
{
	protected const int 	kMaxDepthOfPopup 		= -40;

	
	protected Camera 					_uiCamera;
	protected UIPanel 					_gameTextPopupManagerPanel;
	protected ObjectPoolScript 			_objectPoolScript;
	protected int						_popupDepth;
	
		
	private void Awake()
	{
		_gameTextPopupManagerPanel = gameObject.GetComponent<UIPanel>();	
	}
	
	
	private void Start()
	{
		// Both lookups happen in Start, so no popup can be created before Start has run.
		_uiCamera 			= GameObject.FindWithTag("NGUICamera").camera;
		_objectPoolScript 	= GameObject.FindWithTag("ObjectPool").GetComponent<ObjectPoolScript>();
		
	}
	
	
	private void Update()
	{
	}
	
	#region Private Methods
	
	protected GameObject CreatePopup(string prefabStr, Vector3 worldPosition)
	{
		// Grab the popup from the pool
		GameObject popupObj = _objectPoolScript.GetObjectForType(prefabStr, false);
		
		// Add it to this panel
		_gameTextPopupManagerPanel.AddWidget(popupObj.GetComponent<UIWidget>());
		
		// Set its parent
		popupObj.transform.parent = gameObject.transform;
		
		// Position it correctly (offset from the target coordinates)
		popupObj.transform.position = CalculatePopupPosition(worldPosition);
		// The world position above sets z to 0; the local z is then replaced with a fresh depth so
		// popups don't share one.
		popupObj.transform.localPosition = new Vector3(popupObj.transform.localPosition.x, popupObj.transform.localPosition.y, GetNewPopupDepth());
		
		// Set its object pool so it can repool itself
		popupObj.GetComponent<TextPopupScript>().ObjectPool = _objectPoolScript;
		
		return popupObj;
	}
	
	protected Vector3 CalculatePopupPosition(Vector3 worldPosition)
	{
		// Projected through the main camera, clamped in viewport space, then mapped back through
		// the UI camera.
		Vector3 viewPosition = Camera.mainCamera.WorldToViewportPoint(worldPosition);
		
		// Clamp it so it'll always show up on the screen
		float clamp = 0.2f;
		if(viewPosition.x < clamp) 	
			viewPosition.x = clamp;
		else if(viewPosition.x > 1 - clamp) 
			viewPosition.x = 1 - clamp;

		if(viewPosition.y < clamp) 
			viewPosition.y = clamp;
		else if (viewPosition.y > 1 - clamp) 
			viewPosition.y = 1 - clamp;
		
		// Convert to the coordinates that the NGUI camera is at (different from the actual main camera)
		viewPosition = _uiCamera.ViewportToWorldPoint(viewPosition);
		viewPosition = new Vector3(viewPosition.x, viewPosition.y, 0);
		
		return viewPosition;
		
	}
	
	/// <summary>
	/// Counts down -1, -2, ... -40; the next call gives -41, which resets to 0, so returned depths
	/// stay within 0 to -40.
	/// </summary>
	protected int GetNewPopupDepth()
	{
		_popupDepth--;
		
		if(_popupDepth < kMaxDepthOfPopup)
		{
			_popupDepth = 0;
		}
		
		return _popupDepth;
	}
	
	#endregion
	
	
	#region Public Methods
	
	public GameObject AddStartGamePopup()
	{
		// Vector3.zero still goes through the camera projection and clamping like any other world
		// position.
		GameObject popupObj = CreatePopup("StartPopupPrefab", Vector3.zero);
		
		// Start the animation
		StartTextPopupScript startPopup = popupObj.GetComponent<StartTextPopupScript>();
		startPopup.StartAnim();

		return popupObj;
	}

	
	public GameObject AddComboPopup(ComboEventArgs eventArgs)
	{
		GameObject popupObj = CreatePopup("ComboPopupPrefab", eventArgs.ComboPosition);
		
		// Set the values
		TextPopupScript popup = popupObj.GetComponent<TextPopupScript>();
		// For example a count of 3 gives the label followed by " x3".
		popup.SetTitle(TextDefs.TXT_COMBO_POPUP_LABEL + " x" + eventArgs.ComboCount);
		popup.SetPoints(eventArgs.ComboPoints);
		
		// Start the animation
		popup.StartAnim();
		
		return popupObj;
	}
	
	public GameObject AddCloseShavePopup(ScoreEventArgs eventArgs)
	{
		GameObject popupObj = CreatePopup("CloseShavePopupPrefab", eventArgs.Position);
		
		// Set the values
		TextPopupScript popup = popupObj.GetComponent<TextPopupScript>();
		popup.SetTitle(TextDefs.TXT_CLOSE_SHAVE_POPUP_LABEL);
		popup.SetPoints(eventArgs.Points);
		
		// Start the animation
		popup.StartAnim();
		
		return popupObj;
	}
	
	public GameObject AddHitBadItemPopup(ScoreEventArgs eventArgs)
	{
		GameObject popupObj = CreatePopup("HitBadPopupPrefab", eventArgs.Position);
		
		// Set the values
		TextPopupScript popup = popupObj.GetComponent<TextPopupScript>();
		popup.SetPoints(eventArgs.Points);
		
		// Start the animation
		popup.StartAnim();
		
		return popupObj;
	}
	
	public GameObject AddBombPopup(BombComboEventArgs eventArgs)
	{
		// Create the popup
		GameObject popupObj = CreatePopup(
			"BombPopupPrefab", 
			eventArgs.BlastObj.transform.position + new Vector3(5,5,0));
		
		// Set the values
		TextPopupScript popup = popupObj.GetComponent<TextPopupScript>();
		popup.SetTitle(TextDefs.TXT_BOMB_COMBO_POPUP_LABEL + " x" + eventArgs.Count);
		popup.SetPoints(eventArgs.Points);
		
		// Start the animation
		popup.AppearWithoutFade();
		
		return popupObj;
	}
	
	public GameObject AddMegaCubeBonusPopup(ScoreEventArgs eventArgs)
	{
		// A fixed world point, projected and clamped like the event positions.
		GameObject popupObj = CreatePopup("MegaCubeBonusPopupPrefab", new Vector3(0, 150, 0));
		
		// Set the values
		TextPopupScript popup = popupObj.GetComponent<TextPopupScript>();
		popup.SetTitle(TextDefs.TXT_MEGA_BONUS_POPUP_LABEL);
		popup.SetPoints(eventArgs.Points);
		
		// Start the animation
		popup.StartAnim();
		
		return popupObj;
	}
	
	#endregion
}
