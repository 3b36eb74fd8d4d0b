/*
 * Loops a background jet across the scene with iTween. Start fills fixed start, end, rotation and
 * scale values. SetJetMovement then stops any running tween and jet sound, picks one of three
 * flight paths at random, and names itself as the tween's oncomplete, so each flight starts the
 * next. Only the diagonal path plays a looping jet sound, which fades in and is later faded out by
 * a coroutine.
 */
using UnityEngine;
using System.Collections;

public class AirplaneScript : MonoBehaviour
{
	protected Vector3 _startPosition1;
	protected Vector3 _startPosition2;
	protected Vector3 _startPosition3;
	protected Vector3 _endPosition1;
	protected Vector3 _endPosition2;
	protected Vector3 _endPosition3;
	
	protected Vector3 _rotation1;
	protected Vector3 _rotation2;
	protected Vector3 _rotation3;
	
	protected Vector3 _scale1;
	protected Vector3 _scale2;
	protected Vector3 _scale3;
	
	protected AudioSource jetAudioSource;
	
	protected float timeToFadeIn = 5.0f;
	protected float delayToFadeOut = 9.0f;
	protected float timeToFadeOut = 5.0f;

	void Start () 
	{
        _startPosition1 = new Vector3(-355 ,-10 ,250 );
        _startPosition2 = new Vector3(800 ,130 ,300 );
        _startPosition3 = new Vector3(-800 ,130 ,300 );

        _endPosition1 = new Vector3(1400, 500 ,250 );
        _endPosition2 = new Vector3(-800, 130 ,300 );
        _endPosition3 = new Vector3(800, 130 ,300 );
		
		_rotation1 = new Vector3(0 ,180 , -18 );
		_rotation2 = new Vector3(0 , 180 , 0);
		_rotation3 = new Vector3(0 , 180 , 0 );
		
		_scale1 = new Vector3(12 , 12 , 1);
		// Negative x scale mirrors the object for the path that flies from positive to negative x.
		_scale2 = new Vector3(-6 , 6 , 1);
		_scale3 = new Vector3(6 , 6 , 1);
        
        SetJetMovement();
	}
	
	protected void SetJetMovement()
	{
		if(jetAudioSource)
		{
			// Cuts the previous flight's sound at once before a new path begins.
			Managers.AudioManager.StopSFX(jetAudioSource, 0.0f, true);
		}
        
        iTween.Stop(gameObject);
		// Random.Range with int arguments excludes the upper bound, giving 0 to 4. Path 0 is
		// diagonal, 1–2 fly right to left and 3–4 fly left to right, so the odds are 1:2:2.
		int selectDirection = Mathf.RoundToInt(Random.Range(0,5));
		float verticalMovement = Random.Range( 0.0f, -80.0f );
		// A downward shift of up to 80 is paired with a z push four times its size, so -50 gives z
		// +200.
		float horizontalMovement = ( -verticalMovement * 4);
		float travelTimeAdjustment = Random.Range(0,10.0f);
		
		switch(selectDirection)
		{
		case 0:
			transform.position = _startPosition1;
			transform.localRotation = Quaternion.Euler(_rotation1);
			transform.localScale = _scale1;
			iTween.MoveTo(gameObject, iTween.Hash("position", _endPosition1, "time", 45.0f, "oncomplete", "SetJetMovement", "easetype", "linear"));
			break;
		case 1:
		case 2:
			transform.position = new Vector3(_startPosition2.x, _startPosition2.y + verticalMovement, _startPosition2.z + horizontalMovement);
			transform.localRotation = Quaternion.Euler(_rotation2);
			transform.localScale = new Vector3 (_scale2.x, _scale2.y, _scale2.z);
			// Only x is tweened, so the y and z offsets set above hold for the whole flight; 0–10
			// seconds are added to the time.
			iTween.MoveTo(gameObject, iTween.Hash("x", _endPosition2.x, "time", 70.0f + travelTimeAdjustment, "oncomplete", "SetJetMovement", "easetype", "linear"));
			break;
		case 3:
		case 4:
		default:
			// This path rerolls the offsets and uses a factor of five for z, so -50 gives z +250.
			verticalMovement = Random.Range( 0.0f, -80.0f );
			horizontalMovement = ( -verticalMovement * 5);
			travelTimeAdjustment = Random.Range(0,10.0f);

			transform.position = new Vector3(_startPosition3.x, _startPosition3.y + verticalMovement, _startPosition3.z + horizontalMovement);
			transform.localRotation = Quaternion.Euler(_rotation3);
			transform.localScale = new Vector3 (_scale3.x, _scale3.y, _scale3.z);
			iTween.MoveTo(gameObject, iTween.Hash("x", _endPosition3.x, "time", 70.0f + travelTimeAdjustment, "oncomplete", "SetJetMovement", "easetype", "linear"));
			break;	
		}
		
		if(selectDirection == 0)
		{
			AudioClip jetSound = (AudioClip)Resources.Load(AudioDefs.SFX_JET_PLANE);
			jetAudioSource = Managers.AudioManager.PlaySFX(jetSound,
														true, 
														AudioDefs.SFX_V_JET_PLANE,
														1.0f,
														timeToFadeIn);
			
			// With the defaults the fade-out starts 5 + 9 = 14 seconds after launch and lasts 5
			// seconds.
			StartCoroutine(fadeJetSoundOut(timeToFadeIn + delayToFadeOut));
		}
	}

	//Takes place after the fadeout delay
	protected IEnumerator fadeJetSoundOut(float fadeOutDelay)
	{
		yield return new WaitForSeconds(fadeOutDelay);
		
		// Stops quietly if the audio source is gone before the delay ends.
		if(jetAudioSource == null) 
		{
			yield break;
		}
		
		Managers.AudioManager.StopSFX(jetAudioSource, timeToFadeOut, true);
	}
}
