/*
 * Computes UI scale factors by comparing the screen to a 320 by 480 base, divided by 1, 2 or 4 for
 * the current display resolution, and loads prefabs as positioned NGUI children.
 */
using UnityEngine;


public class NGUICustomTools
{
	public static float GetGlobalScaleAdjust()
	{
		var xAdj = GetResolutionXScale();
		var yAdj = GetResolutionYScale();
		
		float adj;
		// Uses the smaller factor; e.g. x 1.0 and y 1.2 give 1.0.
		if(xAdj < yAdj)
		{
			adj = xAdj;
		}
		else
		{
			adj = yAdj;
		}
		
		return adj;
	}

public static float GetResolutionXScale()
{
	// Stays 320 when no case matches, giving a factor of 1.
	float screenBaseWidth = 320f;
	
	switch(StdDefs.CurrentDisplayRes)
	{
	case StdDefs.DisplayResolution.SD:
		screenBaseWidth = Screen.width;
		break;
		
	case StdDefs.DisplayResolution.HD:
		// The integer division happens first: a width of 641 gives 320 and a factor of 1.0.
		screenBaseWidth = Screen.width/2;
		break;
		
	case StdDefs.DisplayResolution.IPAD3_HD:
		screenBaseWidth = Screen.width/4;
		break;
	}
	
	var localScaleAdjust = (screenBaseWidth/320f);
	return localScaleAdjust;
}

public static float GetResolutionYScale()
{
	float screenBaseHeight = 480f;
	
	switch(StdDefs.CurrentDisplayRes)
	{
	case StdDefs.DisplayResolution.SD:
		screenBaseHeight = Screen.height;
		break;

	case StdDefs.DisplayResolution.HD:
		screenBaseHeight = Screen.height/2;
		break;

	case StdDefs.DisplayResolution.IPAD3_HD:
		screenBaseHeight = Screen.height/4;
		break;
	}
		
	var localScaleAdjust = (screenBaseHeight/480f);
	return localScaleAdjust;
}

		public static GameObject LoadResourceToAnchor(string resourcePath, GameObject anchorObj, Vector3 position)
		{
			var newObj = NGUITools.AddChild(anchorObj, Resources.Load(resourcePath) as GameObject);
			newObj.transform.localPosition = position;

			// Only sprites are set to their pixel-perfect size.
			if (newObj.GetComponent<UISprite>())
			{
			    newObj.GetComponent<UISprite>().MakePixelPerfect();
			}

			return newObj;
		}
}
