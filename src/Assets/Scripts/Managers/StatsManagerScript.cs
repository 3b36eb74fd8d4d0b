using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Stats manager script.
/// Keeps track of the stats for the user's play through and
/// listens for the various events that take place in the game.
/// </summary>
public class StatsManagerScript : MonoBehaviour
{
    protected MainSceneManagerScript _mainSceneMgrScript = null;
    protected WaveManager _waveManagerScript = null;
    protected ScoreManagerScript _scoreMgrScript = null;
    protected ShooterScript _shooterMgrScript = null;
    protected GameScript _gameScript = null;
    protected InGameManagerScript _inGameManagerScript = null;

    private void Start()
    {
        // FindWithTag returns null when no object has the tag, and calling GetComponent on that
        // null throws here. Each tagged object must therefore exist, and the null checks below
        // only catch a missing component.
        _mainSceneMgrScript =
            GameObject.FindWithTag("MainSceneManager").GetComponent<MainSceneManagerScript>();

        _waveManagerScript =
            GameObject.FindWithTag("WaveManager").GetComponent<WaveManager>();

        _scoreMgrScript =
            GameObject.FindWithTag("ScoreManager").GetComponent<ScoreManagerScript>();

        _shooterMgrScript =
            GameObject.FindWithTag("ShooterManager").GetComponent<ShooterScript>();

        _gameScript =
            GameObject.FindWithTag("Game").GetComponent<GameScript>();

        _inGameManagerScript =
            GameObject.FindWithTag("InGameManager").GetComponent<InGameManagerScript>();

        // Stats are reset before any handlers are attached, so nothing is counted against the
        // previous play-through.
        _mainSceneMgrScript.StatsData.ResetData();
        ChallengeManager.DailyChallengeStatsReset();
        
        //track spawned items and the end of the mega cube
        if (_waveManagerScript != null)
        {
            _waveManagerScript.ItemSpawnedEvent += ItemSpawnedHandler;
            _waveManagerScript.MegaCubeEndedEvent += MegaCubeEndedHandler;
        }

        if (_shooterMgrScript != null)
        {
            _shooterMgrScript.FireEvent += ShooterFiredEventHandler;
        }

        if (_scoreMgrScript != null)
        {
            _scoreMgrScript.CloseShaveEvent += CloseShaveEventHandler;
            _scoreMgrScript.ComboEvent += ComboEventHandler;
        }

        if (_gameScript != null)
            _gameScript.GameStartingEvent += GameStartingHandler;
    }

    /// <summary>
    /// This mirrors the subscriptions in Start, so the event sources keep no reference to a
    /// destroyed manager.
    /// </summary>
    private void OnDestroy()
    {
        if (_waveManagerScript != null)
        {
            _waveManagerScript.ItemSpawnedEvent -= ItemSpawnedHandler;
            _waveManagerScript.MegaCubeEndedEvent -= MegaCubeEndedHandler;
        }

        if (_shooterMgrScript != null)
        {
            _shooterMgrScript.FireEvent -= ShooterFiredEventHandler;
        }

        if (_scoreMgrScript != null)
        {
            _scoreMgrScript.CloseShaveEvent -= CloseShaveEventHandler;
            _scoreMgrScript.ComboEvent -= ComboEventHandler;
        }

        if (_gameScript != null)
            _gameScript.GameStartingEvent -= GameStartingHandler;
    }

    private void Update()
    {
        //If there is a timer record when the amount of time left is left on the counter
        if (_inGameManagerScript != null)
        {
            // TimeLeft is only written while the timer runs, so it keeps the last running value
            // once the timer stops.
            if (_inGameManagerScript.IsTimerRunning)
                _mainSceneMgrScript.StatsData.TimeLeft = _inGameManagerScript.TimeLeft;
        }
    }


    /// <summary>
    /// Shooters the fired event handler.
    /// Called when a projectile is fired - then the projectile is subscribed to when it
    /// reaches the shooter.
    /// </summary>
    /// <param name="eventArgs">Event arguments.</param>
    protected void ShooterFiredEventHandler(ShooterFireEventArgs eventArgs)
    {
        eventArgs.ProjectileObj.GetComponent<ProjectileScript>().ProjectileFinishedEvent += ProjectileFinishedEventHandler;
        // A projectile can be repooled without finishing, so repooling also drops both handlers.
        eventArgs.ProjectileObj.GetComponent<ProjectileScript>().ProjectileRepoolEvent += UnsubscribeFromProjectile;
    }

    /// <summary>
    /// Determines if the shot needs to track as a close shave or count as a miss
    /// based off of the number of black pebbles that were hit v.s. close shaved.
    /// </summary>
    /// <param name="eventArgs">Event arguments.</param>
    protected void ProjectileFinishedEventHandler(ProjectileFinishedEventArgs eventArgs)
    {
        // Unsubscribing comes before the rapid-fire return, so rapid-fire projectiles are detached
        // too and a reused projectile does not report to this manager again.
        UnsubscribeFromProjectile(eventArgs.ProjectileObj);

        int closeShaveCount = 0;

        foreach (KeyValuePair<GameDefs.eItemType, Vector3> item in eventArgs.ItemsCloseShaved)
        {
            if (item.Key == GameDefs.eItemType.BLACK_PEBBLE)
                closeShaveCount++;
        }

        //Don't track rapid fire projectiles
        if (eventArgs.ProjectileObj.GetComponent<ProjectileScript>().IsRapidFireProjectile)
            return;

        // A shot counts as a miss when it hit nothing or hit any black pebble. For example, two
        // ice cubes plus one pebble is still a miss.
        bool isMiss = (eventArgs.ItemsHit.Count == 0);
        bool hitBad = false;

        foreach (KeyValuePair<GameDefs.eItemType, Vector3> item in eventArgs.ItemsHit)
        {
            if (item.Key == GameDefs.eItemType.BLACK_PEBBLE)
            {
                isMiss = true;
                hitBad = true;
                break;
            }
        }

        //Is this the highest close shaves that was tracked?
        if (!hitBad && closeShaveCount > _mainSceneMgrScript.StatsData.CloseShavesOnOneProjectile)
            _mainSceneMgrScript.StatsData.CloseShavesOnOneProjectile = closeShaveCount;

        // A pebble hit makes the shot a miss and keeps its close shaves out of the best
        // single-projectile record.
        if (isMiss)
            _mainSceneMgrScript.StatsData.NumProjectilesMissed++;

        // Every projectile that is not rapid fire counts as fired, whether it missed or not.
        _mainSceneMgrScript.StatsData.NumProjectilesFired++;
    }

    //Unsubscribe unused projectiles
    protected void UnsubscribeFromProjectile(GameObject projectileObj)
    {
        projectileObj.GetComponent<ProjectileScript>().ProjectileFinishedEvent -= ProjectileFinishedEventHandler;
        projectileObj.GetComponent<ProjectileScript>().ProjectileRepoolEvent -= UnsubscribeFromProjectile;
    }

    /// <summary>
    /// Items the spawned handler.
    /// Called when a new item is spawned. Also called when an item is sent
    /// to bonus round or shrapnel.  It will then be subscribed to listen for
    /// an event.
    /// </summary>
    /// <param name="itemObj">Item object.</param>
    protected void ItemSpawnedHandler(GameObject itemObj)
    {
        if (itemObj == null)
            return;

        // Each spawn event adds one spawn for the item's type and attaches its hit and repool
        // handlers.
        _mainSceneMgrScript.StatsData.IncrementItemSpawned(itemObj.GetComponent<ItemScript>().ItemType, 1);

        //Subscribe to events
        itemObj.GetComponent<ItemScript>().ItemHitEvent += ItemHitHandler;
        // Repooling detaches both handlers, so a recycled item starts without this manager's
        // subscriptions.
        itemObj.GetComponent<ItemScript>().ItemRepooledEvent += ItemRepooledHandler;
    }

    /// <summary>
    /// Called when the mega cube method has finished - used for statistics purpose.
    /// </summary>
    /// <param name="hitCounter">Hit counter.</param>
    protected void MegaCubeEndedHandler(int hitCounter)
    {
        // This overwrites rather than adds, so only the latest mega cube's hit count is kept.
        _mainSceneMgrScript.StatsData.HitsOnMegaCube = hitCounter;
    }

    //Unsubscribe repooled item
    protected void ItemRepooledHandler(ItemEventArgs eventArgs)
    {
        UnsubscribeFromItem(eventArgs.ItemObj);
    }

    /// <summary>
    /// Items the hit handler.
    /// Called when an item was hit.  It will increment the stat used to track what item
    /// was hit in the game.
    /// </summary>
    /// <param name="eventArgs">Event arguments.</param>
    protected void ItemHitHandler(ItemEventArgs eventArgs)
    {
        if (eventArgs.ItemObj == null)
            return;

        ItemScript theItemScript = eventArgs.ItemObj.GetComponent<ItemScript>();

        //Count the ice cubes hit in bullet time, freeze
        if (theItemScript.ItemType == GameDefs.eItemType.ICECUBE_PLAIN_TINY
            || theItemScript.ItemType == GameDefs.eItemType.ICECUBE_PLAIN_SMALL
            || theItemScript.ItemType == GameDefs.eItemType.ICECUBE_PLAIN_MEDIUM
            || theItemScript.ItemType == GameDefs.eItemType.ICECUBE_PLAIN_LARGE)
        {
            // Bullet time and freeze are checked separately, so one hit can count toward both.
            if (_waveManagerScript.InBulletTime)
                _mainSceneMgrScript.StatsData.IceCubesHitInBulletTime++;

            if (_waveManagerScript.InFreeze)
                _mainSceneMgrScript.StatsData.IceCubesHitInFreeze++;
        }
        else if (theItemScript.ItemType == GameDefs.eItemType.BLACK_PEBBLE)
        {
            //Count pebbles hit by cap while in rapid fire
            if (_shooterMgrScript.IsInRapidFireMode)
                _mainSceneMgrScript.StatsData.PebblesHitInRapidFire++;
            else
                _mainSceneMgrScript.StatsData.PebblesHitByCap++;
        }

        // Every hit is also counted by type, including the ice cubes and pebbles counted above.
        _mainSceneMgrScript.StatsData.IncrementItemHit(eventArgs.ItemObj.GetComponent<ItemScript>().ItemType, 1);
    }

    //Unsubscribe from the item
    protected void UnsubscribeFromItem(GameObject itemObj)
    {
        itemObj.GetComponent<ItemScript>().ItemHitEvent -= ItemHitHandler;
        itemObj.GetComponent<ItemScript>().ItemRepooledEvent -= ItemRepooledHandler;
    }

    /// <summary>
    /// Closes the shave event handler.
    /// Called when a close shave occured, this will add the close shave
    /// to the stats and increment the close shave during bullet time counter
    /// if a bullet time is in progress.
    /// </summary>
    /// <param name="eventArgs">Event arguments.</param>
    protected void CloseShaveEventHandler(ScoreEventArgs eventArgs)
    {
        _mainSceneMgrScript.StatsData.CloseShaves++;

        if (_waveManagerScript.InBulletTime)
            _mainSceneMgrScript.StatsData.CloseShavesInBulletTime++;
    }

    /// <summary>
    /// Comboes the event handler.
    /// Called when a combo occurs, this tallies up the combo count and will determine
    /// if the combo made a new record if it is the best combo number or longest combo chain.
    /// </summary>
    /// <param name="eventArgs">Event arguments.</param>
    protected void ComboEventHandler(ComboEventArgs eventArgs)
    {
        // Only counts of 2 or more are treated as combos. A count of 1 changes no stats, not even
        // the chain record.
        if (eventArgs.ComboCount > 1)
        {
            _mainSceneMgrScript.StatsData.CombosCount++;

            //check to see if this is the new highest combo
            if (eventArgs.ComboCount > _mainSceneMgrScript.StatsData.HighestCombo)
                _mainSceneMgrScript.StatsData.HighestCombo = eventArgs.ComboCount;

            //check to see if this is the new highest combo chain
            if (eventArgs.ComboChainCount > _mainSceneMgrScript.StatsData.HighestComboChain)
                _mainSceneMgrScript.StatsData.HighestComboChain = eventArgs.ComboChainCount;

            _mainSceneMgrScript.StatsData.AddComboHitToCount(eventArgs.ComboCount);
        }
    }
    
    /// <summary>
    /// The boost count is taken from the current selection when the game starts, replacing any
    /// earlier value.
    /// </summary>
    protected void GameStartingHandler()
    {
        //boosts
        _mainSceneMgrScript.StatsData.BoostsUsedCount = BoostDefs.GetTheTotalBoostsSelected();
    }
}
