using UnityEngine;

public class StarExplodeParticleManagerScript : MonoBehaviour
{
    // Inspector Fields
    public Camera ParticleCamera;

    // Private members - bits
    private GameObject _bitsObj;
    private ParticleEmitter _bitsEmitter;
    private ParticleAnimator _bitsAnimator;

    //	Start - will find the bits emitter object and grab its emitter and animator.
    void Start()
    {
        // The child must be named exactly "StarExplodeBitsEmitter"; if it is missing, Find returns
        // null and Start throws.
        _bitsObj = transform.Find("StarExplodeBitsEmitter").gameObject;
        _bitsEmitter = transform.Find("StarExplodeBitsEmitter").GetComponent<ParticleEmitter>();
        _bitsAnimator = transform.Find("StarExplodeBitsEmitter").GetComponent<ParticleAnimator>();
    }

    //	AddStarBurst - adds a "burst" (emitter) at the viewport coordinates specified.
    public void AddStarBurst(Vector3 position, bool useAngle = false, float angleDeg = 0)
    {
        //convert to world coordinates
        Vector3 pos = ParticleCamera.ViewportToWorldPoint(position);
        // ViewportToWorldPoint uses position.z as the distance from the camera, so z is flattened
        // afterwards to keep every burst on the z = 0 plane.
        pos.z = 0;

        //move the emitter object
        _bitsObj.transform.position = pos;

        //emit!
        EmitStars(useAngle, angleDeg);
    }

    //	EmitStars - all the emitting logic
    protected void EmitStars(bool useAngle = false, float angleDeg = 0)
    {
        _bitsEmitter.minSize = 2.5f;
        _bitsEmitter.maxSize = 3.5f;
        _bitsAnimator.sizeGrow = -0.8f;

        if (useAngle)
        {
            // The base velocity of 30 along x is turned by angleDeg about z; for example, 90
            // degrees gives (0, 30, 0). The random spread turns with it.
            _bitsEmitter.worldVelocity = Quaternion.Euler(0, 0, angleDeg) * new Vector3(30, 0, 0);
            _bitsEmitter.rndVelocity = Quaternion.Euler(0, 0, angleDeg) * new Vector3(7, 40, 0);
        }
        else
        {
            _bitsEmitter.worldVelocity = new Vector3(0, 0, 0);
            _bitsEmitter.rndVelocity = new Vector3(40, 40, 0);
        }

        _bitsEmitter.minEmission = 20;
        // Min and max emission are equal, so every burst emits exactly 20 particles.
        _bitsEmitter.maxEmission = _bitsEmitter.minEmission;
        _bitsEmitter.Emit();
    }
}
