/*
 * Moves this object's legacy particle emitter to a position and emits one batch whose fixed
 * particle size depends on the item type: 4 for small cubes, 10 for large ones and 6 for
 * everything else.
 */
using UnityEngine;

public class IceTrailParticleManagerScript: MonoBehaviour
{
    public void Emit(GameDefs.eItemType itemType, Vector3 position)
    {
        transform.position = position;

        switch (itemType)
        {
            case GameDefs.eItemType.ICECUBE_PLAIN_SMALL:
                particleEmitter.minSize = 4f;
                particleEmitter.maxSize = particleEmitter.minSize;
                break;
            case GameDefs.eItemType.ICECUBE_PLAIN_LARGE:
                particleEmitter.minSize = 10f;
                particleEmitter.maxSize = particleEmitter.minSize;
                break;
            default:
                particleEmitter.minSize = 6f;
                particleEmitter.maxSize = particleEmitter.minSize;
                break;
        }

        particleEmitter.Emit();
    }
}
