/*
 * Event-argument payload pairing a tutorial number with its section data, built by
 * TutorialDefs.GetTutorialDataFor.
 */
using UnityEngine;

public class TutorialData : System.EventArgs
{
	public int TutorialNumber;
	public TutorialSectionData[] TutorialSectionsArray;
	
	public TutorialData(int tutorialNumber, TutorialSectionData[] tutorialSectionsArray)
	{
		TutorialNumber = tutorialNumber;
		TutorialSectionsArray = tutorialSectionsArray;
	}
}
