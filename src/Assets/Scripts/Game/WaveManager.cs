/*
 * Spawns waves of flying items from FixedUpdate while IsRunning is true, counting down separate
 * timers for good, bad, tiny, special and tutorial waves. SpawnItems takes each item from the
 * object pool, places it, launches it from a coroutine after its delay, and tracks it in
 * _itemsAdded, which is kept in depth order. Events raised by the items (explode, hit, repooled)
 * start and end the timed special modes, whose flags and counters are ticked down in
 * UpdateSpecialsCounters. Repooled items are only queued in _itemsToRemove and pruned at the start
 * of the next FixedUpdate, so _itemsAdded does not change during the loops that repool its
 * members. Once game time runs out, the timed modes are wound down, and AllWavesCompleteEvent
 * fires a single time when no items remain.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class WaveManager : MonoBehaviour {

	// CONSTS
	protected const float _GRAVITY_OPP_FORCE = 0.7f;
	
	// EVENTS
	public delegate void TutorialWavesEventHandler(int tutorialNumber, int tutorialSection);
	/// <summary>
	/// Tutorial handlers receive the tutorial number and the 1-based section number current at the
	/// time of the call.
	/// </summary>
	public event TutorialWavesEventHandler TutorialShouldDisplayPopupEvent;
	public event TutorialWavesEventHandler TutorialShouldRemovePopupEvent;
	public event TutorialWavesEventHandler TutorialAllWavesCompleteEvent;
	public delegate void SpecialHandler(SpecialEventArgs eventArgs);
	/// <summary>
	/// These are public delegate fields rather than events, so they are invoked directly, after a
	/// null check, with a SpecialEventArgs that carries the special type, a start position and the
	/// instantly flag.
	/// </summary>
	public SpecialHandler SpecialStartEvent;
	public SpecialHandler SpecialEndEvent;
	public delegate void BombBlastHandler(GameObject bombBlastObj);
	public BombBlastHandler BombBlastAddedEvent;
	public delegate void MegaCubeHandler(int hitCounts);
	/// <summary>
	/// Invoked from EndMegaCube with the mega cube's HitCounter, whether or not it reached the
	/// smash threshold.
	/// </summary>
	public MegaCubeHandler MegaCubeEndedEvent;
	public delegate void AllWavesCompleteEventHandler();
	/// <summary>
	/// Raised at most once per instance, guarded by _allWavesCompleteDispatched.
	/// </summary>
	public event AllWavesCompleteEventHandler AllWavesCompleteEvent;
	public delegate void ItemSpawnedEventHandler(GameObject itemObj);
	/// <summary>
	/// Raised for each spawned item before it is added to _itemsAdded and subscribed to.
	/// </summary>
	public event ItemSpawnedEventHandler ItemSpawnedEvent;

	// DATA
	public bool IsRunning;
	/// <summary>
	/// Set to 3 with the pebble boost and 0 without it. Each pebble hit outside rapid fire uses
	/// one, and the hit sound plays only once none are left.
	/// </summary>
	public int numBadItemsAllowedToHit;
	public bool InBulletTime { 
		get { return _inBulletTime; } 
	}
	public bool InFreeze { 
		get { return _inFreeze; }
 	}

	// MEMBERS
	protected GameObject _freezeUnderlayContainer;
	protected ObjectPoolScript _objectPoolScript;
	protected InGameManagerScript _inGameManagerScript;
	protected ShooterScript _shooterMgrScript;
	protected Camera _orthoCamera;
	protected IceExplodeParticleManagerScript _iceExplodeEmitter;
	protected IceTrailParticleManagerScript _iceTrailEmitter;
	
	/// <summary>
	/// Null until SetTutorialForTutorialNumber runs. The tutorial methods index it without a null
	/// check, so it must be set before tutorial mode runs.
	/// </summary>
	protected TutorialData _tutorialData;
	/// <summary>
	/// True while a paused section freezes the items. It stops both the section countdown and the
	/// tutorial wave timer.
	/// </summary>
	protected bool _isTutorialItemFrozen;
	protected float _pauseTutorialCounter;
	protected float _tutorialWaveDelayCounter;
	/// <summary>
	/// 1-based section number. Every array access subtracts one.
	/// </summary>
	protected int _tutorialSectionNum = 1;
	/// <summary>
	/// Taken from _itemsAdded.Count right after a tutorial wave spawns, so it also counts items
	/// still in play from earlier.
	/// </summary>
	protected int _currTutorialWaveNumItems;
	protected int _currTutorialWaveNumItemsHit;
	
	/// <summary>
	/// Bounds in seconds for the random delay between good waves, chosen by player level.
	/// </summary>
	protected float _goodWaveDelayMin;
	protected float _goodWaveDelayMax;
	protected float _goodWaveDelayCounter;
	
	protected float _badWaveDelayMin;
	protected float _badWaveDelayMax;
	protected float _badWaveDelayCounter;
	
	/// <summary>
	/// True only when pebbles are active. Otherwise UpdateBadWaveCounter never spawns a bad wave.
	/// </summary>
	protected bool _areBadWavesEnabled;
	
	/// <summary>
	/// Interval between random specials, worked out in SetupSpecials; _specialDelayCounter counts
	/// down toward the next one.
	/// </summary>
	protected float _specialDelay;
	protected float _specialDelayCounter;
	
	protected float _tinyWaveDelay;
	protected float _tinyWaveDelayCounter;

	protected float _coinCubeDelayCounter;
	protected float _energyCubeDelayCounter;

	protected bool _inBulletTime;
	protected float _bulletTimeCounter;

	protected bool _inRapidFire;
	protected float _rapidFireCounter;

	protected bool _inFreeze;
	protected float _freezeCounter;

	protected bool _inDoublePoints;
	protected float _doublePointsCounter;

	/// <summary>
	/// The tiny cubes mode suspends good and bad waves and runs a fixed number of tiny waves
	/// instead.
	/// </summary>
	protected bool _inTinyCubes;
	protected int _numTinyWavesCounter;

	/// <summary>
	/// At most one mega cube object is tracked at a time. _megaFruitGiven makes the apple spawned
	/// at time-up happen only once.
	/// </summary>
	protected bool _inMegaCube;
	protected GameObject _megaCubeObj;
	protected float _megaCubeCounter;
	protected bool _megaFruitGiven;
	protected bool _megaCubeUnlocked;
	
	/// <summary>
	/// A cherry special does not spawn straight away. Instead, the next expiry of the good wave
	/// timer spawns the bomb wave in place of a good wave.
	/// </summary>
	protected bool _bombSpecialQueued;
	/// <summary>
	/// A blueberry special waits in CheckForQueuedFreeze until at least one non-pebble item is in
	/// play.
	/// </summary>
	protected bool _freezeSpecialQueued;

	/// <summary>
	/// Base Z for spawned items. DepthSortItems stacks them from here by each item's ZWidth.
	/// </summary>
	protected float _minItemZ;

	protected bool _allWavesCompleteDispatched;

	/// <summary>
	/// Captured in Start so the fixed step can be restored after the slow-motion modes scale it.
	/// </summary>
	protected float _defaultFixedDeltaTime;

	/// <summary>
	/// Kept so that restarting or ending a mode can stop its looping sound before a new one starts.
	/// </summary>
	protected AudioSource _rapidFireLoopAudSource;
	protected AudioSource _doublePointsLoopAudSource;
	
	/// <summary>
	/// Items currently in play. After each spawn it is reordered by DepthSortItems, and repooled
	/// entries are removed only in UpdateItemsAddedList.
	/// </summary>
	protected List<GameObject> _itemsAdded;
	/// <summary>
	/// Repooled items waiting to be pruned from _itemsAdded on the next FixedUpdate.
	/// </summary>
	protected List<GameObject> _itemsToRemove;

	/// <summary>
	/// Unlocked specials that SpawnRandomSpecial picks from uniformly. The apple is never added
	/// here.
	/// </summary>
	protected List<GameDefs.eItemType> _availableSpecials;
	
	void Awake() {
	}
	
	// Use this for initialization
	void Start () {
	
		// find object pool script
		CreateFreezeUnderlayContainer();
		// FindWithTag returns null when no object has the tag, so the GetComponent call would then
		// throw.
		_objectPoolScript = GameObject.FindWithTag("ObjectPool").GetComponent<ObjectPoolScript>();
		_inGameManagerScript = GameObject.FindWithTag("InGameManager").GetComponent<InGameManagerScript>();
		_orthoCamera = GameObject.FindWithTag("MainCamera").camera;
		
		_iceExplodeEmitter = GameObject.FindWithTag("IceExplodeParticleManager").GetComponent<IceExplodeParticleManagerScript>();
		_iceTrailEmitter = GameObject.FindWithTag("IceTrailParticleManager").GetComponent<IceTrailParticleManagerScript>();

		IsRunning = false;

		if (BoostDefs.IsBoostTypeSelected(BoostDefs.eBoostType.BOOST_PEBBLE_HITS_ALLOWED)) {
			numBadItemsAllowedToHit = 3;
		} else {
			numBadItemsAllowedToHit = 0;
		}


		// The player level picks the delay band, and the first countdown is a random value inside
		// it.
		SetGoodWaveDelayMinMaxValues(Managers.ApplicationManager.SavedData.PlayerLevel);
		_goodWaveDelayCounter = GetNewGoodWaveDelayTime();
		
		SetBadWaveDelayMinMaxValues(Managers.ApplicationManager.SavedData.PlayerLevel);
		_badWaveDelayCounter = GetNewBadWaveDelayTime();
		
		
		if (PlayerDefs.ArePebblesActive()) {
			_areBadWavesEnabled = true;
		} else {
			_areBadWavesEnabled = false;
		}
		
		// Tiny waves come every 0.75 s plus the longest item delay of the previous tiny wave.
		_tinyWaveDelay = 0.75f;
		_tinyWaveDelayCounter = _tinyWaveDelay;
		
		_inBulletTime = false;
		_bulletTimeCounter = 0f;

		_inRapidFire = false;
		_rapidFireCounter = 0f;

		_inFreeze = false;
		_freezeCounter = 0f;

		_inDoublePoints = false;
		_doublePointsCounter = 0f;
		
		_inTinyCubes = false;
		_numTinyWavesCounter = 0;

		_inMegaCube = false;
		_megaCubeObj = null;
		_megaCubeCounter = 0f;
		_megaFruitGiven = false;
		_megaCubeUnlocked = false;

		_bombSpecialQueued = false;
		_freezeSpecialQueued = false;

		_itemsAdded = new List<GameObject>();
		_itemsToRemove = new List<GameObject>();
		_availableSpecials = new List<GameDefs.eItemType>();
		
		_minItemZ = 6;

		_allWavesCompleteDispatched = false;
		
		// Slow motion multiplies Time.fixedDeltaTime by the time scale, and this value is what the
		// end-of-mode code restores.
		_defaultFixedDeltaTime = Time.fixedDeltaTime;

		// Must run after _availableSpecials is created, since it adds to that list.
		SetupSpecials();
	}

	protected void CreateFreezeUnderlayContainer() {
		_freezeUnderlayContainer = Instantiate(Resources.Load(ResourceDefs.GAME + "FreezeUnderlayContainerPrefab")) as GameObject;
		_freezeUnderlayContainer.transform.parent = gameObject.transform.parent;
	}

	/// <summary>
	/// Levels 1–2 give 9–12 s, 3–4 give 7–9 s, 5–7 give 6.5–8.5 s, and every other value, including
	/// 0 or negative levels, gives the shortest band of 6.25–7.75 s.
	/// </summary>
	protected void SetBadWaveDelayMinMaxValues(int xpLevel) {
		switch (xpLevel) {
			case 1:
			case 2:
				_badWaveDelayMin = 9f;
				_badWaveDelayMax = 12.0f;
				break;
			case 3:
			case 4:
				_badWaveDelayMin = 7f;
				_badWaveDelayMax = 9.0f;
				break;
			case 5:
			case 6:
			case 7:
				_badWaveDelayMin = 6.5f;
				_badWaveDelayMax = 8.5f;
				break;
			default:	// 8+
				_badWaveDelayMin = 6.25f;
				_badWaveDelayMax = 7.75f;
				break;
		}
	}
	
	/// <summary>
	/// Level 1 gives 2–2.4 s, level 2 gives 1.7–2.1 s, 3–4 give 1.5–1.8 s, 5–7 give 1.4–1.6 s, and
	/// any other value falls to 1.3–1.5 s.
	/// </summary>
	protected void SetGoodWaveDelayMinMaxValues(int xpLevel) {
		switch (xpLevel) {
			case 1:
				_goodWaveDelayMin = 2f;
				_goodWaveDelayMax = 2.4f;
				break;
			case 2:
				_goodWaveDelayMin = 1.7f;
				_goodWaveDelayMax = 2.1f;
				break;
			case 3:
			case 4:
				_goodWaveDelayMin = 1.5f;
				_goodWaveDelayMax = 1.8f;
				break;
			case 5:
			case 6:
			case 7:
				_goodWaveDelayMin = 1.4f;
				_goodWaveDelayMax = 1.6f;
				break;
			default:	// 8+
				_goodWaveDelayMin = 1.3f;
				_goodWaveDelayMax = 1.5f;
				break;
		}
	}
	
	protected float GetNewBadWaveDelayTime() {
		// The float overload of Random.Range can return either bound. At level 3, for example, the
		// result is between 7 and 9.
		float nextBadDelay = UnityEngine.Random.Range(_badWaveDelayMin, _badWaveDelayMax);
		return nextBadDelay;
	}
	
	protected float GetNewGoodWaveDelayTime() {
		float nextGoodDelay = UnityEngine.Random.Range(_goodWaveDelayMin, _goodWaveDelayMax);
		return nextGoodDelay;
	}
	
	/// <summary>
	/// Fills the pool of random specials from the unlocks, records whether the apple (mega cube) is
	/// unlocked, and spaces the specials across the game.
	/// </summary>
	protected void SetupSpecials() {

		if (PlayerDefs.IsUnlockTypeUnlocked(PlayerDefs.eUnlockType.UNLOCK_CHERRY)) {
			_availableSpecials.Add(GameDefs.eItemType.SPECIAL_CHERRY);
		}
		if (PlayerDefs.IsUnlockTypeUnlocked(PlayerDefs.eUnlockType.UNLOCK_STRAWBERRY)) {
			_availableSpecials.Add(GameDefs.eItemType.SPECIAL_STRAWBERRY);
		}
		if (PlayerDefs.IsUnlockTypeUnlocked(PlayerDefs.eUnlockType.UNLOCK_WATERMELON)) {
			_availableSpecials.Add(GameDefs.eItemType.SPECIAL_WATERMELON);
		}
		if (PlayerDefs.IsUnlockTypeUnlocked(PlayerDefs.eUnlockType.UNLOCK_BLUEBERRY)) {
			_availableSpecials.Add(GameDefs.eItemType.SPECIAL_BLUEBERRY);
		}
		if (PlayerDefs.IsUnlockTypeUnlocked(PlayerDefs.eUnlockType.UNLOCK_ORANGE)) {
			_availableSpecials.Add(GameDefs.eItemType.SPECIAL_ORANGE);
		}
		if (PlayerDefs.IsUnlockTypeUnlocked(PlayerDefs.eUnlockType.UNLOCK_LIME)) {
			_availableSpecials.Add(GameDefs.eItemType.SPECIAL_LIME);
		}
		if(_availableSpecials.Count > 0) {
			_availableSpecials.ForEach((obj) => {
			});
		}
		
		_megaCubeUnlocked = PlayerDefs.IsUnlockTypeUnlocked(PlayerDefs.eUnlockType.UNLOCK_APPLE);

		// determine number of free specials and delay
		int numSpecials = PlayerDefs.GetNumSpecialsPerGame();
		// The extra fruit boost adds one special to the count per game.
		if (BoostDefs.IsBoostTypeSelected(BoostDefs.eBoostType.BOOST_EXTRA_FRUIT)) {
			numSpecials += 1;
		}
		if (numSpecials == 0) {
			// no specials
			_specialDelay = -1;
		} else if (numSpecials == 1) {
			// single special at half way
			_specialDelay = (GameDefs.GAME_TIME / 2);
		} else {
			// With several specials, they are spread over the game time less 1.5 ×
			// MIN_SPECIAL_TIME. For example, a GAME_TIME of 60 with a MIN_SPECIAL_TIME of 4 and 3
			// specials gives (60 − 6) / 3 = 18 s between them.
			var specialEndTime = GameDefs.GAME_TIME - (GameDefs.MIN_SPECIAL_TIME * 1.5f);
			_specialDelay = specialEndTime / numSpecials;
		}
		// The first special waits one full interval.
		_specialDelayCounter = _specialDelay;
	}
	
	/// <summary>
	/// Time scale and fixed step are global, so they are reset here and a slow-motion mode cannot
	/// outlive the game. The shooter subscription exists only in tutorial mode.
	/// </summary>
	void OnDestroy() {
		// make sure time scale is default for when exiting game
		Managers.ApplicationManager.SetTimeScale(1);
		Time.fixedDeltaTime = _defaultFixedDeltaTime;
		
		if ((TutorialDefs.isGameInTutorial) && (_shooterMgrScript != null)) {
			_shooterMgrScript.FireEvent -= TutorialShooterFiredEventHandler;
		}
	}
	
	/// <summary>
	/// Each step first prunes repooled items, then runs exactly one of the tutorial, timed-wave or
	/// time-up branches, and finally ticks the mode timers, freezes items and checks for
	/// completion.
	/// </summary>
	void FixedUpdate () {
		
		// bail if not running
		if (!IsRunning) {
			return;
		}
		
		// Pruning first means every later check this step sees only items still in play.
		UpdateItemsAddedList();
		
		if (TutorialDefs.isGameInTutorial) {
			TutorialItemCheck();
			
			// update tutorial timer only if items are not frozen
			if (!_isTutorialItemFrozen) {
				// A frozen tutorial section holds back the wave timer, so no new wave arrives
				// while the player reads a popup.
				UpdateTutorialWaveCounter();
			}
			
		} else if (_inGameManagerScript.TimeLeft > 0) {

			// The queued freeze is checked before the counters so a pending blueberry can spawn
			// before this step's waves.
			CheckForQueuedFreeze();
			UpdateGoodWaveCounter();
			UpdateBadWaveCounter();
			UpdateTinyWaveCounter();
			UpdateSpecialCounter();

		} else {
			// spawn mega cube if not yet given
			if (_megaCubeUnlocked && !_megaFruitGiven) {
				_megaFruitGiven = true;
				SpawnSpecial(GameDefs.eItemType.SPECIAL_APPLE);
			}
		}
		
		// These run in every branch, including the tutorial and time-up paths, so active modes
		// still expire.
		UpdateSpecialsCounters();
		FreezeItemsCheck();
		CheckAllWavesComplete();
	}

	/// <summary>
	/// Spawns the queued blueberry wave only when at least MIN_SPECIAL_TIME remains and a
	/// non-pebble item is in play. Otherwise the request stays queued. The wave's longest item
	/// delay is added to the special countdown.
	/// </summary>
	protected void CheckForQueuedFreeze() {

		if(!_freezeSpecialQueued){
			return;
		}
		if(_inGameManagerScript.TimeLeft < GameDefs.MIN_SPECIAL_TIME) {
			return;
		}
		float tmpDelay;
		int itemsAddedCount = 0;
		foreach(var iObj in _itemsAdded) {
			if(iObj.GetComponent<ItemScript>().ItemType != GameDefs.eItemType.BLACK_PEBBLE) {
				itemsAddedCount++;
			}
		}
		if (_freezeSpecialQueued && itemsAddedCount > 0) {
			tmpDelay = SpawnItems(WaveDefs.Instance.GetSpecial(GameDefs.eItemType.SPECIAL_BLUEBERRY).Items);
			_specialDelayCounter += tmpDelay;
			_freezeSpecialQueued = false;
		}
	}

	protected void CheckAllWavesComplete() {

		// GetType is compared exactly, so a state type derived from InGameState does not pass this
		// check.
		if(Managers.ApplicationManager.CurrentState.GetType() == typeof(InGameState) && _inGameManagerScript.TimeLeft <= 0) {

			// Zeroed counters end their modes on the next step's UpdateSpecialsCounters (0 − ft ≤
			// 0). The mega cube counter is left alone, so that mode runs out its own time.
			ForceEndAllTimedSpecialModes();
			
			// Completion waits until every item has been pruned from _itemsAdded.
			if(_itemsAdded.Count == 0 && !_allWavesCompleteDispatched) {
				_allWavesCompleteDispatched = true;
				if(AllWavesCompleteEvent != null) {
					AllWavesCompleteEvent();
				}
			}
		}
	}

	protected void UpdateItemsAddedList() {

		foreach(var itemObj in _itemsToRemove) {
			// A loop is used because List.Remove only drops the first match, so duplicates all go.
			while(_itemsAdded.Contains(itemObj)){
				_itemsAdded.Remove(itemObj);
			}
		}
		_itemsToRemove.Clear();
	}

	protected void UpdateTutorialWaveCounter() {
		// check to see if move is manual and bail if so
		if (_tutorialData.TutorialSectionsArray[_tutorialSectionNum-1].TutorialWaveIndx < 0) {
			return;
		}

		// Dividing by timeScale turns the scaled fixed step back into real seconds. For example,
		// with a default step of 0.02 and bullet time at 0.5, the step is 0.01 game seconds, and
		// 0.01 / 0.5 = 0.02 real seconds, so wave pacing ignores slow motion.
		_tutorialWaveDelayCounter -= Time.fixedDeltaTime / Time.timeScale;
		if (_tutorialWaveDelayCounter <= 0) {
			// The next wave waits TutorialWaveDelay plus the longest item delay added by
			// SpawnTutorialWave.
			_tutorialWaveDelayCounter = TutorialDefs.TutorialWaveDelay;
			SpawnTutorialWave();
		}
	}

	protected void UpdateGoodWaveCounter() {
		// bail during tiny bubbles and megacube modes
		if (_inTinyCubes || _inMegaCube) {
			return;
		}

		// update good wave counter
		_goodWaveDelayCounter -= Time.fixedDeltaTime / Time.timeScale;
		if (_goodWaveDelayCounter <= 0) {
			// A new random delay is drawn, and the spawn below adds the wave's longest item delay
			// to it, so the next countdown begins after the last item has launched.
			_goodWaveDelayCounter = GetNewGoodWaveDelayTime();

			// A queued bomb replaces exactly one good wave.
			if (_bombSpecialQueued) {
				// should spawn bomb
				_bombSpecialQueued = false;
				SpawnBombWave();
			} else {
				// should spawn usual good wave
				SpawnGoodWave();
			}
		}

	}

	protected void UpdateBadWaveCounter() {
		// bail if bad waves are not enabled or during tiny bubbles, freeze and megacube modes
		if (!_areBadWavesEnabled) {
			return;
		}
		// Freeze also holds bad waves back, so no pebbles appear while items are frozen.
		if (_inTinyCubes || _inMegaCube || _inFreeze) {
			return;
		}
		
		// update bad wave counter
		_badWaveDelayCounter -= Time.fixedDeltaTime / Time.timeScale;
		if (_badWaveDelayCounter <= 0) {
			_badWaveDelayCounter = GetNewBadWaveDelayTime();
			SpawnBadWave();
		}
	}

	protected void UpdateTinyWaveCounter() {
		// bail if not in tiny cubes or in mega cube mode
		if (!_inTinyCubes || _inMegaCube) {
			return;
		}
		
		// update tiny wave counter
		_tinyWaveDelayCounter -= Time.fixedDeltaTime / Time.timeScale;
		if (_tinyWaveDelayCounter <= 0) {
			_tinyWaveDelayCounter = _tinyWaveDelay;
			SpawnTinyWave();
		}
	}
	
	protected void UpdateSpecialCounter() {

		// bail if there aren't any available specials
		if(_availableSpecials.Count == 0) {
			return;
		}

		// bail if a freeze special is already queued or during mega cube mode
		if (_freezeSpecialQueued || _inMegaCube) {
			return;
		}

		// bail if there's less than the minumun special time
		if (_inGameManagerScript.TimeLeft < GameDefs.MIN_SPECIAL_TIME) {
			return;
		}
		
		// update special wave counter
		_specialDelayCounter -= Time.fixedDeltaTime / Time.timeScale;
		if (_specialDelayCounter <= 0) {
			// The next special waits one interval, plus whatever delay the spawned wave adds in
			// SpawnSpecial.
			_specialDelayCounter = _specialDelay;
			SpawnRandomSpecial();
		}
	}

	/// <summary>
	/// Only the four timed modes are zeroed. The mega cube and tiny cubes modes end by their own
	/// rules.
	/// </summary>
	protected void ForceEndAllTimedSpecialModes() {
		_bulletTimeCounter = 0;
		_rapidFireCounter = 0;
		_doublePointsCounter = 0;
		_freezeCounter = 0;
	}

	/// <summary>
	/// Uses the scaled fixed step, so mode durations count game time and stretch in real time
	/// during slow motion. Bullet time makes up for this by scaling its own duration.
	/// </summary>
	protected void UpdateSpecialsCounters() {
		
		float ft = Time.fixedDeltaTime;
		
		if (_inBulletTime) {
			_bulletTimeCounter -= ft;
			if (_bulletTimeCounter <= 0) {
				EndBulletTime();
			}
		}
		
		if (_inRapidFire) {
			_rapidFireCounter -= ft;
			if (_rapidFireCounter <= 0) {
				EndRapidFire();
			}
		}

		if (_inDoublePoints) {
			_doublePointsCounter -= ft;
			if (_doublePointsCounter <= 0) {
				EndDoublePoints();
			}
		}

		if (_inFreeze) {
			_freezeCounter -= ft;
			if (_freezeCounter <= 0) {
				EndFreeze();
			}
		}

		if (_inMegaCube) {
			_megaCubeCounter -= ft;
			if (_megaCubeCounter <= 0) {
				EndMegaCube();
			}
		}
	}
	
	protected void SpawnTutorialWave() {
		// Reads the current section's wave index again, because this method can run on its own.
		int tutorialWaveIndx = _tutorialData.TutorialSectionsArray[_tutorialSectionNum-1].TutorialWaveIndx;
		if (tutorialWaveIndx < 0) {
			return;
		}
		// An index past the end of TutorialWaves falls back to wave 0.
		tutorialWaveIndx = (tutorialWaveIndx < WaveDefs.Instance.TutorialWaves.Count) ? tutorialWaveIndx : 0;
		float tmpDelay = SpawnItems(WaveDefs.Instance.TutorialWaves[tutorialWaveIndx].Items);
		_tutorialWaveDelayCounter += tmpDelay;
		
		// Holds the number of items the section expects to be hit before it can advance on all
		// items hit.
		_currTutorialWaveNumItems = _itemsAdded.Count;
	}
	
	protected void SpawnGoodWave() {
		// good wave
		WaveInfo waveInfo = WaveDefs.Instance.GetGoodWaveForXPLevel(Managers.ApplicationManager.SavedData.PlayerLevel);
		
		float tmpDelay = SpawnItems(waveInfo.Items);
		
		// extend wave counter if not in rapid fire
		if (!_inRapidFire) {
			_goodWaveDelayCounter += tmpDelay;
		}
	}
	
	protected void SpawnBadWave() {
		// spawn bad wave
		int randomBadWaveIndx = UnityEngine.Random.Range(0, WaveDefs.Instance.BadWaves.Count);
		
		float tmpDelay = SpawnItems(WaveDefs.Instance.BadWaves[randomBadWaveIndx].Items);
		
		// extend wave counter if not in rapid fire
		if (!_inRapidFire) {
			_badWaveDelayCounter += tmpDelay;
		}
	}

	protected void SpawnTinyWave() {
		// spawn wave
		int randomWaveIndx = UnityEngine.Random.Range(0, WaveDefs.Instance.TinyWaves.Count);
		
		float tmpDelay = SpawnItems(WaveDefs.Instance.TinyWaves[randomWaveIndx].Items);
		
		// extend tiny wave counter
		_tinyWaveDelayCounter += tmpDelay;
		
		// add to number counted and end tiny cubes if count reached
		_numTinyWavesCounter++;
		// The mode ends after SPECIAL_NUM_TINY_CUBE_WAVES tiny waves, counted from StartTinyCubes.
		if (_numTinyWavesCounter >= GameDefs.SPECIAL_NUM_TINY_CUBE_WAVES) {
			EndTinyCubes();
		}
	}

	protected void SpawnRandomSpecial() {

		// When the test flag is set, the fixed test type is used instead of a random pick.
		var specialType = TestDefs.TESTING_SPECIAL_TYPE_FLAG
			? TestDefs.TESTING_SPECIAL_TYPE
			: _availableSpecials[UnityEngine.Random.Range(0, _availableSpecials.Count)];
	
		SpawnSpecial(specialType);
	}

	protected void SpawnSpecial(GameDefs.eItemType specialType) {

		// Cherry and blueberry are only queued here, while every other special spawns its wave at
		// once and pushes back the special timer.
		switch (specialType) {

			case GameDefs.eItemType.SPECIAL_CHERRY:
				_bombSpecialQueued = true;
				break;

			case GameDefs.eItemType.SPECIAL_BLUEBERRY:
				_freezeSpecialQueued = true;
				break;

			default:
				float tmpDelay = SpawnItems(WaveDefs.Instance.GetSpecial(specialType).Items);

				// extend special delay counter
				_specialDelayCounter += tmpDelay;
				break;
		}
	}

	protected void SpawnBombWave() {
		// The bomb wave's delay is not added to any timer.
		SpawnItems(WaveDefs.Instance.GetSpecial(GameDefs.eItemType.SPECIAL_CHERRY).Items);
	}
	
	protected void SpawnMegaCube() {
		// The mega cube can have only one instance, so a second call does nothing while one
		// exists.
		if (_megaCubeObj != null) {
			return;
		}
		SpawnItems(WaveDefs.Instance.GetMegaCubeWave().Items);
	}
	
	// returns max delay for items
	protected float SpawnItems(ItemSpawnInfo[] items) {
		
		float maxDelay = 0;
		
		foreach (ItemSpawnInfo info in items) {
			
			// The second argument to GetObjectForType is passed as false for every pooled item.
			GameObject itemObj = _objectPoolScript.GetObjectForType(GameDefs.GetItemPrefabName(info.ItemType), false);
			
			// The Z set here is provisional, and DepthSortItems rewrites it after the whole batch
			// is added.
			itemObj.transform.position = info.Position + new Vector3(0,0,_minItemZ);
			itemObj.transform.rotation = Quaternion.identity;
			
			ItemScript itemScript = itemObj.GetComponent<ItemScript>();
			itemScript.ObjectPool = _objectPoolScript;
			itemScript.ItemType = info.ItemType;
			itemScript.IsSpecialItem = GameDefs.IsItemTypeSpecial(info.ItemType);
			itemScript.FreezeUnderlayContainer = _freezeUnderlayContainer;
			itemScript.IceExplodeEmitter = _iceExplodeEmitter;
			itemScript.IceTrailEmitter = _iceTrailEmitter;

			// Hold keeps the item in place until the launch coroutine calls Fly.
			itemScript.Hold();
			
			float rad = info.AngleDeg*Mathf.Deg2Rad;
			// The angle is measured from the +X axis, so 0° launches with (v, 0, 0) and 90° with
			// (0, v, 0).
			Vector3 velVec = new Vector3(Mathf.Cos(rad)*info.Velocity, Mathf.Sin(rad)*info.Velocity, 0);
			
			itemScript.ConstantForceVel = new Vector3(0, GetOpposingGravityForce(info.AngleDeg), 0);
			
			// Each torque axis is a random value from 0 to 6.
			Vector3 torqueVec = new Vector3(UnityEngine.Random.value*6, UnityEngine.Random.value*6, UnityEngine.Random.value*6);
			StartCoroutine(ItemFlyAfterDelay(itemObj, velVec, torqueVec, info.Delay));
			
			// The zero test lets the first entry set maxDelay; after that only larger delays
			// replace it.
			if ((maxDelay == 0) || (info.Delay > maxDelay))	{
				maxDelay = info.Delay;
			}
			
			if (ItemSpawnedEvent != null) {
				ItemSpawnedEvent(itemObj);
			}
			
			// Items are subscribed to as they are added, and ItemRepooledHandler unsubscribes
			// them.
			_itemsAdded.Add(itemObj);
			SubscribeToItem(itemObj);
			
			// add to mega cube array so gets forced to end of z sort list
			if (itemScript.ItemType == GameDefs.eItemType.ICECUBE_MEGA) {
				_megaCubeObj = itemObj;
			}
		}
		
		DepthSortItems();
		
		return maxDelay;
	}
	
	/// <summary>
	/// The item is unsubscribed at once, but removal from _itemsAdded is deferred to
	/// UpdateItemsAddedList. The Contains check keeps it from being queued twice.
	/// </summary>
	protected void ItemRepooledHandler(ItemEventArgs eventArgs) {
		
		UnsubscribeFromItem(eventArgs.ItemObj);
		
		if (!_itemsToRemove.Contains(eventArgs.ItemObj)) {
			_itemsToRemove.Add(eventArgs.ItemObj);
		}
	}
	
	protected void ItemHitHandler(ItemEventArgs eventArgs) {
		
		ItemScript itemScript = eventArgs.ItemObj.GetComponent<ItemScript>();
		
		// Only pebble hits have an effect here. Mega cube and other hits fall through.
		switch (itemScript.ItemType) {
		case GameDefs.eItemType.BLACK_PEBBLE:
			BadItemHit(eventArgs.ItemObj);
			break;
		case GameDefs.eItemType.ICECUBE_MEGA:
			break;
		default:
			break;
		}
	}
	
	/// <summary>
	/// Every pebble hit first ends bullet time, double points, freeze and tiny cubes, with freeze
	/// and tiny cubes ended instantly. Rapid fire then protects against the rest. Otherwise every
	/// other item is repooled, both wave timers are reset, and either one allowance is used up or
	/// the hit sound plays.
	/// </summary>
	protected void BadItemHit(GameObject badItemObj) {
		
		// end any timed special modes
		if(_inBulletTime) {
			EndBulletTime();
		}
		if(_inDoublePoints) {
			EndDoublePoints();
		}
		if(_inFreeze) {
			EndFreeze(true);
		}
		if(_inTinyCubes) {
			EndTinyCubes(true);
		}

		// bail on hit if in rapid fire currently
		if (_inRapidFire) {
			return;
		}

		// repool other items
		foreach (GameObject itemObj in _itemsAdded) {
			if (itemObj != badItemObj) {
				itemObj.GetComponent<ItemScript>().Repool();
			}
		}
		
		// reset wave trackers
		_goodWaveDelayCounter = GameDefs.NEXT_WAVE_DELAY_AFTER_BAD_HIT;
		// Bad waves restart later than good ones, by one extra random bad delay.
		_badWaveDelayCounter = GameDefs.NEXT_WAVE_DELAY_AFTER_BAD_HIT + GetNewBadWaveDelayTime();
		
		if (numBadItemsAllowedToHit > 0) {
			numBadItemsAllowedToHit--;
		} else {
			AudioClip clip = (AudioClip)Resources.Load(AudioDefs.SFX_PEBBLE_HIT);
			Managers.AudioManager.PlaySFX(clip, false, AudioDefs.SFX_V_PEBBLE_HIT);
		}
	}
	
	protected void ItemExplodeHandler(ItemEventArgs eventArgs) {
		ItemScript itemScript = eventArgs.ItemObj.GetComponent<ItemScript>();
		AudioClip clip;
		// Each special starts its mode. Blueberry has no power-up sound here because StartFreeze
		// plays its own sound.
		switch (itemScript.ItemType) {
		case GameDefs.eItemType.SPECIAL_CHERRY:
			BombExplode (eventArgs.ItemObj);
			break;

		case GameDefs.eItemType.SPECIAL_STRAWBERRY:
			StartRapidFire(eventArgs.ItemObj.transform.position);
			clip = (AudioClip)Resources.Load(AudioDefs.SFX_POWER_UP);
			Managers.AudioManager.PlaySFX(clip, false, AudioDefs.SFX_V_POWER_UP);
			break;

		case GameDefs.eItemType.SPECIAL_WATERMELON:
			StartBulletTime(eventArgs.ItemObj.transform.position);
			clip = (AudioClip)Resources.Load(AudioDefs.SFX_POWER_UP);
			Managers.AudioManager.PlaySFX(clip, false, AudioDefs.SFX_V_POWER_UP);
			break;

		case GameDefs.eItemType.SPECIAL_BLUEBERRY:
			StartFreeze(eventArgs.ItemObj.transform.position);
			break;

		case GameDefs.eItemType.SPECIAL_ORANGE:
			StartTinyCubes(eventArgs.ItemObj.transform.position);
			clip = (AudioClip)Resources.Load(AudioDefs.SFX_POWER_UP);
			Managers.AudioManager.PlaySFX(clip, false, AudioDefs.SFX_V_POWER_UP);
			break;

		case GameDefs.eItemType.SPECIAL_APPLE:
			StartMegaCube(eventArgs.ItemObj.transform.position);
			clip = (AudioClip)Resources.Load(AudioDefs.SFX_POWER_UP);
			Managers.AudioManager.PlaySFX(clip, false, AudioDefs.SFX_V_POWER_UP);
			break;

		case GameDefs.eItemType.SPECIAL_LIME:
			StartDoublePoints(eventArgs.ItemObj.transform.position);
			clip = (AudioClip)Resources.Load(AudioDefs.SFX_POWER_UP);
			Managers.AudioManager.PlaySFX(clip, false, AudioDefs.SFX_V_POWER_UP);
			break;
		}
		
		// Every special item also plays the splat sound, including cherry and blueberry.
		if (GameDefs.IsItemTypeSpecial(itemScript.ItemType)) {
			clip = (AudioClip)Resources.Load(AudioDefs.SFX_FRUIT_SPLAT);
			Managers.AudioManager.PlaySFX(clip, false, AudioDefs.SFX_V_FRUIT_SPLAT);
		}
	}
	
	protected void SubscribeToItem(GameObject itemObj) {
		ItemScript itemScript = itemObj.GetComponent<ItemScript>();
		itemScript.ItemExplodeEvent += ItemExplodeHandler;
		itemScript.ItemHitEvent += ItemHitHandler;
		itemScript.ItemRepooledEvent += ItemRepooledHandler;
	}
	
	protected void UnsubscribeFromItem(GameObject itemObj) {
		ItemScript itemScript = itemObj.GetComponent<ItemScript>();
		itemScript.ItemExplodeEvent -= ItemExplodeHandler;
		itemScript.ItemHitEvent -= ItemHitHandler;
		itemScript.ItemRepooledEvent -= ItemRepooledHandler;
	}
	
	/// <summary>
	/// Runs three stable bubble passes over _itemsAdded, then assigns Z in list order. Pebbles move
	/// to the end, specials move ahead of all non-specials, and the mega cube ends up at index 0.
	/// </summary>
	protected void DepthSortItems() {
		
		// sort pebbles to back
		bool isListSorted = false;
		while (!isListSorted) {
			isListSorted = true;
			for (int i = _itemsAdded.Count-1; i > 0; i--) {
				// Each pass walks from the end toward the start, swapping neighbours until a full
				// pass makes no swap.
				if ((_itemsAdded[i].GetComponent<ItemScript>().ItemType != GameDefs.eItemType.BLACK_PEBBLE) 
					&& (_itemsAdded[i-1].GetComponent<ItemScript>().ItemType == GameDefs.eItemType.BLACK_PEBBLE)) {
					GameObject tmpItemObj = _itemsAdded[i-1];
					_itemsAdded[i-1] = _itemsAdded[i];
					_itemsAdded[i] = tmpItemObj;
					isListSorted = false;
				}
			}
		}
		
		// sort special items to front
		isListSorted = false;
		while (!isListSorted) {
			isListSorted = true;
			for (int i = _itemsAdded.Count-1; i > 0; i--) {
				if ((_itemsAdded[i].GetComponent<ItemScript>().IsSpecialItem)
					&& (!_itemsAdded[i-1].GetComponent<ItemScript>().IsSpecialItem)) {
					GameObject tmpItemObj = _itemsAdded[i-1];
					_itemsAdded[i-1] = _itemsAdded[i];
					_itemsAdded[i] = tmpItemObj;
					isListSorted = false;
				}
			}
		}
		
		// force sort mega cube item to back
		isListSorted = false;
		while (!isListSorted) {
			isListSorted = true;
			for (int i = _itemsAdded.Count-1; i > 0; i--) {
				if ((_itemsAdded[i].GetComponent<ItemScript>().ItemType == GameDefs.eItemType.ICECUBE_MEGA)
					&& (_itemsAdded[i-1].GetComponent<ItemScript>().ItemType != GameDefs.eItemType.ICECUBE_MEGA)) {
					GameObject tmpItemObj = _itemsAdded[i-1];
					_itemsAdded[i-1] = _itemsAdded[i];
					_itemsAdded[i] = tmpItemObj;
					isListSorted = false;
				}
			}
		}
		
		// iterate over sorted list and place items in depth
		float zPos = _minItemZ;
		// Z grows along the list by each item's ZWidth. From a base of 6, widths 1, 2 and 1 give Z
		// values of 6, 7 and 9, so later entries have larger Z.
		foreach (GameObject go in _itemsAdded) {
			go.transform.position = new Vector3(go.transform.position.x, go.transform.position.y, zPos);
			zPos += go.GetComponent<ItemScript>().ZWidth;
		}
		
	}
	
	protected IEnumerator ItemFlyAfterDelay(GameObject item, Vector3 velocity, Vector3 torque, float delay) {
		// WaitForSeconds counts scaled time, so in slow motion the launch delay stretches in real
		// seconds.
		yield return new WaitForSeconds(delay);
		// Items destroyed or repooled during the wait are skipped.
		if (item && item.activeSelf) {
			item.GetComponent<ItemScript>().Fly(velocity, torque);
		}
	}
	
	/// <summary>
	/// Scales the opposing force by how close the angle is to horizontal, using the angle's
	/// distance from 0° or 180°, whichever is nearer. At 0° it returns 0.7, at 45° 0.35, at 90° 0,
	/// and at 150° (30° from 180°) about 0.47.
	/// </summary>
	protected float GetOpposingGravityForce(float angleDeg) {
		float minDelta = Mathf.Abs(Mathf.DeltaAngle(angleDeg, 0));
		float minDelta180 = Mathf.Abs(Mathf.DeltaAngle(angleDeg, 180));
		float gravityDiff = (minDelta < minDelta180) ? minDelta : minDelta180;
		float percent = 1 - gravityDiff / 90;
		return _GRAVITY_OPP_FORCE * percent;
	}
	
	/// <summary>
	/// Repools items still waiting to launch (Hold state), except the tracked mega cube. List
	/// removal follows later through the repooled event.
	/// </summary>
	protected void DestroyWaitingItems() {
		foreach(var itemObj in _itemsAdded) {
			if(itemObj != _megaCubeObj && itemObj.GetComponent<ItemScript>().ItemState == ItemScript.eItemState.Hold) {
				itemObj.GetComponent<ItemScript>().Repool();
			}
		}
	}

	/// <summary>
	/// Bullet time starts in two phases: the flag and event are set now, and the time scale changes
	/// after SPECIAL_BULLET_TIME_DELAY.
	/// </summary>
	protected void StartBulletTime(Vector3 startPosition) {
		
		// simply reset the bullet time counter if already in bullet time mode
		if (_inBulletTime) {
			// A repeat only refills the timer, without the start delay. The duration is multiplied
			// by the time scale because the counter runs in game time, so DURATION × SCALE game
			// seconds last DURATION real seconds.
			_bulletTimeCounter = GameDefs.SPECIAL_BULLET_TIME_DURATION * GameDefs.SPECIAL_BULLET_TIME_TIME_SCALE;
			return;
		}
		
		// dispatch event
		_inBulletTime = true;
		
		if (SpecialStartEvent != null) {
			SpecialStartEvent(new SpecialEventArgs(GameDefs.eSpecialType.SPECIAL_BULLET_TIME, startPosition, false));
		}
		
		// The start delay is added unscaled, because the time scale is still unchanged while that
		// delay runs.
		_bulletTimeCounter = GameDefs.SPECIAL_BULLET_TIME_DELAY + GameDefs.SPECIAL_BULLET_TIME_DURATION * GameDefs.SPECIAL_BULLET_TIME_TIME_SCALE;
		StartCoroutine(StartBulletTimeAfterDelay(GameDefs.SPECIAL_BULLET_TIME_DELAY));
	}
	
	protected IEnumerator StartBulletTimeAfterDelay(float delay) {
		yield return new WaitForSeconds(delay);
		// Checks the flag again because the mode can be ended, by a pebble hit for example, during
		// the delay.
		if (_inBulletTime) {
			Managers.ApplicationManager.SetTimeScale(GameDefs.SPECIAL_BULLET_TIME_TIME_SCALE);
			// The fixed step is scaled along with time so physics steps keep the same real-time
			// rate during slow motion.
			Time.fixedDeltaTime = _defaultFixedDeltaTime * Time.timeScale;
			
			// set sfx
			AudioClip audioClip = (AudioClip)Resources.Load(AudioDefs.SFX_BULLET_TIME_ENTER);
			Managers.AudioManager.PlaySFX(audioClip, false, AudioDefs.SFX_V_BULLET_TIME_ENTER);
		}
	}
	
	/// <summary>
	/// The instantly flag is only passed on in the end event.
	/// </summary>
	protected void EndBulletTime(bool instantly = false) {
		if (!_inBulletTime) {
			return;
		}
		
		_inBulletTime = false;
		Managers.ApplicationManager.SetTimeScale(1f);
		Time.fixedDeltaTime = _defaultFixedDeltaTime;
		
		// reset audio pitch
		Managers.AudioManager.SetAudioStringsToIgnorePitch(null);
		Managers.AudioManager.PitchAllAudio(1);
		
		// set sfx
		AudioClip audioClip = (AudioClip)Resources.Load(AudioDefs.SFX_BULLET_TIME_EXIT);
		Managers.AudioManager.PlaySFX(audioClip, false, AudioDefs.SFX_V_BULLET_TIME_EXIT);
		
		if (SpecialEndEvent != null) {
			SpecialEndEvent(new SpecialEventArgs(GameDefs.eSpecialType.SPECIAL_BULLET_TIME, Vector3.zero, instantly));
		}
	}
	
	protected void StartFreeze(Vector3 startPosition) {
		
		if (SpecialStartEvent != null) {
			SpecialStartEvent(new SpecialEventArgs(GameDefs.eSpecialType.SPECIAL_FREEZE, startPosition, false));
		}
		
		AudioClip audioClip = (AudioClip)Resources.Load(AudioDefs.SFX_FREEZE_POWER_UP);
		Managers.AudioManager.PlaySFX(audioClip, false, AudioDefs.SFX_V_FREEZE);
		
		// There is no guard for an active freeze, so a second blueberry just restarts the timer.
		_inFreeze = true;
		_freezeCounter = GameDefs.SPECIAL_FREEZE_MODE_DURATION;
		// The good timer is set to zero, so a good wave spawns on the next step for the player to
		// freeze.
		_goodWaveDelayCounter = 0;
	}
	
	/// <summary>
	/// Repools waiting items first. Unless the end is instant, any item still flying extends the
	/// freeze by 0.25 s and pushes the good wave back 0.5 s, and this repeats each time the timer
	/// runs out until nothing flies.
	/// </summary>
	protected void EndFreeze(bool instantly = false) {
		DestroyWaitingItems();
		
		if(!instantly) {
			foreach (GameObject itemObj in _itemsAdded) {
				if(itemObj.GetComponent<ItemScript>().ItemState == ItemScript.eItemState.Flying) {
					_freezeCounter = 0.25f;
					_goodWaveDelayCounter += (_freezeCounter*2);
					return;
				}
			}
		}
		
		_inFreeze = false;
		foreach (GameObject itemObj in _itemsAdded) {
			itemObj.GetComponent<ItemScript>().Unfreeze(!instantly);
		}
		// After unfreezing, the good timer is set to the freeze-out duration. A bad timer below
		// twice that duration is raised by twice that duration, so pebbles do not follow right
		// away.
		_goodWaveDelayCounter = GameDefs.SPECIAL_FREEZE_OUT_DURATION;
		
		if (_badWaveDelayCounter < (GameDefs.SPECIAL_FREEZE_OUT_DURATION*2)) {
			_badWaveDelayCounter += (GameDefs.SPECIAL_FREEZE_OUT_DURATION*2);
		}
		
		if (SpecialEndEvent != null) {
			SpecialEndEvent(new SpecialEventArgs(GameDefs.eSpecialType.SPECIAL_FREEZE, Vector3.zero, instantly));
		}
	}
	
	/// <summary>
	/// Freezes non-pebble items once they have moved their random offset into view and their
	/// viewport position lies inside the box.
	/// </summary>
	protected void FreezeItemsCheck() {
		
		if (!_inFreeze) {
			return;
		}
		
		// freeze box with percent offsets
		Rect itemFreezeArea = new Rect(0.05f, 0.3f, 0.9f, 0.6f);
		
		// check all items
		foreach (GameObject itemObj in _itemsAdded) {
			ItemScript itemScript = itemObj.GetComponent<ItemScript>();
			if (itemScript.ItemType != GameDefs.eItemType.BLACK_PEBBLE) {
				if (itemScript.DistMovedInView > itemScript.RndFreezePositionOffset) {
					Vector3 point = _orthoCamera.WorldToViewportPoint(itemObj.transform.position);
					if (itemFreezeArea.Contains(point)) {
						itemScript.Freeze();
					}
				}
			}
		}
	}
	
	/// <summary>
	/// Loads the tutorial data, resets the wave timer and the first section's pause countdown, and
	/// subscribes to the shooter's fire event only while the game is in a tutorial. The section
	/// number is not reset here.
	/// </summary>
	public void SetTutorialForTutorialNumber(int tutorialNumber) {

		_tutorialData = TutorialDefs.GetTutorialDataFor(tutorialNumber);
		if(_tutorialData != null) {
			_tutorialWaveDelayCounter = TutorialDefs.TutorialWaveDelay;
	
			_pauseTutorialCounter = _tutorialData.TutorialSectionsArray[0].TutorialTimeUntilPause;
		}
		
		if (TutorialDefs.isGameInTutorial) {
			_shooterMgrScript = GameObject.FindWithTag("ShooterManager").GetComponent<ShooterScript>();
			if (_shooterMgrScript != null) {
				_shooterMgrScript.FireEvent += TutorialShooterFiredEventHandler;
			}
		} else {
			_shooterMgrScript = null;
		}
	}
	
	/// <summary>
	/// Stops at the last section, so extra calls leave the tutorial on the final section.
	/// </summary>
	protected void TutorialMoveToNextStage() {
		if (_tutorialSectionNum == _tutorialData.TutorialSectionsArray.Length) {
			return;
		}
		
		_tutorialSectionNum++;
		_currTutorialWaveNumItemsHit = 0;
		
		_pauseTutorialCounter = _tutorialData.TutorialSectionsArray[_tutorialSectionNum-1].TutorialTimeUntilPause;
	}
	
	/// <summary>
	/// Freezes all item rigidbodies when the section asks for it, and hooks each item's explode
	/// event to count tutorial hits. It then applies the section's input setting and replaces any
	/// popup with this section's popup.
	/// </summary>
	protected void TutorialPause() {
		
		_isTutorialItemFrozen = _tutorialData.TutorialSectionsArray[_tutorialSectionNum-1].PausedTutorialAffectsItems;
		if (_isTutorialItemFrozen) {
			foreach (GameObject itemObj in _itemsAdded) {
				itemObj.rigidbody.constraints = RigidbodyConstraints.FreezeAll;
				itemObj.GetComponent<ItemScript>().ItemExplodeEvent += TutorialItemHitCallback;
			}
		}
		
		bool allowUserInputWhenPaused = _tutorialData.TutorialSectionsArray[_tutorialSectionNum-1].AllowUserInputWhenPaused;
		_inGameManagerScript.SetUserInputActive(allowUserInputWhenPaused);
		
		// dispatch tutorial event so popup message can be placed
		if (TutorialShouldRemovePopupEvent != null) {
			TutorialShouldRemovePopupEvent(_tutorialData.TutorialNumber, _tutorialSectionNum);
		}
		if (TutorialShouldDisplayPopupEvent != null) {
			TutorialShouldDisplayPopupEvent(_tutorialData.TutorialNumber, _tutorialSectionNum);
		}
	}
	
	protected void TutorialUnpause() {
		
		_isTutorialItemFrozen = false;
		
		// make sure user input is set to false if tutorial is complete
		if (_tutorialSectionNum == _tutorialData.TutorialSectionsArray.Length) {
			_inGameManagerScript.SetUserInputActive(true);
		} else {
			_inGameManagerScript.SetUserInputActive(false);
		}

		// dispatch tutorial event so popup message can be placed
		if (TutorialShouldRemovePopupEvent != null) {
			TutorialShouldRemovePopupEvent(_tutorialData.TutorialNumber, _tutorialSectionNum);
		}
	}
	
	/// <summary>
	/// Counts down the section's time until pause. When it runs out, the section pauses, and
	/// time-up sections advance at once to load the next countdown.
	/// </summary>
	protected void TutorialItemCheck() {
		
		// bail if items are still frozen
		if (_isTutorialItemFrozen) {
			return;
		}
		
		if (_pauseTutorialCounter > 0) {
			// Inside FixedUpdate, Time.deltaTime gives the fixed step, so this countdown runs in
			// scaled game time.
			_pauseTutorialCounter -= Time.deltaTime;
		} else {
			TutorialPause();
			
			if (_tutorialData.TutorialSectionsArray[_tutorialSectionNum-1].MoveToNextSectionType == TutorialSectionData.eMoveToNextSectionType.MOVE_TO_SECTION_ON_TIME_UP) {
				TutorialMoveToNextStage();
			}
		}
	}
	
	/// <summary>
	/// Each frozen item unhooks itself on exploding. The section advances when the hit count
	/// reaches the item count recorded for the last tutorial wave.
	/// </summary>
	protected void TutorialItemHitCallback(ItemEventArgs eventArgs) {
		eventArgs.ItemObj.GetComponent<ItemScript>().ItemExplodeEvent -= TutorialItemHitCallback;
		
		// dispatch event
		if (TutorialShouldRemovePopupEvent != null) {
			TutorialShouldRemovePopupEvent(_tutorialData.TutorialNumber, _tutorialSectionNum);
		}
		
		_currTutorialWaveNumItemsHit++;
		if ((_tutorialData.TutorialSectionsArray[_tutorialSectionNum-1].MoveToNextSectionType == TutorialSectionData.eMoveToNextSectionType.MOVE_TO_SECTION_ON_ALL_ITEMS_HIT) 
			&& (_currTutorialWaveNumItemsHit >= _currTutorialWaveNumItems)) {
			
			TutorialMoveToNextStage();
			TutorialUnpause();
		}
	}
	
	/// <summary>
	/// A shot advances click sections. On the final section it unpauses and signals that the
	/// tutorial waves are complete.
	/// </summary>
	protected void TutorialShooterFiredEventHandler(ShooterFireEventArgs eventArgs) {
		
		if (_tutorialData.TutorialSectionsArray[_tutorialSectionNum-1].MoveToNextSectionType == TutorialSectionData.eMoveToNextSectionType.MOVE_TO_SECTION_ON_CLICK) {
			TutorialMoveToNextStage();
			TutorialUnpause();
		} else if (_tutorialSectionNum == _tutorialData.TutorialSectionsArray.Length) {
			// unpause for last section so that we can complete the tutorial
			TutorialUnpause();
			
			if (TutorialAllWavesCompleteEvent != null) {
				TutorialAllWavesCompleteEvent(_tutorialData.TutorialNumber, _tutorialSectionNum);
			}
		}
	}
	
	/// <summary>
	/// Places a pooled blast at the bomb's X and Y but at the base item Z, then links it to the
	/// bomb.
	/// </summary>
	protected void BombExplode(GameObject bombObj) {
		GameObject bombBlastObj = _objectPoolScript.GetObjectForType("BombBlastPrefab", false);
		bombBlastObj.transform.position = new Vector3(bombObj.transform.position.x, bombObj.transform.position.y, _minItemZ);
		
		if (BombBlastAddedEvent != null) {
			BombBlastAddedEvent(bombBlastObj);
		}
		
		AudioClip clip = (AudioClip)Resources.Load(AudioDefs.SFX_BOMB);
		Managers.AudioManager.PlaySFX(clip, false, AudioDefs.SFX_V_BOMB);
		
		
		
		bombBlastObj.GetComponent<BombBlastScript>().SetBombObj(bombObj);

		if (SpecialStartEvent != null) {
			SpecialStartEvent(new SpecialEventArgs(GameDefs.eSpecialType.SPECIAL_BOMB, bombObj.transform.position, false));
		}
	}
	
	protected void StartRapidFire(Vector3 startPosition) {
		_inRapidFire = true;

		if (SpecialStartEvent != null) {
			SpecialStartEvent(new SpecialEventArgs(GameDefs.eSpecialType.SPECIAL_RAPID_FIRE, startPosition, false));
		}
		
		// extend time by additional rapid fire if already in power up
		_rapidFireCounter += GameDefs.SPECIAL_RAPID_FIRE_DURATION;
		
		// keep wave from spawning
		_goodWaveDelayCounter = 0;

		// set rapid fire looping audio
		Managers.AudioManager.StopSFX(_rapidFireLoopAudSource, 0, true);
		// Any earlier loop is stopped first so only one rapid fire loop plays.
		AudioClip clip = (AudioClip)Resources.Load(AudioDefs.SFX_RAPID_FIRE_LOOP);
		_rapidFireLoopAudSource = Managers.AudioManager.PlaySFX(clip, true, AudioDefs.SFX_V_RAPID_FIRE_LOOP, 1f, 0f);
	}
	
	protected void EndRapidFire() {
		_inRapidFire = false;
		
		if (SpecialEndEvent != null) {
			SpecialEndEvent(new SpecialEventArgs(GameDefs.eSpecialType.SPECIAL_RAPID_FIRE, Vector3.zero, false));
		}

		// remove rapid fire looping audio
		Managers.AudioManager.StopSFX(_rapidFireLoopAudSource, 0, true);
	}

	protected void StartDoublePoints(Vector3 startPosition) {
		
		// extend duration if already active
		_inDoublePoints = true;
		// As with rapid fire, durations add up when already active.
		_doublePointsCounter += GameDefs.SPECIAL_DOUBLE_POINTS_DURATION;
		
		if (SpecialStartEvent != null) {
			SpecialStartEvent(new SpecialEventArgs(GameDefs.eSpecialType.SPECIAL_DOUBLE_POINTS, startPosition, false));
		}
		
		// set double points looping audio
		Managers.AudioManager.StopSFX(_doublePointsLoopAudSource, 0, true);
		AudioClip clip = (AudioClip)Resources.Load(AudioDefs.SFX_DOUBLE_POINTS_LOOP);
		_doublePointsLoopAudSource = Managers.AudioManager.PlaySFX(clip, true, AudioDefs.SFX_V_DOUBLE_POINTS_LOOP, 1f, 0f);
	}
	
	protected void EndDoublePoints() {
		_inDoublePoints = false;
		
		if (SpecialEndEvent != null) {
			SpecialEndEvent(new SpecialEventArgs(GameDefs.eSpecialType.SPECIAL_DOUBLE_POINTS, Vector3.zero, false));
		}
		
		// remove double points looping audio
		Managers.AudioManager.StopSFX(_doublePointsLoopAudSource, 0, true);
	}

	/// <summary>
	/// The waves counter restarts at zero. Good and bad waves are suspended through the
	/// _inTinyCubes checks until EndTinyCubes.
	/// </summary>
	protected void StartTinyCubes(Vector3 startPosition) {
		
		_inTinyCubes = true;
		_numTinyWavesCounter = 0;
		
		if (SpecialStartEvent != null) {
			SpecialStartEvent(new SpecialEventArgs(GameDefs.eSpecialType.SPECIAL_TINY_CUBES, startPosition, false));
		}
	}
	
	protected void EndTinyCubes(bool instantly = false) {

		if(instantly) {
			DestroyWaitingItems();
		}

		_inTinyCubes = false;
		
		// give back counter
		_goodWaveDelayCounter += _tinyWaveDelayCounter;
		_badWaveDelayCounter += _tinyWaveDelayCounter;
		
		_numTinyWavesCounter = 0;
		
		if (SpecialEndEvent != null) {
			SpecialEndEvent(new SpecialEventArgs(GameDefs.eSpecialType.SPECIAL_TINY_CUBES, Vector3.zero, false));
		}
	}
	
	/// <summary>
	/// A mega cube is spawned only when none is tracked. Each apple adds a full duration, and
	/// waiting items are then cleared, skipping the mega cube because SpawnItems already stored it.
	/// </summary>
	protected void StartMegaCube(Vector3 startPosition) {
		
		_inMegaCube = true;
		
		if (_megaCubeObj == null) {
			SpawnMegaCube();
		}
		
		// mega cube has only one instance on screen at a time
		// mega fruit just extends time
		_megaCubeCounter += GameDefs.SPECIAL_MEGA_CUBE_DURATION;
		
		if (SpecialStartEvent != null) {
			SpecialStartEvent(new SpecialEventArgs(GameDefs.eSpecialType.SPECIAL_MEGA_CUBE, startPosition, false));
		}
		
		// delete other items
		DestroyWaitingItems();
	}
	
	/// <summary>
	/// Reads the tracked mega cube without a null check. At or above the hit threshold it explodes
	/// with slow motion at 0.3, and otherwise it drops. Either way the reference is cleared.
	/// </summary>
	protected void EndMegaCube() {
		
		_inMegaCube = false;
		
		MegaCubeScript megaCubeScript = _megaCubeObj.GetComponent<MegaCubeScript>();
		if (megaCubeScript.HitCounter >= GameDefs.SPECIAL_MEGA_CUBE_HITS) {
			megaCubeScript.Explode(false, 0);

			// give user slow motion for completion of mega cube
			Managers.ApplicationManager.SetTimeScale(0.3f);
			Time.fixedDeltaTime = _defaultFixedDeltaTime * Time.timeScale;
			// WaitForSeconds counts scaled time, so 1 s at a scale of 0.3 lasts about 3.3 real
			// seconds.
			StartCoroutine(ResetTimeScaleAfterDelay(1));
			
			AudioClip audioClip = (AudioClip)Resources.Load(AudioDefs.SFX_MEGA_CUBE_SMASH);
			Managers.AudioManager.PlaySFX(audioClip, false, AudioDefs.SFX_V_MEGA_CUBE_SMASH);
			
		} else {
			megaCubeScript.Drop();
		}
		
		if (SpecialEndEvent != null) {
			SpecialEndEvent(new SpecialEventArgs(GameDefs.eSpecialType.SPECIAL_MEGA_CUBE, Vector3.zero, false));
		}
		
		if (MegaCubeEndedEvent != null) {
			MegaCubeEndedEvent(megaCubeScript.HitCounter);
		}
		
		_megaCubeObj = null;
	}
	
	/// <summary>
	/// Restores the normal time scale and fixed step after the mega cube slow motion, whatever
	/// other mode may have set meanwhile.
	/// </summary>
	protected IEnumerator ResetTimeScaleAfterDelay(float delay) {
		yield return new WaitForSeconds(delay);
		Managers.ApplicationManager.SetTimeScale(1);
		Time.fixedDeltaTime = _defaultFixedDeltaTime;
	}

}
