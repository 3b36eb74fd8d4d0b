/*
 * Returns the explosion to its pool after its particles' start lifetime, each time it is shown.
 */
using UnityEngine;

public class ParticleExplosionScript : MonoBehaviour
{
    protected bool _started= false;
    //
    // Runtime
    //
    void OnEnable()
    {
        // OnEnable runs before Start on the first activation, so this flag stops a double repool.
        if (_started)
        {
            GetComponent<PooledObjectScript>().Repool(GetComponent<ParticleSystem>().startLifetime);
        }
    }

    void  Start()
    {
        _started = true;
        GetComponent<PooledObjectScript>().Repool(GetComponent<ParticleSystem>().startLifetime);
    }
}
