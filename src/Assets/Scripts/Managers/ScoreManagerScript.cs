using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Score manager script.
/// This script tallies up the user's score as well as determines if special action has
/// been made such as: gained close shave, end of combo chain, etc.
/// </summary>
public class ScoreManagerScript : MonoBehaviour
{
    public ScoreChangeEventHandler ScoreChangeEvent;
    public MultiplierPointsChangeEventHandler MultiplierPointsChangeEvent;
    public ComboEventHandler ComboEvent;
    public CloseShaveEventHandler CloseShaveEvent;
    public RapidFireComboEventHandler RapidFireComboEvent;
    public HitItemEventHandler HitBadItemEvent;
    public HitItemEventHandler HitMegaCubeEvent;
    public MegaCubeExplodeEventHandler MegaCubeExplodeEvent;

    public BombComboEventHandler BombComboEvent;
    public BombComboEventHandler BombComboFinishedEvent;

    protected MainSceneManagerScript _mainSceneMgrScript = null;
    protected WaveManager _waveManagerScript = null;
    protected ShooterScript _shooterMgrScript = null;

    protected int _comboChainCount;
    protected float _comboChainTimerCount;
    protected float _comboChainMaxTime;
    protected int _scoreMultiplier;

    protected bool _inRapidFireMode;
    protected int _rapidFireComboCount;

    protected bool _inMegaCube;
    protected bool _inFreeze;

    protected int _megaCubePoints;
    protected int _multiplierPoints;

    protected bool _isComboChainActive;

    /// <summary>
    /// Kept so that OnDestroy can unsubscribe from projectiles that have not finished.
    /// </summary>
    protected List<ProjectileScript> _subscribedProjectiles = new List<ProjectileScript>();

    public float ComboChainTimer { get { return _comboChainTimerCount; } }
    public float MaxComboChainTimer { get { return _comboChainMaxTime; } }

    protected bool InRapidFireMode { get { return _inRapidFireMode; } set { _inRapidFireMode = value; } }

    private void Start()
    {
        _comboChainCount = 0;
        _comboChainTimerCount = 0.0f;
        _scoreMultiplier = 1;

        _inRapidFireMode = false;
        _rapidFireComboCount = 0;

        _megaCubePoints = 0;
        _multiplierPoints = 0;

        _isComboChainActive = false;

        // When this stays false, IncreaseComboChain leaves the chain count and timer alone, so no
        // chain forms.
        if (PlayerDefs.IsUnlockTypeUnlocked(PlayerDefs.eUnlockType.UNLOCK_COMBO_CHAIN) && !TutorialDefs.isGameInTutorial)
            _isComboChainActive = true;

        _mainSceneMgrScript =
            GameObject.FindWithTag("MainSceneManager").GetComponent<MainSceneManagerScript>();

        _waveManagerScript =
            GameObject.FindWithTag("WaveManager").GetComponent<WaveManager>();

        _shooterMgrScript =
            GameObject.FindWithTag("ShooterManager").GetComponent<ShooterScript>();

        // The bool cast uses Unity's check, which treats destroyed objects as missing.
        if ((bool)_waveManagerScript)
        {
            _waveManagerScript.ItemSpawnedEvent += ItemSpawnedHandler;
            _waveManagerScript.SpecialStartEvent += SpecialStartHandler;
            _waveManagerScript.SpecialEndEvent += SpecialEndHandler;
            _waveManagerScript.BombBlastAddedEvent += BombBlastAddedHandler;
        }

        if ((bool)_shooterMgrScript)
            _shooterMgrScript.ReloadEvent += ShooterReloadHandler;
    }

    private void OnDestroy()
    {
        //Never know, unsubscribe to destroy event just in case
        //also if developer loses reference to the gameobject
        if ((bool)_waveManagerScript)
        {
            _waveManagerScript.ItemSpawnedEvent -= ItemSpawnedHandler;
            _waveManagerScript.SpecialStartEvent -= SpecialStartHandler;
            _waveManagerScript.SpecialEndEvent -= SpecialEndHandler;
            _waveManagerScript.BombBlastAddedEvent -= BombBlastAddedHandler;
        }

        if ((bool)_shooterMgrScript)
            _shooterMgrScript.ReloadEvent -= ShooterReloadHandler;

        //Caps still loaded or flying are repooled with the handler: unsubscribe them too
        foreach (ProjectileScript projectileScript in _subscribedProjectiles)
            projectileScript.ProjectileFinishedEvent -= ProjectileFinishedHandler;
    }

    private void FixedUpdate()
    {
        UpdateComboChainTimer();
    }

    ///////////////////////////////////////////////////////////////////////////
    /// Common Methods
    ///////////////////////////////////////////////////////////////////////////

    //Keeps track of the time that is elapsed between ice cube hits
    protected void UpdateComboChainTimer()
    {
        // During freeze or rapid fire, a chain of two or more links stops counting down. A chain
        // of zero or one link keeps counting.
        if (_inFreeze || _inRapidFireMode)
        {
            if (_comboChainCount > 1)
                return;
        }

        // A timer of zero means no chain is running.
        if (_comboChainTimerCount > 0.0f)
        {
            _comboChainTimerCount -= Time.fixedDeltaTime;

            if (_comboChainTimerCount <= 0.0f)
                EndComboChain();
        }
    }

    //Ends the chain which will also add points to total
    protected void EndComboChain()
    {
        _comboChainTimerCount = 0.0f;

        // Scored before the count is reset, since the bonus depends on it. The bonus ignores the
        // multiplier.
        AddToScore(PointDefs.GetPointsForComboChain(_comboChainCount), true);

        _comboChainCount = 0;

        //dispatch update
        if (ComboEvent != null)
            ComboEvent(new ComboEventArgs(0, 0, 0, Vector3.zero));
    }

    /// <summary>
    /// Items the spawned handler.
    /// Called when a new item is spawned, it's used
    /// to wire up to the item's hit event.
    /// </summary>
    /// <param name="itemObj">Item object.</param>
    protected void ItemSpawnedHandler(GameObject itemObj)
    {
        if (itemObj == null)
            return;

        //listen for item events
        itemObj.GetComponent<ItemScript>().ItemExplodeEvent += ItemExplodeHandler;
        itemObj.GetComponent<ItemScript>().ItemHitEvent += ItemHitHandler;
        itemObj.GetComponent<ItemScript>().ItemRepooledEvent += ItemRepooledHandler;
    }

    //Unsubscribes to all events
    protected void UnsubscribeFromItem(GameObject itemObj)
    {
        itemObj.GetComponent<ItemScript>().ItemExplodeEvent -= ItemExplodeHandler;
        itemObj.GetComponent<ItemScript>().ItemHitEvent -= ItemHitHandler;
        itemObj.GetComponent<ItemScript>().ItemRepooledEvent -= ItemRepooledHandler;
    }

    //Repooled items are unsubscribed from all events
    protected void ItemRepooledHandler(ItemEventArgs eventArgs)
    {
        UnsubscribeFromItem(eventArgs.ItemObj);
    }

    /// <summary>
    /// Items the hit handler.
    /// Called when an item is hit by direct hit (and not through a close shave).
    /// </summary>
    /// <param name="eventArgs">Event arguments.</param>
    protected void ItemHitHandler(ItemEventArgs eventArgs)
    {
        if (eventArgs.ItemObj == null)
            return;

        switch (eventArgs.ItemObj.GetComponent<ItemScript>().ItemType)
        {
            case GameDefs.eItemType.BLACK_PEBBLE:
                if ((bool)_shooterMgrScript)
                {
                    // In rapid fire a pebble hit adds to the rapid-fire count instead of costing
                    // points.
                    if (_shooterMgrScript.IsInRapidFireMode)
                    {
                        AddRapidFireHit();
                    }
                    else if (_waveManagerScript.numBadItemsAllowedToHit <= 0) // no more bad item hits are allowed
                    {
                        AddToScore(PointDefs.POINTS_BAD_ITEM, true);

                        if (HitBadItemEvent != null)
                            HitBadItemEvent(new ScoreEventArgs(PointDefs.POINTS_BAD_ITEM, eventArgs.ItemObj.transform.position, eventArgs.ItemObj));

                        EndComboChain();

                        //dispatch update
                        if (ComboEvent != null)
                            ComboEvent(new ComboEventArgs(0, 0, 0, Vector3.zero));
                    }
                }
                break;

            case GameDefs.eItemType.ICECUBE_MEGA:
                // Mega cube hits score only while that special runs. The event carries the running
                // total for the special, not the points of this hit.
                if (_inMegaCube)
                {
                    _megaCubePoints += PointDefs.POINTS_MEGA_CUBE_HIT;
                    AddToScore(PointDefs.POINTS_MEGA_CUBE_HIT, false);

                    if (HitMegaCubeEvent != null)
                        HitMegaCubeEvent(new ScoreEventArgs(_megaCubePoints, Vector3.zero));
                }
                break;
        }
    }

    /// <summary>
    /// Items the explode handler.
    /// Called when a large item is destroyed.  Used for giving the points
    /// for breaking an item apart.
    /// </summary>
    /// <param name="eventArgs">Event arguments.</param>
    protected void ItemExplodeHandler(ItemEventArgs eventArgs)
    {
        if (eventArgs.ItemObj == null)
            return;

        switch (eventArgs.ItemObj.GetComponent<ItemScript>().ItemType)
        {
            case GameDefs.eItemType.ICECUBE_MEGA:
                AddToScore(PointDefs.POINTS_MEGA_CUBE_EXPLODE, false);
                if (MegaCubeExplodeEvent != null)
                    MegaCubeExplodeEvent(new ScoreEventArgs(PointDefs.POINTS_MEGA_CUBE_EXPLODE, eventArgs.Position));
                break;

            case GameDefs.eItemType.ICECUBE_PLAIN_TINY:
                //Do nothing for tiny ones because they won't break
                break;

            default:
                // Breaking any other item scores POINTS_ICE_CUBE. During rapid fire it adds to the
                // rapid-fire count instead.
                if (_inRapidFireMode)
                    AddRapidFireHit();
                else
                    AddToScore(PointDefs.POINTS_ICE_CUBE);

                break;
        }
    }

    /// <summary>
    /// Specials the start handler.
    /// Called when a special is activated.  This will determine if a score multiplier
    /// needs to be set or mega cube is in progress or rapid fire mode is active.
    /// </summary>
    /// <param name="eventArgs">Event arguments.</param>
    protected void SpecialStartHandler(SpecialEventArgs eventArgs)
    {
        switch (eventArgs.SpecialType)
        {
            case GameDefs.eSpecialType.SPECIAL_MEGA_CUBE:
                _inMegaCube = true;

                //Since a bunch of items are going to be destroyed rapidly by the mega cube, call and immediate end
                //to the combo chain in order to prevent it from getting mega extra points at the end.
                EndComboChain();
                break;

            case GameDefs.eSpecialType.SPECIAL_DOUBLE_POINTS:
                // While doubled, points collect in _multiplierPoints and reach the score only when
                // the special ends.
                _scoreMultiplier = 2;
                break;

            case GameDefs.eSpecialType.SPECIAL_RAPID_FIRE:
                _inRapidFireMode = true;
                break;

            case GameDefs.eSpecialType.SPECIAL_FREEZE:
                _inFreeze = true;
                break;
        }
    }

    /// <summary>
    /// Specials the end handler.
    /// Called when a special has ended.  Will determine if the score multiplier needs
    /// to be set back or if mega cube or rapid fire modes are finished.
    /// </summary>
    /// <param name="eventArgs">Event arguments.</param>
    protected void SpecialEndHandler(SpecialEventArgs eventArgs)
    {
        switch (eventArgs.SpecialType)
        {
            case GameDefs.eSpecialType.SPECIAL_MEGA_CUBE:
                _megaCubePoints = 0;
                _inMegaCube = false;
                break;

            case GameDefs.eSpecialType.SPECIAL_DOUBLE_POINTS:
                _scoreMultiplier = 1;
                // The multiplier is back to 1 first, so the banked points go straight to the score
                // instead of back into the bank. Three 10-point hits bank 60, and 60 is then
                // added.
                AddToScore(_multiplierPoints, false);
                _multiplierPoints = 0;
                break;

            case GameDefs.eSpecialType.SPECIAL_RAPID_FIRE:
                _inRapidFireMode = false;
                // Rapid-fire hits are scored as one sum when the mode ends.
                EndRapidFireCombo();
                break;

            case GameDefs.eSpecialType.SPECIAL_FREEZE:
                _inFreeze = false;
                break;
        }
    }

    /// <summary>
    /// Shooters the reload handler.
    /// Listens for when anew bullet is loaded, it will subscribe
    /// to the projectile when it is reached the shooter.
    /// </summary>
    /// <param name="eventArgs">Event arguments.</param>
    protected void ShooterReloadHandler(ShooterReloadEventArgs eventArgs)
    {
        if ((bool)eventArgs.ProjectileObj)
        {
            // Remembered in the list so that OnDestroy can unsubscribe if the projectile never
            // finishes.
            eventArgs.ProjectileObj.GetComponent<ProjectileScript>().ProjectileFinishedEvent += ProjectileFinishedHandler;
            _subscribedProjectiles.Add(eventArgs.ProjectileObj.GetComponent<ProjectileScript>());
        }
    }

    //Called when a bullet has finished - will unsubscribe from the bullet
    protected void ProjectileFinishedHandler(ProjectileFinishedEventArgs eventArgs)
    {
        //first unsubscribe
        eventArgs.ProjectileObj.GetComponent<ProjectileScript>().ProjectileFinishedEvent -= ProjectileFinishedHandler;
        _subscribedProjectiles.Remove(eventArgs.ProjectileObj.GetComponent<ProjectileScript>());

        // The combo is shown at the position of the last item hit.
        if (eventArgs.ItemsHit.Count > 0)
            CheckForCombo(eventArgs.ItemsHit, eventArgs.ItemsHit[eventArgs.ItemsHit.Count - 1].Value);

        // No close shave is scored during rapid fire.
        if (!_inRapidFireMode)
            CheckForCloseShave(eventArgs);
    }

    //When a bomb blast has been created it is subscribed to for events
    protected void BombBlastAddedHandler(GameObject blastObj)
    {
        // A blast adds a chain link as soon as it is created, before it hits anything.
        IncreaseComboChain();

        if (ComboEvent != null)
            ComboEvent(new ComboEventArgs(0, 0, _comboChainCount, Vector3.zero));

        blastObj.GetComponent<BombBlastScript>().BombBlastFinishedEvent += BombBlastFinishedHandler;
        blastObj.GetComponent<BombBlastScript>().ItemHitEvent += BombHitItemHandler;
    }

    //Called when the blast hits an item, with the items hit so far.
    protected void BombHitItemHandler(BombBlastEventArgs eventArgs)
    {
        if (BombComboEvent != null)
            BombComboEvent(new BombComboEventArgs(eventArgs.BlastObj,
                                                    eventArgs.ItemsHit.Count,
                                                    PointDefs.GetPointsForBombCombo(eventArgs.ItemsHit.Count)));
    }

    /// <summary>
    /// Bombs the blast finsihed handler.
    /// Called when the bomb is finished exploading and added up all of the items that
    /// were destroyed and calculates the score.
    /// </summary>
    /// <param name="eventArgs">Event arguments.</param>
    protected void BombBlastFinishedHandler(BombBlastEventArgs eventArgs)
    {
        //Unsubscribe
        eventArgs.BlastObj.GetComponent<BombBlastScript>().BombBlastFinishedEvent -= BombBlastFinishedHandler;
        eventArgs.BlastObj.GetComponent<BombBlastScript>().ItemHitEvent -= BombHitItemHandler;

        // Points depend on the count of every item hit, pebbles included.
        int pointsEarned = PointDefs.GetPointsForBombCombo(eventArgs.ItemsHit.Count);

        //set stats
        int plainIceCubeCount = 0, pebbleCount = 0;

        foreach (KeyValuePair<GameDefs.eItemType, Vector3> item in eventArgs.ItemsHit)
        {
            // Only plain cubes and pebbles go into the stats. Other types still count toward the
            // points.
            if (item.Key == GameDefs.eItemType.ICECUBE_PLAIN_TINY
                || item.Key == GameDefs.eItemType.ICECUBE_PLAIN_SMALL
                || item.Key == GameDefs.eItemType.ICECUBE_PLAIN_MEDIUM
                || item.Key == GameDefs.eItemType.ICECUBE_PLAIN_LARGE)
            {
                plainIceCubeCount++;
            }
            else if (item.Key == GameDefs.eItemType.BLACK_PEBBLE)
            {
                pebbleCount++;
            }
        }

        _mainSceneMgrScript.StatsData.IceCubesHitByBomb += plainIceCubeCount;
        _mainSceneMgrScript.StatsData.PebblesHitByBomb += pebbleCount;

        // The multiplier applies to bomb points.
        AddToScore(pointsEarned);

        if (BombComboFinishedEvent != null)
            BombComboFinishedEvent(new BombComboEventArgs(eventArgs.BlastObj, eventArgs.ItemsHit.Count, pointsEarned));
    }

    /// <summary>
    /// Checks for combo.
    /// Counts how many ice cubes were hit in one swipe.
    /// </summary>
    /// <param name="itemsHit">Items hit.</param>
    /// <param name="atPosition">At position.</param>
    protected void CheckForCombo(List<KeyValuePair<GameDefs.eItemType, Vector3>> itemsHit, Vector3 atPosition)
    {
        int count = 0;
        int specialCount = 0;

        foreach (KeyValuePair<GameDefs.eItemType, Vector3> item in itemsHit)
        {
            // Outside rapid fire, one pebble anywhere in the shot cancels the whole combo, even if
            // cubes came before it.
            if (item.Key != GameDefs.eItemType.BLACK_PEBBLE)
                count++;
            else
            {
                if (_shooterMgrScript.IsInRapidFireMode)
                {
                    //In rapid fire mode the 'pebbles' are actually ice cubes
                    //and we are treating it as such.
                }
                else
                {
                    return; //a black pebble has been hit, combo is over.
                }
            }

            if (GameDefs.IsItemTypeSpecial(item.Key))
                specialCount++;
        }

        //If in rapid fire mode, points are added up at the end of the rapid fire countdown
        if (_inRapidFireMode)
            return;

        // A combo needs at least two items from one shot.
        if (count > 1)
        {
            IncreaseComboChain();

            int points = PointDefs.GetPointsForCombo(count);
            AddToScore(points);

            if (ComboEvent != null)
                ComboEvent(new ComboEventArgs(count, points, _comboChainCount, atPosition));
        }
    }

    /// <summary>
    /// Increases the combo chain.
    /// Increases the amount of time left before the combo chain is over.
    /// </summary>
    protected void IncreaseComboChain()
    {
        if (_isComboChainActive)
        {
            _comboChainCount++;

            // The first two links use the base time, which is easier with the combo-chain boost.
            // From the third link on, the window is multiplied by COMBO_CHAIN_GAIN each time, and
            // the timer refills to the new maximum. With a base of 2 s and a gain of 0.9, links
            // one and two get 2 s, the third 1.8 s and the fourth 1.62 s.
            if (_comboChainCount < 3)
            {
                if (BoostDefs.IsBoostTypeSelected(BoostDefs.eBoostType.BOOST_COMBO_CHAIN))
                    _comboChainMaxTime = GameDefs.COMBO_CHAIN_EASIER_TIME;
                else
                    _comboChainMaxTime = GameDefs.COMBO_CHAIN_TIME;
            }
            else
            {
                _comboChainMaxTime *= GameDefs.COMBO_CHAIN_GAIN;
            }

            _comboChainTimerCount = _comboChainMaxTime;
        }

        // Clamped to 1 through 8, so a count of 0 plays sound 1 and a count of 12 plays sound 8.
        // The resource name is SFX_COMBO followed by this number.
        int soundID = Mathf.Min(Mathf.Max(_comboChainCount, 1), 8);

        AudioClip comboSFX =
             (AudioClip)Resources.Load(AudioDefs.SFX_COMBO + soundID);
        Managers.AudioManager.PlaySFX(comboSFX, false, AudioDefs.SFX_V_COMBO);
    }

    /// <summary>
    /// Checks for the close shave and if one occurred the listeners are notified.
    /// </summary>
    /// <param name="eventArgs">Event arguments.</param>
    protected void CheckForCloseShave(ProjectileFinishedEventArgs eventArgs)
    {
        //No items totally missed
        if (eventArgs.ItemsHit.Count == 0)
            return;

        //First do we have a black pebble in the list of hit items, if so no close shave
        foreach (KeyValuePair<GameDefs.eItemType, Vector3> item in eventArgs.ItemsHit)
        {
            //Close shave does not occur if there is one of these items that has been hit
            if ((item.Key == GameDefs.eItemType.BLACK_PEBBLE))
                return;
        }

        //Iterate through the close shaved items
        foreach (KeyValuePair<GameDefs.eItemType, Vector3> item in eventArgs.ItemsCloseShaved)
        {
            //A black pebble close shave occurred
            if (item.Key == GameDefs.eItemType.BLACK_PEBBLE)
                CloseShaveAt(item.Value);
        }
    }

    /// <summary>
    /// Closes the shave at.
    /// Notifties listeners based on a close shave that has occurred.
    /// </summary>
    /// <param name="position">Position.</param>
    protected void CloseShaveAt(Vector3 position)
    {
        AddToScore(PointDefs.POINTS_CLOSE_SHAVE);

        if (CloseShaveEvent != null)
            CloseShaveEvent(new ScoreEventArgs(PointDefs.POINTS_CLOSE_SHAVE, position));

        AudioClip closeShaveSFX =
            (AudioClip)Resources.Load(AudioDefs.SFX_CLOSE_SHAVE);
        Managers.AudioManager.PlaySFX(closeShaveSFX, false, AudioDefs.SFX_V_CLOSE_SHAVE);
    }

    /// <summary>
    /// Ends the rapid fire combo.
    /// Tallies up score based on how many cubes were hit while in rapid fire mode.
    /// </summary>
    protected void EndRapidFireCombo()
    {
        IncreaseComboChain();

        //dispatch update
        if (ComboEvent != null)
            ComboEvent(new ComboEventArgs(0, 0, _comboChainCount, Vector3.zero));

        // Scored from the final count, which is then reset. A zero event clears the rapid-fire
        // display.
        AddToScore(PointDefs.GetPointsForRapidFireCount(_rapidFireComboCount));
        _rapidFireComboCount = 0;

        if (RapidFireComboEvent != null)
            RapidFireComboEvent(0);
    }

    /// <summary>
    /// Adds to score.
    /// Adds points to the main score.
    /// </summary>
    /// <param name="scoreDelta">Score delta.</param>
    protected void AddToScore(int scoreDelta, bool ignoreMultiplier = false)
    {
        // Nothing is scored during the tutorial.
        if (TutorialDefs.isGameInTutorial)
            return;

        if ((bool)_mainSceneMgrScript && (bool)_mainSceneMgrScript.StatsData)
        {
            // Multiplied points go into the bank rather than the score, so ScoreChangeEvent is not
            // raised for them until the special ends.
            if (!ignoreMultiplier && _scoreMultiplier != 1)
            {
                _multiplierPoints += scoreDelta * _scoreMultiplier;
                _mainSceneMgrScript.StatsData.PointsEarnedInDoublePoints += scoreDelta * _scoreMultiplier;

                if (MultiplierPointsChangeEvent != null)
                    MultiplierPointsChangeEvent(_multiplierPoints);
            }
            else
            {
                _mainSceneMgrScript.StatsData.PointsEarned += scoreDelta;

                // A negative delta cannot take the score below zero.
                if (_mainSceneMgrScript.StatsData.PointsEarned < 0)
                    _mainSceneMgrScript.StatsData.PointsEarned = 0;

                if (ScoreChangeEvent != null)
                    ScoreChangeEvent(_mainSceneMgrScript.StatsData.PointsEarned);
            }
        }
    }

    /// <summary>
    /// Adds the rapid fire hit.
    /// Increases the number of points that will be gained one the rapid fire combo
    /// has ended.
    /// </summary>
    protected void AddRapidFireHit()
    {
        _rapidFireComboCount++;

        if (RapidFireComboEvent != null)
            RapidFireComboEvent(PointDefs.GetPointsForRapidFireCount(_rapidFireComboCount));
    }

    public delegate void BombComboEventHandler(BombComboEventArgs eventArgs);
    public delegate void CloseShaveEventHandler(ScoreEventArgs eventArgs);
    public delegate void ComboEventHandler(ComboEventArgs eventArgs);
    public delegate void HitItemEventHandler(ScoreEventArgs eventArgs);
    public delegate void MegaCubeExplodeEventHandler(ScoreEventArgs eventArgs);
    public delegate void MultiplierPointsChangeEventHandler(int points);
    public delegate void RapidFireComboEventHandler(int points);
    public delegate void ScoreChangeEventHandler(int score);
}

///////////////////////////////////////////////////////////////////////////
/// Event Args
///////////////////////////////////////////////////////////////////////////

public class ComboEventArgs
{
    /// <summary>
    /// A count, points and chain value of zero, with Vector3.zero, is sent to mean the chain was
    /// reset.
    /// </summary>
    public int ComboCount;
    public int ComboPoints;
    public int ComboChainCount;
    public Vector3 ComboPosition;

    public ComboEventArgs(int comboCount, int comboPoints, int comboChainCount, Vector3 comboPosition)
    {
        ComboCount = comboCount;
        ComboPoints = comboPoints;
        ComboChainCount = comboChainCount;
        ComboPosition = comboPosition;
    }
}

public class ScoreEventArgs
{
    public int Points;
    public Vector3 Position;
    /// <summary>
    /// Set only for bad-item hits and null otherwise.
    /// </summary>
    public GameObject ItemObj = null;

    public ScoreEventArgs(int points, Vector3 position, GameObject itemObj = null)
    {
        Points = points;
        Position = position;
        ItemObj = itemObj;
    }
}

public class BombComboEventArgs
{
    public GameObject BlastObj;
    public int Count;
    public int Points;

    public BombComboEventArgs(GameObject blastObj, int count, int points)
    {
        BlastObj = blastObj;
        Count = count;
        Points = points;
    }
}
