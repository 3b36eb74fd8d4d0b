using UnityEngine;

public class TutorialPanelScript : MonoBehaviour 
{	
	// Touch line
	protected GameObject		_touchLineObj;	
	protected UITexture[]		_touchLineTextures;
	protected Vector3 			_touchLinePos 				= new Vector3(0f, GameDefs.MIN_TOUCH_Y_FOR_FIRE - 240 + 5 , 0f);
	protected Vector3 			_touchLineScale 			= new Vector3(20f, 6f, 0f);
	protected int 	  			_numTouchLines				= 16;
	protected int	  			_distBetweenTouchLines 		= 32;
	
	
	private void Awake()
	{
		InitPositions();
		
		CreateTouchLine();
	}
	
	private void Start()
	{		
		// Start as invisible 
		SetTouchLineAlpha(0f);
	}
	
	protected void InitPositions()
	{
		// Get the offset vector 
		Vector3 offsetVector 	= GameDefs.GetOffsetVectorForNGUIWidgets();
		
		// Remove the offset so the ui element animates from below the screen
		_touchLinePos 	-= new Vector3(0f, offsetVector.y, 0f);
	}
	
	protected void CreateTouchLine()
	{
		_touchLineObj = NGUICustomTools.LoadResourceToAnchor(
			ResourceDefs.GAME_HUD_UI + "TutorialLinePrefab", 
			gameObject, _touchLinePos);
		
		// Left-most tutorial line
		Vector3 newPos = new Vector3(-210f, 0f, 0f);
	
		GameObject tutorialTouchLineTexture;	
		for (int i = 0; i < _numTouchLines; i++) 
		{
			// Create texture
			tutorialTouchLineTexture = Instantiate(Resources.Load(ResourceDefs.GAME_HUD_UI + "TutorialLineTexturePrefab")) as GameObject;
			
			// Add to the parent's node
			tutorialTouchLineTexture.transform.parent = _touchLineObj.transform;
			
			// Set the local position
			tutorialTouchLineTexture.transform.localPosition = newPos;
			
			// Set the scale
			tutorialTouchLineTexture.transform.localScale = _touchLineScale;

			// Adjust position for the next line		
			newPos.x += _distBetweenTouchLines;
		}
		
		// Save the array for textures for later animation and setting
		_touchLineTextures 	= _touchLineObj.GetComponentsInChildren<UITexture>();
	}

	protected void SetTouchLineAlpha(float val)
	{
		// Set all of the textures' alpha
		foreach(UITexture tex in _touchLineTextures)
		{
			tex.alpha = val;
		}
	}
	
	public void AnimateTouchLineIn()
	{
		// Doesn't stop a running fade-out, unlike AnimateTouchLineOut.
		iTween.ValueTo(gameObject, iTween.Hash( "onupdate",	"SetTouchLineAlpha", 	"onupdatetarget", 		gameObject, 	"from", 0, 	"to", 1, "time", 1f, "easetype", "easeOutSine"));
	}
	
	public void AnimateTouchLineOut()
	{
		// Cancels a running fade-in so two tweens don't drive the alpha; the fade-out always
		// starts from 1, so a partial fade-in jumps to full.
		iTween.Stop(gameObject);
		iTween.ValueTo(gameObject, iTween.Hash( "onupdate",	"SetTouchLineAlpha", 	"onupdatetarget", 		gameObject, 	"from", 1, 	"to", 0, "time", 1f, "easetype", "easeInSine"));
	}
}
