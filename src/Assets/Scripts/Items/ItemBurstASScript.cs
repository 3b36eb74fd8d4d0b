/*
 * Returns a sprite-animated burst effect to its pool as soon as its animation finishes. On each
 * pooled reuse after the first, the animation is rewound.
 */
using UnityEngine;

public class ItemBurstASScript : MonoBehaviour
{
    protected bool _started;

    private void Awake()
    {
        GetComponent<UISpriteAnimation>().AnimationFinsihedEvent += AnimationFinishedHandler;
    }

    protected void AnimationFinishedHandler(GameObject animGameObject)
    {
        GetComponent<PooledObjectScript>().Repool(0.0f);
    }

    private void OnEnable()
    {
        // OnEnable runs before Start on the first activation, so the flag limits the reset to
        // later reuses.
        if(_started)
        {
            GetComponent<UISpriteAnimation>().Reset();
        }
    }

    private void Start()
    {
        _started = true;
    }
}
