/*
 * Replays one spark particle system at a given local position whenever asked.
 */
using UnityEngine;

public class PebbleSparkParticleManagerScript : MonoBehaviour
{
    protected ParticleSystem _system;

    //
    // Runtime
    //
    void Awake()
    {
        _system = gameObject.GetComponent<ParticleSystem>();
    }

    public void EmitAt(Vector3 position)
    {
        _system.transform.localPosition = position;
        // Deactivating and then reactivating the object restarts it before Play, even while an
        // earlier burst is showing.
        _system.gameObject.SetActive(false);
        _system.gameObject.SetActive(true);
        _system.Play(true);
    }
}
