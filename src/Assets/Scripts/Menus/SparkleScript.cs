using UnityEngine;

public class SparkleScript : MonoBehaviour
{
	protected GameObject _sparkle1Obj;
	protected GameObject _sparkle2Obj;
	
	private void Awake()
	{
		_sparkle1Obj = transform.Find("Sparkle1Sprite").gameObject;
		_sparkle2Obj = transform.Find("Sparkle2Sprite").gameObject;

		// Stopped at wake so the sparkles stay still until PlaySparkleAnimation runs.
		_sparkle1Obj.animation.Stop();
		_sparkle2Obj.animation.Stop();
	}	

	public void PlaySparkleAnimation()
	{
		_sparkle1Obj.animation.Stop(); // To ensure the animation triggers on existing sprites that are alpha'd out
		_sparkle2Obj.animation.Stop();
		
		_sparkle1Obj.animation.Play();
		_sparkle2Obj.animation.Play();
	}

}
