// Stand-in for the Chartboost ads SDK: no interstitial is cached unless a test caches one.
using System.Collections.Generic;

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
	}

	public static bool hasCachedInterstitial(string location)
	{
		return _cached.Contains(location);
	}

	public static void showInterstitial(string location)
	{
		if(_cached.Remove(location))
		{
			Shown.Add(location);
		}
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
