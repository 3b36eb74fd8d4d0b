using UnityEngine;
using System.Collections;

public class GameLogoScript : MonoBehaviour 
{
	protected GameObject		_sparkleObj;
	protected SparkleScript		_sparkleScript;
	
	protected int				_lastPositionIndx;
	
	protected Vector3[]			SparkPositionArray		= {new Vector3(-88, -28, -1), new Vector3(-60, -16, -1), new Vector3(48, -35, -1), new Vector3(67, -10, -1)};
	
	protected float				nextSparkleDelayMin 	= 3f;
	protected float				nextSparkleDelayMax 	= 5f;
	
	private void Awake()
	{
		// Initialize
		_lastPositionIndx = -1;
		
		// Create the sparkle
		CreateSparkle();
	}
	
	protected void CreateSparkle()
	{
		// Create the prefab
		_sparkleObj = NGUICustomTools.LoadResourceToAnchor(ResourceDefs.SHARED_COMPONENTS_UI + "SparklePrefab", gameObject, new Vector3(0,0,0));
		_sparkleScript = _sparkleObj.GetComponent<SparkleScript>();
	}

	public void StartSparkleAnimation()
	{	
		// Start the move and repeat timer
		StartCoroutine(MoveSparkleAfterDelay(0));
	}
	
	
	
	protected void MoveSparkleToRandomPosition()
	{
		// Fetch the new spark position and make sure it doesn't repeat the last position
		int newPosIndx = Random.Range(0, SparkPositionArray.Length);
		// Rerolls until the index differs from the last one, so SparkPositionArray needs at least
		// two entries or this loop never ends.
		while(newPosIndx == _lastPositionIndx)
		{
			newPosIndx = Random.Range(0, SparkPositionArray.Length); 
		}
		Vector3 newPos = SparkPositionArray[newPosIndx];

		// Move the logo's sparkle to a random position
		_sparkleObj.transform.localPosition = newPos;
		_sparkleScript.PlaySparkleAnimation();
	
		// Wait a random delay before the next sparkle
		float repeatDelay = nextSparkleDelayMin + Random.value * (nextSparkleDelayMax - nextSparkleDelayMin);
		// Each move schedules the next, so one StartSparkleAnimation call repeats until the object
		// is deactivated or destroyed; a second call starts a second, parallel chain.
		StartCoroutine(MoveSparkleAfterDelay(repeatDelay));

		// Save the last positon index for the next move
		_lastPositionIndx = newPosIndx;
	}
	
	
	protected IEnumerator MoveSparkleAfterDelay(float delay)
	{
        yield return new WaitForSeconds(delay);
		MoveSparkleToRandomPosition();
    }
}
