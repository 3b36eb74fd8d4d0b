/*
 * Drives a clock face: two hands are rotated about z from a count, and a countdown label can be
 * shown, set, read back and pulsed. The big hand always uses 6 degrees per unit, while
 * IsHourAndMinutes switches the small hand between hour spacing and minute spacing.
 */
using UnityEngine;

public class ClockScript : MonoBehaviour
{
	protected GameObject _hourHandObj;
	protected GameObject _minuteHandObj;
	
	protected GameObject _countDownLabelObj;
	protected UILabel _countDownLabelScript;
	protected Vector3 _countDownLabelStartScale;
	public bool IsHourAndMinutes;
	
	private void Awake()
	{
		_hourHandObj = transform.Find("HourHandSprite").gameObject;
		_minuteHandObj = transform.Find("MinuteHandSprite").gameObject;
		_countDownLabelObj = transform.Find("CountDownLabel").gameObject;
		_countDownLabelScript = _countDownLabelObj.GetComponent<UILabel>();
		_countDownLabelStartScale = _countDownLabelObj.transform.localScale;
	}
	
	public void SetSmallHandTo(float count)
	{
		// With IsHourAndMinutes the small hand has 12 steps of 30 degrees, so a count of 3 gives
		// 90. Otherwise it has 60 steps of 6 degrees, the same as the big hand.
		int divisor = IsHourAndMinutes ? 12 : 60;
		float zVal = (360 / divisor) * count;
		_hourHandObj.transform.rotation = Quaternion.Euler(new Vector3(0,0,zVal));
	}
	
	public void SetBigHandTo(float count)
	{
		float zVal = 6 * count;
		_minuteHandObj.transform.rotation = Quaternion.Euler(new Vector3(0,0,zVal));
	}
	
	public void SetCountDownLabelEnabled(bool flag)
	{
		_countDownLabelObj.SetActive(flag);
	}
	
	public void SetCountDownLabel(int countDownValue, Color color)
	{
		_countDownLabelScript.text = countDownValue.ToString();
		_countDownLabelScript.color = color;
	}
	
	public int GetCountDownLabelValue()
	{
		// int.Parse throws a FormatException if the label text is not an integer.
		return int.Parse(_countDownLabelScript.text);
	}
	
	public void pulseCountDownLabel(float scale)
	{
		// Scales the label up at once, then tweens it back over 0.2 s to the scale saved in Awake.
		// Stopping the earlier tween first means a new pulse takes over from one still running.
		_countDownLabelObj.transform.localScale *= scale;
		
		iTween.Stop(_countDownLabelObj);
		iTween.ScaleTo(_countDownLabelObj, iTween.Hash("scale", _countDownLabelStartScale, "time", 0.2f, "easetype", iTween.EaseType.easeOutQuad));
	}
}
