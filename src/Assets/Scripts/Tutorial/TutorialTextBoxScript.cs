/*
 * Sets the text of the UILabel on the assigned TextLabel object.
 */
using UnityEngine;

public class TutorialTextBoxScript : MonoBehaviour 
{
	public GameObject		TextLabel;
	
	
	private void Awake()
	{
		
	}

	public void SetText(string val)
	{
		// Update the text label
		TextLabel.GetComponent<UILabel>().text = val;	
	}
}
