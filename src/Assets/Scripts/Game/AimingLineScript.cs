/*
 * Draws an animated dotted aiming line from a start point toward the player's current touch. Awake
 * creates twelve sprites under a holder child. While the holder is active, each frame slides the
 * sprites along its local x axis, wraps them at the line length, and shrinks and fades them with
 * distance. Touch events from the input manager track one touch id: its position rotates the
 * holder toward the touch, and the line shows only while the touch is at or above a scaled minimum
 * y, with a short delay on a fresh touch. OnEnable adds the event handlers and OnDisable removes
 * them and hides the line.
 */
using UnityEngine;
using System.Collections;

public class AimingLineScript : MonoBehaviour
{
	protected const int kNumSprsInLine = 12;
	protected const float kLineSpawnOffset = 0.0f;
	protected const float kLineSpeed = 3.25f;
	/// <summary>
	/// Scale used at x = 0; kEndScale is the scale reached at x = _lineLength.
	/// </summary>
	protected const float kStartScale = 20.0f;
	protected const float kEndScale = 8.0f;
	
	protected const float kActivateDelay = 0.1f;
	
	protected GameObject[] _lineObjArray;
	protected UISprite[] _lineObjScriptsArray;
	
	protected GameObject _aimingLineSpriteHolderObj;
	
	/// <summary>
	/// Distance in local units the sprites travel before wrapping; InitValuesBasedOnResolution adds
	/// the resolution offset's y to it.
	/// </summary>
	protected float _lineLength = 320 + 20;
	protected Vector3 _lineStartPosition = new Vector3(0,0,0);
	protected Vector3 _lineEndPosition = new Vector3(0,0,0);
	
	protected Vector3 _currentTouchPosition = new Vector3(0,0,0);
	protected Vector3 _lastTouchPosition = new Vector3(0,0,0);
	
	/// <summary>
	/// -1 means no touch owns the line; otherwise it holds the id of the touch that does.
	/// </summary>
	protected int _currentTouchIndex = -1;
	
	/// <summary>
	/// SetDeactivated clears this, so a pending delayed activation is dropped if the touch ends or
	/// falls below the threshold during the wait.
	/// </summary>
	protected bool _activateAfterDelayExpires = false;
	
	/// <summary>
	/// Scales GameDefs.MIN_TOUCH_Y_FOR_FIRE from a 480-pixel height to the current screen height,
	/// so on a 960-pixel screen the threshold doubles.
	/// </summary>
	protected float _minTouchYForShot = (float)Screen.height / 480.0f * GameDefs.MIN_TOUCH_Y_FOR_FIRE;
	
	protected Vector3 resolutionOffset = new Vector3(0,0,0);
	
	void Awake () 
	{
		// Must run before CreateLineObjects because the sprite spawn spacing uses the adjusted
		// _lineLength.
		InitValuesBasedOnResolution();
		
		_aimingLineSpriteHolderObj = transform.Find("AimingLineSpriteHolderObject").gameObject;
		
		CreateArrays();
		CreateLineObjects();
	}
	
	// Use this for initialization
	void Start() 
	{
		SetDeactivated();
	}
	
	void OnDestroy()
	{
	}
	
	void OnEnable()
	{
		Managers.ApplicationManager.InputManager.OnTouchBegan += TouchBeganHandler;
		Managers.ApplicationManager.InputManager.OnTouchEnded += TouchEndedHandler;
		Managers.ApplicationManager.InputManager.OnTouchMoved += TouchMovedHandler;
	}
	
	void OnDisable()
	{
		Managers.ApplicationManager.InputManager.OnTouchBegan -= TouchBeganHandler;
		Managers.ApplicationManager.InputManager.OnTouchEnded -= TouchEndedHandler;
		Managers.ApplicationManager.InputManager.OnTouchMoved -= TouchMovedHandler;
		
		// Releasing the id here means a touch that was held while disabled cannot keep controlling
		// the line afterwards.
		_currentTouchIndex = -1;
		SetDeactivated();
	}
	
	void OnApplicationPause(bool pause)
	{
		// On resume the tracked touch is dropped and the line hidden, so a touch held across the
		// pause does not keep it visible.
		if(!pause)
		{
			_currentTouchIndex = -1;
			SetDeactivated();
		}
	}
	
	private void InitValuesBasedOnResolution()
	{
		resolutionOffset = GameDefs.GetOffsetVectorForNGUIWidgets();
		
		_lineLength += resolutionOffset.y;
	}
	
	protected void CreateArrays()
	{
		_lineObjArray = new GameObject[kNumSprsInLine];
		_lineObjScriptsArray = new UISprite[kNumSprsInLine];
	}
	
	protected void CreateLineObjects()
	{
		for(int indx = 0; indx < kNumSprsInLine; indx++)
		{
			// Spaces sprites evenly along the line: with the base length 340 and a zero offset the
			// step is 340 / 12 ≈ 28.3, so the last sprite starts near 311.7.
			Vector3 spawnLocation = new Vector3(_lineLength / kNumSprsInLine * indx, 0.0f, 0.0f);
			GameObject lineSpriteObj = NGUICustomTools.LoadResourceToAnchor(ResourceDefs.GAME_HUD_UI + "AimingLineSpritePrefab", _aimingLineSpriteHolderObj, spawnLocation);
			UISprite lineSpriteObjScript = lineSpriteObj.GetComponent<UISprite>();
			
			_lineObjArray[indx] = lineSpriteObj;
			_lineObjScriptsArray[indx] = lineSpriteObjScript;
		}
	}
	
	void Update ()
	{
		if(!_aimingLineSpriteHolderObj.activeSelf)
		{
			return;
		}
		
		UpdateLineSprites();
	}
	
	protected void UpdateLineSprites()
	{
		foreach (UISprite lineSpriteScript in _lineObjScriptsArray)
		{
			lineSpriteScript.gameObject.transform.localPosition += new Vector3(kLineSpeed, 0.0f, 0.0f);
			
			//Reset position of sprite if sprite object is off the line
			if(lineSpriteScript.gameObject.transform.localPosition.x > _lineLength)
			{
				// Wrapping back to x = 0 keeps y and z; any overshoot past _lineLength is
				// discarded.
				lineSpriteScript.gameObject.transform.localPosition = new Vector3(0.0f, lineSpriteScript.gameObject.transform.localPosition.y, lineSpriteScript.gameObject.transform.localPosition.z);
			}
			
			//Scale the sprite object according to its position on the line
			float scaleDownBy = (kStartScale - kEndScale) * (1.0f - lineSpriteScript.gameObject.transform.localPosition.x / _lineLength) + kEndScale;
			// Scale falls linearly from 20 at the start to 8 at the end, so a sprite halfway along
			// is 14; z scale is set to 0.
			lineSpriteScript.gameObject.transform.localScale = new Vector3(scaleDownBy, scaleDownBy, 0.0f);
			
			//Set alpha of sprite object
			float lineLengthMinusObjXPos = _lineLength - lineSpriteScript.gameObject.transform.localPosition.x;
			// Alpha falls linearly from 1.0 at the start to 0.2 at the end, giving 0.6 at half
			// length.
			float alphaValue = (lineLengthMinusObjXPos / _lineLength) * (1.0f - 0.2f) + 0.2f;
			lineSpriteScript.alpha = alphaValue;
		}
	}
	
	public void SetLineStartPosition(Vector2 lineStartPosition)
	{
		// The Vector2 sum is stored as a Vector3 with z = 0 and also moves this object, so SetLine
		// measures its angle from this same point.
		_lineStartPosition = lineStartPosition + 
							new Vector2(_aimingLineSpriteHolderObj.transform.localPosition.x, _aimingLineSpriteHolderObj.transform.localPosition.y);
		
		transform.localPosition = _lineStartPosition;
	}
	
	protected void SetLineEndPositionFromCurrentTouch()
	{
		Vector3 touchPointsPosition = GameDefs.PixelsToPoints(_currentTouchPosition);
		
		// Converts the touch from pixels to points, then subtracts half of
		// GameDefs.RESOLUTION_WIDTH and RESOLUTION_HEIGHT plus the widget offset, making the end
		// point relative to the screen centre.
		_lineEndPosition = touchPointsPosition - new Vector3(GameDefs.RESOLUTION_WIDTH/2 + resolutionOffset.x, GameDefs.RESOLUTION_HEIGHT/2 + resolutionOffset.y, 0);
	}
	
	public void SetLine()
	{
		float angle = 0.0f;
		// Atan2 of the start-to-end vector gives the angle in degrees, so an end point straight
		// above the start gives 90. Rotating the holder by it points the sprites' travel axis at
		// the touch.
		angle = Mathf.Atan2(_lineEndPosition.y - _lineStartPosition.y, _lineEndPosition.x - _lineStartPosition.x) * Mathf.Rad2Deg;
		
		_aimingLineSpriteHolderObj.transform.localRotation = Quaternion.Euler(new Vector3(0, 0, angle));
	}
	
	protected void SetActiveWithDelay(float delayTime)
	{
		// Returns early when the line is already visible, so no extra coroutine is started.
		if(_aimingLineSpriteHolderObj.activeSelf)
		{
			return;
		}
		
		_activateAfterDelayExpires = true;
		
		StartCoroutine(SetActiveDelayCoroutine());
	}
	
	protected IEnumerator SetActiveDelayCoroutine()
	{
		yield return new WaitForSeconds(kActivateDelay);
		
		
		// The flag is checked again after the wait because SetDeactivated may have run in the
		// meantime.
		if(_activateAfterDelayExpires)
		{
			SetActive();
		}
	}
	
	protected void SetActive()
	{
		_aimingLineSpriteHolderObj.SetActive(true);
	}
	
	protected void SetDeactivated()
	{
		_activateAfterDelayExpires = false;
		_aimingLineSpriteHolderObj.SetActive(false);
	}
	
	protected void TouchBeganHandler(TouchEventArgs eventArgs)
	{
		//TouchBegan event can be sent if touches do not move
		
		if(_currentTouchIndex == -1)
		{
			// Only a touch that arrives while none is tracked claims the line; later touches are
			// ignored until it ends.
			_currentTouchIndex = eventArgs.touchId;
			_currentTouchPosition = eventArgs.touchPosition;
			
			SetLineEndPositionFromCurrentTouch();
			SetLine();
			
			if(_currentTouchPosition.y >= (_minTouchYForShot))
			{
				SetActiveWithDelay( kActivateDelay );
			}
		}
		
		// Copies the tracked position even when the event came from another touch, so untracked
		// touches never move _lastTouchPosition.
		_lastTouchPosition = _currentTouchPosition;
	}
	
	protected void TouchMovedHandler(TouchEventArgs eventArgs)
	{
		//TouchMoved only received when touch is moving
		if(_currentTouchIndex == eventArgs.touchId)
		{
			_currentTouchPosition = eventArgs.touchPosition;
			
			SetLineEndPositionFromCurrentTouch();
			SetLine();
			
			//check for touch becoming active/not active
			if(_currentTouchPosition.y >= _minTouchYForShot && _lastTouchPosition.y < _minTouchYForShot)
			{
				// Crossing upward between two move events shows the line at once, without the
				// delay used when a touch begins.
				SetActive();
			}
			else if(_currentTouchPosition.y < _minTouchYForShot && _lastTouchPosition.y >= _minTouchYForShot)
			{
				SetDeactivated();
			}
		}
		
		_lastTouchPosition = _currentTouchPosition;
	}
	
	protected void TouchEndedHandler(TouchEventArgs eventArgs)
	{
		//Event for final position of touch
		if(_currentTouchIndex == eventArgs.touchId)
		{
			// Releasing the id lets the next TouchBegan claim the line.
			_currentTouchIndex = -1;
			SetDeactivated();
		}
		
		_lastTouchPosition = _currentTouchPosition;
	}
}
