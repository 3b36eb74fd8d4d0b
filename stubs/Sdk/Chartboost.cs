// Stand-in for the Chartboost ads SDK: no interstitial is cached unless a test caches one.
using System.Collections.Generic;
using UnityEngine;

public static class Chartboost
{
	// Locations the game asked to cache, in order (no ad arrives from them).
	public static List<string> CacheRequests = new List<string>();
	// Locations whose interstitial was shown, in order.
	public static List<string> Shown = new List<string>();

	private static HashSet<string> _cached = new HashSet<string>();

	public static void cacheInterstitial(string location)
	{
		CacheRequests.Add(location);
		Debug.Log("Chartboost: cache interstitial " + location + ": none arrives");
	}

	public static bool hasCachedInterstitial(string location)
	{
		bool cached = _cached.Contains(location);
		Debug.Log("Chartboost: has cached interstitial " + location + ": " + (cached ? "yes" : "no"));
		return cached;
	}

	public static void showInterstitial(string location)
	{
		bool shown = _cached.Remove(location);
		if(shown)
		{
			Shown.Add(location);
		}
		Debug.Log("Chartboost: show interstitial " + location + ": " + (shown ? "shown" : "none cached"));
	}

	// Test hook: an interstitial arrives (or goes) for this location.
	public static void SetCachedInterstitial(string location, bool cached)
	{
		if(cached)
		{
			_cached.Add(location);
		}
		else
		{
			_cached.Remove(location);
		}
	}

	public static void Reset()
	{
		CacheRequests.Clear();
		Shown.Clear();
		_cached.Clear();
	}
}
