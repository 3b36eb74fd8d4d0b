/*
 * Shows an XP number that can be set at once or counted up through a counting label, and raises
 * OnAnimCompleteEvent when the count finishes.
 */
using UnityEngine;

public class XpBarScript : MonoBehaviour
{

	public AnimCompleteEventHandler OnAnimCompleteEvent;
	public delegate void AnimCompleteEventHandler();

	protected CountingLabelScript _xpCountingScript;

	private void Awake()
	{
		_xpCountingScript = transform.Find("XpNumberLabel").gameObject.GetComponent<CountingLabelScript>();
	}

	public void SetXpAmount(int val)
	{
		_xpCountingScript.SetToNumber(val);
	}

	public void AnimateXpToAmount(int val)
	{
		_xpCountingScript.OnAnimCompleteEvent += AnimateCountToAmountComplete;
		_xpCountingScript.CountToNumberWithSpeed(val, PointDefs.XP_SCORE_COUNT_SPEED);
	}

	protected void AnimateCountToAmountComplete()
	{
		// Removing the handler here means each AnimateXpToAmount call produces one completion
		// notice.
		_xpCountingScript.OnAnimCompleteEvent -= AnimateCountToAmountComplete;
		
		if(OnAnimCompleteEvent != null)
		{
			OnAnimCompleteEvent();
		}
	}
}
