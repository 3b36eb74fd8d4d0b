// Stand-in for NGUI 2.x UISpriteAnimation (with the game's own AnimationFinsihedEvent): plays frameCount frames at framesPerSecond once, then raises the event.
using UnityEngine;

public class UISpriteAnimation : MonoBehaviour
{
	public delegate void AnimationFinishedHandler(GameObject animGameObject);

	public event AnimationFinishedHandler AnimationFinsihedEvent;

	public int framesPerSecond = 30;
	public int frameCount = 5;

	float mElapsed;
	bool mFinished;

	public void Reset()
	{
		mElapsed = 0f;
		mFinished = false;
	}

	void Update()
	{
		if (mFinished)
		{
			return;
		}

		mElapsed += Time.deltaTime;
		if (mElapsed * framesPerSecond >= frameCount)
		{
			mFinished = true;
			if (AnimationFinsihedEvent != null)
			{
				AnimationFinsihedEvent(gameObject);
			}
		}
	}
}
