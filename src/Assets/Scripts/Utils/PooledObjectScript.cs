/*
 * Returns its object to the owning pool either at once or after a delay counted down in
 * FixedUpdate, calling OnRepoolEvent just before pooling.
 */
using UnityEngine;

public class PooledObjectScript : MonoBehaviour
{
    public delegate void OnRepoolEventHandler();
    public OnRepoolEventHandler OnRepoolEvent;
    
    protected float _repoolCounter;

    [HideInInspector]
    public ObjectPoolScript ObjectPool;

    public void Repool(float delay = 0f)
    {
        if (delay == 0f)
        {
            _repoolCounter = 0f;

            if (OnRepoolEvent != null)
            {
                OnRepoolEvent();
            }

            ObjectPool.PoolObject(gameObject);
        }
        else
        {
            // The countdown runs in fixed steps; e.g. 0.5 at 0.02 per step takes about 25 steps.
            _repoolCounter = delay;
        }
    }

    private void FixedUpdate()
    {
        if (_repoolCounter > 0f)
        {
            _repoolCounter -= Time.fixedDeltaTime;
            if (_repoolCounter <= 0f)
            {
                Repool();
            }
        }
    }

    private void OnDestroy()
    {
    }
}
