/*
 * Plays an ice burst at a screen point using two child legacy particle emitters, which Start looks
 * up by name. AddIceBurst moves both emitters to the point and fires chunks, dust and smoke.
 * Chunks and dust come from one shared emitter that is reconfigured before each burst.
 */
using UnityEngine;

public class MenuIceExplodeParticleManagerScript : MonoBehaviour
{
    public Camera ParticleCamera;
    private GameObject _bitsObj;
    private ParticleEmitter _bitsEmitter;
    private ParticleAnimator _bitsAnimator;

    private GameObject _smokeObj;
    private ParticleEmitter _smokeEmitter;

    //##############################################################################################
    // MonoBehaviour methods
    //##############################################################################################
    private void Start()
    {
        // The children must exist with these exact names; otherwise Find returns null and Start
        // throws.
        _bitsObj = transform.Find("IceExplodeBitsEmitter").gameObject;
        _bitsEmitter = transform.Find("IceExplodeBitsEmitter").GetComponent<ParticleEmitter>();
        _bitsAnimator = transform.Find("IceExplodeBitsEmitter").GetComponent<ParticleAnimator>();

        _smokeObj = transform.Find("IceExplodeSmokeEmitter").gameObject;
        _smokeEmitter = transform.Find("IceExplodeSmokeEmitter").GetComponent<ParticleEmitter>();
    }

    //##############################################################################################
    // access methods
    //##############################################################################################
    public void AddIceBurst(Vector3 viewPoint)
    {
        // viewPoint is in viewport units, with z as the distance from the camera. For example,
        // (0.5,0.5,10) is the centre of the view 10 units out; z is then flattened to 0.
        Vector3 world_point = ParticleCamera.ViewportToWorldPoint(viewPoint);
        world_point.z = 0;

        _bitsObj.transform.position = world_point;
        _smokeObj.transform.position = world_point;

        EmitIceChunks();
        EmitIceDust();
        EmitSmoke();
    }

    //##############################################################################################
    // private/protected methods
    //##############################################################################################
    protected void EmitIceChunks()
    {
        _bitsEmitter.minSize = 4;
        _bitsEmitter.maxSize = 5;
        _bitsEmitter.minEmission = 12;
        // Setting max equal to min makes Emit produce exactly 12 particles.
        _bitsEmitter.maxEmission = _bitsEmitter.minEmission;
        _bitsEmitter.maxEnergy = 4;
        _bitsAnimator.sizeGrow = -0.8f;
        _bitsEmitter.Emit();
    }

    /// <summary>
    /// Must run after EmitIceChunks, because maxEnergy is not set here and keeps the 4 from the
    /// chunk burst. A negative sizeGrow shrinks the particles.
    /// </summary>
    protected void EmitIceDust()
    {
        _bitsEmitter.minSize = 0.9f;
        _bitsEmitter.maxSize = 1.2f;
        _bitsEmitter.minEmission = 25;
        _bitsEmitter.maxEmission = _bitsEmitter.minEmission;
        _bitsAnimator.sizeGrow = -0.8f;
        _bitsEmitter.Emit();
    }

    protected void EmitSmoke()
    {
        // Smoke uses the emitter's own inspector settings.
        _smokeEmitter.Emit();
    }
}
