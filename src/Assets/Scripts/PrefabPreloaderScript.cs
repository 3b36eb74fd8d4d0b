/*
 * Destroys its own object as soon as it starts.
 */
using UnityEngine;

public class PrefabPreloaderScript : MonoBehaviour
{
    //
    // Runtime
    //
    void Start()
    {
        Destroy(gameObject);
    }
}
