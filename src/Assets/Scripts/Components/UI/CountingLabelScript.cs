/*
 * Animates a label counting from one number to another and plays a sound while it counts. iTween
 * runs a value tween that calls SetNumberTo on every update. When the tween completes,
 * AnimateCountToAmountComplete stops the sound and raises OnAnimCompleteEvent. The one-argument
 * overloads continue from the value now shown, so back-to-back counts chain. Each count can last a
 * fixed time or run at a given speed.
 */
using UnityEngine;

public class CountingLabelScript : MonoBehaviour
{
    public delegate void AnimCompleteEventHandler();
    public AnimCompleteEventHandler OnAnimCompleteEvent;

    protected UILabel _labelScript;
    /// <summary>
    /// The last value set, kept as a float so that fractional tween steps carry on smoothly. Only
    /// the label text is rounded down.
    /// </summary>
    protected float _currentNumberDisplayed;
    protected AudioSource _numCountUpAudSrc;

    public float countToNumTime = 2f;
    public float countingAudioVolumeScale = 1f;

    private void Awake()
    {
        _labelScript = gameObject.GetComponent<UILabel>();
    }

    public void SetToNumber(float val)
    {
        iTween.Stop(gameObject);

        // The completion path runs before the jump, so any counting sound stops and listeners
        // still get the completion event.
        AnimateCountToAmountComplete();

        SetNumberTo(val);
    }

    protected void SetNumberTo(float val)
    {
        _currentNumberDisplayed = val;
        // The value is floored, so 12.7 shows as "12". A negative value such as -0.5 shows as
        // "-1".
        int displayInt = (int)Mathf.Floor(_currentNumberDisplayed);
        _labelScript.text = displayInt.ToString();
    }

    public void CountToNumber(float endVal)
    {
        // The count starts from the value shown now, so a count interrupted halfway continues from
        // where it stopped.
        CountToNumber(endVal, _currentNumberDisplayed);
    }

    public void CountToNumberWithSpeed(float endVal, float speedVal)
    {
        CountToNumberWithSpeed(endVal, _currentNumberDisplayed, speedVal);
    }

    public void CountToNumber(float endVal, float fromVal)
    {
        iTween.Stop(gameObject);

        // When the values are equal, no tween or sound starts and the completion event fires at
        // once.
        if (endVal == fromVal)
        {
            AnimateCountToAmountComplete();
            return;
        }

        // SetNumberTo and AnimateCountToAmountComplete are called by name, so renaming either one
        // breaks the count.
        iTween.ValueTo(gameObject,
            iTween.Hash(
                "onupdate", "SetNumberTo",
                "from", fromVal,
                "to", endVal,
                "time", countToNumTime,
                "oncomplete", "AnimateCountToAmountComplete"
            ));

        StartCountingSound();
    }

    public void CountToNumberWithSpeed(float endVal, float fromVal, float speedVal)
    {
        iTween.Stop(gameObject);

        if (endVal == fromVal)
        {
            AnimateCountToAmountComplete();
            return;
        }

        // Here speed replaces countToNumTime, so the duration grows with the distance between the
        // two values.
        iTween.ValueTo(gameObject,
            iTween.Hash(
                "onupdate", "SetNumberTo",
                "from", fromVal,
                "to", endVal,
                "speed", speedVal,
                "oncomplete", "AnimateCountToAmountComplete"
            ));

        StartCountingSound();
    }

    protected void StartCountingSound()
    {
        // Any earlier counting sound is stopped first, so a restarted count does not stack a
        // second sound.
        StopCountingSound();

        AudioClip numCountClip = (AudioClip)Resources.Load(AudioDefs.SFX_POINTS_ADDED);
        _numCountUpAudSrc = Managers.AudioManager.PlaySFX(numCountClip, true, AudioDefs.SFX_V_POINTS_ADDED * countingAudioVolumeScale);
    }

    protected void StopCountingSound()
    {
        // Unity's bool conversion is false for a source that was never set or has been destroyed.
        if (_numCountUpAudSrc)
        {
            Managers.AudioManager.StopSFX(_numCountUpAudSrc, 0f, true);
        }
    }

    protected void AnimateCountToAmountComplete()
    {
        // iTween calls this when a count finishes, and it is also called directly for instant
        // results, so listeners get the event either way.
        StopCountingSound();

        if (OnAnimCompleteEvent != null)
        {
            OnAnimCompleteEvent();
        }
    }
}
