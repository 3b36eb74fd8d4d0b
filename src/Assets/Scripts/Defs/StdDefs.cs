/*
 * Sorts the screen into resolution buckets and builds resolution-specific asset names from them.
 * It reads Screen.width in landscape-left or landscape-right orientation and Screen.height in any
 * other orientation. CurrentDisplayRes uses the 800/2048 thresholds to choose the "-SD", "-HD" or
 * "-IPAD3-HD" suffix for atlas and font names. The preloader prefab name uses its own, finer,
 * inclusive thresholds.
 */
using System.Collections.Generic;
using UnityEngine;

public class StdDefs
{
	public enum DisplayResolution
	{
		SD,
		HD,
		IPAD3_HD
	}
	
	/// <summary>
	/// Worked out again from Screen on every read, using the 800-pixel thresholds whatever the
	/// runtime platform.
	/// </summary>
	public static DisplayResolution CurrentDisplayRes
	{
		get {return GetCurrentDisplayResForAndroid();}
	}
	
	/// <summary>
	/// Strict thresholds: below 960 is SD, below 2048 is HD, anything else is IPAD3_HD. A landscape
	/// width of 1136 gives HD.
	/// </summary>
	private static DisplayResolution GetCurrentDisplayResForIphone()
	{
		Vector2 currentResolution = GetMainGameViewSize();
		
		if(Screen.orientation == ScreenOrientation.LandscapeLeft || Screen.orientation == ScreenOrientation.LandscapeRight)
		{
			if(currentResolution.x < 960.0f)
			{
				return DisplayResolution.SD;
			}
			else if(currentResolution.x < 2048.0f)
			{
				return DisplayResolution.HD;
			}
			else
			{
				return DisplayResolution.IPAD3_HD;
			}
		}
		else
		{
			if(currentResolution.y < 960.0f)
			{
				return DisplayResolution.SD;
			}
			else if(currentResolution.y < 2048.0f)
			{
				return DisplayResolution.HD;
			}
			else
			{
				return DisplayResolution.IPAD3_HD;
			}
		}
	}
	
	/// <summary>
	/// Below 800 is SD, so a landscape 854x480 screen uses x = 854 and gets HD. A portrait 480x800
	/// screen uses y = 800, which is not below 800, so it is also HD. A size of 2048 or more gives
	/// IPAD3_HD.
	/// </summary>
	private static DisplayResolution GetCurrentDisplayResForAndroid()
	{
		Vector2 currentResolution = GetMainGameViewSize();
		
		if(Screen.orientation == ScreenOrientation.LandscapeLeft || Screen.orientation == ScreenOrientation.LandscapeRight)
		{
			if(currentResolution.x < 800.0f)
			{
				return DisplayResolution.SD;
			}
			else if(currentResolution.x < 2048.0f)
			{
				return DisplayResolution.HD;
			}
			else
			{
				return DisplayResolution.IPAD3_HD;
			}
		}
		else
		{
			if(currentResolution.y < 800.0f)
			{
				return DisplayResolution.SD;
			}
			else if(currentResolution.y < 2048.0f)
			{
				return DisplayResolution.HD;
			}
			else
			{
				return DisplayResolution.IPAD3_HD;
			}
		}
	}
	
	public static Vector2 GetMainGameViewSize()
	{
		Vector2 gameViewSize = new Vector2(Screen.width, Screen.height);
		return gameViewSize;		
	}
	
	/// <summary>
	/// The thresholds here are inclusive. A landscape 1280-wide screen off iPhone skips IPHONETALL,
	/// because the platform test fails, and becomes "PreloaderMenuPrefabIPADHD". Sizes above 2048
	/// keep the default "SD".
	/// </summary>
	public static string GetPreloaderPrefabNameForResolution()
	{
		string prefabName = "PreloaderMenuPrefab";
		
		string resolutionName = "SD";
		
		Vector2 gameViewSize = GetMainGameViewSize();

		if(Screen.orientation == ScreenOrientation.LandscapeLeft || Screen.orientation == ScreenOrientation.LandscapeRight)
		{
			if(gameViewSize.x <= 480.0f)
			{
				resolutionName = "SD";
			}
			else if(gameViewSize.x <= 960.0f)
			{
				resolutionName = "HD";
			}
			else if(gameViewSize.x <= 1024.0f)
			{
				resolutionName = "IPAD";
			}
			else if(gameViewSize.x <= 1136.0f && Application.platform == RuntimePlatform.IPhonePlayer)
			{
				resolutionName = "IPHONETALL";
			}
			else if(gameViewSize.x <= 2048.0f)
			{
				resolutionName = "IPADHD";
			}
			else
			{
				//We don't have higher than IPADHD res.
			}
		}
		else
		{
			if(gameViewSize.y <= 480.0f)
			{
				resolutionName = "SD";
			}
			else if(gameViewSize.y <= 960.0f)
			{
				resolutionName = "HD";
			}
			else if(gameViewSize.y <= 1024.0f)
			{
				resolutionName = "IPAD";
			}
			else if(gameViewSize.y <= 1136.0f && Application.platform == RuntimePlatform.IPhonePlayer)
			{
				resolutionName = "IPHONETALL";
			}
			else if(gameViewSize.y <= 2048.0f)
			{
				resolutionName = "IPADHD";
			}
			else
			{
				//We don't have higher than IPADHD res.
			}
		}
		
		// The name is the base name with the resolution suffix added and no separator, for example
		// "PreloaderMenuPrefabHD".
		prefabName = prefabName + resolutionName;

		return prefabName;
	}
	
	/// <summary>
	/// Assumes the atlas name ends in "-Ref". The last four characters are removed without checking
	/// them, and a name shorter than four characters throws ArgumentOutOfRangeException. With HD,
	/// "Menu-Ref" becomes "Menu-HD".
	/// </summary>
	public static string GetAtlasNameForResolutionFromRef(UIAtlas atlasRef)
	{
		string atlasName = atlasRef.name;
		//Strip the -Ref postfix, and add the appropriate one based on resolution.
		atlasName = atlasName.Remove(atlasName.Length - "-Ref".Length);
		
		switch(CurrentDisplayRes)
		{
		case DisplayResolution.SD:
			atlasName = atlasName + "-SD";
			break;
		case DisplayResolution.HD:
			atlasName = atlasName + "-HD";
			break;
		case DisplayResolution.IPAD3_HD:
			atlasName = atlasName + "-IPAD3-HD";
			break;
		}

		return atlasName;
	}
	
	/// <summary>
	/// Works the same way as the atlas version: "Game-Ref" becomes "Game-IPAD3-HD" at IPAD3_HD
	/// resolution.
	/// </summary>
	public static string GetFontNameForResolutionFromFont(UIFont fontRef)
	{
		string fontName = fontRef.name;
		//Strip the -Ref postfix, and add the appropriate one based on resolution.
		fontName = fontName.Remove(fontName.Length - "-Ref".Length);
		
		switch(CurrentDisplayRes)
		{
		case DisplayResolution.SD:
			fontName = fontName + "-SD";
			break;
		case DisplayResolution.HD:
			fontName = fontName + "-HD";
			break;
		case DisplayResolution.IPAD3_HD:
			fontName = fontName + "-IPAD3-HD";
			break;
		}
		
		return fontName;
	}
}
