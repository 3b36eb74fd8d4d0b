/*
 * Shows the player's saved energy count and, while it is below the regeneration cap, a countdown
 * to the next regenerated unit. Update reads the saved data every frame, shows or hides the timer
 * label against the cap, and rewrites both labels.
 */
using UnityEngine;

public class EnergyInfoBoxScript : MonoBehaviour
{
	protected GameObject _timerLabelObj;
	protected UILabel _timerLabelScript;
	protected UILabel _countLabelScript;
	
	private void Awake()
	{
		_timerLabelObj = transform.Find("TimerLabel").gameObject;
		_timerLabelScript = _timerLabelObj.GetComponent<UILabel>();
		_countLabelScript = transform.Find("CountLabel").GetComponent<UILabel>();
	}
	
	private void Update()
	{
		if(Managers.ApplicationManager.SavedData.CurrentEnergyCount < EnergyDefs.kEnergyRegenerationCap && !_timerLabelObj.activeSelf)
		{
			_timerLabelObj.SetActive(true);
		}
		else if(Managers.ApplicationManager.SavedData.CurrentEnergyCount >= EnergyDefs.kEnergyRegenerationCap && _timerLabelObj.activeSelf)
		{
			_timerLabelObj.SetActive(false);
		}
		
		if(_timerLabelObj.activeSelf)
		{
			setTimerLabel(EnergyDefs.GetSecondsUntilNextEnergyRegeneration() + 1);
		}
		
		setCountLabel(Managers.ApplicationManager.SavedData.CurrentEnergyCount);
	}
	
	public void setTimerLabel(double totalCountdownSeconds)
	{
		float totalF = (float)totalCountdownSeconds;
		
		// Example: 3725 s gives 1 hour and 2 minutes and shows "1:02", while 125 s gives 0 hours,
		// 2 minutes and 5 seconds and shows "2:05". Seconds are left out once an hour or more
		// remains.
		float minF = totalF/60;
		float hoursF = minF/60;
		
		int hours = Mathf.Max(Mathf.FloorToInt(hoursF), 0);
		int mins = Mathf.Max((Mathf.FloorToInt(minF - 60*hours)), 0);
		int secs = Mathf.Max(((int)totalF - 60*(int)minF), 0);

		if(hours > 0)
		{
			_timerLabelScript.text = string.Format("{0}:{1}", hours, mins.ToString("00"));
		}
		else
		{
			_timerLabelScript.text = string.Format("{0}:{1}", mins, secs.ToString("00"));
		}
	}
	
	public void setCountLabel(int count)
	{
		// Below the cap the count is shown against it, so with a cap of 5 a count of 3 reads
		// "3/5". At or above the cap only the number is shown, so 6 reads "6".
		if(count < EnergyDefs.kEnergyRegenerationCap)
		{
			_countLabelScript.text = string.Format("{0}/{1}", count, EnergyDefs.kEnergyRegenerationCap);
		}
		else
		{
			_countLabelScript.text = string.Format("{0}", count);
		}
	}
}
