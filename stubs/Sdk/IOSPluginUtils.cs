// Stand-in for the studio's URL plugin (IOSPluginUtils): web URLs can be opened, app schemes can't; opened URLs are recorded.
using System.Collections.Generic;
using UnityEngine;

public static class IOSPluginUtils
{
	// Every URL opened, in order.
	public static List<string> OpenedURLs = new List<string>();

	public static bool CanOpenURL(string url)
	{
		bool can = url.StartsWith("http://") || url.StartsWith("https://");
		Debug.Log("IOSPluginUtils: can open " + url + ": " + (can ? "yes" : "no"));
		return can;
	}

	public static void OpenURL(string url)
	{
		OpenedURLs.Add(url);
		Debug.Log("IOSPluginUtils: opened " + url);
	}

	public static void Reset()
	{
		OpenedURLs.Clear();
	}
}
