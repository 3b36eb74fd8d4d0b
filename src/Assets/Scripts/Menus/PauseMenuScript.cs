/*
 * Builds the pause menu's buttons and audio checkboxes, slides the menu on and off screen, and
 * turns button presses into delegate calls for its owner. Awake scales the layout positions and
 * instantiates the buttons. Start disables their colliders, syncs the checkboxes with the audio
 * settings and parks the menu half a screen up. Colliders are enabled only when the slide on
 * finishes and are disabled as soon as the slide off starts. Both slide tweens ignore time scale,
 * so they still play when Time.timeScale is zero.
 */
using UnityEngine;

public class PauseMenuScript : MonoBehaviour 
{
	public delegate void AnimCompleteEventHandler();
	public delegate void NavigationEventHandler();
	/// <summary>
	/// These are plain public delegate fields, not events: assigning with = replaces any earlier
	/// handler. Each one is checked for null before it is called.
	/// </summary>
	public AnimCompleteEventHandler OnAnimOffEvent;
	public NavigationEventHandler NavigateHomeEvent;
	public NavigationEventHandler NavigateReplayEvent;
	public NavigationEventHandler NavigateResumeEvent;
	
	protected GameObject 	_homeBtnObject;
	protected GameObject 	_replayBtnObj;
	protected GameObject 	_resumeBtnObj;
	protected GameObject 	_musicBtnObj;
	protected GameObject 	_soundFXBtnObj;
	protected GameObject 	_titleLabelObj;
	
	/// <summary>
	/// These offsets are design values in local units. InitPositions scales their x and y by the
	/// global scale adjust once and leaves z at -1.
	/// </summary>
	protected Vector3 		_homeBtnPos			= new Vector3(-84, -35, -1);
	protected Vector3 		_replayBtnPos		= new Vector3(0, -35, -1);
	protected Vector3 		_resumeBtnPos		= new Vector3(84, -35, -1);
	
	protected Vector3 		_musicBtnPos		= new Vector3(38, 27, -1);
	protected Vector3 		_soundFXBtnPos		= new Vector3(-38, 27, -1);
	protected float 		_gameObjZ			= -50;
	
	private static float 	_ANIM_DURATION 		= 0.2F;
	
	private void Awake()
	{
		// Initialize button positions based on screen resolution
		InitPositions();
		
		// Create the buttons
		CreateButtons();
	}


	/// <summary>
	/// Runs after Awake, so the buttons created there already exist when their colliders are
	/// disabled.
	/// </summary>
	private void Start()
	{
		// Make sure the buttons are deactivated until the animation finishes
		ActivateButtons(false);
		
		// Set the sound checkbox buttons' values
		_musicBtnObj.GetComponent<UICheckbox>().isChecked 	= Managers.AudioManager.IsSoundTrack;
		_soundFXBtnObj.GetComponent<UICheckbox>().isChecked 	= Managers.AudioManager.IsSoundFX;
		
		// Title label
		InitTitleLabel();
		
		// Move down to only display nav bar
		transform.localPosition = new Vector3(0, Screen.height / 2, _gameObjZ);
	}
	
	/// <summary>
	/// Must run before CreateButtons, because the buttons are instantiated at these positions.
	/// Calling it a second time would scale them twice.
	/// </summary>
	protected void InitPositions()
	{
		_homeBtnPos.x 			*= NGUICustomTools.GetGlobalScaleAdjust();
		_homeBtnPos.y 			*= NGUICustomTools.GetGlobalScaleAdjust();
		_replayBtnPos.x 		*= NGUICustomTools.GetGlobalScaleAdjust();
		_replayBtnPos.y 		*= NGUICustomTools.GetGlobalScaleAdjust();
		_resumeBtnPos.x 		*= NGUICustomTools.GetGlobalScaleAdjust();
		_resumeBtnPos.y 		*= NGUICustomTools.GetGlobalScaleAdjust();

		_musicBtnPos.x			*= NGUICustomTools.GetGlobalScaleAdjust();
		_musicBtnPos.y			*= NGUICustomTools.GetGlobalScaleAdjust();
		_soundFXBtnPos.x		*= NGUICustomTools.GetGlobalScaleAdjust();
		_soundFXBtnPos.y		*= NGUICustomTools.GetGlobalScaleAdjust();
	}
	
	
	
	/// <summary>
	/// Scales only the title's y offset and keeps x and z; for example, y 60 with a scale adjust of
	/// 1.5 becomes 90.
	/// </summary>
	protected void InitTitleLabel()
	{
		_titleLabelObj = gameObject.transform.FindChild("TitleLabel").gameObject;
		if(_titleLabelObj)
		{
			// Set the title string
			_titleLabelObj.GetComponent<UILabel>().text = TextDefs.TXT_TITLE_PAUSE_MENU;
			
			//Set position for scale adjust
			Vector3 newPos	= new Vector3(
				_titleLabelObj.transform.localPosition.x,
				_titleLabelObj.transform.localPosition.y * NGUICustomTools.GetGlobalScaleAdjust(),
				_titleLabelObj.transform.localPosition.z);
			_titleLabelObj.transform.localPosition = newPos;
		}
	}

	/// <summary>
	/// Each button's UIButtonMessage is retargeted to this object and pointed at a handler by name.
	/// The private handlers below are reached by message, so renaming one without updating its
	/// string breaks that button.
	/// </summary>
	protected void CreateButtons()
	{
		// Create the warning button
		_homeBtnObject = NGUICustomTools.LoadResourceToAnchor( ResourceDefs.SHARED_BUTTONS_UI + "HomeBtnPrefab", gameObject, _homeBtnPos);
		_replayBtnObj = NGUICustomTools.LoadResourceToAnchor( ResourceDefs.SHARED_BUTTONS_UI + "RetryBtnPrefab", gameObject, _replayBtnPos );
		_resumeBtnObj = NGUICustomTools.LoadResourceToAnchor( ResourceDefs.SHARED_BUTTONS_UI + "ContinueBtnPrefab", gameObject, _resumeBtnPos );
		_musicBtnObj = NGUICustomTools.LoadResourceToAnchor( ResourceDefs.SHARED_BUTTONS_UI + "MusicCheckboxPrefab", gameObject, _musicBtnPos );
		_soundFXBtnObj = NGUICustomTools.LoadResourceToAnchor( ResourceDefs.SHARED_BUTTONS_UI + "SoundCheckboxPrefab", gameObject, _soundFXBtnPos );

		// Make sure the buttons' UIButtonMessage targets are the correct object
		_homeBtnObject.GetComponent<UIButtonMessage>().target 	= gameObject;
		_replayBtnObj.GetComponent<UIButtonMessage>().target = gameObject;
		_resumeBtnObj.GetComponent<UIButtonMessage>().target = gameObject;
		_musicBtnObj.GetComponent<UIButtonMessage>().target = gameObject;
		_soundFXBtnObj.GetComponent<UIButtonMessage>().target = gameObject;

		// Connect the UIButtonMessages with the correct functions
		_homeBtnObject.GetComponent<UIButtonMessage>().functionName = "MainMenuButtonPressed";
		_replayBtnObj.GetComponent<UIButtonMessage>().functionName = "ReplayButtonPressed";
		_resumeBtnObj.GetComponent<UIButtonMessage>().functionName = "ResumeButtonPressed";
		_musicBtnObj.GetComponent<UIButtonMessage>().functionName = "MusicCheckboxPressed";
		_soundFXBtnObj.GetComponent<UIButtonMessage>().functionName = "SoundFXCheckboxPressed";
	}

	/// <summary>
	/// Escape acts as Resume even during a slide, because this check does not look at the
	/// colliders' state.
	/// </summary>
	public void Update()
	{
		if(Input.GetKeyDown(KeyCode.Escape) && null != NavigateResumeEvent)
		{
			NavigateResumeEvent();
		}
	}
	
	/// <summary>
	/// Slides up to half the screen height in local space over 0.2 s and disables the buttons at
	/// once. OnAnimOffEvent fires when the tween completes.
	/// </summary>
	public void SlideMenuOffScreen()
	{
		iTween.MoveTo(gameObject, iTween.Hash("y", Screen.height / 2, "islocal", true, "time", 
			_ANIM_DURATION, "easetype", "easeInSine", 
			"oncompletetarget", gameObject, "oncomplete", "SlideMenuOffScreenComplete", "ignoretimescale", true));
		
		ActivateButtons(false);
	}
	
	/// <summary>
	/// The buttons stay disabled until SlideMenuOnScreenComplete re-enables them at the end of the
	/// slide.
	/// </summary>
	public void SlideMenuOnScreen()
	{
		iTween.MoveTo(gameObject, iTween.Hash("y", 0, "islocal", true, "time", 
			_ANIM_DURATION, "easetype", "easeOutSine", 
			"oncompletetarget", gameObject, "oncomplete", "SlideMenuOnScreenComplete", "ignoretimescale", true));
	}
	
	
	private void SlideMenuOffScreenComplete()
	{
		if(null != OnAnimOffEvent)
		{
			OnAnimOffEvent();
		}
	}
	
	private void SlideMenuOnScreenComplete()
	{
		ActivateButtons(true);
	}
	
	/// <summary>
	/// Toggles only the colliders, so the buttons stay visible but no longer receive presses.
	/// </summary>
	public void ActivateButtons(bool activate)
	{
		_homeBtnObject.collider.enabled = activate;
		_replayBtnObj.collider.enabled = activate;
		_resumeBtnObj.collider.enabled = activate;
		_musicBtnObj.collider.enabled = activate;
		_soundFXBtnObj.collider.enabled = activate;
	}
	
	#region UI Button Events
	
	
	private void ResumeButtonPressed()
	{
		// Invoke the event
		if(null != NavigateResumeEvent)
		{
			NavigateResumeEvent();
		}
	}
	
	/// <summary>
	/// Any recording is stopped before the replay handler runs, and only when Everyplay is enabled.
	/// </summary>
	private void ReplayButtonPressed()
	{
		// Stop any gameplay recording
		if(AppDefs.IsEveryplayEnabled())
		{
			Everyplay.SharedInstance.StopRecording();
		}
		
		if(null != NavigateReplayEvent)
		{
			NavigateReplayEvent();
		}
	}
	
	private void MainMenuButtonPressed()
	{
		// Stop any gameplay recording
		if(AppDefs.IsEveryplayEnabled())
		{
			Everyplay.SharedInstance.StopRecording();
		}
		
		if(null != NavigateHomeEvent)
		{
			NavigateHomeEvent();
		}
	}
	
	#endregion
	
	#region Music Checkbox
	/// <summary>
	/// Flips the music flag and saves it immediately. Turning music off stops the soundtrack with
	/// no fade; turning it on starts nothing here.
	/// </summary>
	protected void MusicCheckboxPressed ()
	{
		Managers.AudioManager.IsSoundTrack = !Managers.AudioManager.IsSoundTrack;
		Managers.ApplicationManager.SavedData.SaveData();
		
		if(!Managers.AudioManager.IsSoundTrack)
		{
			Managers.AudioManager.StopSoundtrack(0.0F);
		}
	}
	#endregion
	#region Soundfx Checkbox
	/// <summary>
	/// Flips the sound effects flag and saves it. Turning effects off stops all of them; turning
	/// them on restarts the looping sea waves sound.
	/// </summary>
	protected void SoundFXCheckboxPressed ()
	{
		Managers.AudioManager.IsSoundFX = !Managers.AudioManager.IsSoundFX;
		Managers.ApplicationManager.SavedData.SaveData();
		
		if(!Managers.AudioManager.IsSoundFX)
		{
			Managers.AudioManager.StopAllSFX();
		}
		else
		{
			AudioClip seaWaves 	= Resources.Load(AudioDefs.SFX_SEA_WAVES) as AudioClip;
			Managers.AudioManager.PlaySFX(seaWaves, true, AudioDefs.SFX_V_SEA_WAVES);
		}
	}
	#endregion
}
