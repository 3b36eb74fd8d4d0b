using UnityEngine;

public class SwarmParticleSystemScript : MonoBehaviour
{
    // Inspector Fields

    public bool playOnAwake;
    public int numParticles;
    public GameObject particleObject;

    /// <summary>
    /// The travel speed of each particle.
    /// </summary>
    public float speed;
    public Vector3 destination;
    public Vector3 source;
    /// <summary>
    /// The launch angle of the curve in degrees
    /// </summary>
    public float angle;
    /// <summary>
    /// random angle offset, applied either way
    /// </summary>
    public float rndAngle;
    public float emitSpeed;
    public float startScale = 1;
    public float endScale = 1;
    public int UIWidgetDepth;

    //	Awake

    public void Awake()
    {
        if (playOnAwake)
        {
            Emit(numParticles);
        }
    }

    // Methods

    //	Emit the particles
    public void Emit(int numParticles)
    {
        // Each particle is a separate object instantiated from particleObject; zero or a negative
        // count creates nothing.
        for (int i = 0; i < numParticles; i++)
        {
            // create the object
            GameObject particleObj = Instantiate(particleObject) as GameObject;

            // Keep the prefab's scale after reparenting
            Vector3 currentScale = particleObj.transform.localScale;
            particleObj.transform.position = source;
            particleObj.transform.parent = this.transform;
            particleObj.transform.localScale = currentScale;
            // Ensure the UIWidget classes are on top so they're visible
            particleObj.GetComponent<UIWidget>().depth = UIWidgetDepth;

            // AddComponent to create one, GetComponent in later code to get it
            SwarmParticleScript particleScript = particleObj.AddComponent<SwarmParticleScript>();

            particleScript.speed = speed;
            // emitSpeed is the gap between launches, not a rate. For example, with 0.1 and 5
            // particles the delays are 0, 0.1, 0.2, 0.3 and 0.4.
            particleScript.delay = i * emitSpeed;
            // Each particle's angle lands anywhere within ±rndAngle of the base angle.
            particleScript.angle = angle + Random.Range(-rndAngle, rndAngle);
            particleScript.source = source;
            particleScript.destination = destination;
            particleScript.startScale = startScale;
            particleScript.endScale = endScale;

            particleScript.Play();
        }
    }

    //	StopAllEmits - if we need to stop (for example, level is over)
    public void StopAllEmits()
    {
        foreach (Transform t in transform)
        {
            SwarmParticleScript particleScript = t.gameObject.GetComponent<SwarmParticleScript>();
            if (particleScript != null)
            {
                // Only particles still waiting on their delay are destroyed; those already running
                // are left. Destroy is deferred, so the child loop is not disturbed.
                if (!particleScript.HasParticleDelayTimerExpired())
                {
                    Destroy(particleScript.gameObject);
                }
            }
        }
    }
}
