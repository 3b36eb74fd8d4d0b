// Stand-in for the Vungle video ads SDK (Prime31 Android and iOS managers and the studio's ELLERAVungle wrapper): no ad unless a test provides one.
using System;
using System.Collections.Generic;
using UnityEngine;

public static class VungleAndroidManager
{
	// Raised when a video closes, with the seconds watched and the video's length.
	public static event Action<double, double> onVungleViewEvent;

	internal static void RaiseViewEvent(double watched, double length)
	{
		if(onVungleViewEvent != null)
		{
			onVungleViewEvent(watched, length);
		}
	}

	public static void Reset()
	{
		onVungleViewEvent = null;
	}
}

public static class VungleManager
{
	// iOS: raised when a video closes, with its "videoViewed" and "videoLength" seconds.
	public static event Action<Dictionary<string, object>> onVungleViewEvent;

	internal static void RaiseViewEvent(double watched, double length)
	{
		if(onVungleViewEvent != null)
		{
			onVungleViewEvent(new Dictionary<string, object> { { "videoViewed", watched }, { "videoLength", length } });
		}
	}
}

public static class ELLERAVungle
{
	// Test hook: whether an ad is ready to play.
	public static bool AdAvailable;
	// Number of ads played.
	public static int PlayCount;
	// True from a play until FinishVideo ends it.
	public static bool IsPlaying;

	public static bool IsAdAvailable()
	{
		Debug.Log("Vungle: ad available: " + (AdAvailable ? "yes" : "no"));
		return AdAvailable;
	}

	public static void PlayInsentivisedAd(string user, bool showCloseButton)
	{
		Debug.Log("Vungle: play incentivised ad: " + (AdAvailable ? "playing" : "none available"));
		if(!AdAvailable)
		{
			return;
		}
		PlayCount++;
		IsPlaying = true;
	}

	// Test hook: the playing video closes after `watched` of `length` seconds
	// (watched >= length is a fully watched video, which the game rewards).
	public static void FinishVideo(double watched, double length)
	{
		if(!IsPlaying)
		{
			return;
		}
		IsPlaying = false;
		if(Application.platform == RuntimePlatform.IPhonePlayer)
		{
			VungleManager.RaiseViewEvent(watched, length);
		}
		else
		{
			VungleAndroidManager.RaiseViewEvent(watched, length);
		}
	}

	public static void Reset()
	{
		AdAvailable = false;
		PlayCount = 0;
		IsPlaying = false;
	}
}
