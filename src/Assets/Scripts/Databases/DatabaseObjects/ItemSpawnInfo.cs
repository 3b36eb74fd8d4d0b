/*
 * Describes one timed item launch (start position, base speed, angle, delay and item type) and
 * builds it from a keyed argument list. Speed, angle and delay each keep a base value plus a
 * random spread, and their getters apply a fresh random offset on every read. GetNew fills an
 * instance through the setters, which store the base values unchanged. Copy and
 * GetMirroredItemSpawnInfo read the private base fields rather than the getters, so a copy carries
 * no random jitter.
 */
using UnityEngine;

/// <summary>
/// String keys that GetNew looks up in the argument table, one for each spawn setting.
/// </summary>
public class ISI //Item Spawn Info
{   
    public static string X = "startX";
    public static string Y = "startY";
    public static string V = "velocity";
    public static string rV = "randVelocityMult";
    public static string A = "angleDegs";
    public static string rA = "randAngleDegsMult";
    public static string D = "delay";
    public static string rD = "randDelayMult";
    public static string T = "type";
}

public class ItemSpawnInfo : ScriptableObject
{
    public Vector3 Position;

    public GameDefs.eItemType ItemType;

    public float RandVelocityRange;
    protected float _velocity;
    
    public float RandAngleDegRange;
    protected float _angleDeg;

    public float RandDelayRange;
    protected float _delay;

    //Initialize Item Spawn Info Class
    public static ItemSpawnInfo GetNew(params object[] args)
    {
        var table = CollectionUtils.ArgsToHashtable(args);
        var isInfo = ScriptableObject.CreateInstance<ItemSpawnInfo>();
        isInfo.Position = new Vector3((float)table[ISI.X], (float)table[ISI.Y], 0.0f);
        isInfo.Velocity = (float)table[ISI.V];
        isInfo.RandVelocityRange = (float)table[ISI.rV];
        isInfo.AngleDeg = (float)table[ISI.A];
        isInfo.RandAngleDegRange = (float)table[ISI.rA];
        isInfo.Delay = (float)table[ISI.D];
        isInfo.RandDelayRange = (float)table[ISI.rD];
        isInfo.ItemType = (GameDefs.eItemType)((int)table[ISI.T]);
        return isInfo;
    }
    
    /// <summary>
    /// Each read returns the base speed plus a value drawn from the closed range from
    /// -RandVelocityRange to +RandVelocityRange. With base 10 and range 2, a read gives something
    /// between 8 and 12.
    /// </summary>
    public float Velocity
    {
        get
        {
            return _velocity + Random.Range(-RandVelocityRange, RandVelocityRange);
        }

        set
        {
            _velocity = value;
        }
    }

    /// <summary>
    /// Each read adds a random offset within plus or minus RandAngleDegRange to the stored base
    /// angle. Two reads usually differ.
    /// </summary>
    public float AngleDeg
    {
        get
        {
            return _angleDeg + Random.Range(-RandAngleDegRange, RandAngleDegRange);
        }

        set
        {
            _angleDeg = value;
        }
    }

    public float Delay
    {
        // The random part is only added, never subtracted, so the delay can lengthen but not
        // shorten. The result is clamped at zero: a base of -0.5 with a roll of 0.2 yields 0.
        get
        {
            float rnd = Random.Range(0, RandDelayRange);
            return Mathf.Max(_delay + rnd, 0);
        }

        set
        {
            _delay = value;
        }
    }

    //Returns a ItemSpawnInfo that matches current info, but on the opposing X axis (Mirror Return)
    public ItemSpawnInfo GetMirroredItemSpawnInfo()
    {
        var isInfo = ScriptableObject.CreateInstance<ItemSpawnInfo>();
        
        isInfo.Position = new Vector3(-Position.x, Position.y, Position.z);
        isInfo.Velocity = _velocity;
        isInfo.RandVelocityRange = RandVelocityRange;
        isInfo.AngleDeg = ((90 - _angleDeg) * 2 + _angleDeg);
        isInfo.RandAngleDegRange = RandAngleDegRange;
        isInfo.Delay = _delay;
        isInfo.RandDelayRange = RandDelayRange;
        isInfo.ItemType = ItemType;
        return isInfo;
    }

    //Returns a ItemSpawnInfo that matches current info
    public ItemSpawnInfo Copy()
    {
        var isInfo = ScriptableObject.CreateInstance<ItemSpawnInfo>();

        isInfo.Position = Position;
        isInfo.Velocity = _velocity;
        isInfo.RandVelocityRange = RandVelocityRange;
        isInfo.AngleDeg = _angleDeg;
        isInfo.RandAngleDegRange = RandAngleDegRange;
        isInfo.Delay = _delay;
        isInfo.RandDelayRange = RandDelayRange;
        isInfo.ItemType = ItemType;
        return isInfo;
    }
}
