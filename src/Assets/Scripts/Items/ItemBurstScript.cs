/*
 * Schedules this burst's return to its pool after one full length of its animation clip. Start
 * handles the first activation, and OnEnable handles each later reuse.
 */
using UnityEngine;

public class ItemBurstScript : MonoBehaviour
{
    protected bool _started;

    private void OnEnable()
    {
        if (_started)
        {
            GetComponent<PooledObjectScript>().Repool (animation.clip.length);
        }
    }

    private void Start()
    {
        _started = true;
        GetComponent<PooledObjectScript>().Repool (animation.clip.length);
    }
}
