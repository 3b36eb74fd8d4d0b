// Stand-in for the Everyplay gameplay recording SDK: it records nothing.
using UnityEngine;

public class Everyplay
{
	private static Everyplay _sharedInstance = new Everyplay();

	public static Everyplay SharedInstance
	{
		get { return _sharedInstance; }
	}

	public bool IsRecordingSupported()
	{
		Debug.Log("Everyplay: recording supported: no");
		// Always false here; the real SDK reports device support.
		return false;
	}

	public void StartRecording()
	{
		Debug.Log("Everyplay: start recording: nothing is recorded");
	}

	public void StopRecording()
	{
		Debug.Log("Everyplay: stop recording");
	}

	public bool IsRecording()
	{
		Debug.Log("Everyplay: recording: no");
		return false;
	}

	public void PlayLastRecording()
	{
		Debug.Log("Everyplay: share the last recording: there is none");
	}
}
