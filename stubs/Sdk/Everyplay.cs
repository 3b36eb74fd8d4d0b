// Stand-in for the Everyplay gameplay recording SDK: it records nothing.
public class Everyplay
{
	private static Everyplay _sharedInstance = new Everyplay();

	public static Everyplay SharedInstance
	{
		get { return _sharedInstance; }
	}

	public bool IsRecordingSupported()
	{
		return false;
	}

	public void StartRecording()
	{
	}

	public void StopRecording()
	{
	}

	public bool IsRecording()
	{
		return false;
	}

	public void PlayLastRecording()
	{
	}
}
