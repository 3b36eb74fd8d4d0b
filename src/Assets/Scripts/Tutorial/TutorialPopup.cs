/*
 * Tutorial popup whose on-screen and off-screen overrides do nothing, so AnimateOn leaves its
 * position unchanged; finishing AnimateOff destroys it.
 */
using UnityEngine;

public class TutorialPopup : TutorialPopupBaseScript 
{
	public UILabel					DescriptionLabel;
	
	
	void Start () 
	{
		
	}

	
	public override void SetOnScreen()
	{
	}
	
	public override void SetOffScreen()
	{
	}
	
	public void SetPopupText(string popText)
	{
		DescriptionLabel.text = popText;
	}
	
	protected override void AnimateOffComplete () 
	{
		Destroy(gameObject);
	}	
}
