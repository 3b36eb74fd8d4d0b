/*
 * Plays a one-shot ice burst at a world position by driving two child legacy particle emitters,
 * one for ice bits and one for smoke. Start caches the children by name, so AddIceBurst only works
 * once Start has run and the prefab has children named IceExplodeBitsEmitter and
 * IceExplodeSmokeEmitter. AddIceBurst moves both children to the burst point, then fires chunks,
 * dust and smoke in that order. Chunks and dust share the bits emitter, and each call rewrites its
 * size, velocity and emission count right before its own Emit, so the item type decides how big
 * and how many pieces appear.
 */
using UnityEngine;

public class IceExplodeParticleManagerScript: MonoBehaviour
{
	//References to object's children
    private GameObject _bitsObj;
    private ParticleEmitter _bitsEmitter;
    private ParticleAnimator _bitsAnimator;

    private GameObject _smokeObj;
    private ParticleEmitter _smokeEmitter;

	void Start ()
    {
        _bitsObj = transform.Find("IceExplodeBitsEmitter").gameObject;
        _bitsEmitter = transform.Find("IceExplodeBitsEmitter").GetComponent<ParticleEmitter>();
        _bitsAnimator = transform.Find("IceExplodeBitsEmitter").GetComponent<ParticleAnimator>();

        _smokeObj = transform.Find("IceExplodeSmokeEmitter").gameObject;
        _smokeEmitter = transform.Find("IceExplodeSmokeEmitter").GetComponent<ParticleEmitter>();
	}

    public void AddIceBurst(GameDefs.eItemType itemType, Vector3 position, bool useAngle = false, float angleDeg = 0)
    {
        _bitsObj.transform.position = position;
        _smokeObj.transform.position = position;

        EmitIceChunks(itemType, useAngle, angleDeg);
        EmitIceDust(itemType);
        EmitSmoke(itemType);
    }

    protected void EmitIceChunks(GameDefs.eItemType itemType, bool useAngle = false, float angleDeg = 0)
    {
        float sizeMin;
        float sizeMax;
        float emissionsMin;

        // Item types not listed here return before touching the emitter, so they get no chunks
        // (and, in EmitIceDust, no dust), but EmitSmoke still runs for them.
        switch (itemType)
        {
            case GameDefs.eItemType.ICECUBE_PLAIN_TINY:
                sizeMin = 1f;
                sizeMax = 1f;
                emissionsMin = 1f;
                break;
            case GameDefs.eItemType.ICECUBE_PLAIN_SMALL:
                sizeMin = 1.5f;
                sizeMax = 2f;
                emissionsMin = 3f;
                break;
            case GameDefs.eItemType.ICECUBE_PLAIN_MEDIUM:
            case GameDefs.eItemType.SPECIAL_CHERRY:
            case GameDefs.eItemType.SPECIAL_STRAWBERRY:
            case GameDefs.eItemType.SPECIAL_WATERMELON:
            case GameDefs.eItemType.SPECIAL_BLUEBERRY:
            case GameDefs.eItemType.SPECIAL_ORANGE:
            case GameDefs.eItemType.SPECIAL_APPLE:
                sizeMin = 2f;
                sizeMax = 2.5f;
                emissionsMin = 4f;
                break;
            case GameDefs.eItemType.ICECUBE_PLAIN_LARGE:
                sizeMin = 2.5f;
                sizeMax = 3.5f;
                emissionsMin = 5f;
                break;
            case GameDefs.eItemType.ICECUBE_MEGA:
                sizeMin = 1f;
                sizeMax = 4f;
                emissionsMin = 20f;
                break;
		default:
				return;
        }

        _bitsEmitter.minSize = sizeMin;
        _bitsEmitter.maxSize = sizeMax;
        // A negative size growth makes each chunk shrink over its lifetime.
        _bitsAnimator.sizeGrow = -0.8f;

        // The angled burst rotates both base velocities about the z axis; for example angleDeg 90
        // turns worldVelocity (30,0,0) into (0,30,0) and the random range (7,40,0) into (-40,7,0),
        // so chunks drift one way with sideways spread.
        if (useAngle)
        {
            _bitsEmitter.worldVelocity = Quaternion.Euler(0, 0, angleDeg) * new Vector3(30, 0, 0);
            _bitsEmitter.rndVelocity = Quaternion.Euler(0, 0, angleDeg) * new Vector3(7, 40, 0);
        }
        else
        {
            // Without an angle the chunks spread evenly in x and y with no shared drift;
            // EmitIceDust sets the same values, which also clears any angle left over from the
            // chunk pass.
            _bitsEmitter.worldVelocity = new Vector3(0, 0, 0);
            _bitsEmitter.rndVelocity = new Vector3(40, 40, 0);
        }

        _bitsEmitter.minEmission = emissionsMin;
        // Equal minimum and maximum emission gives an exact count, for example 5 chunks for
        // ICECUBE_PLAIN_LARGE.
        _bitsEmitter.maxEmission = _bitsEmitter.minEmission;
        _bitsEmitter.Emit();
    }

    protected void EmitIceDust(GameDefs.eItemType itemType)
    {
        float emissionsMin;

        switch (itemType)
        {
            case GameDefs.eItemType.ICECUBE_PLAIN_TINY:
                emissionsMin = 5;
                break;
            case GameDefs.eItemType.ICECUBE_PLAIN_SMALL:
                emissionsMin = 10;
                break;
            case GameDefs.eItemType.ICECUBE_PLAIN_MEDIUM:
            case GameDefs.eItemType.SPECIAL_CHERRY:
            case GameDefs.eItemType.SPECIAL_STRAWBERRY:
            case GameDefs.eItemType.SPECIAL_WATERMELON:
            case GameDefs.eItemType.SPECIAL_BLUEBERRY:
            case GameDefs.eItemType.SPECIAL_ORANGE:
            case GameDefs.eItemType.SPECIAL_APPLE:
                emissionsMin = 15;
                break;
            case GameDefs.eItemType.ICECUBE_PLAIN_LARGE:
                emissionsMin = 20;
                break;
            case GameDefs.eItemType.ICECUBE_MEGA:
                emissionsMin = 100;
                break;
		default:
				return;
        }

        // Dust reuses the bits emitter with smaller particles and no directional bias, with counts
        // scaled by item size from 5 up to 100.
        _bitsEmitter.minSize = 0.5f;
        _bitsEmitter.maxSize = 0.7f;
        _bitsAnimator.sizeGrow = -0.8f;

        _bitsEmitter.worldVelocity = new Vector3(0, 0, 0);
        _bitsEmitter.rndVelocity = new Vector3(40, 40, 0);


        _bitsEmitter.minEmission = emissionsMin;
        _bitsEmitter.maxEmission = _bitsEmitter.minEmission;
        _bitsEmitter.Emit();
    }

    protected void EmitSmoke(GameDefs.eItemType itemType)
    {
        // Tiny cubes get no smoke; every other type emits the smoke child with its prefab
        // settings.
        if (itemType == GameDefs.eItemType.ICECUBE_PLAIN_TINY) return;

        _smokeEmitter.Emit();
    }

}
