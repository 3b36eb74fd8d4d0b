/*
 * Turns gameplay events into HUD feedback: text popups for specials, combos, close shaves, bad
 * hits, bomb combos and mega cubes, plus border overlays for bullet time, freeze and bad hits.
 * Awake builds the popup panel and the three borders; Start finds the game, wave and score
 * managers by tag and subscribes, and OnDestroy unsubscribes. The bullet time and freeze borders
 * tween between an oversized hidden scale and an on-screen scale. Flags checked after short waits
 * let the latest start or end win when both arrive close together. Bomb combo popups are tracked
 * per blast object so that repeat hits update a single popup.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class GameOverlayAndPopupManagerScript : MonoBehaviour 
{
	protected const float _SPECIAL_POPUP_Z = 3.0f;
	protected const float _BORDER_POS_Z = 100.0f;
	/// <summary>
	/// Bullet time and freeze borders tween between these two pairs: the off-screen pair is their
	/// hidden resting size and the on-screen pair their shown size.
	/// </summary>
	protected const float _BORDER_ON_SCREEN_SCALE_X = 10.39f;
	protected const float _BORDER_ON_SCREEN_SCALE_Y = 8.87498f;
	protected const float _BORDER_OFF_SCREEN_SCALE_X = 21.0f;
	protected const float _BORDER_OFF_SCREEN_SCALE_Y = 18.0f;
	
	protected GameObject _gameTextPopupPanelObj;
	protected GameObject _doublePointsPopup;
	protected GameObject _rapidFirePopup;
	protected GameObject _bulletTimePopup;
	protected GameObject _freezePopup;
	protected GameObject _tinyCubesPopup;
	
	protected GameObject _bulletTimeBorder;
	protected GameObject _freezeBorder;
	protected GameObject _hitBadBorder;
	
	/// <summary>
	/// Maps each blast object to its bomb combo popup; an entry is added on the blast's first combo
	/// event and removed when that blast's combo finishes.
	/// </summary>
	protected Dictionary<GameObject, GameObject> _bombComboPopupList;
	
	protected GameScript _gameScript;
	protected WaveManager _waveMgrScript;
	protected ScoreManagerScript _scoreMgrScript;
	protected GameTextPopupPanelScript _gameTextPopupPanelScript;
	protected ObjectPoolScript _objectPoolScript;
	
	/// <summary>
	/// These are true from a special's start until its end. The coroutines re-check them after
	/// waiting, so an end landing during the wait cancels a pending scale-in, and a new start
	/// cancels a pending scale-out.
	/// </summary>
	protected bool _inBulletTime;		
	protected bool _inFreeze;			
	
	void Awake ()
	{
		// Runs in Awake so the panel and border objects exist before Start, here or elsewhere,
		// touches them.
		CreateTextPopupManager();
		CreateOverlays();
		
		_bombComboPopupList = new Dictionary<GameObject, GameObject>();
	}
	
	void Start ()
	{
		_gameScript = GameObject.FindWithTag("Game").GetComponent<GameScript>();
		_waveMgrScript = GameObject.FindWithTag("WaveManager").GetComponent<WaveManager>();
		_scoreMgrScript = GameObject.FindWithTag("ScoreManager").GetComponent<ScoreManagerScript>();
		_objectPoolScript = GameObject.FindWithTag("ObjectPool").GetComponent<ObjectPoolScript>();
		
		// Borders stay hidden at the off-screen scale until a special starts; they are centred in
		// x and y but keep their prefab depth.
		_bulletTimeBorder.SetActive(false);
		_freezeBorder.SetActive(false);
		_hitBadBorder.SetActive(false);
		
		_bulletTimeBorder.transform.position = new Vector3( 0.0f, 0.0f, _bulletTimeBorder.transform.position.z );
		_freezeBorder.transform.position = new Vector3( 0.0f, 0.0f, _freezeBorder.transform.position.z );		
		_hitBadBorder.transform.position = new Vector3( 0.0f, 0.0f, _hitBadBorder.transform.position.z );
		
		_freezeBorder.transform.localScale = new Vector3( _BORDER_OFF_SCREEN_SCALE_X, _BORDER_OFF_SCREEN_SCALE_Y, 1.0f );
		_bulletTimeBorder.transform.localScale = new Vector3( _BORDER_OFF_SCREEN_SCALE_X, _BORDER_OFF_SCREEN_SCALE_Y, 1.0f );
		
		// Handlers are attached only for managers whose component was found, matching the checks
		// in OnDestroy.
		if ( _gameScript ){
			_gameScript.GameStartingEvent +=  new GameScript.GameEventHandler( GameStartEventHandler );
		}
		
		if ( _waveMgrScript ){
			_waveMgrScript.SpecialStartEvent += new WaveManager.SpecialHandler( SpecialStartEventHandler );
			_waveMgrScript.SpecialEndEvent += new WaveManager.SpecialHandler( SpecialEndEventHandler );
		}
		
		if ( _scoreMgrScript ){
			_scoreMgrScript.ComboEvent += new ScoreManagerScript.ComboEventHandler( ComboEventHandler );
			_scoreMgrScript.CloseShaveEvent += new ScoreManagerScript.CloseShaveEventHandler( CloseShaveEventHandler );
			_scoreMgrScript.HitBadItemEvent += new ScoreManagerScript.HitItemEventHandler( HitBadItemEventHandler );
			_scoreMgrScript.BombComboEvent += new ScoreManagerScript.BombComboEventHandler( BombComboEventHandler );
			_scoreMgrScript.BombComboFinishedEvent += new ScoreManagerScript.BombComboEventHandler( BombComboFinishedEventHandler );
			_scoreMgrScript.MegaCubeExplodeEvent += new ScoreManagerScript.MegaCubeExplodeEventHandler( MegaCubeExplodeEventHandler );
		}
	}
	
	void OnDestroy()
	{
		if ( _gameScript ){
			// A new delegate for the same method and target compares equal, so this removes the
			// handler added in Start.
			_gameScript.GameStartingEvent -=  new GameScript.GameEventHandler( GameStartEventHandler );
		}
		
		if ( _waveMgrScript ){
			_waveMgrScript.SpecialStartEvent -= new WaveManager.SpecialHandler( SpecialStartEventHandler );
			_waveMgrScript.SpecialEndEvent -= new WaveManager.SpecialHandler( SpecialEndEventHandler );
		}
		
		if ( _scoreMgrScript ){
			_scoreMgrScript.ComboEvent -= new ScoreManagerScript.ComboEventHandler( ComboEventHandler );
			_scoreMgrScript.CloseShaveEvent -= new ScoreManagerScript.CloseShaveEventHandler( CloseShaveEventHandler );
			_scoreMgrScript.HitBadItemEvent -= new ScoreManagerScript.HitItemEventHandler( HitBadItemEventHandler );
			_scoreMgrScript.BombComboEvent -= new ScoreManagerScript.BombComboEventHandler( BombComboEventHandler );
			_scoreMgrScript.BombComboFinishedEvent -= new ScoreManagerScript.BombComboEventHandler( BombComboFinishedEventHandler );
			_scoreMgrScript.MegaCubeExplodeEvent -= new ScoreManagerScript.MegaCubeExplodeEventHandler( MegaCubeExplodeEventHandler );
		}
		
		// The panel is loaded under the NGUI anchor, not made a child here, so it is destroyed
		// explicitly; the borders are parented to this object in CreateOverlays and go with it.
		Destroy( _gameTextPopupPanelObj );
	}
	
	protected void CreateTextPopupManager ()
	{
		_gameTextPopupPanelObj = NGUICustomTools.LoadResourceToAnchor( ResourceDefs.GAME_TEXT_POPUP_UI + "GameTextPopupPanelPrefab", GameObject.FindWithTag( "NGUIAnchor" ), Vector3.zero );
		_gameTextPopupPanelScript = _gameTextPopupPanelObj.GetComponent<GameTextPopupPanelScript>();
	}
	
	protected void CreateOverlays ()
	{
		_bulletTimeBorder = Instantiate( Resources.Load( ResourceDefs.GAME_OVERLAYS + "BulletTimeBorderPrefab" ) ) as GameObject;
		_freezeBorder = Instantiate( Resources.Load( ResourceDefs.GAME_OVERLAYS + "FrozenBorderPrefab" ) ) as GameObject;
		_hitBadBorder = Instantiate( Resources.Load( ResourceDefs.GAME_OVERLAYS + "HitBadBorderPrefab" ) ) as GameObject;
		
		_bulletTimeBorder.transform.parent = gameObject.transform;
		_freezeBorder.transform.parent = gameObject.transform;
		_hitBadBorder.transform.parent = gameObject.transform;
	}
	
	
	//===============================================
	//Event Handlers
	//===============================================
	protected void GameStartEventHandler ()
	{
		_gameTextPopupPanelScript.AddStartGamePopup();
	}
	
	protected void SpecialStartEventHandler ( SpecialEventArgs eventArgs )
	{
		//Manage Popup
		AttachSpecialTextPopup( eventArgs.SpecialType );
		
		// Every special except the bomb gets speed lines at its start position; only bullet time
		// and freeze also get a border.
		if ( eventArgs.SpecialType != GameDefs.eSpecialType.SPECIAL_BOMB ){
			AttachSpeedLinesObject( eventArgs.StartPosition );
		}
		
		switch ( eventArgs.SpecialType )
		{
		case GameDefs.eSpecialType.SPECIAL_BULLET_TIME:
			// The delay is passed to the scale-in tween, so the border activates at once but only
			// starts growing after the delay.
			StartCoroutine( StartBulletTimeAfterDelay( GameDefs.SPECIAL_BULLET_TIME_DELAY ) );
			break;
		case GameDefs.eSpecialType.SPECIAL_FREEZE:
			StartCoroutine( StartFreeze() );
			break;
		}
	}
	
	protected void SpecialEndEventHandler ( SpecialEventArgs eventArgs )
	{
		//Manage Popup
		switch ( eventArgs.SpecialType )
		{
		case GameDefs.eSpecialType.SPECIAL_RAPID_FIRE:
			EndRapidFire();
			break;
		case GameDefs.eSpecialType.SPECIAL_DOUBLE_POINTS:
			EndDoublePoints();
			break;
		case GameDefs.eSpecialType.SPECIAL_FREEZE:
			// Instantly skips the scale-out tween and hides the border in the same step.
			StartCoroutine( EndFreeze( eventArgs.Instantly ) );
			break;
		case GameDefs.eSpecialType.SPECIAL_BULLET_TIME:
			StartCoroutine( EndBulletTime( eventArgs.Instantly ) );
			break;
		case GameDefs.eSpecialType.SPECIAL_TINY_CUBES:
			EndTinyCubes();
			break;
		}
	}
	
	protected void AttachSpecialTextPopup ( GameDefs.eSpecialType specialType )
	{
		switch ( specialType )
		{
			case GameDefs.eSpecialType.SPECIAL_RAPID_FIRE :
				// Rapid fire and double points keep their popup until the special ends, so a
				// repeat start while one is held spawns no second popup.
				if ( _rapidFirePopup==null ){
					_rapidFirePopup = _objectPoolScript.GetObjectForType( "RapidFireTextPrefab", false );
				}
				break;
			case GameDefs.eSpecialType.SPECIAL_BOMB :
				// Bomb and mega cube popups are not kept, so nothing here removes them.
				_objectPoolScript.GetObjectForType( "BoomTextPrefab", false );
				break;
			case GameDefs.eSpecialType.SPECIAL_DOUBLE_POINTS :
				if ( _doublePointsPopup==null ){
					_doublePointsPopup = _objectPoolScript.GetObjectForType( "DoublePointsTextPrefab", false );
				}
				break;
			case GameDefs.eSpecialType.SPECIAL_FREEZE :
				// The freeze flag still holds the state from before this start, because
				// StartFreeze runs after this method and sets it, so an ongoing freeze gets no new
				// popup.
				if ( !_inFreeze ){
					_freezePopup = _objectPoolScript.GetObjectForType( "FreezeTextPrefab", false );
				}
				break;
			case GameDefs.eSpecialType.SPECIAL_TINY_CUBES :
				// The reference is overwritten on every start, so only the latest tiny cubes popup
				// is repooled by EndTinyCubes.
				_tinyCubesPopup = _objectPoolScript.GetObjectForType( "TinyCubesTextPrefab", false );
				break;
			case GameDefs.eSpecialType.SPECIAL_MEGA_CUBE :
				_objectPoolScript.GetObjectForType( "MegaCubeTextPrefab", false );
				break;
			case GameDefs.eSpecialType.SPECIAL_BULLET_TIME :
				if ( !_inBulletTime ){
					_bulletTimePopup = _objectPoolScript.GetObjectForType( "BulletTimeTextPrefab", false );
				}
				break;
		}
	}
	
	protected void AttachSpeedLinesObject ( Vector3 atPosition )
	{
		GameObject speedLinesObject = _objectPoolScript.GetObjectForType( "SpeedLinesPrefab", false );
		speedLinesObject.transform.position = new Vector3( atPosition.x, atPosition.y, atPosition.z );
	}

	protected IEnumerator StartBulletTimeAfterDelay ( float delay )
	{
		// A repeat start while bullet time is already on does nothing.
		if ( !_inBulletTime )
		{
			_inBulletTime = true;
			
			_bulletTimeBorder.SetActive(true);
			// Stops any scale-out still running from a recent end. Since that tween's oncomplete
			// then never fires, the border stays active and grows back from its current scale.
			iTween.Stop( _bulletTimeBorder );
			yield return new WaitForEndOfFrame();
				
			// EndBulletTime may have cleared the flag during the frame wait; in that case no
			// scale-in starts.
			if ( _inBulletTime ){
				iTween.ScaleTo( _bulletTimeBorder, iTween.Hash( "delay", delay, 
																"x" , _BORDER_ON_SCREEN_SCALE_X, 
																"y" , _BORDER_ON_SCREEN_SCALE_Y,
																"time",0.6f, 
																"easetype" , iTween.EaseType.easeOutSine,
																"oncomplete", "BulletTimeInAnimFinished",
																"oncompletetarget", gameObject
															   )
							  );
			}
		}
	}
	
	protected IEnumerator EndBulletTime ( bool instantly )
	{
		//Kill Popup
		if ( _bulletTimePopup && _bulletTimePopup.activeSelf )
		{
			_bulletTimePopup.GetComponent<PooledObjectScript>().Repool(0.0f);
			_bulletTimePopup = null;
		}
		
		//Kill animation
		if ( _inBulletTime )
		{
			_inBulletTime = false;
			iTween.Stop( _bulletTimeBorder );
			yield return new WaitForEndOfFrame();	
			
			// A new start during the frame wait sets the flag again and wins, and the scale-out is
			// dropped.
			if ( !_inBulletTime )
			{
				if ( instantly ){
					BulletTimeOutAnimFinished();
				}else{
					iTween.ScaleTo( _bulletTimeBorder, iTween.Hash( "x" , _BORDER_OFF_SCREEN_SCALE_X, 
																	"y" , _BORDER_OFF_SCREEN_SCALE_Y,
																	"time",1.0f, 
																	"easetype" , iTween.EaseType.easeInQuad,
																	"oncomplete", "BulletTimeOutAnimFinished",
																	"oncompletetarget", gameObject
																   )
								  );
				}
			}
		}
	}
	
	protected void BulletTimeInAnimFinished ()
	{	Managers.AudioManager.SetAudioStringsToIgnorePitch( AudioDefs.ignoreArrayForBulletTime );
		Managers.AudioManager.PitchAllAudio(0.5f);
	}
	
	protected void BulletTimeOutAnimFinished ()
	{
		// Restoring the off-screen scale makes the next scale-in start from fully hidden,
		// including after the instant path that skips the tween.
		_bulletTimeBorder.transform.localScale = new Vector3( _BORDER_OFF_SCREEN_SCALE_X, _BORDER_OFF_SCREEN_SCALE_Y, 1.0f );
		_bulletTimeBorder.SetActive(false);
	}
	//===============================================
	
	protected IEnumerator StartFreeze ()
	{					
		// Follows the same pattern as bullet time, but with a 0.02 s wait, no delay and no
		// completion callback on the scale-in.
		if ( !_inFreeze )
		{
			_inFreeze = true;
			
			_freezeBorder.SetActive(true);
			iTween.Stop( _freezeBorder );
			yield return new WaitForSeconds( 0.02f );
			
			if ( _inFreeze )
			{
				iTween.ScaleTo( _freezeBorder, iTween.Hash( "x" , _BORDER_ON_SCREEN_SCALE_X, 
															"y" , _BORDER_ON_SCREEN_SCALE_Y,
															"time", GameDefs.SPECIAL_FREEZE_IN_DURATION,
															"easetype" , iTween.EaseType.easeOutQuad
														   )
							  );
			}
		}
	}
	
	protected IEnumerator EndFreeze ( bool instantly )
	{
		//Kill Popup
		if ( _freezePopup && _freezePopup.activeSelf )
		{
			_freezePopup.GetComponent<PooledObjectScript>().Repool(0.0f);
			_freezePopup = null;
		}
		
		//Kill animation
		if ( _inFreeze )
		{
			_inFreeze = false;
			iTween.Stop( _freezeBorder );
			yield return new WaitForSeconds( 0.02f );
			
			// An end during the wait is undone if StartFreeze sets the flag again first; then the
			// border is left to scale in.
			if ( !_inFreeze )
			{
				if ( instantly ){
					FreezeOutAnimFinished();
				}else{
					iTween.ScaleTo( _freezeBorder, iTween.Hash( "x" , _BORDER_OFF_SCREEN_SCALE_X, 
																"y" , _BORDER_OFF_SCREEN_SCALE_Y,
																"time", GameDefs.SPECIAL_FREEZE_OUT_DURATION,
																"easetype" , iTween.EaseType.easeInQuad,
																"oncomplete", "FreezeOutAnimFinished",
																"oncompletetarget", gameObject
															   )
								  );
				}
			}
		}
	}
	
	protected void FreezeOutAnimFinished ()
	{
		_freezeBorder.transform.localScale = new Vector3( _BORDER_OFF_SCREEN_SCALE_X, _BORDER_OFF_SCREEN_SCALE_Y, 1.0f );
		_freezeBorder.SetActive(false);
	}
	//===============================================
	
	protected void EndRapidFire ()
	{
		if ( _rapidFirePopup )
		{
			// The HUD script animates the popup away; dropping the reference lets the next start
			// of this special fetch a fresh popup.
			_rapidFirePopup.GetComponent<SpecialPopupHudScript>().AnimateOffHud();
			_rapidFirePopup = null;
		}
	}
	
	protected void EndDoublePoints ()
	{
		if ( _doublePointsPopup )
		{
			_doublePointsPopup.GetComponent<SpecialPopupHudScript>().AnimateOffHud();
			_doublePointsPopup = null;
		}
	}
	
	protected void EndTinyCubes ()
	{
		if ( _tinyCubesPopup && _tinyCubesPopup.activeSelf )
		{
			_tinyCubesPopup.GetComponent<PooledObjectScript>().Repool(0.0f);
			_tinyCubesPopup = null;
		}
	}
	
	protected IEnumerator FlashBadBorder ()
	{
		_hitBadBorder.SetActive(true);
		// Resets to full alpha so each bad hit restarts the flash bright, even if an earlier flash
		// was still fading.
		SetWhiteBorderAlpha(1.0f);
		iTween.Stop( _hitBadBorder );
		yield return new WaitForSeconds( 0.02f );	
		
		// Fades from 1 to 0 over 0.5 s; ignoretimescale keeps the fade at real-time speed whatever
		// Time.timeScale is.
		iTween.ValueTo( _hitBadBorder, iTween.Hash( "onupdate", "SetWhiteBorderAlpha",
													"onupdatetarget", gameObject,
													"from", 1,
													"to", 0,
													"time",0.5f,
													"easetype", iTween.EaseType.easeInExpo,
													"oncomplete", "HitBadBorderAnimFinished",
													"oncompletetarget", gameObject,
													"ignoretimescale",true
												   )
					  );
	}
	
	public void HitBadBorderAnimFinished ()
	{
		_hitBadBorder.SetActive(false);
	}
	
	/// <summary>
	/// Called by the tween with each interpolated value, as a white tint whose alpha is that value.
	/// </summary>
	public void SetWhiteBorderAlpha ( float val )
	{
		_hitBadBorder.renderer.material.SetColor("_Color", new Color ( 1.0f, 1.0f, 1.0f, val ) );
	}
	
	//===============================================
	//Other Popups
	//===============================================
	protected void ComboEventHandler ( ComboEventArgs eventArgs )
	{
		// Counts of 1 or less get no popup, and neither does a combo whose position is exactly
		// Vector3.zero.
		if ( eventArgs.ComboCount > 1 
			 && eventArgs.ComboPosition != Vector3.zero )
		{
			_gameTextPopupPanelScript.AddComboPopup( eventArgs );
		}
	}
	
	protected void CloseShaveEventHandler ( ScoreEventArgs eventArgs )
	{
		_gameTextPopupPanelScript.AddCloseShavePopup( eventArgs );
	}
	
	protected void HitBadItemEventHandler ( ScoreEventArgs eventArgs )
	{
		_gameTextPopupPanelScript.AddHitBadItemPopup( eventArgs );
		// Sets the item's render queue to the deflected-bad-item value before the border flash
		// starts.
		eventArgs.ItemObj.GetComponent<ItemScript>().SetRenderQueue( GameDefs.RENDER_QUEUE_DEFLECTED_BAD_ITEM );
		
		StartCoroutine( FlashBadBorder() );
	}
	
	protected void BombComboEventHandler ( BombComboEventArgs eventArgs )
	{
		// A blast's first combo event creates its popup and later ones update it; for example, the
		// third event sets the title to the label plus " x3" and the new points.
		if ( !_bombComboPopupList.ContainsKey( eventArgs.BlastObj ) )
		{
			GameObject bombPopup = _gameTextPopupPanelScript.AddBombPopup( eventArgs );
			_bombComboPopupList.Add( eventArgs.BlastObj, bombPopup );
		}else{
			TextPopupScript bombPopupScript = _bombComboPopupList[eventArgs.BlastObj].GetComponent<TextPopupScript>();
			bombPopupScript.SetTitle( TextDefs.TXT_BOMB_COMBO_POPUP_LABEL + " x" + eventArgs.Count );
			bombPopupScript.SetPoints( eventArgs.Points );
		}
	}
	
	protected void BombComboFinishedEventHandler ( BombComboEventArgs eventArgs )
	{
		// Removing the key means the same blast object, if it appears again, gets a new popup
		// instead of updating one that has animated out.
		if ( _bombComboPopupList.ContainsKey( eventArgs.BlastObj ) ){
			_bombComboPopupList[eventArgs.BlastObj].GetComponent<TextPopupScript>().AnimateOut( false );
			_bombComboPopupList.Remove( eventArgs.BlastObj );
		}
	}
	
	protected void MegaCubeExplodeEventHandler ( ScoreEventArgs eventArgs )
	{
		_gameTextPopupPanelScript.AddMegaCubeBonusPopup( eventArgs );
	}
	
}
