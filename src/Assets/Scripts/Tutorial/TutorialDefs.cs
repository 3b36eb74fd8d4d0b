/*
 * Static tutorial definitions. They hold a flag for whether the game is in a tutorial, report
 * completion from the saved highest completed tutorial number, and build the section list for a
 * tutorial number. Only tutorial 1 defines sections; any other number yields an empty array.
 */
using UnityEngine;
using System.Collections.Generic;
using Managers;

public class TutorialDefs : ScriptableObject
{
	public static bool isGameInTutorial = false;

	public const int TotalTutorialCount = 1;
	public const float TutorialWaveDelay = 1.5f;
	
	public static bool AreAllTutorialsComplete()
	{
		// With TotalTutorialCount at 1, a saved value of 1 or more counts as complete and 0 does
		// not.
		if(ApplicationManager.SavedData.TutorialNumberCompleted >= TotalTutorialCount)
		{
			//Already Completed all the tutorials
			return true;
		}
		
		return false;
	}

	public static TutorialData GetTutorialDataFor( int tutorialNumber )
	{
		TutorialData tutorialData = new TutorialData( tutorialNumber, GetAllTutorialSectionDatasForTutorial(tutorialNumber) );
		return tutorialData;
	}
	
	public static TutorialSectionData[] GetAllTutorialSectionDatasForTutorial(int tutorialNumber)
	{
		List<TutorialSectionData> tutorialSectionDataList = new List<TutorialSectionData>();
		
		switch(tutorialNumber)
		{	
		case 1:
			//Tutorial Section Created with: tutorialSection, tutorialTimeUntilPause, tutorialWaveIndx, allowUserInputWhenPaused, pausedTutorialAffectsItems
			tutorialSectionDataList.Add(new TutorialSectionData(1, 1.0f, -1, true, true, TutorialSectionData.eMoveToNextSectionType.MOVE_TO_SECTION_ON_CLICK));
			tutorialSectionDataList.Add(new TutorialSectionData(2, 2.0f, -1, false, false, TutorialSectionData.eMoveToNextSectionType.MOVE_TO_SECTION_ON_TIME_UP));
			tutorialSectionDataList.Add(new TutorialSectionData(3, 2.65f + 0.0f, 0, true, true, TutorialSectionData.eMoveToNextSectionType.MOVE_TO_SECTION_ON_ALL_ITEMS_HIT));
			tutorialSectionDataList.Add(new TutorialSectionData(4, 1.9f + 0.0f, 1, true, true, TutorialSectionData.eMoveToNextSectionType.MOVE_TO_SECTION_ON_ALL_ITEMS_HIT));
			tutorialSectionDataList.Add(new TutorialSectionData(5, 1.9f + 0.0f, 2, true, true, TutorialSectionData.eMoveToNextSectionType.MOVE_TO_SECTION_ON_ALL_ITEMS_HIT));
			tutorialSectionDataList.Add(new TutorialSectionData(6, 1.68f + 0.0f, 3, true, true, TutorialSectionData.eMoveToNextSectionType.MOVE_TO_SECTION_ON_ALL_ITEMS_HIT));
			tutorialSectionDataList.Add(new TutorialSectionData(7, 2.3f + 0.0f, 4, true, true, TutorialSectionData.eMoveToNextSectionType.MOVE_TO_SECTION_ON_ALL_ITEMS_HIT));
			// The last section's time is TutorialWaveDelay, 1.5 seconds.
			tutorialSectionDataList.Add(new TutorialSectionData(8, TutorialWaveDelay, -1, true, true, TutorialSectionData.eMoveToNextSectionType.MOVE_TO_SECTION_ON_ALL_ITEMS_HIT));
			break;
		}
		
		// An unmatched tutorial number reaches here with an empty list and returns a zero-length
		// array, not null.
		TutorialSectionData[] tutorialSectionDataArray = tutorialSectionDataList.ToArray();
		return tutorialSectionDataArray;
	}
}
