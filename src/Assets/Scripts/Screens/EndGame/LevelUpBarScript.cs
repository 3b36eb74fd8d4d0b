/*
 * Animates the results level bar from the displayed level and xp up to a target, one level per
 * tween segment. Each segment tweens through SetXpToAmount. AnimateFillToAmountComplete then
 * either rolls a full bar into the next level, raising OnBarFilledEvent and starting the next
 * segment, or raises OnAnimCompleteEvent. Every segment starts from the displayed xp, which the
 * update callback keeps rewriting.
 */
using System.Collections;
using UnityEngine;

// Handles animating xp bar to show level ups in Results
public class LevelUpBarScript : MonoBehaviour
{
	public delegate void AnimCompleteEventHandler();
	public AnimCompleteEventHandler OnAnimCompleteEvent;
	public AnimCompleteEventHandler OnBarFilledEvent;
	
	private UILabel _levelBarTitleLabel;
	private UIFilledSprite _fillableBarSprite;
	private UILabel _levelNumberLabel;
	private UILabel _percentLabel;
	
	private int _currentDisplayedLevel;
	private int _currentDisplayedXp;
	
	protected float _speedPerXp = 1f;
	
	public int CurrentDisplayedLevel
	{
		get
		{
			return _currentDisplayedLevel;
		}
	}
	
	private void Awake()
	{
		_levelBarTitleLabel = GameObject.Find("LevelBarTitleLabel").GetComponent<UILabel>();
		_fillableBarSprite = GameObject.Find("LevelBarFillSprite").GetComponent<UIFilledSprite>();
		_levelNumberLabel = GameObject.Find("LevelNumberLabel").GetComponent<UILabel>();
		_percentLabel = GameObject.Find("PercentLabel").GetComponent<UILabel>();
	}
	
	private void Start()
	{
		_levelBarTitleLabel.GetComponent<UILabel>().text = TextDefs.TXT_RESULTS_LEVEL_UP_BAR_LABEL;
	}
	
	public void SetXpToAmountWithAnimationReset(int val)
	{		
		// Stops the named tween; the null argument makes the completion handler raise
		// OnAnimCompleteEvent without advancing the level.
		iTween.StopByName(gameObject, "ValueTo");
		
		AnimateFillToAmountComplete(null);
		
		SetXpToAmount(val);
	}
	
	public void SetXpToAmount(float val)
	{
		_currentDisplayedXp = (int)val;
		
		// Fill is xp over the next level's requirement, so 50 of 200 gives 0.25 and the label
		// "25%".
		float floatVal = val / PlayerDefs.GetRequiredXpForLevel(_currentDisplayedLevel + 1);
		
		int progressInt = (int)(floatVal * 100);
		
		_fillableBarSprite.fillAmount = floatVal;
		
		_percentLabel.text = progressInt.ToString() + "%";
	}
	
	public void SetLevelToAmount(int val)
	{
		_currentDisplayedLevel = val;
		
		_levelNumberLabel.text = _currentDisplayedLevel.ToString();
	}
	
	/// <summary>
	/// The per-xp speed is LEVEL_BAR_ANIM_DUR over totalXpEarned, so segments whose xp adds up to
	/// totalXpEarned take that whole duration. If level and xp already match the target, it
	/// completes at once.
	/// </summary>
	public void StartAnimatingToLevelAndXpAmount(int levelVal, int xpVal, int totalXpEarned)
	{
		// Animates to int val
		_speedPerXp = PointDefs.LEVEL_BAR_ANIM_DUR / totalXpEarned;
		
		if(levelVal != _currentDisplayedLevel || xpVal != _currentDisplayedXp)
		{
			AnimateToLevelAndXpAmount(levelVal, xpVal);
		}
		else
		{
			if(OnAnimCompleteEvent != null)
			{
				OnAnimCompleteEvent();
			}
		}
	}
	
	protected void AnimateToLevelAndXpAmount(int levelVal, int xpVal)
	{
		int levelDifference = levelVal - _currentDisplayedLevel;
		
		float maxXpInBarToShow;
		
		// Same level: fill to the target xp. Otherwise fill to the next level's requirement and
		// continue from the completion handler.
		if(levelDifference == 0)
		{
			maxXpInBarToShow = xpVal;
		}
		else
		{
			maxXpInBarToShow = PlayerDefs.GetRequiredXpForLevel(_currentDisplayedLevel + 1);
		}
		
		float totalDif = maxXpInBarToShow - _currentDisplayedXp;
		
		float timeToAnim = totalDif * _speedPerXp;
		
		Hashtable newHash = new Hashtable();
		newHash.Add("levelKey", levelVal);
		newHash.Add("xpKey", levelDifference == 0 ? 0 : xpVal);
		
		if(totalDif == 0)
		{
			// With nothing to fill, the bar is emptied first, so the handler sees fill below 1 and
			// raises OnAnimCompleteEvent.
			SetXpToAmount(0);
			
			AnimateFillToAmountComplete(newHash);
		}
		else
		{
			// Example: level 3 at 150 xp, target level 5 at 40 xp, next requirement 200. This
			// tweens 150 to 200 over 50 times _speedPerXp, then the handler moves to level 4 and
			// repeats until level 5 tweens 0 to 40.
			iTween.ValueTo(gameObject, iTween.Hash("name", "ValueTo", "onupdate", "SetXpToAmount",
				"from", _currentDisplayedXp,
				"to", maxXpInBarToShow,
				"time", timeToAnim,
				"oncomplete", "AnimateFillToAmountComplete",
				"oncompleteparams", newHash));
		}
	}
	
	protected void AnimateFillToAmountComplete(object vals)
	{
		if(vals != null)
		{		
			Hashtable valsHashtable = (Hashtable)vals;
			
			int toLevel = (int)valsHashtable["levelKey"];
			int toXp = (int)valsHashtable["xpKey"];
			
			if(_fillableBarSprite.fillAmount >= 1)
			{
				if(OnBarFilledEvent != null)
				{
					OnBarFilledEvent();
				}
				
				// Reset values
				_currentDisplayedXp = 0;
				
				// Because xp is reset before the level bump, the next segment starts from an empty
				// bar at the new level.
				SetLevelToAmount(_currentDisplayedLevel + 1);
				
				AnimateToLevelAndXpAmount(toLevel, toXp);
			}
			else
			{
				if(OnAnimCompleteEvent != null)
				{
					OnAnimCompleteEvent();
				}
			}
		}
		else
		{
			if(OnAnimCompleteEvent != null)
			{
				OnAnimCompleteEvent();
			}
		}
	}
}
