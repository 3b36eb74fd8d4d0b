/*
 * Repools itself after one play of its default clip, on first start and on each later re-enable.
 */
using UnityEngine;

public class SpeedLinesScript : MonoBehaviour
{
	protected bool _started = false;

	void OnEnable()
	{
		if (_started)
			GetComponent<PooledObjectScript>().Repool( animation.clip.length );
	}

	void Start()
	{
		_started = true;
		GetComponent<PooledObjectScript>().Repool( animation.clip.length );
	}
}
