// Stand-in for the studio's URL plugin (IOSPluginUtils): web URLs can be opened, app schemes can't; opened URLs are recorded.
using System.Collections.Generic;

public static class IOSPluginUtils
{
	// Every URL opened, in order.
	public static List<string> OpenedURLs = new List<string>();

	public static bool CanOpenURL(string url)
	{
		return url.StartsWith("http://") || url.StartsWith("https://");
	}

	public static void OpenURL(string url)
	{
		OpenedURLs.Add(url);
	}

	public static void Reset()
	{
		OpenedURLs.Clear();
	}
}
