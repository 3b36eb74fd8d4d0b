/*
 * Holds one tutorial section's settings as public fields set by the constructor: its number, the
 * time before the tutorial pauses, a wave index, two flags for behaviour while paused, and the
 * condition that advances to the next section.
 */
using UnityEngine;

public class TutorialSectionData : System.EventArgs
{
	public int TutorialSection;
	public float TutorialTimeUntilPause;
	public int TutorialWaveIndx;
	public bool AllowUserInputWhenPaused;
	public bool PausedTutorialAffectsItems;
	public eMoveToNextSectionType MoveToNextSectionType;
	
	/// <summary>
	/// Advance conditions are a timer running out, a click, or every item being hit.
	/// </summary>
	public enum eMoveToNextSectionType
	{
		MOVE_TO_SECTION_ON_TIME_UP,
		MOVE_TO_SECTION_ON_CLICK,
		MOVE_TO_SECTION_ON_ALL_ITEMS_HIT,
	};
	
	public TutorialSectionData(int tutorialSection, float tutorialTimeUntilPause, int tutorialWaveIndx, bool allowUserInputWhenPaused, bool pausedTutorialAffectsItems, eMoveToNextSectionType moveToNextSectionType)
	{
		TutorialSection = tutorialSection;
		TutorialTimeUntilPause = tutorialTimeUntilPause;
		TutorialWaveIndx = tutorialWaveIndx;
		AllowUserInputWhenPaused = allowUserInputWhenPaused;
		PausedTutorialAffectsItems = pausedTutorialAffectsItems;
		MoveToNextSectionType = moveToNextSectionType;
	}
}
